/*
 * Drives the main login screen, whose buttons depend on a ServerData.EState stored in showState.
 * Activation subscribes six GUI button events and the named "OnUpdataServers" event, then applies
 * the stored state and fills the version labels. Deactivation removes those subscriptions. The
 * button handlers hand work to StageLogin, LoginHandler, the frame manager or a message box. The
 * server label and its status indicator are written by SetServerName, which is reached both from
 * RefreshShow's ready state and from the server-update event.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.NetWork;
using ZensaRix.Db;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using ZensaRix.MLan;
using ZensaRix.Plat;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    public class StageLoginFrame : GUIFrameDefaultImpl
    {
        public List<string> serveritems;

        private ServerData.EState _showState;
        public StageLoginFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The setter only stores the value and does not rebuild the buttons; RefreshShow, which
        /// also runs on every OnActive, has to apply it.
        /// </summary>
        public ServerData.EState showState
        {
            get
            {
                return _showState;
            }
            set
            {
                _showState = value;
            }
        }

        #region overrid
        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLogin2Home] += OnLogin2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginQuickGame] += OnQuickGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSwitching] += OnWitching;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSelectServer] += OnSelectServer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEntryGame] += OnEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginUserLogout] += OnUserLogout;

            // The event is matched by this exact string, and the same string is used when
            // unregistering in OnDeactive.
            EventSystem.Instance().RegistEventListener("OnUpdataServers", UpDataServer);

            RefreshShow();
            ReFreshVersion();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLogin2Home] -= OnLogin2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginQuickGame] -= OnQuickGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSwitching] -= OnWitching;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginSelectServer] -= OnSelectServer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEntryGame] -= OnEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginUserLogout] -= OnUserLogout;
            EventSystem.Instance().UnregistEventListener("OnUpdataServers", UpDataServer);
        }

        public override void OnLoadAsset()
        {
            // The prefab is loaded synchronously and passed straight to OnLoadFinished, so the
            // root exists once OnLoadAsset returns.
            ZensaRix.Res.AssetRef ar = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Login/login.prefab", true);
            OnLoadFinished("login", ar);
        }
        private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
            //GUIAssetType.EAdaptType.EAT_LONG_EDGE为长边适配，内容全部显示，会有黑边
            SetAdaptType(GUIAssetType.EAdaptType.EAT_LONG_EDGE);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // This handler was normally removed already in OnDeactive; removing a delegate that is
            // no longer in the invocation list leaves it unchanged, so the repeat does no harm.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLogin2Home] -= OnLogin2Home;
        }
        #endregion

        #region ui_eventHandle
        #region version
        public void ReFreshVersion()
        {
            // Before the prefab is instantiated there is no root, and the labels are skipped.
            if (null == GetRoot())
            {
                return;
            }
          

            // Sets the code, resource and data version labels from the local version codes. The
            // child paths are fixed, and a missing child makes the .gameObject access throw.
            GetRoot().transform.FindChild("info/DBversion").gameObject.GetComponent<UILabel>().text = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(Welvavex.GameLib.EVerType.eCodeVer);
            GetRoot().transform.FindChild("info/version").gameObject.GetComponent<UILabel>().text = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(Welvavex.GameLib.EVerType.eResVer);
            (GetRoot().transform.FindChild("info/versionInfo_Ver").gameObject.GetComponent(typeof(UILabel)) as UILabel).text = Welvavex.GameLib.VersChkrFact.Inst().GetLocalVersCode(Welvavex.GameLib.EVerType.eDataVer);
        }
        #endregion

        //根据_showState状态，显示不同的界面
        public void RefreshShow()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            // Only two states are handled; any other value leaves every button as it was last set.
            switch (_showState)
            {
                // With no account yet, only the quick-play and account buttons show, and server
                // choice, enter and logout are hidden.
                case ServerData.EState.eCreateNewAccount:
                    root.transform.FindChild("Btn_Server").gameObject.SetActive(false);
                    root.transform.FindChild("Btn_quick").gameObject.SetActive(true);
                    root.transform.FindChild("Btn_account").gameObject.SetActive(true);
                    root.transform.FindChild("Btn_enter").gameObject.SetActive(false);
                    root.transform.FindChild("Btn_logout").gameObject.SetActive(false);
                    break;
                case ServerData.EState.eReadyEnterGame:
                    root.transform.FindChild("Btn_Server").gameObject.SetActive(true);
                    root.transform.FindChild("Btn_quick").gameObject.SetActive(false);
                    root.transform.FindChild("Btn_account").gameObject.SetActive(false);
                    root.transform.FindChild("Btn_enter").gameObject.SetActive(true);
                    root.transform.FindChild("Btn_logout").gameObject.SetActive(true);
                    // On a third-party platform the logout button stays visible to show the
                    // account, but its sprite label, press-scale effect and collider are turned
                    // off so it cannot be clicked. A missing collider only asserts.
                    if (PlatformFactory.GetInstance().Is3rdParty())
                    {
                        root.transform.FindChild("Btn_logout/Label1").GetComponent<UISprite>().gameObject.SetActive(false);
                        root.transform.FindChild("Btn_logout").GetComponent<UIButtonScale>().enabled = false;
                        BoxCollider bc = root.transform.FindChild("Btn_logout").GetComponent(typeof(BoxCollider)) as BoxCollider;
                        if (bc != null) {
                            bc.enabled = false;
                        } else {
                            Logger.Assert(false, "Error:Btn_logout BoxCollider is null");
                        }
                    }
                    UILabel label = root.transform.FindChild("Btn_logout/user_account").GetComponent(typeof(UILabel)) as UILabel;
                    //账号显示的方式用真实账号
                    if (string.IsNullOrEmpty(LocalUserData.GetInstance().userAccount))
                    {
                        label.text = LocalUserData.GetInstance().userid;
                    } else {
                        label.text = LocalUserData.GetInstance().userAccount;
                    }
                    
                    // The whole FirstServerName object is passed so that both the name label and
                    // the status indicator are updated.
                    if (ServerData.GetInstance().FirstServerName!=null) {
                        SetServerName(ServerData.GetInstance().FirstServerName.server_name, ServerData.GetInstance().FirstServerName);
                    } else {
                        Logger.Assert (false, "Error:  ServerData.GetInstance().FirstServerName is null at File:SelectServer function:updataServer");
                    }
                    break;
            }
        }
        private void OnLogin2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            // Standalone mode loads local data and marks the login state as native before the
            // "onGotoGame" event is dispatched.
            LocalUserData.GetInstance().LoadDataForStandAlone();
            LocalUserData.GetInstance().CurUserLogionState = EUserLoginState.eNative;
            EventSystem.Instance().DispatchEvent("onGotoGame", null);
            SysUtil.isSingle = true;
        }
        private void OnQuickGame(GameObject go, UnityEngine.Object obj, string command)
        {
            StageLogin loginStage = StageLogin.GetInstance();
            loginStage.QuickEnterGame();
        }
        private void OnEntryGame(GameObject go, UnityEngine.Object obj, string command)
        {
            // Entering waits until stage info has finished loading; before that, the player only
            // gets a tip and has to press again.
            if (LocalUserData.GetInstance().loadStageInfoFinishFlag)
            {
                LoginHandler.EntryGame();
            }
            else
            {
                MessageBox.Show("loadingDbData! Please try later", EMsgBoxType.eTips);
            }
        }

        private void OnWitching(GameObject go, UnityEngine.Object obj, string command)
        {
            // The account frame is forwarded to only when ServerData allows login UI for the
            // current state; otherwise an assert fires and nothing opens.
            if (ServerData.GetInstance().IsShowLogin(_showState))
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eAccountFrame, true, null);
            }
            else
            {
                Logger.Assert(false, "not exist account not show");
            }
        }

        private void OnSelectServer(GameObject go, UnityEngine.Object obj, string command)
        {
            // The server picker opens as a modal only when at least one server is known.
            if (ServerData.GetInstance().GetServerCount() > 0)
            {
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eSelectServer, null);
            } else {
                Logger.Assert (false, "Error:OnSelectServer servers count is 0");
            }
        }
        private void OnUserLogout(GameObject go, UnityEngine.Object obj, string command)
        {
            // Logging out needs confirmation: OK calls StageLogin.Logout(false), and Cancel closes
            // the box with no effect.
            MessageBox.Show(MLangMgr.Inst().GetText(70245),EMsgBoxType.eOkAndCancelBtn,
                new MessageBox.OnClickMsgBtnCB(LogoutOK),new MessageBox.OnClickMsgBtnCB(LogoutCancel));
        }
        private void LogoutOK() {
            StageLogin.GetInstance().Logout(false);
        }
        private void LogoutCancel()
        {
            //do nothing
        }

        #endregion

        /// <summary>
        /// The default null parameter lets this method serve as an event listener and also be
        /// called directly. If the current server id has no entry, the name becomes empty and null
        /// status data is passed on, which clears the label but leaves the status indicator as it
        /// was.
        /// </summary>
        public void UpDataServer(EventBase eb = null)
        {
            int serverid = ServerData.GetInstance().currentServerId;
            string serName = string.Empty;
            serverStatus ss = ServerData.GetInstance().GetServerData(serverid);
            if (ss != null)
            {
                serName = ss.server_name;
            }
            SetServerName(serName, ss);

        }

        private void SetServerName(string serName, serverStatus curSrvData)
        {
            if (null != GetRoot())
            {
                UILabel Serverlabel = GetRoot().transform.FindChild("Btn_Server/Label").GetComponent(typeof(UILabel)) as UILabel;
                Serverlabel.text = serName;
                EquipUnderHandler underhander = GetRoot().transform.FindChild("Btn_Server/Label1").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
                Logger.Assert(null != underhander, " UnderHandler is Null!");
                // The status indicator is updated only when server data exists; the name label is
                // always overwritten, even with an empty string.
                if (curSrvData != null)
                {
                    underhander.SetState(curSrvData.status);
                }
            }
        }
    }

}
