/*
 * Shows a material item's details and the two pieces of equipment it can be synthesized into. It
 * uses the same prefab as the equipment control frame but draws into its ItemControl node.
 * OnLoadAsset builds the root, OnActive subscribes the close, batch use/sell and synthesis
 * handlers and draws from mdata, and OnDeactive removes those handlers. Synthesis hands one of the
 * two targets to EquipStateManager, while batch use and sell open a modal prop frame.
 */
using System;

using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;
using ZensaRix.MLan;
using Welvavex.Logic.UData;
using ZensaRix.Event;
using Welvavex.Logic.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;
using Ionic.Zlib;
using ZensaRix.NetWork;
using SimpleJson;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class ControlMaterial : GUIFrameDefaultImpl
    {

        public ControlMaterial(int id)
            : base(id)
        {

        }

        /// <summary>
        /// The material to show. It must be set before activation, since ReFresh, BatchUseSell and
        /// Synthetic all read it.
        /// </summary>
        public MaterialData mdata;


        private string prefabPath = "UI/Prefab/Layer_Background/EquipControl3.prefab";


        private ZensaRix.Res.AssetRef frameAsset = null;
		private int curItemNum = 1;

		#region virtual function call
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}
		
		public override void OnActive()
		{
			base.OnActive();
			//保持layer状态不用从装备中切换
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] += BackFrame;
			// Each handler subscribed here is removed in OnDeactive, so reactivating does not
			// stack duplicate calls.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseSell] += this.BatchUseSell;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFragSynthetic] += Synthetic;

			// Registers the root and ItemControl's Animation with the state manager under
			// EMaterialControl before anything is drawn.
			EquipStateManager.Inst().SetEquipMainState(EquipMainstate.EMaterialControl, GetRoot(), GetRoot().transform.FindChild("ItemControl").GetComponent<Animation>());

			ReFresh();

			
		}
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] -= BackFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseSell] -= this.BatchUseSell;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFragSynthetic] -= Synthetic;
			// The state manager is shut down after the handlers are detached and before the base
			// deactivation.
			EquipStateManager.Inst().ShutDown();

			
			base.OnDeactive();
			
			
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// Synchronous load, so the root exists by the time OnActive reads it.
			OnLoadFinished("",IResFact.Inst().LoadAssetImmediately(prefabPath, true));
		}
		
		private void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			frameAsset.AddRef();
			GameObject root = InstantiateFrame(asset.Asset);
			
			SetRoot(root);
			GameObject container = root.transform.FindChild("ItemControl").gameObject;
			container.SetActive(true);
			// btn2 under ItemControl is switched on once at load. ReFresh does not change it.
			GameObject pos = container.transform.FindChild("btn2").gameObject;
			pos.SetActive(true);
		}

        public void BatchUseSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {


            // Copies the material's table info and owned count into a new UseAndSellData. That
            // data is set on the prop frame before the frame is shown modally.
            UsePropFrame useFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePropFrame) as UsePropFrame;
            UseAndSellData danData;

            danData = new UseAndSellData();
            danData.icon = this.mdata.matInfo.skill_icon;
            danData.id = this.mdata.matInfo.id;
            danData.name = this.mdata.matInfo.name;
            danData.num = this.mdata.matNet.num;
            danData.quality = this.mdata.matInfo.quality;
            danData.sellNum = this.mdata.matInfo.sell_consume;
            danData.type = SellType.eMaterial;
            useFrame.useData = danData;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePropFrame, null);
        }
		
		public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{

			// Goes back one frame only. Unlike the equipment frame's FormBack, no cache or shared
			// data is cleared.
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		public void ReFresh()
		{
			// Fills two target slots, Item2 from GetEquipInfo1 and Item3 from GetEquipInfo2. It
			// then fills the material's own name, description, icon, quality frames and count.
			GameObject ItemTwo =  GetRoot().transform.FindChild("ItemControl/point/TwoItem").gameObject;

			ItemTwo.SetActive(true);
			// The EventMsg strings "1" and "2" tag the two slots. Synthetic reads command 1 as the
			// first target and any other number as the second.
			ItemTwo.transform.FindChild("Item2").GetComponent<BtnMonoHandler>().EventMsg = 1.ToString();
			ItemTwo.transform.FindChild("Item2/Icon").GetComponent<UISprite>().spriteName = mdata.GetEquipInfo1.equip_Info.skill_icon;
			ItemTwo.transform.FindChild("Item2/square").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.GetEquipInfo1.equip_Info.quality);
			ItemTwo.transform.FindChild("Item2/under").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.GetEquipInfo1.equip_Info.quality);
			ItemTwo.transform.FindChild("Item2/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mdata.GetEquipInfo1.equip_Info.name);

			ItemTwo.transform.FindChild("Item3").GetComponent<BtnMonoHandler>().EventMsg = 2.ToString();
			ItemTwo.transform.FindChild("Item3/Icon").GetComponent<UISprite>().spriteName = mdata.GetEquipInfo2.equip_Info.skill_icon;
			ItemTwo.transform.FindChild("Item3/square").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.GetEquipInfo2.equip_Info.quality);
			ItemTwo.transform.FindChild("Item3/under").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.GetEquipInfo2.equip_Info.quality);
			ItemTwo.transform.FindChild("Item3/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mdata.GetEquipInfo2.equip_Info.name);


			GetRoot().transform.FindChild("ItemControl/info/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mdata.matInfo.name);
			GetRoot().transform.FindChild("ItemControl/info/EquipDesc").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mdata.matInfo.description);
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/Icon").GetComponent<UISprite>().spriteName = mdata.matInfo.skill_icon;
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/square").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.matInfo.quality);
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/under").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mdata.matInfo.quality);
			// The owned count shown here comes from matNet, the same value BatchUseSell passes as
			// num.
			GetRoot().transform.FindChild("ItemControl/info/num/pro").GetComponent<UILabel>().text = mdata.matNet.num.ToString();
		}
		

		
		public void Synthetic(GameObject btnGo, UnityEngine.Object obj, string command)
		{
            // Clears the equipment control frame's shared controlEquipment first, so synthesis
            // does not start with equipment data left over from that frame.
            ControlEqiupFrame controlEquipFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
            controlEquipFrame.controlEquipment.equipdata = null;
            controlEquipFrame.controlEquipment.curData = null;
            controlEquipFrame.controlEquipment.nextData = null;

			// int.Parse throws on a non-numeric command. A command of 1 selects desEquipdata1, and
			// any other number selects desEquipdata2.
			if (int.Parse(command) == 1)
			{
				EquipStateManager.Inst().equipData  =  mdata.desEquipdata1;
			}
			else
			{
				EquipStateManager.Inst().equipData =  mdata.desEquipdata2;
			} 

            // Fixes the hand-off as eFromList before switching the state manager to ESynthetic.
            EquipStateManager.Inst().controlType = EControlFrameType.eFromList;
			EquipStateManager.Inst().ChangeState(EquipBranchState.ESynthetic);
		}



		#endregion

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back key runs the base handler and then the same single-frame return as
            // the close button.
            BackFrame(null, null, string.Empty);
        
        }

    }
}
