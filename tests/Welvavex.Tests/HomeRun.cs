using System;
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using Welvavex.Example;
using ZensaRix.UI;

namespace Welvavex.Tests
{
    /// <summary>
    /// A run of the game from its start to the home frame, as example/run.sh does it: the game
    /// server stand-in answers with example/replies.json changed by the test, the database holds
    /// the schema, example/rows.sql and the test's own rows. A job's test goes on from home.
    /// </summary>
    public sealed class HomeRun : IDisposable
    {
        /// <summary>The project's root: the folder above the tests that holds Welvavex.csproj.</summary>
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Welvavex.csproj")))
                    return d.FullName;
            return Environment.GetEnvironmentVariable("WELVAVEX_ROOT");
        }

        public readonly Host Host;
        public readonly GUIFrameMgr Frames;
        private readonly GameServerHost server;
        private readonly StringWriter received = new StringWriter();
        private readonly string runFolder = Path.Combine(Path.GetTempPath(), "welvavex-test-" + Guid.NewGuid().ToString("N"));

        public HomeRun(Action<JsonNode> replies = null, string rows = null)
        {
            JsonNode file = JsonNode.Parse(File.ReadAllText(Path.Combine(Root, "example", "replies.json")));
            if (replies != null)
                replies(file["replies"]);
            server = new GameServerHost(file.ToJsonString(), TextWriter.Synchronized(received));
            server.Start(0, 0);
            Environment.SetEnvironmentVariable("WELVAVEX_GATE", "127.0.0.1:" + server.GatePort);
            Environment.SetEnvironmentVariable("QUAVINEX_USER_ID", "777");
            // each run is a fresh install; game time starts again at 0, so no earlier click holds the buttons back
            BtnMonoHandler.ClearLastClickTime();
            Host = new Host(Root, runFolder);
            Host.Prepare(File.ReadAllText(Path.Combine(Root, "example", "rows.sql")) + rows);
            Host.Boot();
            Frames = GUIFrameMgrFactory.GetInstance();
        }

        /// <summary>Boots with the changed replies and rows, goes home, runs the job, and quits the game.</summary>
        public static void Play(Action<JsonNode> replies, string rows, Action<HomeRun> job)
        {
            using (HomeRun run = new HomeRun(replies, rows))
            {
                Xunit.Assert.True(run.GoHome());
                job(run);
            }
        }

        /// <summary>Agrees to the disclaimer and joins from the start screen; false if home never showed.</summary>
        public bool GoHome()
        {
            if (!Host.RunUntil(() => Frames.IsActive((int)GUIFrameID.eDisclaimerFrame), 30))
                return false;
            Host.Run(1);
            Host.Click("Disclaimer(Clone)/Btn_agree", "eAgreeDisclaimer");
            Host.Run(1);
            Host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame");
            if (!Host.RunUntil(() => Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30))
                return false;
            Host.Run(1);
            return true;
        }

        /// <summary>A click on a frame's button after the half second buttons wait, once no frame is opening.</summary>
        public void Click(string path, string eventId = null, string message = null)
        {
            Host.Run(0.6f);
            Xunit.Assert.True(Host.RunUntil(() => !Frames.IsBusyActiving(), 5));
            Xunit.Assert.True(Host.Click(path, eventId, message));
        }

        /// <summary>A row of lang_info with the text the run shows for id.</summary>
        public static string Lang(int id, string text)
        {
            return "INSERT INTO lang_info (id, jp) VALUES (" + id + ", '" + text + "');\n";
        }

        /// <summary>The entry's meta with the given changes, as an updateMeta push carries it.</summary>
        public static JsonNode Meta(JsonNode replies, Action<JsonNode> change)
        {
            JsonNode meta = replies["connector.loginHandler.entry"]["meta"].DeepClone();
            change(meta);
            return new JsonObject { ["meta"] = meta };
        }

        /// <summary>Sends push route with body after each message the client sends on route.</summary>
        public static void PushAfter(JsonNode replies, string route, string push, JsonNode body)
        {
            JsonNode root = replies.Parent;
            if (root["pushes"] == null)
                root["pushes"] = new JsonObject();
            root["pushes"][route] = new JsonArray(new JsonObject { ["route"] = push, ["body"] = body });
        }

        /// <summary>What the server received, one line per message.</summary>
        public string Received
        {
            get { return received.ToString(); }
        }

        /// <summary>
        /// The game quits as on the device. The next run is a new process for it: what the test
        /// process keeps that a new start would not have goes back to its first value.
        /// </summary>
        public void Dispose()
        {
            UnityEngine.EngineHost.Quit();
            const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // ResMgr keeps the async loaders it put on this run's "Main", which the reset destroys
            object res = ZensaRix.Res.Imple.ResMgr.GetInstance();
            res.GetType().GetField("loadAsync", field).SetValue(res, null);
            // a 3D tap's lockout, whose timer dies with the run; a lost fight's way back home; the last
            // fight's data (the helper picked, the side's goal and stance), which a new start makes anew
            typeof(Welvavex.Logic.Stage.StageHome).GetField("clickFlag", field).SetValue(Welvavex.Logic.Stage.StageHome.GetInstance(), false);
            Welvavex.Logic.UI.Frame.UICommonUtil.LOSE_HOME = Welvavex.Logic.UI.Frame.UICommonUtil.ELose2Home.eNone;
            typeof(Welvavex.Logic.UData.BattleData).GetField("dataInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            UnityEngine.EngineHost.Reset();
            server.Dispose();
            Directory.Delete(runFolder, true);
        }
    }
}
