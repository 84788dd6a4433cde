// Stand-in for the Unity engine (UnityEngine): the object registry and the frame loop that EngineHost drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> s_nextFrame = new List<Action>();
        static readonly List<KeyValuePair<string, bool>> s_loads = new List<KeyValuePair<string, bool>>();
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static readonly List<string> s_sceneOrder = new List<string>();
        internal static bool s_ticking;

        class Invocation { public MonoBehaviour mb; public string name; public double due; public float rate; }

        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in s_objects.ToArray()) if (!go.m_destroyed) yield return go;
        }
        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var mb in s_behaviours.ToArray()) if (!mb.m_destroyed) yield return mb;
        }

        // --- types by name ----------------------------------------------------------
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            lock (s_types)
            {
                if (s_types.TryGetValue(name, out var found)) return found;
                Type best = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                        if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) { best = t; break; }
                    if (best != null) break;
                }
                return s_types[name] = best;
            }
        }

        // --- lifecycle --------------------------------------------------------------
        // A script is made as Unity makes it: its parameterless constructor runs when it has one,
        // otherwise none of its own constructors runs (so neither do its field initializers);
        // the engine's part of the object (the UnityEngine base class) is set up either way.
        internal static Component NewComponent(Type type)
        {
            const BindingFlags ctors = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Component c;
            if (type.GetConstructor(ctors, null, Type.EmptyTypes, null) != null)
                c = (Component)Activator.CreateInstance(type, true);
            else
            {
                c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                var engineType = type;
                while (engineType.Namespace != "UnityEngine") engineType = engineType.BaseType;
                engineType.GetConstructor(ctors, null, Type.EmptyTypes, null).Invoke(c, null);
            }
            Cloner.FillSerialized(c);
            return c;
        }
        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.m_go.m_inScene)
            {
                s_behaviours.Add(mb);
                Refresh(mb, false);
            }
        }

        // Calls Awake / OnEnable / OnDisable as the behaviour's object and enabled flag say.
        internal static void Refresh(MonoBehaviour mb, bool fromActivation)
        {
            var go = mb.m_go;
            if (mb.m_destroyed || go == null || !go.m_inScene) return;
            bool goActive = go.activeInHierarchy;
            if (goActive && !mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.m_destroyed) return;
                goActive = go.activeInHierarchy;
            }
            bool live = goActive && mb.m_enabled && mb.m_awoken;
            if (live == mb.m_live) return;
            mb.m_live = live;
            if (live) Messages.Call(mb, "OnEnable");
            else
            {
                if (!goActive) StopCoroutines(mb, c => true);
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            if (root == null || !root.m_inScene) return;
            foreach (var go in root.Tree(true).ToArray())
                foreach (var c in go.m_comps.ToArray())
                    if (c is MonoBehaviour mb) Refresh(mb, true);
        }

        // A new copy (Instantiate): its behaviours join the loop, then wake as active.
        internal static void Activate(GameObject root)
        {
            foreach (var go in root.Tree(true))
                foreach (var c in go.m_comps)
                    if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            RefreshTree(root);
        }

        // --- destroy ----------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                var tree = go.Tree(true).ToList();
                foreach (var g in tree)
                    foreach (var c in g.m_comps.ToArray())
                        if (c is MonoBehaviour mb && mb.m_live && !mb.m_destroyed) { mb.m_live = false; Messages.Call(mb, "OnDisable"); }
                foreach (var g in tree)
                    foreach (var c in g.m_comps.ToArray())
                        if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Messages.Call(mb, "OnDestroy");
                var t = go.m_transform;
                if (t.m_parent != null) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
                foreach (var g in tree)
                {
                    g.m_destroyed = true;
                    foreach (var c in g.m_comps) Kill(c);
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    if (mb.m_live) { mb.m_live = false; Messages.Call(mb, "OnDisable"); }
                    if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
                }
                c.m_go?.m_comps.Remove(c);
                c.m_go?.m_removed.Add(c.GetType());
                Kill(c);
            }
            else obj.m_destroyed = true;
        }

        static void Kill(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb) { mb.m_live = false; StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
        }

        // --- coroutines -------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string method)
        {
            if (mb.m_go == null || !mb.m_go.activeInHierarchy || mb.m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = mb, m_root = e, m_method = method };
            c.m_stack.Push(e);
            mb.m_coroutines.Add(c);
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_done)
            {
                var top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator inner) { c.m_stack.Push(inner); continue; }
                if (y is Coroutine co && co.m_done) continue;
                c.m_wait = y;
                c.m_waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.m_resumeTime = (float)(Time.s_time + w.m_seconds);
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            var y = c.m_wait;
            if (y is Coroutine co) return co.m_done;
            if (y is AsyncOperation op) return op.isDone;
            if (y is WWW www) return www.isDone;
            if (Time.frameCount <= c.m_waitFrame) return false;
            if (y is WaitForSeconds) return Time.s_time >= c.m_resumeTime - 1e-6;
            // Any other yield value, WaitForEndOfFrame included, resumes on a later frame's
            // coroutine pass; Unity resumes WaitForEndOfFrame at the end of the frame it was
            // yielded in.
            return true;
        }

        static void RunCoroutines()
        {
            foreach (var c in s_coroutines.ToArray())
                if (!c.m_done && !c.m_owner.m_destroyed && Ready(c)) Step(c);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_owner.m_coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in mb.m_coroutines.ToArray()) if (which(c)) Finish(c);
        }

        // --- Invoke -----------------------------------------------------------------
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            s_invokes.Add(new Invocation { mb = mb, name = name, due = Time.s_time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_invokes.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name));
        }
        static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(inv) || inv.due > Time.s_time + 1e-6) continue;
                if (inv.rate > 0f) inv.due += inv.rate; else s_invokes.Remove(inv);
                if (inv.mb.m_destroyed) { s_invokes.Remove(inv); continue; }
                if (!Messages.CallOn(inv.mb, inv.name, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called.");
            }
        }

        internal static void NextFrame(Action a) { s_nextFrame.Add(a); }

        // --- scenes -----------------------------------------------------------------
        internal static void LoadLevel(string name, bool additive)
        {
            s_loads.Add(new KeyValuePair<string, bool>(name, additive));
            // Outside a tick the load happens at once, and inside one it happens at the next
            // RunLoads of the same tick; Unity loads a scene only in the next frame.
            if (!s_ticking) RunLoads();
        }
        internal static int s_asyncLoads;
        internal static bool IsLoading { get { return s_loads.Count > 0 || s_asyncLoads > 0; } }

        static void RunLoads()
        {
            while (s_loads.Count > 0)
            {
                var l = s_loads[0];
                s_loads.RemoveAt(0);
                DoLoad(l.Key, l.Value);
            }
        }

        internal static void DoLoad(string name, bool additive)
        {
            if (!additive)
                foreach (var go in SceneObjects().ToArray())
                    if (go.m_transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
            int index = s_sceneOrder.IndexOf(name);
            if (!additive) { Application.s_loadedLevelName = name; Application.s_loadedLevel = index; }
            // A name with no registered builder still unloads the old scene and records the level,
            // with index -1; Unity logs an error and loads nothing.
            if (s_scenes.TryGetValue(name, out var build)) build();
            if (!additive)
                foreach (var mb in Behaviours().ToArray())
                    if (mb.m_awoken && !mb.m_destroyed && mb.m_go.activeInHierarchy) Messages.CallOn(mb, "OnLevelWasLoaded", index, true);
        }

        // --- the frame --------------------------------------------------------------
        internal static void Tick(float dt)
        {
            if (s_ticking) throw new InvalidOperationException("EngineHost.Tick is not reentrant");
            s_ticking = true;
            try
            {
                Time.Advance(dt);
                var next = s_nextFrame.ToArray(); s_nextFrame.Clear();
                foreach (var a in next) a();
                RunLoads();

                foreach (var mb in Behaviours()) StartIfDue(mb);
                // This frame never calls FixedUpdate or OnGUI, unlike Unity, which calls
                // FixedUpdate at each fixed physics step and OnGUI for GUI events.
                foreach (var mb in Behaviours())
                {
                    if (!mb.m_live || mb.m_destroyed) continue;
                    StartIfDue(mb);
                    if (mb.m_live && !mb.m_destroyed) Messages.Call(mb, "Update");
                }
                RunInvokes();
                RunCoroutines();
                NavMeshAgent.MoveAll(dt);
                foreach (var mb in Behaviours())
                    if (mb.m_live && mb.m_started && !mb.m_destroyed) Messages.Call(mb, "LateUpdate");

                var due = s_destroys.Where(d => d.Value <= Time.s_time + 1e-6).ToList();
                s_destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) DestroyNow(d.Key);
                RunLoads();

                s_objects.RemoveAll(g => g.m_destroyed);
                s_behaviours.RemoveAll(b => b.m_destroyed);
                Input.EndFrame();
            }
            finally { s_ticking = false; }
        }

        static void StartIfDue(MonoBehaviour mb)
        {
            if (!mb.m_live || mb.m_started || mb.m_destroyed) return;
            mb.m_started = true;
            var r = Messages.Call(mb, "Start");
            if (r is IEnumerator e && mb.m_live && !mb.m_destroyed) Engine.StartCoroutine(mb, e, "Start");
        }

        internal static void BroadcastAll(string message, object value, bool withArg)
        {
            foreach (var mb in Behaviours().ToArray())
                if (mb.m_awoken && !mb.m_destroyed && mb.m_go.activeInHierarchy) Messages.CallOn(mb, message, value, withArg);
        }

        internal static void Reset()
        {
            foreach (var go in SceneObjects().ToArray()) if (go.m_transform.m_parent == null) DestroyNow(go);
            s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear();
            s_destroys.Clear(); s_nextFrame.Clear(); s_loads.Clear(); s_asyncLoads = 0;
            Time.Reset();
            Application.s_loadedLevel = -1; Application.s_loadedLevelName = ""; Application.s_quitRequested = false; Application.s_openedUrls.Clear();
            Application.s_platform = RuntimePlatform.WindowsPlayer;
            Resources.Reset();
            NavMeshAgent.Reset();
            Physics.s_pointed = null;
            Transform.s_lacks.Clear();
        }
    }

    // SendMessage and the engine's own messages (Awake, Update…), by reflection.
    static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out var m)) return m;
                MethodInfo none = null, one = null;
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                        int n = mi.GetParameters().Length;
                        if (n == 0 && none == null) none = mi;
                        if (n == 1 && one == null) one = mi;
                    }
                return s_cache[key] = withArg ? (one ?? none) : none;
            }
        }

        // An engine message: returns what the method returned (Start may be a coroutine).
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name, false);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool CallOn(MonoBehaviour mb, string name, object value, bool withArg)
        {
            var m = Method(mb.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
                    else if (value != null && !pt.IsInstanceOfType(value)) value = Convert.ChangeType(value, pt);
                    args = new[] { value };
                }
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException) { Debug.LogException(e); }
            return true;
        }

        static bool SendTo(GameObject go, string name, object value, bool withArg)
        {
            bool found = false;
            foreach (var c in go.m_comps.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) found |= CallOn(mb, name, value, withArg);
            return found;
        }
        static void NoReceiver(bool found, string name, SendMessageOptions o)
        {
            if (!found && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Send(GameObject go, string name, object value, bool withArg, SendMessageOptions o)
        {
            NoReceiver(SendTo(go, name, value, withArg), name, o);
        }
        internal static void Broadcast(GameObject go, string name, object value, bool withArg, SendMessageOptions o)
        {
            bool found = SendTo(go, name, value, withArg);
            foreach (Transform ch in go.m_transform)
                foreach (var g in ch.m_go.Tree(false)) found |= SendTo(g, name, value, withArg);
            NoReceiver(found, name, o);
        }
    }
}
