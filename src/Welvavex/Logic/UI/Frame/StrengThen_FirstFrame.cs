/*
 * Help screen shown with a background (IsNeedShowBg is true). While active it hooks five GUI
 * events, each mapped to one handler, and unhooks the same five on deactivation. Close and the
 * Android back button go back one frame, and the strengthen button forwards to the strong frame
 * with Strengthen preselected. The FAQ, GM and web buttons open web pages or views; the web button
 * does so only after a confirmation box.
 */
using System;
using ZensaRix.Res;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Db;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class StrengThen_FirstFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Receives the id of the timer created in OnGotoWeb.
        /// </summary>
        private int timerId = -1;
        private static Void_Void aph;

        public StrengThen_FirstFrame(int id) : base(id)
        {

        }
        public override bool IsNeedShowBg()
        {
            return true;
        }

        
        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Strengthen/Strengthen_first.prefab", true);
            OnLoadFinished(string.Empty, asset);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoWeb] += OnGotoWeb;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengClose] += OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengFirst] += OnStreng;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoFAQ] += OnGotoFAQ;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoGM] += OnGotoGM;
            // The title is set from a text id on every activation.
            GetRoot().transform.FindChild("Strengthen_title").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(910792);
        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengClose] -= OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoWeb] -= OnGotoWeb;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengFirst] -= OnStreng;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoFAQ] -= OnGotoFAQ;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStrengGoGM] -= OnGotoGM;
            base.OnDeactive();
        }
        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// The button's command string carries a config_info id; a non-numeric command makes
        /// TryParse leave id at 0. Example: command "12" looks up config 12 and opens the web view
        /// at its game_state. An id with no row logs a warning and opens nothing.
        /// </summary>
        private void OnGotoFAQ(GameObject go, UnityEngine.Object obj, string command)
        {
            int id = 0;
            Int32.TryParse(command, out id);
            config_info.config_info_data data = config_info.GetDataById(id);
            if(data == null)
            {
                Logger.LogWarning("error! config_info is not found configId:" + id);
                return;
            }
            UICommonUtil.OpenWebView(data.game_state);
        }

        private void OnGotoGM(GameObject go, UnityEngine.Object obj, string command)
        {
            UICommonUtil.OpenWebViewJS();
        }

        private void OnGotoWeb(GameObject go, UnityEngine.Object obj, string command)
        {
            // The URL opens only when the user confirms, since the cancel callback is null. After
            // confirmation, a timer created with 200 runs the open, reading the URL from the
            // config_info row whose id is WebViewOpenFromType.WebView_AccountBind.
            MessageBox.Show(MLangMgr.Inst().GetText(910517), EMsgBoxType.eOkAndCancelBtn, delegate()
            {
                TimerFactory.GetInstance().CreateAndStart(200, delegate()
                {
                    config_info.config_info_data data = config_info.GetDataById((int)(WebViewOpenFromType.WebView_AccountBind));
                    Application.OpenURL(data.game_state);
                }, out timerId);
            }, null);
        }

        private void OnStreng(GameObject go, UnityEngine.Object obj, string command)
        {
            // Sets which strengthen entry the strong frame opens with before pushing that frame.
            ChangeStrongData.GetInstance().OpenDefFirstId = (int)EStrengthenType.Strengthen;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStrongFrameId);
        }

        /// <summary>
        /// The Android back button behaves like the close button.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            OnClose(null,null,string.Empty);
        }
    }
}
