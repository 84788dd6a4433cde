/*
 * Shows a Japanese-style confirmation box with a centre message, a bottom note, a link that opens
 * a web page, and OK and cancel buttons. Callers set the texts and an OK callback through SetInfo,
 * optionally set show_info, and then activate the frame. OnActive subscribes the three button
 * handlers to GUIEventMgr and fills the labels, and OnDeactive unsubscribes them. Every button
 * path ends by deactivating the frame's own ID.
 */
using ZensaRix.MLan;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Db;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class MessageBoxJPFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Run by OnOK before the box closes. SetInfo is the only place that sets it, so it stays
        /// set across deactivation until SetInfo replaces it.
        /// </summary>
        private Void_Void onDetermineFrameYesCB;
        /// <summary>
        /// Read only in OnActive. OnDeactive sets it back to true, so a caller that wants the
        /// bottom labels hidden must set it to false before each activation.
        /// </summary>
        public bool show_info = true;
  
        private string label_center = string.Empty;
        private string label_bottom = string.Empty;
   
        public MessageBoxJPFrame(int id)
            : base(id)
        {
            
        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxJPCancel] += this.OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] += this.OnShowDisclaimer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxJP] += this.OnOK;
            // Buy_label1 is shown or hidden together with Buy_label, but ShowInfo never writes its
            // text.
            GetRoot().transform.Find("Buy_label").gameObject.SetActive(show_info);
            GetRoot().transform.Find("Buy_label1").gameObject.SetActive(show_info);
            // Reads the strings stored by SetInfo, so SetInfo has to be called before activation
            // or the previous values appear.
            ShowInfo();

        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxJPCancel] -= this.OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] -= this.OnShowDisclaimer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxJP] -= this.OnOK;
            // Restores the default after the handlers are removed, so the next caller starts with
            // the bottom labels visible.
            show_info = true;
            base.OnDeactive();
        }
        public void SetInfo(string a,string b, Void_Void c)
        {
            label_center = a;
            label_bottom = b;
            onDetermineFrameYesCB = c;
        }

        private void ShowInfo()
        {
            GetRoot().transform.Find("Label_in").gameObject.GetComponent<UILabel>().text = label_center;
            GetRoot().transform.Find("Buy_label").gameObject.GetComponent<UILabel>().text = label_bottom;
        }
        private void OnOK(GameObject go, Object obj, string command)
        {
            // The callback may be null, for example when SetInfo was passed null. The box then
            // just closes.
            if (null != onDetermineFrameYesCB)
            {
                onDetermineFrameYesCB();
            }
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageBoxJP, true);

        }
        private void OnShowDisclaimer(GameObject go, Object obj, string command)
        {

            // Reads config entry 18 and passes its game_state string straight to the web view as
            // the page to open. The box then closes.
            var datas = config_info.GetDataById(18);
            UICommonUtil.OpenWebView(datas.game_state);
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageBoxJP, true);
        }
    
        private void OnClose(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageBoxJP, true);
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The handler is named by string, so it has to keep matching OnLoadFinished's name.
            // GetRoot is only usable after it has run.
            IResFact.Inst().LoadAssetAsync(GUIFrameConstant.MessageBox_JP_PrefabPath, this, "OnLoadFinished", true);
        }
        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject frameObj = InstantiateFrame(asset.Asset);
            SetRoot(frameObj);
        }
        public override void OnRelease()
        {
            base.OnRelease();
        }

    }
}
