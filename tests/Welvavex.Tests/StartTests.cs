using System.Text.Json.Nodes;
using Xunit;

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
    }
}
