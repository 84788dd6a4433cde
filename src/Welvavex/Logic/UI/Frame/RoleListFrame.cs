/*
 * Builds a scrolling grid of hero cards and hero fragments for a card list screen, and can also
 * work as a picker that hands the chosen items back to whoever opened it. OnActive subscribes
 * click handlers to GUIEventMgr slots, resets sort and filter, and calls ChangeItemList.
 * ChangeItemList clears the shared sorted lists in LocalUserData and adds every item again through
 * AddItem, each with a draw callback. Each draw callback writes an event id and a string message,
 * usually a list position, onto the item's BtnMonoHandler. That message comes back through the
 * matching handler to open a detail screen, send a summon request or change the selection. The
 * opener tunes the screen through GetID, isDown, show_alone, the selection limit and the public
 * callbacks, and OnDeactive removes the subscriptions and resets GetID and isDown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Role.CoDef;
using ZensaRix.UI;
using ZensaRix.MLan;
using static ZensaRix.Db.card_list;
using static ZensaRix.Db.rune_info;
using Welvavex.Logic.UData;
using Welvavex.Logic.NewbieGuide;
using ZensaRix.NetWork;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Fields such as selected, canCallList and index are instance state that every rebuild and
    /// click handler reads and writes, so the handlers assume the list on screen was built by the
    /// last ChangeItemList call.
    /// </summary>
    public class RoleListFrame : ListFrameBase
    {
        #region Enum 列表界面存在的相关状态

        /// <summary>
        /// The answer from onSelectItemCheckCB in MultiSelect. eFalse leaves the tapped item as it
        /// is, eTrue toggles its selected flag, and eUnCertain leaves the flag alone but remembers
        /// the item until NotifyUncertainItem settles it.
        /// </summary>
        public enum ESelectState
        {
            eFalse,
            eTrue,
            eUnCertain,
        }
        //相关状态
        public enum EFrameState
        {
            /// <summary>
            /// GetID holds one of these values and decides which cards ReFreshTabContent lists.
            /// Only eRoleListBase also adds the fragment sections, while eRoleBattle,
            /// eRoleHPRecover and eRoleEnergyRecover narrow the owned cards by team membership or
            /// by battle status.
            /// </summary>
            eRoleListBase,
            eRoleBattle,
            eFaith,
            eRoleHPRecover,
            eRoleEnergyRecover,
        }

        /// <summary>
        /// eMax serves as the no-tab default for mShowTabAloneIdx and as the bound that GetTab
        /// checks against.
        /// </summary>
        public enum ETabIDx
        {
            eCard,
            eRole,
            eRune,
            eMax,
        }

        #endregion
        #region Constant Variables

        private const string prefab_SoldierCardPath = "UI/Prefab/Icon/Soldier_Card.prefab"; //士兵卡预设路径
        public const string prefab_WhiteCardPath = "UI/Prefab/Icon/White_Prefab.prefab";

        private const string textures_Common = "UI/Textures/Common/";
        private const string textures_Potrait = "UI/Textures/Potrait/";

        private const string prefab_SoulPath = "UI/Prefab/Icon/Soul_Prefab.prefab";
        private const string prefab_RunePath = "UI/Prefab/Icon/Rune_Card.prefab";
        /// <summary>
        /// The name Unity gives an instance of the Soul_Prefab. OnAddSoulNum compares the clicked
        /// object's name with it to tell a tap on the fragment card itself from a tap on its plus
        /// button.
        /// </summary>
        private const string soulPath = "Soul_Prefab(Clone)";
        #endregion

        #region  Delegate 代理
        public delegate void OnBackCB                                                   ();
        public delegate void OnCloseCB                                                  ();
        /// <summary>
        /// Decides how a tap in selection mode affects the item; the meaning of each answer is
        /// given on ESelectState.
        /// </summary>
        public delegate ESelectState OnSelectItemCheckCB                                (GridContentUserData selectedItem);
        public delegate void OnSelectFinish                                             (List<GridContentUserData> selected);
        /// <summary>
        /// Receives the limit when a new pick is refused; both callers ignore the returned bool.
        /// </summary>
        public delegate bool OnOverMaxNumSelectedCB                                     (int max);
        /// <summary>
        /// Called only through OnRefreshItem, so the take-off entry, the fragments and the soldier
        /// cards, which use other draw callbacks, never reach it.
        /// </summary>
        public delegate bool OnRefreshItemCB                                            (int tabIdx, GridContentUserData userData, GameObject itemGo);
        public delegate bool OnAddItemCB                                                (int tabIdx, string itemPrefabFile, GridContentUserData data);
        #endregion

        #region UI回调函数
        /// <summary>
        /// Optional hooks set by whoever opens this screen. Each call site checks for null first,
        /// so leaving one unset keeps the default behaviour.
        /// </summary>
        public OnBackCB                                                     onBackCB;
        public OnCloseCB                                                    onCloseCB;
        public OnSelectFinish                                               onSelectFinishCB;
        public OnRefreshItemCB                                              onRefreshItemCB;
        public OnAddItemCB                                                  onAddItemCB;
        public OnSelectItemCheckCB                                          onSelectItemCheckCB;
        public OnOverMaxNumSelectedCB                                       onOverMaxNumSelectedCB;
        #endregion
        #region 小界面数据
        /// <summary>
        /// Chooses the list mode read by ChangeItemList and ReFreshTabContent. Set it before the
        /// screen is shown, since OnDeactive puts it back to eRoleListBase.
        /// </summary>
        public EFrameState                                                  GetID;
        /// <summary>
        /// When true, ReFreshTabContent puts a take-off entry with page -1 at the head of the card
        /// list; OnDeactive clears it.
        /// </summary>
        public bool                                                         isDown;
        private ETabIDx                                                     mShowTabAloneIdx = ETabIDx.eMax;
        /// <summary>
        /// Summonable fragment items in the order they were drawn. RefreshCardSoulCallList empties
        /// it, OnRefreshCardSoulCall refills it, and OnClickCallCard indexes it with the tapped
        /// item's message.
        /// </summary>
        public List<CardSoulUserData>                                       canCallList = new List<CardSoulUserData>();
        /// <summary>
        /// Items picked in selection mode, passed to onSelectFinishCB on OK. MultiSelect rebuilds
        /// it from the grid, while OnShowAddSubBtn, NotifyUncertainItem and OnSubSoulNum add or
        /// remove single entries.
        /// </summary>
        public List<GridContentUserData>                                    selected = new List<GridContentUserData>();
        /// <summary>
        /// The item and game object from the last eUnCertain answer, kept so NotifyUncertainItem
        /// can set and redraw them later; an eFalse or eTrue answer clears the item.
        /// </summary>
        private GridContentUserData                                         currentUncertainItem;
        private GameObject                                                  currentUncertainGo;
        /// <summary>
        /// Selection mode flag: when it is set, card taps go to MultiSelect instead of opening the
        /// detail screen.
        /// </summary>
        private bool                                                        show_alone;
        private string                                                      listTitlePath = "Tittle/followTabLabel";
        private bool                                                        firstTime = true;

        #endregion
        public RoleListFrame(int id)
            : base(id)
        {
        }
        public ETabIDx showTabAloneIdx
        {
            get
            {
                return mShowTabAloneIdx;
            }
            set
            {
                mShowTabAloneIdx = value;
            }
        }
        /// <summary>
        /// Backed by the LocalUserData singleton, so the value is shared with anything else that
        /// reads it there; the setter writes only when the value changes.
        /// </summary>
        public int sortType
        {
            get
            {
                return LocalUserData.GetInstance().sortType;
            }

            set
            {
                if (value != LocalUserData.GetInstance().sortType)
                {
                    LocalUserData.GetInstance().sortType = value;
                }
            }
        }

        /// <summary>
        /// Stored the same way as sortType; the value is passed to the Formula_cs filter calls for
        /// both cards and fragments.
        /// </summary>
        public int filterType
        {
            get
            {
                return LocalUserData.GetInstance().filterType;
            }
            set
            {
                if (value != LocalUserData.GetInstance().filterType)
                {
                    LocalUserData.GetInstance().filterType = value;
                }
            }
        }
        /// <summary>
        /// A value of zero or below turns the limit off, since MultiSelect and OnShowAddSubBtn test
        /// it only when it is above zero.
        /// </summary>
        public int maxNumOfSelected
        {
            get
            {
                return mMaxNumOfSelected;
            }

            set
            {
                mMaxNumOfSelected = value;
            }
        }

        protected int                                                        mMaxNumOfSelected;
        /// <summary>
        /// The count checked against the limit. MultiSelect, OnShowAddSubBtn and OnSubSoulNum set
        /// it to selected.Count, ClearSelected zeroes it, and ResetNumSelected sets it directly.
        /// </summary>
        protected int                                                        mNumOfSelected;

        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override bool IsReleaseAfterDeactive()
        {
            return false;
        }
        protected override GUIAssetType.EAdaptType OnGetListContentAdapt()
        {
            return GUIAssetType.EAdaptType.EAT_LONG_EDGE;
        }
        /// <summary>
        /// The remind judge registered here is removed in OnDestroy, not in OnDeactive, so it stays
        /// registered while the screen is deactivated.
        /// </summary>
        public override void OnInitOnce()
        {
            base.OnInitOnce();
            RemindJudge.GetInstance().RegisterRemindJudge_RoleList();
			framePrefabFile = "UI/Prefab/Layer_Background/CardList.prefab";
        }
        /// <summary>
        /// Width of the large scrollbar sprite, read in OnActive. It stays 0 when ScrollBarBig/Fg
        /// is missing, and the scale then covers only the grid row.
        /// </summary>
        float sbarWidth;
        public override void CenterListerCamera()
        {
            base.CenterListerCamera();
            // The screen is scaled so that one full row plus the scrollbar fits the screen width.
            // Example: 4 cells of 200 at scale 1, plus a 40 scrollbar, on a 1680-pixel screen
            // gives a scale of 1680 / 840 = 2.
            float mWidgetW = gridGo.cellWidth * gridGo.maxPerLine * gridGo.transform.localScale.x + sbarWidth;
            float mScale = Screen.width / mWidgetW;
            // The uniform scale is set on the root's parent, so the whole frame grows or shrinks,
            // not only the grid.
            root.transform.parent.localScale = new Vector3(mScale, mScale, mScale);
            UIAnchor[] mAcnhors = root.GetComponentsInChildren<UIAnchor>(true);
            for (int i = 0; i < mAcnhors.Length; i++)
            {
                // Forcing Update makes the anchors reposition right away under the new scale.
                mAcnhors[i].SendMessage("Update");
            }
        }

        /// <summary>
        /// Running count of list entries that RefHeroAndCard uses to pad the last row;
        /// ChangeItemList sets it to 0 before the sections add to it.
        /// </summary>
        int index = 0;
        public override void OnActive()
        {
            base.OnActive();
            // Each subscription here has a matching removal in OnDeactive. Adding one without the
            // other would leave a handler firing after the screen closes and add a second copy on
            // the next activation.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] += OnCardList2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListBack] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListCardSelect] += OnCardSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardSoulSelect] += OnCardSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickZeroSoulCard] += OnCardZeroSoulSelect;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickSortBtn] += OnClickSortBtn;
            
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_OK] += OnClickOk;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedSoldierCard] += OnSoldierCardSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCallCard] += OnClickCallCard;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAddSoulNum] += OnAddSoulNum;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSubSoulNum] += OnSubSoulNum;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowAddSubBtn] += OnShowAddSubBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRnueGetWay] += OnRuneGetWay;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_FilterBtn] += OnClickFilterBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSortClose] += OnSortClose;
			GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
            
			// The scrollbar width must be read before ChangeItemList, because that call ends in
			// CenterListerCamera, which adds sbarWidth to the row width.
			Transform mSBigTrans = root.transform.FindChild("ScrollBarBig/Fg");
            if (mSBigTrans != null)
            {
                UISprite mBigSbar = mSBigTrans.gameObject.GetComponent<UISprite>();
                sbarWidth = mBigSbar.width;
            }
            // Each activation resets sort to 1 and filter to 0. Both are stored in LocalUserData,
            // shared with other screens.
            sortType = 1;
            filterType = 0;
            // The sort and filter popup labels are set from language text ids on each activation,
            // after the values above are reset.
            GetRoot().transform.Find("Banner/Sort/change_hero").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(910601);
            GetRoot().transform.Find("Banner/Filter/change_hero").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(910605);
            ChangeItemList();

            // Removing it in OnDeactive with a new delegate instance works because delegates
            // compare equal by target and method.
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(OnEventRefreshUICB);
            //提供给教学系统监听
			ZensaRix.Event.EventSystem.Instance().RegistEventListener(Welvavex.Logic.Util.EventNameDef.EVENT_NAME_NEWBIE_SOUL_LIST_LOADED, NewbieSoulListLoaded);

            RefresRemind();

            // Releases the eDelayCard wait block, the same block that OnClickCallCard raises while
            // it waits for the server.
            UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
        }
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] -= OnCardList2Home;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListBack] -= OnBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCardListCardSelect] -= OnCardSelect;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCardSoulSelect] -= OnCardSoulSelect;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickZeroSoulCard] -= OnCardZeroSoulSelect;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedSoldierCard] -= OnSoldierCardSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickSortBtn] -= OnClickSortBtn;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_OK] -= OnClickOk;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCallCard] -= OnClickCallCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eAddSoulNum] -= OnAddSoulNum;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSubSoulNum] -= OnSubSoulNum;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowAddSubBtn] -= OnShowAddSubBtn;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRnueGetWay] -= OnRuneGetWay;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList_FilterBtn] -= OnClickFilterBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSortClose] -= OnSortClose;
			GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(OnEventRefreshUICB);

            ZensaRix.Event.EventSystem.Instance().UnregistEventListener(Welvavex.Logic.Util.EventNameDef.EVENT_NAME_NEWBIE_SOUL_LIST_LOADED, NewbieSoulListLoaded);

            // The mode fields are reset, so the next opener starts from the plain list unless it
            // sets them again.
            GetID = EFrameState.eRoleListBase;
            isDown = false;
            // Popups are reset on deactivation, so stale sort or filter choices do not show on the
            // next open.
            GetRoot().transform.Find("Banner/Sort").GetComponent<UIPopupList>().value = null;
            GetRoot().transform.Find("Banner/Filter").GetComponent<UIPopupList>().value = null;
            GetRoot().transform.Find("Banner/Sort").GetComponent<UIPopupList>().Close();
            GetRoot().transform.Find("Banner/Filter").GetComponent<UIPopupList>().Close();
			base.OnDeactive();
		}

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            // Pairs with the registration in OnInitOnce.
            RemindJudge.GetInstance().UnRegisterRemindJudge_RoleList();
            base.OnDestroy();
        }

        public override void OnLoadAsset()
        {
			base.OnLoadAsset();
        }
        /// <summary>
        /// Shows or hides the remind dot on the first banner button, and does nothing when the root
        /// or the Remind child is missing. It is called on activation and after each sort change.
        /// </summary>
        private void RefresRemind()
        {
            if (null == GetRoot())
            {
                return;
            }
            Transform mT1 = GetRoot().transform.FindChild("Banner/BannerBtn1/Remind");
            if (null == mT1)
            {
                return;
            }

            // The remind dot shows only when the sort is not the default (1) and the army remind
            // is on.
            bool _metalShow = (sortType != 1);
            bool _heroshow = (RemindJudge.GetInstance().HomeArmyRemind(null) == 1);
            mT1.gameObject.SetActive(_metalShow && _heroshow);
        }

        /// <summary>
        /// Subscribed to EventRefreshUIAfterBuyCB in OnActive; with an empty body, a purchase does
        /// not rebuild the list.
        /// </summary>
        public void RefreshRes()
        {
        }

        /// <summary>
        /// Each entry's flag is cleared before the list is emptied, so grid items drawn afterwards
        /// show as unselected; the pending uncertain item is left as it is.
        /// </summary>
        public virtual void ClearSelected()
        {
            for (int i = 0, icnt = selected.Count; i < icnt; i++)
            {
                selected[i].selected = false;
            }
            selected.Clear();
            mNumOfSelected = 0;
        }
        /// <summary>
        /// Out-of-range indexes fall back to eCard.
        /// </summary>
        ETabIDx GetTab(int idx)
        {
            if (idx >= (int)ETabIDx.eMax)
            {
				return ETabIDx.eCard;
            }
            return (ETabIDx)idx;
        }

        /// <summary>
        /// Every item this class adds goes through here except soldier cards, which AddSoldierCard
        /// sends straight to base.AddItem.
        /// </summary>
        public override void AddItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback, bool isWaiting = false)
        {
            if (onAddItemCB != null)
            {
                // Note that sortType, not the tab, is passed as the first argument. Returning
                // false skips the item.
                if (!onAddItemCB(sortType, itemPrefabFile, data))
                {
                    return;
                }
            }
            base.AddItem(itemPrefabFile, data, callback, isWaiting);
        }
		
		/// <summary>
		/// Settles an item that onSelectItemCheckCB marked as uncertain. It does nothing if no such
		/// item is pending, and the item stays pending after this call.
		/// </summary>
		public void NotifyUncertainItem(bool confirm)
		{
			if (currentUncertainItem == null)
			{
				return;
			}

			currentUncertainItem.selected = confirm;
			// Redrawing through OnRefreshItem lets onRefreshItemCB see the new flag before the
			// default card drawing runs.
			OnRefreshItem(currentUncertainItem, currentUncertainGo);
			if (confirm)
            {
                // mNumOfSelected is not updated here.
                selected.Add(currentUncertainItem);
            }
		}

		/// <summary>
        /// 刷新未上阵列表
        /// </summary>
        #region RefHeroAndCard
        void RefHeroAndCard()
        {
			// The row width for the padding is fixed at 4 here and is not read from
			// gridGo.maxPerLine.
			int total = 4;
			// Pads the owned-card grid to a multiple of 4 columns. Example: 6 cards gives 4 - (6 %
			// 4) = 2 blank cells; 4 cards gives 0, which adds nothing; 2 cards gives 4 - 2 = 2.
			int rema = index <= total ? total - index : total - (index % total);
			//如果不是4的整数倍的话添加空元素
			if (total > rema)
			{
				// When index is 0, or any multiple of 4 above 4, rema comes out as 4 and this test
				// skips the padding, because the row is already complete. For index 4, rema is 0
				// and ShowNullGamobj adds nothing.
				ShowNullGamobj(rema);
			}
			// After padding, a separator row is added, followed by 3 more blank cells, so the
			// fragment list starts on a fresh row of four.
			rema = total - 1;
			ShowNullGamobj(rema, true);
			
			// Fragments that cannot be called yet, and heroes with no fragments, come after the
			// separator and its three blank cells.
			RefreshCardSoulList();
            if (LocalUserData.GetInstance().sortedSouList.Count <= 0)
            {
                // GameObject.Find returns only an active object with this name anywhere in the
                // scene, so this hides the first separator clone it finds.
                GameObject pobj = GameObject.Find("PSeparated(Clone)");
                if (pobj != null)
                {
                    pobj.SetActive(false);
                }
            }
        }
        #endregion

        #region 刷新
        /// <summary>
        /// A full rebuild; OnClickCallCard calls it after a successful summon.
        /// </summary>
        protected void ReFresh()
        {
            ChangeItemList();
        }

        /// <summary>
        /// The eMax defaults mean no quality or suit filter, and ChangeItemList passes none, so in
        /// these calls only filterType, applied in GetAllCardAfterSorted, narrows the list. Each
        /// owned card that passes every check is appended to sortedRoleList in list order.
        /// </summary>
        protected virtual void ReFreshTabContent(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            List<RoleData> mActedCard = new List<RoleData>();
            List<RoleData> mBattleRole = Formula_cs.GetBattleTeam();
            GetAllCardAfterSorted(ref mActedCard);

            if (isDown)
            {
                // The take-off entry has no roleData and is drawn by OnRefreshItemCard directly,
                // so onRefreshItemCB never sees it.
                UserDataForCardList udfc = new UserDataForCardList();
                udfc.page = -1;
                AddItem("UI/Prefab/Icon/TakeOffCard.prefab", udfc, OnRefreshItemCard);
            }
		    
            // index counts owned cards for the padding in RefHeroAndCard. It is raised by the full
            // count here, and lowered below for each card without has_card, so it is not reduced
            // for cards skipped by the battle, recovery or filter checks.
            index += mActedCard.Count;
			bool remove = false;
			int counter=0;
            for (int i = 0, icnt = mActedCard.Count; i < icnt; i++)
            {
                RoleData role = mActedCard[i];
				// In the battle picker, cards already in the battle team, and in eDott formation
				// cards with no HP left, are skipped.
				if (GetID == EFrameState.eRoleBattle)
				{
					remove = false;
					// In the eDott formation a card is dropped only when its status exists and
					// hero_hp is 0 or less; a card with no status is kept.
					if (LocalUserData.GetInstance().curFormationtype == FormationType.eDott)
					{
						CardBattleStatus _dD = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(role.cardListData.id);
						if (_dD != null && _dD.gForm.hero_hp <= 0)
						{
							remove = true;
						}
					}
	                // Team members are matched by card list id with a linear scan over the battle
	                // team.
	                for (int j = 0, jcnt = mBattleRole.Count; j < jcnt; j++)
	                {
	                    if (role.cardListData.id == mBattleRole[j].cardListData.id)
	                    {
							remove = true;
	                        break;
	                    }
	                }
					if (remove)
					{
						continue;
					}
				}

                // Only cards that have a status, and whose hero_hp is above 0 but not exactly 100,
                // are listed. Example: hp 40 is listed, while hp 100 or hp 0 is skipped.
                if (GetID == EFrameState.eRoleHPRecover)
                {
                    var card_battle_status = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(role.cardListData.id);
                    if (card_battle_status == null)
                    {
                        ZensaRix.Util.Logger.LogWarning("GetCardBattleStatus is Null by CardListId :" + role.cardListData.id);
						continue;
                    }
                    else if (100 == card_battle_status.gForm.hero_hp || 0 >= card_battle_status.gForm.hero_hp)
                    {
						continue;
                    }
                }
                else if (GetID == EFrameState.eRoleEnergyRecover)
                {
                    // For energy, a card is skipped when its status is missing, when energy is
                    // exactly 100, or when the hero is down with hero_hp 0 or less.
                    var card_battle_status = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(role.cardListData.id);
                    if (card_battle_status == null)
                    {
                        ZensaRix.Util.Logger.LogWarning("GetCardBattleStatus is Null by CardListId :" + role.cardListData.id);
						continue;
                    }
                    else if (100 == card_battle_status.gForm.energy || 0 >= card_battle_status.gForm.hero_hp)
                    {
						continue;
                    }
                }

                string prefab = string.Empty;
                int quality = role.cardListData.quality;
                int suit = role.cardInfoData.suits;
                // The quality and suit checks run only when a filter value other than eMax is
                // passed.
                if (filter_quality != EQuality.eMax)
                {
                    if (quality != (int)filter_quality)
                    {
						continue;
                    }
                }
                if (filter_suit != ESuit.eMax)
                {
                    if (suit != (int)filter_suit)
                    {
						continue;
                    }

                }
                // Cards not owned are not listed.
                if (role.cardListData.has_card == 0)
                {
					//没有获得的在列表中不出现
					index--;
                }
                else
                {
                    prefab = prefab_WhiteCardPath;

                    UserDataForCardList _ud = new UserDataForCardList();

                    _ud.roleData = role;
                    // page is the position among the cards actually added, so it matches the index
                    // in sortedRoleList and is sent as the click message.
                    _ud.page = counter;
                    counter++;

                    //这里添加在sortedRoleList的目的是保存排序好的卡片数据，方便系统换将等功能使用
                    //此处请勿删除！
                    LocalUserData.GetInstance().sortedRoleList.Add(role);

                    // Drawn through OnRefreshItem, so an onRefreshItemCB set by the opener can
                    // take over the drawing.
                    AddItem(prefab, _ud, OnRefreshItem);
                }
            }

            // The scrollbars are updated once, after all cards are added.
            GetRoot().transform.FindChild("ScrollView").GetComponent<UIScrollView>().UpdateScrollbars();
        }
        #endregion

        #region ShowNullGamobj
        /// <summary>
        /// rema小于隐藏的cardlist的个数
        /// </summary>
        /// <param name="rema"></param>
        public void ShowNullGamobj(int rema, bool isShow = false)
        {
            // Adds rema blank cells, and when isShow is true a single separator goes in first.
            // Example: rema 3 with isShow gives one separator and three blanks. The separator and
            // the first blank share one user data object. Blanks have no roleData, so
            // OnRefreshItemCard gives any blank with a BtnMonoHandler the same -1 click message as
            // the take-off entry.
            if (0 < rema)
            {
                for (int i = 0; i < rema; i++)
                {
					UserDataForCardList udfc = new UserDataForCardList();
					if (isShow)
					{
						isShow = false;
						AddItem("UI/Prefab/Layer_Background/PSeparated.prefab", udfc, OnRefreshItem);
					}
					AddItem("UI/Prefab/Layer_Background/DummyForRoleList.prefab", udfc, OnRefreshItem, true);
                }
            }
        }
        #endregion
        
        #region 得到排序之后的所有卡牌
        /// <summary>
        /// Virtual so that a subclass can supply another card set. Here Formula_cs fills actedRole
        /// using sortType and then narrows it with filterType.
        /// </summary>
        protected virtual void GetAllCardAfterSorted(ref List<RoleData> actedRole)
        {
            Formula_cs.GetAllCardListInfo(ref actedRole, sortType);
			Formula_cs.GetFilterCardListInfo(ref actedRole, filterType);
        }
        #endregion

        #region 刷新列表元素
        private void OnRefreshItem(GridContentUserData userData, GameObject itemGo)
        {
            if (onRefreshItemCB != null)
            {
                // Returning true means the callback drew the item itself, so the default card
                // drawing is skipped.
                if (onRefreshItemCB(sortType, userData, itemGo))
                {
                    return;
                }
            }

            OnRefreshItemCard(userData, itemGo);
        }

        #region 刷新卡片
        protected virtual void OnRefreshItemCard(GridContentUserData userData, GameObject itemGo)
        {
            UserDataForCardList udfc = userData as UserDataForCardList;
            RoleData role = udfc.roleData;
            if (role == null)
            {
                if (null == itemGo)
                {
                    return;
                }
                BtnMonoHandler _clickHandler = (BtnMonoHandler)itemGo.GetComponent(typeof(BtnMonoHandler));
                if (null != _clickHandler)
                {
                    _clickHandler.eventID = GUIFrameEventID.eCardListCardSelect;
                    // The take-off entry has no roleData and sends "-1", which the detail screen
                    // receives as its page.
                    _clickHandler.EventMsg = "-1";
                }
                return;
            }

            // From here on, the prefab must carry BtnMonoHandler, cardIcon and a Card child with
            // CardAttrAttachPicMono; only EquipUnderHandler and the star objects are null-checked.
            BtnMonoHandler _onClickHandler = (BtnMonoHandler)itemGo.GetComponent("BtnMonoHandler");
            _onClickHandler.eventID = GUIFrameEventID.eCardListCardSelect;
            cardIcon _icon = (cardIcon)itemGo.GetComponent(typeof(cardIcon));
            string names = MLangMgr.Inst().GetText(role.roleHeroInfo.role_name);
            int level = role.cardListData.grade;
            string grade = " + ";
            if (0 >= level)
            {
                grade = string.Empty;
            }

            _icon.army_name.text = names;
            _icon.army_name.color = Formula_cs.GetRoleNameColor(role.cardListData.quality);

            EquipUnderHandler _eqHandler = (EquipUnderHandler)itemGo.GetComponent(typeof(EquipUnderHandler));
            if (null != _eqHandler)
            {
                _eqHandler.SetState(role.roleHeroInfo.soldiers_career);
            }

            card_list_data _cardList = null;
            card_list_data Cd = new card_list_data();
            Formula_cs.ValueCopy(role.cardListData, Cd);
            Formula_cs.GetRoleDataEquipData(role, ref _cardList);
            Formula_cs.ProCardListProperty(Cd, _cardList);

            // The suit, number, portrait and force labels come straight from role; the portrait
            // uses the _L variant of the hero icon name.
            int suits = role.cardInfoData.suits;
            _icon.suit_icon_Up.spriteName = CardUtils.ConvertSuits4id(suits);
            _icon.suitnum_level_Num.text = Formula_cs.ConvertCardNumber(role.cardInfoData.number);
            _icon.Portrait.textureFileName = textures_Potrait + role.roleHeroInfo.icon_name + "_L";
            int force = Formula_cs.GetPlayerRoleDataForce(role, true, true);
            _icon.fight_text.text = force.ToString();

            _icon.title_level_Num.text = role.cardListData.level.ToString();
            int star = role.cardListData.star;
            string starId;
            // Hides stars from star5 downward. Example: star 3 hides star5 and star4; star 5 or
            // more hides none.
            for (int i = 0; i < (5 - star); i++)
            {
                starId = (5 - i).ToString();
                Transform star_object = itemGo.transform.FindChild("Card/star" + starId);
                if (null != star_object)
                {
                    star_object.gameObject.SetActive(false);
                }
            }
            // The click message is this card's position, which OnCardSelect passes on as the page
            // to the detail screen.
            itemGo.GetComponent<BtnMonoHandler>().EventMsg = "" + udfc.page;
            itemGo.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eCardListCardSelect;
            // The mask mirrors the item's selected flag, so redrawing after MultiSelect shows the
            // new state.
            _icon.SelectMask.SetActive(udfc.selected);
            itemGo.transform.Find("Card").GetComponent<CardAttrAttachPicMono>().SetInfo(role.cardListData.level,role.cardListData.star,
                                                                               role.cardListData.quality,role.cardListData.member_num,
                                                                               role.cardListData.grade);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleList,(new RoleRemindParam(role)),_icon.RemindRoot,false);
			// The item's grandparent holds the UIGrid, which is repositioned after every card
			// draw.
			itemGo.transform.parent.parent.GetComponent<UIGrid>().Reposition();
        }
        #endregion
        #endregion

        #region 卡片显示详情
        protected virtual void OnCardSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            // Card details are blocked while the call-hero guide step is active.
            if (LocalUserData.GetInstance().userListData.guide_id == Guide_CallHero.GUIDE_ID)
            {
                return;
            }
            // Convert.ToInt32 gives 0 for a null string and throws on text that is not a number;
            // the take-off entry's "-1" comes through as -1.
            int page = Convert.ToInt32(command);

            UIGridContent _grid = null;

            // In selection mode a click toggles the selection instead of opening details.
            if (show_alone)
            {
                MultiSelect(page, go);
                _grid = NGUITools.FindInParents<UIGridContent>(go);
                // The redraw calls OnRefreshItemCard directly, so onRefreshItemCB is not consulted
                // for the updated mask.
                OnRefreshItemCard(_grid.userData, go);                
            }
            else
            {
                TabCardEquipAttr _card = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
                _card.Page = page;
                _card.ContentType = TabCardEquipAttr.contentType_RoleListFrame;

                _card.cardEquipment.page = page;
                _card.cardEquipment.frameType = 0;

                // Frame type 0 is used for owned hero cards; both fragment handlers pass 2.
                _card.FrameType = 0;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip, true);               
            }
        }

        public virtual void EnableShowAlone()
        {
            show_alone = true;
        }

        public virtual void DisenableShowAlone()
        {
            show_alone = false;
        }

        void MultiSelect(int idxInList, GameObject go)
        {
            // The tapped object's direct parent must carry the UIGridContent, whereas OnCardSelect
            // searches all parents for it.
            UIGridContent _grid = go.transform.parent.GetComponent("UIGridContent") as UIGridContent;

            // Capacity check applies only when a new item is being selected and a maximum is set.
            // A new pick is refused once max items are selected, so at most max items can be picked.
            // Example: max 5 stops at 5.
            if (!_grid.userData.selected && mMaxNumOfSelected > 0)
            {
                // Deselecting is never blocked, because the test is skipped for an item that is
                // already selected. Example: with max 3 and 3 picked, tapping one of the three
                // still unselects it.
                if (mNumOfSelected >= mMaxNumOfSelected)
                {
                    if (onOverMaxNumSelectedCB != null)
                    {
                        onOverMaxNumSelectedCB(mMaxNumOfSelected);
                    }
                    return;
                }
            }

            if (onSelectItemCheckCB != null)
            {
                ESelectState _state = onSelectItemCheckCB(_grid.userData);
				// eFalse leaves the flag untouched and drops any earlier pending item.
				if (_state == ESelectState.eFalse)
				{
					currentUncertainItem = null;
				}
                else if (_state == ESelectState.eTrue)
                {
                    _grid.userData.selected = !_grid.userData.selected;
					currentUncertainItem = null;
                }
                else if (_state == ESelectState.eUnCertain)
                {
                    // eUnCertain does not change the flag, so the rebuild below leaves this item
                    // out of selected until NotifyUncertainItem confirms it.
                    currentUncertainItem = _grid.userData;
        			currentUncertainGo = go;
                }
            }
            else
            {
                // With no check callback, every tap simply toggles the flag.
                _grid.userData.selected = !_grid.userData.selected;
            }

            UIGrid _uiGrid = NGUITools.FindInParents<UIGrid>(go);
            
            // The selection is rebuilt from every grid child's flag, so selected follows the
            // on-screen order and holds no duplicates.
            selected.Clear();
            for (int i = 0, icnt = _uiGrid.transform.childCount; i < icnt; i++)
            {
                Transform item = _uiGrid.transform.GetChild(i);
                UIGridContent _grid2 = item.GetComponent("UIGridContent") as UIGridContent;
                if (_grid2.userData.selected)
                {
                    selected.Add(_grid2.userData);
                }
            }
            mNumOfSelected = selected.Count;
        }
        #endregion

        /// <summary>
        /// The live selected list is passed, not a copy, and unlike OnBack the selection is not
        /// cleared before leaving.
        /// </summary>
        private void OnClickOk(GameObject go, UnityEngine.Object Obj, string command)
        {
            if (onSelectFinishCB != null)
            {
                onSelectFinishCB.Invoke(selected);
            }
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnCardList2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            OnBack(go, obj, command);
        }

        /// <summary>
        /// onBackCB runs before ClearSelected, so it can still read the current selection.
        /// </summary>
        private void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            if (null != onBackCB)
            {
                onBackCB();
            }

            ClearSelected();
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        #region Filter Event
        private void OnClickFilterBtn(GameObject go, UnityEngine.Object obj, string command)
        {
            // The filter popup's message is used as the filter value as it is, whereas the sort
            // message is shifted by one; int.Parse throws on a message that is not a number.
            filterType = int.Parse(command);
            ChangeItemList();
            GetRoot().transform.Find("Banner/Filter").GetComponent<UIPopupList>().Close();
		}

		private void OnSortClose(GameObject go, UnityEngine.Object obj, string command)
		{
			// Opening one popup closes the other: a Sort message closes the Filter popup, and a
			// Filter message closes the Sort popup.
			if (command == "Sort")
			{
				GetRoot().transform.Find("Banner/Filter").GetComponent<UIPopupList>().Close();
			}
			if (command == "Filter")
			{
				GetRoot().transform.Find("Banner/Sort").GetComponent<UIPopupList>().Close();
			}
		}
            #endregion

        /// <summary>
        /// The default of 1 matches the sort that OnActive starts with. The remind refresh follows
        /// the rebuild because the remind dot depends on sortType.
        /// </summary>
        public void ResetTab(int tabS = 1)
        {
            sortType = tabS;
            ChangeItemList();
            RefresRemind();
        }

        private void OnClickSortBtn(GameObject go, UnityEngine.Object obj, string command)
        {
            int popupIndex = int.Parse(command);
            // The popup sends a 0-based index, while sortType is 1-based.
            int idx = popupIndex + 1;
            // Example: the first popup entry, index 0, sets sortType 1, the default.
            ResetTab(idx);
			GetRoot().transform.Find("Banner/Sort").GetComponent<UIPopupList>().Close();
        }

        #region 改变界面
        void ChangeItemList()
        {
            ReSetListerGo();
            // The sorted lists are cleared before each rebuild, because ReFreshTabContent and
            // RefreshCardSoulList append to them and other screens read them by position.
            LocalUserData.GetInstance().sortedRoleList.Clear();
            LocalUserData.GetInstance().sortedSouList.Clear();
            index = 0;
            // State value 0 is eRoleListBase. Only the plain list shows the summonable fragments
            // before the cards and the other fragments after them.
            if ((int)EFrameState.eRoleListBase == GetID)
            {
                RefreshCardSoulCallList();
            }
            ReFreshTabContent();
            // The same mode test as above, written against the enum's integer value.
            if (GetID == (int)EFrameState.eRoleListBase)
            {
                RefHeroAndCard();
            }
            CenterListerCamera();
        }
        #endregion

        private void OnCardSoulSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            // Identical to OnCardZeroSoulSelect except for the event that reaches it: both open
            // the detail screen with frame type 2 and the tapped item's message as the page.
            int page = Convert.ToInt32(command);

            TabCardEquipAttr _tCard = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
            _tCard.Page = page;
            _tCard.ContentType = TabCardEquipAttr.contentType_RoleListFrame;
            _tCard.cardEquipment.page = page;
            _tCard.cardEquipment.frameType = 2;
            _tCard.FrameType = 2;

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip, true);
        }

        #region 点击碎片列表
        private void OnCardZeroSoulSelect(GameObject go, UnityEngine.Object obj, string command)
        {
            int page = Convert.ToInt32(command);

            TabCardEquipAttr _tCard = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
            _tCard.Page = page;
            _tCard.ContentType = TabCardEquipAttr.contentType_RoleListFrame;
            _tCard.cardEquipment.page = page;
            _tCard.cardEquipment.frameType = 2;
            _tCard.FrameType = 2;

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip, true);
        }
        #endregion

        #region 召唤卡牌

        private void OnClickCallCard(GameObject go, UnityEngine.Object obj, string command)
        {
            // int.Parse throws on a message that is not a number, and reading canCallList throws
            // on an index past its end.
            int idx = int.Parse(command);
            // The command is the index into canCallList. That list is filled in
            // OnRefreshCardSoulCall in the same counter order given by _bData.i.
            RoleData rd = canCallList[idx].cardSoulData;
            int needSoul = Formula_cs.SoulNeedForCall(rd);
            // The fragment count and ownership are changed locally before the server reply. If the
            // reply is not OK, the change is undone.
            var prevHasCard = rd.cardListData.has_card;
            // Example: with 30 pieces and 20 needed, soul_num drops to 10 and has_card becomes 1
            // at once; a failed reply puts back 30 and the earlier has_card value.
            rd.cardListData.soul_num -= needSoul;
            rd.cardListData.has_card = 1;
            CTSunite _CTSObj = new CTSunite();
            _CTSObj.Target_id = rd.cardListData.id;

            // Input is blocked until the reply arrives, and both branches of the reply callback
            // release the block.
            UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
            SocketClient.ShareInstance().SendMsg(_CTSObj, delegate(JsonObject jd)
            {
                STCunite _stc = new STCunite();
                _stc.Parse(jd);
                // Only on success are the result shown and the list rebuilt. ReFresh then moves
                // the hero from the fragments into the owned cards.
                if (_stc.code == ErrorCode.OK)
                {
                    BtnMonoHandler.SetLastClickTime();

                    NoviceTeachingCardFrame _cSframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eNoviceTeachingCard) as NoviceTeachingCardFrame;
                    // The summoned hero is shown in a modal in show mode before the list is
                    // rebuilt.
                    _cSframe.rd = rd;
                    _cSframe.is_show_mode = true;
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eNoviceTeachingCard);


                    // The rebuild clears canCallList and the sorted lists, so indexes from before
                    // the summon no longer apply.
                    ReFresh();
                }
                else
                {
                    rd.cardListData.soul_num += needSoul;
                    rd.cardListData.has_card = prevHasCard;
                }
                UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
            }
            );
        }

        /// <summary>
        /// Adds only fragments that can be called now and whose hero is not yet owned. The rest go
        /// to RefreshCardSoulList.
        /// </summary>
        private void RefreshCardSoulCallList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            // Unlike RefreshCardSoulList, this adds nothing to sortedSouList or zero_souls, so
            // these items are reached through the eCallCard message rather than by position in
            // those lists.
            string prefab = String.Empty;
            int quality = 0;
            int suit;

            List<RoleData> data = new List<RoleData>();
            Formula_cs.GetAllCardSoulListInfo(ref data);
 			Formula_cs.GetFilterCardListInfo(ref data, filterType);
            // canCallList is cleared here and refilled when the items are drawn by
            // OnRefreshCardSoulCall.
            canCallList.Clear();

			int counter = 0;
			foreach (RoleData currentRole in data)
            {
                // Fragments that cannot be called yet are left for RefreshCardSoulList.
                if (!Formula_cs.CardCoundBeCalled(currentRole))
                {
                    continue;
                }
				// Callable fragments also advance index, so they take part in the grid padding
				// even though they are listed before the owned cards.
				index++;
                // index is raised before this ownership check, so a callable fragment of an owned
                // hero counts toward the padding but is not drawn. Example: 3 callable fragments,
                // 1 of them owned, raise index by 3 and draw two items.
                if (currentRole.cardListData.has_card == 1)
                {
                    continue;
                }

                CardSoulUserData _bData = new CardSoulUserData();
                _bData.cardSoulData = currentRole;

                quality = currentRole.cardListData.quality;
                suit = currentRole.cardInfoData.suits;
                if (filter_quality != EQuality.eMax)
                {
                    if (quality != (int)filter_quality)
                    {
                        continue;
                    }
                }
                if (filter_suit != ESuit.eMax)
                {
                    if (suit != (int)filter_suit)
                    {
                        continue;
                    }
                }

                prefab = prefab_SoulPath;
				_bData.i = counter;

				counter++;

                AddItem(prefab, _bData, OnRefreshCardSoulCall);
            }
        }
        #endregion

        #region 更新符文列表
        void RefreshRuneList()
        {
			foreach (KeyValuePair<int, RuneListData> _kv in LocalUserData.GetInstance().runeListDatasDic)
			{
				UserDataForRune _udr = new UserDataForRune();
				_udr.runeData = _kv.Value;
				if (0 < _kv.Value.runeListData.num)
				{
					AddItem(prefab_RunePath, _udr, OnRefreshRuneItem);
				}
			}
        }
        #endregion

        #region 卡牌碎片
        #region 刷新列表
        /// <summary>
        /// Lists fragments that cannot be called yet, then the hero cards that have zero fragments.
        /// page and i continue one counter, so clicks map into zero_souls and sortedSouList.
        /// </summary>
        private void RefreshCardSoulList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            string prefab = String.Empty;
            int quality = 0;
            int suit;

            List<RoleData> data = new List<RoleData>();
            List<CardZeroSoulUserData> _zeroCards = new List<CardZeroSoulUserData>();
            Formula_cs.GetAllCardSoulListInfo(ref data);

            Formula_cs.GetFilterCardListInfo(ref data, filterType);
            // GetZeroSoulCards gathers the heroes with no fragments from the same filtered data;
            // they are listed after the regular fragments.
            Formula_cs.GetZeroSoulCards(ref _zeroCards, data, filterType);
            // zero_souls is cleared here, while sortedSouList was already cleared by
            // ChangeItemList; both lists then receive the same entries in the same order.
            LocalUserData.GetInstance().zero_souls.Clear();
            int counter = 0;
            foreach (RoleData currentRole in data)
            {
                // Callable fragments were already listed before the cards, and owned heroes are
                // skipped.
                if (Formula_cs.CardCoundBeCalled(currentRole))
                {
                    continue;
                }
                if (currentRole.cardListData.has_card == 1)
                {
                    continue;
                }

                CardSoulUserData _bData = new CardSoulUserData();
                _bData.cardSoulData = currentRole;

                quality = currentRole.cardListData.quality;
                suit = currentRole.cardInfoData.suits;

                if (filter_quality != EQuality.eMax)
                {
                    if (quality != (int)filter_quality)
                    {
                        continue;
                    }
                }
                if (filter_suit != ESuit.eMax)
                {
                    if (suit != (int)filter_suit)
                    {
                        continue;
                    }
                }

                prefab = prefab_SoulPath;
                _bData.i = counter;
                LocalUserData.GetInstance().zero_souls.Add(currentRole);
                counter++;

                //这里添加在sortedSouList的目的是保存排序好的卡牌碎片数据，方便点击进入卡牌详情的时候使用
                //此处请勿删除！
                LocalUserData.GetInstance().sortedSouList.Add(currentRole);
                AddItem(prefab, _bData, OnRefreshCardSoul);
            }
            foreach (CardZeroSoulUserData _cSUD in _zeroCards)
            {
                // The zero-fragment items continue the counter, so their pages follow the last
                // regular fragment. Example: 5 regular fragments take pages 0 to 4, and the first
                // zero-fragment hero gets 5.
                _cSUD.page = counter;
                RoleData currentRole = Formula_cs.GetRoleDataByCardInfo(_cSUD._data, 0, 1);
                LocalUserData.GetInstance().zero_souls.Add(currentRole);
                counter++;

                prefab = prefab_SoulPath;
                LocalUserData.GetInstance().sortedSouList.Add(currentRole);
                AddItem(prefab, _cSUD, OnRefreshZeroCardSoul);
            }

            //提供给教学系统监听
			ZensaRix.Event.EventSystem.Instance().DispatchEvent(Welvavex.Logic.Util.EventNameDef.EVENT_NAME_NEWBIE_SOUL_LIST_LOADED, null);
        }
        #endregion
        /// <summary>
        /// Draws a hero that has no fragments. The count always reads 0 / needed, and the selection
        /// mask, the count labels and the plus and minus buttons are hidden.
        /// </summary>
        private void OnRefreshZeroCardSoul(GridContentUserData userData, GameObject itemGo)
        {
            CardZeroSoulUserData _cZsUD = userData as CardZeroSoulUserData;

            _cZsUD.go = itemGo;

            BtnMonoHandler _clickHandler = (BtnMonoHandler)itemGo.GetComponent("BtnMonoHandler");
            _clickHandler.EventMsg = "" + _cZsUD.page;
            _clickHandler.eventID = GUIFrameEventID.eClickZeroSoulCard;

            cardIcon _icon = (cardIcon)itemGo.GetComponent("cardIcon");
            string names = MLangMgr.Inst().GetText(_cZsUD._data.name);
            _icon.army_name.text = names;

            int suit = _cZsUD._data.suits;
            _icon.suit_icon_Up.spriteName = CardUtils.ConvertSuits4id(suit);
            _icon.suitnum_level_Num.text = Formula_cs.ConvertCardNumber(_cZsUD._data.num);
            _icon.Portrait.textureFileName = textures_Potrait + Formula_cs.GetRoleInfo(_cZsUD._data.hero_id).icon_name + "_L";

            //显示卡牌样式的花色
            string suitResName = string.Empty;
            // Suits 1 to 4 pick a gray suit sprite; any other value leaves the sprite name empty.
            // The other fragment draws use the same mapping.
            if (suit == 1)
            {
                suitResName = "dimond_gray";
            }
            else if (suit == 2)
            {
                suitResName = "club_gray";
            }
            else if (suit == 3)
            {
                suitResName = "heart_gray";
            }
            else if (suit == 4)
            {
                suitResName = "spade_gray";
            }

            Transform mCardQualitySprite = itemGo.transform.FindChild("Card/level_icon");
            if (null != mCardQualitySprite)
            {
                UISprite mUiSprite = mCardQualitySprite.gameObject.GetComponent<UISprite>();
                mUiSprite.spriteName = suitResName;
            }

            int nowNumber = 0;
            int needNumber = Formula_cs.SoulNeedForCall(_cZsUD._data.card_id);
            _icon.title_soul_num.text = nowNumber.ToString() + " / " + needNumber.ToString();
            _icon.SelectMask.SetActive(false);
            _icon.ButtonMinus.SetActive(false);
            _icon.ButtonPlus.SetActive(false);
            _icon.select_num.enabled = false;
            _icon.select_num_x.enabled = false;
            _icon.card_under.SetActive(false);
        }
        /// <summary>
        /// Draws a summonable fragment. The click message starts as the card list id with the
        /// detail event, and is switched to the item's counter value with eCallCard when the
        /// fragment can be called.
        /// </summary>
        private void OnRefreshCardSoulCall(GridContentUserData userData, GameObject itemGo)
        {
            CardSoulUserData _cSUD = userData as CardSoulUserData;

            BtnMonoHandler _clickHandler = (BtnMonoHandler)itemGo.GetComponent("BtnMonoHandler");
            // RefreshCardSoulCallList adds only callable fragments, so this id is kept only if
            // callability changed between building and drawing.
            _clickHandler.EventMsg = _cSUD.cardSoulData.cardListData.id.ToString();
            _clickHandler.eventID = GUIFrameEventID.eCardSoulSelect;
            string names = MLangMgr.Inst().GetText(_cSUD.cardSoulData.roleHeroInfo.role_name);

            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = names;

            int suit = _cSUD.cardSoulData.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit);
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(_cSUD.cardSoulData.cardInfoData.number);
        
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = textures_Potrait + _cSUD.cardSoulData.roleHeroInfo.icon_name + "_L";

            //显示卡牌样式的花色
            string suitResName = string.Empty;
            if (suit == 1)
            {
                suitResName = "dimond_gray";
            }
            else if (suit == 2)
            {
                suitResName = "club_gray";
            }
            else if (suit == 3)
            {
                suitResName = "heart_gray";
            }
            else if (suit == 4)
            {
                suitResName = "spade_gray";
            }

            Transform mCardQualitySprite = itemGo.transform.FindChild("Card/level_icon");
            if (null != mCardQualitySprite)
            {
                UISprite mUiSprite = mCardQualitySprite.gameObject.GetComponent<UISprite>();
                mUiSprite.spriteName = suitResName;
            }

			if (Formula_cs.CardCoundBeCalled(_cSUD.cardSoulData))
			{
				itemGo.transform.FindChild("SelectMask").gameObject.SetActive(true);
				itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_can_summon");
				itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);
				_clickHandler.EventMsg = _cSUD.i.ToString();
				_clickHandler.eventID = GUIFrameEventID.eCallCard;
				_cSUD.go = itemGo;
				// Because items are added here as they are drawn, canCallList holds only items the
				// grid has drawn; OnClickCallCard looks up the tapped index in it.
				canCallList.Add(_cSUD);
				// The guide uses the last summonable fragment drawn as the one to point at.
				Guide_CallHero.CALL_HERO_INDEX = _cSUD.i;

				RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSoul2Hero,null,itemGo.transform.FindChild("RemindRoot").gameObject,false);
			}
            int nowNumber = _cSUD.cardSoulData.cardListData.soul_num;
            int needNumber = Formula_cs.SoulNeedForCall(_cSUD.cardSoulData.cardListData.card_id);
            itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = nowNumber.ToString() + " / " + needNumber.ToString();
            UISlider _progressBar = itemGo.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();

            // needNumber is assumed non-zero; if it were zero, the float division would give
            // infinity or NaN rather than throw.
            _progressBar.value = (float)nowNumber / needNumber;


            itemGo.transform.FindChild("card_under").gameObject.SetActive(false);
        }
        /// <summary>
        /// Relays the soul-list-loaded event as an Event_NewbieSoulListLoaded sent through
        /// IEventFactory.
        /// </summary>
        private void NewbieSoulListLoaded(ZensaRix.Event.EventBase __event)
        {
			Welvavex.Logic.Util.Event_NewbieSoulListLoaded e = new Welvavex.Logic.Util.Event_NewbieSoulListLoaded();
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(e);
        }

        private void OnRefreshRuneItem(GridContentUserData userData, GameObject itemGo)
        {
			UserDataForRune _udr = userData as UserDataForRune;
			string _fn = "UI/Textures/ItemIcon/Rune_";
			rune_info_data _rId = Formula_cs.GetRuneInfo(_udr.runeData.runeInfoData.id);
			string _name = UtilForFrame.GetSuitsResName((ESuit)_rId.suits);
			_fn += _name + ".png";
			
			itemGo.transform.FindChild("Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = _fn;
			itemGo.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = _udr.runeData.runeListData.num.ToString();
			itemGo.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(_rId.name);
			itemGo.GetComponent<BtnMonoHandler>().EventMsg = "" + _udr.runeData.runeInfoData.id.ToString();
        }

        /// <summary>
        /// Draws a fragment in one of three ways. An owned hero shows the count alone under a
        /// has-card mask, a callable fragment shows the summon mask and switches the tap to
        /// eCallCard, and any other fragment shows the progress bar with no mask. The count
        /// controls start hidden until OnShowAddSubBtn shows them.
        /// </summary>
        private void OnRefreshCardSoul(GridContentUserData userData, GameObject itemGo)
        {
            CardSoulUserData _cSUD = userData as CardSoulUserData;

            BtnMonoHandler _clickHandler = (BtnMonoHandler)itemGo.GetComponent("BtnMonoHandler");
            _clickHandler.eventID = GUIFrameEventID.eCardSoulSelect;
            _clickHandler.EventMsg = _cSUD.i.ToString();

            string names = MLangMgr.Inst().GetText(_cSUD.cardSoulData.roleHeroInfo.role_name);
            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = names;

            int suit = _cSUD.cardSoulData.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit);

            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(_cSUD.cardSoulData.cardInfoData.number);
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = textures_Potrait + _cSUD.cardSoulData.roleHeroInfo.icon_name + "_L";

            //显示卡牌样式的花色
            string suitResName = string.Empty;
            if (suit == 1)
            {
                suitResName = "dimond_gray";
            }
            else if (suit == 2)
            {
                suitResName = "club_gray";
            }
            else if (suit == 3)
            {
                suitResName = "heart_gray";
            }
            else if (suit == 4)
            {
                suitResName = "spade_gray";
            }

            Transform mCardQualitySprite = itemGo.transform.FindChild("Card/level_icon");
            if (null != mCardQualitySprite)
            {
                UISprite mUiSprite = mCardQualitySprite.gameObject.GetComponent<UISprite>();
                mUiSprite.spriteName = suitResName;
            }

			if (_cSUD.cardSoulData.cardListData.has_card == 1)
			{
                itemGo.transform.FindChild("SelectMask").gameObject.SetActive(true);
                itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_has_card");
                itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);


                int nowNumber = _cSUD.cardSoulData.cardListData.soul_num;
                itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = nowNumber.ToString();
            }
            else
            {
				if (Formula_cs.CardCoundBeCalled(_cSUD.cardSoulData))
			    {
				    itemGo.transform.FindChild("SelectMask").gameObject.SetActive(true);
                    itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_can_summon");
				    itemGo.transform.FindChild("title/flag").gameObject.SetActive(true);
				    _clickHandler.EventMsg = _cSUD.i.ToString();
				    _clickHandler.eventID = GUIFrameEventID.eCallCard;
				    _cSUD.go = itemGo;
				    Guide_CallHero.CALL_HERO_INDEX = _cSUD.i;
			    }
			    else
			    {
				    itemGo.transform.FindChild("SelectMask").gameObject.SetActive(false);
			    }

                int nowNumber = _cSUD.cardSoulData.cardListData.soul_num;
                int needNumber = Formula_cs.SoulNeedForCall(_cSUD.cardSoulData.cardListData.card_id);
                UISlider _slider = itemGo.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                // Example: 12 of 20 pieces sets the bar to 0.6.
                _slider.value = (float)nowNumber / needNumber;
                itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = nowNumber.ToString() + " / " + needNumber.ToString();
            }

            itemGo.transform.FindChild("ButtonMinus").gameObject.SetActive(false);
            itemGo.transform.FindChild("ButtonPlus").gameObject.SetActive(false);
            itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
            itemGo.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = false;
            itemGo.transform.FindChild("card_under").gameObject.SetActive(false);
        }
        #endregion

        #region 刷新并绘制士兵卡单元
        private void RefreshSoldierCardList(EQuality filter_quality = EQuality.eMax, ESuit filter_suit = ESuit.eMax)
        {
            GetRoot().transform.Find("FiltrateBtn").gameObject.SetActive(false);
            string prefab = prefab_SoldierCardPath;

            List<SoldierCardData> data = new List<SoldierCardData>();
            Formula_cs.GatAllSoldierCardListInfo(ref data);

            foreach (SoldierCardData currentCard in data)
			{
        		SoldierCardUserData _sData = new SoldierCardUserData();
                _sData.soldierCardData = currentCard;
			    // Soldier cards with zero count are not shown.
			    if (_sData.soldierCardData.num == 0)
			    {
				    continue;
			    }
                AddSoldierCard(prefab, _sData, OnRefreshSoldierCard);
			}
        }

        #endregion

        #region 添加单张士兵卡
        /// <summary>
        /// Goes straight to base.AddItem, so onAddItemCB never sees soldier cards.
        /// </summary>
        public void AddSoldierCard(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }
        #endregion

        #region 客户端卡片方法10

        #region 更新士兵卡
        /// <summary>
        /// The click message is the soldier id got from the card id, which OnSoldierCardSelected
        /// parses.
        /// </summary>
        private void OnRefreshSoldierCard(GridContentUserData userData, GameObject itemGo)
        {
            SoldierCardUserData _sData = userData as SoldierCardUserData;
            BtnMonoHandler _clickHandler = (BtnMonoHandler)itemGo.GetComponent("BtnMonoHandler");
            _clickHandler.eventID = GUIFrameEventID.eSelectedSoldierCard;
            _clickHandler.EventMsg = Formula_cs.GetSoldierId(_sData.soldierCardData.id).ToString();

            itemGo.transform.FindChild("army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(_sData.soldierCardData.id).role_name);
            itemGo.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = _sData.soldierCardData.num.ToString();
            ((UITextureWrap)itemGo.transform.FindChild("Portrait").gameObject.GetComponent("UITextureWrap")).textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(_sData.soldierCardData.id).icon_name);
        }
        #endregion
        private void OnSoldierCardSelected(GameObject go, UnityEngine.Object obj, string command)
        {
            // An empty message is reported and ignored, since int.Parse would throw on it.
            if (string.IsNullOrEmpty(command))
            {
                ZensaRix.Util.Logger.Assert(false, "clickSoldierCard eventMsg : " + command + " wrong word!");
                return;
            }

            // The parsed id is given to CardDropInfoFrame, which is then shown as a modal.
            int id = int.Parse(command);
            CardDropInfoFrame cFrame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardDropInfoFrame);
            cFrame.SetDropInfo(id);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eCardDropInfoFrame);
        }
        #endregion

        private void SetTitleText(string tabText)
        {
        }

        #region 选择单项
		private void OnShowAddSubBtn(GameObject go, UnityEngine.Object obj, string command)
        {
			// Handles the first tap on a fragment in count mode. The tapped object's parent must
			// hold the UIGridContent, and items whose data is not CardSoulUserData are ignored.
			UIGridContent _grid = go.transform.parent.GetComponent("UIGridContent") as UIGridContent;

			// Only fragments with at least one piece can be selected for count adjustment.
			if (_grid != null && _grid.userData as CardSoulUserData != null && 0 < (_grid.userData as CardSoulUserData).cardSoulData.cardListData.soul_num)
	        {
                if (!_grid.userData.selected && mMaxNumOfSelected > 0)
                {
                    // The same capacity rule as in MultiSelect: a new pick is refused once count
                    // reaches the maximum.
                    if (mNumOfSelected >= mMaxNumOfSelected)
                    {
                        if (onOverMaxNumSelectedCB != null)
                        {
                            onOverMaxNumSelectedCB(mMaxNumOfSelected);
                        }
                        return;
                    }
                }

	            // From here the card switches into count mode: the plus and minus buttons show,
	            // the count labels are enabled, and the buttons' events are wired.
	            go.transform.FindChild("ButtonMinus").gameObject.SetActive(true);
	            go.transform.FindChild("ButtonPlus").gameObject.SetActive(true);
	            go.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = true;
	            go.transform.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = true;
	            BtnMonoHandler bMinus = (BtnMonoHandler)go.transform.FindChild("ButtonMinus").gameObject.GetComponent("BtnMonoHandler");
	            bMinus.eventID = GUIFrameEventID.eSubSoulNum;
	            BtnMonoHandler bPlus = (BtnMonoHandler)go.transform.FindChild("ButtonPlus").gameObject.GetComponent("BtnMonoHandler");
	            bPlus.eventID = GUIFrameEventID.eAddSoulNum;
	            BtnMonoHandler btngo = (BtnMonoHandler)go.gameObject.GetComponent("BtnMonoHandler");
	            // After the first tap, further taps on the card itself add one piece.
	            btngo.eventID = GUIFrameEventID.eAddSoulNum;
				go.transform.FindChild("SelectMask").gameObject.SetActive(true);
				go.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(70004);
	            // The flag is set even when the card was already selected. soulNum is not changed,
	            // so the count label keeps its last value.
	            _grid.userData.selected = true;
				// FreshSelectedContent returns true if the card is already in selected, so
				// duplicates are not added.
				if (!FreshSelectedContent(_grid.userData as CardSoulUserData))
				{
					selected.Add(_grid.userData);
				}
                mNumOfSelected = selected.Count;
	        }
        }

		private void OnAddSoulNum(GameObject go, UnityEngine.Object obj, string command)
	    {
	    	UIGridContent _grid;
			// The event can come from the card itself or from its plus button, which sits one
			// level deeper, so the grid is looked up at a different depth.
			if (go.name.Equals(soulPath))
			{
				 _grid = go.transform.parent.GetComponent("UIGridContent") as UIGridContent;
			}
			else
			{ 
				 _grid = go.transform.parent.parent.GetComponent("UIGridContent") as UIGridContent;
			}
			CardSoulUserData _cSUD = _grid.userData as CardSoulUserData;

	        // soulNum is capped at the number of pieces the player owns.
	        if (_cSUD.soulNum < _cSUD.cardSoulData.cardListData.soul_num)
	        {
	            // Example: with 3 pieces and soulNum 3 the tap changes nothing; with soulNum 2 it
	            // becomes 3 and the label shows 3.
	            ++_cSUD.soulNum;
			    if (go.name.Equals(soulPath))
			    {
                    go.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = _cSUD.soulNum.ToString();
				}
				else
				{
                    go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = _cSUD.soulNum.ToString();
				}
	        }
			// Runs whether or not the count changed, keeping the matching selected entry equal to
			// this data.
			FreshSelectedContent(_cSUD);
	    }

		/// <summary>
		/// Copies soulNum onto the matching selected entry, matched by card id. It returns false
		/// for null or when no entry matches.
		/// </summary>
		private bool FreshSelectedContent(CardSoulUserData aSoulData)
		{
			if (aSoulData == null)
			{
				return false;
			}

			bool _isChange = false;
			CardSoulUserData _csud = null;
			// All entries are scanned with no early exit, so every matching entry is updated;
			// entries that are not fragments are skipped.
			foreach (GridContentUserData _g in selected)
			{
				_csud = _g as CardSoulUserData;
				if (_csud == null)
				{
					continue;
				}
				if (_csud.cardSoulData.cardListData.id == aSoulData.cardSoulData.cardListData.id)
				{
					_isChange = true;
					_csud.soulNum = aSoulData.soulNum;
				}
			}

			return _isChange;
		}

		private void OnSubSoulNum(GameObject go, UnityEngine.Object obj, string command)
        {
			// This handler expects the minus button, which sits two levels below the grid content.
			UIGridContent _grid = go.transform.parent.parent.GetComponent("UIGridContent") as UIGridContent;
			CardSoulUserData _cSUD = _grid.userData as CardSoulUserData;

            // Example: soulNum 1 becomes 0 and the card stays selected, showing 0; a further tap
            // takes it to -1, which is clamped to 0 and deselects the card.
            _cSUD.soulNum--;
            // Going below zero deselects the card and hides the buttons. The card tap is then set
            // back to eShowAddSubBtn, so it can be picked again.
            if (_cSUD.soulNum < 0)
            {
                _cSUD.soulNum = 0;
                _grid.userData.selected = false;
            	selected.Remove(_grid.userData);
            	mNumOfSelected = selected.Count;
				go.transform.parent.FindChild("ButtonMinus").gameObject.SetActive(false);
	            go.transform.parent.FindChild("ButtonPlus").gameObject.SetActive(false);
				go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;
				go.transform.parent.FindChild("title/select_num_x").gameObject.GetComponent<UILabel>().enabled = false;
				BtnMonoHandler bSub = (BtnMonoHandler)go.transform.parent.FindChild("ButtonMinus").gameObject.GetComponent("BtnMonoHandler");
				// The hidden buttons get eNone, so they raise no count events.
				bSub.eventID = GUIFrameEventID.eNone;
				BtnMonoHandler bAdd = (BtnMonoHandler)go.transform.parent.FindChild("ButtonPlus").gameObject.GetComponent("BtnMonoHandler");
				bAdd.eventID = GUIFrameEventID.eNone;
				BtnMonoHandler btngo = (BtnMonoHandler)go.transform.parent.gameObject.GetComponent("BtnMonoHandler");
				btngo.eventID = GUIFrameEventID.eShowAddSubBtn;

				// The mask returns to its base look: has-card text for owned heroes, hidden
				// otherwise; the summon mask is not restored here.
				if (_cSUD.cardSoulData.cardListData.has_card == 1)
				{
					go.transform.parent.FindChild("SelectMask").gameObject.SetActive(true);
					go.transform.parent.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_has_card");
				}
				else
				{
					go.transform.parent.FindChild("SelectMask").gameObject.SetActive(false);
				}
            }
            else
            {
                go.transform.parent.FindChild("title/select_num").gameObject.GetComponent<UILabel>().text = _cSUD.soulNum.ToString();
            }
			FreshSelectedContent(_cSUD);
		}

		/// <summary>
		/// Sets the count that the limit is checked against without touching selected. The next
		/// MultiSelect, OnShowAddSubBtn or deselect in OnSubSoulNum resets it to selected.Count.
		/// </summary>
		public void ResetNumSelected(int i = 0)
		{
			mNumOfSelected = i;
		}	
        #endregion

        #region 客户端卡片方法13

        #region 符文打开获取来源索引
        private void OnRuneGetWay(GameObject go, UnityEngine.Object obj, string command)
        {
            // Same drop info flow as OnSoldierCardSelected but without the empty-message check, so
            // an empty message makes int.Parse throw.
            int page = int.Parse(command);
            CardDropInfoFrame cFrame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardDropInfoFrame);
            cFrame.SetDropInfo(page);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eCardDropInfoFrame);
        }
        #endregion
        #endregion

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back key leaves the screen the same way as the home button, including
            // onBackCB and clearing the selection.
            OnCardList2Home(null, null, string.Empty);
        }
    }
}
