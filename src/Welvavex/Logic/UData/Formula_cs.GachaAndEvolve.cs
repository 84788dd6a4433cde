/*
 * Static helpers on the Formula_cs partial class turn table rows and local player state into
 * prices, yes/no checks and converted records for gacha draws, player levels, card evolution and
 * star growth. Most methods query a static table class, either by id with GetDataById or with
 * GetDataByQuery and three parallel arrays of columns, operators and values, and then compare the
 * result with balances in the LocalUserData singleton. The evolution checks form a chain.
 * CardCoundBeEvolved calls Evolve to get the target quality and grade, then the level and gold
 * lookups, then GetRuneMaterialEnough. That method asks GetRuneNum about each material slot, and
 * GetRuneNum routes through GetItemDataByID callbacks. The form converters copy battle-layout rows
 * between record types, and RoleData builders then turn them into roles.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Time;
using ZensaRix.Db;
using ZensaRix.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Role.CoDef;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UData
{
	public partial class Formula_cs
	{
        /**
         * @brief 根据抽卡类型获取价格
         */
        public static int GetGachaPrice( EGachaType gachaType
                                       , EGachaPriceType priceType
                                       , int drawCount = 0 )
        {
            // Stays 0 unless a table row is found, so a missing row also gives a price of 0.
            int price = 0;

            // 根据gachaType 和 priceType 查找gacha_id
            int gachaId = 0;

            // Maps the two enums to a gacha_info row id. Free gacha uses 1, 10 and 10 + drawCount,
            // gem gacha uses 2, 20 and 20 + drawCount, and credit gacha uses 4 whatever priceType
            // is. For example, a gem multi-draw with drawCount 5 reads row 25.
            switch( gachaType )
            {
                case EGachaType.eFreeGacha:
                    {
                        switch( priceType )
                        {
                            case EGachaPriceType.eNormDraw:
                                gachaId = 1;
                                break;

                            case EGachaPriceType.ePeepPrice:
                                gachaId = 10;
                                break;

                            case EGachaPriceType.eMultiDrawPrice:
                                // drawCount is added to the base directly, so the caller must pass
                                // a count whose row exists; the default of 0 lands on row 10.
                                gachaId = 10 + drawCount;
                                break;

                            default:
                                break;
                        }
                    }
                    break;
                case EGachaType.eGemGacha:
                    {
                        switch( priceType )
                        {
                            case EGachaPriceType.eNormDraw:
                                gachaId = 2;
                                break;

                            case EGachaPriceType.ePeepPrice:
                                gachaId = 20;
                                break;

                            case EGachaPriceType.eMultiDrawPrice:
                                gachaId = 20 + drawCount;
                                break;

                            default:
                                break;
                        }
                    }
                    break;
                case EGachaType.eCreditGacha:
                    gachaId = 4;
                    break;
            }

            // A gachaType with no case above, such as the ten-draw and soul box types, or a
            // priceType outside the three cases, leaves the id at 0. The method then asserts and
            // returns a price of 0.
            if( gachaId == 0 )
            {
                Logger.Assert( false, "error! GetGachaPrice EGachaType=" + gachaType
                                   + " EGachaPriceType=" + priceType );
                return 0;
            }

            gacha_info.gacha_info_data gachaInfo = gacha_info.GetDataById( gachaId );
            // The assert only reports here; execution goes on and the price stays 0 when the row
            // is missing.
            if (gachaInfo == null)
            {
                Logger.Assert(false, "error! gacha_info id[" + gachaId + "] invalid!");
            }
            else
            {
                price = gachaInfo.gacha_price;
            }

            return price;
        }

        /**
         * @brief 是否可以 偷瞄卡牌
         */
        public static ErrorCode CanPeepCard( EGachaType gachaType )
        {
            ErrorCode errorCode = ErrorCode.OK;

            // 判断玩家 钱是否足够
            int moneyForPeep = GetGachaPrice( gachaType, EGachaPriceType.ePeepPrice );
            // The currency comes from GetGachaMoneyType rather than from gachaType itself, and
            // only gold and diamond balances are compared below.
            EMoneyType moneyType = GetGachaMoneyType( gachaType );
            switch( moneyType )
            {
                case EMoneyType.eGold:
                    errorCode = moneyForPeep <= LocalUserData.GetInstance().userListData.gold
                            ? ErrorCode.OK : ErrorCode.TIP_CANNOT_REACH_GOLD;
                    break;

                case EMoneyType.eDiamond:
                    errorCode = moneyForPeep <= LocalUserData.GetInstance().userListData.diamond
                            ? ErrorCode.OK : ErrorCode.MYSERVER_ROLE_DIAMONDERROR;
                    break;

                // Any other currency gives FAILED with a warning rather than an assert.
                default:
                    errorCode = ErrorCode.FAILED;
                    Logger.LogWarning( "invlaid param in CanPeepCard(EGachaType="
                                                + gachaType + ")" );
                    break;
            }

            // 发送错误提示消息
            if( errorCode != ErrorCode.OK )
            {
                // Every non-OK result is broadcast as a nethint event carrying the code, so the
                // player gets a hint without the caller dispatching one. CanGacha does not do
                // this.
                EventSystem.Instance().DispatchEvent( "nethint", errorCode );
            }

            return errorCode;
        }

        /**
         * @brief 是否可以让玩家升级
         * @param curLv     等级
         * @param curExp    已经获得的经验值
         */
        public static bool CanPlayerUpgrade( int curLv, int curExp )
        {
            // Reads the row for the next level, not the current one; its exp column is the amount
            // that must be reached. For example, at level 5 with row 6 holding exp 300, curExp 300
            // returns true and 299 returns false.
            user_level_info.user_level_info_data gachaInfo = user_level_info.GetDataById( curLv + 1 );

            // 下一等级上限
            int nextLvExp = 0;
            if( gachaInfo != null )
            {
                nextLvExp = gachaInfo.exp;
            }
            else
            {
                // No row for curLv + 1 means the player is already at the last level in the table,
                // so upgrading is refused.
                return false;
            }

            // 满足 已获得经验值 > 等级升级所需经验值（走到这里当前 等级一定小于最大等级）
            if( curExp >= nextLvExp )
            {
                return true;
            }

            return false;
        }

        /**
         * @brief 是否可以抽卡
         */
        public static ErrorCode CanGacha( EGachaType   gachaType
                                        , EGachaPriceType priceType
                                        , int drawCount = 0 )
        {
            ErrorCode errorCode = ErrorCode.OK;

            // 背包是否可用
            ErrorCode packErrorCode = LocalUserData.GetInstance().mPlayerPackageData.GetIsAvailablePack();
            // A package problem is checked before any currency and its own error code is returned
            // unchanged.
            if( packErrorCode != ErrorCode.OK )
            {
                return packErrorCode;
            }

            // 抽卡消耗货币类型
            GetGachaMoneyType( gachaType );

            switch( gachaType )
            {
                // For free gacha, peep and multi-draw always check gold. A normal draw checks gold
                // only when the free-draw flag of ResetFreeGoldGachaCount is off.
                case EGachaType.eFreeGacha:
                    if( priceType == EGachaPriceType.eMultiDrawPrice || priceType == EGachaPriceType.ePeepPrice )
                    {
                        if( LocalUserData.GetInstance().userListData.gold < GetGachaPrice( gachaType, priceType, drawCount ) )
                        {
                            errorCode = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                        }
                    }
                    else if( priceType == EGachaPriceType.eNormDraw
                             && !ResetFreeGoldGachaCount.GetInstance().is_free
                             && LocalUserData.GetInstance().userListData.gold < GetGachaPrice( gachaType, priceType, drawCount ) )
                    {
                        errorCode = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                    }
                    break;

                case EGachaType.eGemGacha:
                    // While the gem gacha free flag is set, every gem priceType passes without a
                    // diamond check.
                    if( !ResetFreeGemGachaCount.GetInstance().is_free
                        && LocalUserData.GetInstance().userListData.diamond < GetGachaPrice( gachaType, priceType, drawCount ) )
                    {
                        errorCode = ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND;
                    }
                    break;

                case EGachaType.eCreditGacha:
                    // Credit gacha compares against the gacha_credit balance; GetGachaPrice gives
                    // the row 4 price here for any priceType.
                    if( LocalUserData.GetInstance().userListData.gacha_credit < GetGachaPrice( gachaType, priceType, drawCount ) )
                    {
                        errorCode = ErrorCode.GACHA_CREDIT_NOT_ENOUGH_CREDIT;
                    }
                    break;

                // The ten-draw and soul box types bypass GetGachaPrice, whose switch has no case
                // for them, and take their price from GetGachaPriceByType with fixed arguments
                // instead.
                case EGachaType.eGoldTenGacha:
                    if( LocalUserData.GetInstance().userListData.gold < GetGachaPriceByType( 6 ) )
                    {
                        errorCode = ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD;
                    }
                    break;

                case EGachaType.eGemTenGacha:
                    if( LocalUserData.GetInstance().userListData.diamond < GetGachaPriceByType( 7 ) )
                    {
                        errorCode = ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND;
                    }
                    break;

                case EGachaType.eSoulBoxGacha:
                    if( LocalUserData.GetInstance().userListData.diamond < GetGachaPriceByType( 5 ) )
                    {
                        errorCode = ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND;
                    }
                    break;

                // Unknown types assert and return FAILED. No nethint event is sent here, so the
                // caller must show any error itself.
                default:
                    Logger.Assert( false, "error! Unknown EGachaType:"
                                   + gachaType.ToString() );
                    errorCode = ErrorCode.FAILED;
                    break;
            }

            return errorCode;
        }

        /**
         * @brief 抽碎片时 更新本地数据
         */
        public static void ReFreshLocalData_Gacha( EGachaType gachaType
                                                 , EProcessType proType )
        {
            // Only eFromNative processing touches local data; any other proType returns with no
            // change.
            if( proType == EProcessType.eFromNative )
            {
                // 读取Excel
                gacha_info.gacha_info_data gachaInfo = gacha_info.GetDataById( (int)gachaType );

                // 判断 gachaType
                switch( gachaType )
                {
                    // Free and gem draws change nothing here; only a credit draw deducts from a
                    // local balance.
                    case EGachaType.eFreeGacha:
                        break;

                    case EGachaType.eGemGacha:
                        break;

                    case EGachaType.eCreditGacha:
                        // The row was fetched with the integer value of gachaType as its id, which
                        // is a different lookup from the row 4 that GetGachaPrice uses for credit.
                        // That row must exist, because gachaInfo is read here with no null check.
                        LocalUserData.GetInstance().userListData.gacha_credit -= gachaInfo.gacha_price;
                        break;

                    default:
                        Logger.Assert( false, "error! Unknown EGachaType:"
                                       + gachaType.ToString() );
                        break;
                }
            }
        }

        public static void ProcessRune( STCgacha gacha )
        {
            
        }

        public static void ProcessEquip()
        {
         
        }

        /**
         * @brief  根据等级获取角色能源值上限
         * @param  curLv
         * @return
         */
        public static int getCurrentEnergyMax( int curLv )
        {
            // 读取Excel
            user_level_info.user_level_info_data levelInfo = user_level_info.GetDataById( curLv );
            // A level with no row gives an energy cap of 0.
            int energyMax = 0;
            if( levelInfo != null )
            {
                energyMax = levelInfo.energy;
            }

            return energyMax;
        }

        /**
         * @brief  根据等级获取角色经验值上限
         * @param  curLv
         * @return
         */
        public static int getCurrentExpMax( int curLv )
        {
            // 读取Excel
            user_level_info.user_level_info_data levelInfo = user_level_info.GetDataById( curLv );
            // Reads the exp of the row for curLv itself, while CanPlayerUpgrade reads the row for
            // curLv + 1; a level with no row gives 0.
            int expMax = 0;
            if( levelInfo != null )
            {
                expMax = levelInfo.exp;
            }

            return expMax;
        }
        
        /**
        * @brief  翻牌名字
         * @param  number
        * @return
        */
        public static string ConvertCardNumber(int number)
        {
            string numberstr = string.Empty;
            // Number 1 maps to "G", and 2 through 13 map to the string of number minus one, so 5
            // gives "4" and 13 gives "12". Any other number gives an empty string.
            switch (number)
            {
                case 1:
                    numberstr = "G";
                    break;
                case 2:
                    numberstr = "1";
                    break;
                case 3:
                    numberstr = "2";
                    break;
                case 4:
                    numberstr = "3";
                    break;
                case 5:
                    numberstr = "4";
                    break;
                case 6:
                    numberstr = "5";
                    break;
                case 7:
                    numberstr = "6";
                    break;
                case 8:
                    numberstr = "7";
                    break;
                case 9:
                    numberstr = "8";
                    break;
                case 10:
                    numberstr = "9";
                    break;
                case 11:
                    numberstr = "10";
                    break;
                case 12:
                    numberstr = "11";
                    break;
                case 13:
                    numberstr = "12";
                    break;
                default:
                    break;
            }
            return numberstr;
        }

        /**
         * @brief   活动关卡角色信息
         * @param   关卡ID
         */
        public static List<act_form_info.act_form_info_data> GetActFormInfoByActId( int level_id )
        {
            // The three arrays are parallel and read position by position: column level_id,
            // operator "=", and the id as text.
            List<act_form_info.act_form_info_data> info = act_form_info.GetDataByQuery( new string[]{ "level_id" },
                                                                new string[]{ "=" },
                                                                new string[]{ level_id.ToString() } );

            return info;
        }

        /**
         * @brief   战斗场景角色信息
         * @param   关卡ID
         * @param   pve_form_info 其他字段
         */
        public static List<pve_form_info.pve_form_info_data> GetPveFormInfo( int level_id
                                                                           , Dictionary<string, string> param = null )
        {
            List<pve_form_info.pve_form_info_data> info = null;
            // A non-null param dictionary of extra column names and type names goes to the
            // four-argument query overload; without it the three-array overload is used.
            if( param != null )
            {
                info = pve_form_info.GetDataByQuery( new string[]{ "level_id" },
                                                      new string[]{ "=" }, new string[]{ level_id.ToString() }, param );
            }
            else
            {
                info = pve_form_info.GetDataByQuery( new string[]{ "level_id" },
                                                        new string[]{ "=" }, new string[]{ level_id.ToString() } );
            }
            return info;
        }

        /**
         * @brief   ini配置的战斗场景角色信息
         * @param   关卡ID
         * @param   ini_form_info 中增加的字段
         * @remark  用于测试
         */
        public static List<ini_form_info.ini_form_info_data> GetIniFormInfo( int level_id,
                                                  Dictionary<string, string> param = null )
        {

            List<ini_form_info.ini_form_info_data> info = null;
            // A warning is logged on every call, whether or not any rows are found.
            Logger.LogWarning(" GetIniFormInfo levelId: "+level_id.ToString());
            if( param != null )
            {
                info = ini_form_info.GetDataByQuery(new string[]{ "level_id" },
                                                    new string[]{ "="}, new string[]{level_id.ToString() }, param);
            }
            else
            {
                info = ini_form_info.GetDataByQuery( new string[]{ "level_id" },
                                    new string[]{ "=" }, new string[]{ level_id.ToString() } );
            }

            return info;
        }

        public static pve_form_list.pve_form_list_data GetPveFormListByIniFormInfo( ini_form_info.ini_form_info_data fi )
        {
            // The copy fixes member_num at 0 and star at 1 whatever the source row holds. The
            // other shown fields are copied one to one, including team_type, which
            // GetRoleDataByPveFormList later reads.
            pve_form_list.pve_form_list_data pveFormListData = new pve_form_list.pve_form_list_data();

            pveFormListData.level_id       = fi.level_id;
            pveFormListData.member_num     = 0;
            pveFormListData.pos_x          = fi.pos_x;
            pveFormListData.pos_z          = fi.pos_z;
            pveFormListData.team_type      = fi.team_type;

            pveFormListData.card_id        = fi.card_id;
            pveFormListData.suits          = fi.suits;
            pveFormListData.num            = fi.num;
            pveFormListData.level          = fi.level;
            pveFormListData.quality        = fi.quality;
            pveFormListData.grade          = fi.grade;
            pveFormListData.hero_id        = fi.hero_id;
            pveFormListData.wave           = fi.wave;
            pveFormListData.status         = fi.status;
            pveFormListData.skill_order    = fi.skill_order;

            pveFormListData.star           = 1;
            
            pveFormListData.show_type      = fi.show_type;

            return pveFormListData;
        }

        public static pve_form_list.pve_form_list_data GetPveFormListByPveFormInfo( pve_form_info.pve_form_info_data fi )
        {
            // Same copy as the ini version except that team_type is not assigned, so it keeps the
            // value a new pve_form_list_data starts with.
            pve_form_list.pve_form_list_data pveFormListData = new pve_form_list.pve_form_list_data();

            pveFormListData.level_id       = fi.level_id;
            pveFormListData.member_num     = 0;
            pveFormListData.pos_x          = fi.pos_x;
            pveFormListData.pos_z          = fi.pos_z;

            pveFormListData.card_id        = fi.card_id;
            pveFormListData.suits          = fi.suits;
            pveFormListData.num            = fi.num;
            pveFormListData.level          = fi.level;
            pveFormListData.quality        = fi.quality;
            pveFormListData.grade          = fi.grade;
            pveFormListData.hero_id        = fi.hero_id;
            pveFormListData.wave           = fi.wave;
            pveFormListData.status         = fi.status;
            pveFormListData.skill_order    = fi.skill_order;

            pveFormListData.star           = 1;

            pveFormListData.show_type      = fi.show_type;

            return pveFormListData;
        }

        /**
         * @brief   通过pvpCardList数据得到RoleData
         * @param   pvp_card_list.pvp_card_list_data
         */
        public static RoleData GetRoleDataByPvpCardList( PvpRoleData formData )
        {
            // formData.cardListData must be non-null. Its stats are copied into a new
            // card_list_data with skill_lv1 to skill_lv5 renamed to skill1_level to skill5_level
            // and star fixed at 1, and GetRoleData then builds the RoleData from it.
            pvp_card_list.pvp_card_list_data card = formData.cardListData;

            RoleData roleData = GetRoleData( new card_list.card_list_data
                                             {
                                                 id = card.id,
                                                 card_id     = card.card_id,
                                                 level       = card.level,
                                                 quality     = card.quality,
                                                 grade       = card.grade,
                                                 hero_id     = card.hero_id,
                                                 army_id     = card.army_id,
                                                 member_num  = card.member_num,

                                                 ph_atk      = card.ph_atk,
                                                 mg_atk      = card.mg_atk,
                                                 ph_def      = card.ph_def,
                                                 mg_def      = card.mg_def,
                                                 hp          = card.hp,
                                                 am_ph_atk   = card.am_ph_atk,
                                                 am_mg_atk   = card.am_mg_atk,
                                                 am_ph_def   = card.am_ph_def,
                                                 am_mg_def   = card.am_mg_def,
                                                 am_hp       = card.am_hp,
                                                 force       = card.force,

                                                 skill1_level = card.skill_lv1,
                                                 skill2_level = card.skill_lv2,
                                                 skill3_level = card.skill_lv3,
                                                 skill4_level = card.skill_lv4,
                                                 skill5_level = card.skill_lv5,
                                                 star         = 1
                                             } );

            return roleData;
        }

        /**
         * @brief   通过EnemyCardList数据得到RoleData
         * @param   pve_form_list.pve_form_list_data
         */
        public static RoleData GetRoleDataByPveFormList( pve_form_list.pve_form_list_data aFormInfo, bool withBuild = false )
        {
            // Rows with team_type 3 give no role unless withBuild is true, so callers must handle
            // a null result.
            if( aFormInfo.team_type == 3 && !withBuild ) return null;

            // Only card_id, hero_id, level, quality and grade are passed on. Position, wave and
            // the other layout fields stay in the form row.
            RoleData roleData = GetEnemyCardListDataByParam_OnBattle( aFormInfo.card_id, aFormInfo.hero_id,
                                                        aFormInfo.level, aFormInfo.quality, aFormInfo.grade, withBuild );

            return roleData;
        }

        public static playerForm GetPlayerFormByFormList(form_list.form_list_data data )
        {
            // Positions are narrowed with an explicit int cast; form_id, card_id and idx are
            // copied as they are.
            return new playerForm
            {
                form_id = data.form_id,
                card_id = data.card_id,
                pos_x = (int)data.pos_x,
                pos_z = (int)data.pos_z,
                idx = data.idx
            };
        }

        /// <summary>
        /// 根据配置表计算google统计数据
        /// </summary>
        public static int GetGoogleScore()
        {
            // Each of four figures is scored against google_achievements rows of its own type
            // number. Type 1 is shown force in the ePveAct formation, 4 the latest map, 2 the
            // player level and 3 the hero count, and the result is the plain sum of the four
            // scores.
            int force = GetHigthScore( 1, LocalUserData.GetInstance().GetPlayerShowForce(FormationType.ePveAct) );

            int map = GetHigthScore( 4, IGameMapFactory.GetInstance().GetLatestMap() );

            int level = GetHigthScore( 2, LocalUserData.GetInstance().userListData.level );

            int heroNum = GetHigthScore( 3, GetHeroNum() );

            return force + map + level + heroNum;
        }
        private static int GetHigthScore( int type, int value )
        {
            int score = 0;
            // Collects the rows of the given type, keeps those whose num threshold is at or below
            // value, and adds up their score columns. For example, thresholds 10, 50 and 100 with
            // scores 5, 10 and 20 and a value of 60 give 5 + 10 = 15. A type with no reached
            // threshold scores 0.
            List<google_achievements.google_achievements_data> temp_list = google_achievements.GetDataByQuery( new string[] { "type" },
                                                            new string[] { "=" },
                                                            new string[] { "" + type } );
            List<google_achievements.google_achievements_data> temp_list_1 = new List<google_achievements.google_achievements_data>() ;
            for( int i=0;i<temp_list.Count;i++ )
            {
		        google_achievements.google_achievements_data data = temp_list[i];
		        if(data.num <= value)
		        {
			        temp_list_1.Add(data);
		        }
	        }

	        if (temp_list_1.Count != 0)
	        {
		        // Sorting puts the kept rows in order of num from high to low; the sum itself does
		        // not depend on that order.
		        temp_list_1.Sort(SortAchievements);
		        for (int i = 0; i < temp_list_1.Count; i++)
		        {
			        score += temp_list_1[i].score;
		        }
	        }

            return score;
        }
        public static string GetGoogleAchievementsId(int type,int value )
        {
            Logger.LogMsg( "GetGoogleAchievementsId:________valuetype:" + type + "________value:" + value );
            List<google_achievements.google_achievements_data> temp_list = google_achievements.GetDataByQuery( new string[] { "type" },
                                                            new string[] { "=" },
                                                            new string[] { "" + type } );
            List<google_achievements.google_achievements_data> temp_list_1 = new List<google_achievements.google_achievements_data>();
            for( int i=0;i<temp_list.Count;i++ )
            {
		        google_achievements.google_achievements_data data = temp_list[i];
		        if(data.num <= value)
		        {
			        temp_list_1.Add(data);
		        }
	        }

            if( temp_list_1.Count != 0 )
            {
                // After the descending sort, element 0 is the reached row with the highest num
                // threshold. With thresholds 10, 50 and 100 and a value of 60, the row at 50 gives
                // the id, and when no threshold is reached the result is an empty string.
                temp_list_1.Sort( SortAchievements );
                Logger.LogMsg("GetGoogleAchievementsId:_______id:" + temp_list_1[0].achieve_id);
                return temp_list_1[0].achieve_id;
            }

            return string.Empty;
        }
        /// <summary>
        /// Comparison for List.Sort that puts the larger num first. It returns negative when a.num
        /// is larger, positive when it is smaller and zero when they are equal. Rows with equal num
        /// have no guaranteed order, since List.Sort is not stable.
        /// </summary>
        private static int SortAchievements(google_achievements.google_achievements_data a, google_achievements.google_achievements_data b)
        {
            int data_a = a.num;
            int data_b = b.num;
            if (data_a > data_b)
                return -1;
            else if (data_a < data_b)
                return 1;

            return 0;
        }

        /**
         * @brief   通过 与PveFormList 完全相同的数据结构 获取pve_form_info_data
         * @param  pve_form_list.pve_form_list_data
         */
        public static pve_form_info.pve_form_info_data GetPveFormByActFormInfo( act_form_info.act_form_info_data fi )
        {
            // A null input asserts and returns null instead of throwing.
            if( fi == null )
            {
                Logger.Assert( false, " act_form_info is null ! " );
                return null;
            }

            // Copies the act row field by field into a pve_form_info_data of the same shape,
            // keeping its id and fixing star at 1.
            pve_form_info.pve_form_info_data pveFormInfoData = new pve_form_info.pve_form_info_data();

            pveFormInfoData.level_id       = fi.level_id;
            pveFormInfoData.pos_x          = fi.pos_x;
            pveFormInfoData.pos_z          = fi.pos_z;

            pveFormInfoData.card_id        = fi.card_id;
            pveFormInfoData.suits          = fi.suits;
            pveFormInfoData.num            = fi.num;
            pveFormInfoData.level          = fi.level;
            pveFormInfoData.quality        = fi.quality;
            pveFormInfoData.grade          = fi.grade;
            pveFormInfoData.hero_id        = fi.hero_id;
            pveFormInfoData.wave           = fi.wave;
            pveFormInfoData.status         = fi.status;
            pveFormInfoData.skill_order    = fi.skill_order;

            pveFormInfoData.star           = 1;

            pveFormInfoData.show_type      = fi.show_type;

            pveFormInfoData.id             = fi.id;

            return pveFormInfoData;
        }

        public static float GetEffectSizeByScene( string role_name, string animation_clip_name, string effect_name, string type )
        {
            List<effect_size.effect_size_data> dataList = null;
            // All three names must match exactly, and only the first matching row is used.
            dataList = effect_size.GetDataByQuery( new string[] { "role_name", "animation_clip_name", "effect_name" },
                                                   new string[] { "=", "=", "=" }, 
                                                   new string[] { role_name, animation_clip_name, effect_name } );

            // Logger.Assert is used here as returning the tested condition, so no matching row
            // logs an error and returns -1.
            if( !Logger.Assert( dataList.Count > 0, "error! search table[effect_size] failed, role_name="
                                                        + role_name + " animation_clip_name=" + animation_clip_name 
                                                        + "effect_name" + effect_name ) )
            {
                return -1;
            }

            // type must be non-null, and both checks are case-sensitive. Exactly "Home" picks
            // home_size, any type containing "Battle" such as "PvpBattle" picks battle_size, and
            // anything else gets 1.
            if( type.Equals( "Home" ) )
            {
                return dataList[0].home_size;
            }
            else if( type.Contains( "Battle" ) )
            {
                return dataList[0].battle_size;
            }

            return 1;
        }

        public static Color GetCardColorByQuality( int quality, string gameobject_name )
        {
            List<card_color_quality.card_color_quality_data> dataList = null;
            // quality is turned into its decimal string because the query takes its values as
            // strings.
            dataList = card_color_quality.GetDataByQuery( new string[] { "quality", "gameobject_name" },
                                                          new string[] { "=", "=" },
                                                          new string[] { Convert.ToString( quality ), gameobject_name } );
            // A missing row asserts and gives Color.black; otherwise the row's H, S, V and A
            // columns go through HSVToRGB.
            if( !Logger.Assert( dataList.Count > 0, "error! search table[card_color_quality] failed, quality="
                                                        + quality + " gameobject_name=" + gameobject_name  ) )
            {
                return Color.black;
            }

            return HSVToRGB(dataList[0].H, dataList[0].S, dataList[0].V, dataList[0].A) ;
        }


        /// <summary>
        /// Converts a hue in degrees, with saturation and value on a 0 to 255 scale, into a Unity
        /// Color whose channels run from 0 to 1. A is passed through unscaled, so the table's alpha
        /// is used as it stands.
        /// </summary>
        public static Color HSVToRGB(float H, float S, float V, float A)
        {
            float R = 0, G = 0, B = 0, i, f, p, q, t;
            Color result = Color.white;
            S /= 255;
            V /= 255;

            // S and V are divided by 255 first, so an S of 0 is the grey case. R, G and B all
            // take the scaled V, as the sector formulas below would give for S = 0.
            if (S == 0)
            {
                R = V;
                G = V;
                B = V;
            }
            else
            {
                // i picks one of six 60-degree hue sectors and f is the fraction within it; p, q
                // and t are the low, falling and rising channel values for that sector. For
                // example, H = 120, S = 255 and V = 255 give S = V = 1, i = 2, f = 0, p = 0 and t
                // = 0, so case 2 gives pure green.
                i = Mathf.Floor(H / 60f);
                f = H / 60f - i;
                p = V * (1 - S);
                q = V * (1 - S * f);
                t = V * (1 - S * (1 - f));

                // Hue must lie in [0, 360) for a sector to match; outside that range no case
                // applies and R, G and B stay at 0.
                switch ((int)i)
                {
                    case 0:
                        R = V;
                        G = t;
                        B = p;
                        break;
                    case 1:
                        R = q;
                        G = V;
                        B = p;
                        break;
                    case 2:
                        R = p;
                        G = V;
                        B = t;
                        break;
                    case 3:
                        R = p;
                        G = q;
                        B = V;
                        break;
                    case 4:
                        R = t;
                        G = p;
                        B = V;
                        break;
                    case 5:
                        R = V;
                        G = p;
                        B = q;
                        break;
                }
            }
            result.r = R;
            result.g = G;
            result.b = B;
            result.a = A;

            return result;
        }
        
        public static int GetArmyCount()
        {
            return army_num_info.GetDataCount();
        }

        public static int GetNeedArmyCardNum( int army_num )
        {
            List<army_num_info.army_num_info_data> dataList = null;
            // Only the first row whose army_num equals the argument is used; no row asserts and
            // returns 0.
            dataList = army_num_info.GetDataByQuery( new string[] { "army_num" },
                                                               new string[] { "=" },
                                                               new string[] { Convert.ToString( army_num ) } );
            if( !Logger.Assert( dataList.Count > 0, "error! search table[army_num_list] failed, army_num="
                                                        +  army_num ) )
            {
                return 0;
            }

            return dataList[0].army_card_num;
        }

        public static int GetNeedArmyCardMoney( int army_num )
        {
            List<army_num_info.army_num_info_data> dataList = null;
            // Same lookup as GetNeedArmyCardNum but returns the row's gold column; no row gives 0.
            dataList = army_num_info.GetDataByQuery( new string[] { "army_num" },
                                                     new string[] { "=" },
                                                     new string[] { Convert.ToString( army_num ) } );
            if( !Logger.Assert( dataList.Count > 0, "error! search table[army_num_list] failed, army_num="
                                                        + army_num ) )
            {
                return 0;
            }

            return dataList[0].gold;
        }

        /**
        * @brief 根据角色数据 及 等级 获取虚拟编制数(与文档一致)
        * @param   rdata 是 role_info.role_info_data
        */
        public static int GetRoleArmyLimit( role_info.role_info_data rdata, int level )
        {
            int newArmyLimit = 0;
            // Bands of ten levels pick the column: 0 to 9 use army_limit0, 10 to 19 army_limit1,
            // and so on up to 40 to 49 with army_limit4. Level 50 and above all use army_limit5,
            // and level 37, for example, reads army_limit3.
            if( 0 <= level && level < 10 )
            {
                newArmyLimit = rdata.army_limit0;
            }
            else if( level < 20 )
            {
                newArmyLimit = rdata.army_limit1;
            }
            else if( level < 30 )
            {
                newArmyLimit = rdata.army_limit2;
            }
            else if( level < 40 )
            {
                newArmyLimit = rdata.army_limit3;
            }
            else if( level < 50 )
            {
                newArmyLimit = rdata.army_limit4;
            }
            else if( level < 60 )
            {
                newArmyLimit = rdata.army_limit5;
            }
            else
            {
                newArmyLimit = rdata.army_limit5;
            }
            return newArmyLimit;
        }

        /**
         * @brief 进化后 品质、阶数
         */
        public static void Evolve( ref int quality, ref int grade )
        {
            // 读取 品质对应的阶数
            card_grade_info.card_grade_info_data cardGradeInfoData = card_grade_info.GetDataById( 1 );

            // All grade caps come from row 1 of card_grade_info, which must exist; grade_numN is
            // the highest grade allowed at quality N.
            int grade_num1 = cardGradeInfoData.grade_num1;
            int grade_num2 = cardGradeInfoData.grade_num2;
            int grade_num3 = cardGradeInfoData.grade_num3;
            int grade_num4 = cardGradeInfoData.grade_num4;
            int grade_num5 = cardGradeInfoData.grade_num5;

            int grade_num = 0;

            //计算是否需要进阶
            if( quality == 1 )
            {
                grade_num = grade_num1;
            }
            else if( quality == 2 )
            {
                grade_num = grade_num2;
            }
            else if( quality== 3 )
            {
                grade_num = grade_num3;
            }
            else if( quality == 4 )
            {
                grade_num = grade_num4;
            }
            else if( quality == 5 )
            {
                grade_num = grade_num5;
            }

            // Below the cap the grade rises by one; at or above it the quality rises and the grade
            // resets to 0. For example, quality 2 at grade 3 with grade_num2 = 3 becomes quality 3
            // at grade 0. A quality outside 1 to 5 leaves grade_num at 0, so any non-negative
            // grade raises the quality.
            if( grade < grade_num )
            {
                grade = grade + 1;
            }
            else
            {
                quality = quality + 1;
                grade = 0;
            }

            return;
        }


        public static int RuneEvolveNeed( int id,int quality,int grade )
        {
            card_info.card_info_data cardInfoData = GetCardInfoByID( id );

            // The column name is built from quality and grade as text, so quality 3 with grade 1
            // reads rune_grade31. A pair with no such public field asserts and returns 0.
            FieldInfo field = cardInfoData.GetType().GetField("rune_grade"+quality.ToString()+grade.ToString());
            if (field == null)
            {
                Logger.Assert(false, "error! card_info_data no column [rune_grade" + quality.ToString() + grade.ToString()+"]");
                return 0;
            }
            
            // A null value counts as 0; otherwise the value's ToString text is parsed as an int,
            // so the field must hold something whose text is an integer.
            return field.GetValue(cardInfoData)==null? 0:int.Parse( field.GetValue(cardInfoData).ToString() );
        }

        public static int MoneyEvolveNeed( int id, int quality, int grade )
        {
            card_info.card_info_data cardInfoData = GetCardInfoByID( id );
            // Same naming scheme for gold, so quality 3 with grade 1 reads gold_grade31.
            FieldInfo field = cardInfoData.GetType().GetField("gold_grade" + quality.ToString() + grade.ToString());
            if (field == null)
            {
                Logger.Assert(false, "error! card_info_data no column [gold_grade" + quality.ToString() + grade.ToString()+"]");
                return 0;
            }
            
            return field.GetValue(cardInfoData)==null? 0:int.Parse( field.GetValue(cardInfoData).ToString() );
        }

        /**
         * @brief 卡牌能否进化
         */
        public static bool CardCoundBeEvolved( RoleData roleData )
        {
            bool isUnlock = false;
            // The evolve feature must be unlocked first; IsFeatureUnlock reports the answer
            // through its out parameter.
            IsFeatureUnlock( EHomeFeature.eHeroEvolve, out isUnlock );
            if( !isUnlock )
            {
                return false;
            }

            // Local copies are taken so that Evolve can move them without touching the card.
            // Quality 4 at grade 3 is refused before Evolve runs.
            int quality = roleData.cardListData.quality;
            int grade   = roleData.cardListData.grade;

            // 资质 品质
            if(quality==4 && grade ==3)
                return false;

            Evolve( ref quality, ref grade );

            // 进化 需要的 等级
            int levelLimit = GetCardLevelLimitForEvolve( quality );
            // The required level is the one for the target quality after Evolve, not for the
            // current quality.
            if( roleData.cardListData.level < levelLimit )
            {
                return false;
            }

            // 进化 金币
            int needMoney = MoneyEvolveNeed( roleData.cardListData.card_id, quality, grade );

            // 角色属性 id=suits  勾玉名=id
            int runeId = GetRuneId( (ESuit)roleData.cardInfoData.suits );
            // The gold cost was read for the target quality and grade. A card whose suits value
            // has no rune_info row cannot evolve.
            if( runeId < 0 )
            {
                return false;
            }

            // The material check reads card_advance_info for the card's current quality and grade,
            // not the evolved pair used for level and gold.
            bool rt = GetRuneMaterialEnough( roleData );
            if( rt == false )
            {
                return false;
            }

            // Gold is checked last, after materials; every failed check returns the same false.
            if( needMoney > LocalUserData.GetInstance().userListData.gold )
            {
                return false;
            }

            return true;
        }

        /**
         * @brief 玩家材料数量足够
         * @remark 已 知道 角色等级 卡牌ID
         */
        public static bool GetRuneMaterialEnough( RoleData roleData )
        {
            if( roleData == null )
            {
                return false;
            }

            int quality = roleData.cardListData.quality;
            int grade   = roleData.cardListData.grade;

            List<int> itemids = new List<int>();
            List<int> counts = new List<int>();
            int cardid = roleData.cardInfoData.id;

            // The advance row keyed by card id, quality and grade holds five material slots, item1
            // to item5 with counts num1 to num5. The two lists keep them index-aligned.
            card_advance_info.card_advance_info_data curCardAdvanceData = GetAdvanceInfoFormDic( cardid, quality, grade );

            itemids.Add( curCardAdvanceData.item1 );
            itemids.Add( curCardAdvanceData.item2 );
            itemids.Add( curCardAdvanceData.item3 );
            itemids.Add( curCardAdvanceData.item4 );
            itemids.Add( curCardAdvanceData.item5 );

            counts.Add( curCardAdvanceData.num1 );
            counts.Add( curCardAdvanceData.num2 );
            counts.Add( curCardAdvanceData.num3 );
            counts.Add( curCardAdvanceData.num4 );
            counts.Add( curCardAdvanceData.num5 );

            // The five slots are checked in order through GetRuneNum, and the first shortfall
            // returns false.
            for( int i=0,icount=itemids.Count; i<icount; ++i )
            {
                bool materialIsEnough = GetRuneNum( itemids[i], counts[i], roleData );
                if( materialIsEnough == false )
                {
                    return false;
                }
            }

            return true;
        }

        /**
         * @brief    显示所需材料的图标
         * @param    卡牌id, 品质quality, 阶数grade, 数据库表中字段名
         * @remark   用字典的方式写，以便后续需求变更
         */
        public static List<int> ShowMaterialIcon( int id, int quality, int grade, List<string> keyName )
        {
            List<int> materialIdList = new List<int>();
            //创建字典对应库中字段名及字段类型
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Each name becomes a dictionary key, so a repeated name makes Dictionary.Add throw
            // ArgumentException.
            for( int i=0,icount=keyName.Count; i<icount; ++i )
            {
                param.Add( keyName[i], "int" );
            }

            card_advance_info.card_advance_info_data curCardAdvanceData = GetAdvanceInfoFormDic( id, quality, grade );

            // Every key must name a public int field of card_advance_info_data, because the field
            // is found by reflection and unboxed to int. Ids of 0 or below are skipped, so empty
            // slots give no icon.
            foreach( string key in param.Keys )
            {
                FieldInfo field = curCardAdvanceData.GetType().GetField( key );

                int itemId = (int)field.GetValue( curCardAdvanceData );
                if( itemId > 0 )
                {
                    materialIdList.Add( itemId );
                }
            }

            return materialIdList;
        }

        /**
         * @brief 显示所需材料的数量（进化所需魂片用）
         */
        public static int GetEvolveMaterialNum( int id, RoleData roleData )
        {
            // GetItemDataByID gets eight callback slots, and the five set here read, in order: the
            // card's own soul_num, a count from GetEquipNumById with true, the card's rune count,
            // a count from GetEquipNumById without the flag, and the prop package stack. The last
            // three slots are null, and if none of the callbacks runs the result stays 0.
            int rune_belong = 0;

            //遍历进化材料类型，返回其数量
            GetItemDataByID( id,
                delegate(object obj) 
                { 
                    rune_belong = roleData.cardListData.soul_num;
                },
                delegate( object obj ) 
                {
                    List<EquipData> list = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById( id, true );
                    rune_belong = list.Count;
                },
                delegate( object obj ) 
                {
                    rune_belong = GetRuneBelong( roleData );
                }, 
                delegate( object obj ) 
                {
                    List<EquipData> list = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById( id );
                    rune_belong = list.Count;
                },
                delegate( object obj ) 
                {
                    // This branch indexes proppackage by id directly, so the id must be present
                    // there.
                    rune_belong = LocalUserData.GetInstance().mPlayerPackageData.proppackage[id].cellMapNet.num;
                },
                null,
                null,
                null );

            return rune_belong;
        }

        /**
         * @brief 卡牌消耗魂片（进化时）
         * @remark 扣除的是角色的魂片
         */
        public static void MinusEvolveMaterialNum( int id, RoleData roleData, int num )
        {
            // Only the first callback deducts, taking num from the card's soul_num in local data.
            // The other four are empty, so item kinds routed to them are not reduced by this
            // method.
            GetItemDataByID( id,
                             delegate( object obj )
                             {
                                 roleData.cardListData.soul_num -= num;
                             },
                             delegate( object obj ) 
                             {
                             },
                             delegate( object obj ) 
                             {
                             },
                             delegate(object obj) 
                             {
                             },
                             delegate(object obj) 
                             {
                             },
                             null,
                             null,
                             null );
        }

        //判断材料是否足够觉醒
        public static bool GetRuneNum( int id, int num, RoleData roleData )
        {
            bool isEnough = true;

            int rune_belong = 0;
            // Uses the same five callbacks as GetEvolveMaterialNum to find how many the player
            // holds. An item routed to none of them counts as 0.
            GetItemDataByID( id,
                delegate( object obj ) 
                {
                    rune_belong = roleData.cardListData.soul_num;
                },
                delegate( object obj ) 
                {
                    List<EquipData> list = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById( id, true );
                    rune_belong = list.Count;
                },
                delegate( object obj ) 
                {
                    rune_belong = GetRuneBelong( roleData );
                },
                delegate( object obj ) 
                {
                    List<EquipData> list = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById( id );
                    rune_belong = list.Count;
                },
                delegate( object obj ) 
                {
                    rune_belong = LocalUserData.GetInstance().mPlayerPackageData.proppackage[id].cellMapNet.num;
                },
                null,
                null,
                null );

            // Holding exactly num is enough: with num 5, holding 5 returns true and holding 4
            // returns false.
            if(rune_belong < num)
            {
                isEnough = false;
            }
            return isEnough;
        }

        /**
         * @brief 卡牌能否升星
         */
        public static ELogicErrorCode CanCardGrowStar( RoleData rd )
        {
            bool isUnlock = false;
            IsFeatureUnlock( EHomeFeature.eHeroGrowStar, out isUnlock );
            if( !isUnlock )
            {
                return ELogicErrorCode.eFeatureNotEnabled;
            }

            // The star cap is 5; a card at star 5 or above returns eCardStarReachedMax before any
            // cost lookup.
            int curStar = rd.cardListData.star;

            // 已达星级上限
            if( curStar >= 5 ) 
            {
                return ELogicErrorCode.eCardStarReachedMax;
            }

            // 材料不足
            int materialNum = 0;

            // Costs are for the next star, curStar + 1, so a 3-star card is tested against the
            // soul and gold costs of star 4. A negative result from either lookup maps to
            // eDataError.
            if( 0 > ( materialNum = GetSoulNeededForGrowStar( rd, curStar + 1 ) ) )
            {
                return ELogicErrorCode.eDataError;
            }
            else
            {
                // Souls are compared with the card's own soul_num and are checked before gold, so
                // a card short on both reports eNotEnoughSoul.
                if( materialNum > rd.cardListData.soul_num )
                {
                    return ELogicErrorCode.eNotEnoughSoul;
                }
            }

            // 金币不足
            int moneyNeeded = 0;
            if( 0 > ( moneyNeeded = GetGoldNeededForGrowStar( rd, curStar + 1 ) ) )
            {
                return ELogicErrorCode.eDataError;
            }

            int totalMoney = LocalUserData.GetInstance().userListData.gold;
            if( moneyNeeded > totalMoney )
            {
                return ELogicErrorCode.eNotEnoughGold;
            }

            return ELogicErrorCode.eSucceed;
        }

        /**
         * @brief 获取当前卡牌对应勾玉的数量
         */
        public static int GetRuneBelong( RoleData rd )
        {
            int runeId = 0;

            // A negative id from GetRuneId, returned when the suits value has no rune_info row,
            // gives a count of 0.
            if( 0 > (runeId = GetRuneId( (ESuit)rd.cardInfoData.suits )) )
            {
                return 0;
            }

            return GetRuneCount( runeId );
        }

        public static int GetRuneCount(int runeId)
        {
            int runeBelong = 0;
            // A rune missing from runeListDatasDic counts as 0; otherwise the num of the stored
            // entry is returned.
            if( LocalUserData.GetInstance().runeListDatasDic.ContainsKey( runeId ) )
            {
                RuneListData rld = LocalUserData.GetInstance().runeListDatasDic[runeId];
                runeBelong = rld.runeListData.num;
            }

            return runeBelong;
        }

        /**
         * @brief 获取 卡牌 **属性 对应的魂湾id
         */
        public static int GetRuneId( ESuit suit )
        {
            // Takes the id of the first rune_info row whose suits equals the suit's integer value.
            // No row asserts and returns -1, which callers here treat as not found.
            List<rune_info.rune_info_data> runeInfoList = rune_info.GetDataByQuery( new string[] { "suits" },
                                                          new string[] { "=" }, new string[] { ( (int)suit ).ToString() } ); 

            if( !Logger.Assert( runeInfoList != null && runeInfoList.Count > 0,
                                "error! not found rune_info suits=" + suit.ToString() ) )
                return -1;

            return runeInfoList[ 0 ].id;
        }

        /**
         * @brief 根据heroid 得卡牌灵魂的数据
         * @param 英雄id
         */
        public static all_cards_info.all_cards_info_data GetCardSoul_AllCardInfoByHeroId( int aHeroId )
        {
            //创建字典对应库中字段名及字段类型
            Dictionary<string, string> param = new Dictionary<string, string>();
            // card_id is declared as an extra int column, in the same column-to-type form as the
            // other param dictionaries in this class.
            param.Add( "card_id", "int" );

            // Filters on hero_id equal to the argument and card_soul_id other than "0", so only
            // rows that carry a card soul match.
            List<all_cards_info.all_cards_info_data> infoList = 
                all_cards_info.GetDataByQuery( new string[] { "hero_id", "card_soul_id" },
                                                  new string[] { "=", "<>" },
                                                  new string[] { aHeroId.ToString() , "0" } ,
                                                  param );

            // Only the first row is used, and at least one row must exist. Its card_id is then
            // looked up in cardGet_CardId, and null is returned when that cache has no entry for
            // it.
            all_cards_info.all_cards_info_data temp = infoList[0];
            if(LocalUserData.GetInstance().cardGet_CardId.ContainsKey(temp.card_id))
            {
                return LocalUserData.GetInstance().cardGet_CardId[temp.card_id];
            }
            return null;
        }
	}
}
