/*
 * Builds a popup showing how many of one item (soul card, soldier card, rune or equipment) the
 * player holds, and where that item drops. SetDropInfo must run before the frame is activated. It
 * resolves the item type and queries the stage drop table, which fills dropStageInfos and the drop
 * flag. OnLoadAsset loads the prefab asynchronously, and OnLoadFinished sets it as the frame root.
 * OnActive then subscribes three GUI event handlers, caches the root labels and calls
 * InitDropInfo. That method shows the icon block for the item type, then either shows the "no
 * drop" text or passes the root to DropInfoUtil. OnDeactive removes the same three handlers.
 */
using System.Collections.Generic;
using IO = System.IO;
using Welvavex.Logic.UData;
using ZensaRix.Event;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.Util;
using ZensaRix.Db;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame 
{
	public class CardDropInfoFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Node paths relative to the frame root, each passed to Transform.FindChild by the Show*
		/// methods.
		/// </summary>
		string soulSuit  = "IconRoot/Soul_Icon/suit";
		string soulSuitNum = "IconRoot/Soul_Icon/suit_num";
		string soulNum = "IconRoot/Soul_Icon/num";
		
		string soldierNum = "IconRoot/Soldier_Icon/num";
		string runeNum = "IconRoot/Rune_Icon/num";
		
		string heroName = "hero_name";
		string soldierName = "hero_name";
		string runeName = "hero_name";
		
		string army_Icon  = "IconRoot/Soul_Icon/head";
		string soldierIcon = "IconRoot/Soldier_Icon/head";
		string runeIcon = "IconRoot/Rune_Icon/head";

		/// <summary>
		/// Stays -1 until SetDropInfo stores the requested item.
		/// </summary>
		int itemId = -1;
		public EItemType itemType;
		public List<ZensaRix.Db.stage_info.stage_info_data> dropStageInfos;
		bool mDropEnable;
		/// <summary>
		/// Written only by SetDropInfo and read by OnActive, so it reflects the last item set
		/// before activation.
		/// </summary>
		public bool dropEnable
		{
			get{
				return mDropEnable;
			}
		}
		/// <summary>
		/// Root-level count label, cached in OnActive; the Show* methods write an "x"-prefixed
		/// count into it.
		/// </summary>
		UILabel num;
		UILabel drop_text;
		public CardDropInfoFrame(int id):base(id){
		}

		public override void OnInitOnce ()
		{
			//will do nothing by default
		}
		
		public override void OnActive ()
		{
			base.OnActive ();
			// Each handler added here is removed by the matching -= in OnDeactive, so activations
			// are paired with deactivations.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] += GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDropInfoStageLock] += DropInfoStageLockTips;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDropInfo] += CloseDropInfo;
			
			// Needs the root set by OnLoadFinished, so the asynchronous load must have completed
			// before activation.
			num = GetRoot().transform.Find("num").gameObject.GetComponent<UILabel>();
			drop_text = GetRoot().transform.Find("NoneText").gameObject.GetComponent<UILabel>();
			
			// Relies on itemId and itemType from SetDropInfo; without that call itemType keeps its
			// default value and falls to the assert branch.
			InitDropInfo(dropEnable);
		}
		
		/// <summary>
	    /// 界面置为不激活状态的时候调用
	    /// </summary>
	    public override void OnDeactive()
	    {
	        base.OnDeactive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] -= GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDropInfoStageLock] -= DropInfoStageLockTips;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDropInfo] -= CloseDropInfo;
	    }
	    
		public override void OnLoadAsset () {
			
			base.OnLoadAsset();
			
			// The result arrives through the method named "OnLoadFinished" on this object; the
			// root is unset until that callback runs.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/SoulDropped.prefab", this, "OnLoadFinished");
		}

		void OnLoadFinished(string name, AssetRef asset) {
			GameObject aRoot = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			
			SetRoot(aRoot);
			
			// Adds a reference to the asset held by this frame after the clone has been made.
			asset.AddRef();
		}
		

		public override void OnRelease ()
		{
			base.OnRelease();


		}

		/// <summary>
		/// Must be called before OnActive, because activation builds the view from the values
		/// stored here.
		/// </summary>
		public void SetDropInfo(int aItemId)
		{
			Logger.Assert(false," SetDropInfo:" + aItemId);
			itemId = aItemId;
			itemType = Formula_cs.GetItemType(itemId);
			
			mDropEnable = DropEnable(itemId);
		}
		
		void DropInfoStageLockTips(GameObject go, object obj, string command)
		{
			MessageBox.Show(MLangMgr.Inst().GetText(70166),EMsgBoxType.eTips);
		}

		void GoToGetCard(GameObject go, object obj, string command)
		{
			// Closes this popup and releases every modal frame before jumping, and forwards the
			// event's command string unchanged as the stage target.
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCardDropInfoFrame, true);
			GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
			DropInfoUtil.GetInstance().GoToDropStageBattle(command);
		}
		
		void CloseDropInfo(GameObject go, object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCardDropInfoFrame, true);
		}
		
		void InitNoneDrop()
		{
			
		}
		
		/// <summary>
		/// enableDrop selects between the "no drop" text and the stage list; the icon block is
		/// filled in both cases.
		/// </summary>
		void InitDropInfo(bool enableDrop)
		{
			GameObject goCardRoot = GetRoot();
			
			if(null == goCardRoot)
			{
				Logger.LogWarning(" Drop info Frame GetRoot is Null! ");
				return;
			}
			
			// Every IconRoot child is hidden first, so only the block that the switch activates
			// stays visible.
			HiddenOtherIcon(goCardRoot);
			
			switch(itemType)
			{
			case EItemType.eSoulCard:
				ShowSoulInfo(goCardRoot);
				break;
			case EItemType.eSoldierCard:
				ShowSoldierCardInfo(goCardRoot);
				break;
			case EItemType.eRune:
				ShowCardRuneInfo(goCardRoot);
				break;
			case EItemType.eEquip:
				ShowEquipInfo(goCardRoot);
				break;
			default:
				Logger.Assert(false, "Not Type for :" + itemType);
				break;
			}
			
			if(!enableDrop)
			{
				goCardRoot.transform.FindChild("Show").gameObject.SetActive(false);
				goCardRoot.transform.FindChild("NoneText").gameObject.SetActive(true);
			}
			else
			{
				DropInfoUtil.GetInstance().InitDropInfo(goCardRoot, itemId);
			}
		}
		
		void HiddenOtherIcon(GameObject goRoot)
		{
			Transform trCardIcon = goRoot.transform.FindChild("IconRoot");
			
			if(null == trCardIcon)
			{
				Logger.LogWarning(" DropinfoFrame: drop IconRoot is null! ");
				return;
			}
			
			// The child count is read once; null children are skipped rather than ending the loop.
			for(int i = 0, count = trCardIcon.childCount; i < count; ++i)
			{
				Transform trNode = trCardIcon.GetChild(i);
				
				if(null == trNode)
				{
					continue;
				}
				
				trNode.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// The columns map names an integer "id" column for the query. The result is kept in
		/// dropStageInfos; a null or empty list logs a warning and yields false.
		/// </summary>
		bool DropEnable(int itemId)
		{
			Dictionary<string, string> columns = new Dictionary<string, string>();
            columns.Add("id", "int");
			
			dropStageInfos = Formula_cs.GetStageDropItemInfo(itemId, columns);
						
			if(null == dropStageInfos || 0 >= dropStageInfos.Count)
			{
				Logger.LogWarning("itemId:" + itemId + " drop info not found!");
				return false;
			}
			
			return true;
		}
		
		void ShowSoulInfo(GameObject goRoot)
		{
			if(null == goRoot)
			{
				Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
				return;
			}
			
			GameObject soulIcon = goRoot.transform.FindChild("IconRoot/Soul_Icon").gameObject;
			
			soulIcon.SetActive(true);
			
			UILabel soul_num   = goRoot.transform.FindChild(soulNum).GetComponent(typeof(UILabel)) as UILabel;
			
			// This row supplies hero_id, suits, num and loot_info for the rest of the method.
			all_cards_info.all_cards_info_data allCardsInfo = Formula_cs.GetAllCardsInfoById(itemId);
			
			if(null != soul_num)
			{
				// The held amount goes into the icon label as is and into the root label with an
				// "x" prefix, e.g. 3 becomes "3" and "x3".
				int playerSoulNum = Formula_cs.GetPlayerSoulNumByAllCardInfoCardId(itemId);

				soul_num.text = playerSoulNum.ToString();	
				num.text = "x" + playerSoulNum.ToString();
			}
			
			role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(allCardsInfo.hero_id);
			
			UILabel heroNameLabel   = goRoot.transform.FindChild(heroName).GetComponent(typeof(UILabel)) as UILabel;
			if(null != heroNameLabel)
			{
				heroNameLabel.text = MLangMgr.Inst().GetText(allCardsInfo.hero_id);
			}
			
			UITextureWrap armyIcon  = goRoot.transform.FindChild(army_Icon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
			if(null != armyIcon)
			{
				// Turns off asynchronous loading, so the head texture is loaded in place when the
				// file name is set.
				armyIcon.isAsyncLoad = false;
				
				armyIcon.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
			}
			
			UISprite soulSuitSp   = goRoot.transform.FindChild(soulSuit).GetComponent(typeof(UISprite)) as UISprite;
			if(null != soulSuitSp)
			{
				// The integer suits column is cast to the ESuit enum to pick the suit sprite.
				soulSuitSp.spriteName = UtilForFrame.GetSuitsResName((Welvavex.Logic.Role.CoDef.ESuit)allCardsInfo.suits);
			}
			
			UILabel soulSuitNumLabel   = goRoot.transform.FindChild(soulSuitNum).GetComponent(typeof(UILabel)) as UILabel;
			{
				soulSuitNumLabel.text = Formula_cs.ConvertCardNumber(allCardsInfo.num);
			}

			ShowAccess(allCardsInfo.loot_info);
		}
		
		void ShowSoldierCardInfo(GameObject goRoot)
		{
			if(null == goRoot)
			{
				Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
				return;
			}
			
			// The soldier role id, not the card id, keys the count, the role row, the name and the
			// icon.
			int soldierRoleId = Formula_cs.GetSoldierRoleIdByAllCardId(itemId);
			all_cards_info.all_cards_info_data allCardsInfo = Formula_cs.GetAllCardsInfoById(itemId);
			
			GameObject soulIcon = goRoot.transform.FindChild("IconRoot/Soldier_Icon").gameObject;
			
			soulIcon.SetActive(true);
			
			UILabel soldier_num   = goRoot.transform.FindChild(soldierNum).GetComponent(typeof(UILabel)) as UILabel;
			
			SoldierCardData cardData = null;
			soldier_num.text = Formula_cs.GetSoldierCardNum(soldierRoleId, out cardData).ToString();
			
			num.text = "x" + Formula_cs.GetSoldierCardNum(soldierRoleId, out cardData).ToString();
			
			role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(soldierRoleId);
			
			UILabel heroNameLabel   = goRoot.transform.FindChild(soldierName).GetComponent(typeof(UILabel)) as UILabel;
			{
				heroNameLabel.text = MLangMgr.Inst().GetText(roleInfo.role_name);
			}
			
			UITextureWrap soldierIconTw   = goRoot.transform.FindChild(soldierIcon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
			
			soldierIconTw.isAsyncLoad = false;
			
			soldierIconTw.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(roleInfo.icon_name);
			
			
			// The same node also carries a UITexture, whose alpha is forced to fully opaque.
			UITexture soldierIconTw1 = goRoot.transform.FindChild(soldierIcon).GetComponent(typeof(UITexture)) as UITexture;
			{
				soldierIconTw1.alpha = 1.0f;
			}

			ShowAccess(allCardsInfo.loot_info);
		}
		
		void ShowEquipInfo(GameObject goRoot)
		{
			if(null == goRoot)
			{
				Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
				return;
			}
			
			equipment_info.equipment_info_data equipInfo = Formula_cs.GetEquipInfoById(itemId);
			
			int count = 0;
			string spPath = string.Empty;
			
			// Type 7 is handled as a fragment. Its count comes from the fragment package data, and
			// equipInfo is replaced by the row for its whole item (via whole), so the name, icon,
			// pos and loot_info come from the whole equipment.
			if(7 == equipInfo.type)
			{
				//fragment equip
				spPath = "IconRoot/SquareEquipmentFrag";
				
				FragData fragData = LocalUserData.GetInstance().mPlayerPackageData.GetFragDataById(itemId);
				
				equipInfo = equipment_info.GetDataById(equipInfo.whole);
				
				count = fragData.fragNet.num;
			}
			else
			{
				//whole equip
				spPath = "IconRoot/SquareEquipment";
				
				// The count is the number of EquipData entries for this id, e.g. two copies
				// display "x2".
				List<EquipData> equipNum = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById(itemId);
				count = equipNum.Count;
			}
			
			GameObject equipIcon = goRoot.transform.FindChild(spPath).gameObject;
			
			equipIcon.SetActive(true);
			
			UILabel equipName   = goRoot.transform.FindChild(runeName).GetComponent<UILabel>();
			equipName.text = MLangMgr.Inst().GetText(equipInfo.name);
			// Cleared here; the same "num" label is written with the count a few lines below.
			num.text = string.Empty;
			
			UISprite equipIconSp = goRoot.transform.FindChild(spPath + "/Icon").GetComponent<UISprite>();
			// The sprite name is the file name of skill_icon without its extension, e.g.
			// "icons/sword.png" gives "sword".
			equipIconSp.spriteName = IO.Path.GetFileNameWithoutExtension(equipInfo.skill_icon);
			
			goRoot.transform.FindChild("num").GetComponent<UILabel>().text = "x" + count;
			
			equipIconSp = goRoot.transform.FindChild("IconRoot/SquareEquipment/suit").GetComponent<UISprite>();
			// pos is 1-based, so pos 1 selects element 0 of signSpNames.
			equipIconSp.spriteName = Formula_cs.signSpNames[equipInfo.pos - 1];
			
			ShowAccess(equipInfo.loot_info);
		}
		
		/// <summary>
		/// Only ids above 100 are looked up as text; otherwise the label keeps its current text. It
		/// returns early while drop_text is uncached, before OnActive.
		/// </summary>
		public void ShowAccess(int lootInfo)
		{
			if(null == drop_text)
				return;
			
			if(lootInfo > 100)
			{
				drop_text.text = MLangMgr.Inst().GetText(lootInfo);
			}
		}
		
		void ShowCardRuneInfo(GameObject goRoot)
		{
			if(null == goRoot)
			{
				Logger.Assert(false, " goRoot is Null for DropInfoFrame! ");
				return;
			}
			
			GameObject runeGo = goRoot.transform.FindChild("IconRoot/Rune_Icon").gameObject;
			
			runeGo.SetActive(true);
			
			rune_info.rune_info_data runeInfo = Formula_cs.GetRuneInfo(itemId);
			
			UILabel runeNumLabel  = goRoot.transform.FindChild(runeNum).GetComponent(typeof(UILabel)) as UILabel;
			// The rune count is keyed by the id from the rune row, and is used for both the icon
			// label and the "x"-prefixed root label.
			runeNumLabel.text = Formula_cs.GetRuneCount(runeInfo.id).ToString();
			
			num.text = "x" + Formula_cs.GetRuneCount(runeInfo.id).ToString();
			UILabel runeNameLabel   = goRoot.transform.FindChild(runeName).GetComponent(typeof(UILabel)) as UILabel;
			runeNameLabel.text = MLangMgr.Inst().GetText(runeInfo.name);
			
			UITextureWrap runeIconTw   = goRoot.transform.FindChild(runeIcon).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
			
			runeIconTw.textureFileName = UtilForFrame.GetRuneIconFilePathByRuneInfoIconName(runeInfo.icon);
			
			UITexture runeIconTw1 = goRoot.transform.FindChild(runeIcon).GetComponent(typeof(UITexture)) as UITexture;
			runeIconTw1.alpha = 1.0f;
			
			ShowAccess(runeInfo.loot_info);
		}
	}
}
