/*
 * Runs a login help window that, while active, listens for three GUI events: one opens a web view,
 * one opens the data-translate frame in login mode, and one closes this window. Unless the
 * platform reports the user as registered, the translate event opens that frame; otherwise it
 * shows a message box. The prefab loads asynchronously, and the callback turns it into the frame
 * root. The Android back button goes through the same close path as the close event.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Plat;

namespace Welvavex.Logic.UI.Frame
{
    public class LoginHelpJPFrame : GUIFrameDefaultImpl
    {
        public LoginHelpJPFrame(int id)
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
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginHelpJPGM] += OnLoginHelpJPGM;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginHelpJPTranlateData] += OnLoginHelpJPTranlateData;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseLoginHelpJP] += OnCloseLoginHelpJP;
        }

        public override void OnDeactive()
        {
            // Handlers are added on every activation, so they must be removed here; otherwise each
            // reactivation would stack another copy and a single event would fire the handler
            // several times.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginHelpJPGM] -= OnLoginHelpJPGM;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginHelpJPTranlateData] -= OnLoginHelpJPTranlateData;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseLoginHelpJP] -= OnCloseLoginHelpJP;
            base.OnDeactive();
        }

        private void OnLoginHelpJPGM(GameObject go, UnityEngine.Object obj, string command) {
            UICommonUtil.OpenWebViewJS();
        }
        private void OnLoginHelpJPTranlateData(GameObject go, UnityEngine.Object obj, string command) {
            // A registered user gets an OK-only notice, and the translate frame is neither
            // configured nor activated.
            if (PlatformFactory.GetInstance().IsRegister())
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910777), EMsgBoxType.eOkBtn);
                return;
            }
            LoginDataTranslateJPFrame ui = (LoginDataTranslateJPFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eLoginDataTranslateJPFrame);
            // The mode is written into the shared frame instance before activation, so it is
            // already set when that frame becomes active.
            ui.ui_type = (int)LoginDataTranslateJPFrame.EUIType.Login;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLoginDataTranslateJPFrame);
        }
        private void OnCloseLoginHelpJP(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginHelpJPFrame, true);
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is given as a method-name string, so it must keep matching the name of
            // OnLoadFinished below.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/login_help.prefab", this, "OnLoadFinished");
        }

        private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The close handler ignores its arguments, so null and an empty command are enough
            // here.
            OnCloseLoginHelpJP(null, null, string.Empty);
        }
    }
    
}
