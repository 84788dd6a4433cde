/*
 * Decides, for a chosen strengthen entry, whether a target window may open, and which window id
 * and popup text go back to the caller; it also lists strengthen table rows grouped by streng_tye.
 * ClickForwardFrame clears two instance fields, and its helpers then write the window id and
 * message into those fields as side effects. The fields are copied to the out parameters at the
 * end, so they carry results only for the span of one call. FunisOpen checks the feature unlock
 * table and may show an unlock message itself, and ClickActivity adds a player-level check from
 * the activity table.
 */
using System;
using System.Collections.Generic;

using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UData
{
    public class ChangeStrongData
    {
        /// <summary>
        /// Created on the first GetInstance call; every later call returns the same object.
        /// </summary>
        static ChangeStrongData _inst;
        
        /// <summary>
        /// Scratch result for the window id, written by ClickForwardFrame and its helpers and
        /// copied to the out parameter at the end; 0 means no window id was chosen.
        /// </summary>
        Int32 _frameid = 0;

        public Int32 OpenDefFirstId = 1;
        
        /// <summary>
        /// Scratch result for the popup text. It holds the string returned by the language manager
        /// and is set only on paths that refuse.
        /// </summary>
        String _languid = "";
                
        /// <summary>
        /// 获取ChangeStrongData的单例实例对象。
        /// </summary>
        /// <returns></returns>
        public static ChangeStrongData GetInstance()
        {
            if (_inst == null)
            {
                _inst = new ChangeStrongData();
            }
            return _inst;
        }

        /// <summary>
        /// 根据所点击界面跳转
        /// </summary>
        /// <param name="change">进化类型</param>
        /// <param name="frameid">点击即将打开框体id</param>
        /// <param name="languid">飘窗信息id</param>
        public bool ClickForwardFrame(EChanStrong change, out Int32 frameid, out String languid)
        {
            // Both scratch fields are reset first. Otherwise a window id or message left from the
            // previous call would reach this call's out parameters whenever a branch does not
            // write them.
            _frameid = 0;
            _languid = "";
            bool isOpen = false;

            switch (change)
            {
                case EChanStrong.eVIP:
                    isOpen = ClickVIP();
                    break;
                case EChanStrong.eEquip:
                    // The equipment, card draw and pay entries open their window with no unlock
                    // check.
                    _frameid = (int)ZensaRix.UI.GUIFrameID.eEquipListFrame;
                    isOpen = true;
                    
                    break;
                case EChanStrong.eRisingStar:
                    // FunisOpen writes the passed window id into _frameid only when the feature is
                    // unlocked. When the feature is locked, it shows the unlock message and leaves
                    // _frameid at 0.
                    isOpen = FunisOpen(EHomeFeature.eHeroGrowStar, (int)ZensaRix.UI.GUIFrameID.eAddStarFrame);
                    break;
                case EChanStrong.eFormation: //列阵
                    // The id is set before the check, so if eHomeForm is locked the caller still
                    // gets eAddStarFrame together with false; on success FunisOpen writes the same
                    // id again.
                    _frameid = (int)ZensaRix.UI.GUIFrameID.eAddStarFrame;
                    isOpen = FunisOpen(EHomeFeature.eHomeForm, (int)ZensaRix.UI.GUIFrameID.eAddStarFrame);
                    break;
                case EChanStrong.eLootGem:
                    isOpen = FunisOpen(EHomeFeature.eGoForRes, (int)ZensaRix.UI.GUIFrameID.eShopFrame);
                    break;
                case EChanStrong.eGold:
                    isOpen = ClickActivity((int)EActivityType.eGoldBattle, (int)ZensaRix.UI.GUIFrameID.eGameActivityFrame);
                    break;
                case EChanStrong.eElite:
                    // No window id is passed, so on success the caller gets true with frameid 0.
                    isOpen = FunisOpen(EHomeFeature.eMapDiffHard);
                    break;
                case EChanStrong.eGuildShop:
                    // Always refuses and returns the text for id 70158 as the message.
                    _languid = MLangMgr.Inst().GetText(70158);
                    isOpen = false;
                    break;
                case EChanStrong.eCallCard:
                    _frameid = (int)ZensaRix.UI.GUIFrameID.eGachaFrame;
                    isOpen = true;
                    break;
                // This entry and the buy gold and buy power entries return true with frameid 0 and
                // an empty message.
                case EChanStrong.eGeneral:
                    isOpen = true;
                    break;
                case EChanStrong.eLuckyShop:
                    isOpen = FunisOpen(EHomeFeature.eHomeShop);
                    break;
                case EChanStrong.eFragment:
                    isOpen = FunisOpen(EHomeFeature.eCallEquipment, (int)ZensaRix.UI.GUIFrameID.eEquipListFrame);
                    break;
                case EChanStrong.eTask:
                    isOpen = FunisOpen(EHomeFeature.eHomeQuest, (int)ZensaRix.UI.GUIFrameID.eQuestFrame);
                    break;
                case EChanStrong.eDayTask:
                    isOpen = FunisOpen(EHomeFeature.eDailyQuest, (int)ZensaRix.UI.GUIFrameID.eDailyQuestFrame);
                    break;
                case EChanStrong.eResources:
                    isOpen = FunisOpen(EHomeFeature.eHomeRes);     
                    break;
                case EChanStrong.ePay:
                    _frameid = (int)ZensaRix.UI.GUIFrameID.ePayFrame;
                    isOpen = true;
                    break;
                case EChanStrong.eMatch:
                    isOpen = FunisOpen(EHomeFeature.eHomeArena, (int)ZensaRix.UI.GUIFrameID.eArenaFrame);
                    break;

                case EChanStrong.eBuyGold:
                    isOpen = true;
                    break;
                case EChanStrong.eBuyPower:
                    isOpen = true;
                    break;
                case EChanStrong.eCheckIn:
                    _frameid = (int)ZensaRix.UI.GUIFrameID.eCheckInFrame;
                    // As with eFormation, eCheckInFrame reaches the caller even when eCheckIn is
                    // locked and the result is false.
                    isOpen = FunisOpen(EHomeFeature.eCheckIn, (int)ZensaRix.UI.GUIFrameID.eCheckInFrame);
                    break;
                case EChanStrong.eExpBattle:
                    isOpen = ClickActivity((int)EActivityType.eRuneBattle, (int)ZensaRix.UI.GUIFrameID.eGameActivityFrame);
                    break;
                default:
                    // Unhandled entries log a warning and return false with frameid 0 and an empty
                    // message.
                    Logger.LogWarning("Error:ClickForwardFrame EChanStrong not fount,EChanStrong=" + change.ToString());
                    break;
            }
            frameid = _frameid;
            languid = _languid;
            return isOpen;
        }

        /// <summary>
        /// 进化项为VIP时的操作
        /// </summary>
        /// <returns></returns>
        private bool ClickVIP()
        {
            bool isOpen = false;
            // Below the table's highest VIP level the pay window opens; at or above it the entry
            // refuses with the max-level message.
            if (LocalUserData.GetInstance().userListData.vip < VIPData.GetInstance().MaxVip)
            {
                _frameid = (int)ZensaRix.UI.GUIFrameID.ePayFrame;
                // Sets a flag on the shared VIPData instance as a side effect; nothing here clears
                // it.
                VIPData.GetInstance().IsOpenVipFrame = true;
                isOpen = true;
            }
            else
            {
                // 101309	VIP等级已达到最高级
                _languid =  MLangMgr.Inst().GetTextById(101309);
            }
            return isOpen;
        }

        /// <summary>
        /// 进化项为活动副本时的操作
        /// </summary>
        /// <returns></returns>
        private bool ClickActivity(int funid, int frameid)
        {
            bool isOpen = false;

            EHomeFeature type = EHomeFeature.eNone;
            // Only rune and gold battles map to a feature; any other id logs a warning and is then
            // checked as eNone.
            switch ((EActivityType)funid)
            {
                case EActivityType.eRuneBattle:
                    type = EHomeFeature.eRuneInstance;
                    break;
                case EActivityType.eGoldBattle:
                    type = EHomeFeature.eGoldInstance;
                    break;
                default:
                    Logger.LogWarning("error! ClickActivity failed! funid=" + (EActivityType)funid); 
                    break;
            }
            
            // && short-circuits, so the player-level check and its message run only when the
            // feature is unlocked. A successful FunisOpen sets _frameid to 0, so the passed
            // frameid is stored only when both checks pass.
            if (FunisOpen(type) && ActivityFunIsOpen(funid))
            {
                _frameid = frameid ;
                isOpen = true;   
            }

            return isOpen;
        }

        private bool ActivityFunIsOpen(int funid)
        {
            // Fetches the rows whose activity_id equals funid; only the first row's level is used
            // as the requirement.
            List<ZensaRix.Db.stage_activity_info.stage_activity_info_data> lst =
                ZensaRix.Db.stage_activity_info.GetDataByQuery(new string[] { "activity_id" },
                                                                    new string[] { "=" },
                                                                    new string[] { funid.ToString() });
            // A null or empty result asserts and counts as closed.
            if (lst == null || 0 >= lst.Count)
            {
                Logger.Assert(false, "  stage_activity_info.GetDataByQuery list is null!activity_id=" + funid.ToString());
                return false;  
            }

            // Example: a player at level 15 facing a required level of 20 is refused, and the
            // message is filled with 20.
            if (LocalUserData.GetInstance().userListData.level < lst[0].level)
            {
                // 60001	开启条件不足：需%d级开启
                _languid = ZensaRix.MLan.MLangMgr.Inst().GetTextById(60001, lst[0].level.ToString());
                return false;
            }
            return true;  
        }

        public bool FunisOpen(EHomeFeature feature, int frameid = 0)
        {
            bool isopenType = false;
            // IsFeatureUnlock returns the feature's table row and reports through isopenType
            // whether the player has unlocked it.
            feature_unlock_info.feature_unlock_info_data unLock = Formula_cs.IsFeatureUnlock(feature, out isopenType);

            if (unLock == null)
            {
                // With no row for the feature it counts as closed, and no message is shown.
                Logger.LogWarning("error! can not find id=" + (int)feature + "in table feature_unlock_info");
                return false;
            }

            if (!isopenType)
            {
                // Shows the requirement to the player directly without setting _languid, so the
                // caller's message stays empty.
                UICommonUtil.ShowFeatureUnlockMsg(unLock);
                return false;
            }
            // Overwrites any id set earlier in the same call; with the default argument this
            // writes 0.
            _frameid = frameid;
            return true;
        }

        /// <summary>
        /// Returns one row per distinct streng_tye, keeping the first row of each type met while
        /// enumerating dataMap, so which row is kept depends on that dictionary's order.
        /// </summary>
        public List<strengthen.strengthen_data> GetFirstStrend()
        {
            if (null == strengthen.dataMap)
            {
                Logger.Assert(false, "Error:List<strengthen.strengthen_data> is null ,strengthen.LoadAllData () error");
                // Returns null, not an empty list, when the table has not been loaded.
                return null;
            }
            bool isExit = false;
            List<strengthen.strengthen_data> lst = new List<strengthen.strengthen_data>();
            foreach (var val in strengthen.dataMap)
            {
                isExit = false;           
                if (null != val.Value)
                {
                    // Each row is compared with every row kept so far. For example, types 1, 1, 2,
                    // 1 keep the first 1 and the 2.
                    for (int i = 0, max = lst.Count; i < max; i++)
                    {
                        if (val.Value.streng_tye == lst[i].streng_tye)
                        {
                            isExit = true;
                        }
                    }
                }
                if (!isExit)
                {
                    lst.Add(val.Value); 
                }
            }

            return lst;
        
        }
        public List<strengthen.strengthen_data> GetSecondStrendByFirstid(int firstid)
        {
          // Returns every row whose streng_tye equals firstid, using the same column
          // GetFirstStrend groups by.
          return strengthen.GetDataByQuery(new string[] { "streng_tye" }, new string[] { "=" }, new string[] { firstid.ToString() });
        }
    }
}
