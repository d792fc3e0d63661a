// Stand-in for NGUI's EventDelegate: a callback, or a target and method name (with the one argument a prefab gives it), kept
// in lists and run by Execute.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Object mArgument;
    Callback mCachedCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }
    public EventDelegate(MonoBehaviour target, string methodName, Object argument) { Set(target, methodName); mArgument = argument; }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCachedCallback = null; } }

    void Set(Callback call)
    {
        mCachedCallback = call;
        if (call != null) { mTarget = call.Target as MonoBehaviour; mMethodName = call.Method.Name; }
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target; mMethodName = methodName; mCachedCallback = null;
    }

    public bool Execute()
    {
        if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            // Finds only a method taking no argument, or one that mArgument's runtime type fits;
            // NGUI's EventDelegate instead matches a list of parameters of any length.
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, mArgument == null ? System.Type.EmptyTypes : new[] { mArgument.GetType() }, null);
            if (m != null && mArgument == null) mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, m);
            else if (m != null) { object target = mTarget, argument = mArgument; mCachedCallback = () => m.Invoke(target, new[] { argument }); }
        }
        if (mCachedCallback == null) return false;
        mCachedCallback();
        return true;
    }

    bool Same(Callback call)
    {
        return mCachedCallback != null ? mCachedCallback.Equals(call) : (call != null && mTarget == (call.Target as MonoBehaviour) && mMethodName == call.Method.Name);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            // A null entry is removed here, where NGUI leaves it in the list and steps past it.
            if (del == null) { list.RemoveAt(i); continue; }
            // An exception from a delegate is not caught, so it stops the rest of the list; NGUI
            // catches and logs it, then goes on.
            del.Execute();
            if (i < list.Count && list[i] == del) ++i;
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

    // A delegate already in the list is not added twice.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Same(callback)) return d;
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
        list.Add(new EventDelegate { mTarget = ev.mTarget, mMethodName = ev.mMethodName, mArgument = ev.mArgument, mCachedCallback = ev.mCachedCallback });
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Same(callback)) { list.RemoveAt(i); return true; }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
        return false;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        if (mCachedCallback != null && other.mCachedCallback != null) return mCachedCallback.Equals(other.mCachedCallback);
        return mTarget == other.mTarget && mMethodName == other.mMethodName;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }
}
