/*
 * Runs the hero equipment-and-evolution panel inside the tabbed hero frame. It draws six equipment
 * slots with level, quality frame, refine stars and add or recommend markers, and it shows the
 * material, gold and progress needed for the hero's next evolution. While active it listens to GUI
 * events for slot clicks, quick equip and unequip, evolve confirmation and drop info, and it
 * unhooks them on deactivation. ReFreshEquip draws empty slots first and equipped slots second,
 * and the two passes share flags that decide where one recommend or add marker appears. An evolve
 * confirmation checks and applies the change locally through CanEvolve and MessageEvolve, redraws
 * the panel, and then sends the request to the server.
 */
namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// 角色 面板TabFrame 的物品子Frame
	/// </summary>
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using ZensaRix.Util;
	using ZensaRix.UI;
	using ZensaRix.MLan;
	using ZensaRix.Res;
	using ZensaRix.Time;
	using ZensaRix.Db;
	using static ZensaRix.Db.equipment_info;
	using static ZensaRix.Db.card_advance_info;
	using static ZensaRix.Db.all_cards_info;
	using static ZensaRix.Db.card_list;
	using ZensaRix.Event;
	using ZensaRix.NetWork;
	using Welvavex.Logic;
	using SimpleJson;
	using Welvavex.Logic.PlayerPackage;
	using Welvavex.Logic.UData;
	using Object = UnityEngine.Object;
	using Logger = ZensaRix.Util.Logger;
	using Welvavex.Logic.Util;
	using Welvavex.Logic.Frame;
	using Welvavex.Logic.Scene;

	/// <summary>
	/// Implements IFrameNeedLazyFresh through LazyFresh and IFrameWithEquipInfo through
	/// GetEquipData and the explicit GetSelectedFormId, so other frames can read the equipment
	/// chosen by the last slot click.
	/// </summary>
	public class TabCardEquipAttr : TabFrameBaseImpl, IFrameNeedLazyFresh, IFrameWithEquipInfo
	{
		/// <summary>
		/// Set by RefreshNullEquipItem when an empty slot has no fitting item in the bag but has a
		/// drop from the latest PVE stage that the hero's level allows. Only the first such slot is
		/// kept in needShowRecomendNullEquip.
		/// </summary>
		bool nullEquipHasRecommend = false;
		/// <summary>
		/// Set when any empty slot has a fitting item in the bag. Once it is set, FreshEquipItem
		/// skips its replacement search and ShowRecommend is not called.
		/// </summary>
		bool nullEquipHasAddBtn = false;
		/// <summary>
		/// Set by FreshEquipItem when an equipped slot has a candidate of type eHeroWear. It blocks
		/// ShowRecommend in the same way as an empty slot's add icon.
		/// </summary>
		bool equipHasAddBtn = false;
		GameObject needShowRecomendNullEquip = null;
		// Tab opened when the hero is picked from the hero list: the level-up tab.
		public const int contentType_RoleListFrame = 1;
		/// <summary>
		/// The first item found for the last clicked slot, exposed through GetEquipData. Each click
		/// resets it to null, so clicking an empty slot leaves it null.
		/// </summary>
		EquipData curSelectedEdata = null;
		public bool showTakeOnEquipTips = false;
		protected ChangePropertyMono changeProperty;
		/// <summary>
		/// Equipped items that can be upgraded to the next equipment, mapped to their slot node. It
		/// is cleared at the start of each ReFreshEquip and read by ShowRecommend.
		/// </summary>
		Dictionary<EquipData, GameObject> reCommendDic = new Dictionary<EquipData, GameObject>();
		/// <summary>
		/// Indexed by pos - 1, so slot 1 maps to Item/Item1. A pos outside 1-6 throws
		/// IndexOutOfRangeException.
		/// </summary>
		string[] equipPaths = new string[] { "Item/Item1", "Item/Item2", "Item/Item3", "Item/Item4", "Item/Item5", "Item/Item6" };
		string equipPos = "EquipPos/equip";
		string underPath = "under";
		/// <summary>
		/// The slots left without equipment. ReFreshEquip resets it to all six and then removes
		/// each occupied pos.
		/// </summary>
		List<int> indexList = new List<int> { 1, 2, 3, 4, 5, 6 };

		public TabCardEquipAttr(int _id)
			: base(_id)
		{
			prefabFileName = "UI/Prefab/Layer_Background/CardEquipment.prefab";
		}

		public GameObject LazyGetRoot()
		{
			return (GetRoot());
		}

		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}
		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public int GetTabNum()
		{
			return 0;
		}

		public override void OnActive()
		{
			base.OnActive();
			// OnDeactive removes each handler added here. Keeping the pairs in step stops a
			// handler from running twice after the frame is activated again.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAttrFrameEquip] += OnEquipClick;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnQuickEquip] += OnQuickEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEvolutionConfirm] += OnClickOk_evolve;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDropCardInfo] += OnShowDropInfo;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOffQuickEquip] += OffQuickEquip;


			GUIEventMgr.EventRefBackPackUI += ReFreshEquip;

			// Frame types 2 and 3 call ShowSoul, which hides the Item and EvolveInfo nodes, so
			// their lock setup is skipped.
			if (frameType == 2 || frameType == 3)
			{
				ShowSoul();
			}
			else
			{
				ShowEquipmentLockText();
				// If evolving is still locked, the lock sprites on the evolve button are shown.
				if (false == UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroEvolve, false))
				{
					EnableLock("EvolveInfo/UpdateBtn/lock", true);
				}
			}

			// The lock on the skill-level tab button is set in both views.
			if (false == UICommonUtil.UnlockNewFeature(EHomeFeature.eSkillLvUp, false))
			{
				EnableLock("Tab/BannerBtn3/lock", true);
			}

			FrameRecover.Inst().CacheFrame(GUIFrameID.eCardAttrWithEquip, cardEquipment);
		}

		/// <summary>
		/// Turns both lock sprites under the given node on or off. If either child is missing, Find
		/// returns null and the .gameObject access throws NullReferenceException.
		/// </summary>
		void EnableLock(string name, bool b)
		{
			GetRoot().transform.Find(name + "/Background").gameObject.GetComponent<UISprite>().enabled = b;
			GetRoot().transform.Find(name + "/lock_bk").gameObject.GetComponent<UISprite>().enabled = b;
		}

		/// <summary>
		/// Refreshes the evolve reminder marker under the evolve button for the role on the current
		/// page.
		/// </summary>
		private void InitRemind()
		{
			RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleEvolve, new RoleRemindParam(GetRoleListRoleData(Page)), root.transform.FindChild("EvolveInfo/UpdateBtn/RemindRoot").gameObject);
		}

		/// <summary>
		/// Removes the six handlers that OnActive added, then runs the base deactivation.
		/// </summary>
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAttrFrameEquip] -= OnEquipClick;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnQuickEquip] -= OnQuickEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOffQuickEquip] -= OffQuickEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEvolutionConfirm] -= OnClickOk_evolve;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDropCardInfo] -= OnShowDropInfo;
			GUIEventMgr.EventRefBackPackUI -= ReFreshEquip;
			base.OnDeactive();
		}

		/// <summary>
		/// On a page change, after the base refresh, the slots, tab content, evolve reminder and
		/// evolve info are redrawn in that order.
		/// </summary>
		public override void ReFreshPage(int aPage, List<RoleData> rdList)
		{
			base.ReFreshPage(aPage, rdList);
			ReFreshEquip();
			UpdateUI();
			InitRemind();
			ShowEvolveInfo();
		}

		protected override void ReFreshTabContent()
		{
			base.ReFreshTabContent();
		}
		/// <summary>
		/// Runs the same sequence as ReFreshPage, but first rebuilds the battle-team source list so
		/// a lazy refresh works on current data.
		/// </summary>
		public void LazyFresh(object obj)
		{
			ReFreshSrcList();
			ReFreshEquip();
			UpdateUI();
			InitRemind();
			ShowEvolveInfo();
		}

		public void ReFreshEquip()
		{
			// The hero display is refreshed even for frame types 2 and 3, which return right
			// after.
			updataUI_Hero();

			if (frameType == 2 || frameType == 3)
			{
				return;
			}

			// Labels, the candidate dictionary and the slot list are reset before the redraw, and
			// the marker flags below also start false each time.
			ClearEquipmentLevel();
			reCommendDic.Clear();
			indexList = new List<int> { 1, 2, 3, 4, 5, 6 };
			// Without a role or its card data there is no package to read, so the slots keep only
			// the cleared state.
			if (GetRoleData() == null || GetRoleData().cardListData == null)
			{
				Logger.LogMsg("GetRoleData() or cardListData == null");
				return;
			}
			// Reads the equipment package of this hero's card id.
			IPlayerPackage playerEquipPackage = Formula_cs.GetPlayerPackageByFormIdx(GetRoleData().cardListData.id, EPlayerPackageType.eEquipment);
			Logger.LogMsg("-----------playerEquipPackage count : "+GetRoleData().cardListData.id);
			if (playerEquipPackage == null)
			{ return; }
			//装备处理
			List<IPackageItem> itemList = playerEquipPackage.GetPlayerPackageList();
			if (itemList == null)
			{ return; }
			Logger.LogMsg("-----------itemList count : " + itemList.Count + "     Page + 1 : " + (Page + 1));
			IPackageItem packageItem = null;
			EquipData tempEquipData = null;
			// Sorting by pos makes the passes below visit equipped slots from slot 1 upward.
			itemList.Sort(SortItemList);
			nullEquipHasRecommend = false;
			nullEquipHasAddBtn = false;
			equipHasAddBtn = false;
			needShowRecomendNullEquip = null;
			// This first pass only finds the occupied positions. For example, items at pos 1 and 3
			// leave indexList as 2, 4, 5, 6.
			foreach (IPackageItem item in itemList)
			{

				if (item == null)
				{
					continue;
				}
				packageItem = item;

				if (packageItem == null)
				{
					continue;
				}
				tempEquipData = (EquipData)packageItem.GetData();
				if (tempEquipData == null)
				{
					continue;
				}
				indexList.Remove(tempEquipData.equip_Info.pos);

			}
			// Empty slots are drawn before equipped ones, so the add and recommend flags they set
			// are known when FreshEquipItem decides whether to look for replacements.
			foreach (var index in indexList)
			{
				RefreshNullEquipItem(index);
			}
			// The recommend marker goes to the first recommendable empty slot only if no empty
			// slot got an add icon, including slots processed after it.
			if (nullEquipHasRecommend && (!nullEquipHasAddBtn) && needShowRecomendNullEquip != null)
			{
				isShowRecommend(needShowRecomendNullEquip);
			}
			// The second pass draws each equipped item in its own slot.
			foreach (IPackageItem item in itemList)
			{

				if (item == null)
				{
					continue;
				}
				packageItem = item;

				if (packageItem == null)
				{
					continue;
				}
				tempEquipData = (EquipData)packageItem.GetData();
				if (tempEquipData == null)
				{
					continue;
				}
				FreshEquipItem(tempEquipData, tempEquipData.equip_Info.pos);
			}
			// The upgrade recommendation among equipped items appears only when no slot shows an
			// add icon.
			if ((!equipHasAddBtn) && (!nullEquipHasAddBtn))
			{
				ShowRecommend();
			}
		}
		/// <summary> 显示装备推荐 </summary>
		void ShowRecommend()
		{
			// Marks only one slot: the candidate with the lowest use level, with ties going to the
			// lower pos, as ordered by SortByUseLevel.
			if (reCommendDic.Count == 0)
			{
				return;
			}
			List<EquipData> list = new List<EquipData>(reCommendDic.Keys);
			if (list.Count == 0)
			{
				return;
			}
			list.Sort(SortByUseLevel);
			if (list[0] == null)
			{ return; }
			if (!reCommendDic.ContainsKey(list[0]))
			{
				return;
			}
			GameObject o = reCommendDic[list[0]];
			isShowRecommend(o);
		}

		/// <summary>
		/// Orders by ascending use_level, then by pos. For example, items (level 20, pos 3) and
		/// (level 20, pos 1) sort with pos 1 first.
		/// </summary>
		int SortByUseLevel(EquipData e1, EquipData e2)
		{
			if (e1.equip_Info.use_level < e2.equip_Info.use_level)
			{
				return -1;
			}
			else if (e1.equip_Info.use_level > e2.equip_Info.use_level)
			{
				return 1;
			}
			return SortByPos(e1, e2);
		}
		int SortByPos(EquipData e1, EquipData e2)
		{
			if (e1.equip_Info.pos < e2.equip_Info.pos)
			{
				return -1;
			}
			else if (e1.equip_Info.pos > e2.equip_Info.pos)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Orders package items by ascending slot pos, casting each item's data to EquipData.
		/// </summary>
		public int SortItemList(IPackageItem p1, IPackageItem p2)
		{
			EquipData ed1 = (EquipData)p1.GetData();
			EquipData ed2 = (EquipData)p2.GetData();

			if (ed1.equip_Info.pos >= ed2.equip_Info.pos)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Hides the level labels of slots 1 to 4 so that slots left empty show no old level.
		/// FreshEquipItem turns the label back on for each equipped slot.
		/// </summary>
		void ClearEquipmentLevel()
		{
			if (GetRoot() == null || GetRoot().transform.FindChild("Item") == null)
			{ return; }
			GetRoot().transform.FindChild("Item/Item1/level").gameObject.GetComponent<UILabel>().enabled = false;
			GetRoot().transform.FindChild("Item/Item2/level").gameObject.GetComponent<UILabel>().enabled = false;
			GetRoot().transform.FindChild("Item/Item3/level").gameObject.GetComponent<UILabel>().enabled = false;
			GetRoot().transform.FindChild("Item/Item4/level").gameObject.GetComponent<UILabel>().enabled = false;
		}

		/// <summary>
		/// 无装备某个位置时装备节点刷新
		/// </summary>
		/// <param name="pos">位置</param>
		void RefreshNullEquipItem(int pos)
		{
			if (null == GetRoot())
			{ return; }
			// itemgo and itemUnder resolve to the same node, because equipPaths[pos - 1] is the
			// Item/Item path for that pos.
			GameObject itemgo = GetRoot().transform.FindChild("Item/Item" + pos).gameObject;
			GameObject itemUnder = GetRoot().transform.FindChild(equipPaths[pos - 1]).gameObject;
			EquipUnderHandler equipHandler = itemUnder.transform.FindChild(underPath).GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;

			// Markers are set only when the slot has an EquipUnderHandler; the stars and the icon
			// below are hidden either way.
			if (null != equipHandler)
			{
				itemgo.transform.FindChild("AddIcon").gameObject.SetActive(false);
				itemgo.transform.FindChild("Recommend").gameObject.SetActive(false);

				// GetSomeEquipTypeAll is queried for this slot type with the hero's level. A
				// non-empty result shows the add icon; OnEquipClick uses the same test to choose
				// how the empty-slot frame opens.
				if (0 < LocalUserData.GetInstance().mPlayerPackageData.GetSomeEquipTypeAll((EequipType)pos, -1, true, GetRoleData().cardListData.level).Count)
				{
					itemgo.transform.FindChild("AddIcon").gameObject.SetActive(true);
					nullEquipHasAddBtn = true;
				}
				else
				{
					//还没有的装备是否可以推荐
					equipment_info_data drop = Formula_cs.GetCanCrossByDropStageId(IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id, pos);
					if (null != drop)
					{
						// Keeps the first recommendable empty slot only, and only while no earlier
						// empty slot has an add icon. The hero's level must reach the drop's
						// use_level: level 30 against use_level 25 qualifies.
						if (!nullEquipHasRecommend && !nullEquipHasAddBtn && GetRoleData().cardListData.level >= drop.use_level)
						{
							nullEquipHasRecommend = true;
							needShowRecomendNullEquip = itemgo;
						}
					}
				}
				// State 0 is used for an empty slot; FreshEquipItem passes the item's quality
				// instead.
				equipHandler.SetState(0);

			}
			for (int i = 1; i <= 3; i++)
			{
				GameObject star = itemgo.transform.FindChild("star/star" + i).gameObject;
				star.SetActive(false);
			}
			Transform itemSkillIconTransform = itemUnder.transform.FindChild(equipPos);
			itemSkillIconTransform.gameObject.SetActive(false);
		}


		/// <summary>
		/// 刷新装备节点显示
		/// </summary>
		/// <param eData="eData">装备数据</param>
		/// <param pos="pos">装备位置：1-6</param>
		void FreshEquipItem(EquipData eData, int pos)
		{
			if (null == GetRoot())
			{ return; }
			GameObject itemgo = GetRoot().transform.FindChild("Item/Item" + pos).gameObject;
			GameObject itemUnder = GetRoot().transform.FindChild(equipPaths[pos - 1]).gameObject;
			EquipUnderHandler equipHandler = itemUnder.transform.FindChild(underPath).GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
			if (null != equipHandler)
			{
				itemgo.transform.FindChild("AddIcon").gameObject.SetActive(false);
				itemgo.transform.FindChild("Recommend").gameObject.SetActive(false);
				// The slot's frame state follows the item's quality.
				equipHandler.SetState(eData.equip_Info.quality);
				itemgo.transform.FindChild("level").gameObject.GetComponent<UILabel>().enabled = true;
				// Shows the item's use level; for example, use_level 30 gives Lv.30.
				itemgo.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + eData.equip_Info.use_level;

				Transform itemSkillIconTransform = itemUnder.transform.FindChild(equipPos);
				itemSkillIconTransform.gameObject.SetActive(true);
				//设置装备图片		
				itemSkillIconTransform.GetComponent<UISprite>().spriteName = eData.equip_Info.skill_icon;

				// Lights one star per refine step. Refine 2 turns on star1 and star2 and hides
				// star3, and values of 3 or more light all three.
				for (int i = 1; i <= 3; i++)
				{
					GameObject star = itemgo.transform.FindChild("star/star" + i).gameObject;
					if (i <= eData.equipNet.refine)
					{
						star.SetActive(true);
					}
					else
					{
						star.SetActive(false);
					}
				}
				// An empty slot already carries an add or recommend marker, so no replacement is
				// looked for.
				if (nullEquipHasAddBtn || nullEquipHasRecommend)
				{
					return;
				}
				//推荐替换装备
				List<EquipRecommentData> recommentData = new List<EquipRecommentData>();
				List<EquipRecommentData> emptyData = new List<EquipRecommentData>();
				// Fills recommentData with candidate replacements for this item on this hero.
				LocalUserData.GetInstance().mPlayerPackageData.GetRecommentEquip(eData, GetRoleData(), ref recommentData, ref emptyData, true);
				if (0 < recommentData.Count)
				{
					// Any candidate of type eHeroWear gives this slot an add icon and blocks
					// ShowRecommend. Otherwise the slot may still become an upgrade candidate.
					bool bHeroNeed = false;
					for (int i = 0; i < recommentData.Count; i++)
					{
						if (recommentData[i].type == HeroWearEquipType.eHeroWear)
						{
							bHeroNeed = true;
							break;
						}
					}
					if (bHeroNeed)
					{
						itemgo.transform.FindChild("AddIcon").gameObject.SetActive(true);
						equipHasAddBtn = true;
					}
					else
					{
						if (NextEquipCanUse(eData))
						{
							// Dictionary.Add throws ArgumentException if this EquipData is already
							// a key; the dictionary is cleared at the start of each ReFreshEquip.
							reCommendDic.Add(eData, itemgo);
						}
					}
				}
				else
				{
					itemgo.transform.FindChild("AddIcon").gameObject.SetActive(false);
					if (NextEquipCanUse(eData))
					{
						reCommendDic.Add(eData, itemgo);
					}
				}
			}
		}

		/// <summary>
		/// Fetches the next equipment by id + 1. It qualifies only if it is marked available and
		/// its use_level does not exceed the hero's level; for example, next use_level 40 with hero
		/// level 35 gives false.
		/// </summary>
		private bool NextEquipCanUse(EquipData ed)
		{
			EquipData nextEd = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(ed.equip_Info.id + 1);
			if (nextEd.equip_Info.available == 0)
			{
				return false;
			}
			if (nextEd.equip_Info.use_level > GetRoleData().cardListData.level)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// The recommend and add markers exclude each other on a slot: showing the recommend marker
		/// hides the add icon.
		/// </summary>
		private void isShowRecommend(GameObject item)
		{
			item.transform.FindChild("Recommend").gameObject.SetActive(true);
			item.transform.FindChild("AddIcon").gameObject.SetActive(false);
		}


		protected void UpdateUI()
		{

			// Requires a non-empty source list. The current tab's frame is cast to
			// RoleAttribBaseFrame and given this frame's page before the content redraw, so the
			// tab shows the same hero.
			if (null == mRoleSrcList || 0 >= mRoleSrcList.Count)
			{
				Logger.Assert(false, " UpdateUI SrcList RoleData! ");
				return;
			}

			RoleAttribBaseFrame tab = (RoleAttribBaseFrame)this.curTab.GetFrame();
			tab.Page = this.page;
			ReFreshContent();
		}
		/// <summary>
		/// Once the prefab has loaded, the source list is rebuilt so page lookups have data.
		/// </summary>
		public override void OnLoadAssetFinished(string name, AssetRef asset)
		{
			base.OnLoadAssetFinished(name, asset);
			//update RoleDataSrcList; order by page list;

			ReFreshSrcList();
		}
		/// <summary>
		/// The source list is the battle team, with page gaps padded by FillLack.
		/// </summary>
		protected override void ReFreshSrcList()
		{
			base.ReFreshSrcList();
			// update from 相关英雄背包list
			roleSrcList = Formula_cs.GetBattleTeam();
			FillLack(roleSrcList);
		}
		/// <summary>
		/// Expects the list sorted by ascending page and uses the last item's page as the page
		/// count, so that afterwards index i holds page i + 1.
		/// </summary>
		private void FillLack(List<RoleData> aRoleSrcList)
		{
			if (null == aRoleSrcList || 0 >= aRoleSrcList.Count)
			{
				Logger.LogWarning(" BattleTeam is null!!!");
				return;
			}

			List<int> lackIndexList = new List<int>();
			RoleData roleData = null;

			int countPage = aRoleSrcList[aRoleSrcList.Count - 1].page;
			int index = 0;
			// Walks pages 1 to countPage and advances index only on a match. For example, pages
			// [1, 3] give countPage 3; page 2 is missing at i = 1, so lackIndexList is [1].
			for (int i = 0; i < countPage; ++i)
			{
				roleData = aRoleSrcList[index];
				if (roleData.page != i + 1)
				{
					lackIndexList.Add(i);
				}
				else
				{
					++index;
				}
			}

			// Inserting in ascending order lets each null push later items into place: [p1, p3]
			// becomes [p1, null, p3], and [p3] with gaps 0 and 1 becomes [null, null, p3].
			foreach (var item in lackIndexList)
			{
				aRoleSrcList.Insert(item, null);
			}

			// clear
			lackIndexList.Clear();
		}

		/// <summary>
		/// 装备按钮点击
		/// </summary>
		public void OnEquipClick(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// command carries the slot pos as text, which is parsed below.
			if (string.IsNullOrEmpty(command))
			{
				return;
			}
			int pos = -1;
			int.TryParse(command, out pos);
			if (pos == -1)
			{
				return;
			}

			// Each slot has its own unlock feature, found by offsetting from eEquipmentPos1; for
			// example, pos 3 checks eEquipmentPos1 + 2.
			if (false == UICommonUtil.UnlockNewFeature(EHomeFeature.eEquipmentPos1 + pos - 1, true))
			{
				return;
			}

			curSelectedEdata = null;
			// The items at this slot for this hero's card id decide which frame opens, and the
			// first one becomes the selected equipment.
			List<IPackageItem> itemList = LocalUserData.GetInstance().mPlayerPackageData.GetSamePosEquip((EequipType)pos, GetRoleData().cardListData.id, false);
			cardEquipment.equipIndex = pos;
			if (null != itemList && itemList.Count > 0)
			{
				curSelectedEdata = (EquipData)itemList[0].GetData();

				ControlEqiupFrame controlFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
				controlFrame.mEData = curSelectedEdata;
				// Slots 5 and 6 use the treasure package; slots 1 to 4 use the equipment package.
				if (pos > 4)
				{
					controlFrame.packType = EPlayerPackageType.eTreasure;
				}
				else
				{
					controlFrame.packType = EPlayerPackageType.eEquipment;
				}

				controlFrame.controlType = EControlFrameType.eFromAttr;

				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlEquipFrame);
			}
			else
			{
				ControlNoneEquip controlFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlNoneEquip) as ControlNoneEquip;

				// For an empty slot, the frame opens with eFromAttr when the bag has a fitting
				// item and with eFromList otherwise.
				if (0 < LocalUserData.GetInstance().mPlayerPackageData.GetSomeEquipTypeAll((EequipType)pos, -1, true, GetRoleData().cardListData.level).Count)
				{
					controlFrame.controlType = EControlFrameType.eFromAttr;
				}
				else
				{

					controlFrame.controlType = EControlFrameType.eFromList;
				}

				controlFrame.mPosFilter = pos;
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlNoneEquip);
			}
		}

		void OnQuickEquip(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Quick equip acts on the role of the current page through EquipTools, as does quick
			// unequip below.
			EquipTools.GetInstance().TakeOnEquipFast(GetRoleData());
		}
		void OffQuickEquip(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			EquipTools.GetInstance().TakeOffEquipFast(GetRoleData());
		}

		private void OnStrengthenOk()
		{
		}

		public RoleData GetRoleData()
		{
			// Returns null while the source list is empty; otherwise returns the role of the
			// current Page.
			if (null == mRoleSrcList || 0 >= mRoleSrcList.Count)
				{ return null; }
			return GetRoleListRoleData(Page);
		}
		public EquipData GetEquipData()
		{
			return curSelectedEdata;
		}

		private void ShowEquipmentLockText()
		{
			// 装备背包位置
			if (UICommonUtil.UnlockNewFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos1, false))
			{
				GetRoot().transform.Find("Item/Item1/EquipmentLock").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.Find("Item/Item1/AddIcon").gameObject.SetActive(false);
			}

			if (UICommonUtil.UnlockNewFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos2, false))
			{
				GetRoot().transform.Find("Item/Item2/EquipmentLock").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.Find("Item/Item2/AddIcon").gameObject.SetActive(false);
			}

			if (UICommonUtil.UnlockNewFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos3, false))
			{
				GetRoot().transform.Find("Item/Item3/EquipmentLock").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.Find("Item/Item3/AddIcon").gameObject.SetActive(false);
			}

			if (UICommonUtil.UnlockNewFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos4, false))
			{
				GetRoot().transform.Find("Item/Item4/EquipmentLock").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.Find("Item/Item4/AddIcon").gameObject.SetActive(false);
			}
		}

		//显示下一种进化信息
		private void ShowEvolveInfo(bool show_icon = true)
		{
			// Skipped for frame types 2 and 3, as in ReFreshEquip.
			if (frameType == 2 || frameType == 3)
			{
				return;
			}
			if (GetRoot() == null) { return; }
			RoleData role_data = GetRoleListRoleData(page);
			int quality = role_data.cardListData.quality;
			int grade = role_data.cardListData.grade;
			bool is_evolve_max = Formula_cs.CardQualityNGradeMax(role_data);
            

            // At the top quality and grade the whole evolve block is hidden. Otherwise it shows
            // the next step's material, owned count, required count and gold.
            if (is_evolve_max)
			{
				GetRoot().transform.Find("EvolveInfo").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.Find("EvolveInfo").gameObject.SetActive(true);
				card_advance_info_data evolve_info = Formula_cs.GetAdvanceInfoFormDic(role_data.cardListData.card_id, quality, grade);
				// When show_icon is false, the current material icon is kept; the refresh paths
				// after an evolve pass false.
				if (show_icon)
				{
					Transform tran = GetRoot().transform.Find("EvolveInfo/Material_Icon1");
					if (null != tran)
					{
						// GetComponentsInChildren also returns tran itself, hence the child !=
						// tran check. The array is taken before the new icon is built, so the new
						// icon is not destroyed.
						foreach (Transform child in tran.GetComponentsInChildren<Transform>())
						{
							if (null != child && child != tran)
							{
								Object.Destroy(child.gameObject);
							}
						}

						// Each handler below builds one icon under tran at local z -60. The first
						// handles card data: it returns for material and equipment types and
						// builds an icon only for soul cards.
						Formula_cs.GetItemDataByID(evolve_info.item1, (obj) =>
							{
								all_cards_info_data acid = (all_cards_info_data)obj;
								int item_type = acid.card_type;

								if (item_type == (int)EPackageItemType.eMaterial ||
									item_type == (int)EPackageItemType.eEquip)
								{
									return;
								}

								itemInfo ii = new itemInfo();
								ii.num = 0;

								if (item_type == (int)EPackageItemType.eSoulCard)
								{
									GameObject soulCard = UICommonUtil.MakeSoulCard(acid, ii.num, tran.gameObject,true);
									soulCard.transform.Find("Label").gameObject.GetComponent<UILabel>().enabled = false;
									soulCard.transform.localPosition = new Vector3(0, 0, -60);
									soulCard.transform.localScale = Vector3.one;
								}
							},
							(obj) =>	// 装备
							{
								itemInfo icon = new itemInfo();
								icon.item_id = evolve_info.item1;
								icon.type = (byte)EPackageItemType.eEquip;

								GameObject equip = UICommonUtil.MakeEquipCardSquare(icon, tran.gameObject);
								equip.transform.FindChild("Label").gameObject.SetActive(false);
								equip.transform.localPosition = new Vector3(0, 0, -60);
								equip.transform.localScale = Vector3.one;
							},
							(obj) =>	// 符文
							{
								GameObject rune = UICommonUtil.MakeRuneSquareCard(evolve_info.item1, 0, tran.gameObject, true);
								rune.transform.FindChild("Label").gameObject.SetActive(false);
								rune.transform.localPosition = new Vector3(0, 0, -60);
								rune.transform.localScale = Vector3.one;
							},
							(obj) => // 碎片
							{
								itemInfo ii2 = new itemInfo();
								ii2.item_id = evolve_info.item1;
								ii2.type = (byte)EPackageItemType.eEquip;
								ii2.num = 0;
								GameObject eqfrag = UICommonUtil.MakeEquipFragSquare(ii2, tran.gameObject) ;
								eqfrag.transform.localPosition = new Vector3(0, 0, -60);
							},
							(obj) =>	// 道具
							{
								GameObject item = UICommonUtil.MakeItemSquareCard(evolve_info.item1, 0, tran.gameObject,UICommonUtil.EIconSizeType.big);
								item.transform.localPosition = new Vector3(0, 0, -60);
							},
							(obj) =>	// 材料
							{
								GameObject materialsg = UICommonUtil.MakeMaterialSquare(evolve_info.item1, 0, tran.gameObject);
								materialsg.transform.localPosition = new Vector3(0, 0, -60);
							},
							(obj) =>	// 要魂力
							{
								GameObject materialsg = UICommonUtil.MakeMaterialSquare(evolve_info.item1, 0, tran.gameObject);
								materialsg.transform.localPosition = new Vector3(0, 0, -60);
							}
							, null);
					}
				}

				// num is how many of the material the hero counts toward evolving. The bar is num
				// / num1; for example, 12 of 30 gives 0.4, and the float cast avoids integer
				// division.
				int num = Formula_cs.GetEvolveMaterialNum(evolve_info.item1, role_data);

				GetRoot().transform.Find("EvolveInfo/Exp/text1").gameObject.GetComponent<UILabel>().text = num.ToString();
				GetRoot().transform.Find("EvolveInfo/Exp/text3").gameObject.GetComponent<UILabel>().text = evolve_info.num1.ToString();
				GetRoot().transform.Find("EvolveInfo/Exp/Progress Bar").gameObject.GetComponent<UIProgressBar>().value = num / (float)evolve_info.num1;
				GetRoot().transform.Find("EvolveInfo/UpdateExpend/gold_num").gameObject.GetComponent<UILabel>().text = evolve_info.gold.ToString();

			}
		}

		//检查能否进化
		private bool CanEvolve(bool evolve = true)
		{
			// Checks, in order, the max quality, gold, material count and the hero's level for the
			// next quality. With evolve false it only tests, without the max, gold and level
			// prompts.
			RoleData role_data = GetRoleListRoleData(page);
			int quality = role_data.cardListData.quality;
			int grade = role_data.cardListData.grade;
			bool is_max = Formula_cs.CardQualityNGradeMax(role_data);

			if (is_max)
			{
				if (evolve)
				{
					ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eCardQualityMax);
				}
				return false;
			}

			card_advance_info_data evolve_info = Formula_cs.GetAdvanceInfoFormDic(role_data.cardListData.card_id, quality, grade);

			// For example, a cost of 5000 gold with 4000 owned opens the buy-gold prompt and
			// returns false.
			int gold = evolve_info.gold;
			if (gold > LocalUserData.GetInstance().userListData.gold)
			{
				if (evolve)
				{
					UICommonUtil.OnBuyGoldByMode();
				}
				return false;
			}

			int num = Formula_cs.GetEvolveMaterialNum(evolve_info.item1, role_data);
			if (num < evolve_info.num1)
			{
				ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughRune);
				return false;
			}

			// Evolve advances only the local quality and grade copies. The level needed for that
			// next quality is then compared with the hero's level.
			Formula_cs.Evolve(ref quality, ref grade);
			int needLevel = Formula_cs.GetCardLevelLimitForEvolve(quality);
			if (role_data.cardListData.level < needLevel)
			{
				if (evolve)
				{
					MessageBox.Show(MLangMgr.Inst().GetTextById(50008, new string[] { needLevel.ToString() }), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
				}
				return false;
			}

			// On success, MessageEvolve snapshots the old card data and force and writes the new
			// quality and grade to the role. Gold and materials are then deducted locally, before
			// SendAgreement contacts the server.
			if (evolve)
			{
				MessageEvolve();
				LocalUserData.GetInstance().userListData.gold -= gold;
				Formula_cs.MinusEvolveMaterialNum(evolve_info.item1, role_data, evolve_info.num1);
			}
			return true;
		}
		public void MessageEvolve()
		{
			RoleData roleData = GetRoleListRoleData(page);
			// The old copy is taken before Evolve changes the role, so the result frame can show
			// values from before and after.
			card_list_data oldCardListData = new card_list_data();
			Formula_cs.ValueCopy(roleData.cardListData, oldCardListData);
			int oldforce = Formula_cs.GetPlayerRoleDataForce(roleData, true, true, false);
			MessageEvolve m_frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMessageEvolve) as MessageEvolve;
			m_frame.roleData = roleData;
			m_frame.oldData = oldCardListData;
			m_frame.oldForce = oldforce;
			int quality = roleData.cardListData.quality;
			int grade = roleData.cardListData.grade;

			Formula_cs.Evolve(ref quality, ref grade);
			roleData.cardListData.quality = quality;
			roleData.cardListData.grade = grade;
			// ReFreshRoleData fills diffCardListData, which SetDataSrc hands to the
			// property-change display that FlyPropertyChange later plays.
			card_list_data diffCardListData = new card_list_data();
			Formula_cs.ReFreshRoleData(roleData, ref diffCardListData);
			SetDataSrc(diffCardListData);
			m_frame.name = roleData.roleHeroInfo.role_name;
			m_frame.newData = new card_list_data();
			Formula_cs.ValueCopy(roleData.cardListData, m_frame.newData);
			m_frame.newForce = Formula_cs.GetPlayerRoleDataForce(roleData, true, true, false);
		}
		public void SendAgreement()
		{
			RoleData roleData = GetRoleListRoleData(page);
			// The screen stays blocked until the reply arrives. An OK code shows the
			// eMessageEvolve modal prepared by MessageEvolve, and any other code is dispatched as
			// a nethint event.
			UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
			var requestObj = new ZensaRix.NetWork.CTSevolution();
			requestObj.Target_id = roleData.cardListData.id;
			SocketClient.ShareInstance().SendMsg(requestObj, (jd) =>
			{
				var cS2C = new ZensaRix.NetWork.STCevolution();

				cS2C.Parse(jd);
				UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
				if (cS2C.code == ZensaRix.NetWork.ErrorCode.OK)
				{
					GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eMessageEvolve);
                }
				else
				{
					EventSystem.Instance().DispatchEvent("nethint", cS2C.code);
				}
			});
		}
		public void updataUIbySucceed()
		{
			// Redraws the panel with the evolved data, plays the property change set by
			// SetDataSrc, and keeps the current material icon.
			ReFresh();
			updataUI_Hero();
			TabWidgetFact.GetInstance().Widgets.ReFreshSomething();
			FlyPropertyChange();
			ShowEvolveInfo(false);
			UpdateUI();
			Transform tran = GetRoot().transform.Find("effect");
			if (tran != null)
			{
				Event_TowerOrRoleLevelupOrEvolve myevent = new Event_TowerOrRoleLevelupOrEvolve();
				myevent.effect_name = "UI/Effect/Fx_CardEquipment_effect_evolve.prefab";
				myevent.root_transform = tran;
				// The effect event is marked as not hero UI when the ePropInfoConl frame is
				// active.
				if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.ePropInfoConl, false))
				{
					myevent.isHeroUI = false;
				}
				IEventFactory.GetInstance().SendEvent(myevent);
			}
		}
		public override void OnEventRefreshUICB()
		{
			// Refreshes the hero display of the frame registered as eTabFrameBaseImple rather than
			// this instance, then the evolve info and content.
			TabFrameBaseImpl tabFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTabFrameBaseImple) as TabFrameBaseImpl;
			if (tabFrame == null)
			{ return; }
			tabFrame.updataUI_Hero();
			ShowEvolveInfo(false);
			UpdateUI();
		}

		/// <summary>
		/// 进化
		/// </summary>
		/// <param name="go"></param>
		/// <param name="obj"></param>
		/// <param name="command"></param>
		private void OnClickOk_evolve(GameObject go, System.Object obj, string command)
		{
			// Runs in this order: unlock check, CanEvolve (which applies the change locally),
			// reminder update, UI redraw, and then the server request.
			if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroEvolve, true))
			{
				return;
			}

			if (!CanEvolve())
			{
				// 不能进化
				return;
			}
			RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleEvolve, new RoleRemindParam(GetRoleListRoleData(Page)), root.transform.FindChild("EvolveInfo/UpdateBtn/RemindRoot").gameObject);
			updataUIbySucceed();
			SendAgreement();
		}

		//查看当前卡牌掉落
		public void OnShowDropInfo(GameObject go, System.Object obj, string command)
		{
			// Opens the drop info for item1, the material the next evolve step needs.
			RoleData role_data = GetRoleListRoleData(page);
			int quality = role_data.cardListData.quality;
			int grade = role_data.cardListData.grade;
			card_advance_info_data evolve_info = Formula_cs.GetAdvanceInfoFormDic(role_data.cardListData.card_id, quality, grade);
			CardDropInfoFrame frame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardDropInfoFrame);
			frame.SetDropInfo(evolve_info.item1);
			GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardDropInfoFrame);
		}
		/// <summary>
		/// 设置 数据源;
		/// </summary>
		public void SetDataSrc(object diffCardList )
		{
			// ChangePropertyMono is found once under the root and then cached for
			// FlyPropertyChange.
			if( null == changeProperty)
			{
				changeProperty		= GetRoot().GetComponentInChildren( typeof( ChangePropertyMono ) ) as ChangePropertyMono;
			}
			Logger.Assert( null != changeProperty
				," RoleAttribBaseFrame  SetDataSrc  ChangePropertyMono is Null! ");
			
			if( null != changeProperty)
			{
				changeProperty.SetDataSrc( diffCardList );
			}
		}

		public void FlyPropertyChange()
		{
			// Does nothing until SetDataSrc has found the component.
			if( null == changeProperty )
			{ return;}
			changeProperty.BeginShow();
		}
		///切换灵魂链
		private void ShowSoul()
		{
			// Hides the equipment slots and the evolve info.
			GetRoot().transform.Find("Item").gameObject.SetActive(false);
			GetRoot().transform.Find("EvolveInfo").gameObject.SetActive(false);
		}
		int IFrameWithEquipInfo.GetSelectedFormId()
		{
			// Explicit interface member that forwards to the base GetSelectedFormId.
			return GetSelectedFormId();
		}
	}
}
