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
        // Game time runs faster than the wall clock; each frame leaves the network threads a
        // moment, as the frames of a real player do.
        private const int FramePauseMs = 5;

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
            Directory.CreateDirectory(persistent);
            Directory.CreateDirectory(streaming);
            // the game's own platform: the JP store build runs on Android
            EngineHost.Platform = RuntimePlatform.Android;
            EngineHost.DataPath = data;
            EngineHost.PersistentDataPath = persistent;
            EngineHost.StreamingAssetsPath = streaming;
            EngineHost.TemporaryCachePath = Path.Combine(runFolder, "Temp");
            EngineHost.ResourcesFolder = Path.Combine(repoRoot, "example", "Resources");
            // on Android DataBaseMgr looks for the database in persistentDataPath
            string database = Path.Combine(persistent, "static_client.bytes");
            BuildDatabase(database, rowsSql);
            // the heroes' 3D bundles, blank, where DownloadManager looks for them
            foreach (string[] role in Query(database, "SELECT DISTINCT avatar_name FROM role_info WHERE instr(avatar_name, '_') > 0"))
                File.WriteAllText(Path.Combine(persistent, (role[0].EndsWith("_3D") ? role[0] : "CH_" + role[0].Split('_')[1] + "_3D") + ".bundle"), "");
            // each stage's island on its map, as the map frames look them up: a mine (stage type 3)
            // by its stage id, the others by their position
            List<string[]> islands = Query(database, "SELECT DISTINCT m.map_res_id, CASE s.type WHEN 3 THEN s.id ELSE s.pos_id END"
                + " FROM stage_info s JOIN map_info m ON m.map_id = s.map_id");

            EngineHost.RegisterScene("Boot", () => { NewMainCamera(); new GameObject("Main").AddComponent<Main>(); });
            foreach (string scene in new[] { "LoginScene", "Use4Shutdown" })
                EngineHost.RegisterScene(scene, () => NewMainCamera());
            // The scenes' art is missing: the objects their ResInterface names are blank placeholders.
            EngineHost.RegisterScene("Home", () => HomeArt(BlankScene("HomeRoot", "chapter_line", "chapter_lineElite",
                "MainCamera_Home", "Home_LD", "Home_LD_Programing", "UICloud"), islands));
            // Blank art has every child the code looks for: a row of tab buttons, counted until
            // one is missing, ends where its frame's code has no more tabs.
            foreach (string end in TabRowEnds)
                EngineHost.ArtLacks(end);
            foreach (string scene in BattleScenes(database))
                EngineHost.RegisterScene(scene, () => BattleArt(BlankScene("BattleRoot", "MainCamera_Battle")));
        }

        // The battle scenes in the build: those the code names (the arena's, world boss's and the
        // first battle's) and those the stage rows name.
        private static IEnumerable<string> BattleScenes(string database)
        {
            return new[] { "Battle_Scene_02", "Battle_Scene_500" }.Concat(Query(database,
                "SELECT s_map_file FROM stage_info UNION SELECT s_map_file FROM stage_activity_info"
                + " UNION SELECT s_map_file FROM tve_stage_info").Select(row => row[0]))
                .Where(scene => !string.IsNullOrEmpty(scene)).Distinct();
        }

        /// <summary>Where the rows of tab buttons, result missions and tower enemies the host knows of end (EngineHost.ArtLacks).</summary>
        public static readonly string[] TabRowEnds =
        {
            "CardEquipment(Clone)/Tab/BannerBtn6", "NewOperateCard(Clone)/Tab/BannerBtn6",
            "MailCommon(Clone)/Tab/BannerBtn3", "TowerInfo(Clone)/Tab/BannerBtn2",
            // the battle result screens' rows of missions (BattleResultUILogic), BattleData.missionLen of them
            "missionSuceed3", "missionFailed3", "missionsLabel3",
            // the tower's enemy slots on its floor detail and result screens (DottEnemyDetailMono.enemys), its maxIndex of them: five
            "enemys5",
        };

        /// <summary>
        /// What the map code needs of the Home scene's art: the map camera under its rig's root,
        /// and each island (map res id, number) under HomeRoot's Levels_Group/mapN/guanqiaK with
        /// the level prefab it is cloned into, a blank "island" named "mapN_islandK", so that the
        /// clone a stage is tapped on is at "mapN_islandK/root/guanqiaK". The home's camera
        /// (StageHome.homeCam) carries RPG_Camera.
        /// </summary>
        private static void HomeArt(ResInterface scene, List<string[]> islands)
        {
            new GameObject("Camera").AddComponent<Camera>().transform.parent = scene.GetGo("MainCamera_Home").transform;
            scene.GetGo("Home_LD_Programing").transform.Find("CameraAnimRoot/WatchBuildingAnim/SubAnim/MainCamera").gameObject.AddComponent<RPG_Camera>();
            foreach (string[] island in islands)
            {
                GameObject level = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("island"));
                level.name = "map" + island[0] + "_island" + island[1];
                scene.GetGo("HomeRoot").transform.Find("Levels_Group/map" + island[0] + "/guanqia" + island[1]).GetComponent<UserDataForLevel>().prefab = level;
            }
        }

        /// <summary>
        /// What the battle code needs of a battle scene's art: the camera rig's camera, looking
        /// down on the field, and under BattleRoot the field's ground on the "Walkable" layer, at
        /// the height the battle code stands its legions on (10.73), where a touch's ray lands.
        /// </summary>
        private void BattleArt(ResInterface scene)
        {
            battleCamera = new GameObject("Camera").AddComponent<Camera>();
            battleCamera.transform.parent = scene.GetGo("MainCamera_Battle").transform;
            battleCamera.transform.localPosition = new Vector3(0, 200, -200);
            battleCamera.transform.localRotation = Quaternion.Euler(45, 0, 0);
            GameObject ground = new GameObject("Ground");
            ground.layer = LayerMask.NameToLayer("Walkable");
            ground.transform.parent = scene.GetGo("BattleRoot").transform;
            ground.transform.position = new Vector3(0, 10.73f, 0);
            battleGround = ground.AddComponent<BoxCollider>();
            battleGround.size = new Vector3(1000, 0, 1000);
        }

        private Camera battleCamera;
        private BoxCollider battleGround;

        /// <summary>The scene's camera and its ResInterface with the items, which it returns.</summary>
        private static ResInterface BlankScene(params string[] items)
        {
            NewMainCamera();
            ResInterface resInterface = new GameObject("ResInterface").AddComponent<ResInterface>();
            foreach (string name in items)
            {
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
                go.name = name;
                resInterface.items.Add(go);
            }
            return resInterface;
        }

        private void BuildDatabase(string file, string rowsSql)
        {
            if (File.Exists(file))
                File.Delete(file);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            {
                con.Open();
                foreach (string sql in new[] { File.ReadAllText(Path.Combine(repoRoot, "src", "ZensaRix", "Db", "schema.sql")), rowsSql })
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

        /// <summary>The rows of a query on the database file, each column as text.</summary>
        private static List<string[]> Query(string file, string sql)
        {
            List<string[]> rows = new List<string[]>();
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            {
                con.Open();
                using (SqliteCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                        while (reader.Read())
                            rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i))).ToArray());
                }
                con.Close();
            }
            return rows;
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
            {
                EngineHost.Tick(FrameTime);
                System.Threading.Thread.Sleep(FramePauseMs);
            }
        }

        /// <summary>Runs frames until the condition holds; false when the time ran out.</summary>
        public bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameTime)
            {
                if (condition())
                    return true;
                EngineHost.Tick(FrameTime);
                System.Threading.Thread.Sleep(FramePauseMs);
            }
            return condition();
        }

        /// <summary>
        /// A click on the object at path, delivered as NGUI's UICamera does: its UIEventListener,
        /// its UIButton, then the "OnClick" message. path is a full path or one starting at a
        /// frame's root ("login_JP(Clone)/Btn_enter"), "#N" at its end picks the N-th of the
        /// active objects at that path (list rows). The buttons' GUI events come from the
        /// prefabs, which are missing art: eventId names the GUIFrameEventID the button carries
        /// (and message its EventMsg), as its prefab would; what is not named stays as the
        /// frame's code set it.
        /// </summary>
        public bool Click(string path, string eventId = null, string message = null)
        {
            GameObject go = Find(path);
            if (go == null)
                return false;
            if (eventId != null || message != null)
            {
                BtnMonoHandler btn = go.GetComponent<BtnMonoHandler>() ?? go.AddComponent<BtnMonoHandler>();
                if (eventId != null)
                    btn.eventID = (ZensaRix.UI.GUIFrameEventID)Enum.Parse(typeof(ZensaRix.UI.GUIFrameEventID), eventId);
                if (message != null)
                    btn.EventMsg = message;
            }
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
        /// A tap on the 3D object at path (a building, an island, a mine): the pointer over its
        /// collider on the "selectable" layer, as its art has them, pressed for a frame and
        /// released, as the device gives it to the game's InputMgr.
        /// </summary>
        public bool Tap(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                return false;
            go.layer = LayerMask.NameToLayer("selectable");
            Press(go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>());
            return true;
        }

        /// <summary>The pointer over the collider, pressed for a frame and released.</summary>
        private void Press(Collider collider)
        {
            EngineHost.PointAt(collider);
            EngineHost.MouseButtonDown(0);
            Run(FrameTime);
            EngineHost.MouseButtonUp(0);
            Run(FrameTime);
            EngineHost.PointAt(null);
        }

        /// <summary>
        /// A touch on the battle's ground at a point ("x,y,z") or at the object at path (a role):
        /// the pointer where the battle camera shows it, over the ground, pressed for a frame and
        /// released, so that the game's ray from its camera lands on the ground there.
        /// </summary>
        public bool Touch(string at)
        {
            string[] xyz = at.Split(',');
            GameObject go = xyz.Length == 3 ? null : Find(at);
            if (battleGround == null || (go == null && xyz.Length != 3))
                return false;
            Vector3 point = go != null ? go.transform.position : new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]));
            EngineHost.MousePosition = battleCamera.WorldToScreenPoint(point);
            Press(battleGround);
            return true;
        }

        /// <summary>
        /// Typing text into the NGUI input field at path: its value is set as NGUI sets it on
        /// each key, then submitted as the device's keyboard does when it closes.
        /// </summary>
        public bool Type(string path, string text)
        {
            GameObject go = Find(path);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null)
                return false;
            input.value = text;
            input.Submit();
            return true;
        }

        /// <summary>
        /// The active object at path (the N-th with "#N"), among those that are there; else, on
        /// blank art, the one GameObject.Find or the active frame's root makes along the path.
        /// </summary>
        private static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#'), index = 1;
            bool nth = hash > 0 && int.TryParse(path.Substring(hash + 1), out index);
            string at = nth ? path.Substring(0, hash) : path;
            GameObject go = Tree().Where(t => ("/" + FullPath(t)).EndsWith("/" + at)).ElementAtOrDefault(nth ? index - 1 : 0)?.gameObject;
            if (go != null || nth)
                return go;
            go = GameObject.Find(path);
            if (go != null)
                return go;
            int cut = path.IndexOf('/');
            string frame = cut < 0 ? path : path.Substring(0, cut);
            foreach (Transform node in UnityEngine.Object.FindObjectsOfType<Transform>().Where(n => n.name == "FrameNode"))
            {
                Transform root = node.Find(frame);
                if (root != null && root.gameObject.activeInHierarchy)
                {
                    go = cut < 0 ? root.gameObject : root.Find(path.Substring(cut + 1))?.gameObject;
                    return go != null && go.activeInHierarchy ? go : null;
                }
            }
            return null;
        }

        /// <summary>The active objects, each root's tree in its children's order.</summary>
        private static IEnumerable<Transform> Tree()
        {
            Stack<Transform> todo = new Stack<Transform>(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Reverse());
            while (todo.Count > 0)
            {
                Transform t = todo.Pop();
                yield return t;
                foreach (Transform child in t.Cast<Transform>().Reverse())
                    if (child.gameObject.activeSelf)
                        todo.Push(child);
            }
        }

        /// <summary>
        /// What is on screen: each active frame (its id and class) with the texts of its active
        /// labels, one "path: text" line each.
        /// </summary>
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            ZensaRix.UI.GUIFrameMgr mgr = ZensaRix.UI.GUIFrameMgrFactory.GetInstance();
            HashSet<int> seen = new HashSet<int>();
            foreach (ZensaRix.UI.GUIFrameID id in Enum.GetValues(typeof(ZensaRix.UI.GUIFrameID)))
            {
                if (!seen.Add((int)id) || !mgr.IsActive((int)id))
                    continue;
                ZensaRix.UI.GUIFrame frame = mgr.GetFrame((int)id);
                GameObject root = frame is ZensaRix.UI.GUIFrameDefaultImpl impl ? impl.GetRoot() : null;
                sb.AppendLine("[" + id + " " + frame.GetType().Name + (root != null ? " " + root.name : "") + "]");
                if (root == null)
                    continue;
                foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
                    if (label.enabled)
                        sb.AppendLine("  " + PathBelow(label.transform, root.name) + ": " + label.text);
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
