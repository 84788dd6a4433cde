/*
 * Keeps the client's welfare and activity state in one lazily created instance. ActivityQuestsDic
 * pairs each server quest record with its local operation_activity_client_info row by quest id.
 * dataDic groups activities by type with their list of goal entries, and dicFrame maps each tab
 * type to the GUI frame that shows it. The add and update methods merge server lists into these
 * tables. The query methods combine the tables with LocalUserData and VIPData to report whether a
 * tab has a goal that is met with sts 0, including the daily check-in doubling rule. Start, called
 * from LogicMgr.Init, fills dicFrame.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.NetWork;
using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Mgr;
using System;
using ZensaRix.UI;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UData
{
    public class WelfareAwardData
    {
        public const string MENUICONPATH = "UI/Textures/Activity/";
        public const int MaxReward = 4;
        private static WelfareAwardData _instan;
        public bool isAlreadyBuyFoun { get; set; }
        /// <summary>
        /// Only Start fills this map. Several tab types share eWelfareDesFrame or eShowActPicFrame,
        /// so it is not one to one.
        /// </summary>
        public Dictionary<TabType, GUIFrameID> dicFrame = new Dictionary<TabType, GUIFrameID>();
        // 页的数据
        public Dictionary<int, ActivityQuestData> ActivityQuestsDic = new Dictionary<int, ActivityQuestData>();

        /// <summary>
        /// Keyed by activityInfo.type. Each value wraps the activityInfo whose dones list holds the
        /// goal entries (id and goal), and these are matched against ActivityQuestsDic by id.
        /// </summary>
        public Dictionary<int, WelfAcvitityData> dataDic = new Dictionary<int, WelfAcvitityData>();

        public WelfareAwardData()
        {
            ;
        }

        /// <summary>
        /// Created on the first call and never replaced, so the same instance and its tables are
        /// reused when LogicMgr.Init runs again after ReStart.
        /// </summary>
        public static WelfareAwardData Inst()
        {
            if (_instan == null)
            {
                _instan = new WelfareAwardData();
            }

            return _instan;
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearActivityQuest()
        {
            // Empties both the quest table and the activity table; dicFrame is kept.
            ActivityQuestsDic.Clear();
            dataDic.Clear();
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        public void AddActivityQuest(List<actMission> datas)
        {
            // The eight double-drop tabs are client-side activities. Each gets a quest entry built
            // from its local config row before the server list is read. Because ids already
            // present are skipped below, a server record with one of these ids leaves that
            // client-built entry in place.
            AddNoServerDataActity(TabType.GenPveDoubleDrop);
            AddNoServerDataActity(TabType.HardPveDoubleDrop);
            AddNoServerDataActity(TabType.PvpDoubleDrop);
            AddNoServerDataActity(TabType.WorldBossDoubleDrop);
            AddNoServerDataActity(TabType.TowerDoubleDrop);
            AddNoServerDataActity(TabType.ResPvpDoubleDrop);
            AddNoServerDataActity(TabType.GoldPveDoubleDrop);
            AddNoServerDataActity(TabType.ExpPveDoubleDrop);

            // datas must not be null. Among duplicate ids in the list the first record is kept,
            // and ids without a local config row are logged and skipped.
            int count = datas.Count;
            for (int i = 0; i < count; i++)
            {
                if (ActivityQuestsDic.ContainsKey(datas[i].id))
                {
                    continue;
                }

                ActivityQuestData activityData = new ActivityQuestData();
                operation_activity_client_info.operation_activity_client_info_data data = operation_activity_client_info.GetDataById(datas[i].id);
                if (data == null)
                {
                    Logger.LogWarning("Error:operation_activity_client_info.operation_activity_client_info_datanotis null, id=:" + datas[i].id);
                    continue;
                }
                activityData.serverData = datas[i];
                activityData.localData = data;
                ActivityQuestsDic.Add(datas[i].id, activityData);
            }
        }

        ///是不是新玩家
        public bool IsNewPlayer() 
        {
            // Returns false if activity type 20 has not been added yet, or if its dones list is empty.
            // The null check on the first done runs only after that lookup has succeeded.
            WelfAcvitityData tempActicity;
            if (!Inst().dataDic.TryGetValue(20, out tempActicity) || tempActicity.activityData.dones == null || tempActicity.activityData.dones.Count <= 0) {
                return false;
            }
            var activityDone = tempActicity.activityData.dones [0];
            if (activityDone == null) {
                return false;
            }
            // A quest id with no entry leaves quest null, so the null test on the next line
            // covers both a missing entry and a null value that was stored.
            ActivityQuestData quest;
            ActivityQuestsDic.TryGetValue(activityDone.id, out quest);
            // Only a zero done count counts as new. Any progress, or a quest missing from
            // ActivityQuestsDic, gives false.
            if ( quest != null && quest.serverData.done == 0 ) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 根据ID 更新自己数据
        /// </summary>
        /// <param name="datas"></param>
        public void UpdateActivityQuest(actMission datas)
        {
            // An existing id keeps its localData and only swaps in the new server record. A new id
            // needs a local config row, or nothing is added.
            if (ActivityQuestsDic.ContainsKey(datas.id))
            {
                ActivityQuestsDic[datas.id].serverData = datas;
            }
            else
            {
                ActivityQuestData activityData = new ActivityQuestData();
                operation_activity_client_info.operation_activity_client_info_data data = operation_activity_client_info.GetDataById(datas.id);
                if (data == null)
                {
                    Logger.LogWarning("Error:operation_activity_client_info.operation_activity_client_info_data not fount id=:" + datas.id);
                    return;
                }
                activityData.serverData = datas;
                activityData.localData = data;
                ActivityQuestsDic.Add(datas.id, activityData);
            }
        }



        public void UpdateActivityQuest(List<actMission> list)
        {
            // A null or empty list only logs a warning and leaves the tables unchanged.
            if (list == null || list.Count <= 0)
            {
                Logger.LogWarning("error: list is null");
                return;
            }

            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                actMission datas = list[i];
                if (ActivityQuestsDic.ContainsKey(datas.id))
                {
                    ActivityQuestsDic[datas.id].serverData = datas;
                }
                else
                {
                    ActivityQuestData activityData = new ActivityQuestData();
                    operation_activity_client_info.operation_activity_client_info_data data = operation_activity_client_info.GetDataById(datas.id);
                    if (data == null)
                    {
                        Logger.LogWarning("Error:operation_activity_client_info.operation_activity_client_info_data not fount id=:" + datas.id);
                        // The unknown id is skipped and the rest of the list is still applied.
                        continue;
                    }
                    activityData.serverData = datas;
                    activityData.localData = data;
                    ActivityQuestsDic.Add(datas.id, activityData);
                }
            }
        }
        /// <summary>
        /// 客户端活动
        /// </summary>
        /// <param name="type"></param>
        private void AddNoServerDataActity(TabType type)
        {
            // Takes the first config row whose act_type equals the tab's integer value and feeds
            // UpdateActivityQuest a bare actMission that carries only that row's id. An existing
            // entry gets its serverData replaced by this bare record, and a missing one is created
            // together with the config row.
            operation_activity_client_info.operation_activity_client_info_data tempData = operation_activity_client_info.GetFirstDataByQuery(new string[] { "act_type" }, new string[] { "=" }, new string[] { ((int)(type)).ToString() });
            if (tempData == null)
            {
                Logger.LogWarning("Error:list not contains act_type=" + (int)type);
                return;
            }
            actMission info = new actMission();
            info.id = tempData.id;
            UpdateActivityQuest(info);
        }
        /// <summary>
        /// 客户端兑换码
        /// </summary>
        private void AddExchangeCodeSeting()
        {
            // This dictionary lists the columns id and act_type with the type name int and is
            // passed along with the act_type = 27 filter.
            Dictionary<string, string> querys = new Dictionary<string, string>();
            querys.Add("id", "int");
            querys.Add("act_type", "int");

            List<operation_activity_client_info.operation_activity_client_info_data> tempList= operation_activity_client_info.GetDataByQuery(new string[] { "act_type" }, new string[] { "=" }, new string[] { 27.ToString() }, querys);
            if (tempList == null || tempList.Count <= 0)
            {
                Logger.LogWarning("Error:list not contains act_type=" + 27);
                return;
            }

            // Only the first matching row is used. It becomes a one-goal activityInfo of that
            // row's act_type and is merged through AddAcvitityData the same way as server data.
            activityInfo activityInfo = new activityInfo();
            activityInfo.type = tempList[0].act_type;
            activityInfo.dones = new List<activityDone>();
            activityDone activityDone = new activityDone();
            activityDone.id = tempList[0].id;
            activityInfo.dones.Add(activityDone);
            AddAcvitityData(activityInfo);
        }


        /// <summary>
        /// 按sort_id排序
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        public int ActiviSort(ActivityQuestData one, ActivityQuestData two)
        {
            // Orders ascending by the local sort_id. With sort_id 3 for one and 7 for two the
            // result is negative, so one comes first.
            return one.localData.sort_id.CompareTo(two.localData.sort_id);
        }

        /// <summary>
        /// 添加一个活动数据
        /// </summary>
        /// <param name="data"></param>
        public void AddAcvitityData(activityInfo data)
        {
            // For a type already known, the incoming goals are merged by id: an id already listed
            // stays as it is, with its old goal, and a new id is appended. Example: stored ids 5
            // and 6 and incoming 6 and 7 give 5, 6, 7. The stored activityInfo's other fields are
            // not updated.
            if (dataDic.ContainsKey(data.type))
            {
                int donecCount = data.dones.Count;
                for (int i = 0; i < donecCount; i++)
                {
                    bool iscontens =false;
                    int dataCount = dataDic[data.type].activityData.dones.Count;
                    for (int j = 0; j < dataCount; j++)
                    {
                        if (dataDic[data.type].activityData.dones[j].id == data.dones[i].id)
                        {
                            dataDic[data.type].activityData.dones[j].id = data.dones[i].id;
                            iscontens = true;
                            break;
                        }
                    }
                    if(!iscontens)
                    {
                        dataDic[data.type].activityData.dones.Add(data.dones[i]);
                    }
                }
            }
            else
            {

                // A new type is stored as a WelfAcvitityData that wraps the given activityInfo.
                dataDic.Add(data.type, new WelfAcvitityData() { activityData = data });
            }
        }

        public void AddAcvitityData(List<activityInfo> list)
        {
            // list must not be null; entries are merged one by one in list order.
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                AddAcvitityData(list[i]);
            }
        }

        #region 活动奖励组数据
        /// <summary>
        /// 按类型排序
        /// </summary>
        /// <returns></returns>
        public List<ActivityQuestData> GetActivityGroupByType()
        {
            // Each type adds at most one quest, the one for its first goal. Types with no goals,
            // or whose first goal id has no quest entry, are left out. The result follows
            // dictionary enumeration order and is not sorted here.
            List<ActivityQuestData> tempData = new List<ActivityQuestData>();
            foreach (var item in dataDic)
            {
                if (item.Value.activityData.dones == null || item.Value.activityData.dones.Count <= 0)
                {
                    continue;
                }
                if (ActivityQuestsDic.ContainsKey(item.Value.activityData.dones[0].id))
                {
                    tempData.Add(ActivityQuestsDic[item.Value.activityData.dones[0].id]);
                }
            }
            return tempData;
        }

        /// <summary>
        /// 返回活动配置信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public activityDone GetActivitySeting(int type, int id)
        {
            // Returns the goal entry with this id inside the activity type. A missing type or id
            // logs a warning and returns null, so callers must check the result.
            if (!dataDic.ContainsKey(type))
            {
                Logger.LogWarning("Error:dataDic not contains key;key=" + type);
                return null;
            }
            int doneCount = dataDic[type].activityData.dones.Count;
            for (int i = 0; i < doneCount; i++)
            {
                if (dataDic[type].activityData.dones[i].id == id)
                {
                    return dataDic[type].activityData.dones[i];
                }

            }
            Logger.LogWarning("Error:dataDic not fount;key=" + type + "; id=" + id);
            return null;
        }


        /// <summary>
        /// 判断标签下有未处理的活动 
        /// </summary>
        public bool HasDealActivityType(int type)
        {
            WelfAcvitityData info = GetActivityInfoe(type);
            if (info == null)
            {
                return false;
            }
            // For activity type 17, any goal whose quest has sts 1 makes the whole tab report
            // nothing pending, before the general check below runs.
            if (info.activityData.type == 17)
            {
                for (int i = 0; i < info.activityData.dones.Count; i++)
                {
                    // Like the loop below, a done id with no quest entry is skipped.
                    if (ActivityQuestsDic.ContainsKey(info.activityData.dones[i].id)
                        && ActivityQuestsDic[info.activityData.dones[i].id].serverData.sts == 1)
                    {
                        return false;
                    }
                }
            }
            // Otherwise the tab is pending when any goal's quest has reached its goal while its
            // sts is 0. Example: goal 10, done 12, sts 0 gives true; the same quest with sts 1 is
            // passed over.
            for (int i = 0; i < info.activityData.dones.Count; i++)
            {
                if (ActivityQuestsDic.ContainsKey(info.activityData.dones[i].id)
                    && ActivityQuestsDic[info.activityData.dones[i].id].serverData.done >= info.activityData.dones[i].goal
                    && ActivityQuestsDic[info.activityData.dones[i].id].serverData.sts == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works like HasDealActivityType, but progress comes from the player's daily_purchase in
        /// LocalUserData instead of the quest's done count. A missing PurChaseInfo gives false once
        /// a goal with a quest entry is reached. Example: daily_purchase 60 against goal 50 with
        /// sts 0 gives true.
        /// </summary>
        public bool HasDealRewardday(int type)
        {
            WelfAcvitityData info = GetActivityInfoe(type);
            if (info == null)
            {
                return false;
            }
            for (int i = 0; i < info.activityData.dones.Count; i++)
            {
                if (ActivityQuestsDic.ContainsKey(info.activityData.dones[i].id))
                {
                    if (LocalUserData.GetInstance().PurChaseInfo == null)
                        return false;
                    if (LocalUserData.GetInstance().PurChaseInfo.daily_purchase >= info.activityData.dones[i].goal
                        && ActivityQuestsDic[info.activityData.dones[i].id].serverData.sts == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null for an unknown type, and both HasDeal methods turn that into false.
        /// </summary>
        public WelfAcvitityData GetActivityInfoe(int type)
        {
            if (dataDic.ContainsKey(type))
            {
                return dataDic[type];
            }
            return null;
        }


        /// <summary>
        /// Returns the check-in reward multiplier. It is 1 unless doubling is open for this row,
        /// sign.today is 0 and the player's vip is at least vip_lv; in that case it is vip_num.
        /// Example: vip_lv 3, vip_num 2, vip 4 and today 0 give 2, while vip 2 gives 1. A null row
        /// gives 1 because IsOpenDouble returns false first.
        /// </summary>
        public int UpdateCheckInData(checkin_info.checkin_info_data data)
        {
            int nNum = 1;
            if (IsOpenDouble(data) && LocalUserData.GetInstance().sign.today == 0 && LocalUserData.GetInstance().userListData.vip >= data.vip_lv)
            {
                nNum = data.vip_num;
            }
            return nNum;
        }

        /// <summary>
        /// 是否开启了签到翻倍
        /// </summary>
        /// <returns></returns>
        public bool IsOpenDouble(checkin_info.checkin_info_data data)
        {
            // A null row is reported through the assert and treated as no doubling.
            if (data == null)
            {
                Logger.Assert(false, "checkin_info.checkin_info_data is null");
                return false;
            }
            // Doubling needs the VIP system to be open and a row whose vip_lv and vip_num are both
            // nonzero.
            if (VIPData.GetInstance().IsOpenVIP && data.vip_lv != 0 && data.vip_num != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// checkin_info 固定30行。
        /// 用此方式遍历，右行数不固定的checkin_info
        /// </summary>
        /// <returns></returns>
        public bool ToDayEnableCheckIn()
        {
            // sign.today 0 allows checking in. With 1 it is allowed only when a check-in row
            // matches the stored daily_gift_month and daily_gift_count, has doubling open, and has
            // a vip_lv within the player's vip level. Any other value gives false.
            if (LocalUserData.GetInstance().sign.today == 0)
            {
                return true;
            }
            else if (LocalUserData.GetInstance().sign.today == 1)
            {
                List<checkin_info.checkin_info_data> data = checkin_info.GetDataByQuery(new string[] { "unit", "count" }, new string[] { "=", "=" }
                                                                        , new string[] { LocalUserData.GetInstance().sign.daily_gift_month.ToString(), LocalUserData.GetInstance().sign.daily_gift_count.ToString() });
                if (data != null && data.Count > 0 && IsOpenDouble(data[0]) && data[0].vip_lv <= LocalUserData.GetInstance().userListData.vip)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Each tab is added only if absent. Calling Start again when LogicMgr.Init reruns after
        /// ReStart therefore does not throw on a duplicate key from Dictionary.Add.
        /// </summary>
        public void Start()
        {
            //每日特惠
            if (!dicFrame.ContainsKey(TabType.RewardDay))
            {
                dicFrame.Add(TabType.RewardDay, GUIFrameID.eRewardDay);
            }
            //开服惊喜
            if ( !dicFrame.ContainsKey( TabType.StartServerRewardsTabindex ) )
            {
                dicFrame.Add( TabType.StartServerRewardsTabindex, GUIFrameID.eStartServerRewardsFrame );
            }
            //七日登录
            if ( !dicFrame.ContainsKey( TabType.SevenContinueLogin ) )
            {
                dicFrame.Add( TabType.SevenContinueLogin, GUIFrameID.eSevenLoginFrame );
            }
            //单日充值
            if ( !dicFrame.ContainsKey( TabType.SinglePayAward ) )
            {
                dicFrame.Add( TabType.SinglePayAward, GUIFrameID.eSinglePayAwardFrame );
            }
            //累计充值
            if ( !dicFrame.ContainsKey( TabType.SumPayAward ) )
            {
                dicFrame.Add( TabType.SumPayAward, GUIFrameID.eSumPayAwardFrame );
            }
            //充值返利
            if ( !dicFrame.ContainsKey( TabType.RechargeRebate ) )
            {
                dicFrame.Add( TabType.RechargeRebate, GUIFrameID.eRechargeAwardFrame );
            }
            //累计消费
            if ( !dicFrame.ContainsKey( TabType.TotalExpense ) )
            {
                dicFrame.Add( TabType.TotalExpense, GUIFrameID.eTotalExpenseAwardFrame );
            }
            //开服基金
            if ( !dicFrame.ContainsKey( TabType.OpenServerFoundation ) )
            {
                dicFrame.Add( TabType.OpenServerFoundation, GUIFrameID.eOpenServerFoundation );
            }

            //兑换码
            if (!dicFrame.ContainsKey(TabType.ExchangeCode))
            {
                dicFrame.Add(TabType.ExchangeCode, GUIFrameID.eExchangeCodeFrame);
            }
            //新增抽卡双倍
            if (!dicFrame.ContainsKey(TabType.GacheDouble))
            {
                // From here on many tabs map to the shared eWelfareDesFrame rather than a frame of
                // their own.
                dicFrame.Add(TabType.GacheDouble, GUIFrameID.eWelfareDesFrame);
            }

            //每日签到
            if (!dicFrame.ContainsKey(TabType.DaySign))
            {
                dicFrame.Add(TabType.DaySign, GUIFrameID.eWelfareDesFrame);
            }
            //体力赠送
            if (!dicFrame.ContainsKey(TabType.GivePower))
            {
                dicFrame.Add(TabType.GivePower, GUIFrameID.eWelfareDesFrame);
            }
            //普通PVE双倍
            if (!dicFrame.ContainsKey(TabType.GenPveDoubleDrop))
            {
                dicFrame.Add(TabType.GenPveDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //困难PVE双倍
            if (!dicFrame.ContainsKey(TabType.HardPveDoubleDrop))
            {
                dicFrame.Add(TabType.HardPveDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }

            //全部福利
            if (!dicFrame.ContainsKey(TabType.AllWelfare))
            {
                dicFrame.Add(TabType.AllWelfare, GUIFrameID.eAllWelfareFrame);
            }
            
            //团队等级
            if (!dicFrame.ContainsKey(TabType.TeamLevel))
            {
                dicFrame.Add(TabType.TeamLevel, GUIFrameID.eTeamLevelFrame);
            }
            
            //团队战力
            if (!dicFrame.ContainsKey(TabType.TeamForces))
            {
                dicFrame.Add(TabType.TeamForces, GUIFrameID.eTeamForcesFrame);
            }

            //团队冲级赛
            if (!dicFrame.ContainsKey(TabType.TeamRushLevel))
            {
                dicFrame.Add(TabType.TeamRushLevel, GUIFrameID.eTeamRushLevelFrame);
            }

            //竞技场双倍
            if (!dicFrame.ContainsKey(TabType.PvpDoubleDrop))
            {
                dicFrame.Add(TabType.PvpDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //世界BOSS双倍
            if (!dicFrame.ContainsKey(TabType.WorldBossDoubleDrop))
            {
                dicFrame.Add(TabType.WorldBossDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //试炼塔双倍
            if (!dicFrame.ContainsKey(TabType.TowerDoubleDrop))
            {
                dicFrame.Add(TabType.TowerDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //资源掠夺双倍
            if (!dicFrame.ContainsKey(TabType.ResPvpDoubleDrop))
            {
                dicFrame.Add(TabType.ResPvpDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //金币双倍
            if (!dicFrame.ContainsKey(TabType.GoldPveDoubleDrop))
            {
                dicFrame.Add(TabType.GoldPveDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //经验双倍
            if (!dicFrame.ContainsKey(TabType.ExpPveDoubleDrop))
            {
                dicFrame.Add(TabType.ExpPveDoubleDrop, GUIFrameID.eWelfareDesFrame);
            }
            //节日签到
            if (!dicFrame.ContainsKey(TabType.HolidayAddLanding))
            {
                dicFrame.Add(TabType.HolidayAddLanding, GUIFrameID.eHolidayAddLandingFrame);
            }
            //现实活动图片1
            if (!dicFrame.ContainsKey(TabType.ShowActPic1))
            {
                // The five ShowActPic tabs all open the same eShowActPicFrame.
                dicFrame.Add(TabType.ShowActPic1, GUIFrameID.eShowActPicFrame);
            }
            //现实活动图片2
            if (!dicFrame.ContainsKey(TabType.ShowActPic2))
            {
                dicFrame.Add(TabType.ShowActPic2, GUIFrameID.eShowActPicFrame);
            }
            //现实活动图片3
            if (!dicFrame.ContainsKey(TabType.ShowActPic3))
            {
                dicFrame.Add(TabType.ShowActPic3, GUIFrameID.eShowActPicFrame);
            }
            //现实活动图片4
            if (!dicFrame.ContainsKey(TabType.ShowActPic4))
            {
                dicFrame.Add(TabType.ShowActPic4, GUIFrameID.eShowActPicFrame);
            }
            //现实活动图片5
            if (!dicFrame.ContainsKey(TabType.ShowActPic5))
            {
                dicFrame.Add(TabType.ShowActPic5, GUIFrameID.eShowActPicFrame);
            }
            //世界BOSS双倍
            if (!dicFrame.ContainsKey(TabType.WorldBossAddReward))
            {
                // WorldBossAddReward is a separate tab from WorldBossDoubleDrop above, although
                // both open eWelfareDesFrame.
                dicFrame.Add(TabType.WorldBossAddReward, GUIFrameID.eWelfareDesFrame);
            }
            //守护之塔双倍
            if (!dicFrame.ContainsKey(TabType.GuardTowerAddReward))
            {
                dicFrame.Add(TabType.GuardTowerAddReward, GUIFrameID.eWelfareDesFrame);
            }
            //祝福卡双倍
            if (!dicFrame.ContainsKey(TabType.GachaAddReward))
            {
                dicFrame.Add(TabType.GachaAddReward, GUIFrameID.eWelfareDesFrame);
            }
            //商店限购双倍
            if (!dicFrame.ContainsKey(TabType.ShopMustReward))
            {
                dicFrame.Add(TabType.ShopMustReward, GUIFrameID.eWelfareDesFrame);
            }
            //摩尔大到账
            if (!dicFrame.ContainsKey(TabType.ArrivalReward))
            {
                // ArrivalReward also opens eShowActPicFrame, like the ShowActPic tabs.
                dicFrame.Add(TabType.ArrivalReward, GUIFrameID.eShowActPicFrame);
            }
        }

        /// <summary>
        /// Only dataDic is cleared; ActivityQuestsDic and dicFrame keep their contents.
        /// LogicMgr.Shutdown does not call this method.
        /// </summary>
        public void ShutDown()
        {
            dataDic.Clear();
        }
    }

}
