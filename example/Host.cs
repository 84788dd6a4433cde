// The host's part of a run: what the Unity player does for the game and no more. It sets the
// folders, builds the static database from the schema, registers the scenes' own objects, runs
// the frame loop, performs clicks as NGUI's UICamera does and prints what is on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Welvavex.Example
{
    public class Host
    {
        public const float FrameTime = 1f / 30f;

        private readonly string repoRoot;
        private readonly string runFolder;

        /// <param name="repoRoot">the project's root (schema file, shipped resources)</param>
        /// <param name="runFolder">where this run keeps its files (data, persistent data)</param>
        public Host(string repoRoot, string runFolder)
        {
            this.repoRoot = repoRoot;
            this.runFolder = runFolder;
        }

        /// <summary>
        /// Folders, the static database (the schema plus the run's own rows) where DataBaseMgr
        /// looks, and the scenes' objects. rowsSql may be null.
        /// </summary>
        public void Prepare(string rowsSql)
        {
            EngineHost.Reset();
            string data = Path.Combine(runFolder, "Data");
            string persistent = Path.Combine(runFolder, "Persistent");
            string streaming = Path.Combine(data, "StreamingAssets");
            Directory.CreateDirectory(Path.Combine(data, "LocalRes"));
            Directory.CreateDirectory(persistent);
            Directory.CreateDirectory(streaming);
            EngineHost.Platform = RuntimePlatform.WindowsPlayer;
            EngineHost.DataPath = data;
            EngineHost.PersistentDataPath = persistent;
            EngineHost.StreamingAssetsPath = streaming;
            EngineHost.TemporaryCachePath = Path.Combine(runFolder, "Temp");
            EngineHost.ResourcesFolder = Path.Combine(repoRoot, "example", "Resources");
            BuildDatabase(Path.Combine(data, "LocalRes", "static_client.bytes"), rowsSql);

            EngineHost.RegisterScene("Boot", () => { NewMainCamera(); new GameObject("Main").AddComponent<Main>(); });
            foreach (string scene in new[] { "LoginScene", "Home", "Use4Shutdown" })
                EngineHost.RegisterScene(scene, () => NewMainCamera());
        }

        private void BuildDatabase(string file, string rowsSql)
        {
            if (File.Exists(file))
                File.Delete(file);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            {
                con.Open();
                foreach (string sql in new[] { File.ReadAllText(Path.Combine(repoRoot, "003_ZensaRixDb", "schema.sql")), rowsSql })
                {
                    if (string.IsNullOrEmpty(sql))
                        continue;
                    using (SqliteCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
                con.Close();
            }
        }

        // Every scene of the game has a "MainCamera" carrying LogicMonoHandler.
        private static void NewMainCamera()
        {
            GameObject cam = new GameObject("MainCamera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<LogicMonoHandler>();
        }

        /// <summary>Loads the first scene, as the player does at its start.</summary>
        public void Boot()
        {
            Application.LoadLevel("Boot");
        }

        public void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime)
                EngineHost.Tick(FrameTime);
        }

        /// <summary>Runs frames until the condition holds; false when the time ran out.</summary>
        public bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameTime)
            {
                if (condition())
                    return true;
                EngineHost.Tick(FrameTime);
                // replies arrive on the network thread: give them a moment
                System.Threading.Thread.Sleep(1);
            }
            return condition();
        }

        /// <summary>A click on the active object at path, delivered as NGUI's UICamera does.</summary>
        public bool Click(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
                return false;
            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener != null && listener.onClick != null)
                listener.onClick(go);
            UIButton button = go.GetComponent<UIButton>();
            if (button != null && button.isEnabled)
            {
                UIButton.current = button;
                EventDelegate.Execute(button.onClick);
                UIButton.current = null;
            }
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>
        /// What is on screen: each active frame under the UI root with the texts of its active
        /// labels, one "path: text" line each.
        /// </summary>
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (IGrouping<string, UILabel> frame in UnityEngine.Object.FindObjectsOfType<UILabel>()
                .Where(l => l.enabled && l.gameObject.activeInHierarchy)
                .GroupBy(l => FrameName(l.transform)))
            {
                sb.AppendLine("[" + frame.Key + "]");
                foreach (UILabel label in frame)
                    sb.AppendLine("  " + PathBelow(label.transform, frame.Key) + ": " + label.text);
            }
            return sb.ToString();
        }

        /// <summary>The text of the active label whose path ends with pathEnd, or null.</summary>
        public string LabelText(string pathEnd)
        {
            UILabel label = UnityEngine.Object.FindObjectsOfType<UILabel>()
                .FirstOrDefault(l => l.gameObject.activeInHierarchy && FullPath(l.transform).EndsWith(pathEnd));
            return label == null ? null : label.text;
        }

        // The frame a widget belongs to: the child of "FrameNode" it sits under, else its root.
        private static string FrameName(Transform t)
        {
            Transform top = t;
            while (top.parent != null && top.parent.name != "FrameNode")
                top = top.parent;
            return top.name;
        }

        private static string PathBelow(Transform t, string frame)
        {
            List<string> names = new List<string>();
            for (Transform p = t; p != null && p.name != frame; p = p.parent)
                names.Insert(0, p.name);
            return string.Join("/", names);
        }

        private static string FullPath(Transform t)
        {
            List<string> names = new List<string>();
            for (Transform p = t; p != null; p = p.parent)
                names.Insert(0, p.name);
            return string.Join("/", names);
        }
    }
}
