// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and its position/rotation/scale math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            // Local scales are multiplied axis by axis and rotations are ignored. Under a rotated
            // parent with uneven scale, this can differ from Unity's lossyScale, which is read
            // from the world matrix.
            get { var s = m_localScale; for (var p = m_parent; p != null; p = p.m_parent) s = Vector3.Scale(s, p.m_localScale); return s; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // --- hierarchy --------------------------------------------------------------
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (var a = p; a != null; a = a.m_parent) if (a == this) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshTree(m_go);
        }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here. In Unity, this call reorders the scene's root
            // objects.
            if (m_parent == null) return;
            var l = m_parent.m_children; l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        // Find a child by name or by path "a/b/c" (inactive ones too). Under placeholder art the missing
        // children along the path are made, so that the screen's code finds what it looks for; this
        // holds for GameObject.Find's paths too, from the first placeholder on the path.
        public Transform Find(string name)
        {
            if (name == null) return null;
            return FindPath(name.Split('/'), 0, m_go.m_placeholder);
        }
        public Transform FindChild(string name) { return Find(name); }

        // Paths the host says the missing art has not (EngineHost.ArtLacks): no blank is made there.
        internal static readonly List<string> s_lacks = new List<string>();
        internal static bool Lacks(Transform parent, string name)
        {
            if (s_lacks.Count == 0) return false;
            string path = name;
            for (var p = parent; p != null; p = p.m_parent) path = p.m_go.m_name + "/" + path;
            return s_lacks.Exists(l => ("/" + path).EndsWith("/" + l));
        }

        internal Transform FindPath(string[] parts, int from, bool create)
        {
            var t = this;
            for (int i = from; i < parts.Length; i++)
            {
                if (parts[i].Length == 0) continue;
                Transform next = null;
                foreach (var c in t.m_children) if (c.m_go.m_name == parts[i] && !c.m_go.m_destroyed) { next = c; break; }
                if (next == null)
                {
                    if (!(create || t.m_go.m_placeholder) || t.m_go.m_destroyed || Lacks(t, parts[i])) return null;
                    var go = new GameObject(parts[i], t.m_go.m_inScene) { layer = t.m_go.layer };
                    go.m_placeholder = true;
                    next = go.m_transform;
                    next.m_parent = t; t.m_children.Add(next);
                }
                t = next;
            }
            return t;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
