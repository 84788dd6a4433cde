/*
 * Checks the home city and the player's screens end to end. Each test hands Play three things:
 * edits to the canned server replies, SQL rows added to the game tables, and a script run against
 * the live host. Scripts drive the UI by tapping 3D buildings or clicking HUD buttons with the
 * event name those buttons should raise. They then wait with RunUntil for labels or frames to
 * settle, and assert on the text shown, on the requests recorded in run.Received, and on the
 * client's local user data. Server pushes are queued with PushAfter, so each one arrives only
 * after a named request has been answered.
 */
using System.Text.Json.Nodes;
using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Xunit;
using ZensaRix.UI;
using static Welvavex.Tests.HomeRun;

namespace Welvavex.Tests
{
    /// <summary>
    /// The home city and the player: the home HUD and its 3D buildings, the player's
    /// profile and settings, buying gold and energy, and the become-stronger guide.
    /// </summary>
    [Collection("Engine")]
    public class HomeAndPlayerTests
    {
        /// <summary>
        /// Root path of the home HUD instance; it is put in front of the paths of its buttons and
        /// labels.
        /// </summary>
        private const string Home = "StageHomeUInew(Clone)/";

        /// <summary>A tap on a 3D building of the home island, once no frame is opening.</summary>
        private static void TapBuilding(HomeRun run, string name)
        {
            // Waits up to 5 s for the frame manager to stop activating a frame before tapping, so
            // the tap lands on the island rather than during a frame's opening; the assert fails
            // the test if it never settles.
            Assert.True(run.Host.RunUntil(() => !GUIFrameMgrFactory.GetInstance().IsBusyActiving(), 5));
            // Tap addresses a 3D object under Home_LD, whereas the HUD buttons elsewhere are
            // reached with Click.
            Assert.True(run.Host.Tap("Home_LD/" + name));
        }

        // The HUD shows the updateMeta push; the arena, unlocked and not yet used, is
        // reported with featureOpen, and a tap on its building opens the arena.
        [Fact]
        public void HomeHudFollowsUpdateMetaAndArenaBuildingOpensTheArena()
        {
            // Play's first argument rewrites the canned replies, the second adds SQL rows to the
            // game tables, and the third is the script run once home is up.
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                JsonArray features = new JsonArray();
                // Fifty flags, one per home feature; the enum is one-based and the array
                // zero-based, so index eHomeArena - 1 is the arena. Only the arena gets 0, marking
                // it unlocked but not yet used.
                for (int i = 0; i < 50; i++)
                    features.Add(i == (int)EHomeFeature.eHomeArena - 1 ? 0 : 1);
                entry["features"] = features;
                // DeepClone is needed because a JsonNode can have only one parent; the reply's
                // copy then sets the arena's flag to 1.
                replies["backend.homeHandler.featureOpen"] = new JsonObject { ["code"] = 200, ["features"] = features.DeepClone() };
                replies["backend.homeHandler.featureOpen"]["features"][(int)EHomeFeature.eHomeArena - 1] = 1;
                // listEnergy is sent when home opens
                PushAfter(replies, "backend.friendHandler.listEnergy", "updateMeta", Meta(replies, m =>
                {
                    // These become the HUD's level "9", gold "2500" and gem "130" checked below.
                    m["level"] = 9;
                    m["gold"] = 2500;
                    m["diamond"] = 130;
                    m["energyRecoveryTime"] = 600;      // the next energy point is 10 minutes off
                }));
            }, "INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (10, 1, 5);\n"
                + "INSERT INTO user_level_info (lv, energy) VALUES (9, 60);", run =>
            {
                // Gold is the label waited on because the meta push only comes after listEnergy
                // has been answered; the other labels are set by the same push.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("gold/num") == "2500", 5));
                Assert.Equal("9", run.Host.LabelText("playerA_Icon/Label"));
                // The 60 is the energy of the level-9 row inserted above; the current energy comes
                // from the meta.
                Assert.Equal("30/60", run.Host.LabelText("vitality/Label"));
                Assert.Equal("130", run.Host.LabelText("gem/test"));
                // Id 10 is the feature row inserted above: it needs level 5 and the player is
                // level 9, so the arena counts as unlocked, and its 0 flag makes the client report
                // it.
                Assert.Contains("backend.homeHandler.featureOpen {\"id\":10}", run.Received);
                run.Host.Run(2.5f);     // the second notice, 2 s after home opened, is not needed any more
                // Counting matches in the whole received log shows featureOpen went out exactly
                // once, even after the extra 2.5 s.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Received, "featureOpen"));

                TapBuilding(run, "Arena");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eArenaFrame), 5));
            });
        }

        // A locked building tells at which level it opens.
        [Fact]
        public void LockedWorldBossBuildingShowsTheUnlockLevel()
        {
            // Feature 24 needs level 30; the '#' in the lang text is filled with that level, which
            // gives "Opens at level 30".
            Play(null, "INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (24, 1, 30);\n"
                + "INSERT INTO lang_info (id, alias, jp) VALUES (990900, 'feature_unlock_msg', 'Opens at level #');", run =>
            {
                TapBuilding(run, "WorldBoss");
                // The tip must appear within 1 s, and the world boss frame must stay closed.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Opens at level 30", 1));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eWorldBossFrame));
            });
        }

        // A feature the server closes (updateGameConfig push) refuses its building's tap.
        [Fact]
        public void ArenaClosedByUpdateGameConfigRefusesTheTap()
        {
            Play(replies =>
            {
                JsonNode config = replies["connector.loginHandler.entry"]["gameConfig"].DeepClone();
                // The third entry is set to 2; every other module stays 1.
                config["module"] = new JsonArray(1, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1);   // 3: the arena, 2: closed
                PushAfter(replies, "backend.friendHandler.listEnergy", "updateGameConfig", new JsonObject { ["gameConfig"] = config });
            }, "INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (10, 1, 5);\n" + HomeRun.Lang(70158, "Closed for now"), run =>
            {
                // One second lets the updateGameConfig push, queued after listEnergy, be applied
                // before the tap.
                run.Host.Run(1);
                TapBuilding(run, "Arena");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Closed for now", 1));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eArenaFrame));
            });
        }

        // The profile shows the player; the sound toggle is saved; a new signature is sent
        // with updateStatus and shows on the profile; the invitation code comes from the server.
        [Fact]
        public void PlayerProfileSendsSignatureSavesSoundAndShowsInvitationCode()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["info"]["self_status"] = "old note";
                entry["gameConfig"]["invitation"] = 1;
                replies["backend.homeHandler.updateStatus"] = new JsonObject { ["code"] = 200 };
                replies["backend.invitationHandler.getSelfInvitationCode"] = new JsonObject
                {
                    ["code"] = 200, ["invitationCode"] = "K7Q2", ["invitationNum"] = 3, ["selfUsed"] = 0
                };
            }, "INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (7, 1, 1);\n"
                + "INSERT INTO user_level_info (lv, exp) VALUES (8, 500);\n"
                + HomeRun.Lang(101121, "Sound on") + HomeRun.Lang(101122, "Sound off") + HomeRun.Lang(101175, "Saved"), run =>
            {
                // Click names the event the button should raise, here the one that opens the
                // player info frame.
                run.Click(Home + "Anchor_LT/PlayerAInfo/playerA_Icon", "eHome2PlayerInfo");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("Player_Info/PlayerName/Name") != null, 5));
                Assert.Equal("Hero", run.Host.LabelText("Player_Info/PlayerName/Name"));
                Assert.Equal("10001", run.Host.LabelText("Player_Info/PlayerId/Number"));
                Assert.Equal("7", run.Host.LabelText("Player_Info/PlayerLevel/Number"));
                // The only level row is for level 8 while the player shows level 7, so the 500 in
                // "0 / 500" is read from the row of the level after the player's.
                Assert.Equal("0 / 500", run.Host.LabelText("Player_Info/PlayerExp/Number1"));
                Assert.Equal("old note", run.Host.LabelText("Player_Info/PlayerNote/Label"));

                // The flag is read before the toggle, so the check holds whatever state earlier
                // tests left the sound in.
                bool muted = Welvavex.Logic.Audio.Mgr.SoundMgr.CLOSE_SOUND;
                run.Click("PlayerInfo(Clone)/SoundBtn", "530");
                run.Host.Run(0.5f);
                // After the toggle, the label offers the opposite of the new state: a player who
                // was muted now hears sound, and the label offers "Sound on".
                Assert.Equal(muted ? "Sound on" : "Sound off", run.Host.LabelText("PlayerInfo(Clone)/SoundBtn/sound_on"));
                // Toggling flips the setting, so the saved play-sound flag equals the old muted
                // flag.
                Assert.Equal(muted, LocalUserData.GetInstance().GetPlaySound());

                run.Click("PlayerInfo(Clone)/Window_Up/Player_Info/PlayerNote/ChangeBtn", "eChangeSignature");
                // The edit frame opens prefilled with the current signature, "old note".
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ChangeSignature(Clone)/Input/Label") == "old note", 5));
                Assert.True(run.Host.Type("ChangeSignature(Clone)/Input", "new note"));
                run.Click("ChangeSignature(Clone)/OkBtn", "eConfirmUpdateName");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Saved", 5));
                // The request body carries the new text under self_status. The frame then closes
                // and the profile shows the text, without a reload.
                Assert.Contains("backend.homeHandler.updateStatus {\"self_status\":\"new note\"}", run.Received);
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eChangeSignatureFrame));
                Assert.Equal("new note", run.Host.LabelText("Player_Info/PlayerNote/Label"));

                // invitation = 1 in gameConfig enables this button; the code shown comes from the
                // getSelfInvitationCode reply.
                run.Click("PlayerInfo(Clone)/requestBtn", "eGetCode");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("Invitation/label_code") == "K7Q2", 5));
            });
        }

        // The confirm frame shows the price and the purchases left; OK sends buyGold and
        // the gold the updateMeta push brings shows on the HUD.
        [Fact]
        public void BuyGoldConfirmsSendsBuyGoldAndHudShowsTheNewGold()
        {
            Play(replies =>
            {
                // One of five gold purchases is used today; the energy fields are set alongside.
                replies["connector.loginHandler.entry"]["shop"] = new JsonObject
                {
                    ["gold_price"] = 10, ["gold_quantity"] = 1000, ["gold_available"] = 1, ["gold_total"] = 5,
                    ["energy_price"] = 20, ["energy_quantity"] = 60, ["energy_available"] = 0, ["energy_total"] = 3
                };
                replies["backend.homeHandler.buyGold"] = new JsonObject
                {
                    ["code"] = 200,
                    ["shop"] = new JsonObject { ["gold_price"] = 10, ["gold_quantity"] = 1000, ["gold_available"] = 2, ["gold_total"] = 5 }
                };
                // The meta push follows the buyGold reply, so the HUD's gold changes only after
                // the purchase is answered.
                PushAfter(replies, "backend.homeHandler.buyGold", "updateMeta", Meta(replies, m => m["gold"] = 2500));
            }, HomeRun.Lang(101114, "Pay # gems for # gold"), run =>
            {
                run.Click(Home + "Anchor_LT/gold/gold_icon", "eHomeBuyGold");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("BuyBox_JP(Clone)/Buy/Label_in") != null, 5));
                // The two '#' marks are filled in order: the price 10, then the quantity 1000.
                Assert.Equal("Pay 10 gems for 1000 gold", run.Host.LabelText("BuyBox_JP(Clone)/Buy/Label_in"));
                // Purchases left are gold_total minus gold_available: 5 - 1 = 4.
                Assert.Equal("4", run.Host.LabelText("BuyBox_JP(Clone)/Buy/num1"));

                run.Click("BuyBox_JP(Clone)/Buy/OK", "eHomeBuyYes");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("gold/num") == "2500", 5));
                Assert.Contains("backend.homeHandler.buyGold {}", run.Received);
                // The count is taken from the buyGold reply's shop, whose gold_available is 2, not
                // from the one at login.
                Assert.Equal(2, LocalUserData.GetInstance().good.gold_current_times);
            });
        }

        // Energy bought without enough diamonds asks to go to the pay frame.
        [Fact]
        public void BuyEnergyWithoutDiamondsShowsTheNoDiamondMessage()
        {
            Play(replies =>
            {
                replies["connector.loginHandler.entry"]["shop"] = new JsonObject
                {
                    ["energy_price"] = 20, ["energy_quantity"] = 60, ["energy_available"] = 0, ["energy_total"] = 3
                };
                // The reply code 1043 is what turns the purchase into the no-diamond message
                // below.
                replies["backend.homeHandler.buyEnergy"] = new JsonObject { ["code"] = 1043 };
            }, null, run =>
            {
                run.Click(Home + "Anchor_LT/PlayerAInfo/vitality", "eHomeBuyPower");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("BuyBox_JP(Clone)/Buy/num1") != null, 5));
                run.Click("BuyBox_JP(Clone)/Buy/OK", "eHomeBuyYes");
                // The message label is compared with the raw key eBuyNoDiamond; no lang row for it
                // is inserted in this test.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("Determine(Clone)/Label_in") == "eBuyNoDiamond", 5));
                Assert.Contains("backend.homeHandler.buyEnergy {}", run.Received);
            });
        }

        // With every purchase of the day used, no confirm frame opens and nothing is sent.
        [Fact]
        public void BuyEnergyWithNoPurchaseLeftOnlyTellsSo()
        {
            // energy_available equals energy_total (3 of 3), so no purchase is left today.
            Play(replies => replies["connector.loginHandler.entry"]["shop"] = new JsonObject
            {
                ["energy_price"] = 20, ["energy_quantity"] = 60, ["energy_available"] = 3, ["energy_total"] = 3
            }, "INSERT INTO vip_info (id, vip) VALUES (1, 0);\n"     // no VIP level above the player's to buy more with
                + HomeRun.Lang(990001, "No more purchases today"), run =>
            {
                run.Click(Home + "Anchor_LT/PlayerAInfo/vitality", "eHomeBuyPower");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "No more purchases today", 2));
                // The client refuses locally: no confirm frame opens, and no buyEnergy request
                // reaches the log.
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eConfirmPurchaseFrame));
                Assert.DoesNotContain("buyEnergy", run.Received);
            });
        }

        // The guide lists its ways to get stronger; "go" on the check-in way opens check-in.
        // "Go" on the daily tasks of the second category opens them; a done task is claimed, and
        // home, back after they close, shows the gold the updateMeta push brought.
        [Fact]
        public void BecomeStrongerListsTheWaysAndGoOpensCheckIn()
        {
            // Two guide rows: row 1 (category 1) leads to function 24 and row 2 (category 2) to
            // function 17; both use lang 990901 as the category name.
            Play(replies =>
            {
                // One daily task, id 1, already done, so it can be claimed.
                replies["connector.loginHandler.entry"]["daily"] = JsonNode.Parse("[{\"id\":1,\"done\":1}]");
                replies["backend.homeHandler.getDailyGift"] = new JsonObject { ["code"] = 200, ["daily"] = new JsonArray() };
                PushAfter(replies, "backend.homeHandler.getDailyGift", "updateMeta", Meta(replies, m => m["gold"] = 1600));
            }, "INSERT INTO strengthen (id, streng_tye, tye_name, function, function_name, function_explain) VALUES (1, 1, 990901, 24, 990902, 990903), (2, 2, 990901, 17, 990904, 990903);\n"
                + "INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (17, 1, 1), (26, 1, 1);\n"
                + "INSERT INTO daily_reward_info (id, obj_num, id1, num1) VALUES (1, 1, 1, 100);\n"
                + HomeRun.Lang(990901, "Daily") + HomeRun.Lang(990902, "Check in") + HomeRun.Lang(990903, "Sign in every day") + HomeRun.Lang(990904, "Daily tasks"), run =>
            {
                run.Click(Home + "Anchor_LT/Strong", "eBeStronger");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStrongContentFrame, true), 5));
                // The left column lists the categories and the right column lists the ways of the
                // chosen one, which is category 1 at first.
                Assert.Equal("Daily", run.Host.LabelText("Strengthen_themeleft(Clone)/GameObject/name"));
                Assert.Equal("Check in", run.Host.LabelText("Strengthen_themeright(Clone)/GameObject/name"));
                Assert.Equal("Sign in every day", run.Host.LabelText("Strengthen_themeright(Clone)/GameObject/content"));

                // The extra "24" is the function id of guide row 1, which the go button passes
                // with its event.
                run.Click("StrengthenContent(Clone)/ScrollView/Grid/ItemNode/Strengthen_themeright(Clone)/BannerBtn1", "eStrengGoto", "24");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCheckInFrame), 5));
                // The guide frame closes when the check-in frame it leads to opens.
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eStrongFrameId));

                run.Click("ActivityDailyGiftFrame(Clone)/close_btn", "eCloseCheckIn");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 5));
                run.Click(Home + "Anchor_LT/Strong", "eBeStronger");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStrongContentFrame, true), 5));
                // The "#2" suffix picks the second left-hand entry; its parameter "2" selects
                // category 2, whose way is daily tasks.
                run.Click("Strengthen(Clone)/ScrollView/Grid/ItemNode/Strengthen_themeleft(Clone)#2", "eStrengFirstMenu", "2");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("Strengthen_themeright(Clone)/GameObject/name") == "Daily tasks", 5));
                run.Click("StrengthenContent(Clone)/ScrollView/Grid/ItemNode/Strengthen_themeright(Clone)/BannerBtn1", "eStrengGoto", "17");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDailyQuestFrame), 5));
                // A tap on the done quest claims it: the client sends getDailyGift with its
                // dailyID 1.
                run.Click("DailyQuestFrame(Clone)/ScrollView/Grid/ItemNode/DailyQuest(Clone)");
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.homeHandler.getDailyGift {\"dailyID\":1}"), 5));
                run.Click("DailyQuestFrame(Clone)/Btn_back", "eCloseDailyQuest");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame), 5));
                // The HUD gold is checked only after the quest frame closes; the 1600 is the gold
                // from the meta push queued after getDailyGift.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(Home + "Anchor_LT/gold/num") == "1600", 2));
            });
        }
    }
}
