/*
 * Runs a shop frame whose goods for each shop type are cached in LocalUserData.arenshop and drawn
 * as grid cells. An Event_ArenaDataChanged either offers the pay frame or sets the shop type and
 * then refreshes the open frame or opens it. OnActive subscribes the button and refresh handlers,
 * and OnDeactive removes the same ones. Switching tabs asks the server for a list only when the
 * cache for that type is missing or empty. A cell click stores its position and shows a confirm
 * box, after which BugArenaShop sends the purchase and applies the reply to the cell and the
 * cached leftBuy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using Welvavex.Logic.NetWork;
using ZensaRix.MLan;
using SimpleJson;
using Logger = ZensaRix.Util.Logger;


namespace Welvavex.Logic.UI.Frame
{
    public class ArenaShop : ListFrameBase
    {
        /// <summary>
        /// Position (server pos) of the item in the open buy dialog, set by ShowBuyBox.
        /// BugArenaShop reads it both when sending and when the reply handler runs, so the reply
        /// updates whichever position is stored at that moment.
        /// </summary>
        private int buyindex = 0;
        /// <summary>
        /// Item id copied from the cache in ShowBuyBox and sent as the Id of the purchase request.
        /// </summary>
        private int curBuyId = 0;
        /// <summary>
        /// Item count copied from the cache in ShowBuyBox and sent as the Num of the purchase
        /// request.
        /// </summary>
        private int curBuyNum = 0;
        /// <summary>
        /// Current shop type, used as the key into arenshop, ShopRefreshPrice and the coin count.
        /// Types 1, 2 and 3 get the extra tabs and the hourly countdown text; every other value
        /// takes the other branches.
        /// </summary>
        private int shopType = 1;
        /// <summary>
        /// Filled through the ref argument of Formula_cs.GetShopTypeTab in RefShopInfo; a null
        /// result hides the token icon, count and pipe.
        /// </summary>
        public string shopIcon = string.Empty;
        /// <summary>
        /// Cell objects keyed by their pos. ReFreshShopList walks them as lShopList[i + 1], so the
        /// keys are expected to run from 1 to Count with no gaps.
        /// </summary>
        private Dictionary<int, GameObject> lShopList = new Dictionary<int, GameObject>();
        /// <summary>
        /// Icon objects built inside cells, in the order OnReFreshShopItem created them.
        /// ReFreshShopList destroys entry i together with cell i + 1, so the two collections are
        /// kept the same length.
        /// </summary>
        private List<GameObject> lShopListItem = new List<GameObject>();

        public ArenaShop(int id)
            : base(id)
        {

        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        /// <summary>
        /// Handler for Event_ArenaDataChanged, registered in OnInitOnce; the cast assumes the event
        /// data is that type. When closeFrame is set it only shows an OK/Cancel box whose OK opens
        /// the pay frame, and it returns without changing shopType.
        /// </summary>
        public void OpenShop(EventDataBase eData)
        {
            Event_ArenaDataChanged eventData = (Event_ArenaDataChanged)eData;
            if (eventData.closeFrame)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(70179), EMsgBoxType.eOkAndCancelBtn, () =>
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)ZensaRix.UI.GUIFrameID.ePayFrame, true, () =>
                    {
                        // The lookup runs in the forward callback, once the pay frame has been
                        // forwarded to, and its close type is set to BackFrame only if the lookup
                        // returned a PayFrame.
                        PayFrame payFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.ePayFrame) as PayFrame;
                        if (payFrame != null)
                        {
                            payFrame.CurrCloseFrameType = CloseFrameType.BackFrame;
                        }
                    });
                }, null);
                return;
            }
            // Stored before either branch, so the refresh below and OnActive (reached through
            // ForwardFrame) both use the new type.
            shopType = eventData.shopType;
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)ZensaRix.UI.GUIFrameID.eArenaShop))
            {
                // The frame is already open, so the cells are refreshed in place. shopType is
                // passed as ReFreshShopList's isRef flag; any nonzero value, such as 2, reuses the
                // cells in lShopList instead of adding new ones.
                RefShopInfo();
                ReFreshShopList(shopType);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)ZensaRix.UI.GUIFrameID.eArenaShop);
            }
        }

        public override void OnInitOnce()
        {
            // Registered once for the frame's lifetime and removed in OnDestroy, unlike the button
            // handlers, which are tied to activation.
            IEventFactory.GetInstance().RegisterEvent(Event_ArenaDataChanged.EVENT_ID, this.OpenShop);
            // The prefab path is set before base.OnInitOnce is called, so it is in place while the
            // base method runs.
            this.framePrefabFile = "UI/Prefab/Layer_Background/ArenaShop/ArenaShop.prefab";
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            // Removes the same delegate that OnInitOnce added.
            IEventFactory.GetInstance().UnregisterEvent(Event_ArenaDataChanged.EVENT_ID, this.OpenShop);
            base.OnDestroy();
        }

        /// <summary>
        /// Every subscription added here has a matching removal in OnDeactive. Without that
        /// removal, reactivating the frame would attach each handler again and run it twice per
        /// event.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaShopClose] += CloseRankFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eBugArenaShop] += ShowBuyBox;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRefArenaShop] += ShowRefBox;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShopTypeSwitch] += this.RefShopType;
            ZensaRix.UI.GUIEventMgr.EventShopRefreshUI += this.RefAll;
            ZensaRix.UI.GUIEventMgr.EventRefreshUICB += RefShopInfo;
            RefShopInfo();
            // lShopList is empty after OnDeactive, so isRef 0 builds fresh cells from the cache.
            // ReFreshShopList indexes arenshop[shopType] directly, so that entry must exist here.
            ReFreshShopList(0);
            // For types 1 to 3, the first-click tutorial is shown once and the extra tab buttons
            // follow the VIP open state. The luck tab shows if either of the other two is open,
            // and it is selected as tab 1.
            if (shopType == 1 || shopType == 2 || shopType == 3)
            {
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
                {
                    int first_msg_code = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHomeShop);
                    UICommonUtil.ShowAssistant(first_msg_code, true, false);
                }
                bool fateShop_is_open = VIPData.GetInstance().IsOpenFun(EHomeFeature.eFateShop, false);
                bool blackMarketShop_is_open = VIPData.GetInstance().IsOpenFun(EHomeFeature.eBlackMarketShop, false);
                GetRoot().transform.FindChild("Btn_mystical").gameObject.SetActive(fateShop_is_open);
                GetRoot().transform.FindChild("Btn_black").gameObject.SetActive(blackMarketShop_is_open);
                GetRoot().transform.FindChild("Btn_luck").gameObject.SetActive(fateShop_is_open || blackMarketShop_is_open);
                ShangTabState(1);
            }
            else
            {
                GetRoot().transform.FindChild("Btn_mystical").gameObject.SetActive(false);
                GetRoot().transform.FindChild("Btn_black").gameObject.SetActive(false);
                GetRoot().transform.FindChild("Btn_luck").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Handler for EventShopRefreshUI. It redraws the existing cells with isRef 1, so every
        /// cached pos must already have a cell in lShopList, and then it updates the countdown
        /// text.
        /// </summary>
        public void RefAll()
        {
            this.ReFreshShopList(1);
            RefShopTime();
        }


        public override void OnDeactive()
        {
            // The server is told about the first click only when leaving shop type 1 while the
            // first-click flag is still set.
            if (shopType == 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeShop);
            }
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaShopClose] -= CloseRankFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eBugArenaShop] -= ShowBuyBox;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eRefArenaShop] -= ShowRefBox;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShopTypeSwitch] -= this.RefShopType;
            // The dictionaries are only emptied here; the cell and icon objects themselves are not
            // destroyed by this method.
            lShopList.Clear();
            lShopListItem.Clear();
            ZensaRix.UI.GUIEventMgr.EventShopRefreshUI -= this.RefAll;
            ZensaRix.UI.GUIEventMgr.EventRefreshUICB -= RefShopInfo;
            base.OnDeactive();
        }

        /// <summary>
        /// Tab index 1, 2 or 3 marks exactly one of the luck, mystical and black tabs as selected;
        /// any other value changes none of them.
        /// </summary>
        void ShangTabState(int tabindex)
        {
            TabSelectedMono luckTab = GetRoot().transform.FindChild("Btn_luck").GetComponent<TabSelectedMono>();
            TabSelectedMono mysticalTab = GetRoot().transform.FindChild("Btn_mystical").GetComponent<TabSelectedMono>();
            TabSelectedMono blackTab = GetRoot().transform.FindChild("Btn_black").GetComponent<TabSelectedMono>();

            switch (tabindex)
            {
                case 1:
                    luckTab.Selected(true, true, false);
                    mysticalTab.Selected(false, true, false);
                    blackTab.Selected(false, true, false);
                    break;
                case 2:
                    luckTab.Selected(false, true, false);
                    mysticalTab.Selected(true, true, false);
                    blackTab.Selected(false, true, false);
                    break;
                case 3:
                    luckTab.Selected(false, true, false);
                    mysticalTab.Selected(false, true, false);
                    blackTab.Selected(true, true, false);
                    break;
            }
        }

        /// <summary>
        /// Tab button handler; command carries the target shop type as text. A nonnumeric command
        /// asserts and returns, and picking the current type does nothing.
        /// </summary>
        public void RefShopType(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int newShopType = 0;
            if (int.TryParse(command, out newShopType) == false)
            {
                Logger.Assert(false, "Error:click RefShopType command convert to int error,command=" + command);
                return;
            }
            if (shopType == newShopType)
                return;
            ShangTabState(newShopType);
            // The maps are emptied before anything is drawn, so cells of the previous type are
            // never reused for the new one.
            lShopList.Clear();
            lShopListItem.Clear();
            shopType = newShopType;
            RefShopInfo();
            // Fetch only when the cache has no list, or an empty one, for this type. Otherwise the
            // cached goods are drawn at once.
            if (LocalUserData.GetInstance().arenshop.ContainsKey(shopType) == false
                || 0 >= LocalUserData.GetInstance().arenshop[shopType].Count)
            {
                CTSgetShopList ctsMsg = new CTSgetShopList();
                // Refresh 0 asks for the list. The screen stays blocked until the reply arrives,
                // on success or error.
                ctsMsg.Refresh = 0;
                ctsMsg.Type = shopType;
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                SocketClient.ShareInstance().SendMsg(ctsMsg, (json_d) =>
                {
                    STCgetShopList stcMsg = new STCgetShopList();
                    stcMsg.Parse(json_d);
                    if (stcMsg.code == ErrorCode.OK)
                    {
                        // The lambda reads the shopType field when the reply arrives. The list,
                        // the next refresh time and the hand refresh price are all stored under
                        // that type before the cells are drawn.
                        LocalUserData.GetInstance().RefArenaShop(stcMsg.List, shopType, stcMsg.NextRefreshClock);
                        LocalUserData.GetInstance().UpdateShopRefreshPrice(new cellMap { id = shopType, num = stcMsg.HandRefreshPrice });
                        SwitchShopType();
                    }
                    else
                    {
                        // Non-OK codes go out as a "nethint" event, and the cache is left
                        // unchanged.
                        EventSystem.Instance().DispatchEvent("nethint", stcMsg.code);
                    }
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                });
            }
            else
            {
                SwitchShopType();
            }
        }

        /// <summary>
        /// Clears the grid and adds a new cell for each cached entry, keys 1 to Count.
        /// OnReFreshShopItem fills each cell and registers it in lShopList under its pos.
        /// </summary>
        void SwitchShopType()
        {
            ClearGrid();
            for (int i = 0; i < LocalUserData.GetInstance().arenshop[shopType].Count; i++)
            {
                ArenaShopData tcUData = new ArenaShopData();
                tcUData.id = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_id;
                tcUData.costNum = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_num;
                tcUData.costType = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.money_type;
                tcUData.index = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.pos;
                tcUData.num = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.price;
                tcUData.leftBuy = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.leftBuy;
                AddCardSoul("UI/Prefab/Layer_Background/ArenaShop/ArenaShopCell.prefab", tcUData, OnReFreshShopItem);
            }
            CenterListerCamera();
        }

        /// <summary>
        /// Refresh button handler. It takes the refresh price for the current type from the first
        /// matching ShopRefreshPrice entry, or 0 if none matches, and builds the prompt from the
        /// currency name, the price and the tab name.
        /// </summary>
        public void ShowRefBox(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Only a ref buffer for GetShopTypeTab; the key it receives is not used.
            string sheetKey = string.Empty;
            int costRef = 0;
            List<cellMap> tmpRefreshPriceList = LocalUserData.GetInstance().ShopRefreshPrice;
            for (int i = 0, cnt = tmpRefreshPriceList.Count; i < cnt; i++)
            {
                if (tmpRefreshPriceList[i].id == shopType)
                {
                    costRef = tmpRefreshPriceList[i].num;
                    break;
                }
            }
            string strDialogContext = MLangMgr.Inst().GetTextById(100036, GetCurRencyRef(), costRef.ToString(), Formula_cs.GetShopTypeTab(shopType, ref sheetKey));

            // OK calls OnRefShop; Cancel calls the empty OnRefShopNo.
            MessageBox.Show(strDialogContext, EMsgBoxType.eOkAndCancelBtn, OnRefShop, OnRefShopNo);
        }

        public void OnRefShopNo() { }
        /// <summary>
        /// Passes 1 and the current type to arenaHandler.ShowRankList. The purchase reply
        /// SHOP_BUY_ITEMS_UNMATCH makes the same call with 0.
        /// </summary>
        public void OnRefShop()
        {
            arenaHandler.ShowRankList(1, shopType);
        }

        /// <summary>
        /// Wrapper around base.AddItem that always passes true as the last argument.
        /// </summary>
        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            base.AddItem(itemPrefabFile, aData, callbacktion, true);
        }

        /// <summary>
        /// Updates the title, the countdown and the token area. GetShopTypeTab returns the title
        /// and also writes shopIcon through its ref argument, so the icon check below depends on
        /// that call coming first.
        /// </summary>
        public void RefShopInfo()
        {
            GetRoot().transform.FindChild("Tittle/arena_shop").GetComponent<UILabel>().text = Formula_cs.GetShopTypeTab(shopType, ref shopIcon);
            RefShopTime();
            if (shopIcon != null)
            {
                (GetRoot().transform.FindChild("token/token_icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap).textureFileName = shopIcon;
            }
            else
            {
                GetRoot().transform.FindChild("token/token_icon").gameObject.SetActive(false);
                GetRoot().transform.FindChild("token/num").gameObject.SetActive(false);
                GetRoot().transform.FindChild("token/pipe").gameObject.SetActive(false);
            }
            // The coin count for the current type is written even when the token row was hidden
            // above.
            GetRoot().transform.FindChild("token/num").GetComponent<UILabel>().text = LocalUserData.GetInstance().GetShopCionCountByType(shopType).ToString();
        }

        /// <summary>
        /// Refresh countdown text. For types 1 to 3, a value above 24 switches to the other text id
        /// and is shown less 24. For example, 30 is shown as 6.
        /// </summary>
        private void RefShopTime()
        {
            // The 24-hour split reads the single LocalUserData.nextRefresh value, shared by types
            // 1, 2 and 3.
            if (shopType == 1 || shopType == 2 || shopType == 3)
            {
                int tabId = 100035;
                int nextRefresh = LocalUserData.GetInstance().nextRefresh;
                if (nextRefresh > 24)
                {
                    tabId = 100047;
                    nextRefresh -= 24;
                }
                string strTmp = MLangMgr.Inst().GetTextById(tabId, nextRefresh.ToString());
                GetRoot().transform.FindChild("Tittle/ArenaShopTime").GetComponent<UILabel>().text = strTmp;
            }
            else
            {
                // Other types always show text 100048 with the fixed value 12, and nextRefresh is
                // not read.
                string strTmp = MLangMgr.Inst().GetTextById(100048, 12.ToString());
                GetRoot().transform.FindChild("Tittle/ArenaShopTime").GetComponent<UILabel>().text = strTmp;
            }
        }

        /// <summary>
        /// Redraws the goods of shopType. isRef 0 adds new cells; any other value refills the
        /// existing cell at each entry's pos, so each pos must already be a key in lShopList. The
        /// cleanup first resets cells from an earlier draw.
        /// </summary>
        void ReFreshShopList(int isRef)
        {
            // Cleanup pairs cell i + 1 with icon i. For example, with 6 cells, keys 1 to 6 are
            // reset and icons 0 to 5 are destroyed.
            if (0 < lShopList.Count)
            {
                for (int i = 0; i < lShopList.Count; ++i)
                {
                    // The sold-out marker is hidden here; OnReFreshShopItem shows it again when
                    // leftBuy is 0 or less.
                    lShopList[i + 1].transform.FindChild("take").gameObject.SetActive(false);
                    if (0 < lShopListItem.Count)
                    {
                        GameObject.Destroy(lShopListItem[i]);
                    }
                    // Colliders are turned back on so that cells made clickable again respond to
                    // input.
                    lShopList[i + 1].GetComponent<BoxCollider>().enabled = true;

                }
                // Emptied so that OnReFreshShopItem can append the new icons in the same order.
                lShopListItem.Clear();
            }

            //==========重新刷新货页==========
            for (int i = 0; i < LocalUserData.GetInstance().arenshop[shopType].Count; i++)
            {
                ArenaShopData itemGrid = new ArenaShopData();
                itemGrid.id = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_id;
                itemGrid.costNum = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_num;
                itemGrid.costType = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.money_type;
                itemGrid.index = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.pos;
                itemGrid.num = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.price;
                itemGrid.leftBuy = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.leftBuy;
                if (isRef == 0)
                {
                    AddCardSoul("UI/Prefab/Layer_Background/ArenaShop/ArenaShopCell.prefab", itemGrid, OnReFreshShopItem);
                }
                else
                {
                    OnReFreshShopItem(itemGrid, lShopList[LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.pos]);
                }
            }
            CenterListerCamera();
        }

        /// <summary>
        /// Fills one cell from shopdata. It is the grid callback for new cells and is also called
        /// directly for existing ones. It records the cell under its pos and wires the buy click,
        /// then builds the icon and name from the item tables.
        /// </summary>
        public void OnReFreshShopItem(GridContentUserData userData, GameObject itemGo)
        {
            ArenaShopData shopdata = (ArenaShopData)userData;
            BtnMonoHandler itemHander = null;
            if (null != itemGo.transform.GetComponent<BtnMonoHandler>())
            {
                itemHander = itemGo.transform.GetComponent<BtnMonoHandler>();
            }

            // A cell already present at this pos is replaced, so each pos keeps only its latest
            // cell.
            if (lShopList.ContainsKey(shopdata.index) == true)
            {
                lShopList[shopdata.index] = itemGo;
            }
            else
            {
                lShopList.Add(shopdata.index, itemGo);
            }

            // Buyable cells get a new BtnMonoHandler that raises eBugArenaShop with the pos as
            // text, which reaches ShowBuyBox. The old handler is destroyed first so only one stays
            // on the cell.
            if (0 < shopdata.leftBuy)
            {
                itemGo.transform.FindChild("take").gameObject.SetActive(false);
                if (null != itemHander)
                {
                    GameObject.Destroy(itemGo.transform.GetComponent<BtnMonoHandler>());
                }
                itemHander = itemGo.AddComponent<BtnMonoHandler>();
                itemHander.eventID = GUIFrameEventID.eBugArenaShop;
                itemHander.EventMsg = shopdata.index.ToString();
            }
            else
            {
                // When leftBuy is 0 or less, the sold-out marker is shown and the click handler is
                // removed.
                itemGo.transform.FindChild("take").gameObject.SetActive(true);
                GameObject.Destroy(itemHander);
            }

            // costNum holds the item count (item_num) and num holds the price, so "x" plus the
            // count goes on the num label and the price goes on the button.
            itemGo.transform.FindChild("num").GetComponent<UILabel>().text = "x" + shopdata.costNum.ToString();
            itemGo.transform.FindChild("Button/Label").GetComponent<UILabel>().text = shopdata.num.ToString();
            itemGo.transform.FindChild("Button/pricetype").GetComponent<UISprite>().spriteName = Formula_cs.GetCurrencyType(shopdata.costType);

            // Filled by whichever callback GetItemDataByID runs. Each callback builds the icon
            // under the cell's "icon" child, hides its "Label" and sets item_name.
            GameObject shopItem = null;
            // 获取item表数据。
            Formula_cs.GetItemDataByID(shopdata.id, (json_d) =>
            {
                all_cards_info.all_cards_info_data tmpData1 = (all_cards_info.all_cards_info_data)json_d;
                // Card types other than the three listed leave shopItem null, but the name is
                // still set.
                switch (tmpData1.card_type)
                {
                    case (int)EItemType.eCard:
                        shopItem = UICommonUtil.MakeHeroCard(tmpData1, itemGo.transform.FindChild("icon").gameObject);
                        shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                        break;
                    case (int)EItemType.eSoulCard:
                        shopItem = UICommonUtil.MakeSoulCard(tmpData1, shopdata.num, itemGo.transform.FindChild("icon").gameObject);
                        shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                        break;
                    case (int)EItemType.eSoldierCard:
                        shopItem = UICommonUtil.MakeSoldierCard(tmpData1, shopdata.num, itemGo.transform.FindChild("icon").gameObject);
                        shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                        break;
                    default: break;
                };
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData1.name);
            }, (json_d) =>
            {
                equipment_info.equipment_info_data tmpData2 = (equipment_info.equipment_info_data)json_d;
                itemInfo tmpData5 = new itemInfo { item_id = shopdata.id, num = 0, type = (int)EItemType.eEquip };
                shopItem = UICommonUtil.MakeEquipCardSquare(tmpData5, itemGo.transform.FindChild("icon").gameObject);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData2.name);
            }, (json_d) =>
            {
                rune_info.rune_info_data tmpData4 = (rune_info.rune_info_data)json_d;
                shopItem = UICommonUtil.MakeRuneSquareCard(shopdata.id, shopdata.num, itemGo.transform.FindChild("icon").gameObject);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData4.name);
                // Only the rune icon has its scale reset to one.
                shopItem.transform.localScale = Vector3.one;
            }, (json_d) =>
            {
                equipment_info.equipment_info_data tmpData3 = (equipment_info.equipment_info_data)json_d;
                itemInfo tmpData6 = new itemInfo { item_id = shopdata.id, num = 0, type = (int)EItemType.eEquip };
                shopItem = UICommonUtil.MakeEquipFragSquare(tmpData6, itemGo.transform.FindChild("icon").gameObject);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData3.name);
            }, (json_d) =>
            {
                item_info.item_info_data tmpData5 = (item_info.item_info_data)json_d;
                // An item row that is null asserts and returns before any icon or name is set.
                if (null == tmpData5)
                {
                    Logger.Assert(false, "Error:item_info.item_info_data is null");
                    return;
                }
                itemInfo tmpData6 = new itemInfo { item_id = shopdata.id, num = 0, type = (int)EItemType.eProp };
                shopItem = UICommonUtil.MakeItemSquare(tmpData6, itemGo.transform.FindChild("icon").gameObject);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData5.name);
            }, (json_d) =>
            {
                // This callback and the next build the same material square and differ only in
                // whether Icon_Item is shown.
                equipment_blueprint_info.equipment_blueprint_info_data tmpData2 = (equipment_blueprint_info.equipment_blueprint_info_data)json_d;
                shopItem = UICommonUtil.MakeMaterialSquare(shopdata.id, 0, itemGo.transform.FindChild("icon").gameObject);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData2.name);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                shopItem.transform.FindChild("Icon_Item").gameObject.SetActive(true);
            }, (json_d) =>
            {
                equipment_blueprint_info.equipment_blueprint_info_data tmpData1 = (equipment_blueprint_info.equipment_blueprint_info_data)json_d;
                shopItem = UICommonUtil.MakeMaterialSquare(shopdata.id, 0, itemGo.transform.FindChild("icon").gameObject);
                itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tmpData1.name);
                shopItem.transform.FindChild("Label").gameObject.SetActive(false);
                shopItem.transform.FindChild("Icon_Item").gameObject.SetActive(false);
            }, null
                );
            // Adds whatever shopItem holds when GetItemDataByID returns. The UIGrid two levels up
            // is then repositioned so the cell layout is updated.
            lShopListItem.Add(shopItem);
            (itemGo.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        /// <summary>
        /// Currency name for the refresh prompt, chosen by shop type: 1 gives 9002, 4 gives 9006, 5
        /// gives 9007, and any other type, including 2 and 3, gives 9002.
        /// </summary>
        public string GetCurRencyRef()
        {
            switch (shopType)
            {
                case 1: return MLangMgr.Inst().GetText(9002);
                case 4: return MLangMgr.Inst().GetText(9006);
                case 5: return MLangMgr.Inst().GetText(9007);
                default: return MLangMgr.Inst().GetText(9002);
            }
        }

        /// <summary>
        /// Currency name chosen by the item's money_type, not by shop type: 1 gives 9001, 2 gives
        /// 9002, 3 gives 9006, 4 gives 9007, and anything else gives 9002.
        /// </summary>
        public string GetCurRencyName(int CurrencyType)
        {
            switch (CurrencyType)
            {
                case 1:
                    return MLangMgr.Inst().GetText(9001);
                case 2:
                    return MLangMgr.Inst().GetText(9002);
                case 3: return MLangMgr.Inst().GetText(9006);
                case 4: return MLangMgr.Inst().GetText(9007);
                default: return MLangMgr.Inst().GetText(9002);
            }
        }

        /// <summary>
        /// Buy click handler; command is the pos text put on the cell by OnReFreshShopItem.
        /// Convert.ToInt32 throws on text that is not a number. A missing type or pos in the cache
        /// is logged and the method returns.
        /// </summary>
        public void ShowBuyBox(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            buyindex = System.Convert.ToInt32(command);
            if (LocalUserData.GetInstance().arenshop.ContainsKey(shopType) == false)
            {
                Logger.LogWarning("error! arenshop is not contain the key .Key is shopType:" + shopType);
                return;
            }
            if (LocalUserData.GetInstance().arenshop[shopType].ContainsKey(buyindex) == false)
            {
                Logger.LogWarning("error! dictionary is not contain the key .Key is buyindex:" + buyindex);
                return;
            }
            // Id and count are captured now, so BugArenaShop sends these values even if the cache
            // changes before the confirm.
            curBuyId = LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.item_id;
            curBuyNum = LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.item_num;

            int costNum = LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.price;
            int costType = LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.money_type;
            string CurrencyType = GetCurRencyName(costType);
            // The item name is read back from the cell's label, so the cell at buyindex must be in
            // lShopList.
            string strDialogContext1 = MLangMgr.Inst().GetTextById(100038, CurrencyType, costNum.ToString(), lShopList[buyindex].transform.FindChild("item_name").GetComponent<UILabel>().text,
                                                LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.item_num.ToString());
            string strDialogContext2 = MLangMgr.Inst().GetTextById(910638, costNum.ToString(), CurrencyType);

            // Money type 2 passes true as the last argument of ShowMessageBoxJP.
            bool refillJp = (costType == 2);

            UICommonUtil.ShowMessageBoxJP(strDialogContext1, strDialogContext2, BugArenaShop, refillJp);
        }

        /// <summary>
        /// Sends the purchase for the stored type, position, id and count, blocking the screen
        /// until the reply arrives. The reply handler removes the block before any branch runs.
        /// </summary>
        public void BugArenaShop()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            CTSbuyItem buyMsg = new CTSbuyItem();
            buyMsg.Type = shopType;
            buyMsg.Pos = buyindex;
            buyMsg.Id = curBuyId;
            buyMsg.Num = curBuyNum;
            SocketClient.ShareInstance().SendMsg(buyMsg, (json_d) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCbuyItem stcMsg = new STCbuyItem();
                stcMsg.Parse(json_d);
                if (stcMsg.code == ErrorCode.OK)
                {
                    // LeftBuy 0 or less marks the cell sold out and removes its click handler; for
                    // example, LeftBuy 2 leaves the cell buyable.
                    if (0 >= stcMsg.LeftBuy)
                    {
                        if(lShopList.ContainsKey(buyindex))
                        {
                            lShopList[buyindex].transform.FindChild("take").gameObject.SetActive(true);
                            GameObject.Destroy(lShopList[buyindex].transform.GetComponent<BtnMonoHandler>());
                        }
                    }
                    RefShopInfo();
                    // Only leftBuy is written back into the cache entry; the other fields of the
                    // entry stay as they were.
                    LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.leftBuy = stcMsg.LeftBuy;

                    // 服务器返回购买成功展示奖励
                    List<int> list_id = new List<int>();
                    List<int> list_num = new List<int>();
                    // The reward frame shows the single item id and count returned in the reply.
                    list_id.Add(stcMsg.Item_id);
                    list_num.Add(stcMsg.Item_num);

                    UICommonUtil.ForwardGetGiftFrame(list_id, list_num);
                }
                else if (stcMsg.code == ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND)
                {//竞技场 商店  数值钻石不够，提示购买钻石
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond), EMsgBoxType.eOkAndCancelBtn, () =>
                    {
                        PayFrame.OpenPayFrame();
                    });
                }
                else if (stcMsg.code == ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD)
                {//竞技场 商店 刷新 数值金币不够，提示购买金币
                    UICommonUtil.OnBuyGoldByMode();
                }
                else if (stcMsg.code == ErrorCode.SHOP_BUY_ITEMS_UNMATCH)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(910923), EMsgBoxType.eTips);
                    // The whole cache is cleared for every shop type, not just the current one,
                    // before ShowRankList is called with 0.
                    LocalUserData.GetInstance().arenshop.Clear();
                    arenaHandler.ShowRankList(0, shopType);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stcMsg.code);
                }
            });
        }

        /// <summary>
        /// Close handler. It clears independentControl on the arena frame and then goes back one
        /// frame. The lookup result is cast and used without a check, so the arena frame must exist
        /// and be an ArenaFrame.
        /// </summary>
        public void CloseRankFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            ArenaFrame tcFrame = (ArenaFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eArenaFrame);
            tcFrame.independentControl = false;
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// The Android back button runs the base handling and then the same close path, with null
        /// arguments.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            CloseRankFrame(null, null, string.Empty);
        }
    }
}
