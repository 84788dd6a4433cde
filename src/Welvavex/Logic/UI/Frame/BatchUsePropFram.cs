/*
 * Runs a popup for using several of one held prop at once: the caller sets pdata (and optionally
 * the count) before activation, and OnActive wires four button events and fills the labels from
 * pdata. Step and min/max handlers change curItemNum, and every change redraws the count and price
 * labels. BatchUse sends the use request and listens for the equipment data changed event, which
 * closes the frame when gold is reported. OnDeactive unhooks the handlers and resets the count to
 * 1.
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
using Welvavex.Logic.UI;
using ZensaRix.Event;
namespace Welvavex.Logic.UI.Frame
{
	public class BatchUsePropFram :  GUIFrameDefaultImpl
	{
		/// <summary>
		/// Must be assigned before OnActive, since the labels, icon and limits all read
		/// cellMapNet.num, itemInfo and the item id from it.
		/// </summary>
		public PropData pdata;
		/// <summary>
		/// Count to use, kept between 1 and the held count by the step handler; it returns to 1 on
		/// each deactivation.
		/// </summary>
		private int curItemNum = 1;
		public BatchUsePropFram(int id) : base(id)
		{
		}

		public override void OnActive()
        {
            base.OnActive();
            // Handlers are added here and removed in OnDeactive, so the frame reacts to these
            // events only while it is active.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseProp] += BatchUse; 
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseMinAndMax] += BatchUseMinAndMax; 
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUsePlusAndMinus] += BatchUsePlusAndMinus; 
			GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] += BackFrame;
			RefLableNum();
			RefpropFrame();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseProp] -= BatchUse;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseMinAndMax] -= BatchUseMinAndMax; 
			GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUsePlusAndMinus] -= BatchUsePlusAndMinus;
			GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] -= BackFrame;
			// Reset so the next opening starts at one item, unless SetCurItemNum is called first.
			curItemNum = 1;
        }
        
        public void SetCurItemNum(int num)
        {
        	curItemNum =num;
        }
        
        public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eBatchUsePropFrame);
		}
        
        public override void OnLoadAsset()
		{
			base.OnLoadAsset();

			OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/ItemBatchUse.prefab", true));

		}
		
		/// <summary>
		/// The step from command is applied only while the count is in range, then it is clamped.
		/// With 5 held and the count at 5, "1" gives 6, then 5. At 1, "-1" gives 0, then 1.
		/// </summary>
		public void BatchUsePlusAndMinus(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			if (curItemNum <= pdata.cellMapNet.num && 0 < curItemNum)
			{
				curItemNum += int.Parse(command);
			}

			if (curItemNum > pdata.cellMapNet.num)
			{
				curItemNum = pdata.cellMapNet.num;
			}

			if (1 > curItemNum)
			{
				curItemNum = 1;
			}

			RefLableNum();
		}
		/// <summary>
		/// Takes the parsed command as the new count with no clamping, so the sender must pass a
		/// value from 1 to the held count.
		/// </summary>
		public void BatchUseMinAndMax(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			curItemNum = int.Parse(command);
			RefLableNum();
		}
		public void BatchUse(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Registered before the request is sent so the reply's data changed event reaches
			// Sellful.
			IEventFactory.GetInstance().RegisterEvent(Event_EquipDataChanged.EVENT_ID, Sellful);
			EquipmentHandler.PropUse(pdata.cellMapNet.id, curItemNum);
		}

		public void Sellful(EventDataBase data)
		{
			Event_EquipDataChanged evData = (Event_EquipDataChanged)data;

			// Closes only when the event reports gold above zero; the handler is removed in either
			// case.
			if (0 < evData.gold)
			{
				BackFrame(null, null, string.Empty);
			}

			IEventFactory.GetInstance().UnregisterEvent(Event_EquipDataChanged.EVENT_ID, Sellful);
		}
		

        public void RefLableNum()
		{
			// Price is count times itemInfo.num1, so 3 items at 100 show 300; the second label
			// reads like "3 / 5".
			GetRoot().transform.FindChild("Price/EquipMon").GetComponent<UILabel>().text = (curItemNum * pdata.itemInfo.num1).ToString();
            GetRoot().transform.FindChild("Up/EquipDesc").GetComponent<UILabel>().text = string.Concat(curItemNum,  " / " , pdata.cellMapNet.num.ToString());
		}
		
		public void RefpropFrame()
		{
        	RefLableNum();

            GameObject go = UICommonUtil.MakePeopCard(pdata.cellMapNet.id, GetRoot().transform.FindChild("Up/Equip_Icon/Icon").gameObject, 0, pdata != null);
			go.transform.FindChild("around").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)pdata.itemInfo.quality);
			go.transform.FindChild("under").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)pdata.itemInfo.quality);
        	GetRoot().transform.FindChild("Up/ItemName").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(pdata.itemInfo.name);
        	
        	// These strings come back to the handlers as command and are parsed as ints: "-1" and
        	// "1" are steps, while "1" and the held count are absolute values.
        	GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus").GetComponent<BtnMonoHandler>().EventMsg = "-1";
        	GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus").GetComponent<BtnMonoHandler>().EventMsg = "1";
        	GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus10").GetComponent<BtnMonoHandler>().EventMsg = "1";
        	GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus10").GetComponent<BtnMonoHandler>().EventMsg = pdata.cellMapNet.num.ToString();	
        	
        	string lab = string.Empty;
        	string spritename = string.Empty;
        	// Chooses the price caption text and icon sprite by the item's use type; other types
        	// leave both empty.
        	switch ((EUseItemType)pdata.itemInfo.detail_type)
        	{
        		case EUseItemType.ePower:
				lab = ZensaRix.MLan.MLangMgr.Inst().GetText(910585);
				spritename = "power";
				break;
				case EUseItemType.eExp:
				lab = ZensaRix.MLan.MLangMgr.Inst().GetText(910586);
				spritename = "exp";
				break;
				case EUseItemType.eMoney:
				lab = ZensaRix.MLan.MLangMgr.Inst().GetText(910332);	
				spritename = "gold";
				break;
				case EUseItemType.eGem:
				lab = ZensaRix.MLan.MLangMgr.Inst().GetText(910587);
				spritename = "gem";
				break;
				default:
				break;
			}
			GetRoot().transform.FindChild("Price/label").GetComponent<UILabel>().text = lab;
        	GetRoot().transform.FindChild("Price/icon").GetComponent<UISprite>().spriteName = spritename;
        	
        	// Billing items with use_item of 0 hide the whole price section.
        	if(pdata.itemInfo.sub_type == (int)Welvavex.Logic.UData.EBaseItemType.billing && pdata.itemInfo.use_item == 0)
			{
				GetRoot().transform.FindChild("Price").gameObject.SetActive(false);
			}
		}
		
		public void OnLoadFinished(string name, AssetRef ass)
        {
            GameObject go = InstantiateFrame(ass.Asset);
            SetRoot(go);
        }
		
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();

			BackFrame(null, null, string.Empty);
		}
	}
}
