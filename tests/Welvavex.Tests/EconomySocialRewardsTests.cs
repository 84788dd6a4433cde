using System;
using System.Linq;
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
    /// Economy, social and rewards: pay and the JP purchase checks, quests, check-in,
    /// welfare and friends, each driven from the home frame.
    /// </summary>
    [Collection("Engine")]
    public class EconomySocialRewardsTests
    {
        private const string Home = "StageHomeUInew(Clone)/";

        private static JsonNode Json(string text)
        {
            return JsonNode.Parse(text);
        }

        // The shop lists the product from shop_info_ios; buying it asks the server for an
        // order, then the player's age, then QuaviNex, whose unpaid answer ends the purchase.
        [Fact]
        public void PayFrameListsTheProductAndAnUnpaidPurchaseFails()
        {
            Play(replies =>
            {
                replies["backend.orderHandler.applyNewOrderForSelf"] = Json("{\"code\":200,\"orderID\":\"ord-1\"}");
            }, "INSERT INTO shop_info_ios (id, product_id, tab, name, num, money, currency) VALUES (101, 'jp.gem.60', 0, 990101, 60, 990102, 990103);\n"
                + HomeRun.Lang(990101, "60 gems") + HomeRun.Lang(990102, "120") + HomeRun.Lang(990103, " yen") + HomeRun.Lang(910744, "Purchase failed: "), run =>
            {
                run.Click(Home + "Anchor_RT/BuyDmd", "ePayShop");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePayFrame, true), 5));
                const string item = "Pay_Frame(Clone)/ScrollView/Grid/ItemNode/Pay_Item(Clone)";
                Assert.Equal("60 gems", run.Host.LabelText(item + "/fight/goods"));
                Assert.Equal("120 yen", run.Host.LabelText(item + "/fight/money"));

                // the item's prefab gives it eBuyProduct; the code sets the product id as its message
                run.Click(item, "eBuyProduct", "101");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eAgeJPFrame), 5));
                Assert.Contains("backend.orderHandler.applyNewOrderForSelf {\"pf\":\"Google\",\"amount\":0,\"shopID\":\"jp.gem.60\"", run.Received);

                // the age given, QuaviNex is asked for the order: billing is unpaid, so it fails
                run.Click("MessageBox_Age(Clone)/SureAge/OK", "eAgeJPOK");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Purchase failed: -1Error : billing stand-in: not paid", 5));
                Assert.False(run.Frames.IsWaitingBlock);
                Assert.Equal(120, LocalUserData.GetInstance().userListData.diamond);
            });
        }

        // A birthday registered for the age check that makes the player a minor: QuaviNex
        // answers the minor's age group and refuses the order at the minor's limit, and the next
        // purchase goes to the limit screen without asking the age again.
        [Fact]
        public void MinorsBirthdayShowsTheLimitScreen()
        {
            Play(replies =>
            {
                replies["backend.orderHandler.applyNewOrderForSelf"] = Json("{\"code\":200,\"orderID\":\"ord-1\"}");
            }, "INSERT INTO shop_info_ios (id, product_id, tab, name, num, money, currency) VALUES (101, 'jp.gem.60', 0, 990101, 60, 990102, 990103);\n", run =>
            {
                const string item = "Pay_Frame(Clone)/ScrollView/Grid/ItemNode/Pay_Item(Clone)";
                run.Click(Home + "Anchor_RT/BuyDmd", "ePayShop");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePayFrame), 5));
                run.Click(item, "eBuyProduct", "101");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eAgeJPFrame), 5));
                // not 20 or over: the birthday picker; 2012 (the 18th row from 1995), then the month
                // box (its mark s_m) and March (the day follows the month: 31)
                run.Click("MessageBox_Age(Clone)/closeBtn", "eFrame_Close");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBirthdayJPFrame), 5));
                const string picker = "MessageBox_AgeDay(Clone)/";
                run.Click(picker + "Year/Grid/ItemNode/theme_Year(Clone)#18", "eClickDataYearItem");
                run.Click(picker + "s_m", "eClickData", "M");
                run.Click(picker + "Month/Grid/ItemNode/theme_Month(Clone)#3", "eClickDataMonthItem");
                run.Click(picker + "Guardian/OKbtn", "eBirthdayJPOk");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBuyLimitJPFrame), 5));
                run.Host.Run(1);
                Assert.True(((GUIFrameDefaultImpl)run.Frames.GetFrame((int)GUIFrameID.eBuyLimitJPFrame)).GetRoot().transform.Find("BuyLose").gameObject.activeSelf);
                Assert.Equal("2012-03-31", ZensaRix.Plat.PaymentData.GetInstance().Birthday);

                run.Click("MessageBox_BuyLose(Clone)/closeBtn", "eFrame_Close");
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eBuyLimitJPFrame));
                run.Click(item, "eBuyProduct", "101");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eBuyLimitJPFrame), 5));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eAgeJPFrame));
            });
        }

        // The VIP badge opens the privilege tab: the bar counts the diamonds bought
        // toward the next level, and the arrows step through the levels' perks.
        [Fact]
        public void VipTabShowsTheProgressAndStepsThroughThePerks()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["meta"]["vip"] = 1;
                entry["purchase"] = Json("{\"diamonds\":250}");
            }, "INSERT INTO vip_info (id, vip, gem_num, des) VALUES (1, 0, 0, 990401), (2, 1, 100, 990402), (3, 2, 500, 990403);\n"
                + HomeRun.Lang(990401, "No perks") + HomeRun.Lang(990402, "Double check-in") + HomeRun.Lang(990403, "More stamina"), run =>
            {
                run.Click(Home + "Anchor_LT/PlayerAInfo/VIP", "eOnHomeVipFrame");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("VIP_info(Clone)/main/text") == "Double check-in", 5));
                Assert.Equal("250", run.Host.LabelText("Pay_Frame(Clone)/Exp/num1"));
                Assert.Equal("500", run.Host.LabelText("Pay_Frame(Clone)/Exp/num2"));
                Assert.Equal(0.5f, ((GUIFrameDefaultImpl)run.Frames.GetFrame((int)GUIFrameID.ePayFrame)).GetRoot().transform.Find("Exp/Progress Bar").GetComponent<UISlider>().value);

                // the right arrow's prefab gives it event 808
                run.Click("VIP_info(Clone)/Btn_two", ((GUIFrameEventID)808).ToString());
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("VIP_info(Clone)/main/text") == "More stamina", 5));
                Assert.Equal("2", run.Host.LabelText("VIP_info(Clone)/main/num"));
                Assert.Null(run.Host.LabelText("VIP_info(Clone)/Btn_two/vip2"));
            });
        }

        // A done quest is listed; claiming it sends its id, opens the reward frame and
        // takes the quest off the list. The server's meta then raises the level from the entry's
        // 7 to 8, which the level-up popup shows once the reward frame closes.
        [Fact]
        public void QuestFrameClaimsADoneQuest()
        {
            Play(replies =>
            {
                replies["connector.loginHandler.entry"]["mission"] = Json("[{\"id\":1,\"done\":1}]");
                replies["backend.homeHandler.getMissionGift"] = Json("{\"code\":200,\"mission\":[]}");
                PushAfter(replies, "backend.homeHandler.getMissionGift", "updateMeta", Meta(replies, m => m["level"] = 8));
            }, "INSERT INTO quest_info (id, sort_id, obj_length, id1, num1) VALUES (1, 1, 1, 1, 100);\n"
                + "INSERT INTO feature_unlock_info (id) VALUES (12);\n", run =>
            {
                run.Click(Home + "Anchor_RT/QuestBtn", "eHome2Quest");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eQuestFrame, true), 5));
                const string quest = "QuestFrame(Clone)/ScrollView/Grid/ItemNode/quest(Clone)";
                Assert.Equal("1/1", run.Host.LabelText(quest + "/GameObject/progress"));

                run.Click(quest);
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                Assert.Contains("backend.homeHandler.getMissionGift {\"missionID\":1}", run.Received);
                Assert.Null(run.Host.LabelText(quest + "/GameObject/progress"));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.ePlayerLevelUpFrame, true), 5));
                Assert.Equal("7", run.Host.LabelText("armygrp_lv_pre"));
                Assert.Equal("8", run.Host.LabelText("armygrp_lv_after"));
            });
        }

        // A claim the server refuses leaves the quest listed and the screen free again.
        [Fact]
        public void QuestClaimRefusedByTheServerFreesTheScreen()
        {
            Play(replies =>
            {
                replies["connector.loginHandler.entry"]["mission"] = Json("[{\"id\":1,\"done\":1}]");
                replies["backend.homeHandler.getMissionGift"] = Json("{\"code\":1043}");
            }, "INSERT INTO quest_info (id, sort_id, obj_length, id1, num1) VALUES (1, 1, 1, 1, 100);\n"
                + "INSERT INTO feature_unlock_info (id) VALUES (12);\n", run =>
            {
                run.Click(Home + "Anchor_RT/QuestBtn", "eHome2Quest");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eQuestFrame, true), 5));
                const string quest = "QuestFrame(Clone)/ScrollView/Grid/ItemNode/quest(Clone)";

                run.Click(quest);
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.homeHandler.getMissionGift {\"missionID\":1}"), 5));
                run.Host.Run(1);
                Assert.False(run.Frames.IsWaitingBlock);
                Assert.Equal("1/1", run.Host.LabelText(quest + "/GameObject/progress"));
            });
        }

        // "go" on an unfinished gacha quest closes the list and opens the gacha.
        [Fact]
        public void QuestGoToOpensTheGachaForAGachaQuest()
        {
            Play(replies =>
            {
                replies["connector.loginHandler.entry"]["mission"] = Json("[{\"id\":2,\"done\":1}]");
            }, "INSERT INTO quest_info (id, sort_id, obj_type, obj_length) VALUES (2, 1, 7, 5);\n"
                + "INSERT INTO feature_unlock_info (id) VALUES (12);\n", run =>
            {
                run.Click(Home + "Anchor_RT/QuestBtn", "eHome2Quest");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("quest(Clone)/GameObject/progress") == "1/5", 5));

                // GoTo carries eQuestGoTo from its prefab; the code sets the quest id
                run.Click("QuestFrame(Clone)/ScrollView/Grid/ItemNode/quest(Clone)/GameObject/GoTo", "eQuestGoTo", "2");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eGachaFrame), 5));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eQuestFrame));
            });
        }

        // The friend list shows the server's friends; giving one energy names the friend
        // and tells the player it was sent. A request to a recommended player and the stamina
        // taken, then none left to take, are told in their own texts.
        [Fact]
        public void FriendListShowsFriendsAndGivesEnergy()
        {
            const string alice = "{\"player_id\":\"p2\",\"player_name\":\"Alice\",\"self_status\":\"\",\"show_card_id\":1,\"level\":9,"
                + "\"quality\":1,\"grade\":1,\"show_hero_id\":1,\"show_army_id\":1,\"gift\":0}";
            Play(replies =>
            {
                replies["backend.friendHandler.listFriends"] = Json("{\"code\":200,\"maxFriend\":30,\"friends\":[" + alice + "]}");
                replies["backend.friendHandler.giftEnergy"] = Json("{\"code\":200}");
                replies["backend.friendHandler.recommendFriends"] = Json("{\"code\":200,\"friends\":[" + alice.Replace("p2", "p3").Replace("Alice", "Bob") + "]}");
                replies["backend.friendHandler.apply4Friend"] = Json("{\"code\":200}");
                replies["backend.friendHandler.listEnergy"] = Json("{\"code\":200,\"recieve_count\":1,\"send_count\":1,\"friends\":[" + alice + "]}");
                replies["backend.friendHandler.acceptEnergyAndGiveBack"] = Json("{\"code\":200}");
            }, "INSERT INTO role_info (id, icon_name) VALUES (1, 'hero1');\n" + HomeRun.Lang(910910, "Energy sent")
                + HomeRun.Lang(990059, "Stamina taken") + HomeRun.Lang(990060, "No stamina left to take") + HomeRun.Lang(990061, "Request sent"), run =>
            {
                run.Click(Home + "Anchor_RB/Social", "eHome2Social");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("FriendList(Clone)/right/num") == "1/30", 5));
                const string friend = "FriendList(Clone)/ScrollView/Grid/ItemNode/FriendScroll(Clone)";
                Assert.Equal("Alice", run.Host.LabelText(friend + "/name"));

                run.Click(friend + "/GiveButton");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Energy sent", 5));
                Assert.Contains("backend.friendHandler.giftEnergy {\"playerId\":\"p2\"}", run.Received);

                run.Click("SocialCommon(Clone)/Tab/BannerBtn2", "eCommonTabSelected", "2");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("FindFriend(Clone)/name") == "Bob", 5));
                run.Click("AddFriend(Clone)/ScrollView/Grid/ItemNode/FindFriend(Clone)/Button");
                Assert.True(run.Host.RunUntil(() => run.Host.Screen().Contains("ScreenTips(Clone): Request sent"), 5));
                Assert.Contains("backend.friendHandler.apply4Friend {\"playerId\":\"p3\"}", run.Received);

                run.Click("SocialCommon(Clone)/Tab/BannerBtn4", "eCommonTabSelected", "4");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("FindFriendpower(Clone)/name") == "Alice", 5));
                run.Click("socialprower(Clone)/ScrollView/Grid/ItemNode/FindFriendpower(Clone)/GiveButton");
                Assert.True(run.Host.RunUntil(() => run.Host.Screen().Contains("ScreenTips(Clone): Stamina taken"), 5));
                run.Click("socialprower(Clone)/right/Button");
                Assert.True(run.Host.RunUntil(() => run.Host.Screen().Contains("ScreenTips(Clone): No stamina left to take"), 5));
            });
        }

        // World chat shows the server's lines; a line sent goes out on the world channel
        // and comes back in the server's push.
        [Fact]
        public void WorldChatShowsLinesAndSendsOne()
        {
            Play(replies =>
            {
                replies["backend.chatHandler.getChat"] = Json("{\"code\":200,\"chats\":[" + Chat(1, "Bob", "hello") + "]}");
                replies["backend.chatHandler.sendChat"] = Json("{\"code\":200}");
                replies.Parent["pushes"]["backend.chatHandler.sendChat"] = Json("[{\"route\":\"pushWorldChat\",\"body\":{\"chats\":[" + Chat(2, "Hero", "hi all") + "]}}]");
            }, null, run =>
            {
                run.Click(Home + "Anchor_LB/Talk", "eShowStalkFrame");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("TalkTheme(Clone)/Root/GameObject/content") == "hello", 5));
                Assert.Equal("Bob", run.Host.LabelText("TalkTheme(Clone)/Root/GameObject/name"));

                Transform root = UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == "TalkCommon(Clone)" && t.gameObject.activeInHierarchy);
                Assert.True(run.Host.Type("TalkCommon(Clone)/Anchor/Frame/input/Text", "hi all"));
                run.Click("TalkCommon(Clone)/Anchor/Frame/Send", "eSendTalk");
                Assert.True(run.Host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == "hi all" && l.name == "content"), 5));
                Assert.Contains("backend.chatHandler.sendChat {\"channel\":1,\"message\":\"hi all\"}", run.Received);
                Assert.Equal("", root.Find("Anchor/Frame/input/Text").GetComponent<UIInput>().value);
            });
        }

        // The home's mail button opens the mail screen; the entry's unread mails put it
        // on the mail tab, ahead of an unread battle report. The list shows a row per mail and
        // the first opens (readMail); its gift is got (getGift), and the mail the server pushes
        // then joins the list; a tap on the second row opens and reads that one.
        [Fact]
        public void MailTabListsTheMailsReadsThemAndGetsTheGift()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["mail"] = Json("[" + Mail(7, "Welcome", "GM", "Hello", 9001) + "," + Mail(8, "Patch", "Team", "Notes", 0) + "]");
                entry["pvp_history"] = Json("[{\"id\":3,\"isread\":0,\"opp_name\":\"Rival\"}]");
                replies["backend.mailHandler.getGift"] = Json("{\"code\":200}");
                replies.Parent["pushes"]["backend.mailHandler.getGift"] = Json("[{\"route\":\"pushNewMail\",\"body\":{\"newMail\":[" + Mail(9, "Later", "GM", "Third", 0) + "]}}]");
            }, null, run =>
            {
                run.Click(Home + "Anchor_RB/Pop/PanelH/GrpH/MailBtn", "eHome2Mail");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eMailFrame), 5));
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eIntelligenceFrame));
                const string frame = "MailFrame(Clone)/";
                const string row = "Mail(Clone)/GameObject/name: ";
                Assert.True(run.Host.RunUntil(() => run.Host.Screen().Contains(row + "Welcome"), 5));
                Assert.Contains(row + "Patch", run.Host.Screen());
                Assert.Equal("1/2", run.Host.LabelText(frame + "left/num"));
                Assert.Equal("Hello", run.Host.LabelText(frame + "right/background/content"));
                Assert.Contains("backend.mailHandler.readMail {\"mailIndex\":0}", run.Received);

                // the prefab gives the gift button its event; the code sets the mail's index
                run.Click(frame + "right/GetGiftButton", "eMaillgetGift");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                Assert.Contains("backend.mailHandler.getGift {\"mailIndex\":0}", run.Received);
                Assert.True(LocalUserData.GetInstance().mails[0].got);
                Assert.True(run.Host.RunUntil(() => run.Host.Screen().Contains(row + "Later"), 5));
                Assert.Equal("2/3", run.Host.LabelText(frame + "left/num"));

                // a tap on the second row
                run.Click(frame + "ScrollView/Grid/ItemNode/Mail(Clone)#2");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText(frame + "right/background/content") == "Notes", 5));
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.mailHandler.readMail {\"mailIndex\":1}"), 5));
                Assert.Equal("1/3", run.Host.LabelText(frame + "left/num"));
            });
        }

        private static string Mail(int id, string title, string sender, string contents, int gift)
        {
            // every key is sent: playerMail.Parse stops at the first one missing
            return "{\"id\":" + id + ",\"type\":2,\"title\":\"" + title + "\",\"sender\":\"" + sender + "\",\"contents\":\"" + contents
                + "\",\"isread\":0,\"time\":1765600000,\"id1\":" + gift + ",\"num1\":100,\"id2\":0,\"num2\":0,\"id3\":0,\"num3\":0,\"id4\":0,\"num4\":0,\"gets\":0}";
        }

        private static string Chat(int id, string name, string text)
        {
            return "{\"id\":" + id + ",\"msg\":\"" + text + "\",\"time\":1765600000,\"pid\":\"p" + id + "\",\"pname\":\"" + name
                + "\",\"plv\":5,\"pvip\":0,\"prole\":1}";
        }

        // The home's check-in button opens the month's rewards; signing in sends
        // signMonthly, shows the server's count and opens the reward frame.
        [Fact]
        public void CheckInSignsTodayAndShowsTheNewCount()
        {
            Play(replies =>
            {
                replies["connector.loginHandler.entry"]["sign"] = Json("{\"month\":12,\"cnt\":2,\"today\":0}");
                replies["backend.homeHandler.signMonthly"] = Json("{\"code\":200,\"sign\":{\"month\":12,\"cnt\":3,\"today\":1}}");
            }, CheckInRows, run =>
            {
                run.Click(Home + "Anchor_LT/checkInBtn", "eHome2DailyGift");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eCheckInFrame, true), 5));
                Assert.Equal("Signed 2 days", run.Host.LabelText("ActivityDailyGiftFrame(Clone)/CheckIn/Label"));
                Assert.Equal("5", run.Host.LabelText("Gift/Gift3/ActivityDailyGift(Clone)/SquareDiamond(Clone)/Label"));

                // today's gift is the third; its prefab gives it eCheckIn, the code its index
                run.Click("ActivityDailyGiftFrame(Clone)/Gift/Gift3/ActivityDailyGift(Clone)", "eCheckIn", "2");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                Assert.Contains("backend.homeHandler.signMonthly {}", run.Received);
                Assert.Equal("Signed 3 days", run.Host.LabelText("ActivityDailyGiftFrame(Clone)/CheckIn/Label"));
                Assert.Equal(1, LocalUserData.GetInstance().sign.today);
            });
        }

        private const string CheckInRows =
            "INSERT INTO checkin_info (id, unit, item, num) VALUES (1, 12, 9001, 100), (2, 12, 9001, 200), (3, 12, 9002, 5), (4, 12, 9001, 300);\n"
            + "INSERT INTO lang_info (id, jp) VALUES (910020, 'Signed # days');\n";

        // A first entry at guide 3 waits for the home camera's first update, reports
        // itself and shows the first hero; the server names the check-in guide (26) next, which
        // reports itself once home is back and points at the home's check-in button; once the
        // check-in frame is open it turns to signing in, with its own line, and the frame's
        // close button ends it.
        [Fact]
        public void GuidesGoOnFromTheFirstHeroToTheCheckInsEnd()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["meta"]["guide_id"] = 3;
                entry["card"] = Json("[{\"id\":1,\"card_id\":1001,\"quality\":1,\"grade\":1,\"hero_id\":1,\"used_by\":0,\"level\":10,\"exp\":0,"
                    + "\"ph_atk\":50,\"mg_atk\":50,\"ph_def\":20,\"mg_def\":20,\"hp\":300,\"force\":400,\"soul_num\":0,\"has_card\":1}]");
                entry["sign"] = Json("{\"month\":12,\"cnt\":2,\"today\":0}");
                replies["backend.homeHandler.guideEnd"] = Json("[{\"code\":200,\"nextStep\":26},{\"code\":200,\"nextStep\":35}]");
                replies["backend.homeHandler.signMonthly"] = Json("{\"code\":200,\"sign\":{\"month\":12,\"cnt\":3,\"today\":1}}");
            }, CheckInRows + "INSERT INTO story_info (id, session_id, info_describe) VALUES (1, 20034, 990601), (2, 20035, 990602);\n"
                + "INSERT INTO all_cards_info (id, card_id, hero_id) VALUES (1001, 1001, 1);\nINSERT INTO role_info (id, avatar_name) VALUES (1, 'CH_1_3D');\n"
                + "INSERT INTO card_info (id, suits, number) VALUES (1001, 1, 1);\nINSERT INTO card_grade_info (id) VALUES (1);\n"
                + HomeRun.Lang(990601, "Check in here") + HomeRun.Lang(990602, "Sign for today"), run =>
            {
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.homeHandler.guideEnd {\"guideStep\":3}"), 5));
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eNoviceTeachingCard, true), 5));
                run.Click("noviceTeachingCard03(Clone)", "eSkipTeachingGetCard");
                Assert.True(run.Host.RunUntil(() => run.Received.Contains("backend.homeHandler.guideEnd {\"guideStep\":26}"), 5));
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("FX_UI_GuideEffect(Clone)/root/root/state") == "Check in here", 5));
                run.Click(Home + "Anchor_LT/checkInBtn", "eHome2DailyGift");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("FX_UI_GuideEffect(Clone)/root/root/state") == "Sign for today", 5));
                Assert.Equal(Welvavex.Logic.NewbieGuide.ENewbieColliderID.eCheckIn, Welvavex.Logic.NewbieGuide.NewbieGuideStepMgr.GetInstance().GetSpecColliderId());
                Assert.Equal("Signed 2 days", run.Host.LabelText("ActivityDailyGiftFrame(Clone)/CheckIn/Label"));
                run.Click("ActivityDailyGiftFrame(Clone)/Gift/Gift3/ActivityDailyGift(Clone)", "eCheckIn", "2");
                run.Click("ActivityDailyGiftFrame(Clone)/close_btn", "eCloseCheckIn");
                Assert.True(run.Host.RunUntil(() => !run.Frames.IsActive((int)GUIFrameID.eHandsFrame) && !run.Frames.IsActive((int)GUIFrameID.eCheckInFrame), 5));
            });
        }

        // The reward hall lists its activities within their dates and opens on the
        // welfare hall, whose reached quest is claimable; claiming it sends its id, opens the
        // reward frame and marks the row claimed.
        [Fact]
        public void WelfareHallClaimsAReachedQuest()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                // the hall is dated into the server's day (2025/12/13); the code tab's dates are past
                entry["activitySettings"].AsArray().Add(Json("{\"type\":14,\"dateBegin\":\"2025/12/01/00/00\",\"dateEnd\":\"2025/12/31/23/59\","
                    + "\"dones\":[{\"id\":3001,\"goal\":5,\"rewards\":[{\"id\":9001,\"num\":500}]}]}"));
                entry["activitySettings"].AsArray().Add(Json("{\"type\":27,\"dateBegin\":\"2024/12/01/00/00\",\"dateEnd\":\"2024/12/31/23/59\",\"dones\":[{\"id\":4001,\"goal\":0}]}"));
                entry["act_quest"].AsArray().Add(Json("{\"id\":3001,\"done\":7,\"sts\":0,\"times\":0}"));
                entry["act_quest"].AsArray().Add(Json("{\"id\":4001,\"done\":0,\"sts\":0,\"times\":0}"));
                replies["backend.homeHandler.refreshServerWelfareActiveNum"] = Json("{\"code\":200,\"activityNum\":12}");
                replies["backend.homeHandler.getWelfareGift"] = Json("{\"code\":200,\"rewards\":[{\"id\":9001,\"num\":500}],"
                    + "\"updateMissions\":{\"id\":3001,\"done\":7,\"sts\":1,\"times\":1}}");
            }, "INSERT INTO operation_activity_client_info (id, act_type, gift_name1) VALUES (3001, 14, 990201), (4001, 27, 0);\n"
                + HomeRun.Lang(990201, "Reach level #"), run =>
            {
                // the home's activity button opens the reward hall on the tab with a reward to claim
                run.Click(Home + "Anchor_RT/Oper", "eOperateActivity");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eAllWelfareFrame, true), 5));
                Assert.NotNull(run.Host.LabelText("BtnItem14/ActivityReward_Item(Clone)/item/ActivityReward_notice"));
                Assert.Null(run.Host.LabelText("BtnItem27/ActivityReward_Item(Clone)/item/ActivityReward_notice"));
                const string row = "ActivityRewardInfo(Clone)/ScrollViewBig/Grid/ItemNode/ActivityQuestFrame(Clone)";
                Assert.Equal("Reach level 5", run.Host.LabelText(row + "/title/text"));
                Assert.Equal("500", run.Host.LabelText(row + "/item/item1/SquareGold(Clone)/Label"));

                // the row's button carries eWelfareAward from its prefab; the code sets the quest id
                run.Click(row + "/btn", "eWelfareAward", "3001");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                Assert.Contains("backend.homeHandler.refreshServerWelfareActiveNum {}", run.Received);
                Assert.Contains("backend.homeHandler.getWelfareGift {\"questID\":3001}", run.Received);
                Assert.True(UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == "alreadyicon" && t.gameObject.activeInHierarchy));
            });
        }

        // The activity list leaves out the tower defence (act_type 6); a click on the second row
        // shown, the runes, selects that row.
        [Fact]
        public void ActivityListSelectsTheClickedRowPastALeftOutActivity()
        {
            Play(null, "INSERT INTO activity_info (id, act_type, name) VALUES (1, 6, 990301), (2, 1, 990302), (3, 2, 990303);\n"
                + HomeRun.Lang(990301, "Towers") + HomeRun.Lang(990302, "Gold rush") + HomeRun.Lang(990303, "Runes"), run =>
            {
                run.Click(Home + "Anchor_RT/ActivityBtn", "eHome2Activity");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eGameActivityFrame, true), 5));
                const string rows = "ActivityFrame(Clone)/ScrollView/Grid/ItemNode/ActivityItem(Clone)";
                // the row's button carries eActivityListItemClick from its prefab; the code sets its data index
                run.Click(rows + "#2", "eActivityListItemClick");
                run.Host.Run(1);
                Transform[] shown = UnityEngine.Object.FindObjectsOfType<Transform>()
                    .Where(t => t.name == "ActivityItem(Clone)" && t.gameObject.activeInHierarchy).ToArray();
                Assert.Equal(2, shown.Length);
                Transform runes = shown.Single(t => t.Find("item/text").GetComponent<UILabel>().text == "Runes");
                Assert.True(runes.Find("item/bk_Check").gameObject.activeSelf);
                Assert.False(shown.Single(t => t != runes).Find("item/bk_Check").gameObject.activeSelf);
                Assert.Equal("Runes", run.Host.LabelText("ActivityFrame(Clone)/title"));
            });
        }

        // A gift code typed on the code tab goes out with its category; a code the
        // server takes without an award says so.
        [Fact]
        public void ExchangeCodeSendsTheCodeWithItsCategory()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["activitySettings"].AsArray().Add(Json("{\"type\":27,\"dones\":[{\"id\":4001,\"goal\":0}]}"));
                entry["act_quest"].AsArray().Add(Json("{\"id\":4001,\"done\":0,\"sts\":0,\"times\":0}"));
                replies["backend.activationHandler.useSubscribersCode"] = Json("{\"code\":200}");
            }, "INSERT INTO operation_activity_client_info (id, act_type) VALUES (4001, 27);\n"
                + "INSERT INTO cd_key_client (id, type, name) VALUES (1, 3, 990302);\n" + HomeRun.Lang(101169, "Code accepted"), run =>
            {
                // the home's activity button opens the reward hall on the tab its message names
                run.Click(Home + "Anchor_RT/Oper", "eOperateActivity", "27");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eExchangeCodeFrame), 5));
                run.Click("ActivityGiftBag(Clone)/Filter", "eCardList_FilterBtn", "0");
                Assert.True(run.Host.Type("ActivityGiftBag(Clone)/input", "123456"));
                run.Click("ActivityGiftBag(Clone)/OK", "eSendExchangeCode");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Code accepted", 5));
                Assert.Contains("backend.activationHandler.useSubscribersCode {\"subscribersCode\":\"123456\",\"type\":3}", run.Received);
            });
        }

        // The daily purchase gift, dated around the server's day, opens first in the
        // reward hall with the day's purchases against its goal; claiming it sends
        // getPurchaseDailyGift and shows the gift.
        [Fact]
        public void DailyPurchaseGiftIsClaimedWithinItsDates()
        {
            Play(replies =>
            {
                JsonNode entry = replies["connector.loginHandler.entry"];
                entry["purchase"] = Json("{\"daily_purchase\":600}");
                entry["activitySettings"].AsArray().Add(Json("{\"type\":1,\"dateBegin\":\"2025/12/10/00/00\",\"dateEnd\":\"2025/12/20/23/59\","
                    + "\"dones\":[{\"id\":1001,\"goal\":500,\"rewards\":[{\"id\":9002,\"num\":50}]}]}"));
                entry["act_quest"].AsArray().Add(Json("{\"id\":1001,\"done\":600,\"sts\":0,\"times\":0}"));
                replies["backend.homeHandler.getPurchaseDailyGift"] = Json("{\"code\":200,\"rewardItem\":[{\"id\":9002,\"num\":50}],"
                    + "\"newStatus\":{\"id\":1001,\"done\":600,\"sts\":1,\"times\":1}}");
            }, "INSERT INTO operation_activity_client_info (id, act_type, explan, tips) VALUES (1001, 1, 990803, 990804);\n"
                + HomeRun.Lang(990803, "From #/#/# #:# to #/#/# #:#") + HomeRun.Lang(990804, "Bought today: #"), run =>
            {
                run.Click(Home + "Anchor_RT/Oper", "eOperateActivity");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ActivityRewardday(Clone)/awardinfo/text/lable5") == "Bought today: 600", 5));
                Assert.Equal("500", run.Host.LabelText("ActivityRewardday(Clone)/awardinfo/text/lable_num"));
                Assert.Equal("From 2025/12/10 00:00 to 2025/12/20 23:59", run.Host.LabelText("ActivityRewardday(Clone)/awardinfo/note/note_txt"));

                run.Click("ActivityRewardday(Clone)/awardinfo/RewardsBtn", "eRewardDayGetGifts");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eItemHomeHomeUIFrame), 5));
                Assert.Contains("backend.homeHandler.getPurchaseDailyGift {}", run.Received);
            });
        }

        // A new player's first-pay offer orders shop item 55; the server refusing a
        // second month card names the card and the three days.
        [Fact]
        public void FirstPayOrdersItsProductAndShowsTheServersRefusal()
        {
            Play(replies =>
            {
                replies["backend.orderHandler.applyNewOrderForSelf"] = Json("{\"code\":1012}");
                // a new player: the first-pay quest is not yet done, so the recharge button shows
                replies["connector.loginHandler.entry"]["act_quest"][0]["done"] = 0;
            }, "INSERT INTO shop_info_ios (id, product_id, tab, price) VALUES (55, 'jp.first.pay', 1, 120);\n"
                + HomeRun.Lang(91102, "Month card") + HomeRun.Lang(70235, "# again in # days"), run =>
            {
                run.Click(Home + "Anchor_RT/FirstPay", "eHomeFirstPay");
                Assert.True(run.Host.RunUntil(() => run.Frames.IsActive((int)GUIFrameID.eFirstPayFrame), 5));
                run.Click("FirstRechargeRewards(Clone)/RechargeBtn", "eFirstPay");
                Assert.True(run.Host.RunUntil(() => run.Host.LabelText("ScreenTips(Clone)") == "Month card again in 3 days", 5));
                Assert.Contains("backend.orderHandler.applyNewOrderForSelf {\"pf\":\"Google\",\"amount\":0,\"shopID\":\"jp.first.pay\"", run.Received);
                Assert.False(run.Frames.IsActive((int)GUIFrameID.eAgeJPFrame));
            });
        }
    }
}
