/*
 * Drives the game from its boot through the screens before home, where each test boots a fresh
 * install through Play with edited server replies and extra database rows, then scripts clicks,
 * touches and typing through run.Host. Tests that need version texts, update files or a refund
 * lookup first start a second HTTP server with Serve, on a free loopback port from FreePort or on
 * the fixed gate port 2099. Some then pass that server's version route to Play, which writes it
 * into the gate reply. UpdateFiles builds the version text plus an SQL file and its md5 sidecar,
 * which the update path downloads, checks and runs. Assertions read active frames, label texts,
 * the traffic both servers received and engine flags, and Play always logs the screen and traffic
 * and then clears the resource-server singleton.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using Xunit;
using Xunit.Abstractions;
using ZensaRix.Res;
using ZensaRix.UI;

namespace Welvavex.Tests
{
    /// <summary>
    /// Before home: the version check and resource update, the refund page of a closed
    /// service, the server list, creating a character and the data transfer. The start screen is
    /// driven by hand from the boot.
    /// </summary>
    [Collection("Engine")]
    public class BeforeHomeTests
    {
        /// <summary>
        /// Per-test xunit output sink; Play writes the final screen and the received traffic here
        /// whether the job passed or failed.
        /// </summary>
        private readonly ITestOutputHelper output;

        /// <summary>
        /// xunit builds a new instance for every test method, so each test gets its own output
        /// helper.
        /// </summary>
        public BeforeHomeTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        /// <summary>
        /// A fresh install (HomeRun's), booted with the changed replies and rows; the gate names
        /// the version server at versionUrl when given (without one the versions stay local).
        /// </summary>
        private void Play(Action<JsonNode> replies, string rows, Action<HomeRun> job, string versionUrl = null)
        {
            // HomeRun applies this callback to the default reply JSON before booting. The gate
            // entry is written before the caller's callback runs, so a callback that sets
            // r["gate"] itself, as the refund test does, replaces it whole, resServerUrl included.
            using (HomeRun run = new HomeRun(r =>
            {
                // Assigning r["gate"] replaces any default gate object with one holding only
                // resServerUrl; with no url the default gate reply is left untouched.
                if (versionUrl != null)
                    r["gate"] = new JsonObject { ["resServerUrl"] = versionUrl };
                if (replies != null)
                    replies(r);
            }, rows))
            {
                // The finally block runs even when an assertion inside job throws, so a failing
                // test still logs where the game stopped and what it sent.
                try
                {
                    job(run);
                }
                finally
                {
                    output.WriteLine(run.Host.Screen());
                    output.WriteLine(run.Received);
                    // RES_SERVER_URL_BY_LOGIN lives on the ResDefine singleton and outlasts the
                    // run, so it is reset to null here; otherwise a url left by one run would
                    // still be set when the next test boots.
                    ResDefine.GetInstance().RES_SERVER_URL_BY_LOGIN = null;
                }
            }
        }

        /// <summary>A second HTTP server (version texts, update files, the gate's fixed port 2099) answering routes with these replies.</summary>
        private static GameServerHost Serve(int gatePort, JsonObject replies)
        {
            GameServerHost server = new GameServerHost(new JsonObject { ["replies"] = replies }.ToJsonString(), null);
            server.Start(0, gatePort);
            return server;
        }

        /// <summary>
        /// Asks the OS for an unused loopback port by binding a listener to port 0, reading back
        /// the port it was given, and releasing it so Serve can bind it.
        /// </summary>
        private static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Agrees to the disclaimer: the start screen (login_JP) is showing.</summary>
        private static void ToStartScreen(HomeRun run)
        {
            // Waits up to 30 for the disclaimer frame. The step after it follows the same pattern
            // every test here uses: after a frame turns active, run one more step before touching
            // its widgets.
            Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDisclaimerFrame), 30));
            run.Host.Run(1);
            // Click takes the widget path under its frame and the event id the button raises.
            run.Host.Click("Disclaimer(Clone)/Btn_agree", "eAgreeDisclaimer");
            run.Host.Run(1);
        }

        /// <summary>
        /// The one statement the update carries; its row 990001 with text 'updated' is what the
        /// update tests read back through MLangMgr to prove the file was applied.
        /// </summary>
        private const string UpdateSql = "INSERT INTO lang_info (id, jp) VALUES (990001, 'updated');";

        /// <summary>
        /// The version text and the update to resource version 2: one SQL file (sql, the served
        /// file: a text, or a list answered in order) and its md5 sidecar, both under at.
        /// </summary>
        private static JsonObject UpdateFiles(string at, JsonNode sql, int sizeKB)
        {
            // The md5 is always taken over the UTF-8 bytes of UpdateSql as lowercase hex, whatever
            // sql is served. A different served text therefore fails the check, which is how the
            // damaged-update test provokes a retry.
            string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(UpdateSql)).Select(b => b.ToString("x2")));
            // Line-based key=value text: code=1, res=2 for the new resource version, res_size in
            // KB, and res_url_2 naming the SQL and md5 urls, comma-separated, under at. The first
            // update test expects res_size=5000 to be shown as "5MB", while 50 in the damaged test
            // brings no size prompt.
            return new JsonObject
            {
                ["version"] = "code=1\nres=2\nres_size=" + sizeKB + "\nres_url_2=" + at + "resource_2.sql," + at + "resource_2.md5\n",
                ["resource_2.sql"] = sql,
                ["resource_2.md5"] = md5,
            };
        }

        /// <summary>
        /// Runs twice: "http" serves the update files from the version server itself, while "file"
        /// writes them to a temp folder and points res_url_2 at a file url. The version text still
        /// comes over HTTP in both cases.
        /// </summary>
        [Theory]
        [InlineData("http")]
        [InlineData("file")]
        public void ResourceUpdateAsksForTheSizeDownloadsAndAppliesIt(string scheme)
        {
            // The same port serves the version text, so "at" is both the version server's base
            // and, for the http case, the base of the update files.
            int port = FreePort();
            string at = "http://127.0.0.1:" + port + "/";
            // the update's files from the version server, or from a folder named by a file url
            string filesAt = at;
            if (scheme == "file")
            {
                // CreateTempSubdirectory makes a new uniquely named folder, so both files land in
                // a folder that starts empty.
                string dir = Directory.CreateTempSubdirectory().FullName;
                File.WriteAllText(Path.Combine(dir, "resource_2.sql"), UpdateSql);
                // The md5 entry of UpdateFiles does not depend on its at or sizeKB arguments, so
                // any values give the sidecar matching UpdateSql.
                File.WriteAllText(Path.Combine(dir, "resource_2.md5"), UpdateFiles(at, UpdateSql, 0)["resource_2.md5"].ToString());
                filesAt = "file://" + dir + "/";
            }
            // The version text names filesAt, so in the "file" case only the version route is
            // actually fetched from this server.
            using (GameServerHost cdn = Serve(port, UpdateFiles(filesAt, UpdateSql, 5000)))
            {
                // No reply or row changes; the last argument makes the gate name this server's
                // version route, so the game checks versions against it instead of staying local.
                Play(null, null, run =>
                {
                    // 5000 KB to download: the size prompt comes first
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMessageBoxFrame), 30));
                    run.Host.Run(1);
                    Assert.Equal("5MB of data will be downloaded.", run.Host.LabelText("MessageBox(Clone)/Label_in"));
                    // Accepting the prompt starts the download. The disclaimer waited for in
                    // ToStartScreen only appears after the update path has finished.
                    run.Host.Click("MessageBox(Clone)/OKbtn", "eMessageBoxOk");
                    ToStartScreen(run);
                    // downloaded, checked against its md5, run against the database, then the start screen
                    Assert.Equal("2", run.Host.LabelText("login_JP(Clone)/info/version"));
                    // The text of row 990001 can only be 'updated' if the downloaded statement ran
                    // against lang_info.
                    Assert.Equal("updated", ZensaRix.MLan.MLangMgr.Inst().GetText(990001));
                }, at + "version");
            }
        }

        [Fact]
        public void DamagedUpdateIsReportedAndFetchedAgain()
        {
            int port = FreePort();
            string at = "http://127.0.0.1:" + port + "/";
            // A JsonArray reply is answered in order: the first request for the SQL file gets the
            // 'damaged' statement, whose hash differs from the sidecar, and the second gets
            // UpdateSql.
            JsonArray served = new JsonArray("INSERT INTO lang_info (id, jp) VALUES (990001, 'damaged');", UpdateSql);
            // 50 KB stays below whatever makes the size prompt appear in the first update test, so
            // the first message box here is the damage report.
            using (GameServerHost cdn = Serve(port, UpdateFiles(at, served, 50)))
            {
                Play(null, null, run =>
                {
                    // 50 KB: no size prompt; the first file fails its md5 check
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMessageBoxFrame), 30));
                    run.Host.Run(1);
                    Assert.Equal("The update is damaged.  ", run.Host.LabelText("MessageBox(Clone)/Label_in"));
                    // Accepting the report sends the game back to fetch the file, which the
                    // request count below confirms.
                    run.Host.Click("MessageBox(Clone)/OKbtn", "eMessageBoxOk");
                    ToStartScreen(run);
                    // Exactly two fetches of the SQL route: the damaged first answer and the
                    // single retry that passed its check.
                    Assert.Equal(2, cdn.Lines.Count(l => l.Contains("/resource_2.sql")));
                    // Reading 'updated' shows the retried file's statement reached the table.
                    Assert.Equal("updated", ZensaRix.MLan.MLangMgr.Inst().GetText(990001));
                }, at + "version");
            }
        }

        [Fact]
        public void ForcedUpdateSendsThePlayerToTheStoreAndGoesNoFurther()
        {
            int port = FreePort();
            // The version text carries no res lines, only a min_code of 1.2 above its code of 1.0
            // and a code_url. With it the game shows the update message and stops before login.
            JsonObject files = new JsonObject { ["version"] = "code=1.0\nmin_code=1.2\ncode_url=https://store.example/welvavex\n" };
            using (GameServerHost versions = Serve(port, files))
            {
                Play(null, null, run =>
                {
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMessageBoxFrame), 30));
                    run.Host.Run(1);
                    Assert.Equal("A new version is out. Please update the game.", run.Host.LabelText("MessageBox(Clone)/Label_in"));
                    run.Host.Click("MessageBox(Clone)/OKbtn", "eMessageBoxOk");
                    // Three steps let the OK click reach the url opening before the checks.
                    run.Host.Run(3);
                    // EngineHost.OpenedUrls records every url the game asked the engine to open;
                    // the code_url from the version text must be among them.
                    Assert.Contains("https://store.example/welvavex", EngineHost.OpenedUrls);
                    // No handshake and no start screen: after the forced update the game neither
                    // contacts its server nor shows login_JP.
                    Assert.DoesNotContain("handshake", run.Received);
                    Assert.False(run.Frames.IsActive((int)GUIFrameID.eLoginJPFrame));
                }, "http://127.0.0.1:" + port + "/version");
            }
        }

        [Fact]
        public void ClosedServiceShowsTheRefundPage()
        {
            // the refund address is the gate's host on the gate's fixed port 2099
            JsonObject gate = new JsonObject { ["refundCode"] = JsonNode.Parse("{\"code\":200,\"refundCode\":\"RF-1234\",\"notice\":\"The service has ended.\"}") };
            // Port 2099 is fixed because the game asks the gate's host on that port, so this
            // server must bind it rather than a free one.
            using (GameServerHost refunds = Serve(2099, gate))
            {
                Play(replies =>
                {
                    // Replaces the whole gate reply; isClosed 1 marks the service as ended, which
                    // routes the boot to the refund frame instead of a game-server connection.
                    replies["gate"] = JsonNode.Parse("{\"code\":200,\"gameServerIP\":\"127.0.0.1\",\"gameServerPort\":1,\"isClosed\":1,\"serverMsg\":\"\"}");
                }, null, run =>
                {
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eRefundFrame, true), 30));
                    Assert.Equal("The service has ended.", run.Host.LabelText("RefundFrame(Clone)/Label_1"));
                    // The lookup carries the signed-in account, 777 for the fresh install, plus a
                    // token; only the query's start is checked because the token is not fixed
                    // here.
                    Assert.Contains("/refundCode?account=777&token=", string.Join("\n", refunds.Lines));
                    // with a code the OK button (the refund form, a web view the blank art lacks) shows
                    GameObject root = ((GUIFrameDefaultImpl)run.Frames.GetFrame((int)GUIFrameID.eRefundFrame)).GetRoot();
                    Assert.True(root.transform.Find("OKbtn").gameObject.activeSelf);
                    run.Host.Run(1);
                    // Closing the refund frame asks the engine to quit, which
                    // EngineHost.QuitRequested records.
                    run.Host.Click("RefundFrame(Clone)/closebtn", "eFrame_Close");
                    Assert.True(EngineHost.QuitRequested);
                    // the game never connects to its server
                    Assert.DoesNotContain("handshake", run.Received);
                });
            }
        }

        [Fact]
        public void ServerListShowsTheServersAndEntersTheChosenOne()
        {
            Play(replies =>
            {
                // Only the servers array of the default getServerList reply is replaced; its other
                // fields stay as HomeRun set them.
                replies["connector.loginHandler.getServerList"]["servers"] = JsonNode.Parse(
                    "[{\"server_id\":1,\"server_name\":\"Local\",\"status\":1},{\"server_id\":2,\"server_name\":\"Second\",\"status\":1}]");
            }, "INSERT INTO lang_info (id, jp) VALUES (901025, 'Enter #?');", run =>
            {
                ToStartScreen(run);
                // The server button on the start screen opens the JP server picker.
                run.Host.Click("login_JP(Clone)/Btn_Server", "eLoginJPChooseServer");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSelectServerJPFrame), 10));
                run.Host.Run(1);
                Assert.Contains("Btn_serverCell1/Label: Second", run.Host.Screen());
                // The extra argument carries the chosen server id, 2, along with the event.
                run.Host.Click("selectServerJP(Clone)/Btn_Goin", "eSelectServerJP", "2");
                run.Host.Run(1);
                // The text comes from row 901025, 'Enter #?', with # replaced by the chosen
                // server's name: 'Second' gives 'Enter Second?'.
                Assert.Equal("Enter Second?", run.Host.LabelText("Determine(Clone)/Label_in"));
                run.Host.Click("Determine(Clone)/OKbtn", "eMessageBoxYes");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                // The entry request names server 2, the one confirmed in the dialog.
                Assert.Contains("connector.loginHandler.entry {\"serverid\":2}", run.Received);
            });
        }

        /// <summary>
        /// Each case picks a button: Btn_enter signs in with loginAccount, and Btn_register
        /// registers and then signs in with login using the returned token. The third value is the
        /// request prefix expected in the traffic.
        /// </summary>
        [Theory]
        [InlineData("Btn_enter", "eAccountEntryGame", "connector.loginHandler.loginAccount {")]
        [InlineData("Btn_register", "eLoginRegister", "connector.loginHandler.login {")]
        public void AccountFrameSignInReachesTheServerListAndEntry(string button, string eventId, string signIn)
        {
            Play(replies =>
            {
                // a registration signs in again with the token it was given
                replies["connector.registerHandler.account"] = JsonNode.Parse("{\"code\":200,\"userid\":\"10001\",\"token\":\"new-token\",\"username\":\"player\"}");
                // The login reply carries the server list, here a single server that the login
                // frame shows.
                replies["connector.loginHandler.login"] = JsonNode.Parse("{\"code\":200,\"servers\":[{\"server_id\":1,\"server_name\":\"Local\",\"status\":1}]}");
            }, null, run =>
            {
                // a fresh install has no platform user: the account frame stands over the disclaimer
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eAccountFrame), 30));
                run.Host.Run(1);
                // Type returns whether it found and filled the input, so a wrong path fails here
                // instead of later.
                Assert.True(run.Host.Type("Account(Clone)/account/LabelInput", "player"));
                Assert.True(run.Host.Type("Account(Clone)/password", "secret"));
                run.Host.Click("Account(Clone)/" + button, eventId);
                // signed in: the server list's first server is shown, ready to enter
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageLoginFrame), 10));
                run.Host.Run(1);
                // Both typed values must appear in one request body in this order.
                Assert.Contains("\"account\":\"player\",\"password\":\"secret\"", run.Received);
                Assert.Contains(signIn, run.Received);
                // The login frame's server button names the first server from the reply.
                Assert.Equal("Local", run.Host.LabelText("login(Clone)/Btn_Server/Label"));
                run.Host.Click("login(Clone)/Btn_enter", "eEntryGame");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                Assert.Contains("connector.loginHandler.entry {", run.Received);
            });
        }

        [Fact]
        public void ServerPickerNextPageShowsTheNinthServer()
        {
            // Builds ten servers, ids 1 to 10 named S1 to S10, with a comma before every entry but
            // the first so the array stays valid JSON.
            StringBuilder servers = new StringBuilder();
            for (int i = 1; i <= 10; i++)
                servers.Append(i > 1 ? "," : "").Append("{\"server_id\":" + i + ",\"server_name\":\"S" + i + "\",\"status\":1}");
            Play(replies =>
            {
                replies["connector.registerHandler.account"] = JsonNode.Parse("{\"code\":200,\"userid\":\"10001\",\"token\":\"new-token\",\"username\":\"player\"}");
                // Registration is followed by login, and this login reply hands the ten servers to
                // the picker.
                replies["connector.loginHandler.login"] = JsonNode.Parse("{\"code\":200,\"servers\":[" + servers + "]}");
            }, null, run =>
            {
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eAccountFrame), 30));
                run.Host.Run(1);
                Assert.True(run.Host.Type("Account(Clone)/account/LabelInput", "player"));
                Assert.True(run.Host.Type("Account(Clone)/password", "secret"));
                run.Host.Click("Account(Clone)/Btn_register", "eLoginRegister");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageLoginFrame), 10));
                run.Host.Run(1);
                run.Host.Click("login(Clone)/Btn_Server", "eLoginSelectServer");
                // Btn_Server on this login frame opens eSelectServer, the non-JP picker, which is
                // the one that pages.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSelectServer), 10));
                run.Host.Run(1);
                Assert.Equal("S1", run.Host.LabelText("servers/Btn_serverCell1/Label"));
                // eight cells a page: the next page starts at the ninth server
                run.Host.Click("selectServer(Clone)/Btn_next");
                run.Host.Run(1);
                // With eight cells a page and ten servers, page two holds two entries: S9 in cell
                // 1 and S10 in cell 2.
                Assert.Equal("S9", run.Host.LabelText("servers/Btn_serverCell1/Label"));
                Assert.Equal("S10", run.Host.LabelText("servers/Btn_serverCell2/Label"));
            });
        }

        // The scripted first battle: stage 1 on its scene with its after-battle story (anim2), our
        // side (ini_form_info level 2, legions 1-5) and the enemy (level 1) with the lessons' cards
        // 350 and 433, Gao Shun the weakest; attacks fill heroes 1 and 3 and the enemy's third,
        // whose skill its skill machine uses; the lessons' lines and the refusal of an empty name.
        private const string FirstBattleRows = @"
INSERT INTO stage_info (id, s_map_file, anim2) VALUES (1, 'Battle_Scene_500', 'story_anim102');
INSERT INTO ini_form_info (id, level_id, hero_id, card_id, suits, num, level, quality, grade, wave, pos_x, pos_z, skill_order) VALUES
  (1, 2, 101, 1, 1, 1, 1, 1, 1, 1, -20, 0, 0), (2, 2, 102, 2, 2, 1, 1, 1, 1, 1, -10, 0, 0), (3, 2, 103, 3, 3, 1, 1, 1, 1, 1, 0, 0, 0),
  (4, 2, 104, 4, 4, 1, 1, 1, 1, 1, 10, 0, 0), (5, 2, 105, 5, 1, 1, 1, 1, 1, 1, 20, 0, 0),
  (11, 1, 201, 350, 1, 1, 1, 1, 1, 1, -10, 30, 0), (12, 1, 202, 433, 2, 1, 1, 1, 1, 1, 0, 30, 0), (13, 1, 203, 6, 3, 1, 1, 1, 1, 1, 10, 30, 1);
INSERT INTO all_cards_info (id, card_id, hero_id) VALUES (350, 350, 201), (433, 433, 202);
INSERT INTO card_info (id, suits, number) VALUES (1, 1, 1), (2, 2, 2), (3, 3, 3), (4, 4, 4), (5, 1, 5), (6, 3, 6), (350, 1, 7), (433, 2, 8);
INSERT INTO card_grade_info (id, base_up11) VALUES (1, 100);
INSERT INTO skill_info (id, skill_effect_ratio, skill_point) VALUES (1, 100, 0), (2, 0, 100), (200101, 0, 100);
INSERT INTO role_info (id, base_name, role_type, avatar_name, brain_type, hp, ph_atk, ph_def, hit_rate, common_atk_type, common_atk_ph_ratio,
  move_speed, attack_speed, max_attack_scope, search_scope, space, bullet_res, skill_id1, skill_id2, atk_anger) VALUES
  (101, 'hero', 1, 'CH_101_3D', 8, 2000, 120, 10, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 50),
  (102, 'hero', 1, 'CH_102_3D', 8, 2000, 120, 10, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 0),
  (103, 'hero', 1, 'CH_103_3D', 8, 2000, 120, 10, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 100),
  (104, 'hero', 1, 'CH_104_3D', 8, 2000, 120, 10, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 0),
  (105, 'hero', 1, 'CH_105_3D', 8, 2000, 120, 10, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 0),
  (201, 'gaoshun', 1, 'CH_201_3D', 8, 800, 50, 5, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 0),
  (202, 'jiaxu', 1, 'CH_202_3D', 8, 12000, 50, 5, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 0),
  (203, 'monster', 1, 'CH_203_3D', 8, 12000, 50, 5, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1, 2, 30);
INSERT INTO story_info (id, session_id, info_describe, avatar_position) VALUES (1, 19990, 9901, 0), (2, 19991, 9902, 0), (3, 20000, 9903, 0),
  (4, 4, 9904, 11), (5, 20001, 9905, 0), (6, 20002, 9906, 0);
INSERT INTO lang_info (id, jp) VALUES (9901, 'Tap Gao Shun!'), (9902, 'Now Jia Xu!'), (9903, 'Use your skill!'), (9904, 'The enemy struck back.'),
  (9905, 'Another skill!'), (9906, 'Now the team skill!'), (910780, 'Enter a name.');
";

        // From a first entry (1051), the new player's guide fights the scripted battle; each
        // lesson to pick an enemy is a touch on it, each skill lesson a hero's or the team skill's
        // button; the story after the battle is skipped with its button, the character is named,
        // and home follows.
        [Fact]
        public void FirstEntryFightsTheScriptedBattleThenCreatesTheCharacter()
        {
            Play(replies =>
            {
                // The new-entry reply is a deep copy of the default entry reply with a player name
                // set. A JsonNode can have only one parent, so the copy is needed before placing
                // it under a second key.
                JsonNode created = replies["connector.loginHandler.entry"].DeepClone();
                created["info"]["player_name"] = "Ren";
                replies["connector.loginHandler.newEntry"] = created;
                // Code 1051 on entry marks a first entry, which starts the guide and its scripted
                // battle built from FirstBattleRows.
                replies["connector.loginHandler.entry"] = JsonNode.Parse("{\"code\":1051}");
                // The suggested names; the naming frame later prefills its input with the first
                // one.
                replies["connector.loginHandler.getNames"] = JsonNode.Parse("{\"code\":200,\"names\":[\"Kaito\",\"Ren\"]}");
                // Accepts the guideEnd request the game sends once the character is created.
                replies["backend.homeHandler.guideEnd"] = JsonNode.Parse("{\"code\":200,\"nextStep\":35}");
            }, FirstBattleRows, run =>
            {
                ToStartScreen(run);
                run.Host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame");
                // The guide effect's label that shows each lesson line from story_info and
                // lang_info.
                const string lesson = "FX_UI_GuideEffect(Clone)/root/root/state";
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(lesson) == "Tap Gao Shun!", 60));
                // Time.timeScale is 0 while a lesson waits for its touch, and the touch on the
                // named enemy sets it back to 1.
                Assert.Equal(0f, Time.timeScale);
                Assert.True(run.Host.Touch("CH_201_3D_enemy(Clone)"));
                Assert.Equal(1f, Time.timeScale);
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(lesson) == "Now Jia Xu!", 30));
                Assert.True(run.Host.Touch("CH_202_3D_enemy(Clone)"));
                Assert.Equal(1f, Time.timeScale);
                // hero 1 filled: the assistant is closed, then its button uses the skill (the buttons'
                // click wait runs on game time, which the lesson pauses)
                const string hero = "BattleMainUI_Tutorial(Clone)/Bottom/Layer1/GroupSelectSoldierBtn/Button";
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(lesson) == "Use your skill!", 30));
                Assert.Equal(0f, Time.timeScale);
                // The assistant must be closed before the hero button works, because the buttons'
                // click wait runs on game time and the lesson has it paused.
                run.Click("FX_UI_GuideEffect(Clone)", "eCloseAssistant");
                run.Click(hero + "1", "eBattleHero1", "1");
                // Right after the skill, hero 1's energy check fails, as the test expects once its
                // skill is used.
                Assert.False(BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, 1, 1800));
                // the enemy's skill ends: the storyboard, typed while the battle waits
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("leftAnchor/common/leftLabel") == "The enemy struck back.", 60));
                Assert.Equal(0f, Time.timeScale);
                // A tap on the storyboard's black background advances to the next line and lets
                // the battle go on.
                run.Click("storyboard(Clone)/leftAnchor/background/blackBG", "eNextEntence");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(lesson) == "Another skill!", 30));
                run.Click("FX_UI_GuideEffect(Clone)", "eCloseAssistant");
                // Hero 3's button raises the same event as hero 1's; the argument "3" picks the
                // hero.
                run.Click(hero + "3", "eBattleHero1", "3");
                Assert.False(BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, 3, 1800));
                // 9 s on, the team skill ends the fight; the story after it waits for the player's skip
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(lesson) == "Now the team skill!", 15));
                run.Click("BattleMainUI_Tutorial(Clone)/BottomLeft/Layer1/btnSkill", "eBattleTeamSkill");
                // The story after the battle opens, but the naming frame must not appear until it
                // is skipped.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStoryFrame), 10));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eCreatePlayerFrame));
                run.Click("StoryFrame(Clone)/SkipBtn", "eStorySkipAnim");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCreatePlayerFrame), 10));
                run.Host.Run(1);
                // The input is prefilled with the first name from getNames.
                Assert.Equal("Kaito", run.Host.LabelText("createPlayer(Clone)/Input/Label"));
                // Emptying the input sets up the refusal: OK must show row 910780's text and send
                // no newEntry.
                Assert.True(run.Host.Type("createPlayer(Clone)/Input", ""));
                run.Click("createPlayer(Clone)/OKbtn", "eCreatePlayerEntry");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("MessageBox(Clone)/Label_in") == "Enter a name.", 5));
                Assert.DoesNotContain("newEntry", run.Received);
                run.Click("MessageBox(Clone)/OKbtn", "eMessageBoxOk");
                Assert.True(run.Host.Type("createPlayer(Clone)/Input", "Ren"));
                run.Click("createPlayer(Clone)/OKbtn", "eCreatePlayerEntry");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                run.Host.Run(1);
                // The newEntry body carries the typed name as both playerName and status.
                Assert.Contains("\"playerName\":\"Ren\",\"status\":\"Ren\"}", run.Received);
                // Once the character exists, the game reports guide step 2 to the server.
                Assert.Contains("backend.homeHandler.guideEnd {\"guideStep\":2}", run.Received);
                // The home screen's name label shows the name from the newEntry reply.
                Assert.Equal("Ren", run.Host.LabelText("PlayerName/PlayerAid"));
            });
        }

        [Fact]
        public void RenameFromThePlayerInfoTakesTheSuggestedName()
        {
            Play(replies =>
            {
                // The rename list's reply, with cost 0 and two suggestions; the first fills the
                // input.
                replies["backend.homeHandler.getChangeNameList"] = JsonNode.Parse("{\"code\":200,\"cost\":0,\"names\":[\"Sora\",\"Yui\"]}");
                replies["backend.homeHandler.updatePlayerName"] = JsonNode.Parse("{\"code\":200,\"playerName\":\"Sora\"}");
            }, null, run =>
            {
                ToStartScreen(run);
                run.Host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                run.Host.Run(1);
                // The player icon at the top left of home opens the player info frame, where the
                // rename starts.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_LT/PlayerAInfo/playerA_Icon", "eHome2PlayerInfo");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePlayerInfoFrame), 10));
                run.Host.Run(1);
                run.Host.Click("PlayerInfo(Clone)/ChangeName", "eChangeName");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCreatePlayerFrame), 10));
                run.Host.Run(1);
                Assert.Equal("Sora", run.Host.LabelText("createPlayer(Clone)/Input/Label"));
                // In rename mode the naming frame's OK sits under reset_name and raises
                // eConfirmUpdateName, not the creation event.
                run.Host.Click("createPlayer(Clone)/reset_name/OKbtn", "eConfirmUpdateName");
                run.Host.Run(1);
                Assert.Contains("backend.homeHandler.updatePlayerName {\"playerName\":\"Sora\"}", run.Received);
                // After the rename succeeds, the naming frame closes and home shows the name from
                // the updatePlayerName reply.
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eCreatePlayerFrame));
                Assert.Equal("Sora", run.Host.LabelText("PlayerName/PlayerAid"));
            });
        }

        [Fact]
        public void NewEntryForAnExistingCharacterEntersAgain()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                // The entry route answers 1052 first and then a copy of the default reply. The
                // copy is needed because the original node still belongs to replies when the array
                // takes it.
                replies["connector.loginHandler.entry"] = new JsonArray(JsonNode.Parse("{\"code\":1052}"), entry.DeepClone());
                // Code 1053 on newEntry, which the game treats as the character already existing
                // and enters again instead of failing.
                replies["connector.loginHandler.newEntry"] = JsonNode.Parse("{\"code\":1053}");
                replies["connector.loginHandler.getNames"] = JsonNode.Parse("{\"code\":200,\"names\":[\"Kaito\"]}");
            }, null, run =>
            {
                ToStartScreen(run);
                run.Host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame");
                // Here the first entry's 1052 leads straight to the naming frame.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCreatePlayerFrame), 30));
                run.Host.Run(1);
                run.Host.Click("createPlayer(Clone)/OKbtn", "eCreatePlayerEntry");
                // SERVER_NOT_FIRST_LOGIN: the character exists, the game enters it as usual
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                run.Host.Run(1);
                // Two entry requests in the traffic: the one answered 1052 and the re-entry after
                // newEntry's 1053.
                Assert.Equal(2, run.Received.Split('\n').Count(l => l.Contains("connector.loginHandler.entry ")));
                // "Hero" is the player name in the default entry reply used for the second answer.
                Assert.Equal("Hero", run.Host.LabelText("PlayerName/PlayerAid"));
            });
        }

        [Fact]
        public void DataTransferRefusesAWrongCodeAndSignsInAsTheNamedAccount()
        {
            // Settings read through QuaviNex.Payment: only this code with this password is
            // accepted, and it resolves to user 20002.
            Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_CODE_SETTING, "MIG-0001");
            Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_PASSWORD_SETTING, "secret-pass");
            Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_USER_ID_SETTING, "20002");
            try
            {
                Play(replies =>
                {
                    // The friend lookup answers the preview: the target's id, name and level 23,
                    // which the preview frame shows.
                    replies["backend.friendHandler.getFriendByID"] = JsonNode.Parse("{\"code\":200,\"friend\":{\"player_id\":\"20002\",\"player_name\":\"Mika\",\"self_status\":\"\","
                        + "\"show_card_id\":0,\"level\":23,\"quality\":0,\"grade\":0,\"show_hero_id\":0,\"show_army_id\":0}}");
                }, "INSERT INTO lang_info (id, jp) VALUES (901023, 'The transfer code or password is wrong.');", run =>
                {
                    ToStartScreen(run);
                    run.Host.Click("login_JP(Clone)/Btn_help", "eLoginJPHelp");
                    run.Host.Run(1);
                    run.Host.Click("login_help(Clone)/Btn_data", "eLoginHelpJPTranlateData");
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eLoginDataTranslateJPFrame), 10));
                    run.Host.Run(1);
                    Assert.True(run.Host.Type("login_Data(Clone)/PassWord/input", "secret-pass"));
                    // The right password with another code, to check that the game refuses it.
                    Assert.True(run.Host.Type("login_Data(Clone)/ID/input", "MIG-0002"));
                    run.Host.Click("login_Data(Clone)/Transferbtn", "eLoginTranslateDataJPOK");
                    run.Host.Run(1);
                    // the QuaviNex stand-in refuses another code: the game shows the tip and stays on the transfer frame
                    Assert.Equal("The transfer code or password is wrong.", run.Host.LabelText("ScreenTipsFrame(Clone)/ScreenTips(Clone)"));
                    Assert.True(run.Frames.IsActive((int)GUIFrameID.eLoginDataTranslateJPFrame));
                    // A refused code never reaches the friend lookup.
                    Assert.DoesNotContain("backend.friendHandler.getFriendByID", run.Received);

                    // the named code: the target account is previewed, and taking it signs in as it
                    Assert.True(run.Host.Type("login_Data(Clone)/ID/input", "MIG-0001"));
                    run.Host.Click("login_Data(Clone)/Transferbtn", "eLoginTranslateDataJPOK");
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMigrationResultPreviewFrame), 10));
                    run.Host.Run(1);
                    // The preview looks up the user id taken from the migration settings.
                    Assert.Contains("backend.friendHandler.getFriendByID {\"userId\":\"20002\"}", run.Received);
                    Assert.Equal("20002", run.Host.LabelText("LoginData1(Clone)/PlayerId/Number"));
                    Assert.Equal("Mika", run.Host.LabelText("LoginData1(Clone)/PlayerUseName/Name"));
                    Assert.Equal("23", run.Host.LabelText("LoginData1(Clone)/PlayerLv/Number1"));
                    run.Host.Click("LoginData1(Clone)/OKbtn", "eMigrationOK");
                    Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 30));
                    Assert.Contains("connector.loginHandler.loginAccount {", run.Received);
                    // After taking the transfer the game signs in as 20002 and never again as the
                    // install's own account 777.
                    Assert.Contains("\"account\":\"20002\"", run.Received);
                    Assert.DoesNotContain("\"account\":\"777\"", run.Received);
                }, null);
            }
            finally
            {
                // Setting each variable to null removes it, and doing so in finally keeps the
                // codes from reaching later tests even when Play throws.
                Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_CODE_SETTING, null);
                Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_PASSWORD_SETTING, null);
                Environment.SetEnvironmentVariable(QuaviNex.Payment.MIGRATION_USER_ID_SETTING, null);
            }
        }
    }
}
