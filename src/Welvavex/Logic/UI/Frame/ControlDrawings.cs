/*
 * Shows a drawing item next to the equipment it produces, and lets the player sell the drawing or
 * start synthesis. OnActive hooks close, sell and synthesis events, hands the root and its
 * ItemControl animation to EquipStateManager, and fills the labels from mEData, which must be set
 * beforehand. Sell fills a UseAndSellData and opens the prop frame as a modal. Synthetic caches
 * this frame's data in FrameRecover and switches the equipment state machine to synthesis.
 * FormBack clears that cache and the equipment control frame's data, then goes back one frame. The
 * loaded prefab is reference counted from load until OnRelease.
 */
using System;

using ZensaRix;
using ZensaRix.UI;
using ZensaRix.Res;
using UnityEngine;

using ZensaRix.NetWork;
using ZensaRix.Util;

using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using Welvavex.Logic.Frame;
namespace Welvavex.Logic.UI.Frame
{
	public class ControlDrawings : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Holds the prefab reference from OnLoadFinished until OnRelease, which releases it.
		/// </summary>
		AssetRef frameAsset;
		private string prefabPath = "UI/Prefab/Layer_Background/EquipControl3.prefab";
		private DrawingsData eData;
		public ControlDrawings(int id)
			: base(id)
		{
		}
		public DrawingsData mEData 
		{
			get{ return this.eData; }
			set{ this.eData = value; }
		}
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] += FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSell] += Sell;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] += Synthetic;
			// The state manager takes this frame's root and animation, and OnDeactive calls
			// ShutDown on it.
			EquipStateManager.Inst().SetEquipMainState(EquipMainstate.EDrawingsControl,this.GetRoot(),this.GetRoot().transform.FindChild("ItemControl").GetComponent<Animation>());
			ReFresh();
			
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseEquipControl] -= FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] -= Synthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSell] -= Sell;
			EquipStateManager.Inst().ShutDown();
			base.OnDeactive();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath, true));
		}

		private void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			// The extra reference pairs with the Release in OnRelease.
			frameAsset.AddRef();
			GameObject res = InstantiateFrame(asset.Asset);

			SetRoot(res);
			res.transform.FindChild("ItemControl").gameObject.SetActive(true);
			res.transform.FindChild("ItemControl/btn1").gameObject.SetActive(true);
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
		
	  
		public void Sell(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Drops the cached entry for this frame before the sell popup opens.
			FrameRecover.Inst().RemoveCaChe(GUIFrameID.eControlDrawings);
			UsePropFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePropFrame) as UsePropFrame;
			UseAndSellData data;
			data = new Welvavex.Logic.UData.UseAndSellData();
			data.icon = eData.GetItemInfo.skill_icon;
			data.id = eData.GetItemInfo.id;
			data.name = eData.GetItemInfo.name;
			data.num = eData.drawingsNet.num;
			data.quality = eData.GetItemInfo.quality;
			data.sellNum = eData.GetItemInfo.sell_consume;
			data.type = SellType.eMaterial;
			// useData must be set before ShowModal, since the prop frame reads it when it opens;
			// num is the held drawing count and sellNum the item's sell_consume.
			frame.useData = data;
			GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePropFrame, null);
		}
		public void ReFresh()
		{
			// Item1 shows the equipment the drawing produces (GetEquipInfo), while the info
			// section below shows the drawing itself (GetItemInfo) with its held count.
			GameObject toGo = this.GetRoot().transform.FindChild("ItemControl/point/Item1").gameObject;
			toGo.SetActive(true);
			toGo.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = this.mEData.GetEquipInfo.equip_Info.skill_icon;
			toGo.transform.FindChild("square").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)this.mEData.GetEquipInfo.equip_Info.quality);
			toGo.transform.FindChild("under").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)this.mEData.GetEquipInfo.equip_Info.quality);
			toGo.transform.FindChild("ItemName").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(this.mEData.GetEquipInfo.equip_Info.name);
			
			
			GetRoot().transform.FindChild("ItemControl/info/ItemName").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(eData.GetItemInfo.name);
			GetRoot().transform.FindChild("ItemControl/info/EquipDesc").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(eData.GetItemInfo.description);
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/Icon").GetComponent<UISprite>().spriteName = eData.GetItemInfo.skill_icon;
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/square").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)eData.GetItemInfo.quality);
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/under").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)eData.GetItemInfo.quality);
			GetRoot().transform.FindChild("ItemControl/info/num/pro").GetComponent<UILabel>().text = eData.drawingsNet.num.ToString();
			GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/tag").gameObject.SetActive(true);
			
		}
		public void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Clears the cache and the equipment control frame's equipment, current and next data
			// before stepping back.
			FrameRecover.Inst().RemoveCaChe(GUIFrameID.eControlDrawings);
			ControlEqiupFrame controlFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
			controlFrame.controlEquipment.equipdata = null;
			controlFrame.controlEquipment.curData = null;
			controlFrame.controlEquipment.nextData = null;
			
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		public void Synthetic(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			ControlEqiupFrame controlFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
			controlFrame.controlEquipment.equipdata = null;
			controlFrame.controlEquipment.curData = null;
			controlFrame.controlEquipment.nextData = null;
			// Caches mEData under this frame's id before switching state, keeping the drawing data
			// in FrameRecover.
			FrameRecover.Inst().CacheFrame(GUIFrameID.eControlDrawings, this.mEData);

			// The synthesis state starts from the drawing's target equipment, opened as from a
			// list.
			EquipStateManager.Inst().equipData = this.eData.desEquipdata;
			EquipStateManager.Inst().controlType = EControlFrameType.eFromList;
			EquipStateManager.Inst().ChangeState(EquipBranchState.ESynthetic);

		}
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			FormBack(null, null, string.Empty);
		}
	 }
	
	/// <summary>
	/// Data for the equipment control frame: the equipment being handled, its current and next
	/// data, and the branch state, stored as FrameRecData.
	/// </summary>
	public class ControlEquipment : FrameRecData
	{
		public EquipData equipdata;
		public EquipData curData;
		public EquipData nextData;
		public EquipBranchState curState;
	}
}
