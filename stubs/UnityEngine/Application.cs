// Stand-in for the Unity engine (UnityEngine): Application, Time, Screen, Debug, PlayerPrefs, Input, Physics, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The four paths are fixed folders under the app's base directory, whereas Unity picks
        /// them per platform.
        /// </summary>
        internal static string s_dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        internal static string s_persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
        internal static string s_streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets");
        internal static string s_temporaryCachePath = Path.Combine(AppContext.BaseDirectory, "cache");
        internal static RuntimePlatform s_platform = RuntimePlatform.WindowsPlayer;
        internal static NetworkReachability s_reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static readonly List<string> s_openedUrls = new List<string>();
        internal static bool s_quitRequested;
        internal static int s_loadedLevel = -1;
        internal static string s_loadedLevelName = "";

        public static string dataPath { get { return s_dataPath; } }
        public static string persistentDataPath { get { return s_persistentDataPath; } }
        public static string streamingAssetsPath { get { return s_streamingAssetsPath; } }
        public static string temporaryCachePath { get { return s_temporaryCachePath; } }
        public static RuntimePlatform platform { get { return s_platform; } }
        public static NetworkReachability internetReachability { get { return s_reachability; } }
        /// <summary>
        /// This is always true, whereas Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool isLoadingLevel { get { return Engine.IsLoading; } }
        public static int loadedLevel { get { return s_loadedLevel; } }
        public static string loadedLevelName { get { return s_loadedLevelName; } }

        /// <summary>
        /// The url is only recorded and logged, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { s_openedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }
        /// <summary>
        /// Only a flag is set and the program keeps running, whereas Unity ends the player.
        /// </summary>
        public static void Quit() { s_quitRequested = true; }

        static string LevelName(int index)
        {
            return index >= 0 && index < Engine.s_sceneOrder.Count ? Engine.s_sceneOrder[index] : index.ToString();
        }
        public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
        public static void LoadLevel(int index) { Engine.LoadLevel(LevelName(index), false); }
        public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadAsync(LevelName(index), false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadAsync(name, true); }
        static AsyncOperation LoadAsync(string name, bool additive)
        {
            var op = new AsyncOperation();
            Engine.s_asyncLoads++;
            Engine.NextFrame(() => { Engine.s_asyncLoads--; Engine.DoLoad(name, additive); op.Complete(); });
            return op;
        }
    }

    public static class Time
    {
        internal static double s_time, s_realtime;
        static float s_deltaTime;
        static int s_frameCount;

        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)s_realtime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            s_frameCount++;
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
            s_realtime += dt;
        }
        internal static void Reset() { s_time = 0; s_realtime = 0; s_deltaTime = 0; s_frameCount = 0; timeScale = 1f; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720, whereas Unity reports the real window or display
        /// size.
        /// </summary>
        internal static int s_width = 1280, s_height = 720;
        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is ignored, whereas Unity uses it to highlight the object in the
        /// editor console.
        /// </summary>
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    // Kept in a file under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    try
                    {
                        if (File.Exists(FilePath))
                            s_values = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? s_values;
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
                }
                return s_values;
            }
        }
        internal static void Unload() { s_values = null; }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char kind)
        {
            return Values.TryGetValue(key, out var v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v != null ? int.Parse(v) : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v != null ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values));
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    // Nothing is pressed unless the host says so (EngineHost).
    public static class Input
    {
        internal static Vector3 s_mousePosition;
        internal static Touch[] s_touches = new Touch[0];
        internal static readonly HashSet<int> s_down = new HashSet<int>(), s_up = new HashSet<int>();

        public static Vector3 mousePosition { get { return s_mousePosition; } }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static bool GetMouseButtonDown(int button) { return s_down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_up.Contains(button); }
        internal static void EndFrame() { s_down.Clear(); s_up.Clear(); s_touches = new Touch[0]; }
    }

    // No physics: a ray hits only the collider the host says is under the pointer
    // (EngineHost.PointAt), when it is active and its layer is in the mask; else nothing. It hits
    // where the ray enters the collider's box (a BoxCollider's center and size), or, passing
    // beside the box, at the collider's position.
    public static class Physics
    {
        internal static Collider s_pointed;
        static bool Hit(Ray ray, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Collider c = s_pointed;
            if (c == null || c.gameObject == null || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) return false;
            float t;
            hitInfo = c is BoxCollider box && Enters(box, ray, out t)
                ? new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t }
                : new RaycastHit { collider = c, point = c.transform.position };
            return true;
        }
        // The slab test in the box's own space, where the ray keeps its parameter t.
        static bool Enters(BoxCollider box, Ray ray, out float t)
        {
            Vector3 o = box.transform.InverseTransformPoint(ray.origin), d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 lo = box.center - box.size * 0.5f, hi = box.center + box.size * 0.5f;
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { t = 0f; return false; }
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Hit(ray, ~0, out hitInfo); }
        /// <summary>
        /// The distance argument is ignored here, so a hit lies at any range, whereas Unity reports
        /// only hits within that distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Hit(ray, ~0, out hitInfo); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Hit(ray, layerMask, out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Hit(new Ray(origin, direction), layerMask, out hitInfo); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Hit(new Ray(origin, direction), layerMask, out h); }
    }

    public struct LayerMask
    {
        static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        int m_mask;
        public int value { get { return m_mask; } set { m_mask = value; } }
        public static implicit operator int(LayerMask m) { return m.m_mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { m_mask = i }; }
        // Layer names the project asks for are given the next free user layer (8…31).
        public static int NameToLayer(string layerName)
        {
            lock (s_names)
            {
                int i = s_names.IndexOf(layerName);
                // Unity returns -1 for a name not set up in the project. Here the first new name
                // gets 8, because the list starts with eight entries, and the next new name gets
                // 9.
                if (i >= 0 && layerName.Length > 0) return i;
                // Once 32 names exist, new names give -1, matching Unity's 32 layers.
                if (string.IsNullOrEmpty(layerName) || s_names.Count >= 32) return -1;
                s_names.Add(layerName);
                return s_names.Count - 1;
            }
        }
    }
}
