// Stand-in for Unity's engine API (UnityEngine.Object): names, null-on-destroy, Instantiate clones, Destroy at frame end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        int m_id = ++s_nextId;
        internal bool m_destroyed;
        internal bool m_destroyPending;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

        public int GetInstanceID() { return m_id; }
        public override int GetHashCode() { return m_id; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !Alive(this)); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj) || obj.m_destroyPending) return;
            if (t > 0f) { SceneState.Current.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); return; }
            obj.m_destroyPending = true;
            SceneState.Current.pendingDestroys.Add(obj);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored, so assets are destroyed here as well, while Unity
            // refuses to destroy an asset unless that flag is true.
            if (!Alive(obj)) return;
            obj.DestroyNow();
        }
        internal virtual void DestroyNow() { m_destroyed = true; }

        // A copy of an asset object (textures, clips, materials) for Instantiate.
        internal virtual Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.m_id = ++s_nextId;
            o.m_destroyPending = false;
            return o;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- Find ----
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var root in SceneState.Current.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) { list.AddRange(root.transform.Walk(false).Select(t => (Object)t.gameObject)); continue; }
                list.AddRange(root.GetComponentsInChildren(type, false));
            }
            return list.ToArray();
        }
    }

}
