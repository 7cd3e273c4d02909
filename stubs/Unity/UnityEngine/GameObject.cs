// Stand-in for Unity's engine API (UnityEngine.GameObject): components, active state with OnEnable/OnDisable, lookups, placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroy;
        // A blank stand-in for an art asset: missing children and components asked for are made on demand.
        internal bool m_placeholder;
        readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (register) SceneState.Current.roots.Add(this);
            else m_asset = true;
        }

        // A loaded prefab is an asset: outside the scene, never woken; Instantiate puts copies in the scene.
        internal bool m_asset;

        // The blank stand-in for a prefab, model or scene named name.
        internal static GameObject Placeholder(string name, bool asset)
        {
            int slash = name.LastIndexOf('/');
            if (slash >= 0) name = name.Substring(slash + 1);
            return new GameObject(name, !asset) { m_placeholder = true };
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        // ---- active state ----
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf || t.m_gameObject.m_asset) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) HierarchyActiveChanged();
        }

        // Runs Awake/OnEnable or OnDisable (and stops coroutines) for the subtree whose effective state changed.
        internal void HierarchyActiveChanged()
        {
            var subtree = m_transform.Walk(false).ToList();
            bool now = activeInHierarchy;
            foreach (var t in subtree)
            {
                if (t.m_destroyed) continue;
                foreach (var mb in t.gameObject.m_components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.m_destroyed) continue;
                    if (now && !mb.gameObject.activeInHierarchy) continue;
                    if (now && !mb.m_awoken) mb.DoAwake();
                    else mb.Reconcile();
                    if (!now) mb.StopAllCoroutines();
                }
            }
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) { return AddComponent(componentType, true); }

        internal Component AddComponent(Type type, bool wake)
        {
            if (type == typeof(Transform)) return m_transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
                throw new ArgumentException("AddComponent: " + type + " is not a component type");
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponentNoAdd(rc.m_Type0) == null && !rc.m_Type0.IsAbstract) AddComponent(rc.m_Type0, wake);
            var c = (Component)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            c.m_gameObject = this;
            m_components.Add(c);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { ctor?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, c); }
            if (c is MonoBehaviour mb)
            {
                SceneState.Current.behaviours.Add(mb);
                if (wake && activeInHierarchy) mb.DoAwake();
            }
            return c;
        }

        internal Component GetComponentNoAdd(Type type)
        {
            foreach (var c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        // Placeholders make a missing component on demand.
        Component GetOrMake(Type type)
        {
            var c = GetComponentNoAdd(type);
            if (c == null && m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                c = AddComponent(type);
            return c;
        }

        /// <summary>
        /// Unity's GetComponent gives null when no component matches; here a placeholder object
        /// adds a component of the asked type and returns it, so code that checks for null to skip
        /// a missing part runs on with a blank one.
        /// </summary>
        public T GetComponent<T>() { return (T)(object)GetOrMake(typeof(T)); }
        public Component GetComponent(Type type) { return GetOrMake(type); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var t in m_transform.Walk(!includeInactive))
            {
                var c = t.gameObject.GetComponentNoAdd(type);
                if (c != null) return c;
            }
            // When nothing in the subtree matches, a placeholder adds the component to itself
            // rather than to a child, so a lookup that gives null in Unity finds a blank component
            // here.
            return m_placeholder ? GetOrMake(type) : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return m_transform.Walk(!includeInactive).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
        }
        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        // Inactive objects get no messages; disabled behaviours do, as in Unity.
        bool Deliver(string methodName, object value)
        {
            bool any = false;
            if (!activeInHierarchy) return false;
            foreach (var mb in m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.m_destroyed) continue;
                bool withArg;
                var m = Messages.FindFor(mb.GetType(), methodName, value, out withArg);
                if (m == null) continue;
                any = true;
                Messages.Call(mb, m, withArg ? new[] { value } : null);
            }
            return any;
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool absolute = name.StartsWith("/");
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var root in SceneState.Current.roots.ToArray())
            {
                if (root.m_destroyed) continue;
                foreach (var t in absolute ? new[] { root.transform } : root.transform.Walk(true))
                {
                    if (t.name != first || !t.gameObject.activeInHierarchy) continue;
                    var found = slash < 0 ? t : t.FindNoMake(path.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
            }
            // A loaded scene is a placeholder: an object the code looks up that nothing holds is made blank in it.
            if (!absolute)
                foreach (var scene in SceneManagement.SceneManager.Loaded.Values.Reverse())
                    if (!scene.m_destroyed && scene.activeInHierarchy)
                        return scene.transform.Find(path).gameObject;
            return null;
        }
        // ---- destruction ----
        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            var subtree = m_transform.Walk(false).ToList();
            foreach (var t in subtree)
                foreach (var c in t.gameObject.m_components.ToArray())
                    if (!(c is Transform)) c.OnRemoved(true);
            m_transform.DetachFromParent();
            SceneState.Current.roots.Remove(this);
            foreach (var t in subtree)
            {
                t.gameObject.m_destroyed = true;
                foreach (var c in t.gameObject.m_components) c.m_destroyed = true;
            }
        }
    }
}
