/*
 * Static helpers that turn table rows (role_info, card_info, card_grade_info, role_level_info,
 * card_list) into card stats. They also order and filter the player's cards held by the
 * LocalUserData singleton, level up or evolve a card, and read gacha and equipment rows.
 * GetRoleData fills a card_list_data with stats through FreshCardListResultProperty and wraps it
 * with its lookup rows in a RoleData. Levelling checks CardEnableLevelUp, charges the shared exp
 * pool, raises the level and then calls ReFreshRoleData, which computes stat differences before
 * writing new values. Sorting applies one comparer to the shared roleDatas list in place, and the
 * comparers fall through to one another (quality, grade, force, number, suit, id). Several lookups
 * find a table column by reflection, from a name built out of quality, grade or star digits.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using static ZensaRix.Db.user_list;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Role.CoDef;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.role_level_info;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.card_grade_info;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.UData;
using static ZensaRix.Db.card_list;
using System;
using static ZensaRix.Db.pvp_card_list;
using System.Reflection;
using static ZensaRix.Db.all_cards_info;
using static ZensaRix.Db.gacha_info;
using static ZensaRix.Db.equipment_lv_info;

namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        //通过角色id 当前级别达到的属性 level 基点即23级
        public static role_info_data GetBuildingPropertyResult(int role_id, int level)
        {
            // A fresh object is created up front, so when the role id is not found the caller gets
            // an empty role_info_data with default fields rather than null.
            role_info_data data = new role_info_data();

            //获取各属性
            role_info_data tempRoleInfo = GetRoleInfo(role_id);
            if (tempRoleInfo != null)
            {
                // Each of the five parameter arrays has the same layout, with the level at index
                // 2. Only the base value (index 0) and its growth value (index 3) change from one
                // stat to the next.
                int[] healthParame = { tempRoleInfo.hp, 100, level, tempRoleInfo.health_up, 0, 0, 0, 0, 100, 0, 1 };
                int health = Formula.CalcRoleProperty(healthParame);

                int[] physicalAParame = { tempRoleInfo.ph_atk, 100, level, tempRoleInfo.ph_atk_up, 0, 0, 0, 0, 100, 0, 1 };
                int physicalAttack = Formula.CalcRoleProperty(physicalAParame);

                int[] magicAParame = { tempRoleInfo.mg_atk, 100, level, tempRoleInfo.mg_atk_up, 0, 0, 0, 0, 100, 0, 1 };
                int magicAttack = Formula.CalcRoleProperty(magicAParame);

                int[] physicalDParame = { tempRoleInfo.ph_def, 100, level, tempRoleInfo.ph_def_up, 0, 0, 0, 0, 100, 0, 1 };
                int physicalDefence = Formula.CalcRoleProperty(physicalDParame);


                int[] magicDParame = { tempRoleInfo.mg_def, 100, level, tempRoleInfo.mg_def_up, 0, 0, 0, 0, 100, 0, 1 };
                int magicDefence = Formula.CalcRoleProperty(magicDParame);

                // The result carries only the five computed stats. Every other role_info_data
                // field keeps its default value, even though the source row had values for them.
                data = new role_info_data();
                data.ph_atk = physicalAttack;
                data.mg_atk = magicAttack;
                data.ph_def = physicalDefence;
                data.mg_def = magicDefence;
                data.hp = health;
            }
            return data;
        }

        //通过评级和品阶、星级获取的某个字段的值 任何字段前三部分不变
        public static int GetGradeFieldValue(int quality, int grade)
        {
            // Always reads row id 1 of card_grade_info. The column is chosen by a name made of
            // "base_up", the quality and the grade joined as text, so quality 2 and grade 3 read
            // column "base_up23".
            card_grade_info_data gradeData = card_grade_info.GetDataById(1);
            FieldInfo field = gradeData.GetType().GetField("base_up" + quality + grade);
            // A name with no matching field triggers an assert and yields 0 instead of throwing.
            if (field == null)
            {
                Logger.Assert(false, "error! card_grade_info_data id=" + gradeData.id + "no column [base_up" + quality + grade);
                return 0;
            }
            else
            {
                // A null column value counts as 0. Any other value goes through ToString and
                // int.Parse, which throws if the text is not an integer.
                return field.GetValue(gradeData) == null ? 0 : int.Parse(field.GetValue(gradeData).ToString());
            }
        }

        //获取当前品阶的属性提升倍率
        public static int GetPropertyUp(role_info_data data, int quality, int grade)
        {
            int r = 0;
            // Reads from the role row itself, not from the grade table. For example, quality 3 and
            // grade 1 read field "step_up31". This value later multiplies each growth stat in the
            // property formulas.
            FieldInfo field = data.GetType().GetField("step_up" + quality + grade);
            if (field == null)
            {
                Logger.Assert(false, "error! card_info_data no column [property_up" + quality + "]");
                return r;
            }
            else
            {
                // A value that does not parse as an integer gives 0, so a bad cell switches off
                // the growth multiplier instead of throwing.
                if (!int.TryParse(field.GetValue(data).ToString(), out r))
                    r = 0;
                return r;
            }
        }

        //通过评级和品阶、星级获取的某个字段的值 任何字段前三部分不变
        public static int GetGradeFieldInfoByFieldStr(card_info_data data, int aGrade, int star, string fieldStr)
        {
            // Stars above 3 are clamped, so stars 3, 4 and 5 all read the same column. For
            // example, aGrade 2 and star 5 read fieldStr + "23". Values of 3 or less are used
            // unchanged.
            if (star > 3)
            {
                star = 3;
            }
            // The column name is fieldStr followed by the grade and star digits as text. The
            // caller supplies the prefix, and the suffix is always grade then star.
            FieldInfo field = data.GetType().GetField(fieldStr + aGrade + star);
            if (field == null)
            {
                Logger.Assert(false, "error! card_info_data no column [" + fieldStr + aGrade + star + "]");
                return 0;
            }
            else
            {
                return field.GetValue(data) == null ? 0 : int.Parse(field.GetValue(data).ToString());
            }
        }

        //获取元组对应字段的值
        public static int GetFieldValue(role_info_data data, string field)
        {
            FieldInfo value = data.GetType().GetField(field);
            if (value == null)
            {
                Logger.Assert(false, "error! role_info_data no column [" + field + "]");
                return 0;
            }
            else
            {
                // The value is unboxed straight to int, so the named field must be an int field.
                // Any other field type throws an InvalidCastException here.
                return (int)value.GetValue(data);

            }
        }

        //角色默认排序(用于角色列表默认排序)
        public static int SortRoleDatasByNormal(RoleData a, RoleData b)
        {

            // Comparers here return -1 to place a before b, so every key in this chain sorts
            // descending.
            int quality1 = a.cardListData.quality;//a品阶
            int quality2 = b.cardListData.quality;//b品阶
            int grade1 = a.cardListData.grade;//a阶级
            int grade2 = b.cardListData.grade;//b阶级

            // Order is quality descending, then grade descending. Ties go to SortRoleDatasByForce,
            // which in turn falls to number, suit and finally card id.
            if (quality1 > quality2)
            {
                return -1;
            }
            else if (quality1 == quality2)
            {

                if (grade1 > grade2)
                {
                    return -1;
                }
                else if (grade1 == grade2)
                {
                    return SortRoleDatasByForce(a, b);
                }
                else if (grade1 < grade2)
                {
                    return 1;
                }
            }
            else if (quality1 < quality2)
            {
                return 1;
            }
            return 0;
        }

        //通过数字排序
        public static int SortRoleDatasByNumber(RoleData a, RoleData b)
        {
            int number1 = a.cardInfoData.number;
            int number2 = b.cardInfoData.number;
            // A card number of 1 is treated as 14, so it ranks above 13 in this descending order.
            // For example, 1 against 13 compares as 14 against 13 and the number-1 card comes
            // first.
            if (number1 == 1)
                number1 = number1 + 13;
            if (number2 == 1)
                number2 = number2 + 13;
            if (number1 > number2)
            {
                return -1;
            }
            else if (number1 < number2)
            {
                return 1;
            }
            else
            {
                // Equal numbers are settled by suit and then by id through SortRoleDatasBySuits.
                return SortRoleDatasBySuits(a, b);
            }
        }

        //角色等级排序
        public static int SortRoleDatasByLv(RoleData a, RoleData b)
        {
            // Level descending with no further tie-break. Cards of equal level return 0, and since
            // List.Sort is not stable their relative order can change between sorts.
            if (a.cardListData.level > b.cardListData.level)
            {
                return -1;
            }
            else if (a.cardListData.level < b.cardListData.level)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        //角色战力排序
        public static int SortRoleDatasByForce(RoleData a, RoleData b)
        {
            // Force is recomputed for both cards in every comparison, so sorting n cards calls
            // GetPlayerRoleDataForce on the order of n log n times.
            int force1 = GetPlayerRoleDataForce(a, true, true ,false);
            int force2 = GetPlayerRoleDataForce(b, true, true, false);
            if (force1 > force2)
            {
                return -1;
            }
            else if (force1 < force2)
            {
                return 1;
            }
            else
            {
                // Equal force falls through to number, suit and then id, which is how the
                // quality-based default sort reaches its final tie-break.
                return SortRoleDatasByNumber(a, b);
            }
        }

        //同纹章排序
        public static int SortRoleDatasBySuits(RoleData a, RoleData b)
        {
            int suits1 = a.cardInfoData.suits;
            int suits2 = b.cardInfoData.suits;

            // Higher suit value sorts first. When the suits are equal, the id comparison
            // decides, so two cards with the same suit are ordered by id.
            if (suits1 > suits2)
            {
                return -1;
            }
            else if (suits1 < suits2)
            {
                return 1;
            }
            else if (a.cardListData.id < b.cardListData.id)
            {
                return 1;
            }
            else if (a.cardListData.id > b.cardListData.id)
            {
                return -1;
            }
            else
            {
                // Only identical ids compare as equal.
                return 0;
            }
        }

        //获取已拥有的卡牌信息根据卡牌id-user
        public static RoleData GetRoleData_User(int cardIndex)
        {

            // Looks up the shared owned-card dictionary by card index. An index that is not
            // present returns null, so callers must check the result.
            if (LocalUserData.GetInstance().roleDatasDic.ContainsKey(cardIndex))
            {
                return LocalUserData.GetInstance().roleDatasDic[cardIndex];
            }
            return null;
        }
        //通过卡牌列表数据获取角色数据
        public static RoleData GetRoleData(card_list_data data)
        {

            // Stats are recomputed and written into the passed card_list_data object itself before
            // it is wrapped. The RoleData therefore refers to the same updated row the caller
            // holds.
            FreshCardListResultProperty(ref data);
            RoleData rd = new RoleData();
            rd.cardListData = data;
            rd.roleHeroInfo = GetRoleInfo(rd.cardListData.hero_id);
            rd.cardInfoData = GetCardInfo(data.card_id);
            // Grade info always comes from row 1, the same row GetGradeFieldValue reads, whatever
            // the card's quality or grade.
            rd.cardGradeInfo = card_grade_info.GetDataById(1);
            // Level info is looked up by the card's level at the time the RoleData is built.
            rd.roleHeroLvData = GetRoleLevelInfo(data.level);
            return rd;
        }

        /// <summary>
        /// 计算生成的角色往cardlist表里面加的属性
        /// </summary>
        public static void FreshCardListResultProperty(ref card_list_data data)
        {

            // A null row only logs a warning. Nothing is computed, and the caller keeps whatever
            // it passed.
            if (data == null)
            {
                Logger.LogWarning("FeshCardlistResultProperty!");
                return;
            }
            role_info_data rd = GetRoleInfo(data.hero_id);
            // If the hero or the card definition is missing, the row's stored stats are left as
            // they were, with no warning.
            if (rd == null)
            {
                return;
            }
            card_info_data cardInfo = GetCardInfoByID(data.card_id);
            if (cardInfo == null)
            {
                return;
            }
            // The returned array is read by position: 0 hp, 1 ph_atk, 2 ph_def, 3 mg_atk, 4
            // mg_def, then 5 hit_rate, 6 dodge, 7 crit, 8 anti_crit. Note that physical defence
            // comes before magic attack in this order.
            int[] props = GetRolePropertyResult(data.card_id, data.hero_id, data.level, data.quality, data.grade, 1);
            data.hp = props[0];
            data.ph_atk = props[1];
            data.ph_def = props[2];
            data.mg_atk = props[3];
            data.mg_def = props[4];

            data.hit_rate = props[5];
            data.dodge = props[6];
            data.crit = props[7];
            data.anti_crit = props[8];
        }

        /// <summary>
        /// 计算生成的角色往cardlist表里面加的属性
        /// </summary>
        public static void FreshPvpCardListResultProperty(ref pvp_card_list_data data)
        {

            if (data == null)
            {
                Logger.LogWarning("FeshCardlistResultProperty!");
                return;
            }
            role_info_data rd = GetRoleInfo(data.hero_id);
            if (rd == null)
            {
                return;
            }
            card_info_data cardInfo = GetCardInfoByID(data.card_id);
            if (cardInfo == null)
            {
                return;
            }
            // The PvP row takes only the first five stats (hp, the attacks and the defences). Hit
            // rate, dodge, crit and anti-crit from the same array are not copied here.
            int[] props = GetRolePropertyResult(data.card_id, data.hero_id, data.level, data.quality, data.grade, 1);
            data.hp = props[0];
            data.ph_atk = props[1];
            data.ph_def = props[2];
            data.mg_atk = props[3];
            data.mg_def = props[4];
        }
        /// <summary>
        /// filterType is cast to RoleFilterType. eAll and any unlisted value leave the list
        /// untouched. Suit and career filters rebind the caller's variable to a new filtered list,
        /// and the list object passed in is not modified.
        /// </summary>
        public static void GetFilterCardListInfo(ref List<RoleData> actedRole, int filterType = 0)
        {

            switch ((RoleFilterType)filterType)
            {
                case RoleFilterType.eAll:
                    break;
                case RoleFilterType.eSpade:
                    GetFilterCardBySuits(ref actedRole, ESuit.eSpade);
                    break;
                case RoleFilterType.eHeards:
                    GetFilterCardBySuits(ref actedRole, ESuit.eHeart);
                    break;
                case RoleFilterType.eClub:
                    GetFilterCardBySuits(ref actedRole, ESuit.eClub);
                    break;
                case RoleFilterType.eDiamond:
                    GetFilterCardBySuits(ref actedRole, ESuit.eDiamond);
                    break;

                case RoleFilterType.eWarrior:
                    GetFilterCardBySoldiers(ref actedRole, ESoldierCarceer.eWarrior);
                    break;
                case RoleFilterType.eShiled:
                    GetFilterCardBySoldiers(ref actedRole, ESoldierCarceer.eShiled);
                    break;
                case RoleFilterType.eArchor:
                    GetFilterCardBySoldiers(ref actedRole, ESoldierCarceer.eArchor);
                    break;
                case RoleFilterType.eMaster:
                    GetFilterCardBySoldiers(ref actedRole, ESoldierCarceer.eMaster);
                    break;
                case RoleFilterType.ePastor:
                    GetFilterCardBySoldiers(ref actedRole, ESoldierCarceer.ePastor);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Queries all_cards_info rows whose card_type is 1, fetching only the card_id and hero_id
        /// columns. Suit filters add a suits condition and career filters narrow the result in
        /// memory. An unlisted filter returns the empty list created below.
        /// </summary>
        private static List<all_cards_info_data> GetFilterSoulListInfo(int filterType)
        {

            int type = 1;
            Dictionary<string, string> cols = new Dictionary<string, string>();
            cols.Add("card_id", "int");
            cols.Add("hero_id", "int");
            List<all_cards_info_data> tempList = new List<all_cards_info_data>();
            switch ((RoleFilterType)filterType)
            {
                case RoleFilterType.eAll:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    break;
                case RoleFilterType.eSpade:
                    // Suit filters map to fixed column values: eSpade uses 4, eHeards 3, eClub 2
                    // and eDiamond 1.
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type", "suits" }, new string[] { "=", "=" }, new string[] { type.ToString(), 4.ToString() }, cols);

                    break;
                case RoleFilterType.eHeards:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type", "suits" }, new string[] { "=", "=" }, new string[] { type.ToString(), 3.ToString() }, cols);

                    break;
                case RoleFilterType.eClub:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type", "suits" }, new string[] { "=", "=" }, new string[] { type.ToString(), 2.ToString() }, cols);

                    break;
                case RoleFilterType.eDiamond:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type", "suits" }, new string[] { "=", "=" }, new string[] { type.ToString(), 1.ToString() }, cols);

                    break;

                case RoleFilterType.eWarrior:
                    // Career is not a column of this query, so all card_type 1 rows are loaded
                    // first and then filtered through each row's hero role info.
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    GetFilterSoulBySoldiers(ref tempList, ESoldierCarceer.eWarrior);
                    break;
                case RoleFilterType.eShiled:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    GetFilterSoulBySoldiers(ref tempList, ESoldierCarceer.eShiled);

                    break;
                case RoleFilterType.eArchor:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    GetFilterSoulBySoldiers(ref tempList, ESoldierCarceer.eArchor);

                    break;
                case RoleFilterType.eMaster:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    GetFilterSoulBySoldiers(ref tempList, ESoldierCarceer.eMaster);

                    break;
                case RoleFilterType.ePastor:
                    tempList = all_cards_info.GetDataByQuery(new string[] { "card_type" }, new string[] { "=" }, new string[] { type.ToString() }, cols);
                    GetFilterSoulBySoldiers(ref tempList, ESoldierCarceer.ePastor);
                    break;
                default:
                    break;
            }

            return tempList;
        }
        /// <summary>
        /// Builds a new list, keeping the original order, with only the cards whose card suit
        /// equals the enum value. It then swaps the caller's reference to point at that list.
        /// </summary>
        private static void GetFilterCardBySuits(ref List<RoleData> actedRole, ESuit suit)
        {
            List<RoleData> tempList = new List<RoleData>();

            for (int i = 0; i < actedRole.Count; i++)
            {
                if (actedRole[i].cardInfoData.suits == (int)suit)
                {
                    tempList.Add(actedRole[i]);
                }
            }
            actedRole = tempList;
        }

        private static void GetFilterCardBySoldiers(ref List<RoleData> actedRole, ESoldierCarceer soldier)
        {
            List<RoleData> tempList = new List<RoleData>();


            for (int i = 0; i < actedRole.Count; i++)
            {
                // The career comes from the hero role row attached to each RoleData, not from the
                // card row.
                if (actedRole[i].roleHeroInfo.soldiers_career == (int)soldier)
                {
                    tempList.Add(actedRole[i]);
                }
            }
            actedRole = tempList;
        }
        private static void GetFilterSoulBySoldiers(ref List<all_cards_info_data> tempList, ESoldierCarceer soldier)
        {
            List<all_cards_info_data> actedSoul = new List<all_cards_info_data>();
            for (int i = 0; i < tempList.Count; i++)
            {
                // One GetRoleInfo lookup is made per row, by the row's hero_id.
                if (GetRoleInfo(tempList[i].hero_id).soldiers_career == (int)soldier)
                {
                    actedSoul.Add(tempList[i]);
                }
            }
            tempList = actedSoul;
        }
        /// <summary>
        /// Sorts the shared LocalUserData roleDatas list in place, so every later reader of that
        /// list sees the new order. An unlisted sort type leaves the order unchanged.
        /// </summary>
        public static void SortRoleDatas(int sortType)
        {
            switch ((RoleSortType)sortType)
            {
                case RoleSortType.eQuality:
                    LocalUserData.GetInstance().roleDatas.Sort(SortRoleDatasByNormal);

                    break;
                case RoleSortType.eNumber:
                    LocalUserData.GetInstance().roleDatas.Sort(SortRoleDatasByNumber);
                    break;
                case RoleSortType.eForce:
                    LocalUserData.GetInstance().roleDatas.Sort(SortRoleDatasByForce);
                    break;

                case RoleSortType.eLv:
                    LocalUserData.GetInstance().roleDatas.Sort(SortRoleDatasByLv);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sorts the shared list first, then appends every entry to actedRole in that order.
        /// actedRole is not cleared, so anything already in it stays in front.
        /// </summary>
        public static void GetAllCardListInfo(ref List<RoleData> actedRole, int sortType = 1)
        {
            int num = LocalUserData.GetInstance().roleDatas.Count;//获取用户现有各类卡牌总数
            SortRoleDatas(sortType);
            // The loop counts from 1 and reads index i - 1, covering all num entries from position
            // 0 to num - 1.
            for (int i = 1; i <= num; i++)
            {
                actedRole.Add(LocalUserData.GetInstance().roleDatas[i - 1]);
            }
        }

        //获取卡魂
        public static void GetAllCardSoulListInfo(ref List<RoleData> souls)
        {
            // Cards that CardCoundBeCalled accepts go into temp, and all others go into temp2.
            // Each group is sorted separately, so accepted cards always come before the rest.
            List<RoleData> temp = new List<RoleData>();
            List<RoleData> temp2 = new List<RoleData>();

            souls.Clear();
            temp.Clear();
            temp2.Clear();
            // Dictionary order is not meaningful here; the sorts that follow set the final order,
            // except between cards that compare as equal.
            foreach (KeyValuePair<int, RoleData> item in LocalUserData.GetInstance().roleDatasDic)
            {

                if (CardCoundBeCalled(item.Value))
                {

                    temp.Add(item.Value);
                }
                else
                {
                    temp2.Add(item.Value);
                }
            }



            // The accepted group is ordered by number and suit. The other group is ordered by soul
            // count first, then by number and suit.
            temp.Sort(SortSouls);
            temp2.Sort(SortNum);

            // souls is rebound to temp itself and temp2 is appended to it. The list passed in was
            // cleared above but is not the list returned.
            souls = temp;
            for (int i = 0; i < temp2.Count; i++)
            {
                souls.Add(temp2[i]);

            }


        }
        public static int SortNum(RoleData a, RoleData b)
        {

            // Higher soul_num first. Equal counts fall back to the number and suit order of
            // SortSouls.
            if (a.cardListData.soul_num > b.cardListData.soul_num)
                return -1;
            if (a.cardListData.soul_num < b.cardListData.soul_num)
                return 1;
            return SortSouls(a, b);
        }
        public static int SortSouls(RoleData a, RoleData b)
        {
            int suits1 = a.cardInfoData.suits;
            int suits2 = b.cardInfoData.suits;
            // Number descending, then suit descending. Unlike SortRoleDatasByNumber, number 1 gets
            // no +13 adjustment here, so it sorts after higher numbers. Same number and same suit
            // compare as equal.
            if (a.cardInfoData.number > b.cardInfoData.number)
            {
                return -1;
            }
            else if (a.cardInfoData.number < b.cardInfoData.number)
            {
                return 1;
            }
            else
            {
                if (suits1 > suits2)
                {
                    return -1;
                }
                else if (suits1 < suits2)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public static void GatAllSoldierCardListInfo(ref List<SoldierCardData> soldiers)
        {
            // Clears the caller's list and fills it with every soldier card held in the shared
            // dictionary, in dictionary enumeration order.
            soldiers.Clear();
            foreach (SoldierCardData item in LocalUserData.GetInstance().armyCardDatasDic.Values)
            {

                soldiers.Add(item);
            }
        }

        /// <summary>
        /// The out list is assigned an empty list first, so every early return still hands back a
        /// usable list. Nothing is gathered unless mEquipPackage holds key 0.
        /// </summary>
        public static void GatAllEquipListInfo(out List<IPackageItem> equipList, EPlayerPackageType plpktype=EPlayerPackageType.eEquipment, int pos = -1)
        {
            equipList=new List<IPackageItem>();
            List<IPackageItem> temp =null;
            if (!LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage.ContainsKey(0))
            {
                return;
            }


            temp = null;
            if (pos == -1)
            {
                // With pos -1, positions 0 to 6 are visited except 5 and 6, so equipment from
                // positions 0 to 4 is gathered in that order.
                for (int posI = 0, num = 7; posI < num; posI++)
                {
                    if (posI == 5 || posI == 6)
                    {
                        continue;
                    }

                    temp = LocalUserData.GetInstance().mPlayerPackageData.
                        GetSamePosEquip((EequipType)posI, 0, false);

                    // A null result for any position stops the loop. The caller keeps only what
                    // earlier positions added.
                    if (temp == null)
                    {
                        return;
                    }
                    equipList.AddRange(temp);
                }

            }

            else
            {
                // A requested position of 5 or 6 returns the empty list without querying.
                if (pos == 5 || pos == 6)
                {
                    return;
                }
                temp = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)pos, 0, false);
                if (temp == null)
                {
                    return;
                }
                equipList.AddRange(temp);
            }      

        }

        //获取职业名
        public static int GetCareerName(int id)
        {
            // Maps career ids 1 to 5 to fixed integer ids, and any other id to 0. The result is a
            // number, not a name string.
            if (id == 1)
            {
                return 3033;
            }
            else if (id == 2)
            {
                return 3032;
            }
            else if (id == 3)
            {
                return 3030;
            }
            else if (id == 4)
            {
                return 3031;
            }
            else if (id == 5)
            {
                return 3034;
            }
            return 0;
        }
        public static int GetSoldierCardNum(int soldier_id, out SoldierCardData solData)
        {
            // For a soldier id the player does not hold, solData stays null and the count is 0.
            solData = null;
            int r = 0;
            if (LocalUserData.GetInstance().armyCardDatasDic.ContainsKey(soldier_id))
            {
                solData = LocalUserData.GetInstance().armyCardDatasDic[soldier_id];
                r = solData.num;
            }
            return r;
        }


        public static int GetRoleCommonAttack(
            role_info_data rInfo,
            card_info_data cInfo,
            int lv,
            int quality,
            int grade,
            int star)
        {

            // Uses the same grade column value and step multiplier as
            // GetNewCardListAfterPropertyUp, so common attack scales with quality and grade
            // exactly as the stored stats do.
            int gradeFieldValue = GetGradeFieldValue(quality, grade);
            int propertyUp = GetPropertyUp(rInfo, quality, grade);
            int overlayedSkillCount = 0;
            // The physical and magic bases are both computed, whatever the role's type; the role's
            // ratios decide how much each one contributes.
            float phBaseData = Formula.CalcRoleBaseProperty(
              new int[]{ 
                rInfo.ph_atk,
                gradeFieldValue,
                lv,
                rInfo.ph_atk_up*propertyUp,
                1,
                overlayedSkillCount,
                1 });//计算物理角色的物理攻击

            float mgBaseData = Formula.CalcRoleBaseProperty(
              new int[]{ 
                  rInfo.mg_atk,
                gradeFieldValue,
                lv,
                rInfo.mg_atk_up *propertyUp,
                1,
                overlayedSkillCount,
                1 });//计算魔法角色的法术攻击

            // The ratios are percentages. For example, a physical base of 200 at ratio 80 plus a
            // magic base of 100 at ratio 50 gives 160 + 50 = 210.
            float commonAttack = phBaseData * rInfo.common_atk_ph_ratio * 0.01f;
            commonAttack += mgBaseData * rInfo.common_atk_mg_ratio * 0.01f;

            // The float sum is truncated toward zero, so 210.9 becomes 210.
            return (int)commonAttack;

        }

        public static int GetRoleCommonAttack(role_info_data rInfo, card_info_data cInfo, card_list_data cardListData)
        {
            // Takes level, quality, grade and star from the stored card row.
            return GetRoleCommonAttack(rInfo, cInfo, cardListData.level, cardListData.quality, cardListData.grade, cardListData.star);
        }

        public static ELogicErrorCode CardEnableLevelUp(RoleData data, int upLv = 0)
        {
            user_list_data ud = LocalUserData.GetInstance().userListData;
            // The level cap applies only once the user's level has reached hero_level_limit. For
            // example, with limit 30, user level 35, card level 34 and upLv 2, the card would
            // reach 36 > 35 and fails. With user level 25 the cap check is skipped.
            int heroLimit = data.cardGradeInfo.hero_level_limit;
            if (ud.level >= heroLimit && data.cardListData.level + upLv > ud.level)
            {
                return ELogicErrorCode.eCardLevelEqualsUserLevel;
            }
            // Checks that the shared exp pool covers what this card still lacks for upLv levels
            // (one at least), e.g. 500 needed minus 120 held means 380 must be in the pool.
            if (ud.hero_exp < GetLevelUpLackExp(data, upLv))
            {
                return ELogicErrorCode.eExpPoolNotEnough;
            }
            return ELogicErrorCode.eSucceed;
        }

        /// <summary>
        /// The exp the card still lacks for the given number of levels (one at least): what its
        /// current level needs less what it holds, plus what each further level needs.
        /// </summary>
        private static int GetLevelUpLackExp(RoleData data, int levels)
        {
            // Shortfall for the current level is that level's lvup_exp minus the exp the card
            // already holds. This can be negative when the card holds more than the level needs.
            int lackExp = role_level_info.GetDataById(data.cardListData.level).lvup_exp - data.cardListData.hero_exp;
            // For 0 or 1 levels the loop does not run. For example, at level 10 going up 3 levels:
            // 500 - 120 = 380 for level 10, plus the level 11 and level 12 rows (say 600 and 700),
            // totals 1680.
            for (int i = 1; i < levels; i++)
            {
                lackExp += role_level_info.GetDataById(data.cardListData.level + i).lvup_exp;
            }
            return lackExp;
        }

        /// <summary>
        /// Returns hero_level_limit from the first dictionary entry whose has_card is 1. It returns
        /// 0 when no entry qualifies.
        /// </summary>
        public static int GetHeroLevelLimit()
        {
            int heroLimit = 0;
            Dictionary<int, RoleData> rd = LocalUserData.GetInstance().roleDatasDic;
            foreach (RoleData item in rd.Values)
            {
                if (item.cardListData.has_card != 1)
                    continue;
                heroLimit = item.cardGradeInfo.hero_level_limit;
                break;
            }
            return heroLimit;
        }

        /// <summary>
        /// 角色升级
        /// </summary>
        public static ELogicErrorCode ProcessLevelUp_Card(ref RoleData data, out card_list_data diffCardList, int upCount = 1)
        {
            // Stays null when the level-up is refused, so callers should check the returned code
            // before reading it.
            diffCardList = null;//接收角色属性增长的属性值

            user_list_data ud = LocalUserData.GetInstance().userListData;
            // Validation runs before anything is changed, so a refused level-up leaves the exp
            // pool and the card untouched.
            ELogicErrorCode ec = CardEnableLevelUp(data, upCount);
            if (ec != ELogicErrorCode.eSucceed)
            {
                return ec;
            }

            // The exp missing for every level gained is charged. A negative shortfall (the card
            // already holds enough) costs nothing.
            int lackExp = GetLevelUpLackExp(data, upCount);
            ud.hero_exp -= lackExp < 0 ? 0 : lackExp;


            // A new diff object is created, and ReFreshRoleData fills it with the stat gains for
            // the new level.
            diffCardList = new card_list_data();
            // The level is raised before the refresh so the stats are recomputed at the new level
            // and compared against the old stored values.
            data.cardListData.level += upCount;
            ReFreshRoleData(data, ref diffCardList);//生成属性

            return ELogicErrorCode.eSucceed;

        }

        /// <summary>
        /// 进化卡牌
        /// </summary>
        public static ELogicErrorCode ProcessEvolveCard(RoleData whichCard, int eatSoulCount, int dGold, ref card_list_data diffCardList)
        {
            // Gold and soul count are reduced by the amounts given, and the method returns
            // eSucceed in every case. Callers must check affordability beforehand.
            LocalUserData.GetInstance().userListData.gold -= dGold;
            whichCard.cardListData.soul_num -= eatSoulCount;



            ReFreshRoleData(whichCard, ref diffCardList);//刷新目标卡牌属性

            return ELogicErrorCode.eSucceed;
        }
        /// <summary>
        /// 刷新角色属性
        /// </summary>
        /// <param name="rd">Rd.</param>
        public static void ReFreshRoleData(RoleData rd)
        {
            // A null diff is passed on, so GetNewCardListAfterPropertyUp allocates one. That diff
            // is then discarded after the refresh.
            card_list_data diffCardList = null;//接收角色属性增长的属性值
            ReFreshRoleData(rd, ref diffCardList);
        }
        /// <summary>
        /// 刷新角色属性
        /// </summary>
        /// <param name="rd">Rd.</param>
        public static void ReFreshRoleData(RoleData rd, ref card_list_data diffCardList)
        {
            // The difference must be computed first, while cardListData still holds the old stats,
            // because it subtracts the stored values from the new ones. It is then handed to
            // ProCardListProperty after FreshCardListHighProperty runs.
            GetNewCardListAfterPropertyUp(rd.cardListData, rd.roleHeroInfo, rd.cardInfoData, ETeamType.eHero, ref diffCardList);
            FreshCardListHighProperty(rd);
            ProCardListProperty(rd.cardListData, diffCardList);
        }


        /// <summary>
        /// 获取手牌进化后的手牌属性值
        /// </summary>
        /// <param name="baseCd"></param>
        /// <param name="rd"></param>
        /// <param name="cardInfo"></param>
        /// <param name="teamType"></param>
        /// <param name="diffCardList"></param>
        public static void GetNewCardListAfterPropertyUp(card_list_data baseCd, role_info_data rd,
            card_info_data cardInfo, ETeamType teamType, ref card_list_data diffCardList)
        {
            // Any null input returns at once, leaving diffCardList as it was, which may still be
            // null.
            if (baseCd == null || rd == null || cardInfo == null)
            {
                return;
            }
            int lv = baseCd.level;
            int quality = baseCd.quality;
            int grade = baseCd.grade;
            // Every stat shares the same grade column value and the role's step multiplier; only
            // the base and growth fields differ between the five arrays.
            int gradeFieldValue = GetGradeFieldValue(quality, grade);
            int propertyUp = GetPropertyUp(rd, quality, grade);
            int overlayedSkillCount = 0;
            int[] hpParame = 
                {
                    rd.hp,
                    gradeFieldValue,
                    lv,
                    rd.health_up*propertyUp,
                    1,
                    overlayedSkillCount,
                    1
                };

            int[] ph_atkParame = 
                {
                    rd.ph_atk,
                    gradeFieldValue,
                    lv,
                    rd.ph_atk_up*propertyUp,
                    1,
                    overlayedSkillCount,
                    1
                };
            int[] ph_defParame = 
                {
                    rd.ph_def,
                    gradeFieldValue,
                    lv,
                    rd.ph_def_up*propertyUp,
                    1,
                    overlayedSkillCount,
                    1
                };

            int[] mg_atkParame = 
                {
                    rd.mg_atk,
                    gradeFieldValue,
                    lv,
                    rd.mg_atk_up*propertyUp,
                    1,
                    overlayedSkillCount,
                    1
                };
            int[] mg_defParame = 
                {
                    rd.mg_def,
                    gradeFieldValue,
                    lv,
                    rd.mg_def_up*propertyUp,
                    1,
                    overlayedSkillCount,
                    1
                };
            // A caller may pass null to get a new object. An existing object is reused, and only
            // the five stat fields for the chosen team type are overwritten.
            if (diffCardList == null)
            {
                diffCardList = new card_list_data();
            }


            // Hero cards compare against the plain stat fields. Any other team type writes and
            // subtracts the am_ fields instead. For example, a new hp of 1200 against a stored
            // 1000 gives a difference of 200.
            if (teamType == ETeamType.eHero)
            {
                diffCardList.hp = Formula.CalcRoleBaseProperty(hpParame) - baseCd.hp;
                diffCardList.ph_atk = Formula.CalcRoleBaseProperty(ph_atkParame) - baseCd.ph_atk;
                diffCardList.ph_def = Formula.CalcRoleBaseProperty(ph_defParame) - baseCd.ph_def;
                diffCardList.mg_atk = Formula.CalcRoleBaseProperty(mg_atkParame) - baseCd.mg_atk;
                diffCardList.mg_def = Formula.CalcRoleBaseProperty(mg_defParame) - baseCd.mg_def;
            }
            else
            {
                diffCardList.am_hp = Formula.CalcRoleBaseProperty(hpParame) - baseCd.am_hp;
                diffCardList.am_ph_atk = Formula.CalcRoleBaseProperty(ph_atkParame) - baseCd.am_ph_atk;
                diffCardList.am_ph_def = Formula.CalcRoleBaseProperty(ph_defParame) - baseCd.am_ph_def;
                diffCardList.am_mg_atk = Formula.CalcRoleBaseProperty(mg_atkParame) - baseCd.am_mg_atk;
                diffCardList.am_mg_def = Formula.CalcRoleBaseProperty(mg_defParame) - baseCd.am_mg_def;
            }



        }

        //获取层级数
        public static int GetTowerLevelCount()
        {
            // The count is the number of rows in building_level_info.
            return building_level_info.GetDataCount();

        }

        #region ColorCard
        public static Color GetRoleNameColor(int quality)
        {
            // Returns the same text_black color for every quality.
            return UICommonUtil.GetGUIColor(UICommonUtil.EGUICOLOR.text_black);
        }

        #endregion


        #region 获取抽卡界面有关的数据
        public static int GetGachaTimes(EGachaType gachaType)
        {
            int r = 0;
            switch (gachaType)
            {
                case EGachaType.eFreeGacha:
                    // While free draws remain, their count is returned. Otherwise the count is how
                    // many draws the player's gold can pay for at the listed price.
                    if (ResetFreeGoldGachaCount.GetInstance().free_count_now > 0)
                    {
                        r = ResetFreeGoldGachaCount.GetInstance().free_count_now;
                    }
                    else
                    {
                        gacha_info_data tempGacha = gacha_info.GetDataById((int)gachaType);
                        if (tempGacha.gacha_price > 0)
                        {
                            // Integer division rounds down, so 950 gold at price 300 gives 3.
                            r = LocalUserData.GetInstance().userListData.gold / tempGacha.gacha_price;        
                        }
                    }
                    break;
                case EGachaType.eGemGacha:
                    gacha_info_data tempGacha1 = gacha_info.GetDataById((int)gachaType);
                    // The price > 0 guard on each branch avoids division by zero, and a price of 0
                    // or less yields 0 draws.
                    if (tempGacha1.gacha_price > 0)
                    {
                        r = LocalUserData.GetInstance().userListData.diamond / tempGacha1.gacha_price;
                    }
                    break;
                case EGachaType.eCreditGacha:
                    gacha_info_data tempGacha2 = gacha_info.GetDataById((int)gachaType);
                    if (tempGacha2.gacha_price > 0)
                    {
                        r = LocalUserData.GetInstance().userListData.gacha_credit / tempGacha2.gacha_price;
                    }
                    break;
                default:
                    break;
            }
            return r;
        }
        public static float GetGachaCreditProgress()
        {
            // Reads the price from gacha_info row 4 and returns the player's credit as a fraction
            // of it, clamped to 1. For example, 150 credit at price 200 gives 0.75, and 250 credit
            // gives 1.
            gacha_info_data tempGacha = gacha_info.GetDataById(4);
            if (tempGacha.gacha_price > 0)
            {
                float num = LocalUserData.GetInstance().userListData.gacha_credit
                    / (float)tempGacha.gacha_price;

                return num >= 1 ? 1 : num;
            }
            return 0;
        }
        #endregion

        #region 装备升级得到的属性
        public static List<equipment_lv_info_data> GetEquipLvGold(int minLv, int maxLv, int id)
        {
            List<equipment_lv_info_data> equipData = null;
            // Filters levels with > minLv and <= maxLv, so the range excludes minLv and includes
            // maxLv. For example, minLv 3 and maxLv 5 return the rows for levels 4 and 5.
            equipData = equipment_lv_info.GetDataByQuery(new string[] { "equipment_id", "lv", "lv" }, new string[] { "=", ">", "<=" }, new string[] { id.ToString(), minLv.ToString(), maxLv.ToString() });

            // A null or empty result triggers an assert and returns null, never an empty list.
            if (equipData == null || 0 >= equipData.Count)
            {
                Logger.Assert(false, "error! invail para id= " + id);
                return null;
            }

            return equipData;
        }

        #endregion

        /// <summary>
        /// 金币抽取价格
        /// </summary>
        /// <returns></returns>
        public static float GetGoldPrice()
        {
            gacha_info_data data = gacha_info.GetDataById(1);
            // Reads gacha_info row 1 and returns its price as a float, or 0 when the row is
            // missing.
            return data != null ? data.gacha_price : 0;
        }
        public static float GetGachaPriceByType(int id)
        {
            gacha_info_data data = gacha_info.GetDataById(id);
            return data != null ? data.gacha_price : 0;
        }

        public static gacha_info_data GetGachaByType(int id)
        {
            gacha_info_data data = gacha_info.GetDataById(id);
            // A missing row triggers an assert but does not throw, and the caller receives null.
            if (data == null)
                Logger.Assert(false, "error! gacha_info id[" + id + "] invalid!");
            return data == null ? null : data;
        }

        public static int GetGachaCredit()
        {
            return LocalUserData.GetInstance().userListData.gacha_credit;
        }

        public static EMoneyType GetGachaMoneyType(EGachaType gachaType)
        {
            EMoneyType moneyType = EMoneyType.eNone;

            // Only free gacha (gold) and gem gacha (diamond) are mapped. Credit gacha and any
            // other type return eNone.
            switch (gachaType)
            {
                case EGachaType.eFreeGacha:
                    moneyType = EMoneyType.eGold;
                    break;
                case EGachaType.eGemGacha:
                    moneyType = EMoneyType.eDiamond;
                    break;
            }

            return moneyType;
        }
    }
}
