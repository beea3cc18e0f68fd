// Stand-in for UnityEngine.MonoBehaviour (Unity engine): scripts whose life cycle methods are called by name; coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // Between OnEnable and OnDisable.
        internal bool live;

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, null);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Lifecycle.Invoke(this, methodName, value, value != null);
            if (!(result is IEnumerator routine)) return null;
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.owner == this && co.root == routine) co.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.owner == this && co.methodName == methodName) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.owner == this) co.Stop();
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time, -1f)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time, repeatRate)); }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

        public bool IsInvoking() { return Engine.invokes.Exists(i => i.target == this); }

        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.target == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inside their caller).
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // What the coroutine waits for before its next step.
        int readyFrame;
        float resumeTime;
        bool atEndOfFrame;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (atEndOfFrame != endOfFrame) return false;
            if (Time.frameCount < readyFrame) return false;
            if (Time.time < resumeTime) return false;
            if (waitFor != null && !waitFor.done) return false;
            return true;
        }

        // Runs the coroutine to its next yield, and records what it waits for.
        internal void Advance()
        {
            readyFrame = 0; resumeTime = 0f; atEndOfFrame = false; waitFor = null;
            while (!done)
            {
                if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w)
                {
                    resumeTime = Time.time + w.seconds;
                    readyFrame = Time.frameCount + 1;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    atEndOfFrame = true;
                    readyFrame = Time.frameCount;
                    return;
                }
                if (y is Coroutine other)
                {
                    if (other.done) continue;
                    waitFor = other;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                // null, 0 or anything else: the next frame.
                readyFrame = Time.frameCount + 1;
                return;
            }
        }
    }
}
