/*
 * Fills a small info popup for whatever item para describes, choosing the layout from the item
 * kind. Show sets the check-in caption, then sends towers to ShowTower and everything else to a
 * handler picked by the type Formula_cs.GetItemType derives from showitemid. Each handler switches
 * the Pro1 to Pro8 sections on or off, casts para to the subtype it needs, and logs a warning and
 * stops if the cast fails. It fills the name, description and an icon card under Up/Icon. para
 * must be set before activation, and closing releases all modal frames.
 */
using System;
using System.Collections.Generic;
using ZensaRix;
using ZensaRix.UI;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.NetWork;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.NetWork;

namespace Welvavex.Logic.UI.Frame
{
	public class EquipControlMiniFrame :  GUIFrameDefaultImpl
	{
		
		/// <summary>
		/// Set by the caller before OnActive; its runtime subtype must match the item kind or the
		/// handler logs a warning and shows nothing.
		/// </summary>
		public PressParaBase para;
		/// <summary>
		/// Most drawing-made equipment icons ShowMaterial collects, one for each Pro6 icon slot it
		/// looks up.
		/// </summary>
		private const int MaxEqmentCount = 3;
		
        public EquipControlMiniFrame(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.ePressEquipClose] += OnClose; 
            Show();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePressEquipClose] -= OnClose;
            base.OnDeactive();
        }


        public void Show()
        {
        	// Only the check-in frame gets a caption: text 101109 formatted with check_index;
        	// other callers get an empty label.
        	if(para.frame_type == GUIFrameID.eCheckInFrame) 
        	{
				GetRoot().transform.Find("checklabel").gameObject.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetTextById(101109,para.check_index.ToString());	
			}
			else
			{
				GetRoot().transform.Find("checklabel").gameObject.GetComponent<UILabel>().text = string.Empty;	
			}
			
        	// Towers are checked before the item type lookup and return early, so showitemid is
        	// not used for them.
        	if( para.item_type == EIDType.eTower)
        	{
        		ShowTower();	
        		return;
        	}
        	
            EItemType type = Welvavex.Logic.UData.Formula_cs.GetItemType(para.showitemid); 
			switch (type)
			{
				// Build and card items both use the hero card layout and need para to be a
				// PressParaHeroCard.
				case EItemType.eBuild:
                    ShowCard();
					break;
				case EItemType.eCard:
                    ShowCard();
					break;
				case EItemType.eEquip:
                    ShowEquip();
					break;
				// Props and blueprint plans share the Pro5 text layout from ShowPropUI but build
				// their icons differently; the plan also turns on Icon_Item.
				case EItemType.eProp:
					{
						PressItem item = para as PressItem;
						if (item == null)
						{
							Logger.LogWarning("Error:item is null");
							return;
						}
                      	ShowPropUI(item._data.name,item._data.des);	
						GameObject prop = UICommonUtil.MakeItemSquare(item.item, GetRoot().transform.FindChild("Up/Icon").gameObject);
						prop.transform.FindChild("Label").gameObject.SetActive(false);
	
					}
					break;
				case EItemType.eResource:
					{
						PressParaResource item = para as PressParaResource;
						if (item == null)
						{
							Logger.LogWarning("Error:resou is null");
							return;
						}
						ShowPropUI(item._data.name,item._data.des);	
						GameObject resource = UICommonUtil.MakeItemResource(item._data, GetRoot().transform.FindChild("Up/Icon").gameObject);
						resource.transform.FindChild("Label").gameObject.SetActive(false);
					}
					break;
				
				case EItemType.eBulePrintPlan:
					{
						PressMaterialItem item = para as PressMaterialItem;
						if (item == null)
						{
							Logger.LogWarning("Error:materItem is null");
							return;
						}
						ShowPropUI(item._data.name,item._data.description);
						GameObject gomateria = UICommonUtil.MakeItemSquare(item.item, GetRoot().transform.FindChild("Up/Icon").gameObject);
						gomateria.transform.FindChild("Label").gameObject.SetActive(false);
						gomateria.transform.FindChild("Icon_Item").gameObject.SetActive(true);
					}
					break;
				case EItemType.eSoulCard:
					ShowSoulCard();
					break;
				
				case EItemType.eBulePrintItem:
					ShowMaterial();
					break;
				default:
					break;
			}		
        }
        
        /// <summary>
        /// Text-only layout: shows just Pro5 and writes the localized name and description into it.
        /// </summary>
        private void ShowPropUI(int name, int des)
        {
        	HidenShowObj("Pro1",false);
			HidenShowObj("Pro2",false);
			HidenShowObj("Pro3",false);
			HidenShowObj("Pro4",false);
			HidenShowObj("Pro7",false);
			
			HidenShowObj("Pro5",true);
			HidenShowObj("Pro6",false);
			HidenShowObj("Pro8",false);
			
			GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(name);	
			GetRoot().transform.FindChild("Pro5/label").GetComponent<UILabel>().text =ZensaRix.MLan.MLangMgr.Inst().GetText(des);	
        }
        
        /// <summary>
        /// Drawing layout: uses Pro6 for the description and a row of the equipment the drawing can
        /// produce.
        /// </summary>
        private void ShowMaterial()
        {
        	
        	HidenShowObj("Pro1",false);
			HidenShowObj("Pro2",false);
			HidenShowObj("Pro3",false);
			HidenShowObj("Pro4",false);
			HidenShowObj("Pro7",false);
			
			HidenShowObj("Pro5",false);
			HidenShowObj("Pro6",true);
			HidenShowObj("Pro8",false);
			
			PressMaterialItem item = para as PressMaterialItem;
			if (item == null)
        	{
				Logger.LogWarning("Error:mater is null");
				return;
			}
			GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.name);	
			GetRoot().transform.FindChild("Pro6/EquipDesc").GetComponent<UILabel>().text =ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.description);	
        	GameObject gomateria = UICommonUtil.MakeItemSquare(item.item, GetRoot().transform.FindChild("Up/Icon").gameObject);
			gomateria.transform.FindChild("Label").gameObject.SetActive(false);
			// Keeps the nonzero whole1 to whole7 ids in order, up to three. With whole1 0, then A,
			// B, C, D, the list is A, B, C and D is skipped.
			List<int> whole = new List<int>(); 
			if(item._data.whole1 != 0)
				whole.Add(item._data.whole1);
			if(whole.Count < MaxEqmentCount && item._data.whole2 != 0)
				whole.Add(item._data.whole2);
			if(whole.Count < MaxEqmentCount && item._data.whole3 != 0)
				whole.Add(item._data.whole3);
			if(whole.Count < MaxEqmentCount && item._data.whole4 != 0)
				whole.Add(item._data.whole4);
			if(whole.Count < MaxEqmentCount && item._data.whole5 != 0)
				whole.Add(item._data.whole5);
			if(whole.Count < MaxEqmentCount && item._data.whole6 != 0)
				whole.Add(item._data.whole6);
			if(whole.Count < MaxEqmentCount && item._data.whole7 != 0)
				whole.Add(item._data.whole7);
			
			for(int i = 0, j = whole.Count; i < j; ++i)
			{
				// Slots are named Equip_Icon1, Equip_Icon2 and so on; a missing slot is skipped
				// and its id is not shown.
				Transform trans = GetRoot().transform.FindChild("Pro6/Equip_Icon" + (i + 1).ToString()); 
				if(null != trans)
				{
					// Only item_id is set, which is all the equipment card is built from here.
					itemInfo info = new itemInfo();
        			info.item_id = whole[i];
					GameObject card = UICommonUtil.MakeEquipCardSquare(info, trans.gameObject);
        			card.transform.FindChild("Label").gameObject.SetActive(false);
				}
				
			}
		}
        /// <summary>
        /// Soul card layout: Pro5 holds the description and Pro8 shows souls held over souls
        /// needed.
        /// </summary>
        private void ShowSoulCard()
        {
        	HidenShowObj("Pro1",false);
			HidenShowObj("Pro2",false);
			HidenShowObj("Pro3",false);
			HidenShowObj("Pro4",false);
			HidenShowObj("Pro7",false);
			
			HidenShowObj("Pro5",true);
			HidenShowObj("Pro6",false);
			HidenShowObj("Pro8",true);
			
			PressParaHeroSoulCard item = para as PressParaHeroSoulCard;
			if (item == null)
        	{
				Logger.LogWarning("Error:soul is null");
				return;
			}
        	GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.name);	
			GetRoot().transform.FindChild("Pro5/label").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.description);
			card_list.card_list_data card = Welvavex.Logic.UData.Formula_cs.GetCardListById(item._data.id);
			
			int needCount = 0;
			int curCount = 0;
			bool isMyCard = false;
			RoleData data =  null;
			// Takes the first owned role whose hero_id matches this soul card's hero.
			foreach(KeyValuePair <Int32,RoleData> kvp in LocalUserData.GetInstance().roleDatasDic)
			{
				if(kvp.Value.cardListData.hero_id == item._data.hero_id)
				{
					data = kvp.Value;
					isMyCard = true;
					break;
				}
			} 

			// For an owned hero, the need comes from that role's own card_id and the count from
			// its soul_num; otherwise the whole card id is used and the count is 0.
			if(isMyCard)
			{
				needCount = Welvavex.Logic.UData.Formula_cs.SoulNeedForCall(data.cardListData.card_id);
				curCount = data.cardListData.soul_num;
			}
			else
			{
				needCount = Welvavex.Logic.UData.Formula_cs.SoulNeedForCall(item._data.whole_card_id);
				curCount =  0;
			}
			
			// Both numbers are clamped at zero, giving text such as "12/30".
			GetRoot().transform.FindChild("Pro8/label_num").GetComponent<UILabel>().text = Mathf.Max(curCount, 0) +"/" + Mathf.Max(needCount, 0).ToString();
			GameObject go = UICommonUtil.MakeSoulCard(item._data,item.item_num, GetRoot().transform.FindChild("Up/Icon").gameObject,true);
			go.transform.FindChild("Label").gameObject.SetActive(false);
		}
        /// <summary>
        /// Equipment layout: shows Pro1 to Pro4 and Pro7, hides the text sections, and writes the
        /// use level.
        /// </summary>
        private void ShowEquip()
        {
        	HidenShowObj("Pro1",true);
			HidenShowObj("Pro2",true);
			HidenShowObj("Pro3",true);
			HidenShowObj("Pro4",true);
			HidenShowObj("Pro7",true);
			
			HidenShowObj("Pro5",false);
			HidenShowObj("Pro6",false);
			HidenShowObj("Pro8",false);
			PressParaEquip item = para as PressParaEquip;
			if (item == null)
        	{
				Logger.LogWarning("Error:equit is null");
				return;
			}
			
			GetRoot().transform.FindChild("Pro7/equip_level").GetComponent<UILabel>().text = item._data.use_level.ToString();
			GameObject go = UICommonUtil.MakeEquipCardSquare(item.item, GetRoot().transform.FindChild("Up/Icon").gameObject);
			go.transform.FindChild("Label").gameObject.SetActive(false);
			
			// The root's EquipCardMono is filled from an EquipData built from the equipment list
			// entry; Fresh runs before the card is assigned and redrawn.
			EquipCardMono card = GetRoot().GetComponent(typeof(EquipCardMono)) as EquipCardMono;
            equipment_list.equipment_list_data equipdata = Welvavex.Logic.UData.Formula_cs.GetEquipListByEquipInfo(item._data);
            EquipData equip = new EquipData(equipdata,(int)EquipCardMono.StateFrom.eFromItemInfo);
            equip.Fresh();
            card.mData = equip;
            card.FreshCard();
			
			
		}
		
		private void ShowCard()
        {
        	HidenShowObj("Pro1",false);
			HidenShowObj("Pro2",false);
			HidenShowObj("Pro3",false);
			HidenShowObj("Pro4",false);
			HidenShowObj("Pro7",false);
			
			HidenShowObj("Pro5",true);
			HidenShowObj("Pro6",false);
			HidenShowObj("Pro8",false);
			PressParaHeroCard item = para as PressParaHeroCard;
			if (item == null)
        	{
				Logger.LogWarning("Error:card is null");
				return;
			}
        	GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.name);	
			GetRoot().transform.FindChild("Pro5/label").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.description);
			GameObject go = UICommonUtil.MakeHeroCard(item._data, GetRoot().transform.FindChild("Up/Icon").gameObject);
			go.transform.FindChild("Label").gameObject.SetActive(false);
		}
		/// <summary>
		/// Tower layout: Pro5 text with the role name as title and hero_des as description.
		/// </summary>
		private void ShowTower()
		{
			HidenShowObj("Pro1",false);
			HidenShowObj("Pro2",false);
			HidenShowObj("Pro3",false);
			HidenShowObj("Pro4",false);
			HidenShowObj("Pro7",false);
			
			HidenShowObj("Pro5",true);
			HidenShowObj("Pro6",false);
			HidenShowObj("Pro8",false);
			
			PressParaTower item = para as PressParaTower;
        	
			GetRoot().transform.FindChild("Up/equip_name").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.role_name);	
			GetRoot().transform.FindChild("Pro5/label").GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetText(item._data.hero_des);

			GameObject go = UICommonUtil.MakeTower(item._data, GetRoot().transform.FindChild("Up/Icon").gameObject);
		}
		
		/// <summary>
		/// Missing paths are ignored, so prefabs without some Pro sections still work.
		/// </summary>
		private void HidenShowObj(string path, bool show)
		{
			Transform go = GetRoot().transform.FindChild(path);
			if(null != go)
			{
				go.gameObject.SetActive(show);
				
			}	
		}
        /// <summary>
        /// Releases every modal frame, not only this one.
        /// </summary>
        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
             GUIFrameMgrFactory.GetInstance().ReleaseAllModal(); 
        }
        public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			AssetRef ass = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/EquipControlMini.prefab", true);
			// Adds a reference to the prefab loaded at once before it is instantiated as the root.
			ass.AddRef();
			GameObject res = InstantiateFrame(ass.Asset);
			SetRoot(res);
		}
	}
}
