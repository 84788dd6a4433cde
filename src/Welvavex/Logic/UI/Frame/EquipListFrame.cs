/*
 * Shows the player's package as a tabbed grid of cards for props, equipment, drawings and
 * materials, opens a detail frame when a card is clicked, and offers a quick-sell mode that marks
 * cards, totals their price and sends one sell request to the server. OnActive registers the event
 * handlers and calls ResetTab, which binds each pack type to a tab callback; LazyFresh then
 * switches to CurPackType so that tab's callback runs. Each callback sets CurPackType, updates the
 * capacity labels, leaves quick-sell and rebuilds the grid. Each card's refresh callback writes an
 * index or id into its BtnMonoHandler.EventMsg, and the click handlers parse that string back as
 * their command. The handlers share curSelectedIdx, equipListData (aligned with equipment card
 * pages) and quickSellDic, and OnDeactive undoes the registrations and resets the per-visit state.
 */
using System;
using System.Collections.Generic;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Time;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Frame;
using Welvavex.Logic.Story;
using ZensaRix.Event;
using ZensaRix.MLan;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    using CoDef = Welvavex.Logic.Role.CoDef;
	/// <summary>
	/// Grid frame for package items; it implements IFrameNeedLazyFresh through LazyFresh and
	/// IFrameWithEquipInfo through GetRoleData, GetSelectedFormId and GetEquipData.
	/// </summary>
	public class EquipListFrame : ListFrameBase, IFrameNeedLazyFresh, IFrameWithEquipInfo
    {
        public enum ESortType
        {
            eMax,
        }

        /// <summary>
        /// Result type of OnSelectItemCheckCB; eUnCertain goes with currentUncertainItem, whose
        /// final state NotifyUncertainItem sets.
        /// </summary>
        public enum ESelectState
        {
            eFalse,
            eTrue,    // 1 << 0,
            eUnCertain,   // 1 << 1,
        }

        /// <summary>
        /// mShowTabAloneIdx starts at eMax.
        /// </summary>
        public enum ETabIDx
        {
            eNone,
            eEquip,
            eFragment,
            eMax,
        }

        /// <summary>
        /// Returning false from this callback makes the AddItem override skip the item; the int
        /// argument is tab.mCurTabIndex.
        /// </summary>
        public delegate bool OnAddItemCB(int tabIdx, string itemPrefabFile, GridContentUserData data);
        public delegate void OnBackCB();
        public delegate void OnCloseCB();
        public delegate bool OnOverMaxNumSelectedCB(int max);
        public delegate bool OnRefreshItemCB(int tabIdx, GridContentUserData userData, GameObject itemGo);
        public delegate void OnSelectFinish(List<GridContentUserData> selected);
        public delegate ESelectState OnSelectItemCheckCB(GridContentUserData selectedItem);
        public delegate void OnSortItemCB(ref List<RoleData> items);

        public OnBackCB onBackCB;
        public OnCloseCB onCloseCB;
        public OnSelectFinish onSelectFinishCB;
        public OnRefreshItemCB onRefreshItemCB;
        public OnAddItemCB onAddItemCB;
        public OnSelectItemCheckCB onSelectItemCheckCB;
        public OnOverMaxNumSelectedCB onOverMaxNumSelectedCB;
        /// <summary>
        /// When true at activation, OnActive hides every banner tab button; OnDeactive sets it back
        /// to false.
        /// </summary>
        public bool isBack;
        /// <summary>
        /// OnDeactive resets this to 0.
        /// </summary>
        public int treaTab;
        public OnSortItemCB onSortItemCB;
        /// <summary>
        /// CommonTab whose mCurTabIndex holds an EPlayerPackageType cast to int; the remove and
        /// update handlers compare incoming event types against it.
        /// </summary>
        public CommonTab tab = new CommonTab();
        /// <summary>
        /// Items chosen in selection flows; ClearSelected clears each item's selected flag before
        /// emptying the list.
        /// </summary>
        public List<GridContentUserData> selected = new List<GridContentUserData>();

        /// <summary>
        /// Cached with FrameRecover on activation so the frame can be restored; GetRewardTab
        /// records the banner index here, the material and drawing click handlers record the
        /// clicked command, and ResetTab reads and clears isNeedSetTab.
        /// </summary>
        private EquipFrameData recoverFrame = new EquipFrameData();
        private EquipListFrame.ETabIDx mShowTabAloneIdx = EquipListFrame.ETabIDx.eMax;
        /// <summary>
        /// Item and grid object waiting for NotifyUncertainItem to confirm or reject the selection.
        /// </summary>
        private GridContentUserData currentUncertainItem;
        private GameObject currentUncertainGo;
        protected int mMaxNumOfSelected;
        protected int mNumOfSelected;
        private ESortType mSortType;
        private bool isShowTabAllow = false;
        private bool quickSellState;
        private int quickSellMoney;
        /// <summary>
        /// mListState exposes this; eSelect makes an equipment click equip the item instead of
        /// opening its detail frame, and OnDeactive sets it back to eNone.
        /// </summary>
        private EEquipListState listState = EEquipListState.eNone;
        /// <summary>
        /// Other frame that GetSelectedFormId delegates to; while null that method returns 0.
        /// </summary>
        private IFrameWithEquipInfo equipTab;
        /// <summary>
        /// Last clicked position, -1 for none. For the equipment list it is an index into
        /// equipListData; the other click handlers store their parsed command here, and RemoveItem
        /// uses it as the grid position to delete.
        /// </summary>
        private int curSelectedIdx = -1;
        /// <summary>
        /// Sentinel written into EventMsg of an equipment card that has no data;
        /// OnSelectedStateSelect treats it as a request to take the current equipment off.
        /// </summary>
        private const int TakeOffCode = -999;
        public const int SoldierCardType = 7;  // 试用士兵
        public const int RuneCardType = 6;     // 试用符文
        /// <summary>
        /// {0} is filled with the quality string from UtilForFrame.GetQualityStr to pick the
        /// equipment card prefab.
        /// </summary>
        private string prefab_EquipItem = "UI/Prefab/Icon/EquipItem_{0}.prefab";
        /// <summary>
        /// Both filters start at, and ClearFilter resets them to, eMax; ReFreshTabContent passes
        /// the current values to RefreshEquipList.
        /// </summary>
        private CoDef.ESuit curSuitFilter = CoDef.ESuit.eMax;
        private CoDef.EQuality curQualityFilter = CoDef.EQuality.eMax;
        /// <summary>
        /// Starts as eEquipment, but ResetTab sets it to ePorp unless a recovered tab is being
        /// restored.
        /// </summary>
        private PlayerPackage.EPlayerPackageType packType = PlayerPackage.EPlayerPackageType.eEquipment;
        /// <summary>
        /// Slot filter passed to Formula_cs.GatAllEquipListInfo through mPosFilter; OnDeactive puts
        /// it back to -1.
        /// </summary>
        private int posFilter = -1;  // 默认-1

        /// <summary>
        /// Cards marked for quick-sell, keyed per tab: list index for equipment, prop id for props,
        /// matNet.id for materials and drawingsNet.id for drawings. The value is the card object
        /// whose Change child shows the mark.
        /// </summary>
        Dictionary<int, GameObject> quickSellDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Equipment shown in the grid in display order; entry i is the data of the card whose page
        /// is i, so card commands index straight into it.
        /// </summary>
        List<EquipData> equipListData = new List<EquipData>();
        public EquipListFrame(int id)
            : base(id)
        {

        }
        public ESortType sortType
        {
            get { return this.mSortType; }
            set { this.mSortType = value; }
        }
        public EquipListFrame.ETabIDx showTabAloneIdx
        {
            get { return this.mShowTabAloneIdx; }
            set { this.mShowTabAloneIdx = value; }
        }
        /// <summary>
        /// Decides which capacity ReFreshWidget shows, which sell request QuickSellOkBtn sends and
        /// which tab LazyFresh switches to.
        /// </summary>
        public PlayerPackage.EPlayerPackageType CurPackType
        {
            get
            {
                return packType;
            }

            set
            {
                packType = value;
            }
        }

        public int maxNumOfSelected
        {
            get { return this.mMaxNumOfSelected; }
            set { this.mMaxNumOfSelected = value; }
        }

        public void ReFreshEquip()
        {
        }

        /// <summary>
        /// Returning true asks the base frame to show a background behind this one.
        /// </summary>
        public override bool IsNeedShowBg()
        {
            return true;
        }

        public GameObject LazyGetRoot()
        {
            return GetRoot();
        }

        /// <summary>
        /// Returns the current tab index, which is an EPlayerPackageType value cast to int.
        /// </summary>
        public int GetTabNum()
        {
            return tab.mCurTabIndex;
        }

        /// <summary>
        /// The prefab path is set after base initialisation, before the frame's asset is loaded.
        /// </summary>
        public override void OnInitOnce()
        {
            base.OnInitOnce();

            framePrefabFile = "UI/Prefab/Layer_Background/EquipList.prefab";
        }

        /// <summary>
        /// Registration comes first so that the tab callbacks fired by ResetTab, and any events
        /// raised while the frame is open, reach this instance.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            //! 自身事件注册
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] += OnCardList2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eExpandEquipPackage] += OnEquipPackageExpand;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipCardSelected] += OnSelectedEquip;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSell] += OnQuickSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSellState] += OnQuickSellState;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePackProp] += ClickPorpItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDrawingslItem] += ClickDrawingslItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickMaterialItem] += ClickMaterialItem;
            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
            // Named event raised by QuickSellSuccess; handled here by ShowQuickSellOkTips.
            EventSystem.Instance().RegistEventListener("ShowQuickSellOkTips", ShowQuickSellOkTips);

            // Package changes made elsewhere arrive through these two events and patch or rebuild
            // the visible grid.
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eRemoveItem, RemoveItem);
            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eUpDateItem, UpdataItem);
            // 注册 TAB 切换事件
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCommonTabSelected] += OnSelectedTab;

            // Binds tab callbacks and switches to the start tab, which builds the grid before the
            // remaining steps run.
            ResetTab();
            if (isBack)
                HideAllTab();
            ReFreshWidget();
            // 刷新合成提示
            ReshRemind();

			// Caches recoverFrame under this frame's id; OnBack and OnCardList2Home remove it
			// again when leaving normally.
			FrameRecover.Inst().CacheFrame(GUIFrameID.eEquipListFrame, recoverFrame);

            // Leaves quick-sell mode so each visit starts with no marked cards and a zero total.
            OnQuickSellState(null, null, "false");
        }
		/// <summary>
		/// Shows the remind marker on BannerBtn3 while Formula_cs.FragIsComposition reports true
		/// and the current tab is not the fragment tab; it asserts and returns when the root or a
		/// marker node is missing.
		/// </summary>
		private void ReshRemind()
		{
            if (null == GetRoot())
			{
				Logger.Assert(false, "Error:GetRoot () is null");
				return;
			}
			var shardHint = GetRoot().transform.Find("Banner/BannerBtn3/Remind");
			if (null == shardHint)
			{
				Logger.Assert(false, "Error:Banner/BannerBtn3/Remind is null");
				return;
			}
			// Switching to the fragment tab hides the marker even when composition is possible.
			shardHint.gameObject.SetActive(Welvavex.Logic.UData.Formula_cs.FragIsComposition() && !( GetTabNum() == (int)EPlayerPackageType.eEquipFragment) );

			var soulRunetHint = GetRoot().transform.Find("Banner/BannerBtn1/Remind");
			if (null == soulRunetHint)
			{
				Logger.Assert(false, "Error:Banner/BannerBtn1/Remind is null");
				return;
			}
		}

        /// <summary>
        /// Mirrors OnActive's registrations, then resets quick-sell, list state, slot filter,
        /// isBack and treaTab so the next opening starts from defaults.
        /// </summary>
        public override void OnDeactive()
        {
            //! 自身事件注销
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCardList2Home] -= OnCardList2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eExpandEquipPackage] -= OnEquipPackageExpand;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipCardSelected] -= OnSelectedEquip;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSell] -= OnQuickSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eQuickSellState] -= OnQuickSellState;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
            EventSystem.Instance().UnregistEventListener("ShowQuickSellOkTips", ShowQuickSellOkTips);
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePackProp] -= ClickPorpItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickMaterialItem] -= ClickMaterialItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDrawingslItem] -= ClickDrawingslItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCommonTabSelected] -= OnSelectedTab;

            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eRemoveItem, RemoveItem);
            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eUpDateItem, UpdataItem);

            // Updates the shared main info display before the frame goes away.
            UICommonUtil.UpdateMainInfo();
            ClearQuickSell();
            mListState = EEquipListState.eNone;
            mPosFilter = -1;
            isBack = false;
            treaTab = 0;
            base.OnDeactive();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
        }

        /// <summary>
        /// Deletes the card for a removed item and keeps the remaining cards' commands equal to
        /// their new positions; events for a type other than the open tab are ignored. Every type
        /// except props deletes at curSelectedIdx, the position of the last click.
        /// </summary>
        public void RemoveItem(EventDataBase data)
        {
            Event_RemoveItem reItem = data as Event_RemoveItem;
            if (tab.mCurTabIndex != (int)reItem.type)
            {
                return;
            }
            switch (reItem.type)
            {
                case PlayerPackage.EPlayerPackageType.eEquipment:
                case PlayerPackage.EPlayerPackageType.eTreasure:
                    // Grid card and equipListData entry are removed at the same index so the two
                    // stay aligned.
                    RemoveItemByIndex(curSelectedIdx);
                    equipListData.RemoveAt(curSelectedIdx);
                    // Later cards shift up by one. Example: removing position 2 of 5 moves the
                    // cards formerly at 3 and 4 to 2 and 3, and this loop rewrites their EventMsg
                    // to "2" and "3".
                    for (int i = curSelectedIdx; i < equipListData.Count; i++)
                    {
                        BtnMonoHandler handler = GetItemByIndex(i).GetChild(0).GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                        if (null == handler)
                        {
                            Logger.Assert(false, " eTreasure card BtnMonoHandle");
                        }
                        else
                        {
                            handler.EventMsg = (i).ToString();
                        }
                    }
                    break;
                case PlayerPackage.EPlayerPackageType.eEquipFragment:
                    RemoveItemByIndex(curSelectedIdx);
                    // Loop bound is the fragment package count read after the removal.
                    for (int i = curSelectedIdx; i < LocalUserData.GetInstance().mPlayerPackageData.mfragPackage.Count; i++)
                    {
                        BtnMonoHandler handler = GetItemByIndex(i).GetChild(0).GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                        if (null == handler)
                        {
                            Logger.Assert(false, " equipment card BtnMonoHandle");
                        }
                        else
                        {
                            handler.EventMsg = (i).ToString();
                        }
                    }
                    break;
                case PlayerPackage.EPlayerPackageType.ePorp:
                    {
                        // Nothing is removed unless the id is still present in proppackage.
                        if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(reItem.id))
                        {
                            int index = 0;
                            // RefPropList always adds prop 7001 last, so its card sits at Count -
                            // 1. Other props use their sorted key position, reduced by one when
                            // 7001 sorts before them. Example: keys 5001, 7001, 8001 show as 5001,
                            // 8001, 7001, so 8001 maps from IndexOfKey 2 to grid position 1.
                            if (7001 == reItem.id)
                            {
                                index = LocalUserData.GetInstance().mPlayerPackageData.proppackage.Count - 1;
                            }
                            else
                            {
                                index = LocalUserData.GetInstance().mPlayerPackageData.proppackage.IndexOfKey(reItem.id);
                                if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(7001) && LocalUserData.GetInstance().mPlayerPackageData.proppackage.IndexOfKey(7001) < index)
                                    --index;
                            }
                            RemoveItemByIndex(index);
                        }
                    }
                    break;
                case PlayerPackage.EPlayerPackageType.eDrawings:
                    {
                        RemoveItemByIndex(curSelectedIdx);
                        // Same renumbering as above, bounded by the drawings package count.
                        for (int i = curSelectedIdx; i < LocalUserData.GetInstance().mPlayerPackageData.DrawingsPackage.Count; i++)
                        {
                            BtnMonoHandler handler = GetItemByIndex(i).GetChild(0).GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                            if (null == handler)
                            {
                                Logger.Assert(false, " Drawings card BtnMonoHandle");
                            }
                            else
                            {
                                handler.EventMsg = (i).ToString();
                            }
                        }
                    }
                    break;
                case PlayerPackage.EPlayerPackageType.eMaterial:
                    {
                        RemoveItemByIndex(curSelectedIdx);
                        // Same renumbering as above, bounded by the material package count.
                        for (int i = curSelectedIdx; i < LocalUserData.GetInstance().mPlayerPackageData.MaterialPackage.Count; i++)
                        {
                            BtnMonoHandler handler = GetItemByIndex(i).GetChild(0).GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                            if (null == handler)
                            {
                                Logger.Assert(false, " Material card BtnMonoHandle");
                            }
                            else
                            {
                                handler.EventMsg = (i).ToString();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Weight labels change after any removal, so they are refreshed for every type.
            ReFreshWidget();
        }

        /// <summary>
        /// Applies an item update to the open tab: equipment rebuilds its grid, fragments change
        /// nothing, drawings and materials rebuild their lists, and a prop is patched in place
        /// where possible.
        /// </summary>
        public void UpdataItem(EventDataBase data)
        {
            Event_UpDataItem uditem = data as Event_UpDataItem;
            if (tab.mCurTabIndex != (int)uditem.type)
            {
                return;
            }
            switch (uditem.type)
            {
                case PlayerPackage.EPlayerPackageType.eEquipment:
                    ReFreshTabContent();
                    break;
                case PlayerPackage.EPlayerPackageType.eEquipFragment:
                    break;
                case PlayerPackage.EPlayerPackageType.ePorp:
                    {
                        // A prop that is no longer in the package forces a full rebuild because
                        // its grid position cannot be mapped.
                        if (!LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(uditem.id))
                        {
                            RefPropList();
                            break;
                        }

                        PropData newData = LocalUserData.GetInstance().mPlayerPackageData.proppackage[uditem.id];
                        int index = 0;
                        // Same position mapping as RemoveItem: prop 7001 is last, and other props
                        // shift down by one when 7001 sorts before them.
                        if (7001 == uditem.id)
                        {
                            index = LocalUserData.GetInstance().mPlayerPackageData.proppackage.Count - 1;
                        }
                        else
                        {
                            index = LocalUserData.GetInstance().mPlayerPackageData.proppackage.IndexOfKey(uditem.id);
                            if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(7001) && LocalUserData.GetInstance().mPlayerPackageData.proppackage.IndexOfKey(7001) < index)
                                --index; 
                        }
                        // Only the first child's ItemCardMono is patched; when it is missing the
                        // card stays as it was.
                        ItemCardMono itemtarget = GetItemByIndex(index).GetChild(0).GetComponent(typeof(ItemCardMono)) as ItemCardMono;
                        if (null != itemtarget)
                        {
                            itemtarget.refItemData.icon = newData.itemInfo.icon;
                            itemtarget.refItemData.num = newData.cellMapNet.num;
                            itemtarget.refItemData.name = newData.itemInfo.name;
                            itemtarget.RefProp();
                            // RefPropList leaves out props with zero count, so a card whose count
                            // reaches zero is cleared away by a rebuild.
                            if (itemtarget.refItemData.num <= 0)
                                RefPropList();
                        }
                    }
                    break;
                case PlayerPackage.EPlayerPackageType.eDrawings:
                    RefDrawingsList();
                    break;
                case PlayerPackage.EPlayerPackageType.eMaterial:
                    RefMatList();
                    break;
                default:
                    break;
            }

            // Weight labels are refreshed after every handled update type.
            ReFreshWidget();
        }
        /// <summary>
        /// Registered on EventRefreshUIAfterBuyCB; copies gold and diamond from userListData into
        /// the two header labels.
        /// </summary>
        public void RefreshRes()
        {
            UILabel gold = GetRoot().transform.FindChild("Gold/num").gameObject.GetComponent<UILabel>();
            gold.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel dia = GetRoot().transform.FindChild("diamond/num").gameObject.GetComponent<UILabel>();
            dia.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }

        /// <summary>
        /// Returns isShowTabAllow, which starts false.
        /// </summary>
        bool IsShowTabAlone()
        {
            return isShowTabAllow;
        }

        /// <summary>
        /// The tab index is cast to EPackType, and ReFreshWidget is passed as the completion
        /// callback so the capacity labels show the expanded size.
        /// </summary>
        private void OnEquipPackageExpand(GameObject go, UnityEngine.Object obj, string command)
        {
           EquipTools.GetInstance().OnEquipPackageExpand((EPackType)GetTabNum() , ReFreshWidget );
        }

        /// <summary>
        /// Tab button handler; the command holds the target tab index as text. An empty command or
        /// -1 is rejected, and choosing the tab already open does nothing.
        /// </summary>
        private void OnSelectedTab(GameObject go, UnityEngine.Object obj, string command)
        {
            if (String.IsNullOrEmpty(command))
            {
                return;
            }

            int index = -1;
            Int32.TryParse(command, out index);
            if (index == -1)
            {
                Logger.Assert(false, "wrong tab index! : " + index.ToString());
                return;
            }
            Logger.Assert((null != tab), GetType().ToString() + " CommonTab is null!!!");
            if (index != tab.mCurTabIndex)
            {
                // Leaving the tab drops the marked cards, because the new tab's callback leaves
                // quick-sell mode, so the switch waits for the player to confirm.
                if (quickSellState)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(910904), EMsgBoxType.eOkAndCancelBtn, delegate
                    {
                        tab.ChangeTab(index);
						// 刷新合成提示
						ReshRemind();
					}, null);
				}
                else
                {
                    tab.ChangeTab(index);
                    // 刷新合成提示
                    ReshRemind();
                }
            }
        }

        /// <summary>
        /// Lets onAddItemCB veto an item for the current tab before it reaches the base grid;
        /// AddEquipItem and AddCardSoul call the base directly and skip this check.
        /// </summary>
        public override void AddItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback, bool isWaiting = false)
        {
            if (null != onAddItemCB)
            {
                if (false == onAddItemCB(tab.mCurTabIndex, itemPrefabFile, data))
                {
                    return;
                }
            }
            base.AddItem(itemPrefabFile, data, callback);
        }

        /// <summary>
        /// Resets each item's selected flag before emptying the list, so no grid item still reports
        /// itself as selected.
        /// </summary>
        public void ClearSelected()
        {
            // 取消已选中的选项
            for (int i = 0, iNum = selected.Count; i < iNum; ++i)
            {
                selected[i].selected = false;
            }
            selected.Clear();
            mNumOfSelected = 0;
        }

        /// <summary>
        /// Picks the check by current tab and casts data to that tab's type; other tabs return
        /// false. Both checks return false, so the result is false for every tab.
        /// </summary>
        bool IsSelected(GridContentUserData data)
        {
            int idx = tab.mCurTabIndex;
            bool selectedOk = false;

            switch (idx)
            {
                case (int)PlayerPackage.EPlayerPackageType.eEquipment:
                    selectedOk = IsEquipSelected((EquipCardData)data);
                    break;
                case (int)PlayerPackage.EPlayerPackageType.eEquipFragment:
                    selectedOk = IsFragmentSelected((FragmentData)data);
                    break;
                default:
                    break;
            }

            return selectedOk;
        }

        bool IsEquipSelected(EquipCardData desData)
        {
            return false;
        }

        bool IsFragmentSelected(FragmentData fragData)
        {
            return false;
        }

        /// <summary>
        /// Applies the player's answer to the pending item, redraws its card, and adds it to
        /// selected only when confirmed; with no pending item it does nothing.
        /// </summary>
        public void NotifyUncertainItem(bool confirm)
        {
            if (null == this.currentUncertainItem)
            {
                return;
            }

            currentUncertainItem.selected = confirm;
            OnReFreshEquipItem(currentUncertainItem, currentUncertainGo);
            // 确定选取
            if (confirm)
            {
                selected.Add(currentUncertainItem);
            }
        }

        /// <summary>
        /// Back button handler. In quick-sell mode it asks for confirmation first and leaves only
        /// on OK, clearing the marks and calling onBackCB. Both paths clear selections and remove
        /// the cached recover data before going back, so the frame is not restored later.
        /// </summary>
        void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            if (quickSellState)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910907), EMsgBoxType.eOkAndCancelBtn, delegate
                {
                    ClearQuickSell();
                    if (null != onBackCB)
                    {
                        onBackCB();
                    }
                    ClearSelected();
                    FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                }, null);
                return;
            }

            ClearSelected();
            FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Same exit path as OnBack without onBackCB; CloseByAndroidBackBtn also calls it.
        /// </summary>
        void OnCardList2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            if (quickSellState)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910907), EMsgBoxType.eOkAndCancelBtn, delegate
                {
                    ClearQuickSell();
                    ClearSelected();
                    FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                }, null);
                return;
            }
            ClearSelected();
            FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Shows the package capacity and current weight for CurPackType, and shows the expand
        /// button only while capacity is below pkg_limit from Formula_cs.GetPkgLimit. Example:
        /// capacity 100 with a limit of 200 shows the button; capacity 200 hides it. Returns early
        /// before the root exists.
        /// </summary>
        void ReFreshWidget()
        {
            if (null == GetRoot())
            {
                return;
            }
            int cap = LocalUserData.GetInstance().mPlayerPackageData.dPackCap[(int)CurPackType];
            int curWeight = LocalUserData.GetInstance().mPlayerPackageData.GetCurWeight(CurPackType);
            UILabel text = GetRoot().transform.FindChild("Widget/Info/pkgCap").GetComponent(typeof(UILabel)) as UILabel;
            text.text = cap.ToString();
            text = GetRoot().transform.FindChild("Widget/Info/pkgWeight").GetComponent(typeof(UILabel)) as UILabel;
            text.text = curWeight.ToString();

            GetRoot().transform.FindChild("Widget/ExpandPackage").gameObject.SetActive(cap < Welvavex.Logic.UData.Formula_cs.GetPkgLimit((int)packType).pkg_limit);
        }

        /// <summary>
        /// Rebuilds the equipment grid from package data with the current quality and suit filters,
        /// then recenters the list camera; the type passed is always eEquipment.
        /// </summary>
        void ReFreshTabContent()
        {
            ReSetListerGo();
            RefreshEquipList(EPlayerPackageType.eEquipment, curQualityFilter, curSuitFilter);
            CenterListerCamera();
        }
        private void OnSelectQualityFilterItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The command holds the enum value as text; Convert.ToInt32 throws on non-numeric
            // text.
            CoDef.EQuality qualityfilter = (CoDef.EQuality)Convert.ToInt32(command);
            FilterItemByQuality(qualityfilter);
        }

        private void OnSelectSuitsFilterItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            CoDef.ESuit suit = (CoDef.ESuit)Convert.ToInt32(command);
            FilterItembySuits(suit);
        }

        /// <summary>
        /// Filters stay in effect for later rebuilds until ClearFilter resets them.
        /// </summary>
        void FilterItemByQuality(CoDef.EQuality quality)
        {
            curQualityFilter = quality;
            ReFreshTabContent();
        }

        void FilterItembySuits(CoDef.ESuit suit)
        {
            curSuitFilter = suit;
            ReFreshTabContent();
        }

        void ClearFilter()
        {
            curSuitFilter = CoDef.ESuit.eMax;
            curQualityFilter = CoDef.EQuality.eMax;
        }

        /// <summary>
        /// Rebuilds the prop grid from proppackage in key order, leaving out props with a zero
        /// count and adding prop 7001 after all others. RemoveItem and UpdataItem depend on this
        /// order when they map an id to a grid position.
        /// </summary>
        void RefPropList(CoDef.EQuality filter_quality = CoDef.EQuality.eMax, CoDef.ESuit filter_suit = CoDef.ESuit.eMax)
        {
            ClearGrid();
            PropData resNoumenon = null;
            PropPackData newPropData = null;       
            foreach (int id in LocalUserData.GetInstance().mPlayerPackageData.proppackage.Keys)
            {
                PropData propData = LocalUserData.GetInstance().mPlayerPackageData.proppackage[id];
                if (0 >= propData.cellMapNet.num)
                {
                    continue;
                }
                // Held back so it can be added once after the loop.
                if (7001 == propData.itemInfo.id)
                {
                    resNoumenon = propData;
                    continue;
                }
                newPropData = new PropPackData();
                newPropData.id = id;
                newPropData.backType = propData.itemType;
                newPropData.selected = false;
                // The card prefab is picked by the prop's quality through GetQuality.
                AddEquipItem(GetQuality(propData.itemInfo.quality), newPropData, OnRefPorpItem);
            }

            if (null != resNoumenon)
            {
                newPropData = new PropPackData();
                newPropData.id = 7001;
                newPropData.backType = resNoumenon.itemType;
                newPropData.selected = false;
                AddEquipItem(GetQuality(resNoumenon.itemInfo.quality), newPropData, OnRefPorpItem);
            }

			CenterListerCamera();
        }

        /// <summary>
        /// Fragment card prefab: id 4 gives the purple one and any other id the blue one.
        /// </summary>
        public string GetTragQual(int id)
        {
            if (4 == id)
            {
                return "UI/Prefab/Icon/EquipFragment_Purple.prefab";
            }
            else
            {
                return "UI/Prefab/Icon/EquipFragment_Blue.prefab";
            }
        }

        /// <summary>
        /// Quality 1 to 4 map to white, green, blue and purple card prefabs; any other value,
        /// including 0, falls back to orange.
        /// </summary>
        public string GetQuality(int id)
        {
            switch (id)
            {
                case 1:
                    return "UI/Prefab/Icon/ItemCard_White.prefab";
                case 2:
                    return "UI/Prefab/Icon/ItemCard_Green.prefab";
                case 3:
                    return "UI/Prefab/Icon/ItemCard_Blue.prefab";
                case 4:
                    return "UI/Prefab/Icon/ItemCard_Purple.prefab";
                default:
                    return "UI/Prefab/Icon/ItemCard_Orange.prefab";
            }
        }

        /// <summary>
        /// Rebuilds the drawings grid, leaving out zero-count entries. page is the index into
        /// DrawingsPackage, not the grid position, so ClickDrawingslItem can index the package
        /// directly even when entries were left out.
        /// </summary>
        void RefDrawingsList()
        {
            ClearGrid();
            MatreialPackData newPropData = null;
            for (int i = 0, num = LocalUserData.GetInstance().mPlayerPackageData.DrawingsPackage.Count; i < num; i++)
            { 
                DrawingsData propData = LocalUserData.GetInstance().mPlayerPackageData.DrawingsPackage[i];
                if (0 >= propData.drawingsNet.num)
                {
                    continue;
                }
                newPropData = new MatreialPackData();
                newPropData.dec = propData.GetItemInfo.description;
                newPropData.icon = propData.GetItemInfo.skill_icon;
                newPropData.name = propData.GetItemInfo.name;
                newPropData.num = propData.drawingsNet.num;
                newPropData.quality = propData.GetItemInfo.quality;
                newPropData.page = i;
                AddEquipItem("UI/Prefab/Icon/ItemMaterialCard.prefab", newPropData, OnRefDrawingsItem);
            }
                           
            CenterListerCamera();
        }

        /// <summary>
        /// Fills a drawing card: name and description are text keys resolved through MLangMgr, both
        /// frame sprites take the quality, the tag is shown, and clicks raise eClickDrawingslItem
        /// with the package index. The grandparent UIGrid is repositioned so the layout follows the
        /// new content.
        /// </summary>
        void OnRefDrawingsItem(GridContentUserData data, GameObject itemGo)
        {
            MatreialPackData mateData = (MatreialPackData)data;
            itemGo.transform.FindChild("text/equip_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mateData.name);
            itemGo.transform.FindChild("text/num").GetComponent<UILabel>().text = mateData.num.ToString();
            itemGo.transform.FindChild("text/explain").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mateData.dec);

            itemGo.transform.FindChild("Card/square").GetComponent<BgUISpriteHelper>().SetQuality((CoDef.EQuality)mateData.quality);
            itemGo.transform.FindChild("Card/under").GetComponent<BgUISpriteHelper>().SetQuality((CoDef.EQuality)mateData.quality);
            itemGo.transform.FindChild("Card/Portrait").GetComponent<UISprite>().spriteName = mateData.icon;
            itemGo.transform.FindChild("Card/tag").gameObject.SetActive(true);
            BtnMonoHandler handler = itemGo.GetComponent<BtnMonoHandler>();
            handler.EventMsg = mateData.page.ToString();
            handler.eventID = GUIFrameEventID.eClickDrawingslItem;
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();  
        }

        /// <summary>
        /// Same as RefDrawingsList for MaterialPackage; page again holds the package index.
        /// </summary>
        void RefMatList()
        {
            ClearGrid();
            MatreialPackData newPropData = null;
            for (int i = 0, num = LocalUserData.GetInstance().mPlayerPackageData.MaterialPackage.Count; i < num; i++)
            {
                MaterialData propData = LocalUserData.GetInstance().mPlayerPackageData.MaterialPackage[i];
                if (0 >= propData.matNet.num)
                {
                    continue;
                }
                newPropData = new MatreialPackData();
                newPropData.dec = propData.matInfo.description;
                newPropData.icon = propData.matInfo.skill_icon;
                newPropData.name = propData.matInfo.name;
                newPropData.num = propData.matNet.num;
                newPropData.quality = propData.matInfo.quality;
                newPropData.page = i;
                AddEquipItem("UI/Prefab/Icon/ItemMaterialCard.prefab", newPropData, OnRefMatItem);
            }

            CenterListerCamera();
        }

        /// <summary>
        /// Same as OnRefDrawingsItem except the tag is left as is and clicks raise
        /// eClickMaterialItem.
        /// </summary>
        void OnRefMatItem(GridContentUserData data, GameObject itemGo)
        {
            MatreialPackData mateData = (MatreialPackData)data;
            itemGo.transform.FindChild("text/equip_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(mateData.name);
            itemGo.transform.FindChild("text/num").GetComponent<UILabel>().text = mateData.num.ToString();
            itemGo.transform.FindChild("text/explain").GetComponent<UILabel>().text =MLangMgr.Inst().GetText(mateData.dec);

            itemGo.transform.FindChild("Card/square").GetComponent<BgUISpriteHelper>().SetQuality((CoDef.EQuality)mateData.quality);
            itemGo.transform.FindChild("Card/under").GetComponent<BgUISpriteHelper>().SetQuality((CoDef.EQuality)mateData.quality);
            itemGo.transform.FindChild("Card/Portrait").GetComponent<UISprite>().spriteName = mateData.icon;
            BtnMonoHandler handler = itemGo.GetComponent<BtnMonoHandler>();
            handler.EventMsg = mateData.page.ToString();
            handler.eventID = GUIFrameEventID.eClickMaterialItem;
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        /// <summary>
        /// Adds straight to the base grid and skips the onAddItemCB check in the AddItem override.
        /// </summary>
        public void AddCardSoul(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }

        private void OnSelectedFragment(GameObject btnGo, UnityEngine.Object obj, string command)
        {
        }

        /// <summary>
        /// Rebuilds equipListData and the equipment grid. Formula_cs.GatAllEquipListInfo returns
        /// the items for the pack type and mPosFilter, each item's data is cast to EquipData, and
        /// card i gets page i with a prefab chosen by quality. Cards must be added in this same
        /// order so that page indexes equipListData.
        /// </summary>
        void RefreshEquipList(EPlayerPackageType plpktype = EPlayerPackageType.eEquipment, CoDef.EQuality filter_quality = CoDef.EQuality.eMax, CoDef.ESuit filter_suit = CoDef.ESuit.eMax)
        {
            equipListData.Clear();
            List<IPackageItem> PackageItemList = new List<IPackageItem>();

			// 获取所有装备数据
			Formula_cs.GatAllEquipListInfo(out PackageItemList,plpktype,mPosFilter);

            foreach (IPackageItem PackageItem in PackageItemList)
            {
                // Cast throws if an item's data is not EquipData.
                equipListData.Add((EquipData)PackageItem.GetData());
            }

            if (null == equipListData)
            {
                return;
            }

            EquipCardData info = null;
            string prefabFileName = String.Empty;
            for (int i = 0, iNum = equipListData.Count; i < iNum; ++i)
            {
                info = new EquipCardData();
				info.item = PackageItemList[i];
                info.page = i;
                info.selected = false;
                int quality = equipListData[i].equip_Info.quality;
                prefabFileName = string.Format(prefab_EquipItem, UtilForFrame.GetQualityStr((CoDef.EQuality)quality));
                AddEquipItem(prefabFileName, info, OnReFreshEquipItem);
            }
        }
        /// <summary>
        /// The command is a prop id, since OnRefPorpItem writes the id into EventMsg, so
        /// curSelectedIdx holds an id here. In quick-sell the card is toggled with its full stack
        /// value, sell_num times count; otherwise the prop is handed to PropInfoConl and that frame
        /// is opened.
        /// </summary>
        public void ClickPorpItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            curSelectedIdx = Convert.ToInt32(command);
            if (quickSellState)
            {
                PropData data = LocalUserData.GetInstance().mPlayerPackageData.proppackage[int.Parse(command)];
                int sellMoney = data.itemInfo.sell_num * data.cellMapNet.num;
                ChangeQuickSell(curSelectedIdx, sellMoney, btnGo);
            }
            else
            {
                PropInfoConl getreward = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePropInfoConl) as PropInfoConl;
                getreward.pdata = LocalUserData.GetInstance().mPlayerPackageData.proppackage[int.Parse(command)];
                //forward 
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePropInfoConl);
            }
        }

        /// <summary>
        /// The command is a MaterialPackage index. Quick-sell keys the mark by matNet.id so
        /// QuickSellMaterial can send the keys as they are, and values the stack at sell_consume
        /// times count. Otherwise the command is stored in recoverFrame before ControlMaterial
        /// opens.
        /// </summary>
        public void ClickMaterialItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            curSelectedIdx = Convert.ToInt32(command);
            if (quickSellState)
            {
                MaterialData data = LocalUserData.GetInstance().mPlayerPackageData.MaterialPackage[int.Parse(command)];
                int sellMoney = data.matInfo.sell_consume * data.matNet.num;
                ChangeQuickSell(data.matNet.id, sellMoney, btnGo);
            }
            else
            {
                ControlMaterial getreward = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlMaterial) as ControlMaterial;
                getreward.mdata = LocalUserData.GetInstance().mPlayerPackageData.MaterialPackage[int.Parse(command)];

				this.recoverFrame.equipId = command;
                //forward 
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlMaterial);
            }
        }

        /// <summary>
        /// Same flow as ClickMaterialItem for DrawingsPackage, keyed by drawingsNet.id and opening
        /// ControlDrawings.
        /// </summary>
        public void ClickDrawingslItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            curSelectedIdx = Convert.ToInt32(command);
            if (quickSellState)
            {
                DrawingsData data = LocalUserData.GetInstance().mPlayerPackageData.DrawingsPackage[int.Parse(command)];
                int sellMoney = data.GetItemInfo.sell_consume * data.drawingsNet.num;
                ChangeQuickSell(data.drawingsNet.id, sellMoney, btnGo);
            }
            else
            {
                ControlDrawings controlequip = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlDrawings) as ControlDrawings;
                controlequip.mEData = LocalUserData.GetInstance().mPlayerPackageData.DrawingsPackage[int.Parse(command)];
                this.recoverFrame.equipId = command;    
                //forward 
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlDrawings);
            }
        }

        /// <summary>
        /// Maps an item's backType to a click event: 3 gives ePackFrag and every other value gives
        /// ePackProp.
        /// </summary>
        public GUIFrameEventID GetBackBtnEvt(int type)
        {
            switch (type)
            {
                case 2:
                    return GUIFrameEventID.ePackProp;
                case 3:
                    return GUIFrameEventID.ePackFrag;
                case 1:
                    return GUIFrameEventID.ePackProp;
                case 4:
                    return GUIFrameEventID.ePackProp;
                default:
                    return GUIFrameEventID.ePackProp;
            }
            
        }

        /// <summary>
        /// Adds straight to the base grid and skips the onAddItemCB check in the AddItem override.
        /// </summary>
        public void AddEquipItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callback)
        {
            base.AddItem(itemPrefabFile, data, callback);
        }

        /// <summary>
        /// Fills a fragment card from mfragPackage at the card's page. The inner btn gets isComp as
        /// text, and the card's handler gets the page and the event chosen by GetBackBtnEvt.
        /// </summary>
        public void OnRefFragItem(GridContentUserData data, GameObject itemGo)
        {
            FragmentData desData = (FragmentData)data;

            itemGo.transform.FindChild("btn").GetComponent<BtnMonoHandler>().EventMsg = desData.isComp.ToString();
            //碎片表示
            FragCardMono preEquip = itemGo.transform.GetComponent<FragCardMono>();
            preEquip.mData = LocalUserData.GetInstance().mPlayerPackageData.mfragPackage[desData.page];
            preEquip.FreshCard();
            //碎片跳转
            BtnMonoHandler handler = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == handler)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                handler.EventMsg = desData.page.ToString();
                handler.eventID = GetBackBtnEvt(desData.backType);
            }
        }
        /// <summary>
        /// Reads the live PropData by the card's id, copies type, count, name and icon into the
        /// card and redraws it. Detail types 6 and 7, the values of RuneCardType and
        /// SoldierCardType, also show the RemindRoot marker when present. Clicks carry the prop id.
        /// </summary>
        public void OnRefPorpItem(GridContentUserData data, GameObject itemGo)
        {
            PropPackData propData = (PropPackData)data;
            ItemCardMono preEquip = itemGo.transform.GetComponent<ItemCardMono>();
            PropData newData = LocalUserData.GetInstance().mPlayerPackageData.proppackage[propData.id];
            preEquip.refItemData.detail_type = newData.itemInfo.detail_type;
            preEquip.refItemData.num = newData.cellMapNet.num;            
            preEquip.refItemData.name = newData.itemInfo.name;
            preEquip.refItemData.icon = newData.itemInfo.icon;
            preEquip.RefProp();
            if (6 == preEquip.refItemData.detail_type || 7 == preEquip.refItemData.detail_type)
            {
                Transform remind = itemGo.transform.FindChild("RemindRoot");
                if (null != remind)
                    remind.gameObject.SetActive(true);
            }
            //跳转
            BtnMonoHandler handler = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == handler)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                handler.EventMsg = propData.id.ToString();
                handler.eventID = GetBackBtnEvt(propData.backType);
            }
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        /// <summary>
        /// Draws an equipment card. A card whose item or data is missing gets TakeOffCode as its
        /// command and no other setup. Otherwise EquipCardMono shows the data, and clicks raise
        /// eEquipCardSelected with the page index.
        /// </summary>
        public void OnReFreshEquipItem(GridContentUserData data, GameObject itemGo)
        {
            // Direct cast throws for a non-equipment type; the null check below only covers null
            // data.
            EquipCardData equipdata = (EquipCardData)data;
            if (null == equipdata)
            {
                return;
            }
            if (null == equipdata.item || null == equipdata.item.GetData())
            {
                // 卸下 
                BtnMonoHandler handler = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                if (null == handler)
                {
                    Logger.Assert(false, " equipment card BtnMonoHandle");
                }
                else
                {
                    handler.EventMsg = TakeOffCode.ToString ();
                }
                return;
            }

            EquipData data1 = (EquipData)equipdata.item.GetData() ;

            EquipCardMono preEquip = itemGo.GetComponent(typeof(EquipCardMono)) as EquipCardMono;
            if (null != preEquip)
            {
                preEquip.mData = data1;
                preEquip.FreshCard();
            }

            BtnMonoHandler handler1 = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == handler1)
            {
                Logger.Assert(false, " equipment card BtnMonoHandle");
            }
            else
            {
                handler1.EventMsg = equipdata.page.ToString();
                handler1.eventID = GUIFrameEventID.eEquipCardSelected;
            }
        }

        /// <summary>
        /// Only the exact string "true" turns quick-sell on; anything else, including null, turns
        /// it off. The sell widgets and the info and expand widgets are shown in opposite states,
        /// and the marks are cleared on every call.
        /// </summary>
        public void OnQuickSellState(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (command == "true")
            {
                quickSellState = true;
            }
            else
            {
                quickSellState = false;
            }
            GetRoot().transform.Find("Widget/QuickSellBtn").gameObject.SetActive(!quickSellState);
            GetRoot().transform.Find("Widget/QuickSellState").gameObject.SetActive(quickSellState);
            GetRoot().transform.Find("Widget/Info").gameObject.SetActive(!quickSellState);
            GetRoot().transform.Find("Widget/ExpandPackage").gameObject.SetActive(!quickSellState);
            ClearQuickSell();
        }

        /// <summary>
        /// Hides the mark on each marked card still alive (Unity's null test also catches destroyed
        /// objects), empties quickSellDic and shows a zero total.
        /// </summary>
        void ClearQuickSell()
        {
            foreach (KeyValuePair<int, GameObject> item in quickSellDic)
            {
                GameObject go = item.Value;
                if (go != null)
                {
                    go.transform.Find("Change").gameObject.SetActive(false);
                }
            }
            quickSellDic.Clear();
            quickSellMoney = 0;
            GetRoot().transform.Find("Widget/QuickSellState/Money/pkgCap").GetComponent<UILabel>().text = (quickSellMoney).ToString();
        }

        /// <summary>
        /// Toggles one card in quickSellDic and adds or subtracts its value. Example: marking cards
        /// worth 30 and 50 shows 80, and unmarking the first shows 50. The subtraction is right
        /// only when the same value is passed when unmarking.
        /// </summary>
        void ChangeQuickSell(int id,int sellMoney,GameObject obj)
        {
            if (quickSellDic.ContainsKey(id))
            {
                quickSellDic.Remove(id);
                obj.transform.Find("Change").gameObject.SetActive(false);
                quickSellMoney -= sellMoney;
            }
            else
            {
                quickSellDic.Add(id, obj);
                obj.transform.Find("Change").gameObject.SetActive(true);
                quickSellMoney += sellMoney;
            }
            GetRoot().transform.Find("Widget/QuickSellState/Money/pkgCap").GetComponent<UILabel>().text = (quickSellMoney).ToString();
        }

        /// <summary>
        /// Logs the marked keys. With nothing marked it shows a tip; otherwise it asks for
        /// confirmation with the total inserted into the text and calls QuickSellOkBtn on OK.
        /// </summary>
        public void OnQuickSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            foreach (KeyValuePair<int, GameObject> item in quickSellDic)
            {
                Logger.LogMsg(item.Key.ToString());
            }
            if (quickSellDic.Count == 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910905), EMsgBoxType.eTips, null, null);
                return;
            }
            MessageBox.Show(MLangMgr.Inst().GetTextById(910906, quickSellMoney.ToString()), EMsgBoxType.eOkAndCancelBtn, QuickSellOkBtn);
        }

        /// <summary>
        /// Sends the sell request for CurPackType; other pack types send nothing.
        /// </summary>
        void QuickSellOkBtn()
        {
            switch (CurPackType)
            {
                case PlayerPackage.EPlayerPackageType.eEquipment:
                    QuickSellEquip();
                    break;
                case PlayerPackage.EPlayerPackageType.eMaterial:
                    QuickSellMaterial();
                    break;
                case PlayerPackage.EPlayerPackageType.ePorp:
                    QuickSellPorp();
                    break;
                case PlayerPackage.EPlayerPackageType.eDrawings:
                    QuickSellDrawings();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// quickSellDic keys here are equipListData indices, so each is turned into its server id
        /// equipNet.id. The screen stays blocked until the reply arrives.
        /// </summary>
        void QuickSellEquip()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            List<int> ids = new List<int>();
            CTSsellSelectedEqpts msg = new CTSsellSelectedEqpts();
            foreach (KeyValuePair<int, GameObject> item in quickSellDic)
            {
                EquipData equipData = equipListData[item.Key];
                ids.Add(equipData.equipNet.id);
            }
            msg.Eqpts = ids;
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsellSelectedEqpts sc = new STCsellSelectedEqpts();
                sc.Parse(jd);
                if (sc.code == ErrorCode.OK)
                {
                    // Sold equipment is removed from the local package before QuickSellSuccess,
                    // because that call empties quickSellDic through OnQuickSellState and the
                    // rebuild that follows reads the package.
                    foreach (KeyValuePair<int, GameObject> item in quickSellDic)
                    {
                        EquipData equipData = equipListData[item.Key];
                        LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[0].RemoveItem(equipData);
                    }
                    QuickSellSuccess();
                    ReFreshTabContent();
                }
                else
                {
                    // On failure the error code goes to the nethint event, and the marks and total
                    // are kept.
                    EventSystem.Instance().DispatchEvent("nethint", sc.code);
                }
            });
        }

        /// <summary>
        /// Material keys are already matNet ids and are sent as they are; the screen stays blocked
        /// until the reply.
        /// </summary>
        void QuickSellMaterial()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSsellSelectedMaterials msg = new CTSsellSelectedMaterials();
            List<int> ids = new List<int>(quickSellDic.Keys);
            msg.Mids = ids;
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsellSelectedMaterials sc = new STCsellSelectedMaterials();
                sc.Parse(jd);
                if (sc.code != ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", sc.code);
                }
                else
                {
                    QuickSellSuccess();
                }
            });
        }

        /// <summary>
        /// Prop keys are prop ids and are sent as they are.
        /// </summary>
        void QuickSellPorp()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSsellSelectedProps msg = new CTSsellSelectedProps();
            List<int> ids = new List<int>(quickSellDic.Keys);
            msg.Props = ids;
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsellSelectedProps sc = new STCsellSelectedProps();
                sc.Parse(jd);
                if (sc.code != ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", sc.code);
                }
                else
                {
                    QuickSellSuccess();
                }
            });
        }

        /// <summary>
        /// Drawing keys are drawingsNet ids and are sent as they are.
        /// </summary>
        void QuickSellDrawings()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSsellSelectedScrolls msg = new CTSsellSelectedScrolls();
            List<int> ids = new List<int>(quickSellDic.Keys);
            msg.Sids = ids;
            SocketClient.ShareInstance().SendMsg(msg, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCsellSelectedScrolls sc = new STCsellSelectedScrolls();
                sc.Parse(jd);
                if (sc.code != ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", sc.code);
                }
                else
                {
                    QuickSellSuccess();
                }
            });
        }

        /// <summary>
        /// Shows the gift frame with id 9001 and the sold total, raises ShowQuickSellOkTips and
        /// then leaves quick-sell mode. The total must be read first, because OnQuickSellState sets
        /// quickSellMoney to zero.
        /// </summary>
        void QuickSellSuccess()
        {
            List<int> ids = new List<int>();
            List<int> nums = new List<int>();
            ids.Add(9001);
            nums.Add(quickSellMoney);
            UICommonUtil.ForwardGetGiftFrame(ids, nums);
            EventSystem.Instance().DispatchEvent("ShowQuickSellOkTips");
            OnQuickSellState(null, null, "false");
        }

        /// <summary>
        /// Handler for the named event raised by QuickSellSuccess.
        /// </summary>
        void ShowQuickSellOkTips(EventBase eb)
        {
            EquipTools.GetInstance().ShowQuickSellOkTips();
        }

        /// <summary>
        /// Equipment card click; the command is the card's page index or TakeOffCode. Quick-sell
        /// toggles the card keyed by index and values it with GetStrengthenConsumption. The eSelect
        /// state equips or unequips the item. Otherwise ControlEqiupFrame opens in list mode with
        /// the item, its index and a treasure or equipment pack type.
        /// </summary>
        public void OnSelectedEquip(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (String.IsNullOrEmpty(command))
            {
                return;
            }
            int index = -1;
            Int32.TryParse(command, out index);
            if (index == -1)
            {
                return;
            }
            if (quickSellState)
            {
                EquipData equipData = this.equipListData[index];
                int sellMoney = LocalUserData.GetInstance().mPlayerPackageData.GetStrengthenConsumption(equipData);
                ChangeQuickSell(index, sellMoney, btnGo);
            }
            else if (listState == EEquipListState.eSelect)
            {
                OnSelectedStateSelect(index);
            }
            else
            {
                if (null == equipListData || 0 >= equipListData.Count)
                {
                    return;
                }
                EquipData data = equipListData[index];

                ControlEqiupFrame controlequip = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
                if ((int)EPlayerPackageType.eTreasure == tab.mCurTabIndex)
                {
                    controlequip.packType = EPlayerPackageType.eTreasure;
                }
                else
                {
                    controlequip.packType = EPlayerPackageType.eEquipment;
                }
                controlequip.mEData = data;
                controlequip.controlType = EControlFrameType.eFromList;
                controlequip.curSelectedIdx = index;
                //forward 
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlEquipFrame);
                // Recorded so GetEquipData and RemoveItem know which card the detail frame works
                // on.
                curSelectedIdx = index;
            }
        }

        /// <summary>
        /// TakeOffCode takes off the current equipment and closes this frame. Any other index
        /// equips that list entry with slot argument -1 and reports the index to the server through
        /// NoticeServerFirstClickNewFeatureEquipmentPos1.
        /// </summary>
        void OnSelectedStateSelect(int idx)
        {
            if (TakeOffCode == idx)
            {
                EquipTools.GetInstance().TakeOffEquip();
                GUIFrameMgrFactory.GetInstance().BackFrame();
                return;
            }
            if (null == equipListData || 0 >= equipListData.Count)
            {
                return;
            }
            EquipData data = equipListData[idx];

            EquipTools.GetInstance().TakeOnEquip(data, -1);
            UICommonUtil.NoticeServerFirstClickNewFeatureEquipmentPos1(idx);

        }

        /// <summary>
        /// Tab callback: it returns false when the tab is deselected and true after it has set up
        /// the tab. CurPackType is set first because ReFreshWidget and quick-sell both read it.
        /// Banner 2 is highlighted; the prop, drawings and material tabs use banners 1, 5 and 6.
        /// </summary>
        bool OnEquipTabSelected(bool selected)
        {
            if (selected == false)
            {
                return false;
            }
            CurPackType = PlayerPackage.EPlayerPackageType.eEquipment;
            ReFreshWidget();
            GetRewardTab(2);
            OnQuickSellState(null, null, "false");
            if (selected)
            {
                ReFreshTabContent();
            }
            return true;
        }

        /// <summary>
        /// Drawings tab: highlights banner 5 and rebuilds the drawings grid.
        /// </summary>
        bool OneDrawingsTabSelected(bool selected)
        {
            if (selected == false)
            {
                return false;
            }
            CurPackType = PlayerPackage.EPlayerPackageType.eDrawings;
            ReFreshWidget();
            OnQuickSellState(null, null, "false");
            
            GetRewardTab(5);
            RefDrawingsList();
            return true;
        }

        /// <summary>
        /// Material tab: highlights banner 6 and rebuilds the material grid.
        /// </summary>
        bool OneeMaterialTabSelected(bool selected)
        {
            if (selected == false)
            {
                return false;
            }
            CurPackType = PlayerPackage.EPlayerPackageType.eMaterial;
            ReFreshWidget();
            OnQuickSellState(null, null, "false");
            GetRewardTab(6);
            RefMatList();
            return true;
        }

        /// <summary>
        /// Clears the static dialogue callback before acting so it runs once, then reports the
        /// first use of eCallEquipment when the local data still shows it as new.
        /// </summary>
        void OnAssistantDialogueEndCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eCallEquipment))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eCallEquipment);
            }
        }

        /// <summary>
        /// Prop tab: highlights banner 1 and rebuilds the prop grid before leaving quick-sell.
        /// </summary>
        bool OnPropsTabSelected(bool selected)
        {
            if (selected == false)
            {
                return false;
            }
            CurPackType = PlayerPackage.EPlayerPackageType.ePorp;
            ReFreshWidget();
			GetRewardTab(1);
			RefPropList();
            OnQuickSellState(null, null, "false");
			return true;
        }

		/// <summary>
		/// Stores the index in recoverFrame, then selects BannerBtn1 to BannerBtn6: the one equal
		/// to index is on and the rest off. An index outside 1 to 6 turns all six off.
		/// </summary>
		public void GetRewardTab(int index)
		{
			recoverFrame.tab = index;
            for (int i = 1; i < 7; i++)
			{
				if (i == index)
				{
                    GetRoot().transform.FindChild("Banner/BannerBtn" + i).GetComponent<TabSelectedMono>().Selected(true, true);
				}
				else
				{
					GetRoot().transform.FindChild("Banner/BannerBtn" + i).GetComponent <TabSelectedMono >().Selected ( false ,true );
				}
			}
		}
        /// <summary>
        /// Hides the same six banner buttons that GetRewardTab highlights.
        /// </summary>
        public void HideAllTab()
        {
            for (int i = 1; i < 7; i++)
            {
                GetRoot().transform.FindChild("Banner/BannerBtn" + i).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// The local variable tab hides the CommonTab field inside this method.
        /// </summary>
        void OnTabSelected(string tabPath, bool selected)
        {
            if (null == GetRoot())
            {
                Logger.Assert((null != GetRoot()), GetType().ToString() + " GetRoot() is null!!!");
                return;
            }
            GameObject tab = GetRoot().transform.FindChild(tabPath).gameObject;
            UtilForFrame.TabSelected(tab, selected);
        }

        /// <summary>
        /// Binds the four pack types to their tab callbacks. A normal open starts on props; a
        /// recovered open keeps CurPackType and clears isNeedSetTab so the restore happens once.
        /// LazyFresh then switches to the tab, which runs its callback.
        /// </summary>
        void ResetTab()
        {
            if (null == tab)
            {
                tab = new CommonTab();
            }

            tab.SetTabData((int)PlayerPackage.EPlayerPackageType.ePorp, new TabParam(OnPropsTabSelected));
            tab.SetTabData((int)PlayerPackage.EPlayerPackageType.eEquipment, new TabParam(OnEquipTabSelected));
            tab.SetTabData((int)PlayerPackage.EPlayerPackageType.eDrawings, new TabParam(OneDrawingsTabSelected));
            tab.SetTabData((int)PlayerPackage.EPlayerPackageType.eMaterial, new TabParam(OneeMaterialTabSelected));
            if (recoverFrame.isNeedSetTab == false)
            {
                tab.mCurTabIndex = (int)PlayerPackage.EPlayerPackageType.ePorp;
                CurPackType = PlayerPackage.EPlayerPackageType.ePorp;
            }
            else
            {
                tab.mCurTabIndex = (int)CurPackType;
                recoverFrame.isNeedSetTab = false;
            }
            LazyFresh(null);
        }

        //lazy fresh
        public void LazyFresh(object obj)
        {
            // Nothing happens before the root is loaded; otherwise the capacity labels refresh and
            // the tab switch runs that tab's callback.
            GameObject mRoot = GetRoot();
            if (null == mRoot)
            {
                return;
            }

            ReFreshWidget();
            tab.ChangeTab((int)CurPackType);
        }

        //! 卡牌列表界面状态
        public EEquipListState mListState
        {
            get { return listState; }
            set { listState = value; }
        }
        //! 强化界面或状态
        public IFrameWithEquipInfo mEquipTab
        {
            get { return equipTab; }
            set { equipTab = value; }
        }
        //! 指定pos类型
        public int mPosFilter
        {
            get { return posFilter; }
            set { posFilter = value; }
        }

        /// <summary>
        /// IFrameWithEquipInfo
        /// </summary>
        /// <returns></returns>
        public RoleData GetRoleData()
        {
            // This frame has no role data, so the IFrameWithEquipInfo method returns null.
            return null;
        }
        /// <summary>
        /// Forwards to mEquipTab, or returns 0 when none is set.
        /// </summary>
        public int GetSelectedFormId()
        {
            if (null == equipTab)
            {
                return 0;
            }
            return equipTab.GetSelectedFormId();
        }
        /// <summary>
        /// Returns null unless curSelectedIdx is a valid index, for example -1 or a value equal to
        /// the count.
        /// </summary>
        public EquipData GetEquipData()
        {
            if (0 > curSelectedIdx || curSelectedIdx >= equipListData.Count)
            {
                return null;
            }
            return equipListData[curSelectedIdx];
        }

        /// <summary>
        /// Leaves through OnCardList2Home, so in quick-sell mode the Android back key also asks for
        /// confirmation.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            OnCardList2Home(null, null, string.Empty);
        }
    }
}
