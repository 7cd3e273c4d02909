// Stand-in for Unity's engine API: calling script messages (Awake, Update, SendMessage, Invoke) by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_noArg = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A method of that name without parameters, looked up from the most derived type down to MonoBehaviour.
        internal static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            lock (s_noArg)
                if (s_noArg.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(Flags))
                    if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            lock (s_noArg) s_noArg[key] = m;
            return m;
        }

        // A method of that name taking no parameter or one that accepts the value.
        internal static MethodInfo FindFor(Type type, string name, object value, out bool withArg)
        {
            withArg = false;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (var mi in t.GetMethods(Flags))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    var ps = mi.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { withArg = true; return mi; }
                    if (ps.Length == 0) none = mi;
                }
                if (none != null) return none;
            }
            return null;
        }

        // Calls the message; an exception is logged, as Unity does, and does not stop the frame.
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); }
            return null;
        }

        internal static object Send(object target, string name)
        {
            return Call(target, Find(target.GetType(), name));
        }
    }
}
