/*
 * Login screen for the JP variant: the frame loads its prefab asynchronously and takes the
 * instantiated object as its root in OnLoadFinished. Each activation hooks four button events to
 * handlers and fills the root's labels and buttons, and deactivation unhooks the same four.
 * Choosing a server asks the socket client for the server list, stores the servers it gets and
 * opens the server-selection frame. Entering the game hands control to StageLogin's JP state
 * machine, and the achievements button goes through GoogleManager.
 */
using System;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using ZensaRix.Plat;
using ZensaRix.Db;
using Welvavex.Logic.UI.Frame;
using Welvavex.GameLib;

namespace Welvavex.Logic.UI.Frame
{
    public class LoginJPFrame : GUIFrameDefaultImpl
    {
        public LoginJPFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Handlers are added with += on every activation and removed in OnDeactive, so an
            // activation without a matching deactivation would add them twice and one click would
            // run each handler twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPChooseServer] += OnLoginJPChooseServer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPEntryGame] += OnLoginJPEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPHelp] += OnLoginJPHelp;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGoogleSAchievements] += GoogleAchievements;

            // These four calls look up children of GetRoot(), so they rely on the root set in
            // OnLoadFinished; if a child path is absent, Find returns null and the chained
            // .gameObject throws.
            PlayerID();
            ShowVersionData();
            ShowServerBtn();
            ShowGoogleBtn();

        }

        public override void OnDeactive()
        {
            // Removes exactly the four handlers added in OnActive, before the base class
            // deactivates.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPChooseServer] -= OnLoginJPChooseServer;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPEntryGame] -= OnLoginJPEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginJPHelp] -= OnLoginJPHelp;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGoogleSAchievements] -= GoogleAchievements;
            base.OnDeactive();
        }

        private void GoogleSignOut(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            Logger.LogWarning("GoogleSignOut");
            GoogleManager.Instance.SignOut();
        }

        private void GoogleAchievements(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // When the user is not yet signed in, the achievements UI opens from the callback
            // passed to Authenticate; the catch covers exceptions from that call, and one thrown
            // inside the callback is caught only if Authenticate runs it before returning.
            if (!GoogleManager.Instance.Authenticated)
            {
                try
                {
                    GoogleManager.Instance.Authenticate(() =>
                    {
                        GoogleManager.Instance.ShowAchievementsUI();
                    });
                }
                catch (Exception e)
                {
                    Logger.LogWarning("googleLoginFail" + e.ToString());
                }
            }
            else
            {
                GoogleManager.Instance.ShowAchievementsUI();
            }
        }

        void OnLoginJPChooseServer(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Input is blocked before the request goes out, and the request carries the device OS
            // and the platform name.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            ZensaRix.NetWork.CTSgetServerList st = new ZensaRix.NetWork.CTSgetServerList();
            st.Os = Device.OS;
            st.Platform = PlatformFactory.GetInstance().GetPlatformName();

            ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(st,
                (jd) =>
                {
                    STCgetServerList ret = new STCgetServerList();
                    ret.Parse(jd);
                    // On OK the servers are stored in the ServerData singleton before the
                    // selection frame is activated, so that frame can read them; any other code is
                    // dispatched as a "nethint" event with the code as its argument.
                    if (ret.code == ErrorCode.OK)
                    {
                        Welvavex.Logic.UData.ServerData.GetInstance().AddServerInfo(ret.Servers);
                        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eSelectServerJPFrame);
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", ret.code);
                    }
                });
        }

        private void OnLoginJPEntryGame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // The frame does not log in itself: it blocks input and switches StageLogin's JP state
            // to eLogin.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            StageLogin.GetInstance().SwitchState_JP(StageLogin.EState_JP.eLogin);
        }

        private void OnLoginJPHelp(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLoginHelpJPFrame);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The callback is named by string, so it must keep matching the private method
            // OnLoadFinished below.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/login_JP.prefab", this, "OnLoadFinished", true, ELoadAsyncChannel.eAnyWait);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject frame = InstantiateFrame(asset.Asset);
            SetRoot(frame);

            SetAdaptType(GUIAssetType.EAdaptType.EAT_LONG_EDGE);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void ShowServerBtn()
        {
            // Only a true IsRegister hides the server button; otherwise the button keeps the state
            // it has in the prefab.
            if (PlatformFactory.GetInstance().IsRegister() == true)
            {
                GetRoot().transform.Find("Btn_Server").gameObject.SetActive(false);
            }
        }

        private void ShowGoogleBtn()
        {
            // The achievements button is shown only on Android and hidden on every other platform.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            {
                GetRoot().transform.Find("Btn_GoogleAchievements").gameObject.SetActive(true);
            }
            else
            {
                GetRoot().transform.Find("Btn_GoogleAchievements").gameObject.SetActive(false);
            }
        }

        private void ShowVersionData()
        {
            // Code version goes to DBversion, resource version to version, and data version to
            // versionInfo_Ver.
            GetRoot().transform.FindChild("info/DBversion").gameObject.GetComponent<UILabel>().text = VersChkrFact.Inst().GetLocalVersCode(EVerType.eCodeVer);
            GetRoot().transform.FindChild("info/version").gameObject.GetComponent<UILabel>().text = VersChkrFact.Inst().GetLocalVersCode(EVerType.eResVer);
            (this.GetRoot().transform.FindChild("info/versionInfo_Ver").gameObject.GetComponent(typeof(UILabel)) as UILabel).text = VersChkrFact.Inst().GetLocalVersCode(EVerType.eDataVer);
        }

        private void PlayerID()
        {
            // Shows the locally stored user ID under ID/user_account.
            GetRoot().transform.Find("ID/user_account").gameObject.GetComponent<UILabel>().text = LocalUserData.GetInstance().GetUserID();
        }
    }
}
