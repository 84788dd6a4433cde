/*
 * Static helpers on the partial Formula_cs class that turn database table rows and network records
 * into RoleData bundles, look up table rows by id or by query, and compute role stats and combat
 * power. The builders assemble a card_list_data from card, role and role-level rows plus caller
 * values, attach them to a RoleData and hand it to ReFreshRoleData before returning it. The stat
 * helpers read the shared LocalUserData singleton for owned cards, formations and PVP cards, and
 * add equipment and passive-skill bonuses onto copies of card data. The totals feed a weighted
 * combat-power sum whose per-skill weights come from skill_config_info row 1. Several lookups
 * return an empty row on a missing id while others return null, so callers must know which kind
 * they use.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic;
using ZensaRix.Db;
using ZensaRix.Util;
using System;
using ZensaRix.MLan;
using Logger = ZensaRix.Util.Logger;


namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {


    /// <summary>
    /// Builds a RoleData from the card row for card_id, the hero's role_info row (or an empty row
    /// when hero_id is 0), level row 1 and the caller's level, quality and star; grade and skill
    /// levels are not set here. The bundle goes through ReFreshRoleData before it is returned.
    /// </summary>
    public static RoleData GetRoleDataByAllCardsInfo(int card_id, int stars,int hero_id
                                                    , int army_id, int quality, int soul_num = 0,int has_card = 0,int level = 1)
    {
        card_info.card_info_data cardInfo = GetCardInfoByID(card_id);

        // A hero_id of 0 means no hero: a new empty role_info_data is used, so the five base stats
        // copied below come from a fresh row instead of a table lookup.
        role_info.role_info_data roleHeroData = hero_id == 0 ? new role_info.role_info_data() : GetRoleInfo(hero_id);
        card_list.card_list_data cardListData = new card_list.card_list_data();

        // The id is one past the number of local roles, e.g. 12 entries in roleDatas give id 13;
        // it depends only on that count, so two builds made while roleDatas is unchanged get the
        // same id.
        cardListData.id = LocalUserData.GetInstance().roleDatas.Count + 1;

        cardListData.card_id = card_id;
        cardListData.level = level;
        cardListData.quality = quality;
        cardListData.star = stars;
        cardListData.hero_id = hero_id;
        cardListData.army_id = army_id;
        // Base attack, defense and hp start from the hero's role_info row.
        cardListData.ph_atk = roleHeroData.ph_atk;
        cardListData.mg_atk = roleHeroData.mg_atk;
        cardListData.ph_def = roleHeroData.ph_def;
        cardListData.mg_def = roleHeroData.mg_def;
        cardListData.hp = roleHeroData.hp;
        cardListData.soul_num = soul_num;
        cardListData.has_card = has_card;

        // GetRoleLevelInfo adds one to its argument, so passing 0 always reads role_level_info row
        // 1 whatever level was requested.
        role_level_info.role_level_info_data roleHeroLvData = GetRoleLevelInfo(0);

        RoleData roleData = new RoleData();
        roleData.cardInfoData = cardInfo;
        roleData.roleHeroInfo = roleHeroData;
        roleData.roleHeroLvData = roleHeroLvData;
        roleData.cardListData = cardListData;

        // ReFreshRoleData runs only after all four parts are attached, so it sees the complete
        // bundle.
        ReFreshRoleData(roleData);

        return roleData;


    }


    /// <summary>
    /// Same construction as the builder above, but also takes grade and five skill levels (sl1 to
    /// sl5 go to skill1_level to skill5_level), with star defaulting to 1. The friend and
    /// all_cards_info overloads below delegate here.
    /// </summary>
    public static RoleData GetRoleDataByCardInfo(int card_id,int hero_id, int army_id, int quality, int soul_num = 0, int has_card = 0, int level = 1, int star = 1,int grade = 0, int sl1 = 0, int sl2 = 0, int sl3 = 0, int sl4 = 0, int sl5 = 0)
    {
        card_info.card_info_data cardInfo = GetCardInfoByID(card_id);

        role_info.role_info_data roleHeroData = hero_id == 0 ? new role_info.role_info_data() : GetRoleInfo(hero_id);
        var cardListData = new card_list.card_list_data();

        // Same id rule as above: one past the current count of local roles.
        cardListData.id = LocalUserData.GetInstance().roleDatas.Count + 1;

        cardListData.card_id = card_id;
        cardListData.level = level;
        cardListData.quality = quality;
        cardListData.grade = grade;
        cardListData.star = star;
        cardListData.hero_id = hero_id;
        cardListData.army_id = army_id;
        cardListData.ph_atk = roleHeroData.ph_atk;
        cardListData.mg_atk = roleHeroData.mg_atk;
        cardListData.ph_def = roleHeroData.ph_def;
        cardListData.mg_def = roleHeroData.mg_def;
        cardListData.hp = roleHeroData.hp;
        cardListData.soul_num = soul_num;
        cardListData.has_card = has_card;
        cardListData.skill1_level = sl1;
        cardListData.skill2_level = sl2;
        cardListData.skill3_level = sl3;
        cardListData.skill4_level = sl4;
        cardListData.skill5_level = sl5;

        //角色等级属性
        role_level_info.role_level_info_data roleHeroLvData = GetRoleLevelInfo(0);

        RoleData roleData = new RoleData();
        roleData.cardInfoData = cardInfo;
        roleData.roleHeroInfo = roleHeroData;
        roleData.roleHeroLvData = roleHeroLvData;
        roleData.cardListData = cardListData;

        ReFreshRoleData(roleData);

        return roleData;


    }

    /// <summary>
    /// Builds a preview RoleData from a friend's shown card; soul_num and has_card are passed as 0,
    /// and the friend's shown card level, star, grade and skill levels pass through unchanged.
    /// </summary>
    public static RoleData GetRoleDataByPlayerFriend(ZensaRix.NetWork.playerFriend f)
    {
        return GetRoleDataByCardInfo(f.show_card_id, f.show_hero_id, f.show_army_id, f.quality, 0, 0, f.show_card_level,f.star, f.grade, f.sl1, f.sl2, f.sl3, f.sl4, f.sl5);
    }

    /// <summary>
    /// Wraps an all_cards_info row: grade is passed as 0 and the skill levels keep their 0
    /// defaults; has_card defaults to 1 here, unlike 0 in the builder it calls.
    /// </summary>
    public static RoleData GetRoleDataByCardInfo(all_cards_info.all_cards_info_data data, int soul_num = 0, int has_card = 1)
    {
        return GetRoleDataByCardInfo(data.card_id, data.hero_id, data.army_id, data.quality, soul_num, has_card, data.level, data.star, 0);
    }

    /// <summary>
    /// Builds a RoleData from a server playerCard; grade, soul count and the five skill levels come
    /// from the record.
    /// </summary>
    public static RoleData GetRoleDataByCardInfo(ZensaRix.NetWork.playerCard pcard)
    {
        card_info.card_info_data cardInfo = GetCardInfoByID(pcard.card_id);

        role_info.role_info_data heroRoleData = pcard.hero_id == 0 ? new role_info.role_info_data() : GetRoleInfo(pcard.hero_id);

        card_list.card_list_data cardListData = new card_list.card_list_data();
        // The id is the record's own id, not derived from the local role count as in the builders
        // above.
        cardListData.id = pcard.id;
        cardListData.card_id = pcard.card_id;
        cardListData.level = pcard.level;
        cardListData.quality = pcard.quality;
        cardListData.grade = pcard.grade;
        cardListData.hero_id = pcard.hero_id;
        cardListData.soul_num = pcard.soul_num;
        cardListData.has_card = pcard.has_card;
        cardListData.skill1_level = pcard.sl1;
        cardListData.skill2_level = pcard.sl2;
        cardListData.skill3_level = pcard.sl3;
        cardListData.skill4_level = pcard.sl4;
        cardListData.skill5_level = pcard.sl5;

        //角色等级属性
        role_level_info.role_level_info_data roleHeroLvData = GetRoleLevelInfo(0);

        RoleData roleData = new RoleData();
        roleData.cardInfoData = cardInfo;
        roleData.roleHeroInfo = heroRoleData;
        roleData.roleHeroLvData = roleHeroLvData;
        roleData.cardListData = cardListData;

        ReFreshRoleData(roleData);

        return roleData;
    }

    /// <summary>
    /// On a missing id this logs a warning and returns a new empty row, so callers never get null
    /// but may get default field values.
    /// </summary>
    public static skill_info.skill_info_data GetActiveSkillByID(int id)
    {

        skill_info.skill_info_data resultData;
        resultData = skill_info.GetDataById(id);
        if (resultData != null)
            return resultData;

        Logger.LogWarning(" GetActiveSkillByID failed! id: " + id);
        return new skill_info.skill_info_data();
    }

    /// <summary>
    /// Chains the lookup above with a fresh extended record, so an unknown id still yields an
    /// extended record, built from an empty row.
    /// </summary>
    public static skill_active_info_data_Extend GetActiveSkillByIDAndStar(int id, int level)
    {
        return GetActiveSkillByDataAndStar(GetActiveSkillByID(id),level);
    }

    /// <summary>
    /// A new extended record is created per call and filled by FreshProperyEnhance from the given
    /// row and level.
    /// </summary>
    public static skill_active_info_data_Extend GetActiveSkillByDataAndStar(skill_info.skill_info_data data, int level)
    {
        skill_active_info_data_Extend SKILL_INFO = new skill_active_info_data_Extend();
        SKILL_INFO.FreshProperyEnhance(data, level);
        return SKILL_INFO;
    }

    /// <summary>
    /// Sets a team skill's atk to the average physical-plus-magic attack of the cards in the
    /// formation of type fType, scaled by skill_effect_ratio as a percentage. It returns with sData
    /// unchanged when sData is null, fType is eMax or above, or the formation is missing from
    /// formDatasDic or is null.
    /// </summary>
    public static void FreshTeamSkillATK(ref skill_active_info_data_Extend sData, FormationType fType)
    {
        if (sData == null || (int)fType >= (int)FormationType.eMax)
            return;

        if (LocalUserData.GetInstance().formDatasDic == null || !LocalUserData.GetInstance().formDatasDic.ContainsKey((int)fType))
            return;

        Dictionary<int, FormListData> formData = LocalUserData.GetInstance().formDatasDic[(int)fType];

        if (formData == null)
            return;

        card_list.card_list_data cData = null;
        float totalATK = 0f;
        int ccount = 0;

        foreach (var item in formData)
        {
            if (item.Value == null)
                continue;
            cData = item.Value.cardListData;
            // Each card's result properties are refreshed through the ref before its attacks are
            // summed; null form entries are skipped and not counted.
            Formula_cs.FreshCardListResultProperty(ref cData);
            totalATK += cData.ph_atk + cData.mg_atk;
            ccount++;
        }
        // Example: two cards with attack totals 300 and 501 give 801 / 2 = 400.5, cut to 400
        // before scaling; with skill_effect_ratio 150 this is 400 * 150 / 100 = 600. With no
        // counted cards the divisor becomes 1 and the total is 0, so atk is 0.
        sData.atk = (int)(totalATK / (ccount == 0 ? 1 : ccount)) * sData.skill_effect_ratio / 100;
    }

    /// <summary>
    /// Returns a copy of a skill_info row in which every negative int field is made positive, e.g.
    /// -30 becomes 30; float and other field types keep their sign. The table row itself is not
    /// touched because SetValue acts only on the new refData object.
    /// </summary>
    public static skill_info.skill_info_data GetActiveSkillByID_WithOutNeg(int id)
    {
        
        skill_info.skill_info_data resultData;
        resultData = skill_info.GetDataById(id);
        skill_info.skill_info_data refData = new skill_info.skill_info_data();
        if (resultData == null)
        {
            Logger.LogWarning(" Get Skill Data is Null! for skillid:" + id);
        }
        Formula_cs.ValueCopy(resultData, refData);
        if (refData != null)
        {
            // GetFields without binding flags lists only public fields, so non-public members keep
            // their copied values.
            var fieldIAry = refData.GetType().GetFields();
            foreach (var it in fieldIAry)
            {
                if( typeof(int) == it.FieldType )
                {
                    int nvalue = (int)it.GetValue(refData);
                    if( 0 > nvalue )
                    {
                        nvalue = -nvalue;
                        it.SetValue(refData,nvalue);
                    }
                }
            }
            return refData;
        }
        return new skill_info.skill_info_data();
    }

    /// <summary>
    /// Returns the passive-skill row, or a new empty row without any logging when the id is
    /// missing.
    /// </summary>
    public static skill_passive_info.skill_passive_info_data GetPassiveSkillByID(int id)
    {
        skill_passive_info.skill_passive_info_data resultData;
        resultData = skill_passive_info.GetDataById(id);
        if (resultData != null)
            return resultData;

        return new skill_passive_info.skill_passive_info_data();
    }


    /// <summary>
    /// An unknown id yields a new empty row instead of null, so the builders above always receive a
    /// non-null cardInfo.
    /// </summary>
    public static card_info.card_info_data GetCardInfoByID(int id)
    {
        card_info.card_info_data resultData;
        resultData = card_info.GetDataById(id);
        if (resultData != null)
            return resultData;

        return new card_info.card_info_data();

    }
    /// <summary>
    /// Returns the first store entry whose product_id equals productId; when none match it asserts
    /// and returns null, so callers must check.
    /// </summary>
    public static shop_info_ios.shop_info_ios_data GetShopInfoIos(string productId)
    {
        List<shop_info_ios.shop_info_ios_data> itemArr = null;
        // The three arrays are parallel: column names, comparison operators and values, one entry
        // per condition.
        itemArr = shop_info_ios.GetDataByQuery(new string[] { "product_id" }, new string[] { "=" }, new string[] { productId });

        if (itemArr == null || itemArr.Count <= 0 )
        {
            Logger.Assert(false, "error! product_id= " + productId);
            return null;
        }
        return itemArr[0];
    }
    //通过id得到角色的牌（神将和英雄）
    public static List<all_cards_info.all_cards_info_data> GetAllCardInfoListByNumber(int number)
    {
        List<all_cards_info.all_cards_info_data> itemArr = null;
        // Matches rows whose num equals number and whose available and card_type are both 1; every
        // value is passed as a string.
        itemArr = all_cards_info.GetDataByQuery(new string[] { "num", "available", "card_type" }, new string[] { "=", "=","="}, 
            new string[] { Convert.ToString(number), "1","1" });

        // Logger.Assert returns whether its condition held, so an empty result sends control to
        // the empty-list return.
        if (!Logger.Assert(itemArr.Count > 0, string.Empty))
            return new List<all_cards_info.all_cards_info_data>();

        return itemArr;
    }
    public static List<all_cards_info.all_cards_info_data> GetAllCardInfoList()
    {
        List<all_cards_info.all_cards_info_data> itemArr = null;
        // Same guard as above, but selects every available type-1 card that can drop from gacha,
        // filtering on loot_from_gacha = 1 instead of num.
        itemArr = all_cards_info.GetDataByQuery(new string[] { "available", "card_type","loot_from_gacha" }, new string[] { "=", "=", "=" },
            new string[] { "1", "1","1" });

        if (!Logger.Assert(itemArr.Count > 0, string.Empty))
            return new List<all_cards_info.all_cards_info_data>();

        return itemArr;
    }

    public static arena_config_info.arena_config_info_data GetArenaConfig(int id)
    {
        arena_config_info.arena_config_info_data resultData;
        // Unlike most lookups here, no empty-row fallback is applied; the table's result is
        // returned as is.
        resultData = arena_config_info.GetDataById(id);

        return resultData;
    }

    /// <summary>
    /// Maps a usage type to a localized label: the formation and skill cases each fetch a text from
    /// MLangMgr, while eNone or any unknown value gives an empty string.
    /// </summary>
    public static string GetCardUsedByText(int type)
    {
        if (type == (int)ECardUserBy.eNone)
            return string.Empty;

        if (type == (int)ECardUserBy.eByFormation)
            return MLangMgr.Inst().GetText(70001);

        if (type == (int)ECardUserBy.eBySkill)
            return MLangMgr.Inst().GetText(70002);

        return string.Empty;
    }


    public static role_level_info.role_level_info_data GetRoleLevelInfo(int level)
    {
        role_level_info.role_level_info_data resultData;
        // Row ids are offset by one from levels: level 0 reads row 1 and level 9 reads row 10; the
        // result is not null-checked.
        resultData = role_level_info.GetDataById(level + 1);

        return resultData;
    }


    public static role_info.role_info_data GetRoleInfo(int kind)
    {
        role_info.role_info_data resultData;
        // Unknown role ids yield a new empty row, so a hero_id or army_id with no row gives
        // default stats instead of null.
        resultData = role_info.GetDataById(kind);
        if (resultData == null)
            return new role_info.role_info_data();

        return resultData;
    }

    public static int GetSkillId(int star, ZensaRix.Db.role_info.role_info_data role)
    {
        // Stars 2 to 5 select skill_id2 to skill_id5; 1, 0, negatives and anything above 5 all
        // fall back to skill_id1.
        switch (star)
        {
            case 2: return role.skill_id2;
            case 3: return role.skill_id3;
            case 4: return role.skill_id4;
            case 5: return role.skill_id5;
            case 1:
            default: return role.skill_id1;
        }
    }

    public static RoleData GetRoleDataByCardId(int card_id)
    {
        // Builds a RoleData only for card ids present in cardGet_CardId, through the
        // all_cards_info overload; any other id returns null.
        if (LocalUserData.GetInstance().cardGet_CardId.ContainsKey(card_id))
        {
            all_cards_info.all_cards_info_data CardData = LocalUserData.GetInstance().cardGet_CardId[card_id];
            return GetRoleDataByCardInfo(CardData);
        }
        return null;
    }


    public static building_info.building_info_data GetBuildingInfo(int kind)
    {
        building_info.building_info_data resultData;
        resultData = building_info.GetDataById(kind);
        // A missing building row triggers an assert and returns a new empty row rather than null.
        if (!Logger.Assert(null != resultData, "error !!search table[role_info] failed, id=" + kind))
            return new building_info.building_info_data();

        return resultData;
    }

    public static equipment_lv_info.equipment_lv_info_data GetEquipLvInfo(int lv, int id)
    {
        List<equipment_lv_info.equipment_lv_info_data> costArr = null;
        // Both conditions must match: lv and equipment_id; the first match is returned, or null
        // after an assert when none exists.
        costArr = equipment_lv_info.GetDataByQuery(new string[] { "lv", "equipment_id" }, new string[] { "=", "=" }, new string[] { lv.ToString(), id.ToString() });
        if (costArr == null || costArr.Count <= 0)
        {
            Logger.Assert(false, "error! invail para id= " + id + "lv" + lv);
            return null;
        }
        return costArr[0];
    }

    public static card_info.card_info_data GetCardInfo(int id)
    {
        card_info.card_info_data resultData;
        // Same behavior as GetCardInfoByID: a new empty row on a miss.
        resultData = card_info.GetDataById(id);
        if (resultData != null)
            return resultData;

        return new card_info.card_info_data();
    }

    //通过关卡id得到地图id
    public static int GetStageMapID(int stage_id)
    {

        // An unknown stage gives an empty stage row, so the map id returned is that row's default
        // rather than an error.
        stage_info.stage_info_data resultData = GetPveStageInfoDataByID(stage_id);
        return resultData.map_id;
    }

    public static stage_info.stage_info_data GetPveStageInfoDataByID(int stage_id)
    {
        stage_info.stage_info_data resultData;
        resultData = stage_info.GetDataById(stage_id);
        if (resultData != null)
            return resultData;

        return new  stage_info.stage_info_data();
    }

    public static int GetSoldierId(int id)
    {
        // The rule dictionary tags card_id with "int" and is handed to the query along with the
        // conditions.
        Dictionary<string, string> rule = new Dictionary<string, string>();
        rule.Add("card_id", "int");
        // Finds the card whose army_id equals id and whose card_type is CardType.Soldier; the
        // first match's card_id is returned, or 0 after an assert when none exist.
        List<all_cards_info.all_cards_info_data> itemArr = all_cards_info.GetDataByQuery(new string[] { "army_id", "card_type" }, new string[] { "=", "=" },
            new string[] { id.ToString(), ((int)CardType.Soldier).ToString() }, rule);

        if (itemArr == null || itemArr.Count <= 0)
        {
            Logger.Assert(false, "error! all_cards_info not find army_id=" + id);
            return 0;
        }
        return itemArr[0].card_id;
    }

    public static pvp_card_list.pvp_card_list_data GetPvpCardListById(int id)
    {
        // Reads from pvpRoleDatasDic; an absent id asserts and returns null.
        if (!LocalUserData.GetInstance().pvpRoleDatasDic.ContainsKey(id))
        {
            Logger.Assert(false, "there is no pvpCardList for id " + id);
            return null;
        }
        return LocalUserData.GetInstance().pvpRoleDatasDic[id].cardListData;
    }

    #region  == 属性计算

    //合并角色和兵种的附加属性数值，兵种附加属性是乘以数量count的，所以是增加的属性
    public static int[] CombinePropertyResult(int card_id, int role_id, int level, int quality, int grade,int star, bool isPlayer, int army_id, int memberCount)
    {

        // Hero stats use the real level and star; army stats are computed as if at level 1 and
        // star 1, with the same quality and grade.
        int[] resultAry = GetRolePropertyResult(card_id, role_id, level, quality, grade,star);
        int[] armyAry = GetRolePropertyResult(card_id, army_id, 1, quality, grade,1);

        if (resultAry.Length != armyAry.Length)
        {
            Logger.LogWarning("Length not fit!");
            return resultAry;
        }

        for (int ii = 0, imax = resultAry.Length; ii < imax; ++ii)
        {
            // Example: hero hp 1000, army hp 50 and memberCount 4 give 1000 + 50 * 4 = 1200; all
            // nine slots are combined the same way.
            resultAry[ii] += armyAry[ii] * memberCount;
        }

            return resultAry;
    }

    /// <summary>
    /// Builds battle data for an enemy from its role id, returning null when the role row is
    /// missing. The card gets id -1, star 1, no members, skill1 and skill2 at the enemy level, and
    /// skills 3 to 5 only when their skill_info unlock_level is at most that level.
    /// </summary>
    public static RoleData GetEnemyCardListDataByParam_OnBattle(int cardId, int roleType, int level, int qua, int grade, bool withBuild = false)
    {
        card_list.card_list_data cData = null;

        ZensaRix.Db.role_info.role_info_data roleData = role_info.GetDataById(roleType);

        if (roleData == null)
            return null;

        cData = new card_list.card_list_data();
        cData.id = -1;
        cData.card_id = cardId;
        cData.hero_id = roleType;
        cData.level = level;
        cData.quality = qua;
        cData.grade = grade;
        cData.member_num = 0;
        cData.star = 1;
        cData.skill1_level = level;
        cData.skill2_level = level;
        cData.skill3_level = 0;
        cData.skill4_level = 0;
        cData.skill5_level = 0;

        int skillId = roleData.skill_id3;
        var data = skill_info.GetDataById(skillId);
        if (data != null && level >= data.unlock_level)
        {
            // Example at level 30 with all three unlocked: skill3 is 30, skill4 is 30 - 20 = 10,
            // skill5 is max(0, -10) = 0; a locked or missing skill stays 0.
            cData.skill3_level = Mathf.Max(0, level);
        }

        skillId = roleData.skill_id4;
        data = skill_info.GetDataById(skillId);
        if (data != null && level >= data.unlock_level)
        {
            cData.skill4_level = Mathf.Max(0, level - 20);
        }

        skillId = roleData.skill_id5;
        data = skill_info.GetDataById(skillId);
        if (data != null && level >= data.unlock_level)
        {
            cData.skill5_level = Mathf.Max(0, level - 40);
        }

        // The finished card data is turned into a RoleData by GetRoleData.
        return GetRoleData(cData);
    }

    /// <summary>
    /// Returns a 2 by 9 array for an owned card's hero: row 0 holds the stored card list values,
    /// and row 1 holds a copy with the equipment and passive-skill bonuses added. Returns null when
    /// the card is not owned or role_id is not the card's hero id; an army id only adds an extra
    /// warning.
    /// </summary>
    public static int[,] GetRolePropertyResultByServer(int card_id, int formIndex, int role_id)
    {

        if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(card_id))
        {
            Logger.LogMsg(" card is not belong player! card_id:" + card_id);

            return null;
        }

        RoleData rd = LocalUserData.GetInstance().roleDatasDic[card_id];
        if (role_id == rd.cardListData.hero_id)
        {

            // 这里读取数据
            ZensaRix.Db.card_list.card_list_data equipData = null;
            GetRoleDataEquipData(ref equipData, card_id);

            ZensaRix.Db.card_list.card_list_data oridata = new card_list.card_list_data();
            // Bonuses go onto this copy, so rd.cardListData, which supplies row 0, keeps its
            // stored values.
            Formula_cs.ValueCopy(rd.cardListData, oridata);

            card_list.card_list_data passiveSkillData = new card_list.card_list_data();
            card_list.card_list_data suitData = new card_list.card_list_data();
            GetPassiveSkillPro(rd,ref passiveSkillData);

            ProCardListProperty(oridata, equipData);
            ProCardListProperty(oridata, passiveSkillData);
            ProCardListProperty(oridata, suitData);

            // Both rows use the same slot order as GetRolePropertyResult: hp, physical attack,
            // physical defense, magic attack, magic defense, hit rate, dodge, crit, anti-crit.
            return new int[,] { { rd.cardListData.hp, rd.cardListData.ph_atk, rd.cardListData.ph_def, rd.cardListData.mg_atk, rd.cardListData.mg_def, rd.cardListData.hit_rate, rd.cardListData.dodge, rd.cardListData.crit, rd.cardListData.anti_crit },
                                        { oridata.hp, oridata.ph_atk, oridata.ph_def, oridata.mg_atk, oridata.mg_def, oridata.hit_rate, oridata.dodge, oridata.crit, oridata.anti_crit } };
        }else
        if( role_id == rd.cardListData.army_id )
        {
            Logger.LogWarning("GetRolePropertyResultByServer access to army!");
        }

        Logger.LogWarning(" role_id is wrong!!:"+role_id + "  rd.heorId:" + rd.cardListData.hero_id + "  rd.armyId:" + rd.cardListData.army_id);
        return null;
    }

    //最终结果属性[HP,ATK,DEF,MATK,MDEF, 命中，闪避，暴击，抗暴] 的9个int
    public static int[] GetRolePropertyResult(int card_id, int role_id,int level,int quality,int grade,int star)
    { 
        // All nine slots start at 0, so a card_id of 0 returns all zeros.
        int[] resultAry = new int[9];

        if (card_id == 0)
            return resultAry;

        card_info.card_info_data cData = GetCardInfo(card_id);
        role_info.role_info_data rData = GetRoleInfo(role_id);

        if (null == cData || null == rData)
            return resultAry;

        //品阶影响的属性
        int QUannCof = GetGradeFieldValue(quality,grade);

        // GetPropertyUp gives a growth multiplier that scales each stat's per-stat up value from
        // the role row, while QUannCof comes from quality and grade alone.
        int GradeUpCof = GetPropertyUp(rData,quality, grade);
        int ExValue = 0;

        // Each stat sends an 11-element array to Formula.CalcRoleProperty: the base value, the
        // quality coefficient, the level, the up value times GradeUpCof, then entries that are the
        // same for all five stats.
        int[] Ary2 = new int[]{ rData.hp,QUannCof,level,rData.health_up* GradeUpCof
                                    ,0,0,0,0,1,ExValue,1};
        int HealthResult = Formula.CalcRoleProperty(Ary2);

        resultAry[0] = HealthResult;

        int[] AryAtk = new int[] {  rData.ph_atk,QUannCof,level,rData.ph_atk_up*GradeUpCof
                                    ,0,0,0,0,
                                    1,ExValue,1};
        int AtkCalResult = Formula.CalcRoleProperty(AryAtk);
        resultAry[1] = AtkCalResult;

        int[] MatkAry = new int[] { rData.mg_atk,QUannCof,level,rData.mg_atk_up*GradeUpCof
                                    ,0,0,0,0,1,ExValue,1};
        int MatkResult = Formula.CalcRoleProperty(MatkAry);
        resultAry[3] = MatkResult;


        int[] MdefAry = new int[] { rData.mg_def,QUannCof,level,rData.mg_def_up*GradeUpCof
                                    ,0,0,0,0,1,ExValue,1};
        int MDefResult = Formula.CalcRoleProperty(MdefAry);

        int[] AphyDefAry = new int[] {  rData.ph_def, QUannCof, level, rData.ph_def_up * GradeUpCof
                                    ,0,0,0,0,
                                    1,ExValue,1};
        int AphyDefResult = Formula.CalcRoleProperty(AphyDefAry);

        //这里记得判断数值是不是999999
        if (rData.ph_def >= 999990)
        {
            // Base defenses at or above 999990 skip the formula and are used as is, so such values
            // are not scaled by level, quality or grade.
            AphyDefResult = rData.ph_def;
        }

        if (rData.mg_def >= 999990)
        {
            MDefResult = rData.mg_def;
        }


        resultAry[2] = AphyDefResult;
        resultAry[4] = MDefResult;

        // Hit rate, dodge, crit and anti-crit come straight from the role row and ignore level,
        // quality, grade and star.
        resultAry[5] = rData.hit_rate;
        resultAry[6] = rData.dodge;
        resultAry[7] = rData.crit;
        resultAry[8] = rData.anti_crit;

        return resultAry;
    }


    public static int[] GetRolePropertyResult(RoleData rd, Welvavex.Logic.Role.CoDef.ETeamType teamType)
    {
        // Uses the army role row for eSoldier and the hero row for any other team type, with the
        // card's own level, quality, grade and star.
        return Formula_cs.GetRolePropertyResult(rd.cardInfoData.id,
                                                        teamType == Welvavex.Logic.Role.CoDef.ETeamType.eSoldier ? rd.roleArmyInfo.id : rd.roleHeroInfo.id,
                                                        rd.cardListData.level,
                                                        rd.cardListData.quality, rd.cardListData.grade,rd.cardListData.star);
    }
    #endregion

    public static PvpBuildingData GetBuildingDataByPvpBuildingList(pvp_building_list.pvp_building_list_data data)
    {
        // A missing kind still yields a result, carrying the empty row from GetBuildingInfo.
        PvpBuildingData resultData = new PvpBuildingData();
        building_info.building_info_data BuildingData = GetBuildingInfo(data.kind);

        resultData.buildingListData = data;
        resultData.buildingInfoData = BuildingData;

        return resultData;
    }

    public static PvpFormListData GetFormListDataByPvpFormList(pvp_form_list.pvp_form_list_data data)
    {
        PvpFormListData resultData = new PvpFormListData();
        // Returns null when data is null or its card has no PVP card list.
        var data3 = data == null ? null : GetPvpCardListById(data.card_id);
        if (data == null || data3 == null)
            return null;

        resultData.formListData = data;
        resultData.cardListData = data3;

        return resultData;
    }

    public static PvpRoleData GetPvpRoleDataByPvpCardList(pvp_card_list.pvp_card_list_data data)
    {
        // The PVP card list is refreshed in place through ref before it is wrapped, so the
        // returned data carries the refreshed values; grade info always reads card_grade_info row
        // 1.
        FreshPvpCardListResultProperty(ref data);

        PvpRoleData rd = new PvpRoleData();
        rd.cardInfoData = Formula_cs.GetCardInfo(data.card_id);
        rd.cardGradeInfo = card_grade_info.GetDataById(1);
        rd.roleHeroInfo = Formula_cs.GetRoleInfo(data.hero_id);
        rd.roleArmyInfo = Formula_cs.GetRoleInfo(data.army_id);
        rd.cardListData = data;

        return rd;
    }

    public static card_list.card_list_data GetPlayerPropertyResult(RoleData rd, bool equip = true, bool ringSkill = true, bool passiveSkill = true)
    {
        // Stats are computed on a new record copied from rd.cardListData, with equipment and
        // passive-skill bonuses added when their flags are set. A null rd or card list logs a
        // warning and returns the empty record.
        card_list.card_list_data result = new card_list.card_list_data();
        if (rd == null || rd.cardListData == null)
        {
            Logger.LogWarning(" Formula_cs GetPlayerRoleDataForce RoleData is Null! ");
            return result;
        }

        ValueCopy(rd.cardListData, result);

        

        // 这里读取数据
        card_list.card_list_data equipData = null;
        if (equip)
        {
            // Equipment is looked up by the card list id copied into result.
            GetRoleDataEquipData(ref equipData, result.id);
        }

        card_list.card_list_data passiveSkillData = null;
        card_list.card_list_data synastrySkillData = null;

        if (passiveSkill)
        {
            GetPassiveSkillPro(rd, ref passiveSkillData);
        }
        ProCardListProperty(result, equipData);
        ProCardListProperty(result, synastrySkillData);
        ProCardListProperty(result, passiveSkillData);

        // ReFreshRoleData runs after result is built, so result reflects the card list as it stood
        // before this refresh.
        ReFreshRoleData(rd);

        return result;
    }

    public static int GetPlayerRoleDataForce(RoleData rd, bool equip = true, bool ringSkill = true, bool passiveSkill = false)
    {
        // Passive skills default to off here, while GetPlayerPropertyResult defaults them to on; a
        // null rd gives 0.
        card_list.card_list_data result = GetPlayerPropertyResult(rd, equip, ringSkill, passiveSkill);
        return rd == null ? 0 : GetCombatPower(result, rd);
    }

    public static int GetCombatPower(card_list.card_list_data cardListData, RoleData rd)
    {
        if (cardListData == null)
        {
            Logger.Assert(false, " cardListData is null!! ");
            return 0;
        }
        // rd must not be null, since both its role rows are read. GetCombatPower_Soldier returns
        // 0, so the total equals the hero part, truncated to int.
        float HeroCombatValue = Formula_cs.GetCombatPower_Hero(cardListData, rd.roleHeroInfo);
        float SoldierCombatValue = Formula_cs.GetCombatPower_Soldier(cardListData, rd.roleArmyInfo);
        float FinalValue = HeroCombatValue + SoldierCombatValue;
        return (int)FinalValue;
    }

    /// <summary>
    /// 血量数值的计算 alpha = HP/35 + 命中/4 +闪避/4 +暴击/4 +抗暴/4 
    /// 各种技能等级计算(N+1)a + (m+1)b  +  ∑ c +  ∑ d  + ∑ e 
    /// </summary>
    public static int GetCombatPower(Role.Property pro,bool isSimpleCardList = true)
    {
        // Returns 0 when pro, its base damage data, its RoleData or its card list is missing;
        // stats come from pro, skill levels from the card list, and baseType selects the attack
        // type.
        if (pro == null || pro.CommonDamage_Base == null || pro.rd == null || pro.rd.cardListData == null)
            return 0;

        return (int)GetCombatPower(
            pro.mPhAtk,
            pro.mPhDef,
            pro.mMgAtk,
            pro.mMgDef,
            pro.mHealth,
            pro.hit_rate,
            pro.dodge,
            pro.crit,
            pro.anti_crit,
            pro.rd.cardListData.skill1_level,
            pro.rd.cardListData.skill2_level,
            pro.rd.cardListData.skill3_level,
            pro.rd.cardListData.skill4_level,
            pro.rd.cardListData.skill5_level,
            (int)pro.CommonDamage_Base.baseType);
    }

    public static float GetCombatPower(float ph_atk,float ph_def, float mg_atk,float mg_def,float hp,
       float hit_rate, float dodge, float crit, float anti_crit,
        int skill1_lv, int skill2_lv, int skill3_lv, int skill4_lv, int skill5_lv, int commonAttackType)
    {
        float FinalValue = 0f;

        // commonAttackType  （1物理， 2魔法)
        if (commonAttackType == 1)
        {
            // Type 1 keeps only physical attack; every other value, not just 2, keeps only magic
            // attack.
            mg_atk = 0;
        }else
        {
            ph_atk = 0;
        }
        // Per-skill weights come from skill_config_info row 1; a missing row logs a warning and
        // the power is 0.
        skill_config_info.skill_config_info_data confData = ZensaRix.Db.skill_config_info.GetDataById(1);

        if (confData == null)
        {
            Logger.LogWarning("ERROR ERROR ERROR ERROR! skill_config_info not found data for id 1 !!!!!!!");
            return 0f;
        }

        // Example with type 1, ph_atk 200, ph_def 100, mg_def 80, hp 3500 and rate stats summing
        // to 40: 200 + 100 + 80 + 100 + 10 = 490 before skills. Skills 1 and 2 add their weight
        // times level plus one, so they count even at level 0; skills 3 to 5 add weight times
        // level.
        FinalValue =
            ph_atk
            + mg_atk
            + ph_def
            + mg_def
            + hp * 1 / 35f
            + (hit_rate + dodge + crit + anti_crit) * 1 / 4f

            + (skill1_lv + 1) * confData.skill1
            + (skill2_lv + 1) * confData.skill2
            + (skill3_lv) * confData.skill3
            + (skill4_lv) * confData.skill4
            + (skill5_lv) * confData.skill5;

        return FinalValue;
    }
    


    /// <summary>
    /// 武将战斗力系数
    /// </summary>
    /// <param name="cardListData"></param>
    /// <param name="roleData"></param>
    public static float GetCombatPower_Hero(card_list.card_list_data cardListData, role_info.role_info_data roleData)
    {
        // The two nulls are asserted separately so the log shows which argument was missing, then
        // 0 is returned.
        if (roleData == null || cardListData == null)
        {
            Logger.Assert(null != roleData, " roleData is Null! ");
            Logger.Assert(null != cardListData, " cardListData is Null! ");
            return 0f;
        }

        // The attack type comes from the hero row's common_atk_type.
        return GetCombatPower(cardListData.ph_atk,
           cardListData.ph_def,
           cardListData.mg_atk,
           cardListData.mg_def,
           cardListData.hp,
           cardListData.hit_rate,
           cardListData.dodge,
           cardListData.crit,
           cardListData.anti_crit,
           cardListData.skill1_level,
           cardListData.skill2_level,
           cardListData.skill3_level,
           cardListData.skill4_level,
           cardListData.skill5_level,
           roleData.common_atk_type);
    }

    /// <summary>
    /// 兵种战斗力系数
    /// </summary>
    /// <param name="cardListData"></param>
    /// <param name="roleData"></param>
    public static float GetCombatPower_Soldier(card_list.card_list_data cardListData, role_info.role_info_data roleData)
    {
        return 0f;
    }

    /// <summary>
    /// 兵种战斗力系数
    /// </summary>
    /// <param name="cardListData"></param>
    /// <param name="roleData"></param>
    public static float GetCombatPower_Soldier(card_list.card_list_data cardListData, role_info.role_info_data roleData,int num)
    {
        return 0f;
    }


    //继续计算技能属性提升最后一个阶段
    public static void GetSkillInfoResult(ZensaRix.Db.skill_info.skill_info_data oldData, int level, ref ZensaRix.Db.skill_info.skill_info_data dD)
    {
        // Writes level-scaled skill values into dD: each field is its base plus its per-level
        // increment times (level - 1), so level 1 gives the base values. A null oldData asserts
        // and leaves dD unchanged, and a null dD is replaced with a new row the caller sees
        // through ref.
        if (oldData == null)
        {
            Logger.Assert(null != oldData, " GetSkillInfoResult oldData is null! ");
            return;
        }

        if( dD == null )
            dD = new skill_info.skill_info_data();

        // Example: level 5 gives TempValue 4, so crit_enhance 10 with property_enhance_up 2
        // becomes 10 + 2 * 4 = 18; enhance and add fields with a base of 0 stay 0 at every level,
        // while skill_add and status_add always scale.
        int TempValue = level - 1;
        //技能附加属性
        dD.skill_add = oldData.skill_add + oldData.skill_add_up * TempValue;
        //状态附加效果
        dD.status_add = oldData.status_add + oldData.status_add_up * TempValue;

        //如果数值是0，那么不进入计算
        //抗暴
        dD.anti_crit_enhance = oldData.anti_crit_enhance == 0 ? 0 : oldData.anti_crit_enhance + oldData.property_enhance_up * TempValue;
        //攻速
        dD.atk_speed_enhance = oldData.atk_speed_enhance == 0 ? 0 : oldData.atk_speed_enhance + oldData.property_enhance_up * TempValue;
        //暴击
        dD.crit_enhance = oldData.crit_enhance == 0 ? 0 : oldData.crit_enhance + oldData.property_enhance_up * TempValue;
        //闪避
        dD.dodge_enhance = oldData.dodge_enhance == 0 ? 0 : oldData.dodge_enhance + oldData.property_enhance_up * TempValue;
        //命中
        dD.hit_rate_enhance = oldData.hit_rate_enhance == 0 ? 0 : oldData.hit_rate_enhance + oldData.property_enhance_up * TempValue;
        //HP
        dD.hp_enhance = oldData.hp_enhance == 0 ? 0 : oldData.hp_enhance + oldData.property_enhance_up * TempValue;
        //MATK
        dD.mg_atk_enhance = oldData.mg_atk_enhance == 0 ? 0 : oldData.mg_atk_enhance + oldData.property_enhance_up * TempValue;
        //MDEF
        dD.mg_def_enhance = oldData.mg_def_enhance == 0 ? 0 : oldData.mg_def_enhance + oldData.property_enhance_up * TempValue;
        //ATK
        dD.ph_atk_enhance = oldData.ph_atk_enhance == 0 ? 0 : oldData.ph_atk_enhance + oldData.property_enhance_up * TempValue;
        //DEF
        dD.ph_def_enhance = oldData.ph_def_enhance == 0 ? 0 : oldData.ph_def_enhance + oldData.property_enhance_up * TempValue;
        //行动速度
        dD.speed_enhance = oldData.speed_enhance == 0 ? 0 : oldData.speed_enhance + oldData.property_enhance_up * TempValue;
        //技能Final值生成
        //抗暴
        dD.anti_crit_add = oldData.anti_crit_add == 0 ? 0 : oldData.anti_crit_add + oldData.property_add_up * TempValue;
        //暴击
        dD.crit_add = oldData.crit_add == 0 ? 0 : oldData.crit_add + oldData.property_add_up * TempValue;
        //闪避
        dD.dodge_add = oldData.dodge_add == 0 ? 0 : oldData.dodge_add + oldData.property_add_up * TempValue;
        //命中
        dD.hit_rate_add = oldData.hit_rate_add == 0 ? 0 : oldData.hit_rate_add + oldData.property_add_up * TempValue;
        //HP
        dD.hp_add = oldData.hp_add == 0 ? 0 : oldData.hp_add + oldData.property_add_up * TempValue;
        //MATK
        dD.mg_atk_add = oldData.mg_atk_add == 0 ? 0 : oldData.mg_atk_add + oldData.property_add_up * TempValue;
        //MDEF
        dD.mg_def_add = oldData.mg_def_add == 0 ? 0 : oldData.mg_def_add + oldData.property_add_up * TempValue;
        //ATK
        dD.ph_atk_add = oldData.ph_atk_add == 0 ? 0 : oldData.ph_atk_add + oldData.property_add_up * TempValue;
        //DEF
        dD.ph_def_add = oldData.ph_def_add == 0 ? 0 : oldData.ph_def_add + oldData.property_add_up * TempValue;

    }
    }
}
