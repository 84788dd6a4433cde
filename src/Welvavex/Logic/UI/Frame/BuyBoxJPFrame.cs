/*
 * Shows a purchase confirmation dialog whose five texts and confirm callback are handed in through
 * SetInfo and written to the labels when the frame becomes active. The prefab loads
 * asynchronously, and OnLoadFinished instantiates it and makes it the root that ShowInfo reads.
 * Activation subscribes four GUI event handlers (two for close, one for the disclaimer, one for
 * OK), and deactivation removes the same four. OK hands control to the stored callback, while
 * closing goes through the frame manager.
 */
using ZensaRix.Util;
using UnityEngine;
using System;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Purchase confirmation dialog. SetInfo must be called before activation, because ShowInfo
    /// reads the stored texts when the frame becomes active.
    /// </summary>
    public class BuyBoxJPFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Confirm callback, which may stay null; OK then does nothing. It is kept across
        /// activations until SetInfo replaces it.
        /// </summary>
        private Void_Void onDetermineFrameYesCB;
        /// <summary>
        /// Every text starts empty, so activating without calling SetInfo first shows blank labels.
        /// </summary>
        private string label_top = string.Empty;
        private string label_center = string.Empty;
        private string label_num1 = string.Empty;
        private string label_num2 = string.Empty;
        private string label_bottom = string.Empty;

        public BuyBoxJPFrame(Int32 id)
            : base(id) { }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Events 387 and 88 both close the dialog.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eHomeBuyNo] += OnClose;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] += OnClose;
            //点击免责条款
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShowDisclaimer] += OnShowDisclaimer;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eBuyBoxJPOK] += OnOK;//确定

            // ShowInfo reads through GetRoot(), so it depends on the root that OnLoadFinished set
            // after the prefab loaded.
            ShowInfo();
        }

        public override void OnDeactive()
        {
            // Each handler added in OnActive is removed here. Without this, repeat activations
            // would stack the handlers, and OK would run the callback more than once per click.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eHomeBuyNo] -= OnClose;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFrame_Close] -= OnClose;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShowDisclaimer] -= OnShowDisclaimer;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eBuyBoxJPOK] -= OnOK;

            base.OnDeactive();
        }

        /// <summary>
        /// Only stores the values, in the order title, centre text, two numbers, bottom text and
        /// callback. Nothing is drawn until the next OnActive, so calling this while the dialog is
        /// already open leaves the labels unchanged.
        /// </summary>
        public void SetInfo(string a,string b,string n1,string n2,string c,Void_Void d)
        {
            label_top = a;
            label_center = b;
            label_num1 = n1;
            label_num2 = n2;
            label_bottom = c;
            onDetermineFrameYesCB = d;
        }

        private void ShowInfo()
        {
            GetRoot().transform.Find("Buy_title").gameObject.GetComponent<UILabel>().text = label_top;
            GetRoot().transform.Find("Buy/Label_in").gameObject.GetComponent<UILabel>().text = label_center;
            // The labels are crossed on purpose: n1 goes to "num2" and n2 goes to "num1".
            GetRoot().transform.Find("Buy/num2").gameObject.GetComponent<UILabel>().text = label_num1;
            GetRoot().transform.Find("Buy/num1").gameObject.GetComponent<UILabel>().text = label_num2;
            GetRoot().transform.Find("Buy/Buy_label").gameObject.GetComponent<UILabel>().text = label_bottom;
        }

        private void OnOK(GameObject go, UnityEngine.Object obj, string command)
        {
            // OK only runs the callback and does not close the dialog itself.
            if(null!=onDetermineFrameYesCB)
            {
                onDetermineFrameYesCB();
            }
        }

        private void OnShowDisclaimer(GameObject go, UnityEngine.Object obj, string command)
        {
            // Opens the disclaimer page whose URL is stored in the terms config entry.
            ZensaRix.Db.config_info.config_info_data mData = ZensaRix.Db.config_info.GetDataById(ZensaRix.Db.FixDB.config_infoInfo.JP_DECISION_TERMS);
            UICommonUtil.OpenWebView(mData.game_state);
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBuyBoxJP, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load callback is named by a string, so renaming OnLoadFinished breaks the link
            // without a compile error.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BuyBox_JP.prefab", this, "OnLoadFinished", true, ZensaRix.Res.ELoadAsyncChannel.ByPriority);
        }

        private void OnLoadFinished(String name, ZensaRix.Res.AssetRef asset)
        {
            GameObject root = InstantiateFrame(asset.Asset);
            SetRoot(root);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }
    }
}
