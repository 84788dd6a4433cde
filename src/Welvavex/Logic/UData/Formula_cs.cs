/*
 * Static helpers that turn table rows and cached player state into values the game logic needs.
 * One group reads ZensaRix.Db tables: card grade limits, rune experience and gold costs per
 * quality and grade, and stage, resource, story and guide rows. Most of these return 0 or null on
 * a miss rather than throwing. Another group maps table suits and numbers to Card codes, sorts
 * them by code / 10 and passes them to Formula.CalculateShowHand, and separately maps hand results
 * and team skill ids to text ids. Team helpers read formation and role dictionaries from the
 * LocalUserData singleton, write each member's slot into RoleData.page and order members by it,
 * while text comes from the MLangMgr singleton.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using ZensaRix.Db;
using Welvavex.Logic.Role.CoDef;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UData
{
	public partial class Formula_cs
	{
        /// <summary>
        /// Public and static, so any code can overwrite an entry at run time, and anything that
        /// picks a name by position depends on the order of these six names.
        /// </summary>
        public static string[] signSpNames = { 
                                              "weapon_icon", 
                                              "armor_icon" , 
                                              "jewellery_icon" , 
                                              "shoes_icon", 
                                              "relics_icon", 
                                              "accessory_icon"
                                              };

        /// <summary>
        /// The grade and quality lookups below use their own literal ranges (grade 0 to 5, quality
        /// 1 to 5) rather than these constants, so changing a constant here does not widen or
        /// narrow what those lookups accept.
        /// </summary>
        public const int CardGradeMax = 3;
        public const int CardMaxQuality = 4;
        public const int CardStarMax = 5;

        public const int EquipStarMax = 3;
        
        public const int UnReachableStarNum = 999;

        public const int MAX_BOX_REWARD_COUNT = 4;   //副本宝箱奖励最大个数
        public const int MAX_SKILL_COUNT = 5;
        /// <summary>
        /// Works as a sentinel cost rather than a count: GetBuyPvpTimeMes compares the
        /// server-supplied buy cost against this value and treats -1 as no further purchase.
        /// </summary>
        public const int Max_BuyTimes = -1;
        /// <summary>
        /// The hand size CalculateShowHand compares against the card dictionary's Count; a mismatch
        /// only produces a warning.
        /// </summary>
        public const int MaxCardCount = 5;

        public const int FIRST_STAGE_ID_NORMAL = 1101;
        public const int FIRST_STAGE_ID_HARD = 1203;


        /// <summary>
        /// Private static, so a single value starting at 1 is shared by every caller for the life
        /// of the application domain.
        /// </summary>
        private static int iCurInfo = 1;

        /// <summary>
        /// Three levels of int keys lead down to card_advance_info rows. The dictionary is created
        /// empty when the type loads and, being static, is shared by all callers.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Dictionary<int, card_advance_info.card_advance_info_data>>> dicData = new Dictionary<int, Dictionary<int, Dictionary<int, card_advance_info.card_advance_info_data>>>();

        private static int dropItemMaxCount = 10;

        /// <summary>
        /// Unlike the constants above, this is a mutable public static, so any code can reassign it
        /// at run time and every later reader sees the new value.
        /// </summary>
        public static int timeZoneHour = 9;

        /// <summary>
        /// The backing delegate of a field-like event stays null until a handler is added, so
        /// raising it needs a null check.
        /// </summary>
        private static event Void_Int onSocialRemindCb = null;

        public static string GetErrorStringByErrorCode(ELogicErrorCode error_code)
        {
			// The enum's numeric value is used directly as the text id in the language manager.
			string msg = ZensaRix.MLan.MLangMgr.Inst().GetText((int)error_code);
			if (string.IsNullOrEmpty(msg))
			{
				// Falls back to the enum's name, or to its number for a value the enum does not
				// define, so this method never returns an empty string.
				return error_code.ToString();
			}
			return msg;
        }

		public static string GetErrorStringByID(int error_code)
		{
			// Unlike GetErrorStringByErrorCode there is no fallback: whatever GetText returns,
			// including an empty string, is passed straight through.
			return ZensaRix.MLan.MLangMgr.Inst().GetText(error_code);
		}

        public static int GetCardEvolveLimit(int grade)
        {
            // The stored grade is shifted by one, so grade 0 reads limit_1 and grade 4 reads
            // limit_5. Any grade below 0 or above 4 gives 0.
            grade = grade + 1;
            // Every limit is read from row 1 of card_grade_info, whatever the card.
            card_grade_info.card_grade_info_data data = ZensaRix.Db.card_grade_info.GetDataById(1);

            // Example: a stored grade of 2 becomes 3 above and returns data.limit_3; a stored
            // grade of -1 becomes 0, matches no branch and returns 0.
            if (grade == 1)
            {
                return data.limit_1;
            }
            if (grade == 2)
            {
                return data.limit_2;
            }
            if (grade == 3)
            {
                return data.limit_3;
            }
            if (grade == 4)
            {
                return data.limit_4;
            }
            if (grade == 5)
            {
                return data.limit_5;
            }

            return 0; //遍历不到
        }

        public static int GetCardGradeExpByGrade(int card_id, int quality, int grade)
        {
            // Grades 0 to 5 and qualities 1 to 5 select the column rune_grade{quality}{grade}. For
            // example, quality 3 at grade 2 reads rune_grade32. A negative grade or any other
            // quality falls through and returns 0.
            if (grade > 5)
            {
                return 0;
            }
            // The card row is read only after the upper grade bound passes. Grade 6 therefore
            // returns 0 without a table read, while a negative grade still reads the row before
            // falling through to 0.
            card_info.card_info_data data = GetCardInfoByID(card_id);
            if (quality == 1)
            {
                if (grade == 0)
                {
                    return data.rune_grade10;
                }
                if (grade == 1)
                {
                    return data.rune_grade11;
                }
                if (grade == 2)
                {
                    return data.rune_grade12;
                }
                if (grade == 3)
                {
                    return data.rune_grade13;
                }
                if (grade == 4)
                {
                    return data.rune_grade14;
                }
                if (grade == 5)
                {
                    return data.rune_grade15;
                }
            }
            else if (quality == 2)
            {
                if (grade == 0)
                {
                    return data.rune_grade20;
                }
                if (grade == 1)
                {
                    return data.rune_grade21;
                }
                if (grade == 2)
                {
                    return data.rune_grade22;
                }
                if (grade == 3)
                {
                    return data.rune_grade23;
                }
                if (grade == 4)
                {
                    return data.rune_grade24;
                }
                if (grade == 5)
                {
                    return data.rune_grade25;
                }
            }
            else if (quality == 3)
            {
                if (grade == 0)
                {
                    return data.rune_grade30;
                }
                if (grade == 1)
                {
                    return data.rune_grade31;
                }
                if (grade == 2)
                {
                    return data.rune_grade32;
                }
                if (grade == 3)
                {
                    return data.rune_grade33;
                }
                if (grade == 4)
                {
                    return data.rune_grade34;
                }
                if (grade == 5)
                {
                    return data.rune_grade35;
                }
            }
            else if (quality == 4)
            {
                if (grade == 0)
                {
                    return data.rune_grade40;
                }
                if (grade == 1)
                {
                    return data.rune_grade41;
                }
                if (grade == 2)
                {
                    return data.rune_grade42;
                }
                if (grade == 3)
                {
                    return data.rune_grade43;
                }
                if (grade == 4)
                {
                    return data.rune_grade44;
                }
                if (grade == 5)
                {
                    return data.rune_grade45;
                }
            }
            else if (quality == 5)
            {
                if (grade == 0)
                {
                    return data.rune_grade50;
                }
                if (grade == 1)
                {
                    return data.rune_grade51;
                }
                if (grade == 2)
                {
                    return data.rune_grade52;
                }
                if (grade == 3)
                {
                    return data.rune_grade53;
                }
                if (grade == 4)
                {
                    return data.rune_grade54;
                }
                if (grade == 5)
                {
                    return data.rune_grade55;
                }
            }
            // Reached for a quality outside 1 to 5 or a negative grade. The caller cannot tell
            // this 0 apart from a table cell that really holds 0.
            return 0; //遍历不到
        }

        public static int GetCardEvolveNeedMoney(int card_id, int quality, int grade)
        {
            // Uses the same column layout as the experience lookup, gold_grade{quality}{grade}.
            // Out-of-range input returns 0, not an error.
            if (grade > 5)
            {
                return 0;
            }
            // Example: quality 4 at grade 0 reads gold_grade40, and quality 1 at grade 5 reads
            // gold_grade15.
            card_info.card_info_data data = GetCardInfoByID(card_id);
            if (quality == 1)
            {
                if (grade == 0)
                {
                    return data.gold_grade10;
                }
                if (grade == 1)
                {
                    return data.gold_grade11;
                }
                if (grade == 2)
                {
                    return data.gold_grade12;
                }
                if (grade == 3)
                {
                    return data.gold_grade13;
                }
                if (grade == 4)
                {
                    return data.gold_grade14;
                }
                if (grade == 5)
                {
                    return data.gold_grade15;
                }
            }
            else if (quality == 2)
            {
                if (grade == 0)
                {
                    return data.gold_grade20;
                }
                if (grade == 1)
                {
                    return data.gold_grade21;
                }
                if (grade == 2)
                {
                    return data.gold_grade22;
                }
                if (grade == 3)
                {
                    return data.gold_grade23;
                }
                if (grade == 4)
                {
                    return data.gold_grade24;
                }
                if (grade == 5)
                {
                    return data.gold_grade25;
                }
            }
            else if (quality == 3)
            {
                if (grade == 0)
                {
                    return data.gold_grade30;
                }
                if (grade == 1)
                {
                    return data.gold_grade31;
                }
                if (grade == 2)
                {
                    return data.gold_grade32;
                }
                if (grade == 3)
                {
                    return data.gold_grade33;
                }
                if (grade == 4)
                {
                    return data.gold_grade34;
                }
                if (grade == 5)
                {
                    return data.gold_grade35;
                }
            }
            else if (quality == 4)
            {
                if (grade == 0)
                {
                    return data.gold_grade40;
                }
                if (grade == 1)
                {
                    return data.gold_grade41;
                }
                if (grade == 2)
                {
                    return data.gold_grade42;
                }
                if (grade == 3)
                {
                    return data.gold_grade43;
                }
                if (grade == 4)
                {
                    return data.gold_grade44;
                }
                if (grade == 5)
                {
                    return data.gold_grade45;
                }
            }
            else if (quality == 5)
            {
                if (grade == 0)
                {
                    return data.gold_grade50;
                }
                if (grade == 1)
                {
                    return data.gold_grade51;
                }
                if (grade == 2)
                {
                    return data.gold_grade52;
                }
                if (grade == 3)
                {
                    return data.gold_grade53;
                }
                if (grade == 4)
                {
                    return data.gold_grade54;
                }
                if (grade == 5)
                {
                    return data.gold_grade55;
                }
            }
            // Same fall-through rule as the experience lookup: an unmatched quality or a negative
            // grade yields a cost of 0.
            return 0; //遍历不到
        }


        public static stage_info.stage_info_data GetPVEStoryById(int stage_id)
        {

            List<ZensaRix.Db.stage_info.stage_info_data> datas = null;
            // The id is converted to a string and matched with "=" on the single column id. The
            // three arrays are parallel, with one entry per column.
            datas = ZensaRix.Db.stage_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { Convert.ToString(stage_id) });
            // Assert only reports; when no row matches, the caller gets null.
            if (!Logger.Assert(datas.Count > 0, "error! search table[pve_stage_info] failed, stage_id=" + stage_id))
            {
                return null;
            }
            // If several rows share the id, only the first one returned by the query is used.
            return datas[0];
        }

        public static bool GetBuyPvpTimeMes(ref string mes)
        {
            // A cost equal to Max_BuyTimes (-1) means no more purchases are allowed, and the error
            // text is returned instead of a price.
            int money = LocalUserData.GetInstance().pvpRemainCount.buyTimesCost;
            if (Max_BuyTimes == money)
            {
				// The message is overwritten on both branches, so the value passed in through ref
				// is never read. Returning false tells the caller that the text is an error rather
				// than a price.
				mes = GetErrorStringByID(50040);
				return false;
            }
            else
            {
				// Formats text 70198 with the cost as its argument; the true result marks that a
				// price text was produced.
				mes = ZensaRix.MLan.MLangMgr.Inst().GetTextById(70198, money.ToString());
                return true;
            }
        }

        public static float GetAtkBuffByCareer(ESoldierCarceer ourCareer, ESoldierCarceer targetCareer)
        {
            // Either side having no career means no modifier, so the factor is 1.
            if (ourCareer == ESoldierCarceer.eNone || targetCareer == ESoldierCarceer.eNone)
            {
                return 1f;
            }

            // A career whose value minus one lies outside SuitInfoArray's bounds makes the array
            // read below throw IndexOutOfRangeException.
            int ourIntCareer = (int)ourCareer;
            int targetIntCareer = (int)targetCareer;

            // Career enum values are 1-based while the array indices are 0-based. The table stores
            // percentages, so a stored 120 gives a factor of 1.2.
            int buffValue = LocalUserData.GetInstance().SuitInfoArray[ourIntCareer - 1, targetIntCareer - 1];

            return buffValue * 0.01f;
        }

        public static ESoldierCarceer GetCounterCareer(ESoldierCarceer ourCareer)
        {
            // eNone is also the result for an eNone input, because the loop is then skipped
            // entirely.
            ESoldierCarceer rvs = ESoldierCarceer.eNone;

            if (ourCareer != ESoldierCarceer.eNone)
            {
                int ourIntCareer = (int)ourCareer;
                // Only careers 1 to 4 are checked. The first target with a percentage above 100 is
                // returned, and eNone is returned if none exceed 100.
                for (int i = 1; i <= 4; i ++)
                {
                    int tmpBuff = LocalUserData.GetInstance().SuitInfoArray[ourIntCareer - 1, i - 1];
                    if (tmpBuff > 100)
                    {
                        // Example: if row ourCareer - 1 holds 80, 130, 150, 100, career 2 is
                        // returned even though career 3 has the larger value, because the loop
                        // stops at the first match.
                        rvs = (ESoldierCarceer)i;
                        break;
                    }
                }                

            }

            return rvs;
        }

        public static int GetWordsCount(int session_id)
        {
            // Throws if the query returns null, because the count is read without a check.
            return GetStoryListByStoryId(session_id).Count;
        }



        /// <summary>
        /// Both 4 and 6 map to honour_money. Any unlisted type, including 5, falls back to gem.
        /// </summary>
        public static string GetCurrencyType(int CurrencyType)
        {
            switch (CurrencyType)
            {
                case 1:
                    return "gold";
                case 2:
                    return "gem";
                case 3:
                    return "arena_money";
                case 4:
                    return "honour_money";
                case 6:
                    return "honour_money";
            }
            return "gem";
        }

        public static resource_info.resource_info_data GetResoutce(int id)
        {
            List<ZensaRix.Db.resource_info.resource_info_data> datas = null;
            datas = ZensaRix.Db.resource_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { Convert.ToString(id) });
            // Unlike the stage and guide lookups, this one also guards against a null result list.
            if (null == datas || 0 >= datas.Count)
            {
                // Logs a warning rather than asserting, then returns null as the other lookups do
                // on a miss.
                Logger.LogWarning("Error:resource_info is null id=" + id.ToString());
                return null;
            }
            return datas[0];
        }

        public static List<ZensaRix.Db.story_info.story_info_data> GetStoryListByStoryId(int session_id)
        {
            List<ZensaRix.Db.story_info.story_info_data> datas = null;
            // Nothing is checked here; the query result is returned unchanged, and GetWordsCount
            // reads its Count directly.
            datas = ZensaRix.Db.story_info.GetDataByQuery(new string[] { "session_id" }, new string[] { "=" }, new string[] { Convert.ToString(session_id) });
            return datas;
        }

        public static List<ZensaRix.Db.guide_info.guide_info_data> GetGuideListByGuideId(int guide_id)
        {
            List<ZensaRix.Db.guide_info.guide_info_data> datas = null;
            datas = ZensaRix.Db.guide_info.GetDataByQuery(new string[] { "guide_id" }, new string[] { "=" }, new string[] { Convert.ToString(guide_id) });
            // The whole list of steps for the guide is returned, not only the first row, while an
            // empty result gives null instead of an empty list.
            if (!Logger.Assert(datas.Count > 0, "error! search table[guide_info] failed, kind=" + guide_id))
            {
                return null;
            }
            return datas;
        }


        public static guide_info.guide_info_data GetGuideByStepIdNGuideId(int step_id, int guide_id)
        {
            List<ZensaRix.Db.guide_info.guide_info_data> datas = null;
            // Two columns are matched at once, step_id against id and guide_id against guide_id,
            // using the same parallel-array query form as the single-column lookups.
            datas = ZensaRix.Db.guide_info.GetDataByQuery(new string[] { "id", "guide_id" }, new string[] { "=", "=" }, new string[] { Convert.ToString(step_id), Convert.ToString(guide_id) });
            if (!Logger.Assert(datas.Count > 0, "error! search table[guide_info] failed, step_id=" + step_id + " guild_id=" + guide_id))
            {
                return null;
            }
            return datas[0];
        }
		
		/// <summary>
		/// Unknown skill ids fall back to text id 5000, the same default used by CalculateShowHand.
		/// </summary>
		public static int TeamSkillID2ShowHandTextID(int id)
        {
            // Ids 201100 to 202000, in steps of 100, are mapped. The results share a text-id space
            // with CalculateShowHand(EShowHand): for example, 201900 and eFull_house both give
            // 5007, and 202000 and eFour_of_a_kind both give 5008.
            switch (id)
            {
                case 201100:
                    return 5001;
                case 201200:
                    return 5002;
                case 201300:
                    return 5003;
                case 201400:
                    return 5004;
                case 201500:
                    return 5011;
                case 201600:
                    return 5012;
                case 201700:
                    return 5013;
                case 201800:
                    return 5014;
                case 201900:
                    return 5007;
                case 202000:
                    return 5008;

            }
            return 5000;
        }

        /// <summary>
        /// All four suits of flush, straight flush and royal flush share one text id each.
        /// </summary>
        public static int CalculateShowHand(EShowHand sh)
        {
            // Example: eStraight gives 5005, one below the 5006 shared by the four flush values,
            // even though it is listed after them. Any EShowHand value not listed below gives
            // 5000.
            switch (sh)
            {
                case EShowHand.eNo_pair:
                    return 5001;
                case EShowHand.eOne_pair:
                    return 5002;
                case EShowHand.eTwo_pairs:
                    return 5003;
                case EShowHand.eThree_of_a_kind:
                    return 5004;
                case EShowHand.eFlush_diamond:
                case EShowHand.eFlush_club:
                case EShowHand.eFlush_heart:
                case EShowHand.eFlush_spade:
                    return 5006;
                case EShowHand.eFull_house:
                    return 5007;
                case EShowHand.eFour_of_a_kind:
                    return 5008;
                case EShowHand.eStraight:
                    return 5005;
                case EShowHand.eStraight_flush_diamond:
                case EShowHand.eStraight_flush_club:
                case EShowHand.eStraight_flush_heart:
                case EShowHand.eStraight_flush_spade:
                    return 5009;
                case EShowHand.eRoyal_flush_diamond:
                case EShowHand.eRoyal_flush_club:
                case EShowHand.eRoyal_flush_heart:
                case EShowHand.eRoyal_flush_spade:
                    return 5010;
            }

            return 5000;
        }

        public static EShowHand CalculateShowHand(Dictionary<int, RoleData> cardDatasDic, List<int> cards = null)
		{
            if (cardDatasDic.Count != MaxCardCount)
            {
                // Only logs; the hand is still evaluated with however many cards the dictionary
                // holds, so fewer or more than five cards go on to the evaluator unchanged.
                Logger.LogWarning("need 5 cards");
            }

            // A caller-supplied list is cleared and refilled so the caller can read back the
            // sorted card codes after the call; without a list a throwaway one is used.
            if (null != cards)
            {
                // Clearing first keeps codes left from an earlier call out of this hand, so after
                // the call the list holds exactly this dictionary's cards.
                cards.Clear();
            }
            else
            {
                cards = new List<int>();
            }

            foreach (KeyValuePair<int, RoleData> it in cardDatasDic)
            {
                // A suit and number pair that SuitNNum does not recognise becomes Card.eNone, and
                // that code is still added to the hand.
                int suit = it.Value.cardInfoData.suits;
                int num = it.Value.cardInfoData.number;
                Card card = SuitNNum(suit, num);
                cards.Add((int)card);
            }

            // Sorting happens before evaluation, so the evaluator always receives cards ordered by
            // their code divided by 10.
            cards.Sort(SortCards);
            // This calls the overload on Formula, not the one in this class, so it does not
            // recurse.
            return Formula.CalculateShowHand(cards);
        }

		/// <summary>
		/// Compares only the integer part of code / 10. For example 23 and 27 compare equal, so
		/// their relative order after List.Sort is not fixed.
		/// </summary>
		public static int SortCards(int a, int b)
		{
			int sa = a / 10;
			int sb = b / 10;
			if(sa == sb)
			{
				return 0;
			}
			else if(sa > sb)
			{
				return 1;
			}
			else if (sa < sb)
			{
				return -1;
			}
			return 0;
		}


        /// <summary>
        /// Maps a table suit (4, 3, 2, 1) and number (1 to 13) to a Card value. Each suit also
        /// accepts one specific negative number that maps to its "N" card. Any other pair gives
        /// Card.eNone.
        /// </summary>
        public static Card SuitNNum(int suit, int num)
        {
            if (suit == 4)//黑桃
            {
                // Example: suit 4 with num 11 gives Card.eSpadesJ, and suit 4 with num 14 matches
                // nothing and ends at Card.eNone. Spades alone accepts two negative numbers (-11
                // and -9), while hearts, clubs and diamonds accept -7, -5 and -3 respectively.
                if (num == 1)
                {
                    return Card.eSpadesA;
                }
                else if (num == 2)
                {
                    return Card.eSpades2;
                }
                else if (num == 3)
                {
                    return Card.eSpades3;
                }
                else if (num == 4)
                {
                    return Card.eSpades4;
                }
                else if (num == 5)
                {
                    return Card.eSpades5;
                }
                else if (num == 6)
                {
                    return Card.eSpades6;
                }
                else if (num == 7)
                {
                    return Card.eSpades7;
                }
                else if (num == 8)
                {
                    return Card.eSpades8;
                }
                else if (num == 9)
                {
                    return Card.eSpades9;
                }
                else if (num == 10)
                {
                    return Card.eSpades10;
                }
                else if (num == 11)
                {
                    return Card.eSpadesJ;
                }
                else if (num == 12)
                {
                    return Card.eSpadesQ;
                }
                else if (num == 13)
                {
                    return Card.eSpadesK;
                }
                else if (num == - 11)//不可大癞子
                {
                    return Card.eNSpades11;
                }
                else if (num == - 9)//不可小癞子
                {
                    return Card.eNSpades9;
                }
            }
            else if (suit == 3)
            {
                if (num == 1)
                {
                    return Card.eHeartA;
                }
                else if (num == 2)
                {
                    return Card.eHeart2;
                }
                else if (num == 3)
                {
                    return Card.eHeart3;
                }
                else if (num == 4)
                {
                    return Card.eHeart4;
                }
                else if (num == 5)
                {
                    return Card.eHeart5;
                }
                else if (num == 6)
                {
                    return Card.eHeart6;
                }
                else if (num == 7)
                {
                    return Card.eHeart7;
                }
                else if (num == 8)
                {
                    return Card.eHeart8;
                }
                else if (num == 9)
                {
                    return Card.eHeart9;
                }
                else if (num == 10)
                {
                    return Card.eHeart10;
                }
                else if (num == 11)
                {
                    return Card.eHeartJ;
                }
                else if (num == 12)
                {
                    return Card.eHeartQ;
                }
                else if (num == 13)
                {
                    return Card.eHeartK;
                }
                else if (num == - 7)//不可癞子
                {
                    return Card.eNHeart7;
                }
            }
            else if (suit == 2)
            {
                if (num == 1)
                {
                    return Card.eClubA;
                }
                else if (num == 2)
                {
                    return Card.eClub2;
                }
                else if (num == 3)
                {
                    return Card.eClub3;
                }
                else if (num == 4)
                {
                    return Card.eClub4;
                }
                else if (num == 5)
                {
                    return Card.eClub5;
                }
                else if (num == 6)
                {
                    return Card.eClub6;
                }
                else if (num == 7)
                {
                    return Card.eClub7;
                }
                else if (num == 8)
                {
                    return Card.eClub8;
                }
                else if (num == 9)
                {
                    return Card.eClub9;
                }
                else if (num == 10)
                {
                    return Card.eClub10;
                }
                else if (num == 11)
                {
                    return Card.eClubJ;
                }
                else if (num == 12)
                {
                    return Card.eClubQ;
                }
                else if (num == 13)
                {
                    return Card.eClubK;
                }
                else if(num == - 5)//不可癞子
                {
                    return Card.eNClub5;
                }
            }
            else if (suit == 1)
            {
                if (num == 1)
                {
                    return Card.eDiamondA;
                }
                else if (num == 2)
                {
                    return Card.eDiamond2;
                }
                else if (num == 3)
                {
                    return Card.eDiamond3;
                }
                else if (num == 4)
                {
                    return Card.eDiamond4;
                }
                else if (num == 5)
                {
                    return Card.eDiamond5;
                }
                else if (num == 6)
                {
                    return Card.eDiamond6;
                }
                else if (num == 7)
                {
                    return Card.eDiamond7;
                }
                else if (num == 8)
                {
                    return Card.eDiamond8;
                }
                else if (num == 9)
                {
                    return Card.eDiamond9;
                }
                else if (num == 10)
                {
                    return Card.eDiamond10;
                }
                else if (num == 11)
                {
                    return Card.eDiamondJ;
                }
                else if (num == 12)
                {
                    return Card.eDiamondQ;
                }
                else if (num == 13)
                {
                    return Card.eDiamondK;
                }
                else if (num == -3)//不可癞子
                {
                    return Card.eNDiamond3;
                }
            }
            // Reached for a suit outside 1 to 4, a number of 0 or above 13, or a negative number
            // that belongs to a different suit, for example suit 1 with -5.
            return Card.eNone;
        }


        /***
       * 排序
       * **/
        public static void BubbleSort(ref int[] list)
        {
            // This is a descending selection-style swap rather than adjacent bubbling. After the
            // pass for i, list[i] holds the largest code / 10 found from i onward. The ref is not
            // needed because the sort works in place on the array contents.
            for (int i = 0; i < list.Length; i++)
            {
                for (int j = i; j < list.Length; j++)
                {
                    // sa is recomputed on every inner step because list[i] changes after a swap.
                    // Example: [13, 52, 27] gives [52, 13, 27] at i=0, j=1 (1 < 5), no swap at j=2
                    // (5 vs 2), then [52, 27, 13] at i=1, j=2 (1 < 2).
                    int sa = list[i] / 10;
                    int sb = list[j] / 10;
                    // Equal code / 10 values are never swapped, so codes in the same group of ten
                    // stay in their current order relative to each other.
                    if (sa < sb)
                    {
                        int temp = list[i];
                        list[i] = list[j];
                        list[j] = temp;
                    }
                }
            }
        }


        public static form_list.form_list_data GetFormListByPlayerForm(playerForm pf)
        {

            // Copies five fields from the player form into a new table row; any other field of
            // form_list_data keeps its default value.
            return new ZensaRix.Db.form_list.form_list_data()
            {

                form_id = pf.form_id,

                card_id = pf.card_id,

                pos_x = pf.pos_x,

                pos_z = pf.pos_z,

                idx = pf.idx,

            };
        }

        public static ZensaRix.Db.pve_form_info.pve_form_info_data GetPveFormInfoByTveForm(ZensaRix.Db.tve_form_info.tve_form_info_data data)
        {
            // A field-by-field copy into a new pve row, except for star, which is always set to 1
            // whatever the source row holds.
            return new ZensaRix.Db.pve_form_info.pve_form_info_data()
            {

                id = data.id,
                level_id = data.level_id,
                hero_id = data.hero_id,
                pos_x = data.pos_x,
                pos_z = data.pos_z,
                card_id = data.card_id,
                suits = data.suits,
                num = data.num,
                level = data.level,
                quality = data.quality,
                grade = data.grade,
                star = 1,
                status = data.status,
                wave = data.wave,
                show_type = data.show_type,
                skill_order = data.skill_order,

            };

        }

        public static List<RoleData> GetBattleTeamByType(int type)
        {
            // A missing or empty role list is asserted and returns null, while every other early
            // exit returns a list. Callers must therefore handle both null and an empty list.
            if (null == LocalUserData.GetInstance().roleDatas || 
				0 >= LocalUserData.GetInstance().roleDatas.Count || 
				0 == LocalUserData.GetInstance().roleDatas.Count)
            {
                // Assert is given false here, so it always reports before the method returns null.
                Logger.Assert(false, "roleData batltleTeam null!!");
                return null;
            }

            List<RoleData> rdlist = new List<RoleData>();

			// The glory formation is read from the activity's own form list rather than from
			// formDatasDic.
			if ((int)FormationType.eDott == type)
			{
				return GetGloryForms();
			}

            if (!LocalUserData.GetInstance().formDatasDic.ContainsKey(type))
            {
                Logger.LogWarning("LocalUserData.GetInstance ().formDatasDic not contains key,key=" + type);
                // Returns the empty rdlist created above rather than null, so an unknown formation
                // type and an empty formation look the same to the caller.
                return rdlist;
            }

            // The dictionary's iteration order does not matter, because the collected list is
            // sorted by page before it is returned.
            Dictionary<int, FormListData> alllist = LocalUserData.GetInstance().formDatasDic[type];
            RoleData rd = null;
            foreach (KeyValuePair<int, FormListData> item in alllist)
            {
				// Entries with idx below 1, or whose card is not owned, are skipped.
				if (null == item.Value || 1 > item.Value.formListData.idx || !LocalUserData.GetInstance().roleDatasDic.ContainsKey(item.Value.formListData.card_id))
				{
					continue;
				}
					
                rd = LocalUserData.GetInstance().roleDatasDic[item.Value.formListData.card_id];
				// page is written onto the shared RoleData instance from roleDatasDic. The latest
				// team lookup overwrites it for every other holder of that object.
				rd.page = item.Value.formListData.idx;
				rdlist.Add(rd);
            }

            // Members are ordered by their formation slot, idx.
            rdlist.Sort(SortByFormIndex);
            return rdlist;
        }

        public static List<RoleData> GetBattleTeam()
        {
            // Uses the currently selected formation type, so when that type is the glory one this
            // call also goes through GetGloryForms.
            return GetBattleTeamByType((int)LocalUserData.GetInstance().curFormationtype);
        }

		private static int SortByFormIndex(RoleData rd1 , RoleData rd2)
		{
			// Ascending by page. Equal pages compare as 0, and List.Sort is not stable, so members
			// sharing a page may come back in either order.
			if(rd1.page > rd2.page)
			{
				return 1;
			}
			else if(rd2.page > rd1.page)
			{
				return -1;
			}
			return 0;
		}

        public static List<RoleData> GetGloryForms()
        {
            List<RoleData> dataList = null;
            // The SortedList keeps its entries ordered by key, so the output follows grid-key
            // order.
            SortedList list = LocalUserData.GetInstance().GameActInstance.GetDottForms();
            dataList = new List<RoleData>();
            FormListData fData = null;
            RoleData tmpData = null;

            // A null form list gives an empty list, not null, unlike the null returned for a
            // missing role list in GetBattleTeamByType.
            if (null == list)
            {
                return dataList;
            }

            // e holds Count once; the SortedList is only read inside the loop, so the cached count
            // stays correct.
            for (int i = 0, e = list.Count; i < e; ++i)
            {
                // GetByIndex returns object, and the cast throws InvalidCastException if a stored
                // value is not a FormListData.
                fData = (FormListData)list.GetByIndex(i);
                if (null == fData)
                {
                    continue;
                }
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fData.formListData.card_id))
                {
					// An unowned card is asserted and skipped, so the result can hold fewer
					// entries than the form list has.
					Logger.Assert(false, " cardListId not has card,  index:" + fData.formListData.card_id);
                    continue;
                }
                else
                {
                    tmpData = LocalUserData.GetInstance().roleDatasDic[fData.formListData.card_id];
                }
                //荣耀阵型以格子Key为起始坐标,需与FormList坐标区分
                tmpData.page = (int)list.GetKey(i);
                dataList.Add(tmpData);
            }
            return dataList;
        }

        /// <summary>
        /// Nulls sort last. A card with no activity status sorts after the other card, and the
        /// second card is checked only if the first has a status.
        /// </summary>
        public static int SortedCardsByGlory(RoleData rd1, RoleData rd2)
        {
            if (null == rd1)
            {
                return 1;
            }
            if (null == rd2)
            {
                return -1;
            }
            int r1 = 0;
            int r2 = 0;
            //排序时，死亡的排在存活的后面,如果相等继续比较.
            CardBattleStatus cardDottStatus= LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(rd1.cardListData.id);
            if(null == cardDottStatus)
            {
                return 1;
            }
            r1 = cardDottStatus.gForm.hero_hp;
            cardDottStatus = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(rd2.cardListData.id);
            if (null == cardDottStatus)
            {
                return -1;
            }
            r2 = cardDottStatus.gForm.hero_hp;
            // When exactly one card has 0 hp, that card sorts after the living one. When both are
            // alive or both are dead, the order falls through to number, then to the normal order.
            if (0 != r1 || 0 != r2)
            {
                // Example: with r1 = 0 and r2 = 50, rd1 sorts after rd2 and 1 is returned. With r1
                // = 0 and r2 = 0, the outer check fails and the number comparison decides.
                if (0 == r1)
                {
                    return 1;
                }
                if (0 == r2)
                {
                    return -1;
                }
            }
            int level = SortRoleDatasByNumber(rd1, rd2);
            // SortRoleDatasByNormal is called only when the number comparison returns 0, so it
            // acts as the last tie-breaker.
            return 0 == level ? SortRoleDatasByNormal(rd1, rd2) : level;
        }

        public static Dictionary<int, RoleData> GetGloryFormRdDic()
        {
            Dictionary<int, RoleData> dataList = null;
            SortedList list = LocalUserData.GetInstance().GameActInstance.GetDottForms();
            // Walks the same glory form list as GetGloryForms, but returns a dictionary keyed by
            // grid key, and page is set to the 1-based position rather than the key.
            dataList = new Dictionary<int, RoleData>();
            FormListData fData = null;
            RoleData tmpData = null;

            if (null == list)
            {
                return dataList;
            }

            for (int i = 0, e = list.Count; i < e; ++i)
            {
                fData = (FormListData)list.GetByIndex(i);
                if (null == fData)
                {
                    continue;
                }
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fData.formListData.card_id))
                {
                    Logger.Assert(false, " fData.card_id:" +fData.formListData.card_id + " not found card for this id! ");
                    continue;
                }
                else
                {
                    // This is the cached RoleData from roleDatasDic, so the page written below
                    // replaces whatever GetGloryForms or a team lookup stored there earlier.
                    tmpData = LocalUserData.GetInstance().roleDatasDic[fData.formListData.card_id];
                }
                //荣耀阵型以格子Key为起始坐标,需与FormList坐标区分
                tmpData.page = i + 1;
                // Dictionary.Add throws on a duplicate key. The keys come from the SortedList,
                // which already keeps them unique.
                dataList.Add((int)list.GetKey(i), tmpData);
            }
            return dataList;
        }

        public static int GetCardIdBySoulCardId(int id)
        {
            all_cards_info.all_cards_info_data allCardInfo = GetAllCardsInfoById(id);
            if (null == allCardInfo)
            {
                // -1 marks that there is no all_cards_info row for the id; a found row returns its
                // whole_card_id unchanged.
                return -1;
            }
            return allCardInfo.whole_card_id;
        }

        public static card_list.card_list_data GetCardListById(int id)
        {
            // Id 0 yields an empty card_list_data instead of null, so an unset slot can still be
            // read.
            if (0 == id)
            {
                return new card_list.card_list_data();
            }

            if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(id))
            {
                // Any other unknown id asserts and returns null, so id 0 is the only input that
                // gets a non-null value without an owned card.
                Logger.Assert(false, "not found cardlist for id " + id);
                return null;
            }
            // Returns the cardListData reference held by the cached RoleData, so changes made
            // through the result change the cached role as well.
            return LocalUserData.GetInstance().roleDatasDic[id].cardListData;
        }

        /// <summary>
        /// 根据统一类型返回相应角色信息
        /// </summary>
        /// <returns>The role data by card info.</returns>
        /// <param name="data">Data.根据类型,物品合成需求需考虑卡牌,碎片两类型表示</param>
        public static RoleData GetRoleDataByCardInfo(all_cards_info.all_cards_info_data data, itemInfo aItemInfo)
        {
            if ((int)CardType.CARD == data.card_type)//钻石卡
            {
                // Whole cards use their own card_id, with count 0 and the flag pair 1, 1.
                return GetRoleDataByAllCardsInfo(data.card_id, data.star, data.hero_id, data.army_id, data.quality, 0, 1, 1);
            }

            else if ((int)CardType.SOULSTONE == data.card_type)//碎片卡
            {
                // Soul-stone cards resolve to their whole card and carry the item count. aItemInfo
                // is read only on this branch, so it may be null for whole cards.
                return GetRoleDataByAllCardsInfo(data.whole_card_id, data.star, data.hero_id, data.army_id, data.quality, aItemInfo.num, 0, 1);
            }

            else //未考虑其它type方式
            {
                // Any card_type other than whole card or soul stone gives null, so callers must
                // check the result before using it.
                return null;
            }

        }

    }
}
