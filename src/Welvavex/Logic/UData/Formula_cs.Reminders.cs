/*
 * Static helpers for a card-battle client that answer UI questions from the player's cached data
 * and static config tables, and run two server round trips. Most reads go through the
 * LocalUserData singleton (heroes, mail, intelligence, fragments, formations, first-click flags)
 * or through table classes queried with GetDataByQuery or GetDataById. SocialRemind and
 * CopyFormationByType send a request through SocketClient and change local data or call back only
 * inside the response handler, and only when the code is ErrorCode.OK. The home red-point checks
 * first gate on feature unlocks, then scan owned heroes. The feature_unlock_info helpers share the
 * rule that unlock_type 1 means unlock_level is a player level and any other type means it is a
 * stage id.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Event;
using ZensaRix.NetWork;
using SimpleJson;
namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {

        /// <summary>
        /// 请求好友体力列表，回调可领取体力的数量
        /// </summary>
        public static void SocialRemind(Void_Int cb)
        {
            // The shared static onSocialRemindCb is reset before cb is added, so only the callback
            // from the latest call stays registered and earlier subscribers are dropped.
            onSocialRemindCb = null;
            onSocialRemindCb += cb;
            CTSlistEnergy msg = new CTSlistEnergy();
            SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) =>
            {
                STClistEnergy ack = new STClistEnergy();
                ack.Parse(jd);
                // On a non-OK code neither receivePowerCount nor the callback is touched, so the
                // caller gets no answer at all in that case.
                if (ack.code == ErrorCode.OK)
                {
                    int count = ack.Friends.Count;
                    // Each friend entry in the ack counts as one claimable energy gift, and the
                    // count is cached in SocialData for other screens before the callback fires.
                    SocialData.Get().receivePowerCount = ack.Friends.Count;
                    if (null != onSocialRemindCb)
                    {
                        onSocialRemindCb(count);
                        // The callback is detached once it has run, so a later response does not
                        // invoke it again unless SocialRemind registers it anew.
                        onSocialRemindCb -= cb;
                    }
                }
            });
        }

        /// <summary>
        /// 是否有未读邮件
        /// </summary>
        public static bool HasNewMail()
        {
            int num = 0;
            // A single mail with isread equal to 0 is enough to return true, and an empty mail
            // list returns false.
            foreach (Mail mail in LocalUserData.GetInstance().mails)
            {
                if (mail.mail.isread == 0)
                {
                    num++;
                }
            }
            if (num > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否有未读情报
        /// </summary>
        public static bool HasNewIntelligence()
        {
            int num = 0;
            // Same rule as HasNewMail, applied to the intelligence list: any entry whose isread is
            // 0 makes the result true.
            foreach (IntelligenceData intelligence in LocalUserData.GetInstance().intelligenceLists)
            {
                if (intelligence.Intelligence_data.isread == 0)
                {
                    num++;
                }
            }
            if (num > 0)
            {
                return true;
            }
            return false;
        }

        public static mine_config_info.mine_config_info_data GetMineData()
        {
            // Mine settings are read from the single row with id 1; a missing row logs a warning
            // and returns null, so callers must check for null.
            mine_config_info.mine_config_info_data mineData = mine_config_info.GetDataById(1);
            if (null == mineData)
            {
                Logger.LogWarning("Error : mine_config_info id 1 null!!! ");
                return null;
            }
            return mineData;
        }

        public static tutorial_info.tutorial_info_data GetTutorialInfo(int id)
        {
            List<tutorial_info.tutorial_info_data> data = tutorial_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { id.ToString() });
            // Only the first matching row is used, and indexing [0] requires the id to exist in
            // tutorial_info.
            return data[0];
        }

        public static int GetTutorialInfoCount()
        {
            return tutorial_info.GetDataCount();
        }

        public static List<boss_reward_info.boss_reward_info_data> GetRewardByDay(int day)
        {
            return boss_reward_info.GetDataByQuery(new string[] { "day" }, new string[] { "=" }, new string[] { day.ToString() });
        }

        public static int GetReReLiveByType()
        {
            // Reads the spend_info row whose type is 2 and returns its item_num; the table must
            // hold such a row, because [0] is read unchecked.
            List<spend_info.spend_info_data> data = spend_info.GetDataByQuery(new string[] { "type" }, new string[] { "=" }, new string[] { 2.ToString() });
            spend_info.spend_info_data spend = data[0];
            return spend.item_num;
        }

        /// <summary>
        /// 计算上阵队伍的团队技能攻击力
        /// </summary>
        public static int GetTeamSkillAtk()
        {
            // Returns 0 for a null or empty battle team; otherwise it averages magic plus physical
            // attack over the team size plus one.
            int atk = 0;
            List<RoleData> team = GetBattleTeam();
            if (null == team || team.Count <= 0)
            {
                return 0;
            }
            // The divisor is one more than the number of heroes, so four heroes with a combined
            // 4000 attack give 4000 / 5 = 800, and integer division drops any remainder.
            int count = team.Count + 1;
            foreach (RoleData roleData in team)
            {
                card_list.card_list_data equipData = null;
                // A fresh card_list_data is filled by ValueCopy and passed with the hero's equip
                // data to ProCardListProperty, and only this instance is read afterward, not
                // roleData.cardListData.
                card_list.card_list_data cardData = new card_list.card_list_data();
                ValueCopy(roleData.cardListData, cardData);
                GetRoleDataEquipData(roleData, ref equipData);
                ProCardListProperty(cardData, equipData);
                atk += cardData.mg_atk + cardData.ph_atk;
            }
            atk /= count;
            return atk;
        }

        //Home model use 强化
        public static int LevelUpRemind_Home(IRemindParam param)
        {
            // Returns 0 while hero level-up is locked, which equals no reminder to callers that
            // compare against ERedPointRemind.
            if (!IsFeatureUnlock(EHomeFeature.eHeroLevelUp))
            {
                return 0;
            }
            
            Dictionary<int, RoleData> roleDatasDic = LocalUserData.GetInstance().roleDatasDic;
            // The scan stops at the first owned hero that CardEnableLevelUp reports as eSucceed;
            // heroes not owned, or reported as not able to level, are skipped.
            foreach (var roleData in roleDatasDic.Values)
            {
                if (roleData.cardListData.has_card != (int)EHaveCard.eHaveCard)
                {//未拥有
                    continue;
                }

                if (CardEnableLevelUp(roleData) != ELogicErrorCode.eSucceed)
                {//可升级
                    continue;
                }
                else
                {
                    Logger.LogMsg("LevelUpRemind_Home");
                    return (int)ERedPointRemind.eRedPointRemind;
                }
            }
            return (int)ERedPointRemind.eNoRemind;
        }

        //Home model use 进化提醒
        public static int EvolveRemind_Home(IRemindParam param)
        {
            // Same pattern as LevelUpRemind_Home, gated on eHeroEvolve: the result is
            // eRedPointRemind for the first owned hero that CardCoundBeEvolved accepts.
            if (!IsFeatureUnlock(EHomeFeature.eHeroEvolve))
            {
                return 0;
            }

            Dictionary<int, RoleData> roleDatasDic = LocalUserData.GetInstance().roleDatasDic;
            foreach (var roleData in roleDatasDic.Values)
            {
                if (roleData.cardListData.has_card != (int)EHaveCard.eHaveCard)
                {//未拥有
                    continue;
                }

                if (!CardCoundBeEvolved(roleData))
                {//未满星不会进化
                    continue;
                }
                else
                {
                    Logger.LogMsg("LevelUpRemind_Home");
                    return (int)ERedPointRemind.eRedPointRemind;
                }
            }
            return (int)ERedPointRemind.eNoRemind;
        }

        //Home model use 升星提醒
        public static int GrowStarRemind_Home(IRemindParam param)
        {
            // Gated on eHeroGrowStar; null entries are skipped, and ownership is left to
            // CanCardGrowStar, which must return eSucceed for the red point to show.
            if (!IsFeatureUnlock(EHomeFeature.eHeroGrowStar))
            {
                return 0;
            }
            Dictionary<int, RoleData> roleDatasDic = LocalUserData.GetInstance().roleDatasDic;
            foreach (var roleData in roleDatasDic.Values)
            {
                if (roleData == null)
                {
                    continue;
                }
                if (CanCardGrowStar(roleData) == ELogicErrorCode.eSucceed)
                {
                    return (int)ERedPointRemind.eRedPointRemind;
                }
            }
            return (int)ERedPointRemind.eNoRemind;
        }

        //Home model use 加兵页面
        public static int AddSoliderRemind_Home(IRemindParam param)
        {
            // The add-soldier reminder is gated on the eHeroSkillLevelUp feature and lights as
            // soon as any hero passes CardEnableAddSoldier.
            if (!IsFeatureUnlock(EHomeFeature.eHeroSkillLevelUp))
            {
                return 0;
            }

            Dictionary<int, RoleData> roleDatasDic = LocalUserData.GetInstance().roleDatasDic;
            foreach (var roleData in roleDatasDic.Values)
            {
                if (roleData == null)
                {
                    continue;
                }

                if (CardEnableAddSoldier(roleData) == ELogicErrorCode.eSucceed)
                {
                    return (int)ERedPointRemind.eRedPointRemind;
                }
            }
            return (int)ERedPointRemind.eNoRemind;
        }
        /// <summary>
        ///根据士兵类型获取士兵类型图标
        ///</summary>
        public static string GetSolCareerIcon(int carceer)
        {
            string icon = string.Empty;
            // The integer is cast to ESoldierCarceer and mapped to a sprite name; an unknown
            // career logs a warning and returns an empty string, so the caller gets no icon.
            Role.CoDef.ESoldierCarceer role = (Role.CoDef.ESoldierCarceer)carceer;
            switch (role)
            {
                case Role.CoDef.ESoldierCarceer.eWarrior:
                    icon = "wuqi2";
                    break;
                case Role.CoDef.ESoldierCarceer.eShiled:
                    icon = "wuqi3";
                    break;
                case Role.CoDef.ESoldierCarceer.eMaster:
                    icon = "wuqi4";
                    break;
                case Role.CoDef.ESoldierCarceer.eArchor:
                    icon = "wuqi1";
                    break;
                default:
                    Logger.LogWarning("Not found SolCarceerIcon for Int :" + carceer);
                    break;
            }
            return icon;
        }
        /// <summary>
        /// 检测碎片是否可以合成
        /// </summary>
        public static bool FragIsComposition()
        {
            // Returns false straight away unless IsFirstClickFeature reports true for
            // eCallEquipment; only then are fragments checked.
            if (!LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eCallEquipment))
            {
                return false;
            }
            int maxNum = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage.Count;
            for (int i = 0; i < maxNum;)
            {
                
                FragData fragData = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[i];
                // A fragment can be combined once the owned count reaches the recipe's synthetic
                // requirement, so owning 30 of a fragment that needs 30 returns true at once.
                if (fragData.fragNet.num >= fragData.frag_Info.synthetic)
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        public static int GetHeroNum()
        {
            int num = 0;
            // Counts heroes in the roleDatas list that are actually owned; entries whose has_card
            // is not eHaveCard are left out.
            foreach (RoleData roleData in LocalUserData.GetInstance().roleDatas)
            {
                if(roleData.cardListData.has_card == (int)EHaveCard.eHaveCard)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        ///  获取战斗阵容相同团队技能阵容信息
        /// </summary>
        public static bool IsTeamSkillChanged(RoleData rd,int team_skill_id_now)
        {
            // Returns false when one of the hand types reachable with the current team, plus rd if
            // given, maps to a passive skill whose skill_active_id equals team_skill_id_now, and
            // true otherwise.
            List<RoleData> rolelist = GetBattleTeam();
            List<int> showsList = new List<int>();
            Dictionary<int, RoleData> datas1 = new Dictionary<int, RoleData>();
            int i = 0;
            foreach (RoleData _role in rolelist)
            {
                // Team members are keyed 1..n in battle-team order, and these keys are what the
                // removal loop below leaves out one at a time.
                datas1.Add(++i, _role);
            }

            if (rd != null)
            {
                int rdsuit = rd.cardInfoData.suits;
                int rdnumber = rd.cardInfoData.number;
                bool isdiff = true;
                foreach (RoleData _role in rolelist)
                {
                    // A hero counts as already fielded when some member has the same suit and
                    // number, so rd is only added if no member matches on both.
                    if (_role.cardInfoData.suits == rdsuit && _role.cardInfoData.number == rdnumber)
                    {
                        isdiff = false;
                        break;
                    }
                }
                if (isdiff)
                {
                    // A new hero takes the next key while fewer than five are keyed; otherwise it
                    // is stored under key 6 as the substitute slot, which sends the check into the
                    // six-card branch.
                    if (datas1.Count < 5)
                    {
                        datas1.Add(++i, rd);
                    }
                    else
                    {
                        datas1.Add(6, rd);
                    }
                }
                else
                {

                }
            }
            else
            {
                
            }

            EShowHand statetest = EShowHand.eNo_pair;
            if (datas1.Count <= 5)
            {
                // With five or fewer cards the whole group is passed to UtilForFrame.AddCards and
                // then scored once by CalculateShowHand.
                UtilForFrame.AddCards(datas1);
                statetest = CalculateShowHand(datas1);
                showsList.Add((int)statetest);
            }
            else
            {   //如果替补有人上场，替换玩家每个人计算身上的类型
                Dictionary<int, RoleData> datas2 = new Dictionary<int, RoleData>();
                // With six cards, each pass leaves out a different key and scores the remaining
                // five, so six hands are evaluated and each distinct hand type is recorded once.
                for (int j = datas1.Count; j >= 1; j--)
                {
                    datas2.Clear();
                    foreach (KeyValuePair<int, RoleData> data in datas1)
                    {
                        if (data.Key != j)
                        {
                            datas2.Add(data.Key, data.Value);
                        }
                    }

                    statetest = CalculateShowHand(datas2);
                    if (!showsList.Contains((int)statetest))
                    {
                        showsList.Add((int)statetest);
                    }

                }


            }


            bool isch = true;

            for (int pt = 0; pt < showsList.Count; pt++)
            {
                int team_sub_id = showsList[pt];
                // Each recorded hand type is used as an id for GetPassiveSkillByID, and its
                // skill_active_id is the team skill that hand would grant.
                int team_skill_id = GetPassiveSkillByID(team_sub_id).skill_active_id;
                if (team_skill_id == team_skill_id_now)
                { // 如果没有团队技能没有投入上场和替补上场提示更换上阵
                    isch = false;
                    break;
                }

            }
            return isch;


        }



        public static int GetMLangMgrIdByNum(int i)
        {
            // The result is a fixed base plus the offset, so i = 2 gives 50010.
            int MLangId = 50008;
            return MLangId + i;
        }
        /// <summary>
        /// 将具有"****/丷/*"格式的时间数据转化成DateTime
        /// </summary>
        public static DateTime ConvertStringToDateTime(string time)
        {
            // A string without any '/' returns default(DateTime) without logging.
            if (!time.Contains("/"))
            {
                return new DateTime();
            }
            string[] times = time.Split('/');
            // Each ETimeFormatIndex value is used as a 1-based field position, and any field that
            // is missing or not an integer becomes 0.
            int year = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eYear);
            int month = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eMonth);
            int day = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eDay);
            int hour = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eHour);
            int minute = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eMinute);
            int second = ConvertArrToDatetime(times, (int)ETimeFormatIndex.eSecond);
            // The integers are rejoined as "y-m-d h:m:s" and passed to DateTime.TryParse, so a
            // zero month or day, which a missing field produces, fails the parse.
            string s_time = year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second;
            DateTime returnTime = DateTime.UtcNow;
            // TryParse overwrites the out value on failure, so the UtcNow set above is replaced
            // with DateTime.MinValue, and that value is logged and returned.
            if (!DateTime.TryParse(s_time, out returnTime))
            {
                Logger.LogWarning("Error: ConvertStringToDateTime time=" + time + ";returnTime=" + returnTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return returnTime;
        }
        /// <summary>
        /// 时间转换(由字符串转化成int)
        /// </summary>
        private static int ConvertArrToDatetime(string[] arr, int arrlength)
        {
            // arrlength is a 1-based position, so three fields with position 4 give 0, while
            // position 3 reads arr[2].
            if (arr.Length < arrlength)
            {
                return 0;
            }
            int result = 0;
            if (!int.TryParse(arr[arrlength - 1], out result))
            {
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// 套牌功能，第一次打开时调用（初始化默认式士兵）
        /// </summary>
        ///1-我的前锋 2-自定义格式1 3-自定义格式2 4-自定义格式3
        public static void IsFirstOpenFormation(FormationType type, Void_Void callback = null)
        {
            // An existing formation of this type calls back at once; otherwise formation 1 is
            // copied into it, and the callback runs only after the server accepts the copy.
            if (LocalUserData.GetInstance().formDatasDic.ContainsKey((int)type))
            {
                if (null != callback)
                {
                    callback();
                }
                return;

            }
            CopyFormationByType((int)type, 1, callback);
        }
        /// <summary>
        /// 复制军队
        /// </summary>
        /// <param name="pasteType">被粘贴的队伍类型</param>
        /// <param name="copyType">要复制的队伍类型</param>
        /// <param name="callback">复制成功后回调</param>
        public static void CopyFormationByType(int pasteType, int copyType = 1, Void_Void callback = null)
        {
            // Copying is abandoned with a warning when the source formation is missing or empty,
            // and in that case the callback is never called.
            if (!LocalUserData.GetInstance().formDatasDic.ContainsKey(copyType)
              || LocalUserData.GetInstance().formDatasDic[copyType].Count == 0)
            {
                Logger.LogWarning("Error:CopyFormationByType copy type is null;copyType=" + copyType);
                return;
            }
            List<playerForm> formList = new List<playerForm>();
            
            //根据功能类型获取符合条件的数据
            Dictionary<int, FormListData> formDataList = LocalUserData.GetInstance().formDatasDic[copyType];
            foreach(var formData in formDataList)
            {
                // Slots with card_id 0 hold no card and are left out, so only filled slots are
                // sent.
                if (formData.Value.formListData.card_id == 0)
                {
                    continue;
                }
                playerForm playerFormData = GetPlayerFormByFormList(formData.Value.formListData);
                // Each copied slot is retagged with the target formation id before it goes into
                // the request, and the same list later updates the local cache.
                playerFormData.form_id = pasteType;
                formList.Add(playerFormData);
            }
            CTSarrangeForm msg = new CTSarrangeForm();
            msg.Form_id = pasteType;
            msg.Form = formList;
            // The local formation cache changes only inside this response handler, so until the
            // server answers the target formation keeps its old contents.
            SocketClient.ShareInstance().SendMsg(msg, (JsonObject jo) =>
            {
                STCarrangeForm ack = new STCarrangeForm();
                ack.Parse(jo);
                if (ack.code == ErrorCode.OK)
                {
                    if (LocalUserData.GetInstance().formDatasDic.ContainsKey(pasteType))
                    {
                        // The old entry for pasteType is removed first, so none of its previous
                        // slots remain beside the list given to NetUpdatePlayerForm.
                        LocalUserData.GetInstance().formDatasDic.Remove(pasteType);
                    }
                    LocalUserData.GetInstance().NetUpdatePlayerForm(formList);
                    if (null != callback)
                    {
                        callback();
                    }
                }
                else
                {
                    // On failure the error code is sent on the "nethint" event and the callback is
                    // not invoked.
                    EventSystem.Instance().DispatchEvent("nethint", ack.code);
                }

            });
        }
        /// <summary>
        /// 根据ID查询技能信息
        /// </summary>
        public static skill_info.skill_info_data GetSkillInfoByID(int id)
        {
            // Returns whatever GetFirstDataByQuery yields for the id, without a null check.
            return skill_info.GetFirstDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { id.ToString() });
        }
        /// <summary>
        /// 查询技能升级的数据
        /// </summary>
        public static skill_expend_info.skill_expend_info_data GetSkillExpend(int type, int level)
        {
            // Rows are matched on skill_main = type and skill_level = level; the first match is
            // returned, so that combination must exist in the table.
            List<skill_expend_info.skill_expend_info_data> datas = skill_expend_info.GetDataByQuery(new string[] { "skill_main", "skill_level" }, new string[] { "=", "=" }, new string[] { string.Format("{0}", type), string.Format("{0}", level) });
            return datas[0];
        }
        public enum RoleSortType
        {
            eQuality = 1,       //品质
            eNumber = 2,        //点数
            eForce = 3,         //战力
            eLv = 4,            //等级
        }
        public enum RoleFilterType
        {
            eAll = 0,    //所有         
            eSpade = 1,  //Key = 1,黑桃
            eHeards = 2, //Key = 2,红桃
            eClub = 3,   //Key = 3,草花
            eDiamond = 4,//Key = 4,方块
            eWarrior = 5,//Key = 5,战士
            eShiled = 6, //Key = 6,战狼
            eArchor = 7, //Key = 7,异火
            eMaster = 8, //Key = 8,大师
            ePastor  = 9,  //Key = 9,牧师
        }

        /// <summary>
        /// 获取阵容
        /// </summary>
        public static List<RoleData> GetBattleTeamByStageId(int stageid)
        {
            // Stage id 0 returns null without a warning, while an id missing from stage_info
            // returns null with a warning.
            if (0 == stageid)
            {
                return null;
            }
            stage_info.stage_info_data temState = stage_info.GetDataById(stageid);
            if (null == temState)
            {
                Logger.LogWarning("Error:data is null; stageid=" + stageid);
                return null;
            }
            // The stage's pve_form value selects which saved formation is used as its battle team.
            return GetBattleTeamByType(temState.pve_form);
        }

        /// <summary>
        /// 根据目前等级升级所需经验
        /// </summary>
        public static int GetHeroLevelUpExp(int level)
        {
            // The table must hold a row for the level, because the first match is indexed without
            // a check.
            List<role_level_info.role_level_info_data> data = role_level_info.GetDataByQuery(new string[] { "level" }, new string[] { "=" }, new string[] { string.Format("{0}", level) });
            role_level_info.role_level_info_data v = data[0];
            return v.lvup_exp;
        }

        public static ZensaRix.Db.feature_unlock_info.feature_unlock_info_data IsFeatureUnlock(EHomeFeature eFeature, out bool b)
        {
            // b stays false when the feature row is missing, in which case null is returned.
            b = false;

            ZensaRix.Db.feature_unlock_info.feature_unlock_info_data featurexml = ZensaRix.Db.feature_unlock_info.GetDataById((int)eFeature);
            if (featurexml == null)
            {
                Logger.LogWarning("error! can not find id=" + (int)eFeature + "in table feature_unlock_info ");
                return null;
            }

            int UnlockType = featurexml.unlock_type;
            int UnlockLevel = featurexml.unlock_level;

            // The VIP condition holds only when VIP is enabled and the player's VIP level is at
            // least the row's vip_level.
            bool vIPCondition = VIPData.GetInstance().IsOpenVIP && !(LocalUserData.GetInstance().userListData.vip < featurexml.vip_level);//是否满足VIP条件
            bool lvCondition = false;
            // With unlock_type 1, unlock_level is a player level to reach; any other type treats
            // unlock_level as a stage id, which must be active for the level condition to hold.
            if (UnlockType == 1)
            {
                int curlevel = LocalUserData.GetInstance().userListData.level;
                if (curlevel >= UnlockLevel)
                {//该功能已经解锁
                    lvCondition = true;
                }
                else
                {
                    lvCondition = false;
                }
            }
            else if (IGameMapFactory.GetInstance().IsPveStageActived(UnlockLevel))
            {
                lvCondition = true;
            }
            //是否可点击
            if (featurexml.vip_type == 1)
            {//And
                b = vIPCondition && lvCondition;
            }
            else if (featurexml.vip_type == 2)
            {//Or
                b = vIPCondition || lvCondition;
            }
            else if (featurexml.vip_type == 3)
            {//VIP
                b = vIPCondition;
            }
            else if(featurexml.vip_type == 0)
            {//LV
                b = lvCondition;
            }
            return featurexml;
        }
        public static bool IsGuideReinforceEquipment()
        {
            // Always returns false.
            return false;
        }

        public static feature_unlock_info.feature_unlock_info_data GetUnlockInfo(int num)
        {
            // Matches on unlock_level only, without filtering unlock_type, so a level row and a
            // stage row sharing that number can both match; the first one found wins, and null
            // means no match.
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "unlock_level" }, new string[] { "=" }, new string[] { num.ToString() });
            if (null == infoList || infoList.Count == 0)
            {
                return null;
            }
            return infoList[0];
        }

        public static int GetGuideIDByUnlockLevel(int level)
        {
            // Returns the guide_step of the first row whose guide_unlock_level equals level, or 0
            // when none matches.
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "guide_unlock_level" }, new string[] { "=" }, new string[] { level.ToString() });
            if (null == infoList || infoList.Count == 0)
            {
                return 0;
            }
            return infoList[0].guide_step;
        }

        public static int GetLevelByID(int id)
        {
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { id.ToString() });
            // Indexes the first row directly, so the id must exist in feature_unlock_info.
            return infoList[0].unlock_level;
        }

        public static int GetMsgByID(int id)
        {
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { id.ToString() });
            // Like GetLevelByID, this requires the id to exist and returns the row's msg column.
            return infoList[0].msg;
        }

        /// <summary>
        /// 获取该等级解锁的功能
        /// </summary>
        public static List<feature_unlock_info.feature_unlock_info_data> GetNewFeatureByLevel(int level)
        {
            // Type 1 pairs with the player-level branch of IsFeatureUnlock, so this lists every
            // feature whose threshold is exactly this level.
            return feature_unlock_info.GetDataByQuery(new string[] { "unlock_type", "unlock_level" }, new string[] { "=", "=" }, new string[] { 1.ToString(), level.ToString() });
        }

        /// <summary>
        /// 获取该关卡解锁的功能
        /// </summary>
        public static List<feature_unlock_info.feature_unlock_info_data> GetNewFeatureByStage(int stageID)
        {
            // Type 2 rows store a stage id in unlock_level, so this returns the features unlocked
            // by clearing stageID.
            return feature_unlock_info.GetDataByQuery(new string[] { "unlock_type", "unlock_level" }, new string[] { "=", "=" }, new string[] { 2.ToString(), stageID.ToString() });
        }

        public static feature_unlock_info.feature_unlock_info_data GetUnlockInfoByGuideID(int guide_id)
        {
            // The guide_id is compared against the unlock_type column, and the first row is read
            // without checking that any matched.
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "unlock_type" }, new string[] { "=" }, new string[] { guide_id.ToString() });
            return infoList[0];
        }

        public static int GetLevelByGuideID(int guide_id)
        {
            // Runs the same unlock_type query but returns -1 when nothing matches, instead of
            // indexing an empty result.
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "unlock_type" }, new string[] { "=" }, new string[] { guide_id.ToString() });
            if (null == infoList || infoList.Count <= 0)
            {
                return -1;
            }
            return infoList[0].unlock_level;
        }

        public static EHomeFeature GetNewFeature(int num)
        {
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "unlock_level" }, new string[] { "=" }, new string[] { num.ToString() });
            if (null == infoList || infoList.Count <= 0)
            {
                return EHomeFeature.eNone;
            }
            // Rows with msg_levelup 0 are not announced, so they map to eNone; otherwise the row
            // id is cast to EHomeFeature, the same id to enum pairing that
            // GetDataById((int)eFeature) relies on.
            if (infoList[0].msg_levelup == 0)
            {
                return EHomeFeature.eNone;
            }
            return (EHomeFeature)infoList[0].id;
        }

        /// <summary>
        /// 获取该等级解锁且尚未点击过的功能
        /// </summary>
        public static void GetNewFeatures(int num, ref List<EHomeFeature> list)
        {
            List<feature_unlock_info.feature_unlock_info_data> infoList = feature_unlock_info.GetDataByQuery(new string[] { "unlock_level" }, new string[] { "=" }, new string[] { num.ToString() });
            if (null == infoList || infoList.Count <= 0)
            {
                return;
            }
            // Matches are appended to the caller's list, which is not cleared first, so repeated
            // calls can add the same features again.
            foreach (feature_unlock_info.feature_unlock_info_data info in infoList)
            {
                if (info.msg_levelup == 0)
                {
                    continue;
                }
                List<int> firstClickBtn = LocalUserData.GetInstance().first_click_btn;
                // first_click_btn is indexed by id - 1, so feature id 3 reads slot 2; ids past the
                // list's end, or not above 0, count as never clicked and are added.
                if (firstClickBtn.Count > info.id - 1 && info.id > 0 && firstClickBtn[info.id - 1] == 1)
                {//已点击过
                    continue;
                }
                list.Add((EHomeFeature)info.id);
            }
        }

        public static int GetFeatureUnlockType(EHomeFeature eFeature)
        {
            // This and the next three lookups return -1, or an empty string for the picture, when
            // the feature has no row.
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)eFeature);
            if (null == info)
            {
                return -1;
            }
            return info.unlock_type;
        }

        public static int GetFeatureUnlockMsg(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)eFeature);
            if (null == info)
            {
                return -1;
            }
            // Despite the name, the value returned is unlock_level, which holds either a level or
            // a stage id depending on unlock_type.
            return info.unlock_level;
        }

        public static int GetFeatureUnlockTutorialMsg(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)eFeature);
            if (null == info)
            {
                return -1;
            }
            return info.tutorial_msg;
        }

        public static string GetFeatureUnlockPic(EHomeFeature eFeature)
        {
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)eFeature);
            if (null == info)
            {
                return string.Empty;
            }
            return info.pic;
        }

        /// <summary>
        /// 根据玩家等级判断功能是否开启，并返回解锁等级
        /// </summary>
        public static bool IsHomeFeatureEnabled(EHomeFeature eFeature, bool showFailMsg, out int unLockLv)
        {
            // unLockLv stays 0 when the row is missing, in which case false is returned.
            unLockLv = 0;
            int curLevel = LocalUserData.GetInstance().userListData.level;
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)eFeature);
            if (null == info)
            {
                return false;
            }
            unLockLv = info.unlock_level;
            // Only the player's level is compared with unlock_level; unlock_type and VIP rules are
            // not consulted, unlike IsFeatureUnlock.
            return curLevel >= info.unlock_level;
        }

        /// <summary>
        /// 根据商品类型和活动ID获取商店信息
        /// </summary>
        /// <param name="type">商品类型</param>
        /// <param name="activity_id">活动ID</param>
        public static shop_info_ios.shop_info_ios_data GetShopInfoByActivityID(int type, int activity_id)
        {
            List<shop_info_ios.shop_info_ios_data> infoList = null;
            infoList = shop_info_ios.GetDataByQuery( new string[] { "type","activity_id" },
                                    new string[] { "=","="},
                                    new string[] { type.ToString(),activity_id.ToString() });
            // No row for the type and activity pair fails an assertion with the activity id and
            // returns null.
            if(null == infoList|| 0 >= infoList.Count)
            {//不存在
                Logger.Assert(false,"error! activity_id= "+ activity_id);
                return null;
            }
            return infoList[0];

        }
        /// <summary>
        ///  根据ID获取活动信息
        /// </summary>
        public static operation_activity_client_info.operation_activity_client_info_data GetActivityInfoByActivityID(int id)
        {
            List<operation_activity_client_info.operation_activity_client_info_data> infoList = null;
            infoList = operation_activity_client_info.GetDataByQuery(
                                    new string[] { "id" },
                                    new string[] { "=" },
                                    new string[] { id.ToString() });
            // A missing activity id fails an assertion and returns null, so callers must handle a
            // null result.
            if (null == infoList || 0 >= infoList.Count)
            {//不存在
                Logger.Assert(false, "error! activity id= " + id);
                return null;
            }
            return infoList[0];

        }


    }
}
