/*
 * Soul-card-only drop popup hosted in a role attribute frame, which reads the role selected by
 * Page. OnLoadAsset loads the prefab synchronously, so the root exists as soon as loading returns.
 * The content is built in RefreshUI, not in OnActive. RefreshUI maps the role's card to its soul
 * card id, then calls SetDropInfo and InitDropInfo. OnActive subscribes two handlers and caches
 * the "NoneText" label, and OnDeactive removes them. GoToGetCard copies state into the
 * card-equipment frame before jumping to the drop stage.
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
	public class CardDropInfoFrameNew : RoleAttribBaseFrame
	{
		/// <summary>
		/// Node paths under the frame root for the soul card icon block.
		/// </summary>
		const string SOUL_ICON = "IconRoot/Soul_Icon/head";
		const string SOUL_SUIT  = "IconRoot/Soul_Icon/suit";
		const string SOUL_SUIT_NUM = "IconRoot/Soul_Icon/suit_num";

		const string SHOW = "Show/way";
		const string SHOW_GO = "go_Btn";
		const string SHOW_Type = "wayType";
		const string SHOW_WAY1_TEXT = "way1_text";
		const string SHOW_WAY_TEXT = "way_text";

		const string SOUL_NUM = "IconRoot/Soul_Icon/num";


		int itemId = -1;
		public EItemType itemType;
		public List<ZensaRix.Db.stage_info.stage_info_data> dropStageInfos;
		bool mDropEnable;
		public bool dropEnable
		{
			get{
				return mDropEnable;
			}
		}
		UILabel num;
		UILabel drop_text;
		public CardDropInfoFrameNew(int id):base(id){

		}

		public override void OnInitOnce ()
		{
			//will do nothing by default
		}
		
		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] += GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDropInfoStageLock] += DropInfoStageLockTips;

			// ShowAccess does nothing until this label is cached.
			drop_text = GetRoot().transform.Find("NoneText").gameObject.GetComponent<UILabel>();
		}
		
		/// <summary>
	    /// 界面置为不激活状态的时候调用
	    /// </summary>
	    public override void OnDeactive()
	    {
			// Removes exactly the two handlers added in OnActive, before the base deactivation
			// runs.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] -= GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDropInfoStageLock] -= DropInfoStageLockTips;
	        base.OnDeactive();
	    }
		
		public override void OnLoadAsset () {
			
			base.OnLoadAsset();
			
			// The asset is loaded immediately and passed straight to OnLoadFinished with an empty
			// name, so the root is set before this method returns.
			OnLoadFinished(string.Empty,IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/SoulDroppedNew.prefab"));
		}
		
		void OnLoadFinished(string name, AssetRef asset) {
			// Instantiates through the base frame helper instead of Object.Instantiate.
			GameObject aRoot = InstantiateFrame(asset.Asset);
			
			SetRoot(aRoot);
			
			asset.AddRef();
		}
		
		
		public override void OnRelease ()
		{
			base.OnRelease();
			
			
		}
		
		public void SetDropInfo(int aItemId)
		{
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
			// Does nothing while either the card-with-equipment frame or the card list frame is
			// active.
			if(GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eCardAttrWithEquip) ||GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eCardListFrame)){
				return ;
			}

			TabCardEquipAttr tabCardEquipAttr = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
			// Copies the current Page, that frame's FrameType and the current formation type into
			// its cardEquipment before starting the drop-stage jump.
			tabCardEquipAttr.cardEquipment.page = Page;
			tabCardEquipAttr.cardEquipment.frameType = tabCardEquipAttr.FrameType;
			tabCardEquipAttr.cardEquipment.curformationType = LocalUserData.GetInstance().curFormationtype;
			DropInfoUtil.GetInstance().GoToDropStageBattle(command);
		}
		
		void CloseDropInfo(GameObject go, object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eSoulDroppedNewFrame, true);
		}
		
		void InitNoneDrop()
		{
			
		}
		
		/// <summary>
		/// Only soul cards have a display branch; any other type hits the assert, and then the drop
		/// text or stage list is still set up.
		/// </summary>
		void InitDropInfo(bool enableDrop)
		{
			GameObject goCardRoot = GetRoot();
			
			if(null == goCardRoot)
			{
				Logger.LogWarning(" Drop info Frame GetRoot is Null! ");
				return;
			}
			
			HiddenOtherIcon(goCardRoot);
			
			switch(itemType)
			{
			case EItemType.eSoulCard:
				ShowSoulInfo(goCardRoot);
				break;
			default:
				Logger.Assert(false, "Not Type for :" + itemType);
				break;
			}
			
			if(!enableDrop)
			{
				goCardRoot.transform.FindChild("Show").gameObject.SetActive(false);
				goCardRoot.transform.FindChild("NoneText").gameObject.SetActive(true);
				// Enables the label component as well as its GameObject, so the text renders.
				goCardRoot.transform.FindChild("NoneText").gameObject.GetComponent<UILabel>().enabled = true;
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
		/// Stores the query result in dropStageInfos; null or an empty list returns false.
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
			
			UILabel soul_num   = goRoot.transform.FindChild(SOUL_NUM).GetComponent(typeof(UILabel)) as UILabel;
			
			all_cards_info.all_cards_info_data allCardsInfo = Formula_cs.GetAllCardsInfoById(itemId);
			
			if(null != soul_num)
			{
				// Only the icon label is written here; this class does not set the root "x" count
				// label.
				int playerSoulNum = Formula_cs.GetPlayerSoulNumByAllCardInfoCardId(itemId);
				
				soul_num.text = playerSoulNum.ToString();	
			}
			
			role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(allCardsInfo.hero_id);
			
						
			UITextureWrap armyIcon  = goRoot.transform.FindChild(SOUL_ICON).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
			if(null != armyIcon)
			{
				armyIcon.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
			}
			
			UISprite soulSuitSp   = goRoot.transform.FindChild(SOUL_SUIT).GetComponent(typeof(UISprite)) as UISprite;
			if(null != soulSuitSp)
			{
				soulSuitSp.spriteName = UtilForFrame.GetSuitsResName((Welvavex.Logic.Role.CoDef.ESuit)allCardsInfo.suits);
			}
			
			UILabel soulSuitNumLabel   = goRoot.transform.FindChild(SOUL_SUIT_NUM).GetComponent(typeof(UILabel)) as UILabel;
			{
				soulSuitNumLabel.text = Formula_cs.ConvertCardNumber(allCardsInfo.num);
			}
			
			ShowAccess(allCardsInfo.loot_info);
		}

		public void ShowAccess(int lootInfo)
		{
			if(null == drop_text)
				return;
			
			// Loot text ids above 100 replace the "NoneText" label; smaller values leave it
			// unchanged.
			if(lootInfo > 100)
			{
				drop_text.text = MLangMgr.Inst().GetText(lootInfo);
			}
		}

		/// <summary>
		/// Maps the role at Page to its all_cards row and uses card_soul_id, not the card id, as
		/// the item for the drop query and the display.
		/// </summary>
		public override void RefreshUI ()
		{
			RoleData role = GetRoleListRoleData(Page);
			all_cards_info.all_cards_info_data allCards = Formula_cs.GetAllCardsInfoById(role.cardListData.card_id);
			SetDropInfo(allCards.card_soul_id);
			InitDropInfo(dropEnable);
		}

		/// <summary>
		/// Returning true marks this frame's open and close animation as custom.
		/// </summary>
		public override bool IsCustomOpenCloseAnimation ()
		{
			return true;
		}
	}
}
