// Stand-in for NGUI's EventDelegate (no registry serves NGUI): a callback or a target/method pair, kept in lists and run in order.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;
    public bool oneShot = false;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCallback = null; } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; mCallback = null; } }

    public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }
    public bool isEnabled
    {
        get
        {
            if (mCallback != null) { var mb = mCallback.Target as MonoBehaviour; return mb == null || mb.enabled; }
            return mTarget != null && mTarget.enabled;
        }
    }

    void Set(Callback call)
    {
        mCallback = call;
        if (call != null) { mTarget = call.Target as MonoBehaviour; mMethodName = call.Method.Name; }
    }

    void Set(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; mCallback = null; }

    // Calls the callback, or the target's method of that name (any visibility, no parameters), as NGUI does.
    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return true; }
        }
        Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName);
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback cb)
        {
            if (cb.Equals(mCallback)) return true;
            var mb = cb.Target as MonoBehaviour;
            return mCallback == null && mTarget == mb && mMethodName == cb.Method.Name;
        }
        if (obj is EventDelegate d) return ReferenceEquals(this, d) || (mCallback != null ? mCallback.Equals(d.mCallback) : d.mCallback == null && mTarget == d.mTarget && mMethodName == d.mMethodName);
        return false;
    }

    public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

    public override string ToString() { return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : mMethodName ?? "[delegate]"; }

    // Runs every delegate of the list in order; one-shot delegates are removed once run. An exception is logged and the
    // next delegate still runs, as NGUI does.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (Exception ex) { Debug.LogException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            ++i;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null)
            foreach (var del in list)
                if (del != null && del.isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        var del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) { Debug.LogWarning("Attempting to add a callback to a list that's null"); return null; }
        foreach (var d in list)
            if (d != null && d.Equals(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null) { Debug.LogWarning("Attempting to add a callback to a list that's null"); return; }
        foreach (var d in list)
            if (d != null && d.Equals(ev)) return;
        var copy = ev.mCallback != null ? new EventDelegate(ev.mCallback) : new EventDelegate(ev.mTarget, ev.mMethodName);
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
        return false;
    }
}
