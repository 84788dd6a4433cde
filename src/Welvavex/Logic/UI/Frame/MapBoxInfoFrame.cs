/*
 * Shows one star box of a map: its rewards, the stars needed and which open button applies. A
 * caller sets the map, difficulty and box with SetActiveNecessaryData before activation. Loading
 * instantiates the prefab and hides all three button states. Each activation resets the reward
 * lists, hooks the close and open events, and rebuilds the view by box state. A guide hand is
 * added the first time the first normal map's box can be opened. OpenBox re-checks the state,
 * sends the reward request, and on success records the box as opened, opens the gift frame with
 * the rewards loaded at refresh time, and refreshes the map selection frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using SimpleJson;
using ZensaRix.Event;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI.Frame
{
    public class MapBoxInfoFrame : GUIFrameDefaultImpl
    {

        /// <summary>
        /// Box identity read by ReFreshUI, OpenBox and the guide check; it must be set before
        /// OnActive because the refresh runs during activation.
        /// </summary>
        public int mapId;
        public EStageDifficulty mapDiff;
        public EBoxType boxType;

        /// <summary>
        /// Parallel lists filled by UpdateAward: itemList[i] is a reward id and itemNumList[i] its
        /// count. ForwardGetGiftFrame reuses them after the server confirms.
        /// </summary>
        private List<int> itemList;
        private List<int> itemNumList;
        public int MAX_REWARD_COUNT = 4;
        /// <summary>
        /// Prefab reference kept with AddRef in OnLoadFinished and released in OnRelease.
        /// </summary>
        private AssetRef frameAsset;
        private AssetRef goRef;
        string itemPath = "UI/Prefab/Layer_Background/GiftItem.prefab";
        string prefabPath = "UI/Prefab/Layer_Background/GetGiftListFrame.prefab";
        /// <summary>
        /// Child paths are relative to the frame root.
        /// </summary>
        string starNumNeededGoPath = "starbox/starlabel/num";
        string Btn_EnableGoPath = "starbox/BannerBtn1/btn1";
        string Btn_DisableGoPath = "starbox/BannerBtn1/btn2";
        string labelOpened = "starbox/Label_ok";

        public MapBoxInfoFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Closes this frame; bound to the eCloseGetGift event and called by the Android back
        /// button.
        /// </summary>
        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public virtual void OpenBox(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The state is checked again at click time, because it may have changed since
            // ReFreshUI chose the visible button.
            EOpenState state = Formula_cs.IsBoxOpenEnable(mapId, mapDiff, boxType);
            switch (state)
            {
                case EOpenState.eOpenEnable:
                    // The first box opened on map 1 at normal difficulty is reported to the server
                    // as a first use of the box feature.
                    if (mapId == 1 && IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eNormal
                                       && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
                    {
                        //检测第一次开箱！
                        UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eBox1);
                    }


                    Logger.LogMsg(" Open Box! ");

                    CTSgetMapReward req = new CTSgetMapReward();
                    req.MapID = mapId;
                    // The request difficulty comes from the map factory's current difficulty,
                    // while the local update below uses mapDiff.
                    req.Difficult = (int)IGameMapFactory.GetInstance().GetCurMapDifficulty();
                    // BoxIndex is zero-based: a box type with enum value 3 is sent as index 2, and
                    // the same index is used for the local reward record.
                    req.BoxIndex = (int)boxType - 1;
                    // Input is blocked until the reply arrives; the callback unblocks before it
                    // parses the reply, on both success and error.
                    UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                    IGameNetFactory.GetInstance().SendMsg(req, delegate(JsonObject jo)
                    {
                        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                        STCgetMapReward rsp = new STCgetMapReward();
                        rsp.Parse(jo);
                        if (rsp.code != ErrorCode.OK)
                        {
                            // On error, the code is dispatched as a "nethint" event, and local
                            // data and the view stay unchanged.
                            EventSystem.Instance().DispatchEvent("nethint", rsp.code);
                        }
                        else
                        {
                            // Order on success: mark the box opened locally, open the gift frame
                            // (which first pops this frame), then refresh the box icons on the map
                            // selection frame.
                            LocalUserData.GetInstance().UpdateMapRewardData(mapId, (int)mapDiff, (int)boxType - 1);
                            //发奖处理
                            ForwardGetGiftFrame();
                            //刷新界面
                            SelectMapFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame) as SelectMapFrame;
                            frame.UpdateMapBoxState();
                        }
                    });
                    break;
                case EOpenState.eOpenDisable:
                    Logger.LogMsg(" eOpenDisable ! ");
                    MessageBox.Show(MLangMgr.Inst().GetText(910813), EMsgBoxType.eTips);
                    break;
                case EOpenState.eNull:
                    Logger.LogMsg(" eNull ! ");
                    break;
                default:
                    Logger.Assert(false, " EOpenState type :" + state + "  not found!");
                    break;
            }
        }
        /// <summary>
        /// Opens the gift display with the lists from the last UpdateAward; with no rewards it
        /// asserts and leaves this frame open. BackFrame runs before the gift frame is opened.
        /// </summary>
        public void ForwardGetGiftFrame()
        {
            int count = itemList.Count;
            if (0 >= count)
            {
                Logger.Assert(false, "no reward data!");
                return;
            }
            GUIFrameMgrFactory.GetInstance().BackFrame();
            UICommonUtil.ForwardGetGiftFrame(itemList, itemNumList);
                
        }
        /// <summary>
        /// 确认该UI窗体是否显示背景。默认显示
        /// </summary>
        /// <returns></returns>
        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }
        public override void OnActive()
        {
            base.OnActive();
            // The lists are cleared so rewards from a previous box are not kept; ReFreshUI fills
            // them again.
            itemList = null;
            itemNumList = null;
            // Each += here pairs with a -= in OnDeactive. Removing with a new delegate works
            // because delegate equality compares target and method.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetGift] += new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenBox] += new GUIEventMgr.EventFunction(OpenBox);

            ReFreshUI();
            //检测第一次开启第一张地图的开箱按钮
            if (mapId == 1 && IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eNormal
                && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eBox1))
            {
                // The guide hand is shown only when the box can actually be opened now.
                if (Formula_cs.IsBoxOpenEnable(mapId, mapDiff, boxType) != EOpenState.eOpenEnable)
                {
                    return;
                }
                new Step_ShowHandBtnClickEventListener
                {
                    frameEventId = GUIFrameEventID.eOpenBox,
                    _frameID = GUIFrameID.eMapBoxFrame,
                    hand_root = "starbox/BannerBtn1/btn1/root"
                }.Enter();
                // While the guide runs, the close button's collider and the root's click event are
                // switched off, so the open button is the only way forward.
                GetRoot().transform.Find("Closebtn").GetComponent<BoxCollider>().enabled = false;
                GetRoot().transform.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eNone;
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetGift] -= new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenBox] -= new GUIEventMgr.EventFunction(OpenBox);
        }

        /// <summary>
        /// 异步提交资源加载请求
        /// </summary>
        public override void OnLoadAsset()
        {
            //在帧上下文中，加载本帧特有的资源，例如预制，图，图集等
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true, ELoadAsyncChannel.FromDisk);
        }

        /// <summary>
        /// Keeps the prefab reference, builds the root, then hides all three button states until
        /// ReFreshUI shows the right one.
        /// </summary>
        private void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            frameAsset.AddRef();
            UnityEngine.GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
            HideOpenBtn();
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }

        public void SetActiveNecessaryData(int aMapId, EStageDifficulty diff, EBoxType eBoxType)
        {
            this.mapId = aMapId;
            this.mapDiff = diff;
            this.boxType = eBoxType;
        }
        /// <summary>
        /// 用来隐藏所有开箱按钮除了 可开箱的！
        /// </summary>
        private void HideOpenBtn(bool enable = false, bool disable = false, bool aNull = false)
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                Logger.Assert(false, " MapBoxFrame dog is Null! ");
                return;
            }
            Transform enableBtn = root.transform.FindChild(Btn_EnableGoPath);
            HiddenTranGo(enableBtn, enable);

            enableBtn = root.transform.FindChild(Btn_DisableGoPath);
            HiddenTranGo(enableBtn, disable);

            enableBtn = root.transform.FindChild(labelOpened);
            HiddenTranGo(enableBtn, aNull);
        }
        void ReFreshUI()
        {
            // The back button inside the prefab is hidden and the star box section is shown every
            // time the frame is refreshed.
            GetRoot().transform.FindChild("main/Btn_back").gameObject.SetActive(false);
            GetRoot().transform.FindChild("starbox").gameObject.SetActive(true);

            EOpenState state = Formula_cs.IsBoxOpenEnable(mapId, mapDiff, boxType);
            // Exactly one of the three states is made visible: eNull shows the opened label,
            // eOpenDisable the disabled button, and eOpenEnable the open button plus the Remind
            // marker.
            switch (state)
            {
                case EOpenState.eNull:
                    HideOpenBtn(false,false,true);
                    GetRoot().transform.Find("Remind").gameObject.SetActive(false);
                    break;
                case EOpenState.eOpenDisable:
                    HideOpenBtn(false, true, false);
                    GetRoot().transform.Find("Remind").gameObject.SetActive(false);
                    break;
                case EOpenState.eOpenEnable:
                    HideOpenBtn(true, false, false);
                    GetRoot().transform.Find("Remind").gameObject.SetActive(true);
                    break;
                default:
                    Logger.Assert(false, " EOpenState type :" + state + "  not found!");
                    break;
            }

            // Rewards and stars are updated for every state, including unknown ones that only
            // assert.
            UpdateAward();
            UpdateStar();
        }

        void UpdateStar()
        {
            // With no root or star label it returns quietly; otherwise the label shows the number
            // of stars the box needs.
            if (null == GetRoot())
            {
                return;
            }
            Transform starLB = GetRoot().transform.FindChild(starNumNeededGoPath);
            if (null == starLB)
            {
                return;
            }
            UILabel text = starLB.GetComponent(typeof(UILabel)) as UILabel;
            text.text = Formula_cs.GetBoxStarOpenNeeded(mapId, mapDiff, boxType).ToString();
        }

        void UpdateAward()
        {
            //stage 0 显示4个奖励
            Formula_cs.GetBoxRewardList(mapId, mapDiff, boxType, out itemList, out itemNumList);
            MakeGift(itemList, itemNumList);
        }
        
        /// <summary>
        /// Rebuilds the reward grid from scratch: it removes the old entries, then adds one
        /// GiftItem per reward. An empty or null list asserts and keeps the old entries.
        /// </summary>
        public void MakeGift(List<int> itemList, List<int> itemNumList)
        {
            if (null == itemList || 0 >= itemList.Count)
            {
                Logger.Assert(false, "error! list is null");
                return;
            }
            goRef = IResFact.Inst().LoadAssetImmediately(itemPath);
            GameObject parent = GetRoot().transform.FindChild("main/GiftPanel/DailyGift").gameObject;
            // Children are destroyed from the last index down. Unity's Destroy takes effect later,
            // so the existing children stay listed during the loop.
            for (int c = parent.transform.childCount - 1; c >= 0; c--)
            {
                UnityEngine.Object.Destroy(parent.transform.GetChild(c).gameObject);
            }
            int num = itemList.Count;
            for (int i = 0; i < num; i++)
            {
                {
                    GameObject go = UnityEngine.Object.Instantiate(goRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                    UtilForFrame.AddParent(go, parent.transform);
                    // Uses the same index in both lists, so itemNumList must be at least as long
                    // as itemList.
                    MakeGift(itemList[i], itemNumList[i], go);
                }
            }
            int timerId = 0;
            // Repositioning is delayed by a 100 timer interval so the grid lays out after the
            // destroyed entries are gone. The parent check skips the call if the grid object no
            // longer exists.
            TimerFactory.GetInstance().CreateAndStart(100,delegate{if(null != parent){parent.transform.GetComponent<UIGrid>().Reposition();}}, out timerId, false, false, true);
        }

        public void MakeGift(int _id, int _num, GameObject go)
        {
            // An id of 0 blanks both labels, leaves the icon slot empty and asserts.
            if (_id == 0)
            {
                go.transform.Find("gift_num").gameObject.GetComponent<UILabel>().text = string.Empty;
                go.transform.Find("gift_name").gameObject.GetComponent<UILabel>().text = string.Empty;
                Logger.Assert(false, "error! invaild id = " + _id);
                return;
            }
            int id = _id;
            int num = _num;
            EIDType etype = Formula_cs.GetIdType(id);
            // The icon is drawn by id type under the "gift" child, then placed at its origin at
            // 0.8 scale with its card count hidden.
            GameObject icon = UICommonUtil.DrawGiftByType(etype, id, num, go.transform.FindChild("gift").gameObject);
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            UICommonUtil.DisenableSquareCardNum(icon);
            // Dragging an item moves its parent grid instead of the single entry.
            go.transform.GetComponent<UIDragObject>().target = go.transform.parent;
            // The count is shown with an "x" prefix, e.g. 5 becomes "x5".
            go.transform.Find("gift_num").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            go.transform.Find("gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(etype,id);
        }

        /// <summary>
        /// Sets a child's active state, doing nothing when the transform was not found.
        /// </summary>
        void HiddenTranGo(Transform tran,bool active)
        {
            if (null != tran)
            {
                tran.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// The Android back button closes the frame the same way the close event does.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            FormBack(null, null, string.Empty);
        }
    }
}
