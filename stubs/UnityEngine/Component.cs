// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        /// <summary>
        /// This is null for a component with no GameObject, whereas in Unity every live component
        /// is attached to one.
        /// </summary>
        public Transform transform { get { return m_go?.m_transform; } }
        /// <summary>
        /// Without a GameObject the name is kept on the component itself, whereas Unity always uses
        /// the GameObject's name.
        /// </summary>
        public override string name { get { return m_go != null ? m_go.name : m_name; } set { if (m_go != null) m_go.name = value; else m_name = value; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return m_go.GetComponentInChildren(type, includeInactive); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_go.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }

        public Animation animation { get { return m_go.animation; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public Camera camera { get { return m_go.camera; } }
        public Collider collider { get { return m_go.collider; } }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { m_go.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_go.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_go.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Engine.Refresh(mb, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_live;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();


        // --- coroutines -------------------------------------------------------------
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Engine.StartCoroutine(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Method(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Engine.StartCoroutine(this, e, methodName);
        }

        // --- Invoke -----------------------------------------------------------------
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_root;
        internal string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_waitFrame;
        internal float m_resumeTime;
        internal bool m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        /// <summary>
        /// The seconds are stored here and applied only where the engine reads them.
        /// </summary>
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
}
