using System;
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using Welvavex.Example;
using Xunit;
using ZensaRix.UI;

// The game's managers are process-wide singletons: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welvavex.Tests
{
    /// <summary>
    /// The program's start as the host runs it: boot, the gate, the socket, the database, the
    /// QuaviNex sign-in, entry and the home frame, against the game server stand-in.
    /// </summary>
    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void BootSignsInEntersAndShowsTheHomeFrame()
        {
            string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
            JsonNode replies = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "example", "replies.json")));
            JsonNode meta = replies["replies"]["connector.loginHandler.entry"]["meta"];
            replies["replies"]["connector.loginHandler.entry"]["info"]["player_name"] = "Tester";
            meta["level"] = 12;
            meta["gold"] = 4321;
            meta["diamond"] = 65;

            StringWriter received = new StringWriter();
            using (GameServerHost server = new GameServerHost(replies.ToJsonString(), TextWriter.Synchronized(received)))
            {
                server.Start(0, 0);
                Environment.SetEnvironmentVariable("WELVAVEX_GATE", "127.0.0.1:" + server.GatePort);
                Environment.SetEnvironmentVariable("QUAVINEX_USER_ID", "777");
                Host host = new Host(root, Path.Combine(Path.GetTempPath(), "welvavex-start-test"));
                try
                {
                    host.Prepare(File.ReadAllText(Path.Combine(root, "example", "rows.sql")));
                    host.Boot();
                    GUIFrameMgr mgr = GUIFrameMgrFactory.GetInstance();
                    Assert.True(host.RunUntil(() => mgr.IsActive((int)GUIFrameID.eDisclaimerFrame), 30));
                    host.Run(1);

                    Assert.True(host.Click("Disclaimer(Clone)/Btn_agree", "eAgreeDisclaimer"));
                    host.Run(1);
                    Assert.True(host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame"));
                    Assert.True(host.RunUntil(() => mgr.IsActive((int)GUIFrameID.eStageHomeFrame), 30));

                    Assert.Equal("Tester", host.LabelText("PlayerName/PlayerAid"));
                    Assert.Equal("12", host.LabelText("playerA_Icon/Label"));
                    Assert.Equal("4321", host.LabelText("gold/num"));
                    Assert.Equal("65", host.LabelText("gem/test"));
                    Assert.Contains("\"account\":\"777\"", received.ToString());
                }
                finally
                {
                    UnityEngine.EngineHost.Reset();
                }
            }
        }
    }
}
