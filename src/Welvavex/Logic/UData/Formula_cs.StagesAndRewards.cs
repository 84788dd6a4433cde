/*
 * Gathers helper routines that read config tables through ZensaRix.Db and player state through the
 * LocalUserData and WelfareAwardData singletons, then return values for screens and battle setup.
 * The PvP stage helpers share one base calculation: GetPvpStageOutcome turns the stored outcome
 * and the time elapsed on the Clock into a capped amount, and the raid, total and remaining-time
 * helpers all build on it. Map reward boxes are read by turning a box type into a column prefix,
 * building column names from it and reading those fields through reflection in GetSpeColValue. The
 * remaining methods are table lookups, sort comparers and small UI helpers.
 */
using System;
using System.Collections.Generic;
using ZensaRix.MLan;
using ZensaRix.Util;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 游戏逻辑中 全局 的 辅助流程
    /// </summary>
    public partial class Formula_cs
    {
        #region logic functions

        /// <summary>
        /// 获取未拥有的魂卡列表
        /// </summary>
        /// <param name="souls_output">输出列表</param>
        /// <param name="souls_input">已拥有的角色</param>
        /// <param name="filterType">筛选类型</param>
        public static void GetZeroSoulCards(ref List<CardZeroSoulUserData> souls_output, List<RoleData> souls_input, int filterType)
        {
            // The caller's list is cleared and refilled, so souls_output must already exist and
            // anything it held is lost.
            souls_output.Clear();
            List<all_cards_info.all_cards_info_data> cardList = new List<all_cards_info.all_cards_info_data>();
            // The filter picks which rows are candidates. Each row's card_id is then mapped to the
            // full card record through the player's cardGet_CardId dictionary, so the checks below
            // use that record and not the filter row.
            List<all_cards_info.all_cards_info_data> filterList = GetFilterSoulListInfo(filterType);
            foreach (all_cards_info.all_cards_info_data filterData in filterList)
            {
                cardList.Add(LocalUserData.GetInstance().cardGet_CardId[filterData.card_id]);
            }
            // A card counts as owned when any role in souls_input has the same card_id. This is a
            // linear scan per card, so the cost grows with cards times roles.
            foreach (all_cards_info.all_cards_info_data cardData in cardList)
            {
                bool owned = false;
                foreach (RoleData role in souls_input)
                {
                    if (role.cardListData.card_id == cardData.card_id)
                    {
                        owned = true;
                        break;
                    }
                }
                if (owned) continue;
                // An unowned card is listed only if it has a hero (hero_id not 0) and is marked
                // available (available == 1). Other unowned cards are left out without any
                // message.
                if (cardData.hero_id != 0 && cardData.available == 1)
                {
                    CardZeroSoulUserData soul = new CardZeroSoulUserData();
                    soul._data = cardData;
                    souls_output.Add(soul);
                }
            }
            // The result is sorted by SortCardZeroSouls, so the order is ascending num first and
            // ascending suits second.
            if (souls_output.Count > 0)
            {
                souls_output.Sort(SortCardZeroSouls);
            }
        }

        /// <summary>
        /// 魂卡排序 先按数量 再按花色
        /// </summary>
        public static int SortCardZeroSouls(CardZeroSoulUserData left, CardZeroSoulUserData right)
        {
            // A comparer for List.Sort that gives ascending order by num, with suits breaking
            // ties. For example, num 3 against num 5 gives -1, so the card with num 3 comes first.
            // Equal num and suits give 0.
            int leftNum = left._data.num;
            int rightNum = right._data.num;
            if (leftNum > rightNum) return 1;
            if (leftNum < rightNum) return -1;
            if (left._data.suits > right._data.suits) return 1;
            if (left._data.suits < right._data.suits) return -1;
            return 0;
        }

        //通过数据的类型和星级的到数据的Extend（消耗的魂值等信息）
        public static ZensaRix.Db.skill_active_info_data_Extend GetSkillActiveInfoData_Extend(RoleData rd, ZensaRix.Db.skill_info.skill_info_data aSkillData)
        {
            // Uses the card's star for the lookup.
            int star = rd.cardListData.star;

            // The result is looked up at the card's current star, so raising the star changes
            // which active-skill row is returned.
            return GetActiveSkillByDataAndStar(aSkillData, star);
        }

        //通过数据的类型和星级的到数据的Extend（消耗的魂值等信息）
        public static ZensaRix.Db.skill_active_info_data_Extend GetSkillActiveInfoData_Extend_Team(ZensaRix.Db.skill_info.skill_info_data aSkillData)
        {
            // A team skill has no RoleData to read a star from, so the lookup always uses star 1.
            int star = 1;

            return GetActiveSkillByDataAndStar(aSkillData, star);
        }

        //通过数据的类型和星级的到数据的Extend（消耗的魂值等信息）
        public static ZensaRix.Db.skill_active_info_data_Extend GetSkillActiveInfoData_ExtendNext(RoleData rd, ZensaRix.Db.skill_info.skill_info_data aSkillData)
        {
            // The star is raised on the shared cardListData itself and is lowered again before the
            // method returns. Anything the calls in between read from rd.cardListData sees the
            // raised star. The returned row is the one for star + 1.
            int star = rd.cardListData.star + 1;
            rd.cardListData.star = star;
            card_list.card_list_data newrd = new card_list.card_list_data();
            card_list.card_list_data oldrd = new card_list.card_list_data();
            // The copy is made after the star was raised, so oldrd also holds the raised star.
            // newrd comes from GetNewCardListAfterPropertyUp on the same raised data.
            ValueCopy(rd.cardListData, oldrd);
            GetNewCardListAfterPropertyUp(rd.cardListData, rd.roleHeroInfo, rd.cardInfoData, Role.CoDef.ETeamType.eHero, ref newrd);
            ProCardListProperty(oldrd, newrd);
            // This puts the star back to the value it had on entry, so the caller's RoleData keeps
            // its star. The property work above runs before this restore.
            rd.cardListData.star = star - 1;

            return GetActiveSkillByDataAndStar(aSkillData, star);
        }

        /// <summary>
        /// 国战关卡刷新花费
        /// </summary>
        /// <param name="stageData"></param>
        /// <param name="amount"></param>
        /// <param name="moneyType"></param>
        /// <returns></returns>
        public static ELogicErrorCode GetPvpStageRefreshMoney(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            // The outputs are zeroed first, so a failed lookup returns 0 and eNone along with the
            // error code.
            amount = 0; moneyType = EMoneyType.eNone;
            int refreshTimes = stageData.pvpStageListData.refresh_times;
            // The cost row for the next refresh is the spend_info row with type ePvpMap and obj
            // equal to refresh_times + 1. For example, with refresh_times 2 the query matches obj
            // "3".
            var spendList = ZensaRix.Db.spend_info.GetDataByQuery(
                new string[] { "type", "obj" },
                new string[] { "=", "=" },
                new string[] { ((int)ESpendSysType.ePvpMap).ToString(), (refreshTimes + 1).ToString() });
            // A null or empty query result goes through Logger.Assert and returns eDataError. Only
            // the first matching row is used.
            if (!Logger.Assert(spendList != null && spendList.Count > 0, "error! spend_info not found type=" + ESpendSysType.ePvpMap.ToString() + " obj=" + (refreshTimes + 1).ToString())) return ELogicErrorCode.eDataError;
            var spendData = spendList[0];
            amount = spendData.item_num;
            moneyType = (EMoneyType)spendData.item_type;
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// 获取国战关卡当前的产出 (IndulgeRatio)
        /// </summary>
        /// <param name="stageData"></param>
        /// <returns></returns>
        public static int GetPvpStageOutcome(StageListData stageData)
        {
            // A convenience overload that drops the money type and the error code and returns only
            // the amount.
            int amount = 0;
            EMoneyType moneyType = EMoneyType.eNone;
            GetPvpStageOutcome(stageData, out amount, out moneyType);
            return amount;
        }

        /// <summary>
        /// 获取国战关卡当前的产出 (IndulgeRatio)
        /// </summary>
        /// <param name="stageData"></param>
        /// <returns></returns>
        public static ELogicErrorCode GetPvpStageOutcome(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            // The money type comes from the stage's output_type. Only gold and diamond map to a
            // money type; anything else becomes eNone.
            moneyType = StageOutputType2MoneyType((EStageOutputType)stageData.stageInfoData.output_type);
            int outcome = stageData.pvpStageListData.outcome;
            int refillDuration = stageData.pvpStageListData.refill_duration;
            int output_num = stageData.stageInfoData.output_num;
            int output_period = stageData.stageInfoData.output_period;
            // Elapsed time is measured from stageData.outcomeStartTime on the
            // realtime-since-startup clock, so both values must be on that same clock.
            float curTime = Clock.GetInstance().GetRealtimeSinceStartup();
            int timePass = (int)(curTime - stageData.outcomeStartTime);
            // Each full output period (in minutes, times 60 seconds) since outcomeStartTime, with
            // refill_duration added, adds output_num. Integer division drops the partial period.
            // For example, outcome 10, refill 30, 90 seconds passed, period 2 (120 s) and
            // output_num 5 give 10 + (120 / 120) * 5 = 15. output_period must be positive because
            // it divides.
            int newOutcome = outcome + (timePass + refillDuration) / (output_period * 60) * output_num;
            // The amount is capped at output_capacity before it is converted, so the conversion
            // below never sees more than the capacity.
            newOutcome = newOutcome > stageData.stageInfoData.output_capacity ? stageData.stageInfoData.output_capacity : newOutcome;
            // The capped amount goes through IndulgeFactory.ChangeWithIndulge, and the float
            // result is truncated to an int. Every caller of this method therefore receives the
            // converted value.
            amount = (int)IndulgeFactory.GetInstance().ChangeWithIndulge(newOutcome); /// 上报之前经IndulgeFactory转换
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// 获取产出下次增加的距离的时间(s)
        /// <para>(must succeed) 如果已经到达上限，或者获取不到数据,返回0</para>
        /// </summary>
        /// <param name="stageData"></param>
        /// <returns></returns>
        public static int GetOutcomeRemainTime(StageListData stageData)
        {
            // Any positive current outcome makes this return 0. A countdown is computed only while
            // the stage's outcome is 0 or less.
            if (GetPvpStageOutcome(stageData) > 0)
            {
                return 0;
            }
            int maxTime = stageData.stageInfoData.output_period * 60;
            // This is the time already counted into the current period, in seconds:
            // refill_duration plus the seconds since outcomeStartTime.
            int currentTime = stageData.pvpStageListData.refill_duration + ((int)Clock.GetInstance().GetRealtimeSinceStartup() - stageData.outcomeStartTime);
            // The remaining time is the period length minus that count, clamped at 0. For example,
            // period 2 (120 s), refill 30 and 50 seconds elapsed give 120 - 80 = 40.
            int newTime = maxTime - currentTime;
            if (newTime < 0) { newTime = 0; }
            return newTime;
        }

        /// <summary>
        /// 推图npc产出类型 -> 货币类型
        /// </summary>
        /// <param name="srcType"></param>
        /// <returns></returns>
        public static EMoneyType StageOutputType2MoneyType(EStageOutputType srcType)
        {
            // Output types other than gold and diamond fall to the default branch and give eNone.
            EMoneyType type = EMoneyType.eNone;
            switch (srcType)
            {
                case EStageOutputType.eGold:
                    type = EMoneyType.eGold;
                    break;
                case EStageOutputType.eDiamond:
                    type = EMoneyType.eDiamond;
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// 获取国战关卡可掠夺产出量
        /// </summary>
        /// <param name="stageData"></param>
        /// <returns></returns>
        public static int GetPvpStageCanBeRaid(StageListData stageData)
        {
            // A convenience overload that drops the money type and the error code and returns only
            // the raidable amount.
            int amount = 0;
            EMoneyType moneyType = EMoneyType.eNone;
            GetPvpStageCanBeRaid(stageData, out amount, out moneyType);
            return amount;
        }

        /// <summary>
        /// 获取国战关卡可掠夺产出量
        /// </summary>
        /// <param name="stageData"></param>
        /// <returns></returns>
        public static ELogicErrorCode GetPvpStageCanBeRaid(StageListData stageData, out int amount, out EMoneyType moneyType)
        {
            amount = 0; moneyType = EMoneyType.eNone;
            int outcome = 0;
            // The base is the current outcome after the IndulgeFactory conversion, so the raid
            // ratio is applied to the converted amount.
            ELogicErrorCode succeed =  GetPvpStageOutcome(stageData, out outcome, out moneyType);
            if (succeed != ELogicErrorCode.eSucceed) return succeed;
            // The ratios come from mine_config_info row id 1. If that row is missing, the method
            // asserts and returns eDataError, and the amount stays 0.
            var configData = ZensaRix.Db.mine_config_info.GetDataById(1);
            if (configData == null) { Logger.Assert(false, "error! mine_config_info no data found!"); return ELogicErrorCode.eDataError; }
            int outcomeRatio = 0;
            // Gold and diamond each have their own percentage. Any other money type leaves the
            // ratio at 0, so the raidable amount is 0.
            switch (moneyType)
            {
                case EMoneyType.eGold:
                    outcomeRatio = configData.gold_get_ratio;
                    break;
                case EMoneyType.eDiamond:
                    outcomeRatio = configData.diamond_get_ratio;
                    break;
                case EMoneyType.eNone:
                default:
                    break;
            }
            // The ratio is a percentage and the result is truncated toward zero. For example,
            // outcome 200 with ratio 30 gives 60.
            int newOutcome = (int)(outcome * (float)outcomeRatio / 100.0f);
            amount = newOutcome;
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// 国战关卡总产出量(IndulgeRatio)
        /// </summary>
        /// <param name="outcomeGold"></param>
        /// <param name="outcomeGem"></param>
        /// <returns></returns>
        public static ELogicErrorCode GetPvpStageAllOutcome(out int outcomeGold, out int outcomeGem)
        {
            outcomeGold = 0; outcomeGem = 0;
            List<StageListData> stageList = LocalUserData.GetInstance().GetPvpStageArray();
            // The gold and gem totals start at 0 and only grow, and the method always reports
            // success.
            for (int i = 0, iMax = stageList.Count; i < iMax; i++)
            {
                StageListData stage = stageList[i];
                // Only stages whose status is 1 are counted. Stages with any other status add
                // nothing.
                if (stage.pvpStageListData.status != 1) continue;
                int amount = 0;
                EMoneyType moneyType = EMoneyType.eNone;
                GetPvpStageOutcome(stageList[i], out amount, out moneyType);
                // Each stage's amount is added to the gold or gem total according to its money
                // type. Other types are ignored.
                switch (moneyType)
                {
                    case EMoneyType.eGold:
                        outcomeGold += amount;
                        break;
                    case EMoneyType.eDiamond:
                        outcomeGem += amount;
                        break;
                    default:
                        break;
                }
            }
            return ELogicErrorCode.eSucceed;
        }


        /// <summary>
        /// 服务器时间(秒)转换为本地时区的DateTime
        /// </summary>
        /// <returns></returns>
        public static DateTime GetLongToDateTime(Int64 serverTimeLong)
        {
            // Seconds after the Unix epoch are shifted by timeZoneHour hours and converted to
            // ticks at 10,000,000 per second. For example, 3600 with timeZoneHour 8 gives nine
            // hours after the epoch. The DateTime is built from raw ticks, so its Kind is
            // Unspecified.
            DateTime dt1970 = new DateTime(1970, 1, 1);
            Int64 newTimeLong = (serverTimeLong + timeZoneHour * 60 * 60) * 10000000 + dt1970.Ticks;
            DateTime dtNow = new DateTime(newTimeLong);
            return dtNow;
        }

        public static bool IsLimitStageOpen(int actId, bool showMsg)
        {
            // An activity id that is missing from ActivityDataDic, or whose entry is null, counts
            // as not open, and no message is shown.
            if (!LocalUserData.GetInstance().GameActInstance.ActivityDataDic.ContainsKey(actId) || LocalUserData.GetInstance().GameActInstance.ActivityDataDic[actId] == null)
                return false;

            validModules moudleInfo = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[actId].validInfo;
            if (moudleInfo == null)
                return false;

            // The activity counts as open only when validInfo.open equals 1.
            bool isOpen = (1 == moudleInfo.open);
            // The tip is shown only when the caller asks for it and the activity is closed. An
            // open activity never shows a message.
            if (showMsg)
            {
                if (!isOpen)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(70238), EMsgBoxType.eTips);//"活动时间未到。"
                }
            }

            return isOpen;
        }

        //数字跳动
        public static int SetLabelDance(UILabel label, int num)
        {
            int status = 0;
            // The label needs an IncreaseNumber component. Without one, a warning is logged and 0
            // is returned.
            IncreaseNumber dance = label.GetComponent(typeof(IncreaseNumber)) as IncreaseNumber;
            if (dance == null)
            {
                Logger.LogWarning("Error: label not fount IncreaseNumber");
                return status;
            }
            int lastLabel = 0;
            // The label's current text is the start value. Plain numbers parse directly. Text such
            // as "35/100" falls back to the part before the first '/', which gives 35.
            if (!int.TryParse(label.text, out lastLabel))
            {
                string[] s = label.text.Split('/');
                if (s != null && s.Length > 0)
                {
                    if (!int.TryParse(s[0], out lastLabel))
                    {
                        Logger.LogWarning("Error: label text convert int error;label.text=" + label.text);
                        return status;
                    }
                }
                else
                {
                    Logger.LogWarning("Error: label text convert int error;label.text=" + label.text);
                    return status;
                }
            }
            // When the target equals the number already shown, nothing is animated and 0 is
            // returned. Otherwise the result of SetNumberInfo is returned as an int.
            if (lastLabel != num)
            {
                status = (int)dance.SetNumberInfo(num, lastLabel);
            }
            return status;
        }

        public static int GetPassiveSkillIdByShowHandType(EShowHand sh)
        {
            // Each show hand maps to one passive skill id. Any other value asserts and returns 0.
            int id = 0;
            if (sh == EShowHand.eNo_pair)
                id = (int)EPassiveSkill.eNoPairAct;
            else if (sh == EShowHand.eOne_pair)
                id = (int)EPassiveSkill.eOnePairAct;
            else if (sh == EShowHand.eTwo_pairs)
                id = (int)EPassiveSkill.eTwoPairsAct;
            else if (sh == EShowHand.eThree_of_a_kind)
                id = (int)EPassiveSkill.eThreeKindAct;
            else if (sh == EShowHand.eStraight)
                id = (int)EPassiveSkill.eStraightFlushAct;
            else if (sh == EShowHand.eFull_house)
                id = (int)EPassiveSkill.eFullHouseAct;
            else if (sh == EShowHand.eFlush_diamond)
                id = (int)EPassiveSkill.eDiamondFlushAct;
            else if (sh == EShowHand.eFlush_club)
                id = (int)EPassiveSkill.eClubFlushAct;
            else if (sh == EShowHand.eFlush_heart)
                id = (int)EPassiveSkill.eHeartFlushAct;
            else if (sh == EShowHand.eFlush_spade)
                id = (int)EPassiveSkill.eSpadeFlushAct;
            else if (sh == EShowHand.eFour_of_a_kind)
                id = (int)EPassiveSkill.eFullKindAct;
            else if (sh == EShowHand.eStraight_flush_diamond)
                id = (int)EPassiveSkill.eDiamondFlushAct2;
            else if (sh == EShowHand.eStraight_flush_club)
                id = (int)EPassiveSkill.eClubFlushAct2;
            else if (sh == EShowHand.eStraight_flush_heart)
                id = (int)EPassiveSkill.eHeartFlushAct2;
            else if (sh == EShowHand.eStraight_flush_spade)
                id = (int)EPassiveSkill.eSpadeFlushAct2;
            else if (sh == EShowHand.eRoyal_flush_diamond)
                id = (int)EPassiveSkill.eDiamondFlushAct3;
            else if (sh == EShowHand.eRoyal_flush_club)
                id = (int)EPassiveSkill.eClubFlushAct3;
            else if (sh == EShowHand.eRoyal_flush_heart)
                id = (int)EPassiveSkill.eHeartFlushAct3;
            else if (sh == EShowHand.eRoyal_flush_spade)
                id = (int)EPassiveSkill.eSpadeFlushAct3;
            else
                ZensaRix.Util.Logger.Assert(false, "error! unknown EShowHand[" + sh + "]");
            return id;
        }

        /// <summary>
        /// 通过技能解锁卡牌基础属性
        /// </summary>
        /// <param name="pro"></param>
        public static void GetPassiveSkillPro(RoleData baseData, ref card_list.card_list_data pro)
        {
            // A missing RoleData, hero info or card list leaves pro untouched. The method does not
            // create pro in that case.
            if (baseData == null || baseData.roleHeroInfo == null || baseData.cardListData == null)
                return;

            // A null pro is replaced with a fresh record. An existing one is added to with +=, so
            // the caller's values are kept and the bonuses are stacked on top.
            if (pro == null)
            {
                pro = new card_list.card_list_data();
            }

            card_list.card_list_data card = baseData.cardListData;
            // The three passive skill slots are read from the hero (skill_id3 to skill_id5), and
            // each one is paired by index with the card's matching skill level.
            int[] skillIds = new int[] { baseData.roleHeroInfo.skill_id3, baseData.roleHeroInfo.skill_id4, baseData.roleHeroInfo.skill_id5 };
            int[] skillLevels = new int[] { card.skill3_level, card.skill4_level, card.skill5_level };
            // Enhance values are in ten-thousandths: 500 means 5%. num multiplies each bonus and
            // is fixed at 1 here.
            float f = 10000.0f;
            int num = 1;

            ZensaRix.Db.skill_info.skill_info_data skillData = null;
            ZensaRix.Db.skill_info.skill_info_data skillInfo = null;
            for (int i = 0, iMax = skillIds.Length; i < iMax; i++)
            {
                // An empty slot, meaning a null skill or id 0, is skipped. A skill whose
                // unlock_level is above the card's level returns at once, so the slots after it
                // add nothing either.
                skillData = GetSkillInfoByID(skillIds[i]);
                //技能数据为空或无技能跳过
                if (skillData == null || skillData.id == 0) continue;
                //判断角色等级是否到解锁等级
                if (card.level < skillData.unlock_level) return;
                // skillInfo is filled with the skill's values at this slot's level. The bonuses
                // below read those per-level values, not skillData.
                GetSkillInfoResult(skillData, skillLevels[i], ref skillInfo);
                if (skillData.status_effect == 23)//被动
                {
                    // Each stat gains base × enhance / 10000 + flat add, truncated to an int. For
                    // example, ph_atk 1000, enhance 500 and add 20 give 1000 × 0.05 + 20 = 70.
                    // Skills whose status_effect is not 23 add nothing.
                    pro.ph_atk += (int)((card.ph_atk * (skillInfo.ph_atk_enhance / f)) + skillInfo.ph_atk_add) * num;
                    pro.ph_def += (int)((card.ph_def * (skillInfo.ph_def_enhance / f)) + skillInfo.ph_def_add) * num;
                    pro.mg_atk += (int)((card.mg_atk * (skillInfo.mg_atk_enhance / f)) + skillInfo.mg_atk_add) * num;
                    pro.mg_def += (int)((card.mg_def * (skillInfo.mg_def_enhance / f)) + skillInfo.mg_def_add) * num;
                    pro.hit_rate += (int)((card.hit_rate * (skillInfo.hit_rate_enhance / f)) + skillInfo.hit_rate_add) * num;
                    pro.crit += (int)((card.crit * (skillInfo.crit_enhance / f)) + skillInfo.crit_add) * num;
                    pro.dodge += (int)((card.dodge * (skillInfo.dodge_enhance / f)) + skillInfo.dodge_add) * num;
                    pro.anti_crit += (int)((card.anti_crit * (skillInfo.anti_crit_enhance / f)) + skillInfo.anti_crit_add) * num;
                    pro.hp += (int)((card.hp * (skillInfo.hp_enhance / f)) + skillInfo.hp_add) * num;
                }
            }

        }

        /// <summary>
        /// 获取技能描述属性
        /// </summary>
        /// <param name="proIn">card_list</param>
        /// <param name="pro">输出属性</param>
        /// <param name="skillData">技能参数表</param>
        public static void GetSkillPro(card_list.card_list_data baseData, ref float[] pro, ZensaRix.Db.skill_info.skill_info_data skillData)
        {
            // An existing array is reused and must have at least 5 slots. A null one is replaced
            // with a new 5-slot array.
            if (pro == null)
            {
                pro = new float[5];//依次 为血 物攻 法攻 物防 法防
            }

            // The active-skill row is chosen by the card's star, the same lookup the
            // GetSkillActiveInfoData_Extend methods use.
            ZensaRix.Db.skill_active_info_data_Extend skillActivedata = GetActiveSkillByDataAndStar(skillData, baseData.star);
            float DPSFactor = 1;//传过来的数字
            // Each slot is the card stat times the enhance value times DPSFactor (fixed at 1). The
            // product is stored as a float without the /10000 scaling that GetPassiveSkillPro
            // applies.
            pro[0] = baseData.hp * skillActivedata.hp_enhance * DPSFactor;
            pro[1] = baseData.ph_atk * skillActivedata.ph_atk_enhance * DPSFactor;
            pro[2] = baseData.mg_atk * skillActivedata.ph_atk_enhance * DPSFactor;
            pro[3] = baseData.ph_def * skillActivedata.ph_atk_enhance * DPSFactor;
            pro[4] = baseData.mg_def * skillActivedata.ph_atk_enhance * DPSFactor;
        }

        public static string GetMapRewardBoxTypePrefix(EBoxType eBoxType)
        {
            // The prefix starts column names in map_reward_info, such as "gold_item1" or
            // "star_gold". An unknown box type asserts and returns an empty string.
            string pre = string.Empty;
            switch (eBoxType)
            {
                case EBoxType.eCopBox:
                    pre = "cop";
                    break;
                case EBoxType.eSilBox:
                    pre = "sil";
                    break;
                case EBoxType.eGoldBox:
                    pre = "gold";
                    break;
                default:
                    ZensaRix.Util.Logger.Assert(false, " boxType:" + eBoxType.ToString() + " not found! ");
                    break;
            }
            return pre;
        }

        /// <summary>
        /// 返回双倍领取标志
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool DoubleOpening(int type)
        {
            // A type with no welfare entry is never doubled.
            if (false == WelfareAwardData.Inst().dataDic.ContainsKey(type))
                return false;

            WelfAcvitityData data = WelfareAwardData.Inst().dataDic[type];
            // The check uses the player's server time turned into local time with
            // GetLongToDateTime, so the comparison below is against the same time base as the
            // parsed begin and end strings.
            DateTime t = GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);

            // The window applies only when both dateBegin and dateEnd are set, and both ends are
            // inclusive. If either one is empty, the double is always on for that type.
            if (!string.IsNullOrEmpty(data.activityData.dateBegin) && !string.IsNullOrEmpty(data.activityData.dateEnd))
            {
                if (t < ConvertStringToDateTime(data.activityData.dateBegin) || t > ConvertStringToDateTime(data.activityData.dateEnd))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 取得地图通关宝箱的奖励项
        /// </summary>
        /// <param name="eBoxType"></param>
        /// <param name="itemList"></param>
        /// <param name="itemNumList"></param>
        public static void GetBoxRewardList(int mapid, EStageDifficulty diff, EBoxType boxType, out List<int> itemList, out List<int> itemNumList)
        {
            // Both out lists stay null when the map has no reward row or the box type has no
            // prefix. Callers must handle null as well as empty lists.
            itemList = itemNumList = null;
            var srcData = GetMapRewardInfoById(mapid, (int)diff);
            if (srcData == null) return;
            string prefix = GetMapRewardBoxTypePrefix(boxType);
            if (string.IsNullOrEmpty(prefix)) return; // caution!
            // Column names are made from the prefix plus a 1-based index, for example "sil_item1"
            // to "sil_item4" and "sil_num1" to "sil_num4", and then read through reflection.
            string itemNameSuffix = "_item{0}"; // _item1.._item4
            string numNameSuffix = "_num{0}"; // _num1.._num4
            itemList = new List<int>();
            itemNumList = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                // A missing column makes GetSpeColValue return null. Casting null to int throws,
                // so all eight columns must exist for every prefix.
                int itemId = (int)GetSpeColValue(srcData, string.Format(prefix + itemNameSuffix, i + 1));
                int itemNum = (int)GetSpeColValue(srcData, string.Format(prefix + numNameSuffix, i + 1));
                // Empty slots (item id 0) are skipped. The two lists stay the same length, and the
                // same index pairs an item with its count.
                if (itemId == 0) continue;// nothing
                itemList.Add(itemId);
                itemNumList.Add(itemNum);
            }
        }

        public static map_reward_info.map_reward_info_data GetMapRewardInfoById(int id, int diff)
        {
            // Only the first row matching both map_id and difficulty is used. No match gives null.
            var list = map_reward_info.GetDataByQuery(new string[] { "map_id", "difficulty" }, new string[] { "=", "=" }, new string[] { id.ToString(), diff.ToString() });
            if (list == null || 0 >= list.Count)
            {
                return null;
            }
            return list[0];
        }

        /// <summary>
        ///  返回当前宝箱是否可以（领取）
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="diff"></param>
        /// <param name="eBoxType"></param>
        /// <returns></returns>
        public static EOpenState IsBoxOpenEnable(int mapId, EStageDifficulty diff, EBoxType eBoxType)
        {
            MapRewardData rewardData = LocalUserData.GetInstance().GetRewardData(mapId, diff, eBoxType);
            // A reward record that already exists means the box was claimed, which gives eNull
            // before any star check.
            if (rewardData != null) return EOpenState.eNull; // 已经领取
            int curStar = IGameMapFactory.GetInstance().GetMapCurStar(mapId, (int)diff);
            int starNum = GetBoxStarOpenNeeded(mapId, diff, eBoxType);
            // The box can be opened once the map's current stars reach the value in the box's star
            // column.
            if (curStar >= starNum) return EOpenState.eOpenEnable;
            return EOpenState.eOpenDisable;
        }

        public static int GetBoxStarOpenNeeded(int mapId, EStageDifficulty diff, EBoxType eBoxType)
        {
            var srcData = GetMapRewardInfoById(mapId, (int)diff);
            // The star column is "star_" plus the box prefix. A missing row or missing column
            // gives UnReachableStarNum instead. An existing column must hold an int for the
            // unboxing cast.
            object valTa = GetSpeColValue(srcData, "star_" + GetMapRewardBoxTypePrefix(eBoxType));
            return valTa == null ? UnReachableStarNum : (int)valTa;
        }

        public static int GetMapTotalStar(int mapId, EStageDifficulty diff)
        {
            // A missing reward row asserts and gives UnReachableStarNum rather than 0.
            var srcData = GetMapRewardInfoById(mapId, (int)diff);
            if (srcData == null)
            {
                Logger.Assert(false, " map_reward_info_data not found data for mapId:" + mapId + " difficuly:" + diff);
                return UnReachableStarNum;
            }
            return srcData.star_num;
        }

        /// <summary>
        /// Reads a field by exact name through reflection. GetType().GetField with no binding flags
        /// finds only public fields, and the value comes back boxed.
        /// </summary>
        public static object GetSpeColValue(object dataInfo, string colName)
        {
            // A null row or an unknown column name gives null. For an unknown name, a warning
            // naming the type is logged first.
            if (dataInfo == null) return null;
            System.Reflection.FieldInfo filedInfo = dataInfo.GetType().GetField(colName);
            if (filedInfo == null)
            {
                Logger.LogWarning(dataInfo.GetType().ToString() + " not found the colName:" + colName);
                return null;
            }
            return filedInfo.GetValue(dataInfo);
        }

        /// <summary>
        /// 获取 activity(精英 活动) 数据表信息
        /// <para> 在游戏初始不主动调用，所以用时调用 </para>
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, ActivityInfo> GetActivityDataDic()
        {
            // An empty or missing activity_info table asserts and gives null, not an empty
            // dictionary.
            if (activity_info.dataMap == null || 0 >= activity_info.dataMap.Count)
            {
                Logger.Assert(false, " no found data for Activity! "); return null;
            }
            Dictionary<int, ActivityInfo> dictInfo = new Dictionary<int, ActivityInfo>();
            ActivityInfo actiInfo = null;
            // A new dictionary is built on every call. Each entry wraps the table row and is keyed
            // by the row's own id, not by the table's key.
            foreach (var kp in activity_info.dataMap)
            {
                if (kp.Value == null) { continue; }
                actiInfo = new ActivityInfo();
                actiInfo.info = kp.Value;
                // For a repeated id the first row is kept and later ones only raise an assert, so
                // the first entry wins.
                if (dictInfo.ContainsKey(actiInfo.info.id))
                {
                    Logger.Assert(false, " duplicate id for activity_info! id:" + kp.Key);
                }
                else
                {
                    dictInfo.Add(actiInfo.info.id, actiInfo);
                }
            }
            return dictInfo;
        }

        /// <summary>
        /// 获取StageActivity 配置信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, StageActivityInfo> GetAllStageActivityInfo()
        {
            // The result is keyed by stage_id, and each entry holds its own copy of the table row
            // made through ValueCopy.
            Dictionary<int, StageActivityInfo> dict = new Dictionary<int, StageActivityInfo>();
            StageActivityInfo actiInfo = null;
            foreach (var kp in stage_activity_info.dataMap)
            {
                // The warning comes before the Add so the duplicate stage_id is logged.
                if (dict.ContainsKey(kp.Value.stage_id)) { Logger.LogWarning("duplicate Stage_id in stage_activity_info:" + kp.Value.stage_id); }
                actiInfo = new StageActivityInfo();
                actiInfo.stageInfoData = new stage_activity_info.stage_activity_info_data();
                ValueCopy(kp.Value, actiInfo.stageInfoData);
                dict.Add(kp.Value.stage_id, actiInfo); // 重复Add将产生异常
            }
            // An empty table gives an empty dictionary and a warning, not null.
            if (0 >= dict.Count)
            {
                Logger.LogWarning("stage_activity_info nothing!!");
            }
            return dict;
        }

        public static List<item_info.item_info_data> GetItemListByDetailType(int detail_type)
        {
            // The result is whatever item_info.GetDataByQuery returns for items whose detail_type
            // matches.
            return item_info.GetDataByQuery(new string[] { "detail_type" }, new string[] { "=" }, new string[] { detail_type.ToString() });
        }

        public static guard_tower_item_info.guard_tower_item_info_data GetGuardSupplyItem(int index)
        {
            return guard_tower_item_info.GetDataById(index);
        }

        public static ZensaRix.Db.stage_activity_info.stage_activity_info_data GetStageActivityInfo_Static(int id)
        {
            // The assert reports a missing id, and the value returned is still null in that case.
            ZensaRix.Db.stage_activity_info.stage_activity_info_data data = ZensaRix.Db.stage_activity_info.GetDataById(id);
            Logger.Assert(null != data, "Not found stage_activity_info_data for id :" + id);
            return data;
        }

        public static ZensaRix.Db.stage_activity_info.stage_activity_info_data GetWorldBossInfoByWeekDay(string weekDay)
        {
            // weekDay is used as a column name. The query matches rows whose activity_id is "6"
            // and whose weekDay column is "1", and only the first match is used.
            var data = ZensaRix.Db.stage_activity_info.GetDataByQuery(
                new string[] { "activity_id", weekDay }, new string[] { "=", "=" }, new string[] { "6", "1" });
            // A day with no world boss row gives null, which ShowAwardItem already reports.
            if (null == data || 0 >= data.Count)
            {
                return null;
            }
            return data[0];
        }

        public static tve_stage_info.tve_stage_info_data GetTveStageInfoById(int stageId)
        {
            return tve_stage_info.GetDataById(stageId);
        }

        public static List<ZensaRix.Db.pve_form_info.pve_form_info_data> GetPveListByTveFormId(int formId)
        {
            // An empty or missing list of tve forms asserts and returns null rather than an empty
            // list.
            List<tve_form_info.tve_form_info_data> tveFormList = GetTveFormInfoById(formId);

            if (tveFormList == null || 0 >= tveFormList.Count)
            {
                Logger.Assert(false, "list has nothing!"); return null;
            }

            List<pve_form_info.pve_form_info_data> listData = new List<pve_form_info.pve_form_info_data>();
            pve_form_info.pve_form_info_data pveFormData = null;
            for (int i = 0, iMax = tveFormList.Count; i < iMax; i++)
            {
                // Each tve form row is mapped to its pve form row. Rows that map to null are
                // dropped.
                pveFormData = GetPveFormInfoByTveForm(tveFormList[i]);
                if (pveFormData == null) continue;
                listData.Add(pveFormData);
            }
            if (listData != null)
            {
                // The pve rows are put in ascending id order with SortPveFormById.
                listData.Sort(SortPveFormById);
            }
            return listData;
        }

        /// <summary>
        /// Sorts by ascending id, with nulls placed after all non-null rows.
        /// </summary>
        private static int SortPveFormById(pve_form_info.pve_form_info_data data1, pve_form_info.pve_form_info_data data2)
        {
            if (data1 == null && data2 == null)
                return 0;
            if (data1 == null)
                return 1;
            if (data2 == null)
                return -1;
            if (data1.id > data2.id) return 1;
            return -1;
        }

        public static tve_form_info.tve_form_info_data GetTveFormShowIconByTveStage(tve_stage_info.tve_stage_info_data data)
        {
            if (data == null)
            {
                // A null stage asserts and gives null. Otherwise the work is done by the overload
                // that takes the stage's form_id.
                Logger.Assert(false, " data is Null!! GetTveFormShowIconByTveStage! "); return null;
            }
            return GetTveFormShowIconByTveStage(data.form_id);
        }

        public static tve_form_info.tve_form_info_data GetTveFormShowIconByTveStage(int formId)
        {
            // The list comes from GetTveFormInfoById, which returns null rather than an empty
            // list. That is why tveForlist[0] below always has an element.
            List<tve_form_info.tve_form_info_data> tveForlist = GetTveFormInfoById(formId);

            if (tveForlist == null)
            {
                return null;
            }
            int firstIndex = -1;
            int secondIndex = -1;
            int firstType = -1;
            // The row to show is chosen by show_type. The first row with type 2 is returned at
            // once. Otherwise the last row with type 1 is used, then the last row with type 0,
            // then the first row. For example, types [0, 1, 0, 1] give index 3.
            for (int i = 0, iMax = tveForlist.Count; i < iMax; i++)
            {
                firstType = tveForlist[i].show_type;
                if (firstType == 2)
                {
                    return tveForlist[i];
                }
                if (firstType == 1)
                {
                    firstIndex = i;
                    continue;
                }
                if (firstType == 0)
                    secondIndex = i;
            }
            if (firstIndex != -1)
            {
                return tveForlist[firstIndex];
            }
            if (secondIndex != -1)//有一个随便返回一个
            {
                return tveForlist[secondIndex];
            }
            return tveForlist[0];
        }

        public static List<tve_form_info.tve_form_info_data> GetTveFormInfoById(int formId)
        {
            // Rows are those whose level_id equals formId, in ascending id order. An empty result
            // asserts and gives null.
            var tveForlist = tve_form_info.GetDataByQuery(
                new string[] { "level_id" }, new string[] { "=" }, new string[] { formId.ToString() }, new string[] { "id" }, new string[] { "ASC" }
                );
            if (tveForlist == null || 0 >= tveForlist.Count)
            {
                Logger.Assert(false, " list has Nothing! ");
                return null;
            }
            return tveForlist;
        }


        public static int GetEquipDropStageId(int equipId)
        {
            // A missing equipment row gives 0 rather than an error.
            equipment_info.equipment_info_data equipDataInfo = equipment_info.GetDataById(equipId);
            if (equipDataInfo == null) return 0;
            return equipDataInfo.drop_stage;
        }

        public static int GetBulePrintDropStageId(int buleId)
        {
            // A missing blueprint row gives 0, as in GetEquipDropStageId.
            var dataInfo = equipment_blueprint_info.GetDataById(buleId);
            if (dataInfo == null) return 0;
            return dataInfo.drop_stage;
        }

        public static equipment_info.equipment_info_data GetCanCrossByDropStageId(int stageId, int pos)
        {
            // The candidates are available equipment for the given pos that has loot_info 1 and
            // drops at or before stageId.
            var equipment_info_datalist = equipment_info.GetDataByQuery(
               new string[] { "drop_stage", "pos", "available", "loot_info" },
               new string[] { "<=", "=", "=", "=" },
               new string[] { stageId.ToString(), pos.ToString(), 1.ToString(), 1.ToString() });
            // Only a null result asserts. An empty list falls through and returns null.
            if (equipment_info_datalist == null)
            {
                Logger.Assert(false, "error! At this stage does not exist" + stageId); return null;
            }
            int drop_stage = int.MinValue;
            equipment_info.equipment_info_data dropEquipData = null;
            for (int i = 0, iMax = equipment_info_datalist.Count; i < iMax; i++)
            {
                // The row with the highest positive drop_stage wins. Rows with drop_stage 0 or
                // less are never chosen, and when several rows share the highest value, the first
                // one found is kept.
                if (drop_stage < equipment_info_datalist[i].drop_stage && 0 < equipment_info_datalist[i].drop_stage)
                {
                    dropEquipData = new equipment_info.equipment_info_data();
                    drop_stage = equipment_info_datalist[i].drop_stage;
                    dropEquipData = equipment_info_datalist[i];
                }
            }
            return dropEquipData;
        }

        public static vip_info.vip_info_data GetVIPData(int vip, Dictionary<string, string> dic)
        {
            // The dic argument is passed straight to the query, and only the first matching row is
            // returned. No match gives null.
            var vipData = vip_info.GetDataByQuery(new string[] { "vip" }, new string[] { "=" }, new string[] { vip.ToString() }, dic);
            if (vipData == null || 0 >= vipData.Count)
            {
                return null;
            }
            return vipData[0];
        }


        public static int GetLangNameByID(int id)
        {
            // Item types other than cards, equipment and runes give 0.
            int type = 0;
            EItemType eItemType = GetItemType(id);
            switch (eItemType)
            {
                case EItemType.eCard:
                case EItemType.eSoulCard:
                case EItemType.eSoldierCard:
                    // The card lookup indexes the first result directly, and the equipment and
                    // rune lookups dereference the returned row. The id must exist in the matching
                    // table for this to succeed.
                    type = all_cards_info.GetDataByQuery(new string[] { "card_id" }, new string[] { "=" }, new string[] { id.ToString() })[0].name;
                    break;
                case EItemType.eEquip:
                    type = equipment_info.GetDataById(id).name;
                    break;
                case EItemType.eRune:
                    type = rune_info.GetDataById(id).name;
                    break;
            }
            return type;
        }

        public static int[] GetFloatArrayByBufInfo(bufInfo info)
        {
            // The five enhance values go in slots 0 to 4 in the order hp, ph_atk, ph_def, mg_atk,
            // mg_def. Slots 5 to 8 are zero, so the array always has 9 entries.
            return new int[] {
                info.hp_enhance,
                info.ph_atk_enhance,
                info.ph_def_enhance,
                info.mg_atk_enhance,
                info.mg_def_enhance,
                0,0,0,0
            };
        }

        public static int[,] CombainIntegerArray(int[] fa, int[] fb)
        {
            // Both arrays must be non-null and of equal length. Otherwise a message is logged and
            // null is returned.
            if (fa == null || fb == null || fa.Length != fb.Length)
            {
                Logger.LogMsg(" Float array combain failed! ");
                return null;
            }
            // Row 0 holds fa and row 1 holds fb, index for index. For example, [1, 2] and [3, 4]
            // give {{1, 2}, {3, 4}}.
            int[,] res = new int[2, fa.Length];
            for (int i = 0, iMax = fa.Length; i < iMax; i++)
            {
                res[0, i] = fa[i];
                res[1, i] = fb[i];
            }

            return res;
        }

        //小红点显示
        public static bool SignRemind()
        {
            // The check is handed entirely to WelfareAwardData's daily check-in state.
            return WelfareAwardData.Inst().ToDayEnableCheckIn();
        }

        /// <summary>
        /// 判断是否存在某种任务 完成状态
        /// </summary>
        /// <param name="taskType"></param>
        /// <returns></returns>
        public static bool IsHasFinishTaskByType(int taskType)
        {
            bool flag = false;

            // Only one quest of the given type is checked: the first one in dictionary order that
            // has a setting. Quests without a setting are skipped, and the loop keeps looking.
            foreach (KeyValuePair<int, ActivityQuestData> data in WelfareAwardData.Inst().ActivityQuestsDic)
            {
                if (data.Value.localData.act_type == taskType)
                {
                    activityDone mission = WelfareAwardData.Inst().GetActivitySeting(data.Value.localData.act_type, data.Value.localData.id);

                    if (mission == null)
                    {
                        continue;
                    }

                    // That quest counts as finished when its done count has reached the goal and
                    // sts is 0.
                    if (mission.goal <= data.Value.serverData.done
                        && data.Value.serverData.sts == 0)
                    {
                        flag = true;
                    }

                    // The loop stops after the first quest of the type that has a setting,
                    // whatever its result, so later quests of that type are never examined.
                    break;
                }
            }
            return flag;
        }
        #endregion
    }
}
