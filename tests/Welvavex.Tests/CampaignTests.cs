using System;
using System.Text.Json.Nodes;
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Xunit;
using ZensaRix.UI;

namespace Welvavex.Tests
{
    /// <summary>
    /// The PvE campaign from home: the world map, its star chests, a stage's info panel with its
    /// sweep, the helper list and the start, the formation, the result and the stories. The map's
    /// 3D art is missing: a tap on a building or island goes through StageHome's own input handler
    /// (InputMgr → raycast → the object the host taps), on the islands of the host's blank Home
    /// scene.
    /// </summary>
    [Collection("Engine")]
    public class CampaignTests
    {
        // Map 1 (normal) with three stages: 101 cleared with 3 stars, 102 with 1; the client opens
        // 103, the next one, itself.
        private const string Rows = @"
INSERT INTO map_info (id, map_id, difficulty, map_name, level_limit, map_res_id) VALUES (1, 1, 1, 19001, 1, 1);
INSERT INTO lang_info (id, jp) VALUES (19001, 'Green Hills');
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, type, level, next_stage, energy, limits, reward_gold) VALUES (101, 1, 1, 1, 9101, 0, 1, 102, 6, 3, 250);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, type, level, pre_stage, next_stage, energy, limits) VALUES (102, 1, 2, 1, 9102, 0, 1, 101, 103, 6, 3);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, type, level, pre_stage, energy, limits) VALUES (103, 1, 3, 1, 9103, 0, 1, 102, 6, 3);
INSERT INTO lang_info (id, jp) VALUES (9101, 'Stage One');
INSERT INTO lang_info (id, jp) VALUES (9102, 'Stage Two');
INSERT INTO pve_form_info (id, level_id) VALUES (1, 101);
INSERT INTO pve_form_info (id, level_id) VALUES (2, 102);
INSERT INTO map_reward_info (id, map_id, difficulty, star_num, star_cop, cop_item1, cop_num1, star_sil, star_gold) VALUES (1, 1, 1, 9, 3, 9001, 500, 6, 9);
INSERT INTO lang_info (id, jp) VALUES (9001, 'Gold');
INSERT INTO lang_info (id, jp) VALUES (101128, 'Battle #');
";

        /// <summary>
        /// Boots to home with map 1's progress in the entry reply and the replies changed, then runs
        /// the job (HomeRun quits the game at its end).
        /// </summary>
        private static void Play(Action<JsonNode> replies, Action<HomeRun> job, string rows = null)
        {
            using (HomeRun run = new HomeRun(r =>
            {
                r["connector.loginHandler.entry"]["pve_stage"] = JsonNode.Parse(
                    "[{\"id\":101,\"map_id\":1,\"stars\":3,\"times\":1},{\"id\":102,\"map_id\":1,\"stars\":1,\"times\":0}]");
                if (replies != null)
                    replies(r);
            }, Rows + rows))
            {
                Assert.True(run.GoHome());
                job(run);
            }
        }

        /// <summary>A tap on a 3D object; StageHome takes no other tap for 1.3 s.</summary>
        private static void Tap(HomeRun run, string path)
        {
            Assert.True(run.Host.Tap(path));
            run.Host.Run(1.4f);
        }

        /// <summary>A tap on the home's map building; true when the map frame is up.</summary>
        private static bool OpenMap(HomeRun run)
        {
            Tap(run, "Home_LD/NewMap");
            return run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSelectMapFrame), 5);
        }

        private static bool OpenStage(HomeRun run, int pos)
        {
            Tap(run, "map1_island" + pos + "/root/guanqia" + pos);
            return run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePveStageInfoFrame), 5);
        }

        /// <summary>From the stage's panel: fight, the first helper, start; true when the battle stage is up.</summary>
        private static bool StartBattle(HomeRun run, int pos)
        {
            Assert.True(OpenStage(run, pos));
            run.Host.Click("PvE_GameLevelInfo(Clone)/Button/PlayBtn", "eSelectMapPlay");
            Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePveBattleBefore), 5));
            run.Host.Run(1);
            run.Host.Click("EditReinforceForm(Clone)/StartBtn", "ePveStartFight");
            return run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10);
        }

        // The map opens from the home's building with its name and the stars earned.
        [Fact]
        public void MapBuildingOpensTheWorldMapWithItsStars()
        {
            Play(null, run =>
            {
                Assert.True(OpenMap(run));
                Assert.Equal("Green Hills", run.Host.LabelText("Anchor_TC/Map_Name/Label"));
                Assert.Equal("4 / 9", run.Host.LabelText("Anchor_RB/Blood/Star_Num"));
                Assert.Equal("3", run.Host.LabelText("Anchor_RB/Box1/StarNum"));
            });
        }

        // The copper chest (3 stars, 4 earned) is claimed and counts as opened.
        [Fact]
        public void StarChestIsClaimed()
        {
            Play(r => r["backend.mapHandler.getMapReward"] = JsonNode.Parse("{\"code\":200}"), run =>
            {
                Assert.True(OpenMap(run));
                run.Host.Click("StageMapUI(Clone)/Anchor_RB/Box1", "eClickMapBox", "1");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMapBoxFrame), 5));
                run.Host.Run(1);
                Assert.Equal("x500", run.Host.LabelText("GiftItem(Clone)/gift_num"));
                run.Host.Click("GetGiftListFrame(Clone)/OKbtn", "eOpenBox");
                run.Host.Run(1);
                Assert.Contains("backend.mapHandler.getMapReward {\"mapID\":1,\"difficult\":1,\"boxIndex\":0}", run.Received);
                Assert.Equal(EOpenState.eNull, Formula_cs.IsBoxOpenEnable(1, EStageDifficulty.eNormal, EBoxType.eCopBox));
            });
        }

        // A chest whose stars are not reached is refused on the spot.
        [Fact]
        public void StarChestWithoutTheStarsIsNotRequested()
        {
            Play(null, run =>
            {
                Assert.True(OpenMap(run));
                run.Host.Click("StageMapUI(Clone)/Anchor_RB/Box2", "eClickMapBox", "2");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMapBoxFrame), 5));
                run.Host.Click("GetGiftListFrame(Clone)/OKbtn", "eOpenBox");
                run.Host.Run(1);
                Assert.DoesNotContain("getMapReward", run.Received);
            });
        }

        // A stage's panel (name, tries, cost) and a sweep with its result list; the
        // reply's tries used count on the panel.
        [Fact]
        public void StagePanelShowsTheStageAndSweeps()
        {
            Play(r =>
            {
                r["connector.loginHandler.entry"]["player_pkg"]["props"] = JsonNode.Parse("[{\"id\":7001,\"num\":5}]");
                r["backend.mapHandler.pass1Key"] = JsonNode.Parse(
                    "{\"code\":200,\"times\":2,\"itemList\":[{\"index\":1,\"reward_gold\":120,\"reward_exp\":30,\"hero_exp\":5,\"items\":[]}]}");
            }, run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(OpenStage(run, 1));
                Assert.Equal("Stage One", run.Host.LabelText("background/Tittle_Name"));
                Assert.Equal("2 / 3", run.Host.LabelText("Award/FightTimeNum"));
                Assert.Equal("6", run.Host.LabelText("Vitality/Vitality_Num"));
                Assert.Equal("250", run.Host.LabelText("Award/Gold_Num"));
                run.Host.Click("PvE_GameLevelInfo(Clone)/Button/QuickFightX1Btn", "eQuickFight", "1");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSweepSettlenebtFrame, true), 5));
                Assert.Contains("backend.mapHandler.pass1Key {\"stageID\":101,\"times\":1,\"cost\":0}", run.Received);
                Assert.Equal("Battle 1", run.Host.LabelText("QuickFight(Clone)/title"));
                Assert.Equal("120", run.Host.LabelText("QuickFight(Clone)/Gold_Num"));
                Assert.Equal("1 / 3", run.Host.LabelText("Award/FightTimeNum"));
            });
        }

        // The player's team (one hero card in the pve attack form), a friend's card, and the
        // helper feature unlocked from level 1; stage 101 is fought with form 1 on its scene.
        private const string TeamRows = @"
UPDATE stage_info SET pve_form = 1, s_map_file = 'Battle_Scene_500' WHERE id = 101;
UPDATE feature_unlock_info SET unlock_type = 1, unlock_level = 1 WHERE id = 15;
INSERT INTO card_info (id, suits, number) VALUES (1, 1, 1);
INSERT INTO card_info (id, suits, number) VALUES (2, 2, 5);
INSERT INTO role_info (id, base_name, role_type) VALUES (101, 'hero', 1);
INSERT INTO role_info (id, base_name, role_type) VALUES (102, 'friend', 1);
INSERT INTO card_grade_info (id, base_up11) VALUES (1, 100);
INSERT INTO role_level_info (level, lvup_exp) VALUES (5, 100);
";

        private static void Team(JsonNode r)
        {
            r["connector.loginHandler.entry"]["card"] = JsonNode.Parse("[{\"id\":5001,\"card_id\":1,\"quality\":1,\"grade\":1,\"hero_id\":101,"
                + "\"used_by\":0,\"level\":5,\"exp\":0,\"ph_atk\":0,\"mg_atk\":0,\"ph_def\":0,\"mg_def\":0,\"hp\":100,\"force\":50,"
                + "\"soul_num\":0,\"has_card\":1,\"sl1\":1,\"sl2\":0,\"sl3\":0,\"sl4\":0,\"sl5\":0}]");
            r["connector.loginHandler.entry"]["form"] = JsonNode.Parse("[{\"form_id\":1,\"card_id\":5001,\"pos_x\":0,\"pos_z\":0,\"idx\":1}]");
            r["backend.friendHandler.listReinforcements"] = JsonNode.Parse("{\"code\":200,\"reinforcements\":[{\"player_id\":\"p42\","
                + "\"player_name\":\"Ally\",\"self_status\":\"\",\"show_card_id\":2,\"show_force\":900,\"level\":9,\"quality\":1,\"grade\":1,"
                + "\"gift\":0,\"show_hero_id\":102,\"show_army_id\":0,\"energy_value\":5,\"time\":0,\"isfriend\":1,\"star\":1,"
                + "\"show_card_level\":9,\"vip\":0,\"guild\":\"\",\"total_force\":900,\"card_id\":2}]}");
            r["backend.mapHandler.pveStart"] = JsonNode.Parse("{\"code\":200,\"forms\":[],\"items\":[]}");
        }

        // "fight" lists the helpers, the first one is picked, the start sends it and the
        // battle stage loads.
        [Fact]
        public void HelperIsPickedAndTheBattleStarts()
        {
            Play(Team, run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(OpenStage(run, 1));
                run.Host.Click("PvE_GameLevelInfo(Clone)/Button/PlayBtn", "eSelectMapPlay");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePveBattleBefore, true), 5));
                Assert.Contains("backend.friendHandler.listReinforcements {\"form_id\":1}", run.Received);
                Assert.Equal("Ally", run.Host.LabelText("White_Prefab(Clone)/army_name"));
                run.Host.Run(1);
                run.Host.Click("EditReinforceForm(Clone)/StartBtn", "ePveStartFight");
                Assert.True(run.Host.RunUntil(() => Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageBattle, 10));
                Assert.Contains("backend.mapHandler.pveStart {\"mapID\":1,\"stageID\":101,\"reinforceID\":\"p42\"}", run.Received);
            }, TeamRows);
        }

        // From home's formation button, an empty slot is filled from the card list; the
        // exchange is sent and the slot shows the card.
        [Fact]
        public void FormationSlotIsFilledFromTheCardList()
        {
            Play(r =>
            {
                Team(r);
                JsonNode card = r["connector.loginHandler.entry"]["card"][0].DeepClone();
                card["id"] = 5002;
                card["card_id"] = 2;
                card["hero_id"] = 102;
                card["level"] = 5;
                r["connector.loginHandler.entry"]["card"].AsArray().Add(card);
                r["backend.cardHandler.exchangeCardInForm"] = JsonNode.Parse("{\"code\":200,\"form\":["
                    + "{\"form_id\":1,\"card_id\":5001,\"pos_x\":0,\"pos_z\":0,\"idx\":1},{\"form_id\":1,\"card_id\":5002,\"pos_x\":0,\"pos_z\":0,\"idx\":2}]}");
            }, run =>
            {
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/FormationBtn", "eHome2Form");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eChangeFormArmy, true), 5));
                Assert.Equal("G", run.Host.LabelText("Form0/Grid1/CardBack/background/cardPos/White_Prefab(Clone)/suitnum/level_Num"));
                Assert.Null(run.Host.LabelText("Form0/Grid2/CardBack/background/cardPos/White_Prefab(Clone)/suitnum/level_Num"));
                run.Host.Click("EditBattleForm(Clone)/Form0/Grid2", "eFormFrameChangeTeam", "2");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eRoleListForBattle), 5));
                run.Host.Run(1);
                run.Host.Click("CardList(Clone)Battle/ScrollView/Grid/ItemNode/White_Prefab(Clone)");
                run.Host.Run(1);
                Assert.Contains("backend.cardHandler.exchangeCardInForm {\"formPos\":2,\"cardIndex\":5002,\"formID\":1}", run.Received);
                Assert.Equal("4", run.Host.LabelText("Form0/Grid2/CardBack/background/cardPos/White_Prefab(Clone)/suitnum/level_Num"));
                Assert.Equal(2, Formula_cs.GetBattleTeamByType((int)FormationType.ePveAct).Count);
            }, TeamRows);
        }

        // On the elite (hard) map a stage with no tries left is reset through the
        // purchase confirmation; the reply's tries are shown.
        [Fact]
        public void EliteStageIsResetWhenItsTriesAreUsedUp()
        {
            // the hard button shows once the hard map's first stage (1203, as GameMapMgr names it)
            // can open and the hard maps (feature 9) are unlocked
            const string elite = @"
INSERT INTO map_info (id, map_id, difficulty, map_name, level_limit, map_res_id) VALUES (2, 1, 2, 19002, 1, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, type, level, energy, limits) VALUES (1203, 1, 1, 2, 9111, 0, 1, 12, 3);
INSERT INTO lang_info (id, jp) VALUES (9111, 'Elite One');
INSERT INTO pve_form_info (id, level_id) VALUES (11, 1203);
INSERT INTO vip_info (id, vip, elite_count) VALUES (1, 0, 2);
INSERT INTO map_reward_info (id, map_id, difficulty, star_num, star_cop, star_sil, star_gold) VALUES (2, 1, 2, 3, 1, 2, 3);
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (9, 0, 0);
";
            Play(r =>
            {
                r["connector.loginHandler.entry"]["pve_stage"] = JsonNode.Parse("[{\"id\":101,\"map_id\":1,\"stars\":3,\"times\":1},"
                    + "{\"id\":102,\"map_id\":1,\"stars\":3,\"times\":0},{\"id\":103,\"map_id\":1,\"stars\":3,\"times\":0},"
                    + "{\"id\":1203,\"map_id\":1,\"stars\":2,\"times\":3,\"reset\":0,\"resetCost\":50}]");
                r["backend.mapHandler.resetElitePveStage"] = JsonNode.Parse(
                    "{\"code\":200,\"pveStage\":{\"id\":1203,\"map_id\":1,\"stars\":2,\"times\":0,\"reset\":1,\"resetCost\":100}}");
            }, run =>
            {
                Assert.True(OpenMap(run));
                run.Host.Click("StageMapUI(Clone)/Anchor_BC/Banner/BannerBtn2", "eSelectMapDifficult", "2");
                run.Host.Run(1);
                Assert.Equal("2 / 3", run.Host.LabelText("Anchor_RB/Blood/Star_Num"));
                Assert.True(OpenStage(run, 1));
                Assert.Equal("Elite One", run.Host.LabelText("background/Tittle_Name"));
                Assert.Equal("0 / 3", run.Host.LabelText("Award/FightTimeNum"));
                run.Host.Click("PvE_GameLevelInfo(Clone)/Button/reset_button", "eBuyHardTime");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eConfirmPurchaseFrame), 5));
                run.Host.Run(1);  // a button takes no click within 0.5 s of the last one
                run.Host.Click("BuyBox_JP(Clone)/OKbtn");
                run.Host.Run(1);
                Assert.Contains("backend.mapHandler.resetElitePveStage {\"stageID\":1203}", run.Received);
                Assert.Equal("3 / 3", run.Host.LabelText("Award/FightTimeNum"));
            }, elite);
        }

        // The latest stage (103, its second part not yet seen) opens with its dialogue;
        // the enemy comes in the start's reply and the battle scene is the host's blank one. A
        // tap shows the second line once the first is typed out; a tap after the last closes it.
        [Fact]
        public void LatestStageOpensWithItsDialogue()
        {
            const string story = @"
UPDATE stage_info SET pve_form = 1, s_map_file = 'Battle_Scene_500', story_id1 = 501 WHERE id = 103;
INSERT INTO pve_form_info (id, level_id) VALUES (4, 103);
UPDATE role_info SET avatar_name = 'hero' WHERE id IN (101, 102);
INSERT INTO story_info (id, session_id, avatar_position, info_describe) VALUES (1, 501, 11, 9501);
INSERT INTO story_info (id, session_id, avatar_position, info_describe) VALUES (2, 501, 12, 9502);
INSERT INTO lang_info (id, jp) VALUES (9501, 'Halt! Who goes there?');
INSERT INTO lang_info (id, jp) VALUES (9502, 'A friend.');
";
            Play(r =>
            {
                Team(r);
                r["backend.mapHandler.pveStart"]["forms"] = JsonNode.Parse("[{\"card_id\":2,\"grade\":1,\"hero_id\":102,\"level\":1,"
                    + "\"num\":5,\"pos_x\":0,\"pos_z\":6,\"quality\":1,\"show_type\":0,\"status\":1,\"suits\":2,\"wave\":1}]");
            }, run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(StartBattle(run, 3));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStoryBoardFrame), 10));
                Assert.Equal(Welvavex.Logic.Stage.StageBattleState.ePreStory, Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GetCurState());
                // The line is typed out over time.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("leftAnchor/common/leftLabel") == "Halt! Who goes there?", 5));
                run.Host.Click("storyboard(Clone)/leftAnchor/background/blackBG", "eNextEntence");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("leftAnchor/common/rightLabel") == "A friend.", 5));
                run.Host.Run(1);  // a button takes no click within 0.5 s of the last one
                run.Host.Click("storyboard(Clone)/leftAnchor/background/blackBG", "eNextEntence");
                Assert.True(run.Host.RunUntil(() => !run.Frames.IsActive((int)GUIFrameID.eStoryBoardFrame), 2));
            }, TeamRows + story);
        }

        // The battle's roles: the team's hero 101, and the enemies of the start's reply, 103 weaker
        // and 104 stronger, with no avatar (an enemy hero with one gets the boss intro, which ends
        // on a signal inside its sequence art). The heroes' skill 2 takes 100 energy; the helper
        // comes in at the default legion position (ini_form_info level 0). Stage 101 is not cleared yet.
        private const string BattleRows = @"
UPDATE stage_info SET goal = 1, reward_exp = 30 WHERE id = 101;
INSERT INTO skill_info (id, skill_effect_ratio) VALUES (1, 100);
INSERT INTO lang_info (id, jp) VALUES (910418, 'Three stars!');
UPDATE role_info SET avatar_name = 'CH_' || id || '_3D', brain_type = 8, hp = 2000, ph_atk = 120, ph_def = 10, hit_rate = 100, common_atk_type = 1,
  common_atk_ph_ratio = 100, move_speed = 10, attack_speed = 100, max_attack_scope = 3, search_scope = 50, space = 1, bullet_res = 'NULL',
  skill_id1 = 1, skill_id2 = 2, atk_anger = 50, hit_anger = 500 WHERE id IN (101, 102);
INSERT INTO skill_info (id, skill_point) VALUES (2, 100);
INSERT INTO ini_form_info (id, level_id, team_type) VALUES (1, 0, 2);
INSERT INTO role_info (id, base_name, role_type, brain_type, hp, ph_atk, ph_def, hit_rate, common_atk_type, common_atk_ph_ratio, move_speed,
  attack_speed, max_attack_scope, search_scope, space, bullet_res, skill_id1) VALUES
  (103, 'monster', 1, 8, 1000, 5, 1, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1),
  (104, 'ogre', 1, 8, 90000, 3000, 500, 100, 1, 100, 10, 100, 3, 50, 1, 'NULL', 1);
";

        private static void Battle(JsonNode r, int enemy)
        {
            Team(r);
            r["connector.loginHandler.entry"]["pve_stage"] = JsonNode.Parse("[{\"id\":101,\"map_id\":1,\"stars\":0,\"times\":0}]");
            r["backend.mapHandler.pveStart"]["forms"] = JsonNode.Parse("[{\"card_id\":2,\"grade\":1,\"hero_id\":" + enemy + ",\"level\":1,"
                + "\"num\":5,\"pos_x\":0,\"pos_z\":6,\"quality\":1,\"show_type\":0,\"status\":1,\"suits\":2,\"wave\":1}]");
            r["backend.mapHandler.pveEnd"] = JsonNode.Parse("{\"code\":200,\"pveStage\":{\"id\":101,\"map_id\":1,\"stars\":" + (enemy == 103 ? 3 : 0) + ",\"times\":1},"
                + (enemy == 103 ? "\"gotGold\":240,\"gotExp\":28" : "\"gotGold\":0,\"gotExp\":0") + ",\"gotCardExp\":5}");
        }

        // The team and the helper beat the weaker enemy of stage 101 on the battle
        // frame, which closes at the end; pveEnd is sent with the three stars won, the win frame says so, counts up the gold and EXP of the reply and
        // leads back to the map with the stage's tries from the reply, and stage 102 opens.
        [Fact]
        public void WonBattleSendsItsStarsAndOpensTheNextStage()
        {
            Play(r => Battle(r, 103), run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(StartBattle(run, 1));
                // the battle frame, with the helper's button on its legion, and its clock counting down
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageBattleFrame, true), 10));
                Assert.NotNull(BattleData.GetInstance().mLegionDataDic[6].BtnGO);
                // the home's frames are gone with the home, all of them
                Assert.Null(run.Frames.GetFrame((int)GUIFrameID.eSpecialRechargeRewardsFrame));
                string second = run.Host.LabelText("Top/Layer1/Time/second");
                // attacks and hits fill the hero's energy; its button then uses the skill, which spends it
                Assert.True(run.Host.RunUntil(() => BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, 1, 100), 20));
                Assert.NotEqual(second, run.Host.LabelText("Top/Layer1/Time/second"));
                run.Click("BattleMainUINew(Clone)/Bottom/Layer1/GroupSelectSoldierBtn/Button1", "eBattleHero1", "1");
                Assert.False(BattleData.GetInstance().EnergyDotEnough(EPlayerSide.ePlayerA, 1, 100));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBattleWinResultFrame), 60));
                Assert.Contains("backend.mapHandler.pveEnd {\"mapID\":1,\"stageID\":101,\"stars\":3,", run.Received);
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eStageBattleFrame));
                run.Host.Run(1);
                Assert.Equal("Three stars!", run.Host.LabelText("BattleResultWin(Clone)/background/box_up_effect/effect/root/Label"));
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("BattleResultWin(Clone)/SourceGo/Gold_Num/numberLabel") == "240", 5));
                Assert.Equal("28", run.Host.LabelText("BattleResultWin(Clone)/SourceGo/Exp_Num/numberLabel"));
                Assert.True(run.Host.Click("BattleResultWin(Clone)/Button_back", "eBattleClear"));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePveStageInfoFrame), 10));
                run.Host.Run(1);
                Assert.Equal("2 / 3", run.Host.LabelText("Award/FightTimeNum"));
                Assert.NotNull(LocalUserData.GetInstance().GetPveStageDataById(102).pveStageListData);
            }, TeamRows + BattleRows);
        }

        // Stage 101's closing dialogue (story_id3) comes with the win, and the curtain falls when it
        // is read.
        [Fact]
        public void WonBattlePlaysTheClosingDialogueThenTheCurtain()
        {
            const string story = @"
UPDATE stage_info SET story_id3 = 502 WHERE id = 101;
INSERT INTO story_info (id, session_id, avatar_position, info_describe) VALUES (3, 502, 11, 9503);
INSERT INTO lang_info (id, jp) VALUES (9503, 'Well fought.');
";
            Play(r => Battle(r, 103), run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(StartBattle(run, 1));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStoryBoardFrame), 90));
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("leftAnchor/common/leftLabel") == "Well fought.", 5));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eCurtainCall));
                run.Host.Run(1);
                run.Host.Click("storyboard(Clone)/leftAnchor/background/blackBG", "eNextEntence");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCurtainCall), 5));
            }, TeamRows + BattleRows + story);
        }

        // The stronger enemy beats the team, with no helper (the battle frame is up);
        // pveEnd is sent without stars, the lose frame shows no gold won and is left for the map.
        [Fact]
        public void LostBattleShowsTheLoseFrameWhichLeadsBack()
        {
            Play(r =>
            {
                Battle(r, 104);
                r["backend.friendHandler.listReinforcements"]["reinforcements"] = new JsonArray();
            }, run =>
            {
                Assert.True(OpenMap(run));
                Assert.True(StartBattle(run, 1));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eStageBattleFrame, true), 10));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBattleLoseResultFrame), 60));
                Assert.Contains("backend.mapHandler.pveEnd {\"mapID\":1,\"stageID\":101,\"stars\":0,", run.Received);
                run.Host.Run(1);
                Assert.Equal("0", run.Host.LabelText("BattleResultLose(Clone)/SourceGo/Gold_Num"));
                Assert.True(run.Host.Click("BattleResultLose(Clone)/Button_back", "eBattleClear"));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eSelectMapFrame), 10));
            }, TeamRows + BattleRows);
        }
    }
}
