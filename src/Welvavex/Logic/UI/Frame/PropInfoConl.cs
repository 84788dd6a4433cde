/*
 * Shows the details of one prop, held in pdata, with buttons for selling, using, going back and
 * going to the gacha or shop screens. The caller sets pdata before activation, since every step
 * that reads it stops early when it is null, except ReFreshNum. OnLoadAsset builds the UI from a
 * prefab and sets it as root; OnActive subscribes the button and backpack-refresh handlers and
 * then fills the labels through RefpropFrame, and OnDeactive removes the same handlers. Using a
 * prop either opens the batch-use frame or sends a single use and waits for an equipment-data
 * event. When a backpack refresh leaves the count at zero, the frame goes back.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using System.IO;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Frame;

namespace Welvavex.Logic.UI.Frame
{
    public class PropInfoConl : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Prop shown by this frame, set from outside before OnActive.
        /// </summary>
        public PropData pdata;

        public PropInfoConl(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSellProp] += ShowSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConlUse] += PropConlUse;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Gacha] += GotoGacha;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2LuckyShop] += GotoShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] += BackFrame;
            // Backpack refreshes update the shown count or close the frame through ReFreshNum.
            GUIEventMgr.EventRefBackPackUI += ReFreshNum;
            RefpropFrame();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSellProp] -= ShowSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConlUse] -= PropConlUse;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2Gacha] -= GotoGacha;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGetExp2LuckyShop] -= GotoShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] -= BackFrame;
            GUIEventMgr.EventRefBackPackUI -= ReFreshNum;
        }

        public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The prefab is loaded synchronously and passed straight into OnLoadFinished with an
            // empty name.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/EquipControl3.prefab"));
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            GameObject ob = InstantiateFrame(ass.Asset);
            GameObject item = ob.transform.FindChild("ItemControl").gameObject;
            // Becomes the root that GetRoot returns in RefpropFrame and ReFreshNum.
            SetRoot(ob);
            item.SetActive(true);
            // The shared control prefab is switched to its prop layout: "point" hidden,
            // PropControl and point_Item shown.
            item.transform.FindChild("point").gameObject.SetActive(false);
            item.transform.FindChild("PropControl").gameObject.SetActive(true);
            item.transform.FindChild("point_Item").gameObject.SetActive(true);
        }

        public void PropConlUse(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (pdata == null)
            {
                return;
            }

            ZensaRix.Db.item_info.item_info_data itemData = Formula_cs.GetItemInfoByID(pdata.cellMapNet.id);

            if (null == itemData)
            {
                return;
            }

            // Items with a batch value above 0 go to the batch-use frame, which gets the same
            // pdata; others are used one at a time.
            if (0 < itemData.batch)
            {
                BatchUsePropFram frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eBatchUsePropFrame) as BatchUsePropFram;

                frame.pdata = pdata;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eBatchUsePropFrame);
            }
            else
            {
                // The listener is registered before the request is sent so the resulting
                // data-changed event is not missed; Sellful removes it after the first event.
                IEventFactory.GetInstance().RegisterEvent(Event_EquipDataChanged.EVENT_ID, Sellful);
                EquipmentHandler.PropUse(pdata.cellMapNet.id, 1);
            }
        }

        public void Sellful(EventDataBase data)
        {
            Event_EquipDataChanged d = (Event_EquipDataChanged)data;
            // The frame is closed only when the event reports gold above 0; the listener is
            // removed in either case.
            if (0 < d.gold)
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePropInfoConl, true);
            }
            IEventFactory.GetInstance().UnregisterEvent(Event_EquipDataChanged.EVENT_ID, Sellful);
        }

        public void ShowSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (pdata == null)
            {
                return;
            }

            // Copies the prop's display and sell fields into a new UseAndSellData marked eProp,
            // then shows the use/sell frame modally.
            UsePropFrame usePropFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePropFrame) as UsePropFrame;
            UseAndSellData useData;
            useData = new UseAndSellData();
            useData.icon = pdata.itemInfo.icon;
            useData.id = pdata.itemInfo.id;
            useData.name = pdata.itemInfo.name;
            useData.num = pdata.cellMapNet.num;
            useData.quality = pdata.itemInfo.quality;
            useData.sellNum = pdata.itemInfo.sell_num;
            useData.type = SellType.eProp;
            usePropFrame.useData = useData;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePropFrame);
        }

        private void ReFreshNum()
        {
            // A count of 0 means the prop is gone, so the frame goes back instead of showing 0.
            if (pdata.cellMapNet.num != 0)
            {
                GetRoot().transform.FindChild("ItemControl/info/num/pro").GetComponent<UILabel>().text = pdata.cellMapNet.num.ToString();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
        }

        public void RefpropFrame()
        {
            if (pdata == null)
            {
                return;
            }
            {
                // The sell button btn3 is shown only when sell_num is above 0, and btn4 only when
                // type is above 0; a missing child is skipped.
                Transform trans = GetRoot().transform.FindChild("ItemControl/PropControl/btn3");
                if (null != trans)
                {
                    trans.gameObject.SetActive(pdata.itemInfo.sell_num > 0);
                }
            }
            {
                Transform trans = GetRoot().transform.FindChild("ItemControl/PropControl/btn4");
                if (null != trans)
                {
                    trans.gameObject.SetActive(pdata.itemInfo.type > 0);
                }
            }
            GetRoot().transform.FindChild("ItemControl/info/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(pdata.itemInfo.name);
            GetRoot().transform.FindChild("ItemControl/info/EquipDesc").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(pdata.itemInfo.des);
            // The sprite name is the icon path's file name without extension, so
            // "Icons/potion.png" gives "potion".
            GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/Icon").GetComponent<UISprite>().spriteName = Path.GetFileNameWithoutExtension(pdata.itemInfo.icon);
            // The item quality is cast to EQuality and applied to both the frame and the underlay
            // sprites.
            GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/square").GetComponent<BgUISpriteHelper>().SetQuality((Logic.Role.CoDef.EQuality)pdata.itemInfo.quality);
            GetRoot().transform.FindChild("ItemControl/info/Equip_Icon/under").GetComponent<BgUISpriteHelper>().SetQuality((Logic.Role.CoDef.EQuality)pdata.itemInfo.quality);
            GetRoot().transform.FindChild("ItemControl/info/num/pro").GetComponent<UILabel>().text = pdata.cellMapNet.num.ToString();
        }

        private void GotoGacha(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Acts only when the gacha feature is available; it drops the cached equip list frame
            // and rebuilds the stack as home then gacha.
            if (LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eGacha, true))
            {
                FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
                GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageHomeFrame, true);
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame, false);
            }
        }

        private void GotoShop(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeShop, true))
            {
                FrameRecover.Inst().RemoveCaChe(GUIFrameID.eEquipListFrame);
                GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageHomeFrame, true);
                // The home feature halo is cleared only on the first click of the shop feature.
                if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
                {
                    HomeFrame homeFrame = (HomeFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame);
                    homeFrame.ClearNewFeatureHalo();
                }
                // Without cached data for the mysterious shop a request goes out through
                // ShowRankList; with it, the data-changed event is sent directly.
                if (!LocalUserData.GetInstance().arenshop.ContainsKey((int)ShopType.eMysterious))
                {
                    arenaHandler.ShowRankList(0, (int)ShopType.eMysterious);
                }
                else
                {
                    IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(0, (int)ShopType.eMysterious));
                }
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back button takes the same path as the back button, with empty
            // arguments.
            this.BackFrame(null, null, string.Empty);
        }
    }
}
