/*
 * Caches the activity table and the stage-activity table loaded through Formula_cs and keeps
 * remaining challenge counts and server validity data on those cached entries. ActivityDataDic and
 * ActivityDataList share one lazy load and keep the list in step with the dictionary.
 * GetActListById maps an activity to its stages ordered by pos_id, which GetActLimitById uses to
 * work out the shared remaining count. Server messages update each stage's remaining count and
 * each activity's valid days, and GetActValidStr turns those days into localized text.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.Event;
using Welvavex.Game.Event.Extend;
using Welvavex.Logic.UI.Frame;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UData.GActData
{
    public partial class GameActData
    {
        private Dictionary<int, ActivityInfo> mActivityDataDic;
        private List<ActivityInfo> mActivityDataList;
        private Dictionary<int, StageActivityInfo> mStageActivityDataDic;

        public List<ActivityInfo> ActivityDataList
        {
            get
            {
                if (mActivityDataDic == null)
                {
                    mActivityDataDic = Formula_cs.GetActivityDataDic();
                }
                // The list is rebuilt from the dictionary's values only when it is missing or its
                // count differs, so it holds the same ActivityInfo objects as the dictionary.
                if (mActivityDataList == null || mActivityDataList.Count != mActivityDataDic.Count)
                {
                    mActivityDataList = null;
                    mActivityDataList = new List<ActivityInfo>(mActivityDataDic.Values);
                }
                return mActivityDataList;
            }
        }

        public Dictionary<int, ActivityInfo> ActivityDataDic
        {
            get
            {
                if (mActivityDataDic == null)
                {
                    mActivityDataDic = Formula_cs.GetActivityDataDic();
                }
                //准备好
                if (mActivityDataList == null || mActivityDataList.Count != mActivityDataDic.Count)
                {
                    mActivityDataList = null;
                    mActivityDataList = new List<ActivityInfo>(mActivityDataDic.Values);
                }
                return mActivityDataDic;
            }
        }


        /// <summary>
        /// 关卡活动战斗数据，如金币副本，符文本。
        /// </summary>
        /// <value>The stage activity data dic.</value>
        public Dictionary<int, StageActivityInfo> StageActivityDataDic
        {
            get
            {
                // Loaded once on first access; the remaining counts written by
                // NetUpdata_ActStageTimes live on these cached entries.
                if (mStageActivityDataDic == null)
                {
                    mStageActivityDataDic = Formula_cs.GetAllStageActivityInfo();
                }
                return mStageActivityDataDic;
            }
        }

        /// <summary>
        /// 根据actvityId 获得查找关卡挑战信息
        /// </summary>
        /// <returns>The act list by identifier.</returns>
        /// <param name="actId">Act identifier.</param>
        public List<StageActivityInfo> GetActListById(int actId)
        {
            if (StageActivityDataDic == null)
            {
                Logger.Assert(false, " no StageActivityData! " + actId);
                return null;
            }
            // actId must be a key of ActivityDataDic; its act_type is the value that stage rows
            // store as activity_id, so the filter below compares against it.
            int tActivityId = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[actId].info.act_type;

            List<StageActivityInfo> retultList = new List<StageActivityInfo>();
            foreach (var item in StageActivityDataDic)
            {
                if (tActivityId != item.Value.stageInfoData.activity_id)
                {
                    continue;
                }
                retultList.Add(item.Value);
            }
            // Sorted ascending by pos_id through SortedStageByPosId, so index 0 is the stage with
            // the lowest pos_id.
            retultList.Sort(SortedStageByPosId);
            return retultList;
        }

        private static int SortedStageByPosId(StageActivityInfo info1, StageActivityInfo info2)
        {
            if (info1.stageInfoData.pos_id > info2.stageInfoData.pos_id)
            {
                return 1;
            }
            else if (info1.stageInfoData.pos_id < info2.stageInfoData.pos_id)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// 根据actid 获得活动Stage总limit
        /// </summary>
        /// <returns>The act limit by identifier.</returns>
        /// <param name="actId">Act identifier.</param>
        public StageActivityInfo GetActLimitById(int actId, out int limit, out int left)
        {
            limit = 0;
            left = 0;
            if (StageActivityDataDic == null || 0 >= StageActivityDataDic.Count)
            {
                Logger.Assert(false, " no StageActivityData! " + actId.ToString());
                return null;
            }
            List<StageActivityInfo> tActList = GetActListById(actId);
            if (tActList == null || 0 >= tActList.Count)
            {
                return null;
            }
            StageActivityInfo tResult = tActList[0];
            // Every stage is taken to share the static limit of the first stage, while
            // stageInfoData.limits holds each stage's remaining count, so left is the shared limit
            // minus all uses. Example: limit 2 over three stages with 2, 2 and 1 remaining gives
            // total 6, sum 5, one use, left 1.
            limit = Formula_cs.GetStageActivityInfo_Static(tResult.stageInfoData.id).limits;
            int tTotal = limit * tActList.Count;
            int tCurleft = 0;
            for (int i = 0, iMax = tActList.Count; i < iMax; i++)
            {
                tCurleft += tActList[i].stageInfoData.limits;
            }
            left = limit - (tTotal - tCurleft);
            return tResult;
        }


        public void NetUpdata_ActStageTimes(int stageId, int times)
        {
            if(!StageActivityDataDic.ContainsKey(stageId)){
                return;
            }
            StageActivityInfo tStageActivityInfo = StageActivityDataDic[stageId];
            // The stored limits field is overwritten with the remaining count, the static limit
            // minus times used. Example: static limit 3 and times 1 store 2. Unknown stage ids are
            // ignored.
            int tlimits = Formula_cs.GetStageActivityInfo_Static(tStageActivityInfo.stageInfoData.id).limits;
            tStageActivityInfo.stageInfoData.limits = tlimits - times;
        }

        /// <summary>
        /// 活动关卡 剩余次数更新功能
        /// </summary>
        /// <param name="aStage">A stage.</param>
        public void UpdateActStageTimes(activityStage aStage)
        {
            if (aStage == null || aStage.activity_stage == null || 0 >= aStage.activity_stage.Count)
            {
                return;
            }
            StageActivityInfo tActInfo = null;
            for (int i = 0, imax = aStage.activity_stage.Count; i < imax; i++)
            {
                if (!StageActivityDataDic.ContainsKey(aStage.activity_stage[i].id))
                {
                    Logger.LogWarning("activityStage--> activity_stage.id:" + aStage.activity_stage[i].id
                                      .ToString() + " not found in StageActivityDataDic!");
                    continue;
                }
                // The server entry is matched by its id, but the count is written through the
                // entry's stage_id, which NetUpdata_ActStageTimes looks up again as a key of the
                // same dictionary.
                tActInfo = StageActivityDataDic[aStage.activity_stage[i].id];
                NetUpdata_ActStageTimes(tActInfo.stageInfoData.stage_id, aStage.activity_stage[i].num);
            }
        }

        /// <summary>
        /// 更新活动有效期 并SendEvent 通知活动界面
        /// </summary>
        /// <param name="validList">Valid list.</param>
        public void UpdateActStageValid(List<validModules> validList)
        {
            if (validList == null || validList.Count == 0)
            {
                Logger.LogWarning("Update ActStageValid ValidModules is Null or empty!");
            }
            // An empty list only logs and still reaches the event below. Entries with an unknown
            // or null activity are skipped; known ones get the server's validInfo stored on the
            // cached ActivityInfo.
            for (int i = 0, imax = validList.Count; i < imax; i++)
            {
                if (validList[i] == null || !ActivityDataDic.ContainsKey(validList[i].type)
                    || ActivityDataDic[validList[i].type] == null)
                {
                    continue;
                }
                ActivityDataDic[validList[i].type].validInfo = validList[i];
            }
            Logger.LogMsg("UpdateActStageValid send Event!");
            // The event goes out once after all entries are stored, so listeners read the complete
            // update.
            IBuferfEventFactory.GetInstance().SendEvent_WithFilter(new EventDataBase(654));
        }

        public bool IsOpenActivity(ActivityInfo acinfo)
        {
            // Gold, rune and arrival instances also need their limited stage to be open; the
            // go-for-resources and defend-tower features need to be unlocked; any other activity
            // type counts as open.
            EHomeFeature tType = UICommonUtil.GetFeatureByActivityType((EActivityType)acinfo.info.act_type);
            if (tType == EHomeFeature.eGoldInstance || tType == EHomeFeature.eRuneInstance || tType == EHomeFeature.eArrivalInstance)
            {
                if (!Formula_cs.IsLimitStageOpen(acinfo.info.id, false))
                {
                    return false;
                }
            }
            if(tType == EHomeFeature.eGoForRes &&!UICommonUtil.UnlockNewFeature(EHomeFeature.eGoForRes, false))
            {
                return false;
            }
            if (tType == EHomeFeature.eDefendTower && !UICommonUtil.UnlockNewFeature(EHomeFeature.eDefendTower, false))
            {
                return false;
            }
            return true;                 
        }

        public string GetActValidStr(ActivityInfo info,int openMLangId)
        {
            if(info == null || info.validInfo == null || info.validInfo.validDays == null ||
               0 >= info.validInfo.validDays.Count){
                return string.Empty;
            }
            string tdayStr = string.Empty;
            string nDayStr = string.Empty;
            // validDays is read by position, nonzero meaning valid; position 0 is kept apart and
            // appended last, positions 1 and up are joined with dots. Example: [1,0,1,1] gives the
            // texts for 2 and 3 joined by a dot, then a dot and the text for position 0.
            for(int i = 0, iMax = info.validInfo.validDays.Count; i < iMax; i++){
                if(info.validInfo.validDays[i] == 0){
                    continue;
                }
                if(i == 0)
                {
                    nDayStr += MLangMgr.Inst().GetText(50003);
                    continue;
                }
                tdayStr += (string.IsNullOrEmpty(tdayStr) ? string.Empty : ".") 
                        + MLangMgr.Inst().GetText(Formula_cs.GetMLangMgrIdByNum(i));
            }
            if(!string.IsNullOrEmpty(nDayStr)){
                tdayStr += "." + nDayStr;
            }
            // The joined day text is passed as the argument of the text with id openMLangId; with
            // no valid days an empty string was already returned.
            return MLangMgr.Inst().GetTextById(openMLangId,tdayStr);
        }
    }

}
