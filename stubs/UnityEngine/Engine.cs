// Stand-in for the Unity engine's player loop: the scene's objects, the life cycle called by name, the frame order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        // While a scene is being built, Awake waits until the whole scene exists.
        internal static List<MonoBehaviour> deferred;

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a method by name; returns what it returned. Exceptions are logged, as the engine does.
        internal static object Invoke(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = withArg ? Find(mb.GetType(), name, 1) : null;
            if (m == null) { m = Find(mb.GetType(), name, 0); withArg = false; }
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, withArg ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            if (Find(mb.GetType(), name, withArg ? 1 : 0) == null && Find(mb.GetType(), name, 0) == null) return false;
            object result = Invoke(mb, name, arg, withArg);
            if (result is IEnumerator routine && mb.owner.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            if (Find(mb.GetType(), name, 0) != null) Invoke(mb, name, null, false);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            if (deferred != null) { deferred.Add(mb); return; }
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.live) return;
            mb.live = true;
            Call(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (active && c is Animation animation) animation.AutoPlay();
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active)
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled) Enable(mb);
                }
                else
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.owner.activeSelfFlag) HierarchyActiveChanged(child.owner, active);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (!mb.awoken) { Awaken(mb); return; }
            if (enabled) Enable(mb); else Disable(mb);
        }
    }

    internal static class Engine
    {
        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly float time;
            internal PendingInvoke(MonoBehaviour target, string method, float time)
            {
                this.target = target; this.method = method; this.time = time;
            }
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static string pendingScene;
        internal static bool quitRequested;

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Unregister(GameObject go) { objects.Remove(go); }

        internal static List<GameObject> SceneObjects() { return new List<GameObject>(objects); }

        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                MethodInfo start = Lifecycle.Find(mb.GetType(), "Start", 0);
                if (start == null) continue;
                object result = Lifecycle.Invoke(mb, "Start", null, false);
                if (result is IEnumerator routine && mb.isActiveAndEnabled) mb.StartCoroutine(routine);
            }

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "Update");

            EngineLoop.RaiseUpdate();

            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (inv.time > Time.time || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (inv.target.destroyed) continue;
                // A name with no matching method is dropped silently here, where Unity logs an
                // error that the method couldn't be called.
                Lifecycle.CallByName(inv.target, inv.method, null, false);
            }

            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(false)) co.Advance();

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Lifecycle.Call(mb, "LateUpdate");

            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(true)) co.Advance();

            // Scheduled destroys run after the end-of-frame coroutines here, but Unity carries
            // them out before rendering, which comes before WaitForEndOfFrame resumes.
            foreach (var d in destroys.ToArray())
            {
                if (d.time > Time.time) continue;
                destroys.Remove(d);
                d.obj.DestroyNow();
            }

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        internal static void LoadSceneNow(string sceneName)
        {
            foreach (GameObject go in SceneObjects())
                if (!go.destroyed && go.transform.parentTransform == null && !go.keptOnLoad) go.DestroyNow();
            destroys.RemoveAll(d => d.obj.destroyed);
            Time.LevelLoaded();
            EngineLoop.currentScene = sceneName;
            BuildScene(EngineLoop.scenes[sceneName]);
        }

        // Builds objects with Awake held back, then wakes them all, as loading a scene does.
        internal static void BuildScene(Action builder)
        {
            var outer = Lifecycle.deferred;
            var pending = new List<MonoBehaviour>();
            Lifecycle.deferred = pending;
            try
            {
                builder();
            }
            finally
            {
                Lifecycle.deferred = outer;
            }
            foreach (MonoBehaviour mb in pending)
                if (!mb.destroyed && mb.owner.activeInHierarchy) Lifecycle.Awaken(mb);
        }
    }
}
