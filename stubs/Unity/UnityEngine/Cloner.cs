// Stand-in for Unity's engine API: what Object.Instantiate does. A GameObject is cloned with its children and components;
// serialized fields are copied and references into the cloned hierarchy are pointed at the clone's own parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceComparer.Instance);
            var root = CloneTree(srcGo.transform, map);
            var go = root.gameObject;
            go.name = srcGo.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);

            var src = srcGo.transform;
            if (parent != null) root.SetParent(parent, worldStays && !position.HasValue);
            if (position.HasValue) { root.position = position.Value; root.rotation = rotation.Value; }
            else if (parent == null) { root.localPosition = src.position; root.localRotation = src.rotation; }

            go.m_activeSelf = srcGo.m_activeSelf;
            if (go.activeInHierarchy) go.HierarchyActiveChanged();
            return (Object)map[original];
        }

        // Builds the copy inactive, so that nothing wakes before its fields are filled in.
        static Transform CloneTree(Transform src, Dictionary<object, object> map)
        {
            var sg = src.gameObject;
            var go = new GameObject(sg.name) { layer = sg.layer, tag = sg.tag, m_placeholder = sg.m_placeholder, m_activeSelf = false };
            var t = go.transform;
            map[sg] = go;
            map[src] = t;
            t.localPosition = src.localPosition;
            t.localRotation = src.localRotation;
            t.localScale = src.localScale;
            foreach (var c in sg.m_components.ToArray())
            {
                if (c is Transform || c.m_destroyed) continue;
                var existing = go.GetComponentNoAdd(c.GetType());
                var nc = existing != null && existing.GetType() == c.GetType() && !map.ContainsValue(existing) ? existing : go.AddComponent(c.GetType(), false);
                map[c] = nc;
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
            }
            foreach (var child in src.m_children.ToArray())
            {
                if (child.m_destroyed) continue;
                var ct = CloneTree(child, map);
                ct.SetParent(t, false);
                ct.gameObject.m_activeSelf = child.gameObject.m_activeSelf;
            }
            return t;
        }

        static readonly Assembly s_stubs = typeof(Object).Assembly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == s_stubs;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Private fields of game types are skipped even when marked SerializeField,
                    // which Unity's Instantiate does copy.
                    if (!stub && !f.IsPublic) continue;
                    object v = f.GetValue(src), nv;
                    if (TryCopy(v, map, out nv)) f.SetValue(dst, nv);
                }
            }
        }

        // False when the value is of a kind Unity does not serialize (the clone keeps its own).
        static bool TryCopy(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            object done;
            // An object reached twice through fields maps to one shared copy, whereas Unity's
            // plain serialization gives each field its own copy.
            if (map.TryGetValue(v, out done)) { result = done; return true; }
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) { object e; if (TryCopy(a.GetValue(i), map, out e)) na.SetValue(e, i); }
                result = na;
                return true;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[v] = nl;
                foreach (var e in (IList)v) { object ne; nl.Add(TryCopy(e, map, out ne) ? ne : null); }
                result = nl;
                return true;
            }
            if (type.IsSerializable && !(v is IEnumerable) && !(v is Delegate))
            {
                var nobj = FormatterServices.GetUninitializedObject(type);
                map[v] = nobj;
                // Every field of a nested serializable object is copied, private and NonSerialized
                // ones included, whereas Unity copies only the fields it serializes.
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object fv;
                        if (TryCopy(f.GetValue(v), map, out fv)) f.SetValue(nobj, fv);
                    }
                result = nobj;
                return true;
            }
            return false;
        }

        sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
