// Stand-in for the Unity engine (UnityEngine): the host's handle on the stand-in (not a Unity API):
// it runs frames, registers scenes, names folders and settings, and broadcasts application events.
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Runs one frame of dt seconds: Start, Update, Invokes, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Tick(float dt) { Engine.Tick(dt); }

        /// <summary>What Application.LoadLevel* builds for a scene name; the order of registration is the level index.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.s_sceneOrder.Contains(name)) Engine.s_sceneOrder.Add(name);
            Engine.s_scenes[name] = build;
        }

        /// <summary>The folder that stands for the game's Resources (Resources.Load finds files there).</summary>
        public static string ResourcesFolder { get; set; }

        public static string DataPath { set { Application.s_dataPath = value; } }
        public static string PersistentDataPath { set { Application.s_persistentDataPath = value; PlayerPrefs.Unload(); } }
        public static string StreamingAssetsPath { set { Application.s_streamingAssetsPath = value; } }
        public static string TemporaryCachePath { set { Application.s_temporaryCachePath = value; } }
        public static RuntimePlatform Platform { set { Application.s_platform = value; } }
        public static NetworkReachability InternetReachability { set { Application.s_reachability = value; } }
        public static void SetScreenSize(int width, int height) { Screen.s_width = width; Screen.s_height = height; }

        /// <summary>Input as a device would give it; button presses and touches are kept for the next frame only.</summary>
        public static Vector3 MousePosition { set { Input.s_mousePosition = value; } }
        public static void MouseButtonDown(int button) { Input.s_down.Add(button); }
        public static void MouseButtonUp(int button) { Input.s_up.Add(button); }
        public static void SetTouches(params Touch[] touches) { Input.s_touches = touches ?? new Touch[0]; }
        /// <summary>The collider under the pointer, which Physics.Raycast hits (null: none).</summary>
        public static void PointAt(Collider collider) { Physics.s_pointed = collider; }

        /// <summary>The URLs Application.OpenURL was asked to open, and whether Application.Quit was called.</summary>
        public static System.Collections.Generic.IReadOnlyList<string> OpenedUrls { get { return Application.s_openedUrls; } }
        public static bool QuitRequested { get { return Application.s_quitRequested; } }

        public static void Pause(bool paused) { Engine.BroadcastAll("OnApplicationPause", paused, true); }
        public static void Focus(bool focused) { Engine.BroadcastAll("OnApplicationFocus", focused, true); }
        public static void Quit() { Engine.BroadcastAll("OnApplicationQuit", null, false); }

        /// <summary>Destroys every object, forgets pending work and restarts the clock (for tests).</summary>
        public static void Reset() { Engine.Reset(); }

        // Missing art is blank wherever the code looks for a child, except at the paths the host
        // names here as not in the art, e.g. "CardEquipment(Clone)/Tab/BannerBtn6" where a row of
        // tab buttons ends (a path matches the end of an object's full path). Cleared by Reset.
        public static void ArtLacks(string path) { Transform.s_lacks.Add(path); }
    }
}
