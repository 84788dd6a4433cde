/*
 * Keeps VIP state for the client: a lazily created VIPData singleton reads level rows from the
 * vip_info table, builds one VipBoxData cell per level that has a gift box, and tracks which boxes
 * were bought. GetVipBoxState fetches the bought flags from the server once and fires
 * Event_LoadVipGiftList. GetVipBoxList then pairs those flags, in order, with the boxes, so it
 * needs that list first. The remaining members answer level questions: the highest level, whether
 * VIP is switched on in the game config, whether a feature is reached at the user's level, and the
 * per-level limits copied into LocalUserData.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Util;

using ZensaRix.NetWork;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Event;
using SimpleJson;
using ZensaRix.Time;

using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.UData
{

    /// <summary>
    /// Grid cell data for one VIP gift box: the table row it shows and whether it has been bought.
    /// </summary>
    public class VipBoxData : GridContentUserData
    {
        public VipBoxData()
        {
        }

        public vip_info.vip_info_data BoxData { get; set; }

        public bool IsAlreardyBuy { get; set; }

    }

    public class VIPData
    {
        public VIPData()
        {
        }

        /// <summary>
        /// The first call creates the instance with an empty giftStateList; GetVipBoxState treats
        /// an empty or null list as not yet loaded.
        /// </summary>
        public static VIPData GetInstance()
        {
            if (inst == null)
            {
                inst = new VIPData();
              
                inst.giftStateList = new List<int>();
            }
            return inst;
        }

        public void ShutDown()
        {
            // The instance itself stays. The cached boxes and bought flags are dropped, so
            // GetVipBoxState asks the server again and MaxVip is recomputed on its next use.
            VipBoxList = null;
            giftStateList = null;
            maxVip = -1;
            
        }

        public void UpdateVipBoxStage(int viplevel,bool bl)
        {
            VipBoxData vipdata = GetVipBoxByVipLevel(viplevel);
            if (vipdata == null)
            {
                Logger.Assert(false, "Error: VipBoxData is null,viplevel=" + viplevel.ToString());
                return;

            }
          
            // Only the cached cell changes; giftStateList keeps the value it had.
            vipdata.IsAlreardyBuy = bl;
            
        }

        public VipBoxData GetVipBoxByVipLevel(int viplevel)
        {
         
            List<VipBoxData> vipboxlist = GetVipBoxList();
            // Also returns null when the box list cannot be built, for instance when giftStateList
            // is too short.
            if (vipboxlist == null || 0 >= vipboxlist.Count)
            {
                Logger.Assert(false, "Error: List(VipBoxData) is null");
                return null;
            }

            VipBoxData vipdata = null;
            // Linear search where the first cell with the level wins; a level without a gift box
            // gives null without an assert.
            foreach (VipBoxData data in vipboxlist)
            {
              
                if (data.BoxData.vip == viplevel)
                {
                    vipdata = data;
                    break;
                }
            }

            return vipdata;
        }

        public void GetVipBoxGiftByVipLevel(int viplevel, List<int> idlist, List<int> numlist)
        {
            VipBoxData vipdata = GetVipBoxByVipLevel(viplevel);
            if (vipdata == null)
            {
                Logger.Assert(false, "Error: VipBoxData data is null");
                return;
            }

            // Pairs are appended to the caller's lists, which are not cleared, and slots with item
            // id 0 are skipped, so idlist and numlist stay index-aligned. With item1=5, num1=2 and
            // item2=0, those two slots add the single pair (5, 2).
            GiftAddToList(vipdata.BoxData.item1, vipdata.BoxData.num1, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item2, vipdata.BoxData.num2, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item3, vipdata.BoxData.num3, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item4, vipdata.BoxData.num4, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item5, vipdata.BoxData.num5, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item6, vipdata.BoxData.num6, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item7, vipdata.BoxData.num7, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item8, vipdata.BoxData.num8, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item9, vipdata.BoxData.num9, idlist, numlist);
            GiftAddToList(vipdata.BoxData.item10, vipdata.BoxData.num10, idlist, numlist);

          
        }

        private void GiftAddToList(int id, int num, List<int> idlist, List<int> numlist)
        {
            if (id != 0)
            {
                idlist.Add(id);
                numlist.Add(num);
            }
        }

        public List<VipBoxData> GetVipBoxList()
        {

            // Built once and cached; later calls return the same list until ShutDown clears it.
            if (VipBoxList != null)
            {
                return VipBoxList;

            }

            if (vip_info.dataMap == null)
            {
                Logger.Assert(false, "Error:vip data(vip_info.dataMap) is null");
                return null;
            }


            VipBoxList = new List<VipBoxData>();
            VipBoxData cell;
            int index = 0;

            // 1. sort
            vip_info.vip_info_data[] list = new vip_info.vip_info_data[vip_info.dataMap.Count];
            // Each row goes to the index equal to its vip level, which sorts the rows by level. A
            // level not below the row count is skipped, and a second row with the same level
            // overwrites the first. For rows with levels 0, 2 and 5 the array has 3 slots, so 5 is
            // dropped and slot 1 stays null.
            foreach (var item in vip_info.dataMap)
            {
                if (item.Value.vip >= list.Length)
                {
                    continue;
                }
                list[item.Value.vip] = item.Value;
            }        

            // 2. create data, imp that vip data is set from 0 to maxvip
            foreach (vip_info.vip_info_data info in list)
            {
                // Null slots and rows whose gift_name is 0 get no box, and index does not advance
                // for them, so giftStateList[index] belongs to the index-th box in ascending level
                // order.
                if (info == null || info.gift_name == 0)
                {
                    continue;
                }
                cell = new VipBoxData();
                cell.BoxData = info;
                // giftStateList needs one entry per gift box, in the same order; if there are too
                // few, null is returned, and the partly built VipBoxList is dropped.
                if (giftStateList == null || giftStateList.Count <= index)
                {
                    Logger.Assert(false, "Error: giftStateList data count error");
                    VipBoxList = null;
                    return null;
                }

                // Only the value 1 counts as bought; any other value is not bought.
                cell.IsAlreardyBuy = (giftStateList[index] == 1) ? true : false;
             
                VipBoxList.Add(cell);
                ++index;
            }
            return VipBoxList;
        }

        public void GetVipBoxState()
        {
            // A non-empty cached list fires the load event at once, without a server request.
            if (giftStateList != null && giftStateList.Count > 0)
            {
                IEventFactory.GetInstance().SendEvent(new Event_LoadVipGiftList());
                return;
            }

            // first time to load
            CTSgetVipGiftStatus status = new CTSgetVipGiftStatus();
            SocketClient.ShareInstance().SendMsg(status, jd =>
            {
                STCgetVipGiftStatus msg = new STCgetVipGiftStatus();
                msg.Parse(jd);
                if (msg.code == ErrorCode.OK)
                {
                    // The reply's list replaces the cache, while an already built VipBoxList keeps
                    // the flags it was built with.
                    giftStateList = msg.Vip_gift;
                    IEventFactory.GetInstance().SendEvent(new Event_LoadVipGiftList());
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", msg.code);
                }
            });
        }

        #region VIP
        ////////////////////VIP///////////////////////

        public int MaxVip
        {
            get
            {
                // While VIP is off, the highest level is reported as 0.
                if (IsOpenVIP == false)
                {
                    return 0;
                }

                // -1 means not computed yet. A stored 0 is also treated as not computed, so the
                // table is queried again on each call.
                if (maxVip != -1 && maxVip != 0)
                {
                    return maxVip;

                }
                // Rows with id other than -1 are sorted by vip descending, so the first row holds
                // the highest level; for levels 0 to 10, maxVip becomes 10.
                List<vip_info.vip_info_data> list = vip_info.GetDataByQuery(new string[] { "id" }, new string[] { "!=" }, new string[] { "-1" }, new string[] { "vip" }, new string[] { "DESC" });
                if (list != null && 0 < list.Count)
                {
                    maxVip = list[0].vip;
                }
                else
                {
                    maxVip = 0;
                    Logger.Assert(false, "Error: data table has error ,vip_info.vip_info_data not fount data");
                }
                return maxVip;
            }
        }


        public bool IsOpenVipFrame { get; set; }

        public bool IsOpenVIP
        {
            get
            {
                if (LocalUserData.GetInstance().currGameConfig == null)
                {
                    return false;
                }
                // VIP is on when the config's vip value is nonzero.
                return (LocalUserData.GetInstance().currGameConfig.vip == 0 ? false : true);
            }


        }

        public bool UpgradeVIP()
        {
            bool result = true;
            // Returns false only when VIP is on and the user is below the highest level. For user
            // level 3 and MaxVip 10 the result is false, while VIP off or user level 10 gives
            // true.
            if (IsOpenVIP && LocalUserData.GetInstance().userListData.vip < MaxVip)
            {
                result = false;
            }

            return result;
        }

        //检查功能是否解锁了
        public bool VIPLevelLimit(string funColName, ref string vip)
        {
            // On success vip gets the lowest level that enables the column; otherwise vip keeps
            // its incoming value and false is returned.
            bool state = false;
            List<vip_info.vip_info_data> list = GetHasFunVIPList(funColName);
            if (list != null && list.Count > 0)
            {
                vip = list[0].vip.ToString();
                state = true;
            }

            return state;

        }

        public bool IsOpenFun(string fun)
        {
            bool result = true;

            // With VIP off, every feature counts as open.
            if (GetInstance().IsOpenVIP)
            {
                List<vip_info.vip_info_data> list = GetHasFunVIPList(fun);
                if (list != null && list.Count > 0)
                {
                    // If the feature is first enabled at level 4, a user at level 3 gets false; a
                    // feature that no level enables is closed.
                    if (list[0].vip > LocalUserData.GetInstance().userListData.vip)
                    {
                        result = false;
                    }

                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public bool IsOpenFun(EHomeFeature feature, bool show_msg = false)
        {
            bool unlock = false;
            // The unlock state comes from Formula_cs.IsFeatureUnlock; the message is shown only
            // when the feature is locked and show_msg is set.
            feature_unlock_info.feature_unlock_info_data feature_unlock_conf = Formula_cs.IsFeatureUnlock(feature, out unlock);
            if(!unlock && show_msg)
            {
                UICommonUtil.ShowFeatureUnlockMsg(feature_unlock_conf);
            }
            return unlock;
        }

        public int GetMaxMineCount()
        {
            vip_info.vip_info_data info = vip_info.GetFirstDataByQuery(new string[] { "vip" }, new string[] { "=" }, new string[] { LocalUserData.GetInstance().userListData.vip.ToString() });
            if (info != null)
            {
                // Returns 0 when the table has no row for the user's level.
                return info.mine_hold;
            }
            return 0;
        }

        private List<vip_info.vip_info_data> GetHasFunVIPList(string fun)
        {
            Dictionary<string, string> diccolum = new Dictionary<string, string>();
            diccolum.Add("vip", "int");
            // Selects rows where the named column equals "1", sorted by vip ascending, so list[0]
            // is the lowest level that enables the feature; the column-type map declares vip as
            // int for the query.
            return vip_info.GetDataByQuery(new string[] { fun }, new string[] { "=" }, new string[] { "1" }, new string[] { "vip" }, new string[] { "asc" }, diccolum);
        }

        public void GetVipFrameText(int funid, int time, ref string message, ref string okstr, ref string cancelstr)
        {
            string name = MLangMgr.Inst().GetText(funid);
            // The feature name fills both the first and the third placeholders, with time in the
            // second.
            message = MLangMgr.Inst().GetTextById(101159, new string[] { name, time.ToString(), name });
            okstr = MLangMgr.Inst().GetText(101158);
            cancelstr = MLangMgr.Inst().GetText(910237);
        }

        public vip_info.vip_info_data GetCurrVipDataByVip()
        {
            // With VIP off, MaxVip returns 0, so the level 0 row is used.
            int viplv = IsOpenVIP ? LocalUserData.GetInstance().userListData.vip : MaxVip;
            List<vip_info.vip_info_data> list = vip_info.GetDataByQuery(new string[] { "vip" }, 
                new string[] { "=" }, new string[] { viplv.ToString() });
            if (list == null || 0 >= list.Count)
            {
                Logger.Assert(false, "Error: data table has error ,vip_info.vip_info_data not fount data");
                return null;
            }

            return list[0];
        }

        public void UpdateVipData()
        {
            vip_info.vip_info_data viplvinfo = GetCurrVipDataByVip();
            // Copies per-level counts from the current level's row into LocalUserData; the values
            // reflect the level at the time of this call.
            LocalUserData.GetInstance().good.gold_sum_times = viplvinfo.gold_count;
            LocalUserData.GetInstance().good.energy_sum_times = viplvinfo.poewr_count;
            LocalUserData.GetInstance().good.buyTotalTimes = viplvinfo.arena_count;
            LocalUserData.GetInstance().good.maxResetPveStageCount = viplvinfo.elite_count;

            LocalUserData.GetInstance().GameActInstance.UpdateDottMaxCount(viplvinfo.guard_tower);

        }

        #endregion
        /// <summary>
        /// Cached box cells, built by GetVipBoxList and cleared by ShutDown.
        /// </summary>
        private List<VipBoxData> VipBoxList;
        //0:not buy,1:buy;
        private List<int> giftStateList;
        private static VIPData inst = null;
       
        /// <summary>
        /// -1 marks MaxVip as not yet computed.
        /// </summary>
        private int maxVip = -1;

    }


}
