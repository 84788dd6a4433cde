/*
 * Runs a frame that loads the Protocol_jp prefab asynchronously and, while active, handles two UI
 * events. One opens a web view for a config entry whose id comes from the event's command string,
 * and the other deactivates this frame. Handlers are added in OnActive and removed in OnDeactive,
 * so each activation must be paired with a deactivation to avoid duplicate handlers.
 */
using System;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class ProtocolJPFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        public ProtocolJPFrame(int id)
            : base(id)
        { }
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }
        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShowDisclaimer] += OnShowDisclaimer;

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseProtocolJP] += OnClose;
        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eShowDisclaimer] -= OnShowDisclaimer;

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseProtocolJP] -= OnClose;

            base.OnDeactive();           
        }
        void OnShowDisclaimer(GameObject go, System.Object obj, string command)
        {
            int id = -1;
            // The command string carries a config_info id. The game_state field of the matching
            // row is what OpenWebView receives.
            int.TryParse(command, out id);

            ZensaRix.Db.config_info.config_info_data conf_data = ZensaRix.Db.config_info.GetDataById(id);
            UICommonUtil.OpenWebView(conf_data.game_state);
        }

        /// <summary>
        /// Closes by deactivating this frame's own id through the frame manager, instead of
        /// releasing all modal frames.
        /// </summary>
        void OnClose(GameObject go, System.Object obj, string command)
        {
            //close
           ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eProtocolJPFrame, true, null);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is named by string with this as its target, so renaming OnLoadFinished
            // requires updating this argument.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync(
    
                "UI/Prefab/Layer_Background/Protocol_jp.prefab",
               this,
               "OnLoadFinished",
               true);
            
        }
        void OnLoadFinished(string name, ZensaRix.Res.AssetRef refAsset)
        {
            GameObject root = InstantiateFrame(refAsset.Asset);
            SetRoot(root);

            
        }
        public override void OnRelease()
        {
            base.OnRelease();  //This Sentence Must In The End
        }
    }
}
