// Stand-in for NGUI's EventDelegate: a callback held by a widget's event list, given either as a
// delegate or as a target script and the name of one of its methods (called by reflection).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCachedCallback;
    [SerializeField] Parameter[] mParameters;

    // An argument of the target's method as the editor sets it: an object, or a field or property of one.
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
                PropertyInfo p = obj.GetType().GetProperty(this.field);
                return p != null ? p.GetValue(obj, null) : obj.GetType().GetField(this.field).GetValue(obj);
            }
        }
    }

    // The arguments of the target's method (one each), as the editor lists them.
    public Parameter[] parameters
    {
        get
        {
            if ((mParameters == null || mParameters.Length == 0) && mTarget != null)
            {
                MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) mParameters = Array.ConvertAll(m.GetParameters(), _ => new Parameter());
            }
            return mParameters;
        }
    }

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCachedCallback = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCachedCallback = null; }
    }

    void Set(Callback call)
    {
        mCachedCallback = call;
        mTarget = call != null ? call.Target as MonoBehaviour : null;
        mMethodName = call != null ? call.Method.Name : null;
    }

    void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCachedCallback = null;
    }

    // Calls the delegate, or the named method of the target: with its parameters' values where it has them,
    // else one that needs no arguments (optional parameters take their default values); false if there is none.
    public bool Execute()
    {
        if (mParameters != null && mParameters.Length > 0)
        {
            if (mTarget == null) return false;
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, Array.ConvertAll(mParameters, p => p.value), null);
            return true;
        }
        if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            for (Type t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
                else foreach (MethodInfo o in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = o.GetParameters();
                    if (o.Name != mMethodName || ps.Length == 0 || !Array.TrueForAll(ps, p => p.IsOptional)) continue;
                    object target = mTarget;
                    object[] args = Array.ConvertAll(ps, p => p.DefaultValue);
                    mCachedCallback = () => o.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    break;
                }
            }
        }
        if (mCachedCallback == null) return false;
        // A target script that was destroyed no longer receives calls.
        if ((mCachedCallback.Target as MonoBehaviour ?? mTarget) is MonoBehaviour mb && mb == null) return false;
        mCachedCallback();
        return true;
    }

    // Two delegates are the same when they call the same method of the same object.
    public override bool Equals(object obj)
    {
        if (obj is Callback call) return Matches(call);
        if (obj is EventDelegate del)
        {
            if (del.mCachedCallback != null) return Matches(del.mCachedCallback);
            return ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mMethodName != null ? mMethodName.GetHashCode() : 0;
    }

    bool Matches(Callback call)
    {
        if (mCachedCallback != null) return mCachedCallback.Equals(call);
        return call != null && ReferenceEquals(call.Target, mTarget) && call.Method.Name == mMethodName;
    }

    // Runs every delegate of a list, in order; the list may change while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return;
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    // Adds the callback unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && del.Equals(callback)) return del;
        var added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
