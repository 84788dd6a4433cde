/*
 * Runs a purchase screen with three tabs: a list of products to buy, a VIP privilege view shown
 * through a separate frame, and a list of VIP gift boxes. OnActive subscribes this frame's
 * handlers to GUIEventMgr click events and to the gift-list event, then finds its widgets and
 * applies the current tab. OnDeactive removes the same subscriptions, so the two lists must stay
 * paired. Every tab change goes through RefFrameState. Purchases send a request over SocketClient
 * and act on the response code in a callback. VipBtnType, CurrCloseFrameType, gameList and index
 * are state shared between these handlers and the static openers.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.MLan;
using Welvavex.Logic.Pay;
using ZensaRix.Plat;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using System;
using ZensaRix.Db;
using Welvavex.Logic.Util;
using System.Collections.Generic;
using Logger = ZensaRix.Util.Logger;


namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// A list frame whose grid holds either product cells (filled by ReFreshPay) or gift box cells
    /// (filled by ReFreshVipGift), depending on the active tab.
    /// </summary>
    public class PayFrame : ListFrameBase
    {
        private UILabel title;
        
        private UILabel btn_name;
        
        private UILabel cur_vip;
        
        private UILabel cur_gem;
        
        private UILabel next_gem;
        
        private UILabel next;
        
        private UILabel item;
        
        private UISlider slider;
        
        private UIScrollView scroll;
        
        public GUIAssetType assetResoType = new GUIAssetType();
        
        /// <summary>
        /// The tab currently shown. InitOnce opens on this value, OnClickHeadBtn updates it, and
        /// OnClosePayFrame resets it to ePay. ClickOK sets it before activating so the frame opens
        /// on the privilege tab.
        /// </summary>
        public Welvavex.Logic.UData.BtnType VipBtnType = Welvavex.Logic.UData.BtnType.ePay;
        
        /// <summary>
        /// Set by OpenPayFrame. OnClosePayFrame reads it to choose between deactivating and
        /// BackFrame.
        /// </summary>
        public CloseFrameType CurrCloseFrameType;
        
        /// <summary>
        /// Text ids used for the title, resolved through MLangMgr in RefFrameState.
        /// </summary>
        const int pay_id = 101137;
        
        const int privilege_id = 101162;

        const int package_id = 910316;

        private TabSelectedMono tabPay;

        private TabSelectedMono tabPrivilege;

        private TabSelectedMono tabPackage;

        /// <summary>
        /// The player's VIP level, clamped to MaxVip inside RefMainFaceText.
        /// </summary>
        private int vip; 
        
        /// <summary>
        /// Product tab passed to GetProductsbyTab in UpdataUIList; it stays 0 unless something sets
        /// it.
        /// </summary>
        public int tab;
        
        /// <summary>
        /// Written by the LoadVipGiftList loop before each AddItem and read by ReFreshVipGift as
        /// the gameList key.
        /// </summary>
        public int index;
        
        /// <summary>
        /// The VIP table row for the next level, fetched in RefMainFaceText; only gem_num is read.
        /// </summary>
        private ZensaRix.Db.vip_info.vip_info_data data;

        /// <summary>
        /// Holds the prefab asset after OnLoadFinished has added a reference to it.
        /// </summary>
        protected ZensaRix.Res.AssetRef assetRef;

        /// <summary>
        /// Gift cells keyed by index. Dictionary.Add throws on a duplicate key, so LoadVipGiftList
        /// clears the dictionary before each rebuild. OnBuyVipBox looks cells up here by VIP level.
        /// </summary>
        public Dictionary<int,GameObject> gameList = new Dictionary<int,GameObject>();
        
        public PayFrame(int id)
            : base(id)
        {
        }
        
        public override bool IsNeedShowBg()
        {
            return true;
        }
        
        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/Pay_Frame.prefab";
            base.OnInitOnce();
        }
        
        /// <summary>
        /// Each += here adds one more delegate. The matching -= in OnDeactive keeps a later
        /// activation from running the handlers twice.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.UI.GUIEventMgr.EventRefreshUICB	+= OnRefFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += OnClickHeadBtn;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePayFrame] += OnClosePayFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyVIPBox] += new ZensaRix.UI.GUIEventMgr.EventFunction(OnBuyVipBox);
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eVipBoxDetail] += new ZensaRix.UI.GUIEventMgr.EventFunction(OnVipBoxDetail);
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyProduct] += BuyProduct;
            IEventFactory.GetInstance().RegisterEvent(Event_LoadVipGiftList.EVENT_ID, LoadVipGiftList);
            // Runs on every activation, so the widgets are found again and the tab and header are
            // refreshed each time the frame opens.
            InitOnce();
        }
        
        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.EventRefreshUICB -= OnRefFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= OnClickHeadBtn;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePayFrame] -= OnClosePayFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyVIPBox] -= this.OnBuyVipBox;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eVipBoxDetail] -= this.OnVipBoxDetail;
            ZensaRix.UI.GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyProduct] -= BuyProduct;
            IEventFactory.GetInstance().UnregisterEvent(Event_LoadVipGiftList.EVENT_ID, LoadVipGiftList);
            base.OnDeactive();
        }
        
        /// <summary>
        /// Finds widgets by fixed child paths under the root. Transform.Find returns null for a
        /// missing path, and the .gameObject access then throws, so the prefab must contain every
        /// path used here.
        /// </summary>
        private void InitOnce()
        {
            var root = GetRoot();
            title = root.transform.Find("title").gameObject.GetComponent<UILabel>();

            cur_vip = root.transform.Find("Exp/level/num").gameObject.GetComponent<UILabel>();
            
            cur_gem = root.transform.Find("Exp/num1").gameObject.GetComponent<UILabel>();
            
            next_gem = root.transform.Find("Exp/num2").gameObject.GetComponent<UILabel>();
            
            next = root.transform.Find("text/Label").gameObject.GetComponent<UILabel>();
            
            item = root.transform.Find("Exp/item").gameObject.GetComponent<UILabel>();
            
            slider = root.transform.Find("Exp/Progress Bar").gameObject.GetComponent<UISlider>();

            scroll = root.transform.FindChild("ScrollView").GetComponent<UIScrollView>();


            tabPay = root.transform.FindChild("Btn_pay").GetComponent<TabSelectedMono>();
            tabPrivilege = root.transform.FindChild("Btn_privilege").GetComponent<TabSelectedMono>();
            tabPackage = root.transform.FindChild("Btn_package").GetComponent<TabSelectedMono>();

            // With VIP closed, the privilege and package tabs, the Exp block and the hint text are
            // hidden, leaving only the pay tab visible.
            if (false == Welvavex.Logic.UData.VIPData.GetInstance().IsOpenVIP)
            {
                HidenObject(root.transform.Find("Btn_privilege"));
                HidenObject(root.transform.Find("Exp"));
                HidenObject(root.transform.Find("text"));
                HidenObject(root.transform.Find("Btn_package"));

            }
            // The tab content is built first, then the VIP header labels and progress bar are
            // filled.
            RefFrameState(VipBtnType);
            RefMainFaceText();
        }
        

       /// <summary>
       /// Maps a tab to its title id and content. ePay rebuilds the product list and closes the VIP
       /// frame. eVipPrivilege empties the grid and opens the VIP frame on top. eVipPackage closes
       /// the VIP frame and asks VIPData for box state; its grid is filled by LoadVipGiftList when
       /// Event_LoadVipGiftList is raised.
       /// </summary>
       private void RefFrameState(Welvavex.Logic.UData.BtnType tabindex)
        {
            int titleId = 0;
            switch(tabindex)
            {
                case Welvavex.Logic.UData.BtnType.ePay:
                    titleId = pay_id;
                    ShowShopList(true);
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eVIPFrame, true);

                    break;
                case Welvavex.Logic.UData.BtnType.eVipPrivilege:
                    titleId = privilege_id;
                    ShowShopList(false);
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eVIPFrame);
                    break;
                case Welvavex.Logic.UData.BtnType.eVipPackage:
                    titleId = package_id;
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eVIPFrame, true);
                    VIPData.GetInstance().GetVipBoxState();

                    break;
                default:
                   // For an unknown value, titleId stays 0 and none of the three tabs below is
                   // marked selected.
                   Logger.LogWarning("error! the tabindex is Overrun. tabindex:" + tabindex);
                    break;
            }

            scroll.UpdateScrollbars();
            
            title.text = MLangMgr.Inst().GetText(titleId);

            // For any known tab value, exactly one of these three comparisons is true.
            tabPay.Selected(Welvavex.Logic.UData.BtnType.ePay == tabindex, true);
            tabPrivilege.Selected(Welvavex.Logic.UData.BtnType.eVipPrivilege == tabindex, true);
            tabPackage.Selected(Welvavex.Logic.UData.BtnType.eVipPackage == tabindex,true);
        }

        /// <summary>
        /// Replaces the grid contents with one Pay_Item cell per VIP box, each filled by
        /// ReFreshVipGift, then recenters the list camera.
        /// </summary>
        protected virtual void LoadVipGiftList(EventDataBase data)
        {
            var vipBoxDataList = VIPData.GetInstance().GetVipBoxList();

            // A null or empty box list asserts and returns before ClearGrid, so the grid keeps
            // whatever it showed before.
            if (null == vipBoxDataList || 0 >= vipBoxDataList.Count)
            {
                Logger.Assert(false, "Error: VIPData.GetInstance ().GetVipBoxList () is null");
                return;
            }

            ClearGrid();
            gameList.Clear();
            index = 0;
            for(int i = 0, max = vipBoxDataList.Count; i < max; i++)
            {
                VipBoxData curData = vipBoxDataList[i];
                // Sets index to the loop position before the cell is added; for example, the third
                // box gives index 2, which ReFreshVipGift uses as its gameList key.
                index = i;
                AddItem("UI/Prefab/Layer_Background/Pay_Item.prefab", curData, this.ReFreshVipGift);
            }

            CenterListerCamera();
        }
        

        /// <summary>
        /// Fills one gift cell: description, name and price plus currency. The icon raises
        /// eVipBoxDetail with the box's VIP level. A box already bought shows the take2 and take3
        /// sprites and its click raises eNone; otherwise a click raises eBuyVIPBox with the VIP
        /// level.
        /// </summary>
        public void ReFreshVipGift(GridContentUserData userData, GameObject cell)
        {
            VipBoxData curData = (VipBoxData)userData;
            UILabel text = cell.transform.FindChild("text").GetComponent<UILabel>();
            text.text = MLangMgr.Inst().GetText(curData.BoxData.gift_des);
            text = cell.transform.FindChild("fight/goods").GetComponent<UILabel>();
            text.text = MLangMgr.Inst().GetText(curData.BoxData.gift_name);
            text = cell.transform.FindChild("fight/money").GetComponent<UILabel>();
            // By this point text has been repointed to fight/money; the price is written there
            // once the currency text is looked up.
            string money = curData.BoxData.gift_price.ToString();

            BtnMonoHandler m = cell.transform.FindChild("Friend_Icon").GetComponent<BtnMonoHandler>();
            m.eventID = ZensaRix.UI.GUIFrameEventID.eVipBoxDetail;
            m.EventMsg = curData.BoxData.vip.ToString();

            string currency = MLangMgr.Inst().GetText(curData.BoxData.gift_currency);
            text.text = money + currency;
            BtnMonoHandler btn = cell.GetComponent<BtnMonoHandler>();
            if (true == curData.IsAlreardyBuy)
            {
                cell.transform.FindChild("background/take2").GetComponent<UISprite>().enabled = true;
                cell.transform.FindChild("background/take3").GetComponent<UISprite>().enabled = true;
                btn.eventID = ZensaRix.UI.GUIFrameEventID.eNone;
            }
            else
            {
                btn.eventID = ZensaRix.UI.GUIFrameEventID.eBuyVIPBox;
                btn.EventMsg = curData.BoxData.vip.ToString();
            }

            // The key is whatever index holds when this callback runs.
            gameList.Add(index, cell);
            (cell.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        
        /// <summary>
        /// Deactivates the given object; a null transform only logs an assertion.
        /// </summary>
        private void HidenObject(Transform trans)
        {
            if(null != trans && null != trans.gameObject)
            {
                trans.gameObject.SetActive(false);
            }
            else
            {
                Logger.Assert(false, "PayFrame.cs ob is null");
            }
        }
        
        /// <summary>
        /// Instantiates the loaded prefab, adds a reference so the asset stays loaded while
        /// assetRef holds it, and makes the instance the frame root.
        /// </summary>
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject obj = InstantiateFrame(asset.Asset);
            asset.AddRef();
            assetRef = asset;
            SetRoot(obj);
        }
        
        /// <summary>
        /// The command carries the tab number as text; for example, "1" becomes BtnType value 1.
        /// Non-numeric text asserts. Clicking the tab already shown does nothing. VipBtnType is
        /// updated only after RefFrameState has run.
        /// </summary>
        public void OnClickHeadBtn(GameObject go, UnityEngine.Object obj, string command)
        {

            int btnType;
            if (false == int.TryParse(command,out btnType))
            {
                Logger.Assert(false, "Error:click VIPType command convert to int error,command=" + command);
                return;
            }

            if ((int)VipBtnType == btnType)
            {
                return;
            }


            RefFrameState((Welvavex.Logic.UData.BtnType)btnType);

            VipBtnType = (Welvavex.Logic.UData.BtnType)btnType;
        }
        
        /// <summary>
        /// Always empties the grid; it refills it with products only when show is true.
        /// </summary>
        private void ShowShopList(bool show)
        {

            ClearGrid();

            if (show)
            {
                UpdataUIList();
                scroll.UpdateScrollbars();
            }


        }
        
        /// <summary>
        /// Records how the frame was opened so closing can match it. BackFrame pushes the frame
        /// through ForwardFrame with closeCur; any other type simply activates it, and closeCur is
        /// then ignored. If the pay frame is not registered, nothing happens.
        /// </summary>
        public static void OpenPayFrame(CloseFrameType type = CloseFrameType.DeActive, bool closeCur = false)
        {
            
            PayFrame curPayFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePayFrame) as PayFrame;
            
            if (null == curPayFrame)
            {
                return;
            }

            curPayFrame.CurrCloseFrameType = type;

            if (CloseFrameType.BackFrame == type)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePayFrame, closeCur);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
            }
            
        }

        /// <summary>
        /// Shows the contents of the box for the VIP level in the command, using parallel item and
        /// count lists filled by VIPData. Non-numeric text returns silently.
        /// </summary>
        private void OnVipBoxDetail(GameObject go, UnityEngine.Object obj, string command)
        {
            int vipLevel = 0;
            if (false == int.TryParse(command, out vipLevel))
            {
                return;
            }
            
            List<int> itemList = new List<int>();
            List<int> numList = new List<int>();
            VIPData.GetInstance().GetVipBoxGiftByVipLevel(vipLevel, itemList, numList);

            string boxName = MLangMgr.Inst().GetText(101302);
            string msg = boxName;

            UICommonUtil.ShowGetGiftFrame(itemList, numList, false, msg);
        }

        /// <summary>
        /// Asks for confirmation with the price, then on OK blocks the screen and sends the buy
        /// request. The reply unblocks the screen. Success shows the gifts, marks the box bought in
        /// VIPData and switches on the bought sprites of its cell. A shortage code offers to jump
        /// to the pay tab; other codes go to the "nethint" event.
        /// </summary>
        protected virtual void OnBuyVipBox(GameObject go, UnityEngine.Object obj, string command)
        {
            int vip = 0;
            if (false == int.TryParse(command, out vip))
            {
                Logger.Assert(false, "Error: command(vip level) convert int error ; command=" + command);
                return;
            }
            VipBoxData curData = VIPData.GetInstance().GetVipBoxByVipLevel(vip);
            if (null == curData)
            {
                Logger.Assert(false, "Error: VipBoxData is null vip level=" + command);
                return;
            }

            string money = curData.BoxData.gift_price.ToString();
            string currency = MLangMgr.Inst().GetText(curData.BoxData.gift_currency);
            // The quantity shown in the confirmation is always 1.
            string amount = 1.ToString();
            string good = MLangMgr.Inst().GetText(curData.BoxData.gift_name);

            // Message 100038 takes its four values in this order: price, currency, amount, name.
            string msg = MLangMgr.Inst().GetTextById(100038, new string[] { money, currency, amount, good });


            MessageBox.Show(msg, EMsgBoxType.eOkAndCancelBtn, () => {

                // The screen stays blocked until the response callback below clears it.
                UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                CTSbuyVipGift m = new CTSbuyVipGift();
                m.Level = vip;

                SocketClient.ShareInstance().SendMsg(m, jd => {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCbuyVipGift back = new STCbuyVipGift();
                    back.Parse(jd);

                    if (ErrorCode.OK == back.code)
                    {
                        List<int> itemList = new List<int>();
                        List<int> numList = new List<int>();
                        VIPData.GetInstance().GetVipBoxGiftByVipLevel(vip, itemList, numList);

                        string boxName = MLangMgr.Inst().GetText(101302);
                        UICommonUtil.ShowAndForwareGiftFrame(itemList, numList, false, boxName);
                        Welvavex.Logic.UData.VIPData.GetInstance().UpdateVipBoxStage(vip, true);
                        // The cell is looked up by the bought VIP level, not by its position in
                        // the list; when it is missing, an assertion is logged.
                        if(gameList.ContainsKey(vip))
                        {
                            gameList[vip].transform.FindChild("background/take2").GetComponent<UISprite>().enabled = true;
                            gameList[vip].transform.FindChild("background/take3").GetComponent<UISprite>().enabled = true;
                        }
                        else
                        {
                            Logger.Assert(false, "Error:gameList not Contains vip,vip=" + vip.ToString());
                        }
                        
                                                                            
                    }
                    else if (ErrorCode.MAP_PVP_BUY_TIMES_NO_DIAMOND == back.code)
                    {
                        // OK reuses the tab click handler with ePay's number as text, which
                        // switches to the product list.
                        MessageBox.Show(MLangMgr.Inst().GetText(70179), EMsgBoxType.eOkAndCancelBtn, () => OnClickHeadBtn(null, null, ((int)BtnType.ePay).ToString()), null);
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", back.code);
                    }
                });
            
            },null, string.Empty, string.Empty, false);            
        }

        /// <summary>
        /// Always closes the VIP frame first. It then deactivates this frame, or returns to the
        /// previous frame when it was opened with BackFrame and resets the close type. Either way
        /// the next opening starts on the pay tab.
        /// </summary>
        public void OnClosePayFrame(GameObject go, UnityEngine.Object obj, string command)
        {            
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eVIPFrame, true);

            if (CloseFrameType.DeActive == CurrCloseFrameType)
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePayFrame, true);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
                CurrCloseFrameType = CloseFrameType.DeActive;
            }
            VipBtnType = Welvavex.Logic.UData.BtnType.ePay;            
        }
        
        /// <summary>
        /// Selects the privilege tab before activating; OnActive then calls InitOnce, which applies
        /// VipBtnType, so the frame opens there.
        /// </summary>
        public static void ClickOK()
        {
            PayFrame curPayFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePayFrame) as PayFrame;
            
            curPayFrame.VipBtnType = Welvavex.Logic.UData.BtnType.eVipPrivilege;
            
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame);
        }
        
        /// <summary>
        /// Shows the VIP level and diamond count, where a missing PurChaseInfo counts as 0. It then
        /// fills the progress toward the next level. For example, 150 diamonds against a gem_num of
        /// 600 gives a slider of 0.25 and a hint of 450 more. At MaxVip the next level is clamped,
        /// and the hint and count labels are hidden.
        /// </summary>
        private void RefMainFaceText()
        {
            vip = LocalUserData.GetInstance().userListData.vip;

            cur_vip.text = vip.ToString();

            int diamond = Welvavex.Logic.UData.LocalUserData.GetInstance().PurChaseInfo == null ? 0 : Welvavex.Logic.UData.LocalUserData.GetInstance().PurChaseInfo.diamonds;

            cur_gem.text = diamond.ToString();

            // Levels at or above MaxVip are clamped and the hint text object is hidden.
            if (vip >= VIPData.GetInstance().MaxVip)
            {
                vip = VIPData.GetInstance().MaxVip;
                GetRoot().transform.Find("text").gameObject.SetActive(false);
            }

            int nextVIP = vip + 1;
            if (nextVIP > VIPData.GetInstance().MaxVip)
            {
                nextVIP = VIPData.GetInstance().MaxVip;
            }

            
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Passed to GetVIPData along with the level.
            param.Add("gem_num", "int");

            data = Welvavex.Logic.UData.Formula_cs.GetVIPData(nextVIP, param);
            if (null == data)
            {
                Logger.Assert(false, "Error: Formula_cs.GetVIPData (nextVIP) data is null");
                return;
            }
            
            next_gem.text = data.gem_num.ToString();
            
            // A gem_num of 0 fills the bar instead of dividing by zero.
            if (0 == data.gem_num)
            {
                Logger.Assert(false, "Error: data.gem_num is null, vip=" + nextVIP.ToString());
                slider.value = 1f;
            }
            else
            {
                // The 0.001 floor keeps a sliver of bar visible at 0 diamonds; the check below
                // caps the value at 1 when diamonds exceed the requirement.
                slider.value = Mathf.Max(0.001f, (float)diamond / data.gem_num);
                if(slider.value > 1f)
                {
                    slider.value = 1f;
                }
            }

            
            if (vip == VIPData.GetInstance().MaxVip)
            {
                next.text = string.Empty;
                UpdateExpText(false);
            }
            else
            {
                UpdateExpText(true);
                // Mathf.Max keeps the shortfall at 0 when the player already has enough diamonds.
                next.text = MLangMgr.Inst().GetTextById(101138, new string[] { Mathf.Max(0, data.gem_num - diamond).ToString(), nextVIP.ToString() });
            }
            
        }

        /// <summary>
        /// Shows or hides the current and next gem counts. The item label shows "/" between them,
        /// or text 910877 when they are hidden.
        /// </summary>
        private void UpdateExpText(bool showExp)
        {
            if (null != cur_gem)
            {
                cur_gem.gameObject.SetActive(showExp);
            }
            if (null != next_gem)
            {
                next_gem.gameObject.SetActive(showExp);
            }
            if (null != item)
            {
                item.text = showExp ? "/" : MLangMgr.Inst().GetText(910877);
            }
        }
        
        /// <summary>
        /// Rebuilds the product list and header on the global refresh event. It does nothing on the
        /// package tab, whose grid holds gift cells.
        /// </summary>
        public void OnRefFrame()
        {
            if (Welvavex.Logic.UData.BtnType.eVipPackage == VipBtnType)
            {
                return;
            }
            ShowShopList(true);
            RefMainFaceText();
        }
        
        /// <summary>
        /// Fetches products for tab and ensures a month card and a week card are included. It sorts
        /// the list by ascending data.id and adds one Pay_Item cell per product.
        /// </summary>
        protected virtual void UpdataUIList()
        {
            List<ZensaRix.Plat.Product> shopList = PaymentFactory.GetInstance().GetProductsbyTab(tab);
            if (null == shopList)
            {

                Logger.Assert(false, "Error: PayFrame.cs curShow is null,shop list is null");
                return;
            }

            // Each call appends the first product of that card tab only if no product in the list
            // already has that tab.
            AddendShopToList(shopList, (int)DIAMOND_TABLE.eMonthCard);

            AddendShopToList(shopList, (int)DIAMOND_TABLE.eWeekCard);
            
            shopList.Sort(SortProduct);

            foreach (ZensaRix.Plat.Product curData in shopList)
            {
                AddItem("UI/Prefab/Layer_Background/Pay_Item.prefab", curData, this.ReFreshPay);
            }
            CenterListerCamera();

        }

        /// <summary>
        /// Fills one product cell and repositions the grid that is two levels above it.
        /// </summary>
        public void ReFreshPay(GridContentUserData userData, GameObject cell)
        {
            ZensaRix.Plat.Product curData = (ZensaRix.Plat.Product)userData;
            UpdateOneListItem(cell, curData);
            (cell.transform.parent.parent.GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

       
       /// <summary>
       /// Orders by data.id: -1 when one is lower, otherwise 1.
       /// </summary>
       public int SortProduct(ZensaRix.Plat.Product one, ZensaRix.Plat.Product two)
        {
            
            if (one.data.id < two.data.id)
            {
                return -1;
            }
            return 1;
        }

       /// <summary>
       /// Looks up the products for tabid; a null or empty result asserts and leaves list
       /// unchanged. For example, a list that already holds a month card product gets nothing
       /// appended, while a list without one gets month_list[0].
       /// </summary>
       public void AddendShopToList(List<ZensaRix.Plat.Product> list, int tabid)
       {
           List<ZensaRix.Plat.Product> month_list = PaymentFactory.GetInstance().GetProductsbyTab(tabid);
           if (null == month_list || 0 >= month_list.Count)
           {
               Logger.Assert(false, "Error:CateList is null。tabid=" + tabid);
               return;
           }

           bool bFind = false;
           foreach (ZensaRix.Plat.Product curData in list)
           {
               if(curData.data.tab == tabid)
               {
                   bFind = true;
               }
           }
           if (false == bFind)
           {
               list.Add(month_list[0]);
           }

       }
        
        /// <summary>
        /// firstBuy is true when the product was bought before or its first_num is 0. While it is
        /// false, the recommend icon and text are shown and first_description is used with
        /// first_num.
        /// </summary>
        protected void UpdateOneListItem(GameObject cell, ZensaRix.Plat.Product data)
        {

            bool isAlreadyBuy = UserBuyData.GetInstance().IsAlreadyBuyById(data.data.id);

            bool firstBuy = isAlreadyBuy || data.data.first_num == 0;

            if (false == firstBuy)
            {
                cell.transform.FindChild("RecommendIcon").gameObject.SetActive(true);
                cell.transform.FindChild("RecommendText").gameObject.SetActive(true);
            }
            
            UILabel text = cell.transform.FindChild("text").GetComponent<UILabel>();
            
            if (false == firstBuy)
            {
                text.text = MLangMgr.Inst().GetTextById(data.data.first_description, new string[] { data.data.first_num.ToString() });
            }
            else
            {
                text.text = MLangMgr.Inst().GetTextById(data.data.description, new string[] { data.data.give_num.ToString() });  
            }
            // Bought month and week cards replace the description with text 9088 and the remaining
            // day count.
            if (isAlreadyBuy)
            {
                if (data.data.tab == (int)DIAMOND_TABLE.eMonthCard)
                {
                    text.text = MLangMgr.Inst().GetTextById(9088, new string[] { UserBuyData.GetInstance().MonthHasDay.ToString() });
                }
                else if (data.data.tab == (int)DIAMOND_TABLE.eWeekCard)
                {
                    text.text = MLangMgr.Inst().GetTextById(9088, new string[] { UserBuyData.GetInstance().WeekHasDay.ToString() });
                }
            }

            text = cell.transform.FindChild("fight/goods").GetComponent<UILabel>();
            
            // The goods label adds give_num once bought and first_num before that; for example,
            // num 300 and first_num 300 show 600.
            if (isAlreadyBuy)
            {

                text.text = MLangMgr.Inst().GetTextById(data.data.name, new string[] { (data.data.num + data.data.give_num).ToString() });
            }
            else
            {
                text.text = MLangMgr.Inst().GetTextById(data.data.name, new string[] { (data.data.num + data.data.first_num).ToString() });
            }
            
            text = cell.transform.FindChild("fight/money").GetComponent<UILabel>();
            string money = MLangMgr.Inst().GetText(data.data.money);
            string currency = MLangMgr.Inst().GetText(data.data.currency);
            
            text.text = money + currency;

            cell.transform.FindChild("Friend_Icon/Army_Icon").GetComponent<UISprite>().spriteName = data.data.s_icon;
            // A cell without a handler gets one that raises eBuyProduct. An existing handler keeps
            // its eventID, and only EventMsg is set to the product id.
            BtnMonoHandler m = cell.GetComponent<BtnMonoHandler>();
            if (null == m)
            {
                m = cell.AddComponent<BtnMonoHandler>();
                m.eventID = GUIFrameEventID.eBuyProduct;
            }

            // Turns off the icon collider in product cells; in gift cells the same icon raises
            // eVipBoxDetail.
            cell.transform.FindChild("Friend_Icon").GetComponent<BoxCollider>().enabled = false;
            m.EventMsg = data.data.id.ToString();
            
        }
        
        /// <summary>
        /// Stops with a message when purchase is 0 in the game config. It then parses the table id,
        /// looks up its shop_info_ios row and checks the card limits locally. It asks the server
        /// for an order, and on OK hands the order id and table id to PaymentFactory.Buy.
        /// </summary>
        protected virtual void BuyProduct(GameObject go, UnityEngine.Object obj, string command)
        {

            if (LocalUserData.GetInstance().currGameConfig.purchase == 0)
            {
                MessageBox.Show(Welvavex.Logic.UData.LocalUserData.GetInstance().PurchaseMessage, EMsgBoxType.eOkBtn, null, null);
                return;
            }
            Logger.LogMsg("=========buy log:star");

            int goodid = 0;
            if (false == int.TryParse(command, out goodid))
            {
                Logger.Assert(false, "Error: click shop item,gooodid is not num。command=" + command);

                return;
            }

            ZensaRix.Db.shop_info_ios.shop_info_ios_data shopData = ZensaRix.Db.shop_info_ios.GetDataById(goodid);
            if (null == shopData)
            {
                Logger.Assert(false, "Error:  shop_info_ios.GetDataById (goodid) is null,goodid=" + command);
                return;
            }
            //检查购买卡的购买限制
            if (shopData.tab == (int)DIAMOND_TABLE.eMonthCard && Welvavex.Logic.UData.UserBuyData.GetInstance().MonthHasDay > (int)Welvavex.Logic.Data.NetMonthBuyLimit.eNormalUser)
            {
                // Month cards are refused when the remaining days exceed the eNormalUser limit
                // value; the week card check below works the same way.
                string hintBoxName = MLangMgr.Inst().GetText(91102);
                MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { hintBoxName, ((int)Welvavex.Logic.Data.NetMonthBuyLimit.eNormalUser).ToString() }), EMsgBoxType.eTips, null, null);
                return;
            }

            if (shopData.tab == (int)DIAMOND_TABLE.eWeekCard && Welvavex.Logic.UData.UserBuyData.GetInstance().WeekHasDay > (int)Welvavex.Logic.Data.NetWeekBuyLimit.eNormalUser)
            {
                string hintBoxName = MLangMgr.Inst().GetText(91104);
                MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { hintBoxName, ((int)Welvavex.Logic.Data.NetWeekBuyLimit.eNormalUser).ToString() }), EMsgBoxType.eTips, null, null);
                return;
            }
            
            // The request carries the platform name, the row's product_id and the device OS.
            CTSapplyNewOrderForSelf m = new CTSapplyNewOrderForSelf();
            m.Pf = PlatformFactory.GetInstance().GetPlatformName();
            m.ShopID = shopData.product_id;
            m.Os = Device.OS;
            SocketClient.ShareInstance().SendMsg(m, (jd) => {
                STCapplyNewOrderForSelf back = new STCapplyNewOrderForSelf();
                back.Parse(jd);

                if (ErrorCode.OK == back.code)
                {
                    // goodid here is the table id parsed from the command, not product_id.
                    PaymentFactory.GetInstance().Buy(PlatformFactory.GetInstance().GetBuySendData(0, back.OrderID, 0, string.Empty, 0, goodid));
                }
                else if (ErrorCode.APPLY_NEW_MONTH_CARD_BUY_LIMITED == back.code)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string hintBoxName = MLangMgr.Inst().GetText(91102);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { hintBoxName, ((int)Welvavex.Logic.Data.NetMonthBuyLimit.eNormalUser).ToString() }), EMsgBoxType.eTips, null, null);
                }
                else if(ErrorCode.APPLY_NEW_WEEK_CARD_OWNED_MONTH_CARD == back.code)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string monthBoxName = MLangMgr.Inst().GetText(91102);
                    string weekBoxName = MLangMgr.Inst().GetText(91104);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70279, new string[] { monthBoxName, weekBoxName }), EMsgBoxType.eTips, null, null);
                }
                else if (ErrorCode.APPLY_NEW_MONTH_CARD_OWNED_WEEK_CARD == back.code)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string monthBoxName = MLangMgr.Inst().GetText(91102);
                    string weekBoxName = MLangMgr.Inst().GetText(91104);
                    // Same message 70279 as the branch above, with the two card names in reverse
                    // order.
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70279, new string[] { weekBoxName, monthBoxName }), EMsgBoxType.eTips, null, null);
                }
                else if (ErrorCode.APPLY_NEW_WEEK_CARD_BUY_LIMITED == back.code)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    string hintBoxName = MLangMgr.Inst().GetText(91104);
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70235, new string[] { hintBoxName, ((int)Welvavex.Logic.Data.NetWeekBuyLimit.eNormalUser).ToString() }), EMsgBoxType.eTips, null, null);
                }
                else
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    EventSystem.Instance().DispatchEvent("nethint", back.code);
                }
            });
            // Logged right after sending, before the reply arrives.
            Logger.LogMsg("=========buy log:end");
        }

        /// <summary>
        /// The Android back button closes the frame the same way the close button does.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            OnClosePayFrame(null, null, string.Empty);
        }
    }
}
