/*
 * Drives the login stage as a small state machine. Start registers a platform-logout callback and
 * two game-entry handlers, builds the login UI and begins at the announcement, whose exit hands
 * over to a second, platform-SDK sequence of disclaimer, SDK login, game-server login and age
 * check. A separate account path (stored token, account and password, registration or device-id
 * quick play) runs through SwitchState to a local-token check and then the ready-to-enter screen.
 * Every server call passes SendMsg a callback that parses the reply and branches on its code, and
 * every code not handled there is forwarded as a "nethint" event. Once the player enters,
 * onGotoGame chooses between the newbie guide and the home stage, and Destroy removes the two
 * event handlers added in Start.
 */
namespace Welvavex.Logic.Stage
{
    using ZensaRix;
    using ZensaRix.Db;
    using ZensaRix.Event;
    using ZensaRix.MLan;
    using ZensaRix.NetWork;
    using ZensaRix.Plat;
    using ZensaRix.Res;
    using ZensaRix.UI;
    using ZensaRix.Util;
    using Welvavex.Logic.Audio.Mgr;
    using Welvavex.Logic.NetWork;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.UI;
    using Welvavex.Logic.UI.Frame;
    using Welvavex.Logic.Util;
    using SimpleJson;
    using Welvavex.Logic.NewbieGuide;
    using Welvavex.GameLib.General.GoPool;

    /// <summary>
    /// Stage object for login; GetInstance keeps one lazily created copy with id 2, and the state
    /// fields below persist across SwitchState calls for as long as that copy lives.
    /// </summary>
    public class StageLogin : StageBase
    {
        /// <summary>
        /// Completion flags for re-entry and for logout re-entry; IsGoOnLogin reads them, and
        /// ResetEntryData clears both.
        /// </summary>
        public bool IsReEntryFins { get; set; }

        public bool IsLogoutEntryFins { get; set; }

        /// <summary>
        /// Selects which of the flags above IsGoOnLogin requires before a platform login callback
        /// may continue.
        /// </summary>
        public EntryState CurrEntryType { get; set; }

        /// <summary>
        /// Gate checked by OnPlatformLoginCB: a normal entry always passes, a re-entry passes once
        /// IsReEntryFins is set, and a logout re-entry needs both flags. A value with no case
        /// leaves bTemp false, so the callback is refused.
        /// </summary>
        public bool IsGoOnLogin
        {
            get
            {
                bool bTemp = false;
                switch (CurrEntryType)
                {
                    case EntryState.eNormalEntery:
                        bTemp = true;
                        break;
                    case EntryState.eReEntry:
                        bTemp = IsReEntryFins;
                        break;
                    case EntryState.eLogoutEntry:
                        // Example: after a logout, State_PlatformLogin sets IsReEntryFins to true,
                        // yet the callback still stops here unless IsLogoutEntryFins has also been
                        // set to true.
                        bTemp = IsReEntryFins && IsLogoutEntryFins;
                        break;
                }

                return bTemp;
            }
        }

        /// <summary>
        /// Sets the entry kind and clears both flags; OnPlatformLoginCB calls it with a normal
        /// entry after passing the gate, so the next callback is not held back.
        /// </summary>
        public void ResetEntryData(EntryState state)
        {
            CurrEntryType = state;
            IsReEntryFins = false;
            IsLogoutEntryFins = false;
        }

        /// <summary>
        /// Current account-path state, written by SwitchState and reset to LS_PLATFORM_LOGIN by
        /// Shutdown without running that state's handler.
        /// </summary>
        private EState curState;
        private EEnterType _curEnterType;
        /// <summary>
        /// Holds the platform reply kept by OnPlatformLoginCB; it keeps its previous value when the
        /// callback receives null.
        /// </summary>
        private LoginResponseData platformRespData;

        /// <summary>
        /// Current step of the platform-SDK sequence, written only by SwitchState_JP; it starts at
        /// eLogin, but Start does not run that step, since the announcement exit opens eDisclaimer.
        /// </summary>
        private EState_JP curStateJP = EState_JP.eLogin;

        /// <summary>
        /// Entry kinds matched in IsGoOnLogin; only eNormalEntery lets the platform login callback
        /// through without any completion flag.
        /// </summary>
        public enum EntryState
        {
            eNormalEntery,
            //重进
            eReEntry,
            //掉线切换帐号重进
            eLogoutEntry,
        }

        /// <summary>
        /// Steps of the platform-SDK sequence; the explicit 1 on eLogin makes eGoHome 2 and
        /// eDisclaimer 3.
        /// </summary>
        public enum EState_JP
        {
            eLogin = 1,
            eGoHome,
            eDisclaimer
        }

        /// <summary>
        /// Account-path states dispatched by SwitchState; a value it has no case for falls into the
        /// assert in its default branch.
        /// </summary>
        enum EState
        {
        	//平台登陆
            LS_PLATFORM_LOGIN,
            //获取本地存储用户信息
            LS_GET_LOCAL_USERINFO,
            //创建新账号界面
            LS_CREATE_NEW_ACCOUNT,
            //账号登陆
            LS_ACCOUNT_LOGIN,
            //快速登陆
            LS_FAST_LOGIN,
            //已经拥有账号界面
            LS_ALREADY_HAVE_ACCOUNT,
            //拉取服务器列表
            LS_GET_SERVERLIST,
            //准备登陆服务器
            LS_READY_LOGIN,
            //进入游戏前的公告
            LS_ANNONCE,
            //修改昵称
            LS_CREATE_NEW_PLAYER
        }

        /// <summary>
        /// Set by the success branch of each account-path request to name its route: local account,
        /// old account, new account, quick game or platform. The platform-SDK game-server login
        /// does not set it.
        /// </summary>
        enum EEnterType
        {
            eNone,
            eEntryWithPlatform,
            eEntryWithLocalAccount,
            eEntryWithQuickGame,
            eEntryWithNewAccount,
            eEntryWithOldAccount,
            eMax
        }

        /// <summary>
        /// Private wrapper over _curEnterType; the setter only stores the value.
        /// </summary>
        private EEnterType curEnterType
        {
            get { return _curEnterType; }
            set
            {
                _curEnterType = value;
            }
        }

        public StageLogin(int id)
            : base(id)
        {
        }
		/// <summary>
		/// Shared copy; GetInstance builds it on the first call with stage id 2 and returns the
		/// same object afterwards.
		/// </summary>
		private static StageLogin instance = null;
		public static StageLogin GetInstance()
		{
			if (instance == null)
			{
				instance = new StageLogin(2);
			}
			
			return instance;
		}
		
        /// <summary>
        /// Queues the login scene with the loader factory before the stage starts.
        /// </summary>
        public override void OnPreload()
        {
            LoadMgrFact.Inst().AddRes(ELoaderType.eLoadScene, "LoginScene");
        }

        public override bool IsNeedShowLoadUI()
        {
            return true;
        }

        /// <summary>
        /// Registers the platform logout callback and the two game-entry handlers, starts the home
        /// background music, builds the login UI and enters the announcement state; the
        /// DumpLastTimeInterval calls log the time taken between these steps.
        /// </summary>
        public override void Start(StageParam param)
        {
            base.Start(param);

            SysUtil.DumpLastTimeInterval("do : StageLogin Start!");

            PlatformFactory.GetInstance().RegisterLogoutCB(OnPlatformLogoutAccount);

            SysUtil.DumpLastTimeInterval("do : PlatformFactory Start");

            AudioMgr.GetInstance().Play("bgm_home", 0.6f, true);

            SysUtil.DumpLastTimeInterval("do : Audio Play bgm_home");

            ZensaRix.Event.EventSystem.Instance().RegistEventListener("onGotoGame", onGotoGame);
            ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent(Event_EntryGame.EVENT_ID, OnEntryGame);

            Welvavex.Logic.UI.GUIFrameFact.Build_LoginUI();

            SysUtil.DumpLastTimeInterval("do : Build_LoginUI");

            // Starting at the announcement means the platform-SDK disclaimer opens once the
            // announcement exits, through OnAnnounceCB.
            SwitchState(EState.LS_ANNONCE);
        }

        /// <summary>
        /// Resets both state fields to their starting values and shuts down the platform factory
        /// before the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            curState = EState.LS_PLATFORM_LOGIN;
            curEnterType = EEnterType.eNone;

            PlatformFactory.GetInstance().Shutdown();

            base.Shutdown();
        }

        /// <summary>
        /// Platform logout: calls Logout with only set to true, so the local token is dropped
        /// without a state switch, then sends CancelToGame.
        /// </summary>
        private void OnPlatformLogoutAccount()
        {
            Logger.LogMsg("Logout callback star");
            this.Logout(true);
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(new EventDataBase((int)Welvavex.Logic.Util.EEventID.CancelToGame));
            Logger.LogMsg("Logout callback end");
        }

        /// <summary>
        /// 使用本地存储的账号直接登陆
        /// </summary>
        public void LoginWithLocalAccount()
        {
            // Uses the token and user id held in LocalUserData. The screen stays blocked until the
            // reply arrives, and the reply handler lifts the block before it checks the code.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            var stSceneList = new CTSlogin();
            stSceneList.Platform = Device.getPublishPlatform();
            stSceneList.Os = Device.OS;
            stSceneList.Device = Device.device;
            stSceneList.Token = LocalUserData.GetInstance().token;
            stSceneList.Userid = LocalUserData.GetInstance().userid;
            stSceneList.Device.clientID = LocalUserData.GetInstance().clientIdPush;
            Logger.LogMsg("============== SendMsg CTSlogin");
            // LoginStart is called before the request goes out; LoginSucceed follows only on
            // success, through OnLoginSucceed.
            LocalUserData.GetInstance().LoginStart();
            SocketClient.ShareInstance().SendMsg(stSceneList, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                var stScxMapPoint = new STClogin();
                stScxMapPoint.Parse(jd);

                // On OK the returned servers are stored and the path moves on through
                // OnLoginSucceed to the server list and the ready screen.
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(stScxMapPoint.Servers);
                    curEnterType = EEnterType.eEntryWithLocalAccount;
                    OnLoginSucceed();
                }
                else if (stScxMapPoint.code == ErrorCode.ACCOUNT_ENTER_TOKEN_NONEXISTENT ||
                    stScxMapPoint.code == ErrorCode.ACCOUNT_ENTER_TOKEN_UNMATCH)
                {
                    // A missing or mismatched token is discarded and the local-info check runs
                    // again; State_GetLocalUserInfo reloads the stored token and, when it is
                    // empty, opens the create-account frame instead of retrying this login.
                    Logger.LogMsg("=========== ACCOUNT_ENTER_TOKEN_NONEXISTENT ");
                    LocalUserData.GetInstance().RemoveLocalToken();
                    SwitchState(EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        /// <summary>
        /// 使用账号登录
        /// </summary>
        public void LoginAccount(string account, string password, MessageBox.OnClickMsgBtnCB okCb = null)
        {
            // An empty account or password shows a tip and returns before anything is sent; null
            // counts as empty.
            if (string.IsNullOrEmpty(account))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50025), EMsgBoxType.eTips);
                return;
            }

            if (string.IsNullOrEmpty(password))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50026), EMsgBoxType.eTips);
                return;
            }

            // Unlike the local-account login, this request does not block the screen while it
            // waits.
            LocalUserData.GetInstance().LoginStart();
            var stSceneList = new CTSloginAccount();
            stSceneList.Account = account;
            stSceneList.Password = password;
            stSceneList.Os = Device.OS;
            stSceneList.Device = Device.device;
            stSceneList.Platform = Device.getPublishPlatform();
            stSceneList.Device.clientID = LocalUserData.GetInstance().clientIdPush;
            SocketClient.ShareInstance().SendMsg(stSceneList, (jd) =>
            {
                var stScxMapPoint = new STCloginAccount();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(stScxMapPoint.Servers);
                    LocalUserData.GetInstance().SaveToken(stScxMapPoint.Userid,
                        stScxMapPoint.Token, stScxMapPoint.Username);
                    curEnterType = EEnterType.eEntryWithOldAccount;
                    OnLoginSucceed();
                }
                else if (stScxMapPoint.code == ErrorCode.ACCOUNT_LOGIN_ACCOUNT_NOT_EXISTED)
                {
                    // An unknown account shows a two-button box with the account filled into text
                    // 70122; okCb is passed to that box unchanged.
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70122, account), EMsgBoxType.eOkAndCancelBtn, okCb);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        /// <summary>
        /// 新账号直接注册
        /// </summary>
        public void RegisterAccount(string account, string password)
        {
            if (string.IsNullOrEmpty(account))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50025), EMsgBoxType.eTips);
                return;
            }

            if (string.IsNullOrEmpty(password))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(50026), EMsgBoxType.eTips);
                return;
            }

            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            var stSceneList = new CTSaccount();
            stSceneList.Account = account;
            stSceneList.Password = password;
            stSceneList.Os = Device.OS;
            stSceneList.Platform = Device.getPublishPlatform();    //平台
            stSceneList.Uuid = Device.UUID;

            SocketClient.ShareInstance().SendMsg(stSceneList, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                var stScxMapPoint = new STCaccount();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().SaveToken(stScxMapPoint.Userid,
                        stScxMapPoint.Token, stScxMapPoint.Username);
                    // Registration saves the returned token and then goes through the local-info
                    // check, so the next step depends on that check finding the token just saved.
                    curEnterType = EEnterType.eEntryWithNewAccount;
                    SwitchState(EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        /// <summary>
        /// 快速一键游戏
        /// </summary>
        public void QuickEnterGame()
        {
            // Quick play identifies the device by its UUID instead of an account; on success it
            // saves the returned token and follows the same local-info route as registration.
            var stSceneList = new CTSuuid();
            stSceneList.Os = Device.OS;
            stSceneList.Platform = Device.getPublishPlatform();
            stSceneList.Uuid = Device.UUID;

            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            SocketClient.ShareInstance().SendMsg(stSceneList, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                var stScxMapPoint = new STCuuid();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().SaveToken(stScxMapPoint.Userid,
                        stScxMapPoint.Token, stScxMapPoint.Username);
                    curEnterType = EEnterType.eEntryWithQuickGame;
                    SwitchState(EState.LS_GET_LOCAL_USERINFO);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        #region UserEvent

        /// <summary>
        /// Handles Event_EntryGame: an event of another type is logged and ignored.
        /// IsShowSetNameFra opens the create-player frame; otherwise "onGotoGame" is dispatched,
        /// which reaches onGotoGame through the listener registered in Start.
        /// </summary>
        public void OnEntryGame(EventDataBase data)
        {
            var changeNamePara = data as Event_EntryGame;
            if (changeNamePara == null)
            {
                Logger.LogWarning("Error: OnEntryGame Event_EntryGame is null");
                return;
            }
            if (changeNamePara.IsShowSetNameFra)
            {
                SwitchState(EState.LS_CREATE_NEW_PLAYER);
            }
            else
            {
                ZensaRix.Event.EventSystem.Instance().DispatchEvent("onGotoGame", null);
            }
        }
        #endregion

        /// <summary>
        /// Sends a logout request, but removes the local token right away, before any reply; the
        /// reply only decides whether UserLogOut runs or a "nethint" is raised.
        /// </summary>
        public void Logout(bool only = false)
        {
            var logout = new CTSlogout();
            SocketClient.ShareInstance().SendMsg(logout, (jd) =>
            {
                var stScxMapPoint = new STClogout();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().UserLogOut();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });

            LocalUserData.GetInstance().RemoveLocalToken();

            // With only false the stage returns to the local-info check; the platform logout
            // callback passes true so the state is left as it is.
            if (!only)
            {
                SwitchState(EState.LS_GET_LOCAL_USERINFO);
            }
        }

        /// <summary>
        /// Stores the new state and runs its handler at once, so handlers that switch again nest
        /// their calls. Example: LS_GET_LOCAL_USERINFO with a stored token runs
        /// LS_ALREADY_HAVE_ACCOUNT and sends the local login within this same call.
        /// </summary>
        void SwitchState(EState next)
        {
            curState = next;
            switch (curState)
            {
                case EState.LS_ANNONCE:
                    Logger.LogMsg("===========LS_ANNONCE");
                    // The exit callback is set before the announcement is shown, so its exit leads
                    // into the platform-SDK sequence.
                    AnnounceTools.GetInstance().onAnnounceExit = OnAnnounceCB;
                    AnnounceTools.GetInstance().ShowServerFixAnnounce();
                    break;
                case EState.LS_CREATE_NEW_PLAYER:
                    Logger.LogMsg("===========LS_CREATE_NEW_PLAYER");
                    State_CreateNewPlayer();
                    break;
                case EState.LS_PLATFORM_LOGIN:
                    State_PlatformLogin();
                    break;
                case EState.LS_GET_LOCAL_USERINFO:
                    State_GetLocalUserInfo();
                    break;
                case EState.LS_CREATE_NEW_ACCOUNT:
                    State_CreateNewAccount();
                    break;
                case EState.LS_ALREADY_HAVE_ACCOUNT:
                    State_AlreadyHaveAccount();
                    break;
                case EState.LS_GET_SERVERLIST:
                    State_GetServerList();
                    break;
                case EState.LS_READY_LOGIN:
                    State_ReadyLogin();
                    break;
                default:
                    Logger.Assert(false, "error! unknown state=" + next + "in StageLogin!");
                    break;
            }
        }

        //平台登陆
        void State_PlatformLogin()
        {
            // Normally asks the platform to log in; after a logout re-entry it marks the re-entry
            // done and calls the callback itself with an empty response instead of asking the
            // platform.
            if (CurrEntryType != EntryState.eLogoutEntry)
            {
                PlatformFactory.GetInstance().Login(OnPlatformLoginCB);
            }
            else
            {
                IsReEntryFins = true;
                OnPlatformLoginCB(new LoginResponseData());
            }
        }

        void State_GetLocalUserInfo()
        {
            // Reloads the stored token on each visit, so a token saved or removed since the last
            // check is seen here.
            LocalUserData.GetInstance().LoadLocalToken();
            if (string.IsNullOrEmpty(LocalUserData.GetInstance().token))
            {
                //创建新账户
                SwitchState(EState.LS_CREATE_NEW_ACCOUNT);
            }
            else
            {
                //已经有帐户
                SwitchState(EState.LS_ALREADY_HAVE_ACCOUNT);
            }
        }

        void State_CreateNewAccount()
        {
            // Sets the frame's showState first, then refreshes the frame if it is already active
            // or brings it forward so it opens in that state; the cast result is used without a
            // null check.
            var ssLoginFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageLoginFrame) as StageLoginFrame;
            ssLoginFrame.showState = ServerData.EState.eCreateNewAccount;
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStageLoginFrame))
            {
                ssLoginFrame.RefreshShow();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageLoginFrame);
            }
        }

        void State_AlreadyHaveAccount()
        {
            LoginWithLocalAccount();
        }

        /// <summary>
        /// Marks the login done in LocalUserData and advances; reached from the local-account,
        /// account-and-password and platform-login replies.
        /// </summary>
        void OnLoginSucceed()
        {
            LocalUserData.GetInstance().LoginSucceed();
            SwitchState(EState.LS_GET_SERVERLIST);
        }

        /// <summary>
        /// Passes straight on to the ready state; the server list was already stored from the login
        /// reply.
        /// </summary>
        void State_GetServerList()
        {
            SwitchState(EState.LS_READY_LOGIN);
        }

        void State_ReadyLogin()
        {
            var ssLoginFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageLoginFrame) as StageLoginFrame;
            ssLoginFrame.showState = ServerData.EState.eReadyEnterGame;
            if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStageLoginFrame))
            {
                ssLoginFrame.RefreshShow();
                // Same showState-then-refresh pattern as State_CreateNewAccount; when the login
                // frame is already showing, the create-player frame is also closed.
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCreatePlayerFrame);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageLoginFrame);
            }
        }

        void State_CreateNewPlayer()
        {
            // The name-update flag is cleared when the frame already exists, before the frame is
            // brought forward.
            var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCreatePlayerFrame) as CreatePlayerFrame;
            if(frame != null)
            {
                frame.isUpdateName = false;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCreatePlayerFrame);
        }

        /// <summary>
        /// While IsGoOnLogin refuses, this returns false and changes no state. Otherwise it resets
        /// the entry to normal, keeps a non-null reply in platformRespData and, with or without a
        /// reply, moves to the announcement.
        /// </summary>
        bool OnPlatformLoginCB(EventDataBase data)
        {
            Logger.LogMsg("===========OnPlatformLoginCB");

            if (!IsGoOnLogin)
            {
                return false;
            }

            ResetEntryData(EntryState.eNormalEntery);

            if (null == data)
            {
                SwitchState(EState.LS_ANNONCE);
                return true;
            }
            platformRespData = (LoginResponseData)data;
            SwitchState(EState.LS_ANNONCE);
            return true;
        }

        /// <summary>
        /// Server login with the account data the platform factory supplies; on success it stores
        /// servers and token, records the platform route and continues through OnLoginSucceed.
        /// </summary>
        void PlatformLogin()
        {
            LocalUserData.GetInstance().LoginStart();
            var stSceneList = PlatformFactory.GetInstance().GetLoginAccountData();
            SocketClient.ShareInstance().SendMsg(stSceneList, (jd) =>
            {
                var stScxMapPoint = new STCloginAccount();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(stScxMapPoint.Servers);
                    LocalUserData.GetInstance().SaveToken(stScxMapPoint.Userid,
                        stScxMapPoint.Token, stScxMapPoint.Username);
                    curEnterType = EEnterType.eEntryWithPlatform;
                    OnLoginSucceed();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        /// <summary>
        /// Every end type of the announcement leads to the disclaimer step.
        /// </summary>
        void OnAnnounceCB(EAnnounceEndType eType)
        {
            SwitchState_JP(EState_JP.eDisclaimer);
        }

        /// <summary>
        /// Stops audio, removes the two event handlers added in Start and despawns pooled objects;
        /// finCB goes to the frame manager as destroyFrameFinCB, while the base receives null.
        /// </summary>
        public override void Destroy(Void_Void finCB)
        {
            AudioMgr.GetInstance().Stop();

            EventSystem.Instance().UnregistEventListener("onGotoGame", onGotoGame);
            ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent(Event_EntryGame.EVENT_ID, OnEntryGame);

            GoPoolFactory.GetPool().DespawnAll();

            GUIFrameMgrFactory.GetInstance().destroyFrameFinCB = finCB;
            Welvavex.Logic.UI.GUIFrameFact.Destroy_LoginUI();
            base.Destroy(null);
        }

        /// <summary>
        /// Runs when "onGotoGame" is dispatched and decides where the player lands after login.
        /// </summary>
        void onGotoGame(EventBase eb)
        {
            //如果新手引导未完成
            int iGuideID = LocalUserData.GetInstance().userListData.guide_id;
            // Example: with guide_id 3 and FINAL_STEP 10 the guide starts at step 3 with the
            // Android back button off and no stage change; a guide_id of 0, or of FINAL_STEP or
            // above, goes to the home stage with the back button on.
            if (iGuideID > 0 && iGuideID < NewbieGuideStepMgr.GetInstance().FINAL_STEP)
            {
                GUIFrameMgrFactory.GetInstance().EnableAndroidBackBtn(false);
                NewbieGuideStepMgr.GetInstance().StartGuide(iGuideID);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().EnableAndroidBackBtn(true);
                NextStage(EStageType.eStageHome);
            }
        }

        //----日本用SDK代码-----
        #region SDK代码

        /// <summary>
        /// 切换状态
        /// </summary>
        /// <param name="next">下一个状态</param>
        public void SwitchState_JP(EState_JP next)
        {
            // Stores the step and acts on it at once. Within this class eDisclaimer comes from
            // OnAnnounceCB and eGoHome from a successful LoginGameServer reply.
            curStateJP = next;
            switch (curStateJP)
            {
                case EState_JP.eLogin:
                    Logger.LogMsg("=========== JP SDK LOGIN");
                    PlatformFactory.GetInstance().Login(LoginJPCB);
                    break;
                case EState_JP.eGoHome:
                    Logger.LogMsg("=========== JP SDK GO HOME");
                    // Closes the disclaimer, then asks the platform to verify age;
                    // VerifyAgeSuccess or VerifyAgeFaith handles the result.
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDisclaimerFrame);
                    //计算年龄
                    PlatformFactory.GetInstance().VerifyAge(VerifyAgeSuccess, VerifyAgeFaith);
                    break;
                case EState_JP.eDisclaimer:
                    Logger.LogMsg("=========== JP SDK DISCLAIMER");
                    // The start screen stands beneath the disclaimer; agreeing uncovers it.
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eLoginJPFrame);
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eDisclaimerFrame);
                    // The account frame is layered on top only when the platform reports no
                    // registration yet.
                    if (!PlatformFactory.GetInstance().IsRegister())
                    {
                        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAccountFrame);
                    }
                    break;
                default:
                    Logger.Assert(false, "error! unknown state jp sdk = " + next + "in StageLogin!");
                    break;
            }
        }

        /// <summary>
        /// 成功获取年龄
        /// </summary>
        /// <param name="data"></param>
        private void VerifyAgeSuccess(EventDataBase data)
        {
            // Copies age group, birthday and limit into PaymentData, then lifts the wait block and
            // enters the game through LoginHandler; the direct cast expects an Event_AgeData.
            EventDataBase baseData = data;
            Event_AgeData Eda = (Event_AgeData)(baseData);
            PaymentData.GetInstance().Age_group = Eda.age_group;
            PaymentData.GetInstance().Birthday = Eda.birthday;
            PaymentData.GetInstance().Limit = Eda.limit;
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
            LoginHandler.EntryGame();
        }
        /// <summary>
        /// 获取年龄失败
        /// </summary>
        /// <param name="data"></param>
        private void VerifyAgeFaith(EventDataBase data)
        {
            // On failure only the wait block is lifted; no step of the sequence changes.
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
        }


        /// <summary>
        /// Maps the SDK status: 1 and 2 both log into the game server, with first true for 1 and
        /// false for 2; 3 and 4 show text 910743 and lift the wait block; any other status does
        /// nothing. Returns true in every case.
        /// </summary>
        bool LoginJPCB(EventDataBase data)
        {
            Event_JPLogin jpdata = data as Event_JPLogin;
            switch (jpdata.status)
            {
                case 1:
                    LoginGameServer(jpdata.uid, jpdata.signed);
                    break;
                case 2:
                    LoginGameServer(jpdata.uid, jpdata.signed, false);
                    break;
                case 3:
                case 4:
                    MessageBox.Show(MLangMgr.Inst().GetText(910743), EMsgBoxType.eTips);
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Reuses the platform factory's login request, overwriting account with the SDK uid, token
        /// with the signature and device with the current device. Success stores servers and token
        /// and moves on to eGoHome; failure lifts the wait block and raises "nethint".
        /// </summary>
        void LoginGameServer(string UID, string signed, bool first = true)
        {
            var datalogin = PlatformFactory.GetInstance().GetLoginAccountData();
            datalogin.Account = UID;
            datalogin.Token = signed;
            datalogin.Device = Device.device;
            SocketClient.ShareInstance().SendMsg(datalogin, (jd) =>
            {
                var stScxMapPoint = new STCloginAccount();
                stScxMapPoint.Parse(jd);
                if (stScxMapPoint.code == ErrorCode.OK)
                {
                    ServerData.GetInstance().AddServerInfo(stScxMapPoint.Servers);
                    LocalUserData.GetInstance().SaveToken(stScxMapPoint.Userid,
                        stScxMapPoint.Token, stScxMapPoint.Username);

                    SwitchState_JP(EState_JP.eGoHome);
                }
                else
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    EventSystem.Instance().DispatchEvent("nethint", stScxMapPoint.code);
                }
            });
        }

        #endregion


        /// <summary>
        /// Input actions are ignored during this stage.
        /// </summary>
        protected override void InputCallBack(InputAction inAct)
        {
        }

        /// <summary>
        /// Pausing does nothing; on resume the eLoginDataTranslateSetJPFrame is closed if it is
        /// active.
        /// </summary>
        public override void OnApplicationPause(bool aPause)
        {
            if (aPause)
            {
            }
            else
            {
                if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eLoginDataTranslateSetJPFrame))
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginDataTranslateSetJPFrame);
                }
            }
        }
        public override void OnApplicationFocus(bool focus)
        {
            // Losing focus is treated as a pause and regaining it as a resume, so a return of
            // focus also closes that frame.
            OnApplicationPause(!focus);
        }
    }
}
