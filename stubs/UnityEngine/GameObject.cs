// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_comps = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_inScene;        // false for assets (prefabs from Resources / bundles)
        internal bool m_placeholder;    // made for missing art: Find creates children, GetComponent adds
        internal bool m_dontDestroy;
        internal readonly HashSet<Type> m_removed = new HashSet<Type>();  // components the code destroyed here

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            m_name = name;
            m_transform = new Transform { m_go = this };
            m_comps.Add(m_transform);
            m_inScene = inScene;
            if (inScene) Engine.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_transform; t != null; t = t.m_parent) if (!t.m_go.m_activeSelf) return false;
                return !m_destroyed;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.RefreshTree(this);
        }

        // --- components -------------------------------------------------------------
        internal Component Find(Type type)
        {
            foreach (var c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        // GetComponent: on placeholder art a missing component is added, so the caller's code can run;
        // it stands for one the art carries, so its references come wired (Cloner.WireBlank). One
        // that the code destroyed on this object is not added again.
        internal Component Get(Type type)
        {
            // Unity's GetComponent never adds a component and gives null when none is attached;
            // here, on placeholder art, a concrete component type that the code has not removed
            // from this object is added and returned instead.
            var c = Find(type);
            if (c == null && m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !m_removed.Contains(type))
                c = AddComponent(type, true);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)Get(typeof(T)); }
        public Component GetComponent(Type type) { return Get(type); }
        public Component GetComponent(string type)
        {
            var c = m_comps.FirstOrDefault(x => !x.m_destroyed && x.GetType().Name == type);
            if (c != null || !m_placeholder) return c;
            var t = Engine.FindType(type);
            // Unity looks the string up among attached components only; on placeholder art this
            // stub also turns the name into a type and adds that component through Get, while a
            // name that matches no type gives null.
            return t == null ? null : Get(t);
        }
        public Component[] GetComponents(Type type) { return m_comps.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() { return m_comps.Where(c => !c.m_destroyed && c is T).Cast<T>().ToArray(); }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !m_activeSelf) yield break;
            yield return this;
            foreach (var ch in m_transform.m_children.ToArray())
                foreach (var g in ch.m_go.Tree(includeInactive)) yield return g;
        }
        internal Component InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            foreach (var g in Tree(includeInactive))
            {
                var c = g.Find(type);
                if (c != null) return c;
            }
            // When nothing in the tree matches, a placeholder adds the component to itself, not to
            // a child; Unity returns null in that case.
            return m_placeholder ? Get(type) : null;
        }
        public Component GetComponentInChildren(Type type) { return InChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return InChildren(type, includeInactive); }
        public T GetComponentInChildren<T>() { return (T)(object)InChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)InChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            var t = Engine.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no script class named '" + className + "'"); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type) { return AddComponent(type, false); }
        Component AddComponent(Type type, bool wired)
        {
            if (type == typeof(Transform)) return m_transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && Find(rt) == null && !rt.IsAbstract) AddComponent(rt);
            var c = Engine.NewComponent(type);
            c.m_go = this;
            m_comps.Add(c);
            if (wired) Cloner.WireBlank(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        // Unity 4 shortcut properties
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        // --- messages ---------------------------------------------------------------
        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
        public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { Messages.Broadcast(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Messages.Broadcast(this, methodName, null, false, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Messages.Broadcast(this, methodName, value, true, options); }

        // --- static find ------------------------------------------------------------
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
                return Engine.SceneObjects().FirstOrDefault(g => g.m_name == name && g.activeInHierarchy);
            bool rooted = name[0] == '/';
            var parts = name.Trim('/').Split('/');
            foreach (var g in Engine.SceneObjects())
            {
                if (g.m_name != parts[0] || (rooted && g.m_transform.m_parent != null)) continue;
                var t = g.m_transform.FindPath(parts, 1, false);
                if (t != null && t.m_go.activeInHierarchy) return t.m_go;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
