/*
 * These tests drive the game from its home screen into the arena, its shop, the home shop, the
 * world boss, the Dott tower, a time-limited activity, the PvP mine map and its battle reports,
 * and check the labels, frames and requests that follow. Each test calls Play with three parts: a
 * callback that edits the canned server replies keyed by route, SQL text that seeds the config
 * tables, and steps that click, tap and wait through run.Host. Shared helpers and SQL constants
 * are composed per test; for example, BossRows starts with CardRows, and ArenaReplies must run
 * before a test indexes the rival list it sets. The xUnit collection "Engine" keeps these tests
 * from running in parallel with other tests of that collection.
 */
using System;
using System.Text.Json.Nodes;
using Xunit;
using ZensaRix.UI;
using static Welvavex.Tests.HomeRun;

namespace Welvavex.Tests
{
    /// <summary>
    /// PvP and special modes, each driven from the home frame: the arena ladder,
    /// its battle and shop, the PvP resource map, the Dott tower, time-limited activity stages and
    /// the world boss.
    /// </summary>
    [Collection("Engine")]
    public class PvpAndModesTests
    {
        // Home → daily quests → a quest's "go" button, which carries the EDailyQuest2OtherFrame
        // value of the screen it leads to.
        private static void GoFromDailyQuest(HomeRun run, int target)
        {
            // Opens the daily quest list from the home frame's top-right anchor; the event name
            // given is what the host matches against the button.
            run.Host.Click("StageHomeUInew(Clone)/Anchor_RT/DailyQuestBtn", "eHome2DailyQuest");
            // Waits for the quest frame to be active within the limit of 5. A false return fails
            // the test here rather than at a later, less telling click.
            Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDailyQuestFrame), 5));
            // Gives the newly active frame a further half second of host time before its go button
            // is clicked.
            run.Host.Run(0.5f);
            // The target travels as the click's string argument. The tests use 20 for the arena,
            // 25 for the world boss, 24 for the Dott tower, 8 for the activity and 5 for the PvP
            // map.
            run.Host.Click("DailyQuestFrame(Clone)/Btn_goto", "eDailyQuestGoTo", target.ToString());
        }

        // The features of this group, and the daily quests that lead to them, unlocked at level 1.
        private const string Unlocked =
            "INSERT OR REPLACE INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (1, 1, 1), (3, 1, 1), (10, 1, 1), (23, 1, 1), (18, 1, 1), (24, 1, 1), (26, 1, 1);\n";

        // The player's one hero card (instance 1) and the forms of the given types holding it.
        private static void HeroInForms(JsonNode replies, params int[] formTypes)
        {
            // Indexes the login reply, which the default reply table must already hold; a missing
            // entry gives null, and the next assignment would throw.
            JsonNode entry = replies["connector.loginHandler.entry"];
            // Replaces any card list with one card whose instance id is 1 and whose card_id is
            // 1001; forms refer to the instance id, not to card_id. Its level of 10 is what the
            // Dott formation later shows.
            entry["card"] = JsonNode.Parse("[{\"id\":1,\"card_id\":1001,\"quality\":1,\"grade\":1,\"hero_id\":1,\"used_by\":0,\"level\":10,\"exp\":0," +
                "\"ph_atk\":50,\"mg_atk\":50,\"ph_def\":20,\"mg_def\":20,\"hp\":300,\"force\":400,\"soul_num\":0,\"has_card\":1}]");
            // Builds one form per given type, each placing card instance 1 at slot 1 on position
            // 0,0. With no types, as in the Dott test, the list stays empty.
            JsonArray forms = new JsonArray();
            foreach (int type in formTypes)
                forms.Add(JsonNode.Parse("{\"form_id\":" + type + ",\"card_id\":1,\"pos_x\":0,\"pos_z\":0,\"idx\":1}"));
            // Replaces the login reply's whole form list, so the only forms the client starts with
            // are the ones built here.
            entry["form"] = forms;
        }

        // An opponent of the arena ladder as the server lists it (ranks and power are strings).
        private const string Rival =
            "{\"playerID\":\"501\",\"playerName\":\"Rival\",\"force\":\"900\",\"rank\":\"12\",\"mr\":\"0\",\"level\":9,\"show_card_id\":1001,\"vip\":\"0\"}";

        // A form entry of a computer-led side: hero 1 with card 1001.
        private const string NpcForm =
            "{\"pos_x\":0,\"pos_z\":0,\"hero_id\":1,\"card_id\":1001,\"suits\":1,\"num\":1,\"level\":30,\"quality\":1,\"grade\":1,\"status\":0,\"wave\":1,\"show_type\":0}";

        // A card and its hero, for the opponents' and ranking rows' portraits.
        private const string CardRows =
            "INSERT INTO all_cards_info (id, card_id, hero_id) VALUES (1001, 1001, 1);\n" +
            "INSERT INTO role_info (id, base_name, role_type, icon_name, avatar_name) VALUES (1, 'hero', 1, 'hero', 'CH_1_3D');\n" +
            "INSERT INTO card_info (id, suits, number) VALUES (1001, 1, 1);\n" +
            "INSERT INTO card_grade_info (id, base_up11) VALUES (1, 100);\n" +
            "INSERT INTO role_level_info (level, lvup_exp) VALUES (10, 100);\n";

        /// <summary>
        /// Seeds the arena's login state and its opponent list. Tests that add npcForms to
        /// newList[0] depend on this call having put Rival there first.
        /// </summary>
        private static void ArenaReplies(JsonNode replies)
        {
            // Rank 25 comes back in the refreshViableList request body. The remaining tries are
            // expected as 5 total + 0 added − 2 used = 3.
            replies["connector.loginHandler.entry"]["arenaInfo"] = JsonNode.Parse(
                "{\"player_id\":\"777\",\"rank\":25,\"usedTimes\":2,\"addTimes\":0,\"totalTimes\":5,\"nextFightTime\":0,\"mr\":0}");
            // The opponent list holds only Rival, whose playerID "501" later appears as the
            // arenaStart target and whose force "900" appears on the first opponent's card.
            replies["backend.arenaHandler.refreshViableList"] = JsonNode.Parse("{\"code\":200,\"newList\":[" + Rival + "]}");
        }

        /// <summary>
        /// Checks the arena's header and first opponent, then opens the ranking list and checks
        /// that it draws rows from its own reply.
        /// </summary>
        [Fact]
        public void ArenaShowsRankTriesAndOpponentsThenTheRankingList()
        {
            // The ranking reply is added after ArenaReplies, so both routes have a reply when the
            // arena and the ranking frame ask.
            Play(replies =>
            {
                ArenaReplies(replies);
                // Rival's text holds "Rival" only once, as its name, so the ranking row differs
                // from the opponent row only in its name. A "Champion" label can then only come
                // from getRankList.
                replies["backend.arenaHandler.getRankList"] = JsonNode.Parse("{\"code\":200,\"list\":[" + Rival.Replace("Rival", "Champion") + "]}");
            }, Unlocked + CardRows, run =>
            {
                GoFromDailyQuest(run, 20);
                // Waiting on the opponent's name proves that the refreshViableList reply has been
                // drawn before the labels are read.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("opponent1/name") == "Rival", 5));
                // The request body carries the login rank of 25 and refresh 0.
                Assert.Contains("backend.arenaHandler.refreshViableList {\"rank\":25,\"refresh\":0}", run.Received);
                Assert.Equal("25", run.Host.LabelText("Arematext/rank_num"));
                // Expected as totalTimes 5 + addTimes 0 − usedTimes 2 = 3.
                Assert.Equal("3", run.Host.LabelText("Arematext/RemainTime"));
                Assert.Equal("900", run.Host.LabelText("opponent1/fighting/fight_text"));

                // The rank button's event name must match, or the ranking frame never opens.
                run.Host.Click("Arena(Clone)/Btn_rank", "eFormRank");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eRankList), 5));
                run.Host.Run(0.5f);
                // "Champion" can only come from the getRankList reply.
                Assert.Equal("Champion", run.Host.LabelText("/name"));
            });
        }

        // An item of the shop tables: ids 3000-3999 are props (item type 7), named by lang_info.
        private const string ItemRows =
            "INSERT INTO id_info (id_start, id_end, item_type) VALUES (3000, 3999, 7);\n" +
            "INSERT INTO item_info (id, name, quality) VALUES (3001, 900001, 1);\n" +
            "INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900001, 'Elixir', 'Elixir', 'Elixir', 'Elixir');\n";

        // Buys the shop's one item. The cell carries its slot (set by the shop); the JP message
        // box confirms.
        private static void BuyTheListedItem(HomeRun run)
        {
            // This click names no event, so it relies on the event and slot that the shop set on
            // the cell. Its bool result shows that the cell was found.
            Assert.True(run.Host.Click("ArenaShop(Clone)/ScrollView/Grid/ItemNode/ArenaShopCell(Clone)"));
            // Buying goes through a confirmation first, so the test waits for the message box
            // before pressing OK.
            Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMessageBoxJP), 5));
            run.Host.Run(1);
            run.Host.Click("MessageBoxJP(Clone)/OKbtn", "eMessageBoxJP");
            // Waits for the buy request to appear among the sent requests. The test's own assert
            // then checks its exact body.
            Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.shopHandler.buyItem"), 5));
            // Gives the client time to handle the buyItem reply before the caller checks what it
            // shows.
            run.Host.Run(1);
        }

        /// <summary>
        /// Checks that the arena shop lists its one entry with price, count and name from the item
        /// tables, then buys it.
        /// </summary>
        [Fact]
        public void ArenaShopListsItemsAndBuysOne()
        {
            // ArenaReplies is needed because the shop is reached through the arena frame, which
            // waits on its opponent list first.
            Play(replies =>
            {
                ArenaReplies(replies);
                // One entry at slot 1: item 3001 ×2 for 150 with money_type 3 and one buy left.
                // The buyItem reply brings leftBuy to 0.
                replies["backend.shopHandler.getShopList"] = JsonNode.Parse(
                    "{\"code\":200,\"nextRefreshClock\":6,\"handRefreshPrice\":20,\"list\":[{\"pos\":1,\"item_id\":3001,\"item_num\":2,\"price\":150,\"money_type\":3,\"leftBuy\":1}]}");
                replies["backend.shopHandler.buyItem"] = JsonNode.Parse("{\"code\":200,\"item_id\":3001,\"item_num\":2,\"leftBuy\":0}");
            }, Unlocked + CardRows + ItemRows, run =>
            {
                GoFromDailyQuest(run, 20);
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("opponent1/name") == "Rival", 5));
                run.Host.Click("Arena(Clone)/Btn_shop", "eShowArenaShop");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eArenaShop), 5));
                run.Host.Run(0.5f);
                // The arena shop asks for shop type 4; the home shop test expects type 1 for the
                // same frame.
                Assert.Contains("backend.shopHandler.getShopList {\"type\":4,\"refresh\":0}", run.Received);
                Assert.Equal("150", run.Host.LabelText("ArenaShopCell(Clone)/Button/Label"));
                // item_num 2 is drawn with an "x" prefix.
                Assert.Equal("x2", run.Host.LabelText("ArenaShopCell(Clone)/num"));
                // Item 3001 has the name id 900001, which lang_info resolves to "Elixir".
                Assert.Equal("Elixir", run.Host.LabelText("ArenaShopCell(Clone)/item_name"));

                BuyTheListedItem(run);
                // The buy body echoes the listed entry: type 4, its slot 1, count 2 and item 3001.
                Assert.Contains("backend.shopHandler.buyItem {\"type\":4,\"pos\":1,\"num\":2,\"id\":3001}", run.Received);
                // the bought item is shown as a gift
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame));
            });
        }

        /// <summary>
        /// Reaches the same shop frame from the home's shop button and checks that its refresh
        /// label survives the redraw after a buy.
        /// </summary>
        [Fact]
        public void HomeShopKeepsItsRefreshTimeAfterABuy()
        {
            // No ArenaReplies here: the shop opens straight from home without the arena frame.
            Play(replies =>
            {
                // nextRefreshClock 30 is past a day's 24 hours. The expected "tomorrow 6h" uses
                // the 100047 text with 30 − 24 = 6 put in for "#h", not the 100035 "today" text.
                replies["backend.shopHandler.getShopList"] = JsonNode.Parse(
                    "{\"code\":200,\"nextRefreshClock\":30,\"handRefreshPrice\":20,\"list\":[{\"pos\":1,\"item_id\":3001,\"item_num\":2,\"price\":150,\"money_type\":1,\"leftBuy\":1}]}");
                replies["backend.shopHandler.buyItem"] = JsonNode.Parse("{\"code\":200,\"item_id\":3001,\"item_num\":2,\"leftBuy\":0}");
            }, Unlocked + CardRows + ItemRows + Lang(100035, "today #h") + Lang(100047, "tomorrow #h"), run =>
            {
                // Uses run.Click rather than run.Host.Click for this button, the way a few other
                // steps here do.
                run.Click("StageHomeUInew(Clone)/Anchor_RT/ShopBtn", "eHome2Market");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eArenaShop), 5));
                run.Host.Run(0.5f);
                // The home shop requests shop type 1.
                Assert.Contains("backend.shopHandler.getShopList {\"type\":1,\"refresh\":0}", run.Received);
                Assert.Equal("tomorrow 6h", run.Host.LabelText("Tittle/ArenaShopTime"));

                // The buy runs through the same confirm-and-OK steps as the arena shop.
                BuyTheListedItem(run);
                // the shop is drawn again after the buy and shows the same time
                Assert.Equal("tomorrow 6h", run.Host.LabelText("Tittle/ArenaShopTime"));
            });
        }

        // The world boss (activity 8) runs all day; every weekday's boss (row 601 of the example)
        // is led by hero 1.
        private const string BossRows = CardRows +
            "INSERT INTO activity_info (id, act_type, time_start, time_close) VALUES (8, 8, '00/00', '23/59');\n" +
            "UPDATE stage_activity_info SET form_id = 60101 WHERE id = 601;\n" +
            "INSERT INTO act_form_info (id, level_id, hero_id) VALUES (1, 60101, 1);\n";

        /// <summary>
        /// Joins the world boss from the home's building and checks the boss's remaining hp and the
        /// damage rank drawn from the join reply.
        /// </summary>
        [Fact]
        public void WorldBossJoinShowsTheBossHpAndTheDamageRank()
        {
            Play(replies =>
            {
                // The boss has 600 of 1000 hp left; the one ranked player dealt 250. npcForms
                // gives the boss's side hero 1, as BossRows does.
                replies["backend.worldBossHandler.joinBossFight"] = JsonNode.Parse(
                    "{\"code\":200,\"boss_hp\":600,\"boss_total_hp\":1000,\"reliveTime\":0," +
                    "\"damageRank\":[{\"rank\":1,\"rankInfo\":{\"player_id\":\"9\",\"playerName\":\"Slayer\",\"damage\":250}}]," +
                    "\"npcForms\":[" + NpcForm + "]}");
            }, Unlocked + BossRows, run =>
            {
                // the home's world boss building opens the boss's entry
                Assert.True(run.Host.Tap("Home_LD/WorldBoss"));
                // The building tap is checked through the frame it opens, since Tap only reports
                // that the object was hit.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eWorldBossEntryFrame), 5));
                run.Host.Run(1);
                // Casting a number to the enum and calling ToString gives the member's name when
                // one has that value, otherwise the digits. The host matches whichever text
                // results.
                run.Host.Click("WorldbossEntryFrame(Clone)/Btn_join", ((GUIFrameEventID)769).ToString());
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eWorldBossFrame), 5));
                run.Host.Run(1);
                Assert.Contains("backend.worldBossHandler.joinBossFight", run.Received);
                // Drawn as remaining over total: 600/1000.
                Assert.Equal("600/1000", run.Host.LabelText("boss/Blood/num"));
                Assert.Equal("Slayer", run.Host.LabelText("rank/player1/name"));
                // Damage is shown as a share of the boss's total hp: 250 / 1000 = 25%.
                Assert.Equal("25%", run.Host.LabelText("rank/player1/damage"));
            });
        }

        /// <summary>
        /// Opens the last fight's report from the world boss entry and checks its duration, damage
        /// share and the last hit's player.
        /// </summary>
        [Fact]
        public void WorldBossReportShowsTheLastFight()
        {
            Play(replies =>
            {
                // A 125-second fight against a 1000-hp boss, with Slayer dealing 500 and landing
                // the last hit.
                replies["backend.worldBossHandler.lastBossFightLog"] = JsonNode.Parse(
                    "{\"code\":200,\"week\":1,\"duration\":125,\"boss_hp\":1000," +
                    "\"damageRank\":[{\"rank\":1,\"rankInfo\":{\"player_id\":\"9\",\"playerName\":\"Slayer\",\"damage\":500}}]," +
                    "\"killer\":{\"player_id\":\"9\",\"playerName\":\"Slayer\",\"damage\":80}}");
            }, Unlocked + BossRows + "INSERT INTO boss_reward_info (id, boss_rank, day) VALUES (1, 1, 1);\n", run =>
            {
                // The report is reached through the daily quest target 25 rather than the home
                // building.
                GoFromDailyQuest(run, 25);
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eWorldBossEntryFrame), 5));
                run.Host.Run(1);
                // Like the join button, this event name comes from the enum's text for its value.
                run.Host.Click("WorldbossEntryFrame(Clone)/Btn_report", ((GUIFrameEventID)1044).ToString());
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eWorldBossReportFrame), 5));
                run.Host.Run(1);
                Assert.Contains("backend.worldBossHandler.lastBossFightLog", run.Received);
                // duration 125 seconds is shown as minutes and seconds: 2 × 60 + 5 gives "02:05".
                Assert.Equal("02:05", run.Host.LabelText("bk/time"));
                // Here the share is taken from the report's boss_hp: 500 / 1000 = 50%.
                Assert.Equal("50%", run.Host.LabelText("damage_rank/player1/damage"));
                Assert.Equal("Slayer", run.Host.LabelText("last_attack/name"));
            });
        }

        // Floor 101 of the tower is an enemy (type 1) of wave 4 with 300 gold, its form led by the
        // weak hero 2 of level 3, fought on the first battle's scene against the player's hero 1.
        private const string DottRows =
            "INSERT INTO tve_stage_info (id, wave_id, type, enemy_power, form_id, s_map_file, reward_gold) VALUES (101, 4, 1, 500, 1001, 'Battle_Scene_500', 300);\n" +
            "INSERT INTO tve_form_info (id, level_id, hero_id, card_id, quality, grade, show_type, level) VALUES (1, 1001, 2, 1002, 1, 1, 1, 3);\n" +
            "INSERT INTO all_cards_info (id, card_id, hero_id) VALUES (1002, 1002, 2);\n" +
            "INSERT INTO card_info (id, suits, number) VALUES (1002, 2, 2);\n" +
            "INSERT INTO skill_info (id, skill_effect_ratio) VALUES (1, 100);\n" +
            "UPDATE role_info SET brain_type = 8, hp = 2000, ph_atk = 120, ph_def = 10, hit_rate = 100, common_atk_type = 1, common_atk_ph_ratio = 100, " +
            "move_speed = 10, attack_speed = 100, max_attack_scope = 3, search_scope = 50, space = 1, bullet_res = 'NULL', skill_id1 = 1 WHERE id = 1;\n" +
            "INSERT INTO role_info (id, base_name, role_type, brain_type, hp, ph_atk, ph_def, hit_rate, common_atk_type, common_atk_ph_ratio, move_speed, " +
            "attack_speed, max_attack_scope, search_scope, space, bullet_res, skill_id1) VALUES (2, 'imp', 1, 8, 600, 5, 1, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1);\n";

        /// <summary>
        /// Checks the tower's floor, tries, attack bonus and rank list, and the floor's enemy
        /// detail, then fights the floor to a win and checks the reply's rewards.
        /// </summary>
        [Fact]
        public void DottShowsTheFloorTriesAndTheRankListThenFights()
        {
            Play(replies =>
            {
                // HeroInForms gets no form types, so the login form list is empty. The tower's
                // form comes from glory's own forms, which place card instance 1 in form type 6.
                HeroInForms(replies);
                // One try used of 3 on floor 101, with tower bonuses whose ph_atk of 11 is
                // expected as "11%". The card's hp and energy are carried separately in glory's
                // cards.
                replies["connector.loginHandler.entry"]["glory"] = JsonNode.Parse(
                    "{\"cnt\":1,\"curStage\":101,\"maxCnt\":3,\"towerInfo\":{\"hp\":80,\"ph_atk\":11,\"ph_def\":12,\"mg_atk\":13,\"mg_def\":14}," +
                    "\"forms\":[{\"form_id\":6,\"card_id\":1,\"pos_x\":0,\"pos_z\":0,\"idx\":1}],\"cards\":[{\"id\":1,\"hp\":100,\"energy\":50}]}");
                // gloryEnd rewards 300 gold, 7 glory and 45 exp; the win screen is checked for the
                // glory and exp.
                replies["backend.gloryHandler.gloryEnd"] = JsonNode.Parse("{\"code\":200,\"rewardGold\":300,\"rewardGlory\":7,\"rewardExp\":45}");
                // The ranking row's arg1 of 7 is what the rank list shows as the number.
                replies["backend.gloryHandler.getGloryRankList"] = JsonNode.Parse(
                    "{\"code\":200,\"ranks\":[{\"player_id\":\"9\",\"player_name\":\"Climber\",\"level\":20,\"rank\":1,\"arg1\":7,\"show_card_id\":1001}]}");
            }, Unlocked + CardRows + DottRows, run =>
            {
                GoFromDailyQuest(run, 24);
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDottFrame), 5));
                run.Host.Run(1);
                // Expected from floor 101's wave_id of 4 in tve_stage_info, the floor named by
                // glory's curStage.
                Assert.Equal("4", run.Host.LabelText("dottNameLa"));
                // Expected as maxCnt 3 − cnt 1 = 2 tries left, over 3.
                Assert.Equal("2/3", run.Host.LabelText("reSetTimes"));
                Assert.Equal("11%", run.Host.LabelText("ph_atkLa"));

                // The event name comes from enum value 812's text, as with the other cast buttons.
                run.Host.Click("GuardTowerUI(Clone)/Anchor_R/Btn_rank", ((GUIFrameEventID)812).ToString());
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDottRankFrame), 5));
                run.Host.Run(1);
                Assert.Contains("backend.gloryHandler.getGloryRankList", run.Received);
                Assert.Equal("Climber", run.Host.LabelText("GuardRankingListInfo(Clone)/name"));
                // The number is the ranking row's arg1.
                Assert.Equal("7", run.Host.LabelText("GuardRankingListInfo(Clone)/num"));

                // the floor's card shows its enemy and reward in the detail
                run.Click("GuardTowerUI(Clone)/Anchor_R/Unit/Unit1", "eOnClickDottItem");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDottEnemyDetailFrame, true), 5));
                // The enemy card's level 3 comes from tve_form_info, whose level_id 1001 is the
                // floor's form_id.
                Assert.Equal("3", run.Host.LabelText("TowerEnemyInfo(Clone)/Enemy/enemy_army/army1/SquareCard(Clone)/LV_num"));
                // Floor 101's reward_gold of 300.
                Assert.Equal("300", run.Host.LabelText("TowerEnemyInfo(Clone)/Reward/Reward1/SquareGold(Clone)/Label"));
                run.Click("TowerEnemyInfo(Clone)/CloseBtn", "eCloseDottEnemyDetail");

                // the fight button opens the tower's formation with the hero of its form, whose
                // fight starts the floor's battle, fought to its end: gloryEnd is sent and the
                // tower's win screen shows the reply's glory and exp
                run.Click("GuardTowerUI(Clone)/Anchor_R/Btn_fight", "eOnDottFightClick");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eDottChangeForm), 5));
                run.Host.Run(1);
                // Level 10 is the hero card's level from HeroInForms, which shows that the
                // formation holds card instance 1.
                Assert.Equal("10", run.Host.LabelText("GuardTowerEmbattle(Clone)/Grid/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/title/level_Num"));
                run.Host.Click("GuardTowerEmbattle(Clone)/Btn_fight", "eDottFight");
                // Waits up to 10 for the stage manager to switch to battle, then checks that the
                // battle data names the tower and floor 101.
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10));
                Assert.Equal(Welvavex.Logic.UData.ELevelType.eDott, Welvavex.Logic.UData.BattleData.GetInstance().stageType);
                Assert.Equal(101, Welvavex.Logic.UData.BattleData.GetInstance().StageID);
                // Waits up to 60 for the win screen. Per DottRows, hero 1 (hp 2000, ph_atk 120)
                // faces the imp (hp 600, ph_atk 5, ph_def 1), which makes the win the expected
                // result.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBattleWinDott, true), 60));
                // Only the prefix through the result of 1 is matched, so the rest of the gloryEnd
                // body is not pinned by this test.
                Assert.Contains("backend.gloryHandler.gloryEnd {\"gloryStageID\":101,\"result\":1,", run.Received);
                // Shown from the reply's rewardGlory of 7.
                Assert.Equal("7", run.Host.LabelText("TVEBattleResultWin(Clone)/Item/Item1/SquareHonourMoney(Clone)/Label"));
                Assert.Equal("45", run.Host.LabelText("TVEBattleResultWin(Clone)/Item/Item3/SquareExp(Clone)/Label"));
            });
        }

        // Activity 1, the gold instance (act_type 1), with one stage of 3 tries on every weekday.
        private const string ActivityRows =
            "INSERT INTO activity_info (id, act_type, name) VALUES (1, 1, 900002);\n" +
            "INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900002, 'Gold rush', 'Gold rush', 'Gold rush', 'Gold rush'), (900003, 'Vault', 'Vault', 'Vault', 'Vault');\n" +
            "INSERT INTO stage_activity_info (id, stage_id, activity_id, name, level, limits, energy, form_id, act_form, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday) " +
            "VALUES (111, 111, 1, 900003, 1, 3, 6, 11101, 7, 1, 1, 1, 1, 1, 1, 1);\n" +
            "INSERT INTO act_form_info (id, level_id, hero_id, card_id, quality, grade, show_type) VALUES (2, 11101, 1, 1001, 1, 1, 1);\n";

        /// <summary>
        /// Checks an open activity's tries, its stage list and the request that starts its stage
        /// battle.
        /// </summary>
        [Fact]
        public void ActivityShowsItsTriesAndListsItsStages()
        {
            Play(replies =>
            {
                // Marks activity type 1 as open, matching act_type 1 of activity 1 in
                // ActivityRows.
                replies["connector.loginHandler.entry"]["validActivity"] = JsonNode.Parse("[{\"type\":1,\"open\":1}]");
                // Puts the hero in form types 1 and 7; 7 is the stage's act_form, so the formation
                // has a hero to fight with.
                HeroInForms(replies, 1, 7);
                // The start reply carries no extra forms.
                replies["backend.mapHandler.activityStageStart"] = JsonNode.Parse("{\"code\":200,\"forms\":[]}");
            }, Unlocked + CardRows + ActivityRows, run =>
            {
                GoFromDailyQuest(run, 8);
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eActivityBattleFrame), 5));
                run.Host.Run(1);
                // The limit of 3 from stage 111, all still left.
                Assert.Equal("3/3", run.Host.LabelText("lable/time1"));

                run.Host.Click("ActivityInfo(Clone)/okBtn", "eJoinActivity");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eTimeLimitBattleFrame), 5));
                run.Host.Run(1);
                // Stage name 900003 resolves to "Vault".
                Assert.Equal("Vault", run.Host.LabelText("TimeLimitInstanceCell(Clone)/item_name"));
                Assert.Equal("3/3", run.Host.LabelText("text/left_time_num"));

                // This click names no event, so it relies on the one the list set on its cell.
                Assert.True(run.Host.Click("TimeLimitInstance(Clone)/ScrollView/Grid/ItemNode/TimeLimitInstanceCell(Clone)"));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eActStageInfo), 5));
                run.Host.Run(1);
                run.Host.Click("PvE_GameLevelInfo(Clone)/Btn_play", "eActStageInfoPlay");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eChangeFormArmy), 5));
                run.Host.Run(1);
                // The formation's fight button uses the same enum value 0x461 in the arena and
                // mine tests.
                run.Host.Click("EditBattleForm(Clone)/Btn_fight", ((GUIFrameEventID)0x461).ToString());
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10));
                // The start body names stage 111 and sends the reinforce id as the string "0".
                Assert.Contains("backend.mapHandler.activityStageStart {\"stageID\":111,\"reinforceID\":\"0\"}", run.Received);
            });
        }

        // The arena's config: attacks use form type 3 (eArenaAct), defence form type 4.
        private const string ArenaConfigRows =
            "INSERT INTO arena_config_info (id, arena_atk_form, arena_def_form, ResetCost) VALUES (1, 3, 4, 50);\n";

        // The challenge of the chosen opponent starts the arena fight; after its result,
        // Continue reaches home, which opens the arena again.
        [Fact]
        public void ArenaChallengeStartsTheFightWithTheChosenOpponent()
        {
            // Challenges the arena's first opponent, lets the battle reach its loss when time runs
            // out, and checks that Continue returns home with the arena frame open again.
            Play(replies =>
            {
                ArenaReplies(replies);
                // Form type 3 is the arena attack form named by ArenaConfigRows, so the formation
                // has the hero.
                HeroInForms(replies, 1, 3);
                // the rival is led by the computer
                replies["backend.arenaHandler.refreshViableList"]["newList"][0]["npcForms"] = JsonNode.Parse("[" + NpcForm + "]");
                // Any 200 reply lets the battle start.
                replies["backend.arenaHandler.arenaStart"] = JsonNode.Parse("{\"code\":200}");
                // The end reply's rank and award values are not asserted by this test.
                replies["backend.arenaHandler.arenaEnd"] = JsonNode.Parse("{\"code\":200,\"newRank\":12,\"newMr\":0,\"awardNum\":30,\"mrc\":0}");
                // the player has cleared the first stage
                replies["connector.loginHandler.entry"]["pve_stage"] = JsonNode.Parse("[{\"id\":101,\"map_id\":1,\"stars\":3,\"times\":1}]");
            }, Unlocked + CardRows + ArenaConfigRows
                + "INSERT INTO map_info (id, map_id, difficulty, map_res_id) VALUES (1, 1, 1, 1);\n"
                + "INSERT INTO stage_info (id, map_id, pos_id, difficulty, type, level) VALUES (101, 1, 1, 1, 0, 1);\n", run =>
            {
                // The target 20 leads to the arena, as in the other arena tests.
                GoFromDailyQuest(run, 20);
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("opponent1/name") == "Rival", 5));
                run.Host.Run(1);
                // the fight button carries the opponent's index (set by the frame)
                run.Host.Click("Arena(Clone)/opponent1/Btn_Fight", "eFormAnchorChallenge", "0");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eChangeFormArmy), 5));
                run.Host.Run(1);
                run.Host.Click("EditBattleForm(Clone)/Btn_fight", ((GUIFrameEventID)0x461).ToString());
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10));
                // The target is Rival's playerID, sent as a string.
                Assert.Contains("backend.arenaHandler.arenaStart {\"targetID\":\"501\"}", run.Received);
                // The battle data is tagged as an arena PvP battle.
                Assert.Equal(Welvavex.Logic.UData.ELevelType.ePvpArena, Welvavex.Logic.UData.BattleData.GetInstance().stageType);

                // the fight runs out its clock to the loss; Continue goes back home, where the arena
                // opens again
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eArenaBattleLoseResult, true),
                    Welvavex.Logic.Stage.StageBattle.BattleTimeLimit + 30));
                run.Host.Run(1);
                // Continue's bool result shows that the button was found and clicked.
                Assert.True(run.Host.Click("BattleResultLose(Clone)/Button/Continue_button", "eGoOnGame"));
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageHome, 10));
                // Waits for the home stage, then for the home frame, before checking that the
                // arena frame is open again.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageHomeFrame, true), 10));
                run.Host.Run(1);
                // Checked after a further second, so the arena frame has had time to reopen over
                // home.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eArenaFrame, true));
            });
        }

        // Mine 3001 on the resource map (map 19, the first arena map; stage type 3, ePvpLevel),
        // held by a rival; the mines' config (attacks use form type 5, ePvpAct); two mines may be
        // held at vip 0.
        private const string MineRows =
            "INSERT INTO map_info (id, map_id, difficulty, map_res_id) VALUES (90, 19, 1, 19);\n" +
            "INSERT INTO stage_info (id, map_id, pos_id, type, level, output_type, name, output_num, output_period, output_capacity) VALUES (3001, 19, 1, 3, 1, 1, 900004, 20, 5, 100);\n" +
            "INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900004, 'Ruby vein', 'Ruby vein', 'Ruby vein', 'Ruby vein');\n" +
            "INSERT INTO mine_config_info (id, get_number_caps, mine_atk_from) VALUES (1, 10, 5);\n" +
            "INSERT INTO vip_info (id, vip, mine_hold) VALUES (1, 0, 2);\n";

        /// <summary>
        /// Checks the PvP map's remaining tries, a held mine's holder and power, and the request
        /// that starts an attack on it.
        /// </summary>
        [Fact]
        public void PvpMapShowsAMinesHolderAndAttacksIt()
        {
            Play(replies =>
            {
                // Edits the login reply in place. pvpCount must already be an object in it; a
                // missing key gives null, and setting count on it would throw.
                JsonNode entry = replies["connector.loginHandler.entry"];
                // The remaining count of 3 is expected on the map's info panel.
                entry["pvpCount"]["count"] = 3;
                // Mine 3001 on map 19 is held (status 2) by player 66, "Miner", with power 777;
                // these are the values the stage info frame shows.
                entry["pvp_stage"] = JsonNode.Parse("[{\"id\":3001,\"map_id\":19,\"status\":2,\"level\":8,\"player_id\":\"66\",\"s_player_name\":\"Miner\",\"player_force\":777}]");
                // Form type 5 is the mine attack form from mine_config_info, so the formation
                // holds the hero.
                HeroInForms(replies, 1, 5);
                // Gives the start reply a building and no defending cards or forms.
                replies["backend.mapHandler.pvpStart"] = JsonNode.Parse("{\"code\":200,\"card\":[],\"form\":[]," +
                    "\"building\":{\"kind\":1,\"level\":1,\"attack\":10,\"health\":100,\"defense\":5,\"exp\":0,\"force\":50}}");
            }, Unlocked + CardRows + MineRows, run =>
            {
                GoFromDailyQuest(run, 5);
                // the map opens behind the clouds' transition
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSelectPvpMapFrame), 5));
                run.Host.Run(1);
                // The map shows pvpCount's count of 3.
                Assert.Equal("3", run.Host.LabelText("Anchor_RB/Map_Info/RemainTime"));

                // The tapped object's path holds the map id 19 and the stage id 3001 twice.
                Assert.True(run.Host.Tap("map19_island3001/root/guanqia3001"));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePvpStageInfoFrame), 5));
                run.Host.Run(1);
                Assert.Equal("Miner", run.Host.LabelText("EnemyInfo/name"));
                Assert.Equal("777", run.Host.LabelText("EnemyInfo/Fight_Num"));

                // attack: the formation opens with the pvp attack form, its fight starts the battle
                run.Host.Click("PvP_GameLevelInfo_Enemy(Clone)/Btn_play", ((GUIFrameEventID)0x122).ToString());
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eChangeFormArmy), 5));
                run.Host.Run(1);
                run.Host.Click("EditBattleForm(Clone)/Btn_fight", ((GUIFrameEventID)0x461).ToString());
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10));
                // The start body names map 19 and stage 3001.
                Assert.Contains("backend.mapHandler.pvpStart {\"mapID\":19,\"stageID\":3001}", run.Received);
                // The battle data is tagged as a PvP level.
                Assert.Equal(Welvavex.Logic.UData.ELevelType.ePvpLevel, Welvavex.Logic.UData.BattleData.GetInstance().stageType);
            });
        }

        // The mail button, with an unread battle report and no mail, opens the reports'
        // tab; each report is titled by who attacked and who won, and by the mine.
        [Fact]
        public void PvpReportsAreTitledByTheirSideAndResult()
        {
            // Unlike the other tests, this one adds no Unlocked rows.
            Play(replies =>
            {
                // Report 3 is unread (isread 0) and report 4 is read. The asserts show report 3,
                // defended and lost, titled "Defence lost" against Rival.
                replies["connector.loginHandler.entry"]["pvp_history"] = JsonNode.Parse("[" +
                    "{\"id\":3,\"type\":1,\"p_type\":0,\"result\":0,\"res\":500,\"got\":0,\"isread\":0,\"sid\":3001,\"card_id\":1001,\"force\":900,\"gapTime\":3600,\"opp_name\":\"Rival\"}," +
                    "{\"id\":4,\"type\":2,\"p_type\":1,\"result\":1,\"res\":40,\"got\":1,\"isread\":1,\"sid\":3001,\"card_id\":1001,\"force\":700,\"gapTime\":7200,\"opp_name\":\"Raider\"}]");
            }, CardRows + MineRows + "INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (990053, 'Defence lost', '', 'Defence lost', ''), (990050, 'Attack won', '', 'Attack won', ''), " +
                "(990056, 'Gold mine raided', '', 'Gold mine raided', ''), (990055, 'Gem mine taken', '', 'Gem mine taken', '');\n", run =>
            {
                // The mail button's event name must match for the intelligence frame to open.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/MailBtn", "eHome2Mail");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eIntelligenceFrame), 5));
                run.Host.Run(1);
                // The screen dump is one string of lines; each assert matches a path and label
                // text within it.
                string screen = run.Host.Screen();
                Assert.Contains("Intelligence(Clone)/GameObject/name: Defence lost", screen);
                Assert.Contains("Intelligence(Clone)/GameObject/content: Gold mine raided", screen);
                Assert.Contains("Intelligence(Clone)/GameObject/name: Attack won", screen);
                Assert.Contains("Intelligence(Clone)/GameObject/content: Gem mine taken", screen);
                // the unread report is opened and marked read
                Assert.Equal("Defence lost", run.Host.LabelText("right/background/Intelligence_name"));
                Assert.Equal("Rival", run.Host.LabelText("right/background/Enemy_Name"));
                // The unread report 3 is the one sent as read.
                Assert.Contains("backend.mailHandler.readPvpHistory {\"id\":3}", run.Received);
            });
        }

        // With no tries left (1021) and purchases left today (2 of vip 0's 5 bought), the start
        // offers to buy a try; the purchase's OK sends buyArenaTimes and takes the new counts.
        [Fact]
        public void ArenaWithNoTriesLeftOffersToBuyOne()
        {
            // Blocks the arena start with code 1021, then buys a try through the purchase frame
            // and checks that the new total reaches the user data.
            Play(replies =>
            {
                ArenaReplies(replies);
                // buy_cnt 2 against vip 0's arena_count of 5 leaves 5 − 2 = 3 purchases, which the
                // purchase frame is expected to show.
                replies["connector.loginHandler.entry"]["arenaInfo"]["buy_cnt"] = 2;
                replies["connector.loginHandler.entry"]["arenaInfo"]["buyCost"] = 40;
                // Form type 3 is the arena attack form, as in the other challenge test.
                HeroInForms(replies, 1, 3);
                // Rival is led by the computer, as in the other challenge test.
                replies["backend.arenaHandler.refreshViableList"]["newList"][0]["npcForms"] = JsonNode.Parse("[" + NpcForm + "]");
                replies["backend.arenaHandler.arenaStart"] = JsonNode.Parse("{\"code\":1021}");
                // After the buy, totalTimes becomes 6.
                replies["backend.arenaHandler.buyArenaTimes"] = JsonNode.Parse("{\"code\":200,\"addTimes\":1,\"totalTimes\":6,\"usedTimes\":5}");
            }, Unlocked + CardRows + ArenaConfigRows + "INSERT INTO vip_info (id, vip, arena_count) VALUES (1, 0, 5);\n", run =>
            {
                GoFromDailyQuest(run, 20);
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("opponent1/name") == "Rival", 5));
                run.Host.Run(1);
                run.Host.Click("Arena(Clone)/opponent1/Btn_Fight", "eFormAnchorChallenge", "0");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eChangeFormArmy), 5));
                run.Host.Run(1);
                run.Host.Click("EditBattleForm(Clone)/Btn_fight", ((GUIFrameEventID)0x461).ToString());
                // The 1021 reply leads to the purchase frame instead of a battle.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eConfirmPurchaseFrame), 5));
                run.Host.Run(1);
                // Expected as vip arena_count 5 − buy_cnt 2 = 3.
                Assert.Equal("3", run.Host.LabelText("Buy/num1"));
                // the frame's OK button now carries ebuyArenaTimes
                run.Host.Click(ConfirmRoot(run) + "/OKbtn");
                // Waits for the buy request, then lets its reply be handled before reading the
                // user data.
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.arenaHandler.buyArenaTimes"), 5));
                run.Host.Run(1);
                // totalTimes 6 from the buy reply has been written to the arena data in
                // LocalUserData.
                Assert.Equal(6, Welvavex.Logic.UData.LocalUserData.GetInstance().m_arenaRank.totalTimes);
            });
        }

        /// <summary>
        /// Looks up the purchase frame's root object by name so that a click can be addressed under
        /// it. The cast throws if the frame is of another type, and a null frame fails at GetRoot.
        /// </summary>
        private static string ConfirmRoot(HomeRun run)
        {
            return ((GUIFrameDefaultImpl)run.Frames.GetFrame((int)GUIFrameID.eConfirmPurchaseFrame)).GetRoot().name;
        }
    }
}
