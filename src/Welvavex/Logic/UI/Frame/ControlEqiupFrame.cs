/*
 * Shows one piece of equipment and the actions available on it: sell, strengthen, find others
 * wearing the same item, re-equip and close. The equipment comes in through mEData. OnLoadAsset
 * builds the root synchronously. OnActive then subscribes the handlers to GUIEventMgr, draws the
 * card and caches controlEquipment in FrameRecover, and OnDeactive removes the same handlers. Most
 * actions do not do the work here: they hand eData, and sometimes controlType, to the
 * EquipStateManager singleton and switch its branch state. Selling is the only server round trip:
 * a confirm box, a sell request, and on success a local removal and a return to the equipment
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using ZensaRix.Util;
using SimpleJson;
using Welvavex.Logic.Frame;
using ZensaRix.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class ControlEqiupFrame : GUIFrameDefaultImpl
    {

        private ZensaRix.Res.AssetRef frameAsset = null;
        /// <summary>
        /// FrameRecover caches this object in OnActive, and FormBack clears it field by field.
        /// Because the field is public, ControlMaterial also resets its fields before starting
        /// synthesis.
        /// </summary>
        public ControlEquipment controlEquipment = new ControlEquipment();

        private EquipLevelUpMono equipMono;
        public int curSelectedIdx = 0;

        /// <summary>
        /// FormBack passes this package type to the equipment list as its tab, and the sale removal
        /// event carries it. OnDeactive resets it to eEquipment.
        /// </summary>
        public EPlayerPackageType packType = EPlayerPackageType.eEquipment;

        private GetGiftListFrame forwardGiftFrame;
        public EControlFrameType controlType = EControlFrameType.eNone;

        public ControlEqiupFrame(int id)
            : base(id)
        { 
           
        }
        private string prefabPath = "UI/Prefab/Layer_Background/EquipControl3.prefab";
        private string btnFromList = "main/btn1";
        private string btnFromAttr = "main/btn2";
        /// <summary>
        /// The equipment being shown, set through mEData before activation. ReFresh,
        /// UpdateBtnGroup, the sell and strengthen actions, the find and re-equip actions all read
        /// it.
        /// </summary>
        private Welvavex.Logic.UData.EquipData eData = null;
        #region 按钮事件处理
        /// <summary>
        /// 出售装备
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void Sell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // With no equipment there is nothing to sell, so the confirm box is not shown and
            // SellOk cannot be reached through it.
            if (eData == null)
                return;

            // The amount in the confirm text comes from GetStrengthenConsumption for this
            // equipment and is shown beside its localized name.
            int price = Welvavex.Logic.UData.LocalUserData.GetInstance().mPlayerPackageData.GetStrengthenConsumption(eData);
            MessageBox.Show(MLangMgr.Inst().GetTextById(70152,new string[]{MLangMgr.Inst().GetText(eData.equip_Info.name)
                                                                        ,price.ToString()}),
                            EMsgBoxType.eOkAndCancelBtn, SellOk);
        }

        private void SellOk()
        {
            // Blocks input until the server answers. The callback lifts the block before looking
            // at the result code, so both the success and error paths release the screen.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            CTSsellEqpt cts = new CTSsellEqpt();
            cts.Type = eData.equip_Info.type;
            cts.Eqpt_ids = new List<int>() { eData.equipNet.id };
            ZensaRix.Util.Logger.Assert(false, " equip id : " + eData.equipNet.id.ToString());
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsellEqpt stc = new STCsellEqpt();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {//删除数据
                    // On success the item is removed from the first equipment package, so local
                    // data matches the server without reloading the package.
                    LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0].RemoveItem(eData);
                    List<int> idlist = new List<int>();
                    List<int> numberlist = new List<int>();
                    idlist.Add(9001);
                    // The amount shown in the gift frame is computed the same way as the amount in
                    // the confirm box, paired with a fixed item id.
                    numberlist.Add(LocalUserData.GetInstance().mPlayerPackageData.GetStrengthenConsumption(eData));
                    UICommonUtil.ForwardGetGiftFrame(idlist, numberlist);
                    // Tells listeners that an item left the packType package. FormBack then
                    // returns to the list and drops the cached frame data.
                    Event_RemoveItem caNet = new Event_RemoveItem(this.packType, 0);
                    IEventFactory.GetInstance().SendEvent(caNet);
                    this.FormBack(null, null, string.Empty);
                }
                else
                {//失败
                    // Any code other than OK is forwarded as a network hint, and the frame stays
                    // open with the item untouched.
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }
            });
        }



        /// <summary>
        /// 强化装备
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void Strengthen(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Equipment whose Strong_max is zero or below cannot be strengthened at all, so a tip
            // is shown instead.
            if (eData.equip_Info.Strong_max <= 0)
            {
                //不能强化的装备
                MessageBox.Show(MLangMgr.Inst().GetText(910781),EMsgBoxType.eTips);
                return;
            }

            // A refine level at or above the cap stops here. For example, Strong_max 5 with refine
            // 5 shows the tip for a maxed-out item.
            if(eData.equipNet.refine >=eData.equip_Info.Strong_max)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70319),EMsgBoxType.eTips);
                return;
            }         
            
            // Hands the item to the state manager before switching its state, the same order the
            // other state-changing actions use.
            EquipStateManager.Inst().equipData = eData;
            EquipStateManager.Inst().ChangeState(EquipBranchState.EStrengthening);
        }

        /// <summary>
        /// 寻访同款
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void FindPeopleWear(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            EquipStateManager.Inst().equipData = eData;
            EquipStateManager.Inst().ChangeState(EquipBranchState.EFindPeopleWear);
        }

        /// <summary>
        /// 显示装备列表
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void ShowEquipList(GameObject btnGo, UnityEngine.Object obj, string command)
        {

            //重新换装的时候主控状态应反映装备已穿调的状态
            controlEquipment.curState = EquipBranchState.EReCommnetWearEquip;
            // controlEquipment.curState is set first so the local state matches the state
            // manager's new re-equip state. eData and controlType are passed along with the
            // change.
            EquipStateManager.Inst().equipData = this.eData;
            EquipStateManager.Inst().controlType = this.controlType;
            EquipStateManager.Inst().ChangeState(EquipBranchState.EReCommnetWearEquip);
        }

        /// <summary>
        /// 装备位置脱下
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="command"></param>
        private void EquipTakeOff(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Takes the equipment off through EquipTools and goes back one frame directly, without
            // the cache and controlEquipment clearing that FormBack performs.
            Welvavex.Logic.UI.Frame.EquipTools.GetInstance().TakeOffEquip();
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        #endregion

        ///<summary>
        ///   //装备待选列表中
        ///   1.穿戴按钮    
        ///   2.选中更换按钮
        ///   3.强化按钮 
        ///   4.寻访同款按钮 
        ///   5.出售按钮
        ///   //装备已被穿戴时
        ///   1.更换按钮
        ///   2.脱下按钮
        ///   3.强化按钮 
        ///   4.寻访同款按钮 
        ///   5.出售按钮
        ///</summary>
        public void ReFresh()
        {
            // Drawing needs both the root and eData. If either is missing, it is logged by name
            // and the refresh is skipped.
            if (null == GetRoot() || eData == null)
            {
                ZensaRix.Util.Logger.Assert(false, (eData == null ? "eData " : "GetRoot") + " Is null in ControlEquipFrame!");
                return;
            }

            // OnActive looks up equipMono just before calling ReFresh, so a null here means the
            // main node has no EquipLevelUpMono.
            if (null == equipMono)
            {
                ZensaRix.Util.Logger.Assert(false, this.GetType().ToString() + "  EquipCardMono is null!");
                return;
            }
            equipMono.data = eData;
            equipMono.RefreshCard();

        }

        /// <summary>
        /// Switches on one button group according to where the frame was opened from, and sets the
        /// price row. This method only turns a group on, never off.
        /// </summary>
        private void UpdateBtnGroup(Welvavex.Logic.UI.Frame.EControlFrameType aControlType)
        {
            if (null == GetRoot())
                return;

            Transform btnGroup = null;
            switch (aControlType)
            {
                // eFromAttr switches on the group at btnFromList (main/btn1) and hides the price
                // row.
                case EControlFrameType.eFromAttr:
                    btnGroup = GetRoot().transform.FindChild(btnFromList);
                    GetRoot().transform.Find("main/Price").gameObject.SetActive(false);
                    break;
                // eFromList switches on the group at btnFromAttr (main/btn2) and fills the price
                // label from GetStrengthenConsumption. eNone and any other value show no group.
                case EControlFrameType.eFromList:
                    btnGroup = GetRoot().transform.FindChild(btnFromAttr);
                    GetRoot().transform.Find("main/Price").gameObject.SetActive(true);
                    GetRoot().transform.Find("main/Price/num").GetComponent<UILabel>().text = Welvavex.Logic.UData.LocalUserData.GetInstance().mPlayerPackageData.GetStrengthenConsumption(eData).ToString();
                    break;
                default:
                    break;
            }

            if (null != btnGroup)
                btnGroup.gameObject.SetActive(true);
        }

        /// <summary>
        /// 返回装备界面
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="command"></param>
        public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {

            // Sets the list frame's tab to this frame's package type, so going back lands on the
            // matching tab.
            EquipListFrame equipListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eEquipListFrame) as EquipListFrame;
            equipListFrame.treaTab = (int)packType;
            // Resets the state manager and removes the FrameRecover entry that OnActive added.
            EquipStateManager.Inst().curState = EquipBranchState.None;
            //清除缓存帧的数据
            FrameRecover.Inst().RemoveCaChe(ZensaRix.UI.GUIFrameID.eControlEquipFrame);

            // Clears the shared controlEquipment so no old equipment data stays on this frame
            // instance.
            controlEquipment.equipdata = null;
            controlEquipment.curData = null;
            controlEquipment.nextData = null;


            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

       
 

        #region virtual function call
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}

        public override bool IsNeedShowBg()
        {
            return true;
        }

		public override void OnActive()
		{
			base.OnActive();
			//保持layer状态不用从装备中切换
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] += FormBack;

			// Each += here has a matching -= in OnDeactive. Without that, a second activation
			// would run the same handler twice per event.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipControlFrameClickStrengthen] += Strengthen;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSell] += Sell;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFindPeopleWear] += FindPeopleWear;	//寻访同款
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRecommendWearEquip] += ShowEquipList;  //推荐穿戴装备


            EquipStateManager.Inst().SetEquipMainState(EquipMainstate.EControl, GetRoot(), GetRoot().transform.FindChild("main").GetComponent<Animation>());

            // This lookup must run before ReFresh, which gives up when equipMono is null.
            equipMono = GetRoot().transform.FindChild("main").GetComponent(typeof(EquipLevelUpMono)) as EquipLevelUpMono;

            this.GetRoot().transform.FindChild("hero_list/Title").gameObject.SetActive(false);
            // The button group and the card are drawn after the state manager has the root. eData
            // must already have been set through mEData.
            UpdateBtnGroup(this.controlType);
            ReFresh();

            //加入历史
            controlEquipment.equipdata = eData;
            // Caches controlEquipment, now pointing at eData, under eControlEquipFrame. FormBack
            // removes this entry.
            FrameRecover.Inst().CacheFrame(ZensaRix.UI.GUIFrameID.eControlEquipFrame, controlEquipment);
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] -= FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipControlFrameClickStrengthen] -= Strengthen;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSell] -= Sell;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRecommendWearEquip] -= ShowEquipList;  //推荐穿戴装备
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFindPeopleWear] -= FindPeopleWear;
            // Reset so the next activation starts from the equipment package unless a caller sets
            // packType again.
            packType = EPlayerPackageType.eEquipment;
			EquipStateManager.Inst().ShutDown();
			
			base.OnDeactive();


		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// Loads the prefab synchronously and finishes setup immediately, so the root exists
			// before OnActive uses it.
			OnLoadFinished("",IResFact.Inst().LoadAssetImmediately(prefabPath, true));
		}
		
		private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
		{
			frameAsset = asset;
			// Takes one reference on the asset, which OnRelease gives back once. The null check
			// there makes a second release do nothing.
			frameAsset.AddRef();
			GameObject root = InstantiateFrame(asset.Asset);
			
			SetRoot(root);
			
			GameObject container = root.transform.FindChild("main").gameObject;
			container.SetActive(true)  ;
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
        /// <summary>
        /// The equipment to display. It must be set before OnActive, because ReFresh and
        /// UpdateBtnGroup read it there.
        /// </summary>
        public EquipData mEData
        {
            get { return eData; }
            set { this.eData = value; }
        }


        #endregion

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // Runs the same cleanup as the close button, so the hardware back key also clears the
            // cache and controlEquipment.
            FormBack(null,null,string.Empty);
        }
    }
}
