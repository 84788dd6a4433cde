/*
 * Holds two disclaimer frames. DisclaimerFrame closes when the disclaimer is agreed to and opens a
 * web page chosen by a config_info id. DisclaimerCloseFrame closes a web view held in its view
 * field and then deactivates itself. Each subscribes to its button events in OnActive and removes
 * them in OnDeactive. The close frame loads its prefab synchronously, the disclaimer frame
 * asynchronously.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class DisclaimerCloseFrame : GUIFrameDefaultImpl
    {
        public DisclaimerCloseFrame(int id) : base(id)
        {
        }
        /// <summary>
        /// Assigned from outside this class; CloseWebView skips the close while it is null.
        /// </summary>
        public WebViewMonoHandle view;
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDisclaimer] += new GUIEventMgr.EventFunction(OnClose);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDisclaimer] -= new GUIEventMgr.EventFunction(OnClose);
            base.OnDeactive();
        }
       
        public void CloseWebView()
        {
            if (view != null)
            {
                view.Close();
            }
		}

        /// <summary>
        /// The web view is closed before this frame is deactivated by its own id.
        /// </summary>
        void OnClose(GameObject go, Object obj, string command)
        {     
            CloseWebView();
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDisclaimerCloseFrame, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished(string.Empty,IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Disclaimer_close.prefab", true));
        }

        void OnLoadFinished(string name, AssetRef asset)
        {

            GameObject go = InstantiateFrame(asset.Asset);

            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }
    }

    public class DisclaimerFrame : GUIFrameDefaultImpl
    {
        public DisclaimerFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eAgreeDisclaimer] += new GUIEventMgr.EventFunction(OnAgreeDisclaimer);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] += new GUIEventMgr.EventFunction(OnShowDisclaimer);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eAgreeDisclaimer] -= new GUIEventMgr.EventFunction(OnAgreeDisclaimer);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] -= new GUIEventMgr.EventFunction(OnShowDisclaimer);
            base.OnDeactive();
        }

        /// <summary>
        /// Agreeing only deactivates the disclaimer frame; nothing is stored here.
        /// </summary>
        void OnAgreeDisclaimer(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDisclaimerFrame, true);
  
        }
        void OnShowDisclaimer(GameObject go, Object obj, string command)
        {
            // int.TryParse sets id to 0 when parsing fails, overwriting the -1, so a non-numeric
            // command looks up config_info id 0. The row's game_state value is what gets opened in
            // the web view.
            int id = -1;
            int.TryParse(command,out id);
            ZensaRix.Db.config_info.config_info_data data = ZensaRix.Db.config_info.GetDataById(id);
            UICommonUtil.OpenWebView(data.game_state);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load callback is named by the string "OnLoadFinished", so it must match the
            // method below on this object.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Disclaimer.prefab", this, "OnLoadFinished");
        }

        void OnLoadFinished(string name, AssetRef asset)
        {

            GameObject go = InstantiateFrame(asset.Asset);

            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }
    }
}
