// Stand-in for the Unity engine (UnityEngine): built-in components with no renderer, physics, sound or
// navigation mesh behind them: they keep the values set (Animation marks a clip playing for its length;
// a NavMeshAgent walks the straight line to its destination).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float depth;
        public int cullingMask = -1;
        /// <summary>
        /// Here nearClipPlane is a private constant fixed at 0.3; in Unity it is a public property
        /// that scripts can set.
        /// </summary>
        const float nearClipPlane = 0.3f;
        public RenderTexture targetTexture;

        // The enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.Find(typeof(Camera)) is Camera c && c.enabled) return c;
                return null;
            }
        }
        // The enabled cameras on active objects.
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var go in Engine.SceneObjects())
                    if (go.activeInHierarchy && go.Find(typeof(Camera)) is Camera c && c.enabled) list.Add(c);
                return list.ToArray();
            }
        }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        /// <summary>
        /// Here aspect is private, read-only and always computed from the pixel size; in Unity it
        /// is a public property that can be set.
        /// </summary>
        float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }
        /// <summary>
        /// Render does nothing in this stub, unlike Unity, which renders the camera's view at once.
        /// </summary>
        public void Render() { }

        // Projection math, so that screen and world points map as a camera would map them.
        Vector2 HalfSize(float depth)
        {
            float h = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var t = transform;
            var l = Quaternion.Inverse(t.rotation) * (p - t.position);
            var hs = HalfSize(l.z);
            float sx = hs.x == 0 ? 0 : l.x / hs.x, sy = hs.y == 0 ? 0 : l.y / hs.y;
            return new Vector3((sx + 1f) / 2f * pixelWidth, (sy + 1f) / 2f * pixelHeight, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var t = transform;
            var hs = HalfSize(s.z);
            var l = new Vector3((s.x / pixelWidth * 2f - 1f) * hs.x, (s.y / pixelHeight * 2f - 1f) * hs.y, s.z);
            return t.position + t.rotation * l;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            var a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            var b = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
    }

    public class Renderer : Component
    {
        Material m_material;
        [SerializeField] Material m_shared;
        public bool enabled { get; set; } = true;
        // On placeholder art the material is there, blank.
        public Material sharedMaterial
        {
            get { if (m_shared == null && m_go != null && m_go.m_placeholder) m_shared = new Material(); return m_shared; }
            set { m_shared = value; }
        }
        public Material material
        {
            get { if (m_material == null) m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return m_material; }
            set { m_material = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> m_points = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { m_points[index] = position; }
    }

    public class ParticleSystem : Component
    {
        bool m_playing;
        public void Play() { m_playing = true; }
        /// <summary>
        /// The withChildren argument is ignored; Unity also plays the child particle systems when
        /// it is true.
        /// </summary>
        public void Play(bool withChildren) { m_playing = true; }
        public void Stop() { m_playing = false; }
        /// <summary>
        /// This stays true until Stop is called, whereas in Unity a non-looping system stops
        /// playing once its particles are done.
        /// </summary>
        public bool isPlaying { get { return m_playing; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        internal double m_start = double.NaN;   // game time the clip started playing; NaN when stopped
        public static implicit operator bool(AnimationState s) { return s != null; }
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
        public float time
        {
            get { return double.IsNaN(m_start) ? 0f : (float)((Time.s_time - m_start) * speed); }
            set { m_start = Time.s_time - (speed != 0 ? value / speed : 0); }
        }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        internal bool Playing
        {
            get
            {
                if (double.IsNaN(m_start)) return false;
                var mode = wrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
                return speed != 0 && (Time.s_time - m_start) * Math.Abs(speed) < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] List<AnimationClip> m_clips = new List<AnimationClip>();
        [SerializeField] List<string> m_names = new List<string>();
        [SerializeField] AnimationClip m_clip;
        [SerializeField] WrapMode m_wrap;
        [NonSerialized] List<AnimationState> m_states;

        List<AnimationState> States
        {
            get
            {
                if (m_states == null)
                {
                    m_states = new List<AnimationState>();
                    for (int i = 0; i < m_clips.Count; i++) m_states.Add(NewState(m_clips[i], m_names[i]));
                }
                return m_states;
            }
        }
        AnimationState NewState(AnimationClip c, string name)
        {
            return new AnimationState { clip = c, name = name, wrapMode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : m_wrap };
        }
        // On placeholder art every clip asked for is there, blank (length 0).
        bool Blank { get { return m_go != null && m_go.m_placeholder; } }
        AnimationState State(string name)
        {
            var s = States.Find(x => x.name == name);
            if (s == null && Blank && name != null) { AddClip(new AnimationClip { name = name, length = 0f }, name); s = States.Find(x => x.name == name); }
            return s;
        }

        public AnimationClip clip
        {
            get { if (m_clip == null && Blank) m_clip = new AnimationClip { name = m_go.name, length = 0f }; return m_clip; }
            set { m_clip = value; }
        }
        public WrapMode wrapMode { get { return m_wrap; } set { m_wrap = value; foreach (var s in States) s.wrapMode = value; } }
        public AnimationState this[string name] { get { return State(name); } }
        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_clips.Add(clip); m_names.Add(newName);
            States.Add(NewState(clip, newName));
        }
        void RemoveClip(string clipName)
        {
            int i = m_names.IndexOf(clipName);
            if (i < 0) return;
            m_clips.RemoveAt(i); m_names.RemoveAt(i);
            States.RemoveAll(s => s.name == clipName);
        }
        public AnimationClip GetClip(string name) { return State(name)?.clip; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            if (States.Find(x => x.name == animation) == null && m_clip != null && m_clip.name == animation) AddClip(m_clip, animation);
            var s = State(animation);
            if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            // Every other state is stopped whatever the PlayMode; in Unity, StopSameLayer stops
            // only states on the same layer.
            foreach (var o in States) if (o != s) { o.m_start = double.NaN; o.enabled = false; }
            s.enabled = true; s.m_start = Time.s_time;
            return true;
        }
        public void Stop() { foreach (var s in States) { s.m_start = double.NaN; s.enabled = false; } }
        public void Stop(string name) { var s = States.Find(x => x.name == name); if (s != null) { s.m_start = double.NaN; s.enabled = false; } }
        /// <summary>
        /// Sample does nothing here, unlike Unity, which applies the current animation states to
        /// the object at once.
        /// </summary>
        public void Sample() { }
        public bool isPlaying { get { return States.Exists(s => s.Playing); } }
        public bool IsPlaying(string name) { var s = States.Find(x => x.name == name); return s != null && s.Playing; }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return nameHash == Animator.StringToHash(name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        int m_state;
        double m_stateStart;
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer and normalizedTime arguments are ignored and the state always starts from the
        /// current time; Unity starts the state at the given normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { m_state = StringToHash(stateName); m_stateStart = Time.s_time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layer is ignored, and normalizedTime here is elapsed game time times speed, not
            // divided by any state length as it is in Unity.
            return new AnimatorStateInfo { nameHash = m_state, normalizedTime = (float)((Time.s_time - m_stateStart) * speed) };
        }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool m_playing;
        /// <summary>
        /// This stays true until Stop is called, whereas in Unity it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
        /// <summary>
        /// Both overloads do nothing, unlike Unity, which makes a temporary object that plays the
        /// clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }

    // No navigation mesh: the path is the straight line to the destination. As in Unity, an
    // enabled agent on an active object moves its object along it each frame at its speed and
    // halts within its stopping distance.
    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> s_agents = new List<NavMeshAgent>();
        Vector3? m_destination;
        public float speed = 3.5f, radius = 0.5f, stoppingDistance;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        /// <summary>
        /// Always PathComplete here, since there is no navigation mesh, unlike Unity, which reports
        /// partial or invalid paths.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public float remainingDistance { get { return m_destination.HasValue ? Vector3.Distance(transform.position, m_destination.Value) : 0f; } }
        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            if (!s_agents.Contains(this)) s_agents.Add(this);
            return true;
        }
        public void ResetPath() { m_destination = null; }
        public void Resume() { }

        internal static void MoveAll(float dt)
        {
            s_agents.RemoveAll(a => a.m_destroyed || a.m_go == null || a.m_go.m_destroyed);
            foreach (var a in s_agents.ToArray())
            {
                if (!a.m_enabled || !a.m_go.activeInHierarchy || !a.m_destination.HasValue) continue;
                var t = a.transform;
                float left = Vector3.Distance(t.position, a.m_destination.Value) - a.stoppingDistance;
                if (left > 0f) t.position += (a.m_destination.Value - t.position).normalized * Mathf.Min(left, a.speed * dt);
            }
        }
        internal static void Reset() { s_agents.Clear(); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }
