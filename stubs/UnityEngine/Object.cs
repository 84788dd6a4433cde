// Stand-in for the Unity engine (UnityEngine): UnityEngine.Object, with Unity's null test for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        internal string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // --- Instantiate ------------------------------------------------------------
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneTree(go, null, null);
            if (original is Component c) return Cloner.CloneComponentOwner(c, null, null);
            // Objects other than GameObjects and components get a shallow field copy, so their
            // reference fields and containers are shared with the original; Unity clones the
            // serialized data instead.
            var copy = (Object)original.MemberwiseClone();
            copy.m_id = ++s_nextId; copy.m_destroyed = false; copy.m_name = original.m_name + "(Clone)";
            return copy;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneTree(go, position, rotation);
            if (original is Component c) return Cloner.CloneComponentOwner(c, position, rotation);
            return Instantiate(original);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // --- Destroy ----------------------------------------------------------------
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored, so this destroys anything it is given; Unity refuses
        /// to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        // --- Find -------------------------------------------------------------------
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.m_comps) if (type.IsInstanceOfType(c) && !c.m_destroyed) list.Add(c);
            }
            return list.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    // Copies a GameObject tree with its components (Instantiate).
    static class Cloner
    {
        internal static Component CloneComponentOwner(Component c, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<Object, Object>();
            CloneTree(c.gameObject, pos, rot, map);
            return (Component)map[c];
        }

        internal static GameObject CloneTree(GameObject src, Vector3? pos, Quaternion? rot)
        {
            return CloneTree(src, pos, rot, new Dictionary<Object, Object>());
        }

        static GameObject CloneTree(GameObject src, Vector3? pos, Quaternion? rot, Dictionary<Object, Object> map)
        {
            var root = CopyObjects(src, null, map);
            root.m_name = src.m_name + "(Clone)";
            root.transform.m_localPosition = pos ?? src.transform.position;
            root.transform.m_localRotation = rot ?? src.transform.rotation;
            root.transform.m_localScale = src.transform.localScale;
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            Engine.Activate(root);
            return root;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_name, false);
            go.tag = src.tag; go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf; go.m_placeholder = src.m_placeholder;
            map[src] = go; map[src.transform] = go.transform;
            var t = go.transform;
            t.m_localPosition = src.transform.m_localPosition;
            t.m_localRotation = src.transform.m_localRotation;
            t.m_localScale = src.transform.m_localScale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (var c in src.m_comps)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = Engine.NewComponent(c.GetType());
                copy.m_go = go;
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                go.m_comps.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.m_children.ToArray())
                if (!child.gameObject.m_destroyed) CopyObjects(child.gameObject, t, map);
            go.m_inScene = true;
            Engine.Register(go);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        // The fields Unity would copy: public ones, [SerializeField] ones and auto-property backing fields;
        // not [NonSerialized], readonly, delegates, or containers other than arrays and lists.
        static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out var f)) return f;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                    foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (fi.IsInitOnly || fi.IsNotSerialized || typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
                        // Compiler-generated backing fields are taken without any attribute, while
                        // Unity serializes an auto-property's backing field only when it is marked
                        // [field: SerializeField].
                        bool wanted = fi.IsPublic || fi.IsDefined(typeof(SerializeField), true) || fi.IsDefined(typeof(CompilerGeneratedAttribute), false);
                        if (!wanted || !Copyable(fi.FieldType)) continue;
                        list.Add(fi);
                    }
                return s_fields[type] = list.ToArray();
            }
        }

        // As Unity's serializer leaves them on a new script: serialized strings, arrays, lists and
        // serializable classes are never null.
        internal static void FillSerialized(Component c)
        {
            foreach (var fi in FieldsOf(c.GetType()))
            {
                if (fi.GetValue(c) != null || fi.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                Type t = fi.FieldType;
                if (t == typeof(string)) fi.SetValue(c, string.Empty);
                else if (t.IsArray) fi.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    fi.SetValue(c, Activator.CreateInstance(t));
            }
        }

        // A component of missing art, as its prefab would carry it: each reference it holds to an
        // object, a transform or a script (widgets included) is wired, before Awake, to a blank
        // child named by the field, as the art wires them in the editor. A script's empty array or
        // list of them gets BlankEntries entries, entry i under its own blank child "<field>i", or
        // as many as the host says the art has where it names "<field>i" as lacking
        // (EngineHost.ArtLacks, up to MaxEntries); one of assets (clips, textures) gets blank assets.
        const int BlankEntries = 4;     // enough for the fixed counts the screens index
        const int MaxEntries = 8;
        internal static void WireBlank(Component c)
        {
            foreach (var fi in FieldsOf(c.GetType()))
            {
                Type t = fi.FieldType;
                object v = fi.GetValue(c);
                if (fi.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                if (v is IList list && list.Count == 0 && c is MonoBehaviour)
                {
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (!Wirable(et) && (!typeof(Object).IsAssignableFrom(et) || typeof(Component).IsAssignableFrom(et) || et.IsAbstract)) continue;
                    int n = 0;
                    while (n < MaxEntries && !Transform.Lacks(c.transform, fi.Name + n)) n++;
                    if (n == MaxEntries) n = BlankEntries;
                    if (t.IsArray) fi.SetValue(c, list = Array.CreateInstance(et, n));
                    for (int i = 0; i < n; i++)
                    {
                        object e = Wirable(et) ? Blank(c.transform.Find(fi.Name + i + "/" + fi.Name).gameObject, et) : Resources.Placeholder(fi.Name + i, et);
                        if (t.IsArray) list[i] = e; else list.Add(e);
                    }
                }
                if (v == null && Wirable(t)) fi.SetValue(c, Blank(c.transform.Find(fi.Name).gameObject, t));
            }
        }

        static bool Wirable(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract); }
        static object Blank(GameObject child, Type t)
        {
            return t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (object)(child.Find(t) ?? child.AddComponent(t));
        }

        static bool Copyable(Type t)
        {
            // Every value type passes here, whereas Unity serializes a custom struct only if it is
            // marked [Serializable].
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // The element check recurses, so jagged arrays, lists of lists and multidimensional
            // arrays of copyable elements pass. Unity's serializer skips nested containers and
            // multidimensional arrays.
            if (t.IsArray) return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var fi in FieldsOf(src.GetType()))
            {
                object v = fi.GetValue(src);
                fi.SetValue(dst, Remap(v, map));
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
