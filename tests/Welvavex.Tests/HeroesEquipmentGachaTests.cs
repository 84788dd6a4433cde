/*
 * Drives the home screen through HomeRun the way a player would, to check heroes, equipment, the
 * bag and the gacha. Play seeds the login reply with two heroes, a formation, a cleared stage and
 * an EXP pool. Each test then adds its own server replies, pushes and SQL rows on top of the
 * shared Rows. Inside the job the test clicks UI paths (some with event names and arguments), lets
 * the host run, and checks labels, active frames, the LocalUserData singleton and the Received log
 * of sent routes with their JSON bodies. The frames each run opened are closed before HomeRun is
 * disposed, so the next test starts clean.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Xunit;
using ZensaRix.UI;

namespace Welvavex.Tests
{
    /// <summary>
    /// Heroes, equipment and gacha, each driven from the home frame as a player would.
    /// The player owns the hero Arthur (card 101, in the formation) and holds 12 of the 10 souls
    /// that summon Merlin (card 102).
    /// </summary>
    [Collection("Engine")]
    public class HeroesEquipmentGachaTests
    {
        /// <summary>
        /// Game data loaded before every run: two hero cards (101 Arthur, 102 Merlin, both needing
        /// 10 souls), their roles and names, EXP and gold per level, Arthur's advance costs (300,
        /// then 500), a cleared stage, unlocked features, gacha prices, two swords and the bag
        /// limits.
        /// </summary>
        private const string Rows = @"
INSERT INTO all_cards_info (id, card_id, card_type, suits, num, quality, level, star, hero_id, available) VALUES (1, 101, 1, 4, 1, 1, 1, 1, 1001, 1);
INSERT INTO all_cards_info (id, card_id, card_type, suits, num, quality, level, star, hero_id, available) VALUES (2, 102, 1, 3, 2, 1, 1, 1, 1002, 1);
INSERT INTO card_info (id, suits, number, soul_star1) VALUES (101, 4, 1, 10);
INSERT INTO card_info (id, suits, number, soul_star1) VALUES (102, 3, 2, 10);
INSERT INTO role_info (id, role_name, hp, ph_atk, avatar_name, icon_name, base_name) VALUES (1001, 900001, 100, 10, 'CH_arthur_3D', 'arthur', 'arthur');
INSERT INTO role_info (id, role_name, hp, ph_atk, avatar_name, icon_name, base_name) VALUES (1002, 900002, 120, 12, 'CH_merlin_3D', 'merlin', 'merlin');
INSERT INTO role_level_info (level, lvup_exp, lvup_gold) VALUES (0, 0, 0);
INSERT INTO role_level_info (level, lvup_exp, lvup_gold) VALUES (1, 100, 10);
INSERT INTO role_level_info (level, lvup_exp, lvup_gold) VALUES (2, 200, 20);
INSERT INTO card_grade_info (id, base_up10, base_up20, hero_level_limit) VALUES (1, 100, 150, 60);
INSERT INTO card_advance_info (id, card_id, quality, grade, item1, num1, gold) VALUES (1, 101, 1, 0, 0, 0, 300);
INSERT INTO card_advance_info (id, card_id, quality, grade, item1, num1, gold) VALUES (2, 101, 2, 0, 0, 0, 500);
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900001, 'Arthur', 'Arthur', 'Arthur', 'Arthur');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900002, 'Merlin', 'Merlin', 'Merlin', 'Merlin');
INSERT INTO map_info (id, map_id, difficulty, map_name, level_limit, map_res_id) VALUES (1, 1, 1, 19001, 1, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, type, level, energy, limits) VALUES (101, 1, 1, 1, 9101, 0, 1, 6, 3);
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (5, 0, 0);
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (6, 0, 0);
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (7, 0, 0);
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (8, 0, 0);
-- the first equipment slot, which shows the home's army button
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (31, 0, 0);
INSERT INTO gacha_info (id, gacha_cnt, gacha_price, time_span) VALUES (1, 5, 1000, 600);
INSERT INTO gacha_info (id, gacha_cnt, gacha_price, time_span) VALUES (2, 1, 280, 86400);
INSERT INTO gacha_info (id, gacha_cnt, gacha_price) VALUES (6, 10, 9000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_price) VALUES (7, 10, 2500);
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (910569, '# s', '# s', '# s', '# s');
INSERT INTO equipment_info (id, pos, type, quality, use_level, ph_atk, available, loot_info) VALUES (40001, 1, 1, 2, 5, 30, 1, 1);
INSERT INTO equipment_info (id, pos, type, quality, use_level, ph_atk, available, loot_info) VALUES (40002, 1, 1, 2, 10, 40, 1, 1);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost) VALUES (1, 40001, 1, 0);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost) VALUES (2, 40001, 2, 50);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (1, 1, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (2, 2, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (3, 3, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (4, 4, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (5, 5, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (6, 6, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (7, 7, 300);
INSERT INTO bag_info (id, bag_type, pkg_limit) VALUES (8, 8, 300);
";

        /// <summary>
        /// Scene path of the army button that opens the hero list; the Rows comment ties its
        /// presence to feature 31.
        /// </summary>
        private const string ArmyBtn = "StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";

        /// <summary>
        /// Builds one card as the server's JSON, with quality 1, grade 0 and zeroed stats. For
        /// example, Card(5002, 102, 1002, 1, 12, 0) is Merlin at level 1, not yet owned, holding 12
        /// souls.
        /// </summary>
        private static string Card(int id, int cardId, int heroId, int level, int soulNum, int hasCard)
        {
            // The string is built by concatenation, so the field order and the escaped quotes must
            // stay valid JSON for JsonNode.Parse.
            return "{\"id\":" + id + ",\"card_id\":" + cardId + ",\"quality\":1,\"grade\":0,\"hero_id\":" + heroId
                + ",\"used_by\":0,\"level\":" + level + ",\"exp\":0,\"ph_atk\":0,\"mg_atk\":0,\"ph_def\":0,\"mg_def\":0,\"hp\":0,\"force\":0,\"soul_num\":"
                + soulNum + ",\"has_card\":" + hasCard + "}";
        }

        /// <summary>
        /// Boots to home with the two heroes, the formation and a cleared stage, runs the job, and
        /// closes the screens it opened.
        /// </summary>
        private static void Play(Action<JsonNode> replies, Action<HomeRun> job, string rows = null)
        {
            // HomeRun gets the reply table to fill in and the SQL rows. When rows is null, Rows +
            // null is just Rows, because C# concatenation treats null as empty.
            using (HomeRun run = new HomeRun(r =>
            {
                // Every test starts from this login entry reply; the lines below overwrite parts
                // of it.
                JsonNode entry = r["connector.loginHandler.entry"];
                // Arthur (5001) is owned; Merlin (5002) is not owned yet but has 12 souls.
                entry["card"] = JsonNode.Parse("[" + Card(5001, 101, 1001, 1, 0, 1) + "," + Card(5002, 102, 1002, 1, 12, 0) + "]");
                // Puts card 5001 in formation 1 at index 1, so Arthur is the formation's hero.
                entry["form"] = JsonNode.Parse("[{\"form_id\":1,\"card_id\":5001,\"pos_x\":0,\"pos_z\":0,\"idx\":1}]");
                // Stage 101 is cleared with 3 stars.
                entry["pve_stage"] = JsonNode.Parse("[{\"id\":101,\"map_id\":1,\"stars\":3,\"times\":1}]");
                // The 500 shown as the EXP pool on the level-up tab.
                entry["meta"]["hero_exp"] = 500;
                // The test's own replies run after the defaults, so a test can overwrite the entry
                // fields, as the army-reminder test does.
                if (replies != null)
                    replies(r);
            }, Rows + rows))
            {
                // The finally block runs even when an assertion fails, so a failing test still
                // closes its screens.
                try
                {
                    // Every job assumes the home screen is up; if booting fails, the test stops
                    // here.
                    Assert.True(run.GoHome());
                    // The job's clicks and assertions run against the live home screen.
                    job(run);
                }
                finally
                {
                    // The screens opened here are closed, so that their handlers leave the
                    // process-wide GUI event table before the next run.
                    foreach (int id in Enum.GetValues(typeof(GUIFrameID)).Cast<int>().Distinct())
                        if (run.Frames.IsActive(id, true))
                            run.Frames.Deactive(id);
                }
            }
        }

        /// <summary>
        /// Path prefix shared by the rows of the hero list.
        /// </summary>
        private const string HeroRow = "CardList(Clone)/ScrollView/Grid/ItemNode/";

        /// <summary>
        /// Wraps one card in an updateCard push, in the route-and-body shape the pushes table
        /// holds.
        /// </summary>
        private static string PushCard(string card)
        {
            // The card sits inside an array, so one push can carry several cards.
            return "[{\"route\":\"updateCard\",\"body\":{\"card\":[" + card + "]}}]";
        }

        // The army button opens the hero list; Merlin's souls (12 of 10) summon him.
        [Fact]
        public void HeroListSummonsAHeroFromItsSouls()
        {
            // Merlin has 12 souls; the summon is answered with code 200 and a push of his card.
            Play(r =>
            {
                // A bare success reply; the card change arrives only through the push below.
                r["backend.cardHandler.unite"] = JsonNode.Parse("{\"code\":200}");
                // After the summon Merlin is owned (has_card 1) with 2 souls left, that is 12
                // minus the 10 spent.
                r.Parent["pushes"]["backend.cardHandler.unite"] = JsonNode.Parse(PushCard(Card(5002, 102, 1002, 1, 2, 1)));
            }, run =>
            {
                // Opens the hero list from home.
                run.Host.Click(ArmyBtn, "eHome2Troops");
                // Lets the host run once so the list frame opens before it is checked.
                run.Host.Run(1);
                // The hero list frame is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eCardListFrame));
                // The first white row shows Arthur, the owned hero.
                Assert.Equal("Arthur", run.Host.LabelText("White_Prefab(Clone)/army_name"));
                // "12 / 10" is Merlin's soul_num against soul_star1 10 from card_info.
                Assert.Equal("12 / 10", run.Host.LabelText("Soul_Prefab(Clone)/title/soul_num"));

                // Clicking Merlin's soul row summons him; the click must find its target.
                Assert.True(run.Host.Click(HeroRow + "Soul_Prefab(Clone)"));
                // Two runs: one for the request, one for its reply and push.
                run.Host.Run(2);
                // The summon request names Merlin's card id.
                Assert.Contains("backend.cardHandler.unite {\"target_id\":5002}", run.Received);
                // The summon shows the new-hero screen.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eNoviceTeachingCard));
                // The new-hero screen names Merlin from his role's lang row.
                Assert.Equal("Merlin", run.Host.LabelText("noviceTeachingCard03(Clone)/property/Left/root/Label_PlayerName"));
                // The pushed card updated the local copy: Merlin is now owned.
                Assert.Equal(1, LocalUserData.GetInstance().roleDatasDic[5002].cardListData.has_card);
                // Merlin no longer appears as a soul row, so its soul label is gone.
                Assert.Null(run.Host.LabelText("Soul_Prefab(Clone)/title/soul_num"));
            });
        }

        // From the hero list to Arthur's level-up tab; one level costs 100 of the 500 EXP.
        [Fact]
        public void HeroLevelUpSpendsPoolExpAndSendsUpgrade()
        {
            // Arthur levels from 1 to 2: a success reply, then a push of his card at level 2.
            Play(r =>
            {
                // Plain success; the new level comes from the push below.
                r["backend.cardHandler.upgrade"] = JsonNode.Parse("{\"code\":200}");
                // The pushed card is what raises Arthur's shown level to 2.
                r.Parent["pushes"]["backend.cardHandler.upgrade"] = JsonNode.Parse(PushCard(Card(5001, 101, 1001, 2, 0, 1)));
            }, run =>
            {
                // OpenArthur leaves the hero screen on its level-up tab.
                OpenArthur(run);
                // The level-up frame is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eLevelUpFrame));
                // Arthur starts at level 1.
                Assert.Equal("1", run.Host.LabelText("NewLevelUp(Clone)/Property/Description/level_Num"));
                // The pool is the entry's hero_exp of 500.
                Assert.Equal("500", run.Host.LabelText("NewLevelUp(Clone)/PromotionInfo/ExpPool/gold_num"));

                // Confirming the level-up sends the request.
                run.Host.Click("NewLevelUp(Clone)/PromotionInfo/UpdateBtn", "eLevelUpConfirm");
                // Two runs so the request goes out and its reply and push land.
                run.Host.Run(2);
                // The request carries Arthur's card id, his current level 1 and a step of 1.
                Assert.Contains("backend.cardHandler.upgrade {\"id\":5001,\"level\":1,\"step\":1}", run.Received);
                // The level label follows the pushed card.
                Assert.Equal("2", run.Host.LabelText("NewLevelUp(Clone)/Property/Description/level_Num"));
                // 500 minus the 100 lvup_exp of the level 1 row leaves 400 in the pool.
                Assert.Equal("400", run.Host.LabelText("NewLevelUp(Clone)/PromotionInfo/ExpPool/gold_num"));
            });
        }

        // Arthur leads as many soldiers as his level allows; Merlin, the second hero, can take
        // one more, so the home's army button shows its red point.
        [Fact]
        public void ArmyButtonRemindsWhenALaterHeroCanTakeSoldiers()
        {
            // Both heroes are owned here, 10 soldiers of army 0 are held, and the EXP pool is
            // empty.
            Play(r =>
            {
                // Overwrites the card list Play set.
                JsonNode entry = r["connector.loginHandler.entry"];
                // Merlin now has has_card 1 and no souls, so both heroes are in the list.
                entry["card"] = JsonNode.Parse("[" + Card(5001, 101, 1001, 1, 0, 1) + "," + Card(5002, 102, 1002, 1, 0, 1) + "]");
                // 10 soldiers of army id 0.
                entry["army"] = JsonNode.Parse("[{\"id\":0,\"num\":10}]");
                // No EXP in the pool.
                entry["meta"]["hero_exp"] = 0;
            }, run =>
            {
                // The home-army reminder is checked with no argument; 1 is what the test expects
                // for its red point. The SQL below gives Merlin's role army_limit0 5 and adds one
                // row to army_num_info.
                Assert.Equal(1, RemindJudge.GetInstance().Judge(ERemindType.eHomeArmy, null));
            }, "UPDATE role_info SET army_limit0 = 5 WHERE id = 1002;\nINSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (1, 1, 10);\n");
        }

        // Arthur evolves from quality 1 to 2 for 300 gold; the evolve popup compares before
        // and after, and the next step's cost (500) is shown.
        [Fact]
        public void HeroEvolvePaysGoldAndRaisesQuality()
        {
            // Evolution only needs a success reply; the test checks the quality and the gold the
            // client itself updates.
            Play(r => r["backend.cardHandler.evolution"] = JsonNode.Parse("{\"code\":200}"), run =>
            {
                // The evolve cost is shown on Arthur's hero screen.
                OpenArthur(run);
                // 300 is the gold of Arthur's quality 1 row in card_advance_info.
                Assert.Equal("300", run.Host.LabelText("CardEquipment(Clone)/EvolveInfo/UpdateExpend/gold_num"));

                // Confirming sends the evolution request.
                run.Host.Click("CardEquipment(Clone)/EvolveInfo/UpdateBtn", "eEvolutionConfirm");
                // Two runs cover the request and its reply.
                run.Host.Run(2);
                // The evolution request names Arthur's card.
                Assert.Contains("backend.cardHandler.evolution {\"target_id\":5001}", run.Received);
                // The before-and-after popup opens.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eMessageEvolve));
                // The popup's before value.
                Assert.Equal("100", run.Host.LabelText("MessageBoxUp(Clone)/UP/Label5/general_life3_num1"));
                // The popup's after value.
                Assert.Equal("150", run.Host.LabelText("MessageBoxUp(Clone)/UP/Label5/general_life3_num2"));
                // The next step's cost is now 500, from the quality 2 row.
                Assert.Equal("500", run.Host.LabelText("CardEquipment(Clone)/EvolveInfo/UpdateExpend/gold_num"));
                // No card push was set up, so quality 2 comes from the client's own handling of
                // the reply.
                Assert.Equal(2, LocalUserData.GetInstance().roleDatasDic[5001].cardListData.quality);
                // The gold left once the 300 is paid.
                Assert.Equal(1200, LocalUserData.GetInstance().userListData.gold);
            });
        }

        // Gawain (quality 1) is the second hero of the list and the third of the
        // player's cards, behind Merlin's souls (quality 2); his skill tab lists his own skills.
        // Levelling the first costs 100 gold and asks upgradeCardSkillLevel once for slot 1; its
        // level and next cost (200) follow. The tab opened again (the server pushed no new level)
        // does the same.
        [Fact]
        public void SkillLevelUpRaisesTheSkillAndSendsTheSlot()
        {
            // Adds Gawain (card 103, role 1003) with five skills named Galatine, costing 100 and
            // then 200. Arthur and Merlin get only the Excalibur skill, so seeing Galatine proves
            // the tab lists Gawain's own skills.
            const string skills = @"
INSERT INTO all_cards_info (id, card_id, card_type, suits, num, quality, level, star, hero_id, available) VALUES (3, 103, 1, 2, 3, 1, 1, 1, 1003, 1);
INSERT INTO card_info (id, suits, number, soul_star1) VALUES (103, 2, 3, 10);
INSERT INTO role_info (id, role_name, hp, ph_atk, avatar_name, icon_name, base_name, skill_id1, skill_id2, skill_id3, skill_id4, skill_id5)
  VALUES (1003, 900004, 110, 11, 'CH_arthur_3D', 'gawain', 'gawain', 6001, 6002, 6003, 6004, 6005);
UPDATE role_info SET skill_id1 = 6006, skill_id2 = 6006, skill_id3 = 6006, skill_id4 = 6006, skill_id5 = 6006 WHERE id IN (1001, 1002);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6001, 900003, 0, 1);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6002, 900003, 0, 1);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6003, 900003, 0, 1);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6004, 900003, 0, 1);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6005, 900003, 0, 1);
INSERT INTO skill_info (id, skill_name, level_limits, skill_type) VALUES (6006, 900005, 0, 1);
INSERT INTO skill_expend_info (id, skill_main, skill_level, expend_num) VALUES (1, 1, 1, 100);
INSERT INTO skill_expend_info (id, skill_main, skill_level, expend_num) VALUES (2, 1, 2, 200);
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900003, 'Galatine', 'Galatine', 'Galatine', 'Galatine');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900004, 'Gawain', 'Gawain', 'Gawain', 'Gawain');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900005, 'Excalibur', 'Excalibur', 'Excalibur', 'Excalibur');
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (22, 1, 1);
";
            // The request expected for each tap: Gawain's card 5003 and skill slot 1.
            const string route = "backend.cardHandler.upgradeCardSkillLevel {\"card_id\":5003,\"skillIndex\":1}";
            // The card list is reshaped so Gawain has the lowest quality.
            Play(r =>
            {
                // The entry's cards in Play's order: Arthur, then Merlin.
                JsonArray cards = r["connector.loginHandler.entry"]["card"].AsArray();
                // Arthur is raised to quality 3.
                cards[0]["quality"] = 3;
                // Merlin gets quality 2, above Gawain.
                cards[1]["quality"] = 2;
                // Gawain is added as owned, level 1, quality 1.
                cards.Add(JsonNode.Parse(Card(5003, 103, 1003, 1, 0, 1)));
                // Each skill upgrade gets a bare success reply; no push changes the skill level.
                r["backend.cardHandler.upgradeCardSkillLevel"] = JsonNode.Parse("{\"code\":200}");
            }, run =>
            {
                // Opens the hero list.
                run.Host.Click(ArmyBtn, "eHome2Troops");
                // One run for the list to open.
                run.Host.Run(1);
                // With the #2 suffix the click targets Gawain's row, the second hero in the list
                // by the test's own account.
                Assert.True(run.Host.Click(HeroRow + "White_Prefab(Clone)#2"));
                // One run for the hero screen to open.
                run.Host.Run(1);
                // The hero screen is Gawain's.
                Assert.Equal("Gawain", run.Host.LabelText("CardEquipment(Clone)/heroShow/NameJP/hero_name"));
                // Path prefix of the first skill slot.
                const string skill1 = "skill_card(Clone)/Skill/skill1/";
                // Two passes: the second reopens the skill tab and must show the same values,
                // because the server pushed no new level.
                for (int taps = 1; taps <= 2; taps++)
                {
                    // Switches to the skill tab (tab argument "3").
                    run.Host.Click("CardEquipment(Clone)/Tab/BannerBtn3", "eOperateCard_Tab", "3");
                    // One run for the tab to fill.
                    run.Host.Run(1);
                    // The first slot's name is Galatine, Gawain's skill.
                    Assert.Equal("Galatine", run.Host.LabelText(skill1 + "skill_name"));
                    // Level 0 before the upgrade, on both passes.
                    Assert.Equal("0", run.Host.LabelText(skill1 + "skill_lv_num"));
                    // The level 1 cost row asks 100.
                    Assert.Equal("100", run.Host.LabelText(skill1 + "MoneyValue"));

                    // the skill's button carries the slot its code set
                    Assert.True(run.Host.Click(skill1 + "banner_btn", "eOnClickSkillLevelup"));
                    // Two runs for the request and its reply.
                    run.Host.Run(2);
                    // Received holds one message per line; the count rising by one each pass means
                    // exactly one request per tap.
                    Assert.Equal(taps, run.Received.Split('\n').Count(m => m.Contains(route)));
                    // The slot shows level 1 after the reply.
                    Assert.Equal("1", run.Host.LabelText(skill1 + "skill_lv_num"));
                    // The next cost is the level 2 row's 200.
                    Assert.Equal("200", run.Host.LabelText(skill1 + "MoneyValue"));

                    // the level-up tab, then the skill tab again
                    run.Host.Click("CardEquipment(Clone)/Tab/BannerBtn1", "eOperateCard_Tab", "1");
                    // One run before the loop reopens the skill tab.
                    run.Host.Run(1);
                }
            }, skills);
        }

        // Quick-equip on Arthur's hero screen goes out through EquipTools; the server's
        // updateEquipment puts the sword (use level 5) into slot 1.
        [Fact]
        public void QuickEquipSendsEquip1KeyAndFillsTheSlot()
        {
            // The reply to equip1Key pushes sword 7001 (equipment 40001) worn by card 5001.
            Play(r =>
            {
                // Bare success; the equipment arrives in the push below.
                r["backend.equipmentHandler.equip1Key"] = JsonNode.Parse("{\"code\":200}");
                // The pushed item has cid 5001, which puts it on Arthur, at level 3.
                r.Parent["pushes"]["backend.equipmentHandler.equip1Key"] = JsonNode.Parse(
                    "[{\"route\":\"updateEquipment\",\"body\":{\"eqpt\":[{\"id\":7001,\"eid\":40001,\"cid\":5001,\"team_index\":0,\"level\":3}]}}]");
            }, run =>
            {
                // Opens Arthur's hero screen with its equipment slots.
                OpenArthur(run);
                // Slot 1 starts empty.
                Assert.True(string.IsNullOrEmpty(run.Host.LabelText("CardEquipment(Clone)/Item/Item1/level")));

                // The quick-equip button sends the request.
                run.Host.Click("CardEquipment(Clone)/QuickEquip", "eOnQuickEquip");
                // Two runs for the request and its push.
                run.Host.Run(2);
                // The request names only Arthur's card.
                Assert.Contains("backend.equipmentHandler.equip1Key {\"card_id\":5001}", run.Received);
                // The slot shows Lv.5, sword 40001's use_level, not the level 3 in the push.
                Assert.Equal("Lv.5", run.Host.LabelText("CardEquipment(Clone)/Item/Item1/level"));
            });
        }

        // The unworn sword from the bag's equipment tab opens its control screen with its
        // sell price; refine sends refineEquipment and the card shows the attack it gained
        // (ph_atk_up); sell, after yes, sends sellEqpt, tips the gold and goes back to the bag.
        [Fact]
        public void EquipmentIsRefinedAndSold()
        {
            // Sword 7002 reaches the bag unworn (cid 0) in a push attached to the listEnergy
            // reply; refine and sell get bare success replies.
            Play(r =>
            {
                // Success reply for the refine.
                r["backend.equipmentHandler.refineEquipment"] = JsonNode.Parse("{\"code\":200}");
                // Success reply for the sale.
                r["backend.equipmentHandler.sellEqpt"] = JsonNode.Parse("{\"code\":200}");
                // The sword has ph_atk 30.
                r.Parent["pushes"]["backend.friendHandler.listEnergy"] = JsonNode.Parse(
                    "[{\"route\":\"updateEquipment\",\"body\":{\"eqpt\":[{\"id\":7002,\"eid\":40001,\"cid\":0,\"team_index\":0,\"level\":1,\"ph_atk\":30}]}}]");
            }, run =>
            {
                // Opens the bag from home.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/BagBtn", "eHome2Bag");
                // One run for the bag to open.
                run.Host.Run(1);
                // Switches to the equipment tab.
                run.Host.Click("EquipList(Clone)/Banner/BannerBtn2", "eCommonTabSelected", "2");
                // One run for the tab to fill.
                run.Host.Run(1);
                // Selects the sword to open its control screen.
                run.Host.Click("EquipList(Clone)/ScrollView/Grid/ItemNode/EquipItem_Green(Clone)");
                // One run for the control screen.
                run.Host.Run(1);
                // 80 is the sell_consume the SQL below sets for 40001.
                Assert.Equal("80", run.Host.LabelText("EquipControl3(Clone)/main/Price/num"));
                // The sword's attack of 30.
                Assert.Equal("30", run.Host.LabelText("EquipControl3(Clone)/main/Pro0/Pro"));

                // Opens the strengthen panel.
                run.Host.Click("EquipControl3(Clone)/main/btn2/Strengthen", "eEquipControlFrameClickStrengthen");
                // One run for the panel.
                run.Host.Run(1);
                // One refine step.
                run.Host.Click("EquipControl3(Clone)/update/Once", "eEquipStrengthenOnce");
                // Two runs for the request and its reply.
                run.Host.Run(2);
                // The refine request names the sword's own id.
                Assert.Contains("backend.equipmentHandler.refineEquipment {\"eqptID\":7002}", run.Received);
                // 30 plus ph_atk_up 5 gives 35.
                Assert.Equal("35", run.Host.LabelText("EquipControl3(Clone)/main/Pro0/Pro"));

                // Sell from the same screen asks for confirmation.
                run.Host.Click("EquipControl3(Clone)/main/btn2/Sell", "eEquipSell");
                // One run for the confirm box.
                run.Host.Run(1);
                // Yes confirms the sale.
                run.Host.Click("Determine(Clone)/Yes", "eMessageBoxYes");
                // Two runs for the request and its reply.
                run.Host.Run(2);
                // The sale lists the sword in eqpt_ids, with type 1.
                Assert.Contains("backend.equipmentHandler.sellEqpt {\"eqpt_ids\":[7002],\"type\":1}", run.Received);
                // The tip shows the 80 gold from the sale.
                Assert.Equal("x80", run.Host.LabelText("ScreenTips(Clone)"));
                // The sale closes the control screen.
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eControlEquipFrame));
            }, "UPDATE equipment_info SET Strong_max = 5, ph_atk_up = 5, sell_consume = 80 WHERE id = 40001;");
        }

        // The bag opens on the props tab; the equipment tab lists the unworn sword the
        // server pushed, with its attack; quick-sell mode, the sword, sell and yes send
        // sellSelectedEqpts.
        [Fact]
        public void BagListsEquipmentAndQuickSellsIt()
        {
            // The same unworn sword 7002 reaches the bag through the listEnergy push; the quick
            // sale gets a success reply.
            Play(r =>
            {
                // Success reply for the quick sale.
                r["backend.equipmentHandler.sellSelectedEqpts"] = JsonNode.Parse("{\"code\":200}");
                // Pushed equipment: the sword, unworn, with ph_atk 30.
                r.Parent["pushes"]["backend.friendHandler.listEnergy"] = JsonNode.Parse(
                    "[{\"route\":\"updateEquipment\",\"body\":{\"eqpt\":[{\"id\":7002,\"eid\":40001,\"cid\":0,\"team_index\":0,\"level\":1,\"ph_atk\":30}]}}]");
            }, run =>
            {
                // Opens the bag.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/BagBtn", "eHome2Bag");
                // One run for the bag.
                run.Host.Run(1);
                // The bag frame is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eEquipListFrame));
                // No equipment row is shown yet, because the bag opens on the props tab.
                Assert.Null(run.Host.LabelText("EquipItem_Green(Clone)/strengConsump"));

                // Switches to the equipment tab.
                run.Host.Click("EquipList(Clone)/Banner/BannerBtn2", "eCommonTabSelected", "2");
                // One run for the tab.
                run.Host.Run(1);
                // One item in the bag.
                Assert.Equal("1", run.Host.LabelText("EquipList(Clone)/Widget/Info/pkgWeight"));
                // The row's strengthen cost.
                Assert.Equal("50", run.Host.LabelText("EquipItem_Green(Clone)/strengConsump"));
                // The row shows the sword's attack of 30.
                Assert.Equal("30", run.Host.LabelText("EquipItem_Green(Clone)/proPro0/proPro"));

                // Turns quick-sell mode on.
                run.Host.Click("EquipList(Clone)/Widget/QuickSellBtn", "eQuickSellState", "true");
                // One run for the mode.
                run.Host.Run(1);
                // Marks the sword for sale.
                run.Host.Click("EquipList(Clone)/ScrollView/Grid/ItemNode/EquipItem_Green(Clone)");
                // One run for the selection.
                run.Host.Run(1);
                // Sell asks for confirmation.
                run.Host.Click("EquipList(Clone)/Widget/SellBtn", "eQuickSell");
                // One run for the box.
                run.Host.Run(1);
                // The confirm box is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eDetermineFrame));
                // Yes sends the sale.
                run.Host.Click("Determine(Clone)/Yes", "eMessageBoxYes");
                // Two runs for the request and its reply.
                run.Host.Run(2);
                // Quick sale sends the sword's id in eqpts.
                Assert.Contains("backend.equipmentHandler.sellSelectedEqpts {\"eqpts\":[7002]}", run.Received);
            });
        }

        // The props tab lists the two props the server pushed; quick-selling the first
        // sends sellSelectedProps and tips that it sold; a tap on a prop opens its info; "use"
        // there opens the batch-use dialog: using 3 of 4 sends useProps, shows the reward and the
        // info counts the 1 the server pushes; using the last one brings the bag back.
        [Fact]
        public void BagPropsQuickSellWithATipAndOpenTheirInfo()
        {
            // Props 3001 (4) and 3002 (2) arrive through the listEnergy push; useProps replies
            // with a reward of 100 of item 9001 and has two push batches.
            Play(r =>
            {
                // Success reply for the quick sale of props.
                r["backend.equipmentHandler.sellSelectedProps"] = JsonNode.Parse("{\"code\":200}");
                // The reward the use shows as x100.
                r["backend.equipmentHandler.useProps"] = JsonNode.Parse("{\"code\":200,\"rewards\":[{\"item_id\":9001,\"num\":100}]}");
                // The two props in the bag: 4 of 3001 and 2 of 3002.
                r.Parent["pushes"]["backend.friendHandler.listEnergy"] = JsonNode.Parse(
                    "[{\"route\":\"updateProp\",\"body\":{\"prop\":[{\"id\":3001,\"num\":4},{\"id\":3002,\"num\":2}]}}]");
                // Two push batches, the first leaving 1 of prop 3001 and the second 0, matching
                // the two useProps requests the test sends.
                r.Parent["pushes"]["backend.equipmentHandler.useProps"] = JsonNode.Parse(
                    "[[{\"route\":\"updateProp\",\"body\":{\"prop\":[{\"id\":3001,\"num\":1}]}}],[{\"route\":\"updateProp\",\"body\":{\"prop\":[{\"id\":3001,\"num\":0}]}}]]");
            }, run =>
            {
                // Path of the first prop row.
                const string prop = "EquipList(Clone)/ScrollView/Grid/ItemNode/ItemCard_White(Clone)";
                // Path prefix of the batch-use dialog.
                const string batch = "ItemBatchUse(Clone)/Down/";
                // Opens the bag on its props tab.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/BagBtn", "eHome2Bag");
                // One run for the bag.
                run.Host.Run(1);
                // The second prop, 3002, is named Tonic from its lang row.
                Assert.Contains("ItemCard_White(Clone)/name: Tonic", run.Host.Screen());

                // Turns quick-sell mode on.
                run.Host.Click("EquipList(Clone)/Widget/QuickSellBtn", "eQuickSellState", "true");
                // One run for the mode.
                run.Host.Run(1);
                // Marks the first prop, 3001.
                run.Host.Click(prop);
                // One run for the selection.
                run.Host.Run(1);
                // 4 of prop 3001 at sell_num 15 each gives 60.
                Assert.Equal("60", run.Host.LabelText("QuickSellState/Money/pkgCap"));
                // Sell asks for confirmation.
                run.Host.Click("EquipList(Clone)/Widget/SellBtn", "eQuickSell");
                // One run for the box.
                run.Host.Run(1);
                // Yes sends the sale.
                run.Host.Click("Determine(Clone)/Yes", "eMessageBoxYes");
                // Runs until the Sold tip (lang 990058) shows, up to 5 times.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Sold", 5));
                // The sale lists only prop 3001.
                Assert.Contains("backend.equipmentHandler.sellSelectedProps {\"props\":[3001]}", run.Received);
                // the reply lifts the wait block the sale put up
                Assert.False(run.Frames.IsWaitingBlock);

                // No push follows the sale, so the first row is still Elixir with 4.
                run.Host.Run(1);
                // Tapping the prop opens its info.
                run.Host.Click(prop);
                // Runs until the prop info frame is active, up to 5 times.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePropInfoConl), 5));
                // One more run for the info to fill.
                run.Host.Run(1);
                // Prop 3001 is Elixir.
                Assert.Equal("Elixir", run.Host.LabelText("ItemControl/info/ItemName"));
                // The info counts the 4 held.
                Assert.Equal("4", run.Host.LabelText("ItemControl/info/num/pro"));

                // The use button opens the batch-use dialog; the click must find its target.
                Assert.True(run.Host.Click("EquipControl3(Clone)/ItemControl/PropControl/btn4", "ePropConlUse"));
                // First tap on plus.
                run.Click(batch + "ControlBtn/FromList/plus", "eBatchUsePlusAndMinus");
                // Second tap on plus; the request that follows carries num 3.
                run.Click(batch + "ControlBtn/FromList/plus", "eBatchUsePlusAndMinus");
                // Uses the chosen amount.
                run.Click(batch + "UseBtn", "eBatchUseProp");
                // Waits for the reward tip of 100.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "x100", 5));
                // The request names prop 3001 and the amount 3.
                Assert.Contains("backend.equipmentHandler.useProps {\"id\":3001,\"num\":3}", run.Received);
                // The info follows the first push batch, which leaves 1.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ItemControl/info/num/pro") == "1", 5));

                // Opens the dialog again.
                run.Click("EquipControl3(Clone)/ItemControl/PropControl/btn4", "ePropConlUse");
                // Uses without changing the amount; the request carries 1, the last prop.
                run.Click(batch + "UseBtn", "eBatchUseProp");
                // The second push leaves 0 and the bag comes back.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eEquipListFrame, true), 5));
                // The second request uses 1.
                Assert.Contains("backend.equipmentHandler.useProps {\"id\":3001,\"num\":1}", run.Received);
                // The prop info frame has closed.
                Assert.False(run.Frames.IsActive((int)GUIFrameID.ePropInfoConl));
            }, "INSERT INTO id_info (id_start, id_end, item_type) VALUES (3000, 3999, 7);\n"
                + "INSERT INTO item_info (id, name, quality, sell_num, type, batch) VALUES (3001, 900011, 1, 15, 1, 1), (3002, 900012, 1, 30, 0, 0);\n"
                + "INSERT INTO lang_info (id, jp) VALUES (900011, 'Elixir'), (900012, 'Tonic'), (990058, 'Sold');\n");
        }

        // The summon button opens the gacha; the free gold draw counts down from the
        // recovery time the server gives (120 s), the prices come from gacha_info.
        [Fact]
        public void GachaShowsPricesAndCountsDownTheFreeDraw()
        {
            // getPlayerGachaInfo sets the free gold draw to 120 s and the diamond draw to 3600 s.
            Play(r => r["backend.gachaHandler.getPlayerGachaInfo"] = JsonNode.Parse(
                "{\"code\":200,\"gachaInfo\":{\"gold_cnt\":2,\"goldRecoveryTime\":120,\"diamondRecoveryTime\":3600,\"multiple\":0}}"), run =>
            {
                // Opens the gacha from home.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/SummonBtn", "eGachaFrame_Open");
                // Three runs for the frame and the gacha info request.
                run.Host.Run(3);
                // The gacha frame is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eGachaFrame));
                // Opening sends getPlayerGachaInfo with an empty body.
                Assert.Contains("backend.gachaHandler.getPlayerGachaInfo {}", run.Received);
                // Path prefix of the first gacha card's back.
                const string card1 = "GachaFrame(Clone)/SubFrame1/SelectFrame/GachaCard1/CardBack/";
                // 1000 is gacha_info row 1's price.
                Assert.Equal("1000", run.Host.LabelText(card1 + "OneBtn/MoneyValue"));
                // 9000 is the ten-draw price of row 6.
                Assert.Equal("9000", run.Host.LabelText(card1 + "TenBtn/MoneyValue"));
                // 280 is the second card's price from row 2.
                Assert.Equal("280", run.Host.LabelText("GachaCard2/CardBack/OneBtn/MoneyValue"));
                // Keeps the countdown text to compare after more runs.
                string before = run.Host.LabelText(card1 + "num");
                // 120 s is 00:02:00; once time has passed it reads 00:01:5x.
                Assert.StartsWith("00:01:5", before);
                // Two more runs let the countdown tick.
                run.Host.Run(2);
                // The countdown has changed.
                Assert.NotEqual(before, run.Host.LabelText(card1 + "num"));
                // 3600 s, 01:00:00, has dropped to 00:59:5x.
                Assert.StartsWith("00:59:5", run.Host.LabelText("GachaCard2/CardBack/num"));
            });
        }

        // The free gold draw (ready, no countdown) on the first card sends gacha
        // with the slot and type; the potions the reply gives are revealed on that card, the
        // label names them with the faith bonus (gacha_item), the gift popup opens and closes,
        // and the free draw counts down again from the reply's 600 s.
        [Fact]
        public void GachaFreeDrawSendsGachaAndRevealsTheItem()
        {
            // The free draw is ready (goldRecoveryTime 0); the draw reply gives 3 of item 3002 and
            // 1 of 3001 and resets the free draw to 600 s.
            Play(r =>
            {
                // Gacha state on opening: the free gold draw is ready now.
                r["backend.gachaHandler.getPlayerGachaInfo"] = JsonNode.Parse(
                    "{\"code\":200,\"gachaInfo\":{\"gold_cnt\":2,\"goldRecoveryTime\":0,\"diamondRecoveryTime\":3600,\"multiple\":0}}");
                // The draw reply: the items and the new recovery times.
                r["backend.gachaHandler.gacha"] = JsonNode.Parse(
                    "{\"code\":200,\"info\":{\"gold_cnt\":1,\"goldRecoveryTime\":600,\"diamondRecoveryTime\":3600,\"multiple\":0},"
                    + "\"item\":{\"items\":[{\"item_id\":3002,\"num\":3},{\"item_id\":3001,\"num\":1}],\"isNewCard\":0}}");
            }, run =>
            {
                // Opens the gacha.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/SummonBtn", "eGachaFrame_Open");
                // Three runs for the frame and its info.
                run.Host.Run(3);
                // Selects the first card (argument "1").
                run.Host.Click("GachaFrame(Clone)/SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn", "eGachaSelect", "1");
                // Two runs for the selection.
                run.Host.Run(2);
                // Draws on slot 1.
                run.Host.Click("GachaFrame(Clone)/SubFrame2/GachaCard1/GachaCard_ForeFrame/CardBack/Button", "eLuckyDraw", "1");
                // Runs until the gift popup opens, up to 4 times.
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 4));
                // Runs until the gift popup closes, up to 5 times.
                Assert.True(run.Host.RunUntil(() => !run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                // no meta raised the level since the entry's: no level-up popup follows the gift
                Assert.False(run.Frames.IsActive((int)GUIFrameID.ePlayerLevelUpFrame));
                // The draw request sends the clicked slot 1 and gacha type 1.
                Assert.Contains("backend.gachaHandler.gacha {\"clickIndex\":1,\"gachaType\":1}", run.Received);
                // The first drawn item, 3002, is Potion.
                Assert.Equal("Potion", run.Host.LabelText("GachaCard1/GachaCard/CardFore/CardItem/item_gacha_white(Clone)/title/equip_name"));
                // Its count of 3.
                Assert.Equal("3", run.Host.LabelText("GachaCard1/GachaCard/CardFore/CardItem/item_gacha_white(Clone)/title/Number/num"));
                // The text '# + # x#' (lang 101367) is filled with Potion, the gacha_item Faith
                // (3001) and gacha_num 1.
                Assert.Equal("Potion + Faith x1", run.Host.LabelText("GachaFrame(Clone)/SubFrame2/label_liest"));
                // The reply's 600 s, 00:10:00, now reads 00:09:5x.
                Assert.StartsWith("00:09:5", run.Host.LabelText("GachaCard1/CardBack/num"));
            }, @"
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (16, 0, 0);
UPDATE gacha_info SET gacha_item = 3001, gacha_num = 1 WHERE id = 1;
INSERT INTO item_info (id, name, quality) VALUES (3001, 900011, 2);
INSERT INTO item_info (id, name, quality) VALUES (3002, 900012, 1);
INSERT INTO id_info (id_start, id_end, item_type) VALUES (3000, 3999, 7);
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900011, 'Faith', 'Faith', 'Faith', 'Faith');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900012, 'Potion', 'Potion', 'Potion', 'Potion');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (101367, '# + # x#', '# + # x#', '# + # x#', '# + # x#');
");
        }

        // The gold ten-draw, confirmed, opens the ten-draw screen, which sends
        // gacha10 with the type the gacha hands it and shows each draw's item on its card.
        [Fact]
        public void GachaTenDrawSendsGacha10AndShowsTheDrawnItems()
        {
            // Gold is raised to 20000 so the 9000 ten-draw can be paid; gacha10 replies with two
            // draws.
            Play(r =>
            {
                // Overwrites the entry's gold.
                r["connector.loginHandler.entry"]["meta"]["gold"] = 20000;
                // Draw 1 gives 3 of item 3002; draw 2 gives 1 of 3001.
                r["backend.gachaHandler.gacha10"] = JsonNode.Parse(
                    "{\"code\":200,\"items\":[{\"items\":[{\"item_id\":3002,\"num\":3}]},{\"items\":[{\"item_id\":3001,\"num\":1}]}]}");
            }, run =>
            {
                // Opens the gacha.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/SummonBtn", "eGachaFrame_Open");
                // Three runs for the frame.
                run.Host.Run(3);
                // The ten-draw button with argument "6", the gacha_info row priced 9000.
                run.Host.Click("GachaFrame(Clone)/SubFrame1/SelectFrame/GachaCard1/CardBack/TenBtn", "eGachaTenTimes", "6");
                // One run for the confirm box.
                run.Host.Run(1);
                // OK starts the ten-draw.
                run.Host.Click("MessageBoxJP(Clone)/OK", "eMessageBoxJP");
                // Waits until the second card's item label appears.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("GachaCard2/CardItem/item_gacha_green(Clone)/title/equip_name") != null, 5));
                // The ten-draw screen is open.
                Assert.True(run.Frames.IsActive((int)GUIFrameID.eGachaTenTimes));
                // The request carries type 6, as handed over.
                Assert.Contains("backend.gachaHandler.gacha10 {\"gachaType\":6}", run.Received);
                // Draw 1 is Potion (quality 1) in the white item prefab.
                Assert.Equal("Potion", run.Host.LabelText("GachaTenTimes(Clone)/GachaCard1/CardItem/item_gacha_white(Clone)/title/equip_name"));
                // Its count of 3.
                Assert.Equal("3", run.Host.LabelText("GachaTenTimes(Clone)/GachaCard1/CardItem/item_gacha_white(Clone)/title/Number/num"));
                // Draw 2 is Faith (quality 2) in the green item prefab.
                Assert.Equal("Faith", run.Host.LabelText("GachaTenTimes(Clone)/GachaCard2/CardItem/item_gacha_green(Clone)/title/equip_name"));
            }, @"
INSERT INTO feature_unlock_info (id, unlock_type, unlock_level) VALUES (16, 0, 0);
INSERT INTO item_info (id, name, quality) VALUES (3001, 900011, 2);
INSERT INTO item_info (id, name, quality) VALUES (3002, 900012, 1);
INSERT INTO id_info (id_start, id_end, item_type) VALUES (3000, 3999, 7);
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900011, 'Faith', 'Faith', 'Faith', 'Faith');
INSERT INTO lang_info (id, cn, en, jp, tn) VALUES (900012, 'Potion', 'Potion', 'Potion', 'Potion');
");
        }

        // The gacha's hero info asks the server for the cards the gacha
        // gives (gachaGotCardList) and the screen it opens shows those heroes.
        [Fact]
        public void GachaHeroInfoShowsTheHeroesTheServerLists()
        {
            // The server lists cards 102 and 101, in that order.
            Play(r => r["backend.gachaHandler.gachaGotCardList"] = JsonNode.Parse("{\"code\":200,\"cardIDs\":[102,101]}"), run =>
            {
                // Opens the gacha.
                run.Host.Click("StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/SummonBtn", "eGachaFrame_Open");
                // Three runs for the frame.
                run.Host.Run(3);
                // Opens the hero info, which sends the request.
                run.Host.Click("GachaFrame(Clone)/Panel/HeroInfo", "eGachaHeroInfoOpen");
                // Runs until the first hero is named Merlin (card 102), up to 5 times.
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("GachaHeroInfo(Clone)/HeroList/Grid/Hero1/name") == "Merlin", 5));
                // The request has an empty body.
                Assert.Contains("backend.gachaHandler.gachaGotCardList {}", run.Received);
                // The second hero is Arthur (card 101), in the server's order.
                Assert.Equal("Arthur", run.Host.LabelText("GachaHeroInfo(Clone)/HeroList/Grid/Hero2/name"));
            });
        }

        /// <summary>Home → hero list → Arthur's card: the hero screen on its level-up tab.</summary>
        private static void OpenArthur(HomeRun run)
        {
            // Opens the hero list from home.
            run.Host.Click(ArmyBtn, "eHome2Troops");
            // One run for the list.
            run.Host.Run(1);
            // Arthur's is the first white row; the click must find it.
            Assert.True(run.Host.Click(HeroRow + "White_Prefab(Clone)"));
            // One run for the hero screen.
            run.Host.Run(1);
            // The hero screen with equipment is open.
            Assert.True(run.Frames.IsActive((int)GUIFrameID.eCardAttrWithEquip));
            // The screen belongs to Arthur.
            Assert.Equal("Arthur", run.Host.LabelText("CardEquipment(Clone)/heroShow/NameJP/hero_name"));
        }
    }
}
