using System.Text.Json.Nodes;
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
            using (HomeRun run = new HomeRun(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["info"]["player_name"] = "Tester";
                entry["meta"]["level"] = 12;
                entry["meta"]["gold"] = 4321;
                entry["meta"]["diamond"] = 65;
            }))
            {
                Assert.True(run.GoHome());
                Assert.Equal("Tester", run.Host.LabelText("PlayerName/PlayerAid"));
                Assert.Equal("12", run.Host.LabelText("playerA_Icon/Label"));
                Assert.Equal("4321", run.Host.LabelText("gold/num"));
                Assert.Equal("65", run.Host.LabelText("gem/test"));
                Assert.Contains("\"account\":\"777\"", run.Received);
            }
        }

        [Fact]
        public void EntryOnADayWithoutAWorldBossStillReachesHome()
        {
            using (HomeRun run = new HomeRun(null,
                "UPDATE stage_activity_info SET Monday = 0, Tuesday = 0, Wednesday = 0, Thursday = 0, Friday = 0, Saturday = 0, Sunday = 0;"))
            {
                Assert.True(run.GoHome());
                Assert.Equal("Hero", run.Host.LabelText("PlayerName/PlayerAid"));
            }
        }

        [Theory]
        [InlineData("connector.loginHandler.loginAccount", 1004, "The account or password is wrong.")]
        [InlineData("connector.loginHandler.entry", 1002, "Your sign-in has expired.")]
        public void RefusedSignInShowsTheErrorText(string route, int code, string text)
        {
            using (HomeRun run = new HomeRun(replies => replies[route] = new JsonObject { ["code"] = code },
                "INSERT INTO lang_server_code_info (serverErrorCode, lang_info_id) VALUES (" + code + ", 990101);"
                + "INSERT INTO lang_info (id, jp) VALUES (990101, '" + text + "');"))
            {
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDisclaimerFrame), 30));
                run.Host.Run(1);
                run.Host.Click("Disclaimer(Clone)/Btn_agree", "eAgreeDisclaimer");
                run.Host.Run(1);
                run.Host.Click("login_JP(Clone)/Btn_enter", "eLoginJPEntryGame");
                run.Host.Run(1);
                // the game's error manager shows the server's refusal; the player stays on the start screen
                Assert.Equal(text, run.Host.LabelText("ScreenTipsFrame(Clone)/ScreenTips(Clone)"));
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eLoginJPFrame));
                Assert.Contains(route + " ", run.Received);
            }
        }
    }
}
