/*
 * Static helpers that turn table rows and the local player's data into values for card growth and
 * related screens. They cover gold and soul costs per star, whether a card can be summoned or can
 * lead more soldiers, rune and advance lookups, shop tab titles, skill unlock flags and sorting
 * raw ids into kinds. Most lookups log through Logger and return -1, 0, null or a default value
 * when a row is missing, so callers must check for these. GetAdvanceInfoFormDic keeps its results
 * in the shared dicData cache, so each id, quality and grade combination is queried from the table
 * at most once.
 */
using System.Collections.Generic;
using System;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Util;
using ZensaRix;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 转换方法结合类
    /// </summary>
    public partial class Formula_cs
    {
        /// <summary>
        /// 用兵种ID获取 CardInfoData
        /// </summary>
        public static all_cards_info.all_cards_info_data GetCardSoul_AllCardInfoByArmyId(int iArmyId)
        {
            // Orders the query by card_id, typed as int, so that tempData[0] is the row with the
            // lowest card_id for this army.
            Dictionary<string, string> orderByCondition = new Dictionary<string, string>();
            orderByCondition.Add("card_id", "int");
            // Matches rows with this army_id whose card_type is not the text of
            // EItemType.eSoulCard, so soul cards are left out.
            List<all_cards_info.all_cards_info_data> tempData = all_cards_info.GetDataByQuery(
                new string[2] { "army_id", "card_type" },
                new string[2] { "=", "<>" },
                new string[2] { iArmyId.ToString(), EItemType.eSoulCard.ToString() }, orderByCondition);
            // A null or empty result logs a warning and returns null.
            if (null == tempData || 0 >= tempData.Count)
            {
                Logger.LogWarning("Error:tempData is null");
                return null;
            }
            // Only the first row is used, and only its card_id. The value returned comes from the
            // player's cardGet_CardId dictionary, so the result is also null when the player does
            // not hold that card.
            all_cards_info.all_cards_info_data newData = tempData[0];
            if (LocalUserData.GetInstance().cardGet_CardId.ContainsKey(newData.card_id))
            {
                return LocalUserData.GetInstance().cardGet_CardId[newData.card_id];
            }
            return null;
        }

        public static rune_info.rune_info_data GetRuneInfo(RoleData rd)
        {
            // GetRuneId maps the card's suit to a rune id. A negative id means the suit has no
            // rune, and the method then returns null without querying rune_info.
            int runeId = 0;
            if (0 > (runeId = GetRuneId((ESuit)rd.cardInfoData.suits)))
            {
                return null;
            }
            return rune_info.GetDataById(runeId);
        }

        public static rune_info.rune_info_data GetRuneInfo(int rune_id)
        {
            return rune_info.GetDataById(rune_id);
        }

        public static card_advance_info.card_advance_info_data GetAdvanceInfoFormDic(int id, int quality, int grade)
        {
            // Three-level cache keyed id, then quality, then grade. Each branch adds whichever
            // levels are missing and then stores the table result. A null result is cached as
            // well, so a missing row is queried once and later calls return the cached null from
            // the hit branch. For example, the first call for (3, 2, 1) on an empty cache builds
            // both inner dictionaries. A second call with the same arguments returns at the
            // innermost ContainsKey check.
            card_advance_info.card_advance_info_data reVal = null;
            if (dicData.ContainsKey(id))
            {
                if (dicData[id].ContainsKey(quality))
                {
                    if (dicData[id][quality].ContainsKey(grade))
                    {
                        return dicData[id][quality][grade];
                    }
                    else
                    {
                        reVal = GetAdvanceInfo(id, quality, grade, null);
                        dicData[id][quality].Add(grade, reVal);
                    }
                }
                else
                {
                    reVal = GetAdvanceInfo(id, quality, grade, null);
                    Dictionary<int, card_advance_info.card_advance_info_data> a = new Dictionary<int, card_advance_info.card_advance_info_data>();
                    a.Add(grade, reVal);
                    dicData[id].Add(quality, a);
                }
            }
            else
            {
                reVal = GetAdvanceInfo(id, quality, grade, null);
                Dictionary<int, Dictionary<int, card_advance_info.card_advance_info_data>> a = new Dictionary<int, Dictionary<int, card_advance_info.card_advance_info_data>>();
                Dictionary<int, card_advance_info.card_advance_info_data> b = new Dictionary<int, card_advance_info.card_advance_info_data>();
                b.Add(grade, reVal);
                a.Add(quality, b);
                dicData.Add(id, a);
            }
            return reVal;
        }

        static card_advance_info.card_advance_info_data GetAdvanceInfo(int id, int quality, int grade, Dictionary<string, string> dic)
        {
            // Needs all three columns to match. When no row matches it asserts false and still
            // returns null, which the caller caches.
            card_advance_info.card_advance_info_data reVal = card_advance_info.GetFirstDataByQuery(
                new string[3] { "card_id", "quality", "grade" },
                new string[3] { "=", "=", "=" },
                new string[3] { id.ToString(), quality.ToString(), grade.ToString() });
            if (reVal == null)
            {
                Logger.Assert(false, "error! data is null");
            }
            return reVal;
        }

        #region  关于合成
        /// <summary>
        /// 返回n级的合成到n+1级时，所需要的金钱数目
        /// </summary>
        /// <param name="rd"></param>
        /// <param name="starNum">英雄的星级</param>
        /// <returns>升n星需要的金币</returns>
        public static int GetGoldNeededForGrowStar(RoleData rd, int starNum)
        {
            // Stars above 5 return -1. A starNum of 0 or less matches no case and leaves reval at
            // 0. For example, starNum 3 returns gold_star3 of the card's card_info row.
            if (starNum > 5)
            {
                return -1;
            }
            card_info.card_info_data cardInfoData = card_info.GetDataById(rd.cardListData.card_id);//基本数据获取
            // Logger.Assert is used as a condition here. When it reports false, no card_info row
            // exists for the card and the method returns -1.
            if (!Logger.Assert(null != cardInfoData, "error! not found card_info id=" + rd.cardListData.card_id))
            {
                return -1;
            }
            int reval = 0;
            switch (starNum)
            {
                case 1:
                    reval = cardInfoData.gold_star1;
                    break;
                case 2:
                    reval = cardInfoData.gold_star2;
                    break;
                case 3:
                    reval = cardInfoData.gold_star3;
                    break;
                case 4:
                    reval = cardInfoData.gold_star4;
                    break;
                case 5:
                    reval = cardInfoData.gold_star5;
                    break;
            }
            return reval;
        }

        /// <summary>
        /// 返回n级的合成到n+1级时，所需要的金钱数目
        /// </summary>
        /// <param name="rd">rd.cardListData.star 代表英雄现在的星级</param>
        /// <returns>升n星需要的金币</returns>
        public static int GetGoldNeededForGrowStar(RoleData rd)
        {
            // Same mapping as the overload above, but the star level comes from the card's current
            // star. For example, a card at star 5 returns gold_star5, and a card at star 6 returns
            // -1.
            int starNum = rd.cardListData.star;
            if (starNum > 5)
            {
                return -1;
            }
            card_info.card_info_data cardInfoData = card_info.GetDataById(rd.cardListData.card_id);//基本数据获取
            if (!Logger.Assert(null != cardInfoData, "error! not found card_info id=" + rd.cardListData.card_id))
            {
                return -1;
            }
            int reval = 0;
            switch (starNum)
            {
                case 1:
                    reval = cardInfoData.gold_star1;
                    break;
                case 2:
                    reval = cardInfoData.gold_star2;
                    break;
                case 3:
                    reval = cardInfoData.gold_star3;
                    break;
                case 4:
                    reval = cardInfoData.gold_star4;
                    break;
                case 5:
                    reval = cardInfoData.gold_star5;
                    break;
            }
            return reval;
        }

        /// <summary>
        /// 计算合成一个卡牌需要几张魂魄。
        /// 只根据基本信息表 card_info 中的“需要召唤几颗星的星魂”得出消耗几张魂魄。
        /// 不区分卡牌此时具体星级。
        /// 返回的值，也就是合成一个卡牌需要的【n星魂】的数量
        /// </summary>
        /// <param name="rd">rd</param>
        /// <param name="starNum">上升到starNum时</param>
        /// <returns>合成一个卡牌需要的【n星魂】的数量</returns>
        public static int GetSoulNeededForGrowStar(RoleData rd, int starNum)
        {
            // starNum only gates the range. For any value up to 5 the count is the same soul_star1
            // that is needed to summon the card.
            if (starNum > 5)
            {
                return -1;
            }
            return SoulNeedForCall(rd.cardListData.card_id);
        }

        /// <summary>
        /// 计算召唤一张卡牌需要几张魂魄。
        /// 只根据基本信息表 card_info 中的“需要召唤几颗星的星魂”得出消耗几张魂魄。
        /// 不区分卡牌此时具体星级。
        /// </summary>
        /// <param name="id">卡牌id</param>
        /// <returns>召唤这副卡牌需要的星魂数量</returns>
        public static int SoulNeedForCall(int id)
        {
            // Returns soul_star1 from the card_info row, whatever star the card is at. A missing
            // row asserts and returns -1.
            card_info.card_info_data cardInfoData = card_info.GetDataById(id);
            if (null == cardInfoData)
            {
                Logger.Assert(false, "Data Wrong! Not found card_info_data for card_id : " + id);
                return -1;
            }
            return cardInfoData.soul_star1;
        }

        /// <summary>
        /// 计算召唤一张卡牌需要几张魂魄。
        /// 只根据基本信息表 card_info 中的“需要召唤几颗星的星魂”得出消耗几张魂魄。
        /// 不区分卡牌此时具体星级。
        /// </summary>
        /// <param name="rd">rd</param>
        /// <returns>召唤这副卡牌需要的星魂数量</returns>
        public static int SoulNeedForCall(RoleData rd)
        {
            // Same as the id overload, using the card id held by rd.
            card_info.card_info_data cardInfoData = card_info.GetDataById(rd.cardListData.card_id);
            if (null == cardInfoData)
            {
                Logger.Assert(false, "Data Wrong! Not found card_info_data for card_id : " + rd.cardListData.card_id);
                return -1;
            }
            return cardInfoData.soul_star1;
        }

        /// <summary>
        /// 用服务器下发的符文数据更新本地符文数量
        /// </summary>
        /// <param name="runes"></param>
        public static void ProcessRune(List<ZensaRix.NetWork.playerRune> runes)
        {
            // Each server entry overwrites num on the local rune with the same id. Ids not present
            // locally are asserted and skipped. Local runes missing from the list keep their old
            // counts.
            for (int i = 0, n = runes.Count; i < n; ++i)
            {
                ZensaRix.NetWork.playerRune pr = runes[i];
                if (!Logger.Assert(LocalUserData.GetInstance().runeListDatasDic.ContainsKey(pr.id), "error! STC playerRune.id=" + pr.id + ", cannot found in localdata!"))
                {
                    continue;
                }
                RuneListData rld = LocalUserData.GetInstance().runeListDatasDic[pr.id];
                rld.runeListData.num = pr.num;
            }
        }

        /// <summary>
        /// 判断卡牌魂是否满足召唤条件
        /// </summary>
        public static bool CardCoundBeCalled(RoleData rd)
        {
            //卡牌已经召唤不可以再召唤
            if (rd.cardListData.has_card == 1)
            {
                // has_card 1 means the card is already owned, so it cannot be summoned again,
                // whatever souls it holds.
                return false;
            }
            //召唤卡牌需要的魂数量
            int neededSoulCount = SoulNeedForCall(rd.cardListData.card_id);
            // For example, 30 souls against a soul_star1 of 30 returns true, and 29 returns false.
            if (rd.cardListData.soul_num >= neededSoulCount)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断卡牌是否可以增加带兵数量
        /// </summary>
        public static ELogicErrorCode CardEnableAddSoldier(RoleData rd)
        {
            bool isFeatureUnlock = false;
            // Adding soldiers is gated on the eHeroSkillLevelUp feature. This check runs before
            // any card or gold checks.
            Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroSkillLevelUp, out isFeatureUnlock);
            if (!isFeatureUnlock)
            {
                return ELogicErrorCode.eFeatureNotEnabled;
            }

            int army_id = rd.cardListData.army_id;
            //兵种卡牌没有数据
            if (!LocalUserData.GetInstance().armyCardDatasDic.ContainsKey(rd.cardListData.army_id))
            {
                return ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier;
            }

            //兵种数量上限
            int num_limit = Formula_cs.GetRoleArmyLimit(rd.roleHeroInfo, rd.cardListData.level);

            // Read only after the ContainsKey check above, so the indexer finds the entry.
            SoldierCardData army_data = LocalUserData.GetInstance().armyCardDatasDic[army_id];   //兵种卡牌数据
            int card_count = rd.cardListData.member_num;              //卡牌带兵数量
            int soldier_num = army_data.num;          //兵种卡牌数量
            // The limit comes from the hero info and the card's level. Reaching it returns the max
            // error before any costs are looked up.
            if (card_count >= num_limit)
            {
                return ELogicErrorCode.eSoldierCountMaxThisQuality;
            }
            // Costs are taken for the next member count. For example, a card leading 4 soldiers is
            // checked against the card and gold costs for a count of 5.
            int needSoldierCardCount = GetNeedArmyCardNum(card_count + 1);        //每次增加兵数需要消耗的兵卡数量
            int cur_money = LocalUserData.GetInstance().userListData.gold;          //当前金币数量
            int needMoney = GetNeedArmyCardMoney(card_count + 1);           //消耗金钱数
            // Soldier cards are checked before gold, so when both are short the soldier card error
            // is the one returned.
            if (soldier_num < needSoldierCardCount)
            {
                return ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier;
            }
            if (cur_money < needMoney)
            {
                return ELogicErrorCode.eNotEnoughMoneyForAddSouldier;
            }
            return ELogicErrorCode.eSucceed;
        }

        public static string GetWordCardBeCalled()
        {
            // A fixed key string that callers use for the summonable state.
            return "CoundBeCalled";
        }
        #endregion

        /// <summary>
        /// 卡牌品阶是否已经是最大值
        /// </summary>
        public static bool CardQualityNGradeMax(RoleData rd)
        {
            int quality = rd.cardListData.quality;
            int grade = rd.cardListData.grade;
            // Only quality 4 with grade 3 counts as max. Any other pair, including larger values,
            // returns false.
            if (4 == quality && 3 == grade)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取卡牌升级时限制
        /// </summary>
        public static int GetCardLevelLimitForEvolve(int quality)
        {
            // Limits always come from row 1 of card_grade_info. Quality 1 to 4 selects limit_1 to
            // limit_4, and any other quality returns 0.
            card_grade_info.card_grade_info_data cgi_data = card_grade_info.GetDataById(1);
            if (quality == 1)
            {
                return cgi_data.limit_1;
            }
            else if (quality == 2)
            {
                return cgi_data.limit_2;
            }
            else if (quality == 3)
            {
                return cgi_data.limit_3;
            }
            else if (quality == 4)
            {
                return cgi_data.limit_4;
            }
            return 0;
        }

        /// <summary>
        /// 判断阵法是否变化
        /// return 0:数据未变化
        // return 1:位置信息发生变化
        // return 2:卡牌会有变化
        /// </summary>
        public static int IsFormDataEquals(form_list.form_list_data f1, form_list.form_list_data f2)
        {
            int reval = 0;
            // Reference equality returns 0 at once, including when both are null.
            if (f1 == f2)
                return 0;
            if (f1.hero_pos_x != f2.hero_pos_x || f1.hero_pos_y != f2.hero_pos_y || f1.hero_pos_z != f2.hero_pos_z
               || f1.team_shape != f2.team_shape || f1.status != f2.status)
            {
                reval = 1;
            }
            // Checked after the position check and overwrites its result, so when both kinds of
            // fields differ, 2 is returned. For example, a changed hero_pos_x together with a
            // changed card_id gives 2.
            if (f1.card_id != f2.card_id || f1.idx != f2.idx || f1.team_type != f2.team_type)
            {
                reval = 2;
            }
            return reval;
        }

        /// <summary>
        /// 获取商店类型对应的标题
        /// </summary>
        public static string GetShopTypeTab(int type, ref string shopIconName)
        {
            // Every branch sets shopIconName. Types 1 to 3 and unknown types clear it, and unknown
            // types reuse the title text of type 5.
            switch (type)
            {
                case 1:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100029);
                case 2:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100030);
                case 3:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100031);
                case 4:
                    shopIconName = "UI/Textures/Activity/arena_money";
                    return MLangMgr.Inst().GetText(100032);
                case 5:
                    shopIconName = "UI/Textures/Activity/honour_money";
                    return MLangMgr.Inst().GetText(100033);
                case 6:
                    shopIconName = "UI/Textures/Activity/honour_money";
                    return MLangMgr.Inst().GetText(70067);
                default:
                    shopIconName = null;
                    return MLangMgr.Inst().GetText(100033);
            }
        }


        /// <summary>
        /// 根据id获取技能显示类型
        /// </summary>
        /// <returns>The skill show type.</returns>
        /// <param name="skill_id">Skill identifier.</param>
        public static Skill.ESkillShowType GetSkillShowType(int skill_id)
        {
            skill_info.skill_info_data data = skill_info.GetDataById(skill_id);
            // A missing skill row asserts and returns the enum's default value rather than
            // throwing.
            if (!Logger.Assert(null != data, "error! skill_active_info not found id=" + skill_id))
            {
                return default(Skill.ESkillShowType);
            }
            return (Skill.ESkillShowType)data.show_type;
        }

        /// <summary>
        /// 获取援军数据
        /// </summary>
        /// <param name="friend"></param>
        /// <returns></returns>
        public static ReinforceData GetReinforceDataByFriendInfo(ZensaRix.NetWork.playerFriend friend)
        {
            // Fills the hero, army and card info from the ids the friend shows, using GetRoleInfo
            // for both hero and army.
            ReinforceData pData = new ReinforceData();
            pData.pFriend = friend;
            pData.heroInfo = GetRoleInfo(pData.pFriend.show_hero_id);
            pData.armyInfo = GetRoleInfo(pData.pFriend.show_army_id);
            pData.showCardInfo = GetCardInfo(pData.pFriend.show_card_id);
            return pData;
        }

        /// <summary>
        /// 当前是否解锁了这个功能
        /// </summary>
        public static bool IsFeatureUnlock(EHomeFeature feature)
        {
            bool reval = false;
            // Thin wrapper that turns the out result of the other overload into a return value.
            IsFeatureUnlock(feature, out reval);
            return reval;
        }

        /// <summary>
        /// 当前解除让了对应等级的技能和功能
        /// </summary>
        public static bool[] IsSkillUnlock(RoleData rd, int level)
        {
            // Holds one flag per skill slot, one to five. All flags stay false when rd or its hero
            // info is null.
            bool[] re = new bool[5];
            if (rd == null || rd.roleHeroInfo == null)
            {
                return re;
            }
            skill_info.skill_info_data da = null;
            da = GetActiveSkillByID(rd.roleHeroInfo.skill_id1);
            // A slot unlocks when the skill's unlock_level is at most level. For example,
            // unlock_level 10 with level 12 gives true.
            re[0] = da.unlock_level <= level;
            da = GetActiveSkillByID(rd.roleHeroInfo.skill_id2);
            re[1] = da.unlock_level <= level;
            da = GetActiveSkillByID(rd.roleHeroInfo.skill_id3);
            re[2] = da.unlock_level <= level;
            da = GetActiveSkillByID(rd.roleHeroInfo.skill_id4);
            re[3] = da.unlock_level <= level;
            da = GetActiveSkillByID(rd.roleHeroInfo.skill_id5);
            re[4] = da.unlock_level <= level;
            return re;
        }

        /// <summary>
        /// 获取签到表信息
        /// </summary>
        public static List<checkin_info.checkin_info_data> GetCheckInInfoList(int unit)
        {
            // Returns every checkin_info row whose unit column equals the given value.
            return checkin_info.GetDataByQuery(new string[] { "unit" }, new string[] { "=" }, new string[] { unit.ToString() });
        }

        /// <summary>
        /// 通过id返回功能类型
        /// </summary>
        public static EIDType GetIdType(int id)
        {
            // Ranges are tested in order, and the first match wins.
            if (id >= 100 && id <= 999)
            {
                return EIDType.eIDTypeCard;
            }
            if (id >= 1001 && id <= 1099)
            {
                return EIDType.eIDTypeRole;
            }
            if (id >= 1501 && id <= 1599)
            {
                return EIDType.eIDTypeBuilding;
            }
            if (id >= 4001 && id <= 4004)
            {
                return EIDType.eIDTypeRune;
            }
            // Tested before the 7000 to 7999 item range, so 7001 is classed as eResIDPeopCard and
            // not as an item.
            if (id == 7001)
            {
                return EIDType.eResIDPeopCard;
            }
            if (id >= 7000 && id <= 7999)
            {
                return EIDType.eIDTypeItem;
            }

            if (id >= 8001 && id <= 8999)
            {
                return EIDType.eIDTypeEquipment;
            }
            if ((id >= 9001 && id <= 9099))   //资源
            {
                // Ids in 9001 to 9099 without a case here, such as 9005 or 9008, fall through to
                // eNone.
                switch (id)
                {
                    case 9001:
                        return EIDType.eResIDTypeGold;
                    case 9002:
                        return EIDType.eResIDTypeGem;
                    case 9003:
                        return EIDType.eResIDTypePower;
                    case 9004:
                        return EIDType.eResIDTypeExp;
                    case 9006:
                        return EIDType.eResIDArenaCion;
                    case 9007:
                        return EIDType.eResIDGloryCion;
                    case 9009:
                        return EIDType.eResIDEndurance;
                }
            }
            else
            {
                // Drawing and material ranges are only reached for ids outside 9001 to 9099. Those
                // ranges do not overlap it, so this gives the same result as testing them
                // directly.
                if (id >= 10000 && id <= 10299)
                {
                    return EIDType.eDrawings;
                }
                if (id >= 10300 && id <= 10499)
                {
                    return EIDType.eMaterial;
                }
            }
            return EIDType.eNone;
        }

    }
}
