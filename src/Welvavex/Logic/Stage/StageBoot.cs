/*
 * Runs the game's boot sequence as a chain of steps: prepare bundled resources, fetch gate server
 * info over HTTP, check versions, download and apply resource and SQL updates, connect the game
 * socket, load every data table on a worker thread, then hand off to the login stage.
 * SwitchLoadState runs one boot step per call, and each step moves on by calling it again from its
 * own completion callback, so the order comes from callbacks rather than a loop. Resource updating
 * runs a nested machine through SwitchUpdState that loops through downloads, database patching and
 * version rechecks until no newer version remains. The callbacks share the download counters, the
 * SQL error flag, the one-shot download size prompt flag and the slow network counter. The worker
 * thread reports its result through the ResLoadFinish and DownThreadError events registered in
 * Start.
 */
using UnityEngine;
using System.IO;
using Welvavex.GameLib;
using ZensaRix.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;
using ZensaRix.UI;
using Welvavex.Logic.UI;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.Db;
using Welvavex.Logic.Audio.Mgr;
using ZensaRix.MLan;
using Welvavex.Logic.Pay;
using System.Net;
using ZensaRix.Plat;
using System.Threading;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;
namespace Welvavex.Logic.Stage
{
    public class StageBoot : StageBase
    {
        /// <summary>
        /// Boot steps in their normal order. The values are consecutive, which is what GetNextState
        /// relies on.
        /// </summary>
        enum EBootState
        {
            BS_NONE = 0,
            BS_RES_PREPARE = 1,
            BS_GETHTTP = 2,
            BS_LOGIN = 3,// 登录
            BS_CHECK_VER = 4, // 检查版本
            BS_RES_UPD = 5, // 资源更新
            BS_SYS_PREPARE = 6, // 系统数据准备
            BS_END = 7,
        }

        /// <summary>
        /// Frame ids passed to GUIFrameMgrFactory to build, look up and activate the windows this
        /// stage uses.
        /// </summary>
        private const int ServerFixAnnounFrameId = 90;
        private const int BootFrameId = 105;
        private const int DisclaimerCloseFrameId = 222;
        private const int RefundFrameId = 244;

        /// <summary>
        /// Progress counters keyed by "decompress" and "down". OnDownIngCB creates them on its
        /// first call. They are reset when a phase reaches its max, when the other phase reports,
        /// and when OnUpdEnd restarts the version check.
        /// </summary>
        private Dictionary<string, int> downingNum = new Dictionary<string, int>();
        /// <summary>
        /// Set by GateServerStart to the shared gate connector instance.
        /// </summary>
        private GateServerConnector httpHandler;
        /// <summary>
        /// Worker thread that loads the data tables. LoadNoneGrahpicRes checks it so that only one
        /// load runs at a time.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Set when applying a downloaded .sql file fails in OnUpdDB. OnRedownDb reads it to decide
        /// whether to fetch the whole database again, and OnRedownDbFin clears it on success.
        /// </summary>
        private bool updateSqlErrorFlag;
        /// <summary>
        /// Makes the download size prompt appear at most once per Start. The first prompt in either
        /// OnVerChkCB or OnSecDown clears it.
        /// </summary>
        private bool isShowDownSizeNotify = true;
        /// <summary>
        /// Hysteresis counter kept between 0 and 3 by OnSpeedCB to decide when to show or hide the
        /// slow network marker.
        /// </summary>
        private int slowCount;
        public StageBoot(int id)
            : base(id)
        {

        }

        /// <summary>
        /// Queues the "Boot" scene with the loader before the stage starts.
        /// </summary>
        public override void OnPreload()
        {
            base.OnPreload();
            LoadMgrFact.Inst().AddRes(ELoaderType.eLoadScene, "Boot", null, string.Empty);
        }

        public override bool IsNeedShowLoadUI()
        {
            return true;
        }

        public override void Start(StageParam param)
        {
            base.Start(param);
            // Listeners are registered before the first step runs, because the socket connection
            // and the worker thread report back only through these events.
            IEventFactory.GetInstance().RegisterEvent((int)ENetEvent.CONNECTED, OnSocketConnected);
            EventSystem.Instance().RegistEventListener("ResLoadFinish", OnResLoadFinish);
            EventSystem.Instance().RegistEventListener("DownThreadError", OnDownTreadError);

            // The language is set before the UI is built and before any message text is fetched
            // through GetInterErrStr.
            MLangMgr.Inst().SetLanguage("jp");
            GUIFrameFact.Build_StageBootUI();
            AudioMgr.GetInstance().Start();
            AudioMgr.GetInstance().Play("bgm_home", 0.6f, true);
            isShowDownSizeNotify = true;

            /* 以下内容必须按顺序放在 Start 函数的最后，因为前面 Login 函数是同步的，
             * 而 HTTPGet 函数是异步的，有可能 HTTP 连接很快就成功，导致后面再加载
             * UI 爆出异常*/
            SwitchLoadState(EBootState.BS_RES_PREPARE);
        }

        /// <summary>
        /// Removes the three listeners added in Start, then gives finCB to the frame manager's
        /// destroyFrameFinCB before tearing down the boot UI.
        /// </summary>
        public override void Destroy(Void_Void finCB)
        {
            IEventFactory.GetInstance().UnregisterEvent((int)ENetEvent.CONNECTED, OnSocketConnected);
            EventSystem.Instance().UnregistEventListener("ResLoadFinish", this.OnResLoadFinish);
            EventSystem.Instance().UnregistEventListener("DownThreadError", OnDownTreadError);
            GUIFrameMgrFactory.GetInstance().destroyFrameFinCB = finCB;
            GUIFrameFact.Destroy_StageBootUI();
        }

        /// <summary>
        /// Besides removing listeners, closes the database that SysPrepare opened for the table
        /// load.
        /// </summary>
        public override void Shutdown()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)ENetEvent.CONNECTED, OnSocketConnected);
            EventSystem.Instance().UnregistEventListener("ResLoadFinish", this.OnResLoadFinish);
            DataBaseMgr.GetInstance().Shutdown();
            base.Shutdown();
        }

        /// <summary>
        /// Public entry that jumps straight to the login step, skipping the earlier steps.
        /// </summary>
        public void Login()
        {
            SwitchLoadState(EBootState.BS_LOGIN);
        }

        /// <summary>
        /// Runs the handler for one boot step synchronously. Steps that finish at once call back
        /// into this method, so a whole run of steps can nest inside one call. In that case the
        /// trailing timing dump runs only after the nested chain unwinds. Example: a non-first
        /// install goes from BS_RES_PREPARE to BS_GETHTTP inside the same call.
        /// </summary>
        void SwitchLoadState(EBootState next)
        {
            switch (next)
            {
                case EBootState.BS_RES_PREPARE:
                    ResPrepare();
                    break;
                case EBootState.BS_GETHTTP:
                    // Input is blocked while the gate server info is fetched.
                    UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eNotCard);
                    GetHttp();
                    break;
                case EBootState.BS_LOGIN:
                    // With the gate connector open, connect the socket and wait for the CONNECTED
                    // event. When it is closed, the socket is skipped and OnSocketConnected is
                    // called directly. Either way the next step is BS_SYS_PREPARE.
                    if (!GateServerConnector.GetInstance().isClosed)
                    {
                        ConnectToGameServer();
                        SysUtil.DumpLastTimeInterval("do : BS_LOGIN");
                    }
                    else
                    {
                        OnSocketConnected(null);
                    }
                    break;
                case EBootState.BS_CHECK_VER:
                    CheckVersion();
                    SysUtil.DumpLastTimeInterval("do : BS_CHECK_VER");
                    break;
                case EBootState.BS_RES_UPD:
                    ResUpd();
                    SysUtil.DumpLastTimeInterval("do : BS_RES_UPD");
                    break;
                case EBootState.BS_SYS_PREPARE:
                    SysPrepare();
                    SysUtil.DumpLastTimeInterval("do : BS_SYS_PREPARE");
                    break;
                case EBootState.BS_END:
                    LoadFinish();
                    break;
                default:
                    Logger.LogWarning("invalid load state: " + next);
                    break;
            }
            SysUtil.DumpLastTimeInterval("do : LoadState");
        }

        /// <summary>
        /// Steps of the nested resource update machine driven by SwitchUpdState.
        /// </summary>
        private enum EUpdState
        {
            US_START = 0,
            US_SEC_DOWN = 1,
            US_ADD_DOWN = 2,
            US_UPD_DB = 3,
            US_REDOWN_DB = 4,
            US_CHEK_NEXT_VER = 5,
            US_UPD_END = 6
        }

        /// <summary>
        /// Dispatches one update step. There is no default branch, so any other value does nothing.
        /// </summary>
        private void SwitchUpdState(EUpdState next)
        {
            switch (next)
            {
                case EUpdState.US_START:
                    OnUpdStart();
                    break;
                case EUpdState.US_SEC_DOWN:
                    OnSecDown();
                    break;
                case EUpdState.US_ADD_DOWN:
                    OnAddDown();
                    break;
                case EUpdState.US_UPD_DB:
                    OnUpdDB();
                    break;
                case EUpdState.US_REDOWN_DB:
                    OnRedownDb();
                    break;
                case EUpdState.US_CHEK_NEXT_VER:
                    OnChkNextVer();
                    break;
                case EUpdState.US_UPD_END:
                    OnUpdEnd();
                    break;
            }
        }

        /// <summary>
        /// Adds one to the state value. For example, BS_LOGIN (3) gives BS_CHECK_VER (4). BS_END
        /// gives 8, which SwitchLoadState logs as an invalid state.
        /// </summary>
        EBootState GetNextState(EBootState state)
        {
            return (EBootState)((int)state + 1);
        }

        /// <summary>
        /// Waits for PrepareOriRes only on a first install that has bundled original resources. In
        /// every other case it moves straight to BS_GETHTTP.
        /// </summary>
        void ResPrepare()
        {
            //first to check version
            if (!VersChkrFact.Inst().IsFirstInstall())
            {
                SwitchLoadState(EBootState.BS_GETHTTP);
                return;
            }
            //first install app
            if (VersChkrFact.Inst().IsOriResExist())
            {
                VersChkrFact.Inst().PrepareOriRes(() =>
                {
                    // The version checker is started only after the bundled resources are in
                    // place.
                    VersChkrFact.Inst().Start();
                    SwitchLoadState(EBootState.BS_GETHTTP); 
                });
            }
            else
            {
                SwitchLoadState(EBootState.BS_GETHTTP); 
            }
        }

        void GetHttp()
        {
            GateServerStart();

        }

        /// <summary>
        /// logic of get HTTP
        /// </summary>
        public void GateServerStart()
        {
            // Also called from OnUpdEnd, which uses it to rerun the whole gate and version check
            // after an update that still leaves the resource version lower.
            httpHandler = GateServerConnector.GetInstance();
            //register on GetHttp End callback
            httpHandler.AttachOnGetHttpEndCb(GetHttpInfoEnd);
            httpHandler.BeginHttp();
        }

        /// <summary>
        /// In this Callback set the GateServerIP and GateServerPort
        /// </summary>
        private void GetHttpInfoEnd()
        {
            // A reachable network moves on to the version check. Otherwise an announcement frame
            // is shown, and its OK button retries BS_GETHTTP after a delay.
            if (GateServerConnector.GetInstance().NetReachable())
            {
                Logger.LogMsg(" On GetHttp End!");
                SwitchLoadState(EBootState.BS_CHECK_VER);
                
            }
            else
            {
                Logger.Assert(false, " Net UnReachable! ");
                // An existing frame is reused when this path runs again after a retry. It gets a
                // fresh data object and OK handler each time.
                ServerFixAnnounFrame serverFixAnnounFrame = GUIFrameMgrFactory.GetInstance().GetFrame(ServerFixAnnounFrameId) as ServerFixAnnounFrame;
                if (null == serverFixAnnounFrame)
                {
                    serverFixAnnounFrame = GUIFrameMgrFactory.GetInstance().BuildFrame<ServerFixAnnounFrame>(ServerFixAnnounFrameId, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                }
                serverFixAnnounFrame.onOkBtnClick = OnClickOk;
                serverFixAnnounFrame.mData = new ServerFixAnnounFrameData();
                GUIFrameMgrFactory.GetInstance().Active(ServerFixAnnounFrameId, null);
            }
        }

        /// <summary>
        /// Login callback handed to the platform in LoadFinish. It treats the event data as
        /// Event_JPLogin and always returns true.
        /// </summary>
        private bool RefundCB(EventDataBase data)
        {
            Event_JPLogin login = data as Event_JPLogin;
            SendRefund(login);

            return true;
        }

        /// <summary>
        /// Sends a blocking GET to the gate IP on port 2099 with account and token query
        /// parameters. On HTTP 200 it parses the JSON reply into STCgetRefundCode and shows
        /// RefundFrame with the refund code and notice. A non-200 status only logs a warning. Any
        /// exception ends the method silently, so nothing is shown.
        /// </summary>
        private void SendRefund(Event_JPLogin login)
        {

            string resultcontent = string.Empty;
            string URL = "http://" + GateServerConnector.GetInstance().GateServerIP + ":2099/refundCode?";
            URL += "account=";
            URL += login.uid;

            URL += "&token=";
            URL += login.signed;

            Logger.LogMsg("GetHttp:Account" + login.uid);

            HttpWebRequest httpRequest = null;
            HttpWebResponse httpResponse = null;
            Stream resultStream = null;
            StreamReader streamReader = null;
            try
            {
                // Only the text before the first '&' is logged, which leaves the token out of the
                // log.
                Logger.LogMsg("GetHttp:url" + URL.Split('&')[0]);
                
                httpRequest = HttpWebRequest.Create(URL) as HttpWebRequest;
                if (!Logger.Assert(null != httpRequest, "error! WebRequest.Create(" + URL.Split('&')[0] + ") failed!"))
                {
                    return;
                }
                // Bounds the blocking GetResponse call to 4000 ms. A timeout throws and is
                // absorbed by the catch below.
                httpRequest.Timeout = 4000;
                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (!Logger.Assert(null != httpResponse, "HttpWebResponse.GetResponse failed!"))
                {
                    return;
                }

                HttpStatusCode httpStatus = httpResponse.StatusCode;
                if (httpStatus != HttpStatusCode.OK)
                {
                    Logger.LogWarning(" http link error!" + httpResponse.StatusCode.ToString());
                }
                else
                {
                    resultStream = httpResponse.GetResponseStream();
                    if (!Logger.Assert(null != resultStream, "HttpWebResponse.GetResponseStream failed!"))
                    {
                        return;
                    }
                    streamReader = new StreamReader(resultStream);
                    if (!Logger.Assert(null != streamReader, "new StreamReader failed!"))
                    {
                        return;
                    }
                    // return stream reading
                    resultcontent = streamReader.ReadToEnd();
                    Logger.LogMsg("http message: " + resultcontent);
                    //解析响应http服务器返回的json串的数据
                    JsonObject data = SimpleJson.SimpleJson.DeserializeObject(resultcontent) as JsonObject;
                    STCgetRefundCode cmd = new STCgetRefundCode();
                    cmd.Parse(data);

                    // Both frames are built before RefundFrame is looked up, so GetFrame returns
                    // the instance that was just built.
                    GUIFrameMgrFactory.GetInstance().BuildFrame<RefundFrame>(RefundFrameId, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    GUIFrameMgrFactory.GetInstance().BuildFrame<DisclaimerCloseFrame>(DisclaimerCloseFrameId, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    RefundFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(RefundFrameId) as RefundFrame;
                    frame.reFundCode = cmd.RefundCode;
                    frame.notice = cmd.Notice;
                    GUIFrameMgrFactory.GetInstance().Active(RefundFrameId, null);
                    
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (null != resultStream)
                {
                    resultStream.Close();
                }
                if (null != streamReader)
                {
                    streamReader.Close();
                }
                if (null != httpResponse)
                {
                    httpResponse.Close();
                }
                if (null != httpRequest)
                {
                    httpRequest.KeepAlive = false;
                }
            }
        }
        /// <summary>
        /// Hides the announcement frame and retries the gate HTTP step after a 3000 ms timer.
        /// </summary>
        public void OnClickOk()
        {
            GUIFrameMgrFactory.GetInstance().Deactive(ServerFixAnnounFrameId, true, null);
            int timerId;
            TimerFactory.GetInstance().CreateAndStart(3000, () =>
            {
                SwitchLoadState(EBootState.BS_GETHTTP);
            }, out timerId, false, false, true);
        }

        /// <summary>
        /// The result arrives as the CONNECTED event, which Start wired to OnSocketConnected.
        /// </summary>
        void ConnectToGameServer()
        {
            SocketClient.ShareInstance().ConnectServer();
        }

        /// <summary>
        /// Asynchronous; the boot chain continues in OnVerChkCB.
        /// </summary>
        void CheckVersion()
        {
            VersChkrFact.Inst().NetCheckVer(OnVerChkCB);
        }

        /// <summary>
        /// Has three outcomes. A forced code update shows a box whose OK opens the first
        /// code-version URL, and the boot chain stops there. A resource update leads to BS_RES_UPD,
        /// possibly after a size prompt. No update goes to BS_LOGIN, which reaches BS_SYS_PREPARE
        /// once the socket step finishes.
        /// </summary>
        void OnVerChkCB()
        {
            if (VersChkrFact.Inst().IsNeedForceUpd())
            {
                MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NEED_FORCE_UPDATE), EMsgBoxType.eOkBtn, () =>
                {
                    string[] urlArr = VersChkrFact.Inst().GetAddUpdUrl(EVerType.eCodeVer);
                    // The URL is opened only when the list has at least one entry.
                    if (null != urlArr && urlArr.Length > 0)
                    {
                        Application.OpenURL(VersChkrFact.Inst().GetAddUpdUrl((EVerType.eCodeVer))[0]);
                    }
                });
            }
            else
            {
                if (VersChkrFact.Inst().IsVersNeedUpd(EVerType.eResVer))
                {
                    int downsize = VersChkrFact.Inst().GetDownloadSize();
                    // The prompt appears only when the size is over 100 and no prompt has been
                    // shown yet. The size is scaled by 0.001 for display, so 2500 shows as
                    // "2.5MB".
                    if (100 < downsize && isShowDownSizeNotify)
                    {
                        isShowDownSizeNotify = false;
                        string sizeStr = ((downsize * 0.001f).ToString() + "MB");
                        // Puts the size text in place of the "#" marker in the localized message.
                        string showStr = MLangMgr.StringReplace(MLangMgr.Inst().GetInterErrStr(InterErrStrId.FIRIST_INSTALL), "#", new string[]{sizeStr});

                        MessageBox.Show(showStr, EMsgBoxType.eOkBtn, OnDetermineFrameYes);

                    }
                    else
                    {
                        OnDetermineFrameYes();
                    }

                    // When the prompt is shown, this log runs before the update starts; the update
                    // begins only when OK is pressed.
                    Logger.LogMsg("UPDATE! version need update, switch to BS_RES_UPD");
                }
                else
                {
                    Logger.LogMsg("UPDATE! version does not need update, switch to BS_SYS_PREPARE");
                    SwitchLoadState(EBootState.BS_LOGIN);
                }
            }
        }

        void OnDetermineFrameNo()
        {

            // Decline action of the size prompt in OnSecDown.
            Application.Quit();

        }

        /// <summary>
        /// Shows the progress slider on the boot frame, then starts the resource update step.
        /// </summary>
        void OnDetermineFrameYes()
        {


            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(BootFrameId);
            if (frame.GetRoot() != null)
            {
                Transform slider = frame.GetRoot().transform.FindChild(@"Slider");
                slider.gameObject.SetActive(true);
            }
            SwitchLoadState(EBootState.BS_RES_UPD);
        }

        /// <summary>
        /// Enters the nested update machine at its start. OnRetryConnect also comes back through
        /// here, so every retry recomputes which download path to take.
        /// </summary>
        void ResUpd()
        {
            SwitchUpdState(EUpdState.US_START);
        }

        /// <summary>
        /// The speed is in bytes per second. kb and mb are rounded to two decimals through a string
        /// round trip. Example: 1536000 gives kb 1500 and mb 1.46, so the label shows "1.46MB/s".
        /// 51200 gives kb 50, so it shows "50KB/s" and counts as slow.
        /// </summary>
        public void OnSpeedCB(int speed)
        {
            double kb = double.Parse((speed / 1024f).ToString("0.00"));
            double mb= double.Parse((kb / 1024).ToString("0.00"));
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(BootFrameId);
            if(null == frame || null == frame.GetRoot())
            {
                return;
            }
            if(null == frame.GetRoot().transform.FindChild(@"Slider/LabelSpeed"))
            {
                return;
            }
            UILabel Speed = frame.GetRoot().transform.FindChild(@"Slider/LabelSpeed").gameObject.GetComponent<UILabel>();
            if (null == Speed)
            {
                return;
            }
            if (mb > 1)
            {
                Speed.text = mb + "MB/s";
            }
            else
            {
                if (kb > 1)
                {
                    Speed.text = kb + "KB/s";
                }
                else
                {
                    Speed.text = speed + "B/s";
                }
           }

            // Samples below 100 KB/s count up to 3, and faster ones count down to 0. NetStat is
            // shown at 3 and hidden at 0, so three slow samples in a row show it and three fast
            // ones hide it again.
            bool is_slow = kb < 100;
            if (is_slow && slowCount < 3)
            {
                ++slowCount;
            }
            else if (!is_slow && slowCount > 0)
            {
                --slowCount;
            }

            if (slowCount == 3)
            {
                frame.GetRoot().transform.Find("Slider/NetStat").gameObject.SetActive(true);
            }
            else if (slowCount == 0)
            {
                frame.GetRoot().transform.Find("Slider/NetStat").gameObject.SetActive(false);
            }
        }
            


        /// <summary>
        /// Resets every counter except the named one, so a report from "down" zeroes the
        /// "decompress" count.
        /// </summary>
        private void ClearBut(string name)
        {
            if("decompress" != name)
            {
                downingNum["decompress"] = 0;
            }
            if("down" != name)
            {
                downingNum["down"] = 0;
            }
        }
        /// <summary>
        /// Each call counts one finished item of the named phase, then updates the slider and the
        /// progress label. The first call creates both keys.
        /// </summary>
        void OnDownIngCB(string name, int max)
        {

            if (0>=downingNum.Count)
            {
                downingNum.Add("decompress",0);
                downingNum.Add("down",0);

            }
            ClearBut(name);
            downingNum[name]++;
            Logger.LogMsg(name + ":  cur = " + downingNum[name] + "max = " + max);
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(BootFrameId);
            UISlider slider = frame.GetRoot().transform.FindChild(@"Slider").gameObject.GetComponent<UISlider>();
            UILabel text = frame.GetRoot().transform.FindChild(@"Slider/LabelPlan").gameObject.GetComponent<UILabel>();
            if (name == "decompress")
            {
                // Decompression progress is shown against half of max. With max 10, the third call
                // shows "3/5" and a slider value of 0.6. The slider is hidden only when the count
                // reaches max itself.
                text.text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.DECOMPRESS_LOADING) + downingNum[name].ToString() + "/" + ((float)max/2).ToString();
                slider.value = downingNum[name] / (max/2.0f);
                // The speed label is hidden while decompressing.
                frame.GetRoot().transform.FindChild(@"Slider/LabelSpeed").gameObject.SetActive(false);
                if(downingNum[name] == (float)max)
                {
                    frame.GetRoot().transform.FindChild(@"Slider").gameObject.SetActive(false);
                }
            }
            else if (name == "down")
            {
                text.text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.DOWN_LOADING) + downingNum[name].ToString() + "/" + max.ToString();
                slider.value = downingNum[name] / ((float)max);
            }
            // Restarts the count once it reaches max, so the next batch of the same phase begins
            // from zero.
            if(downingNum[name] == max)
            {
                downingNum[name] = 0;
            }
        }



        /// <summary>
        /// With no resource update needed, it goes to US_REDOWN_DB, which refetches the database
        /// only if an earlier SQL update failed. Otherwise it picks the second-stage download path
        /// or the additional download path.
        /// </summary>
        void OnUpdStart()
        {
            if (!VersChkrFact.Inst().IsVersNeedUpd(EVerType.eResVer))
            {
                SwitchUpdState(EUpdState.US_REDOWN_DB);
                return;
            }
            if (VersChkrFact.Inst().IsNeedSecDown())
            {
                SwitchUpdState(EUpdState.US_SEC_DOWN);
            }
            else
            {
                SwitchUpdState(EUpdState.US_ADD_DOWN);
            }
        }

        /// <summary>
        /// Fetches the update URL list asynchronously. A null list shows the generic network retry
        /// prompt. If the first element is "down", "md5" or "unzip", the list carries an error step
        /// and its code in the second element. Any other list holds URLs to download. An empty list
        /// is treated as a finished, successful update.
        /// </summary>
        void OnSecDown()
        {
            VersChkrFact.Inst().GetSecUpdUrl(EVerType.eResVer, (urlArray) =>
            {
                if (null == urlArray)
                {
                    OnRetryConnect(string.Empty, string.Empty);
                }
                else
                {
                    if (null != urlArray && 0 < urlArray.Length)
                    {
                        switch (urlArray[0])
                        {
                            case "down":
                            case "md5":
                            case "unzip":
                                OnRetryConnect(urlArray[0], urlArray[1]);
                                break;
                            default:
                                int downsize = VersChkrFact.Inst().GetDownloadSize();
                                string verFilePath = VersChkrFact.Inst().GetVerFilePath(EResPathType.EPT_ASB_UPD_PATH, false);
                                // Accepting the size prompt shows the slider and starts the
                                // download; declining quits the application.
                                if (100 < downsize && isShowDownSizeNotify)
                                {
                                    isShowDownSizeNotify = false;
                                string sizeStr = ((downsize * 0.001f).ToString() + "MB");
                                string showStr = MLangMgr.StringReplace(MLangMgr.Inst().GetInterErrStr(InterErrStrId.FIRIST_INSTALL), "#", new string[] { sizeStr });

                                MessageBox.Show(showStr, EMsgBoxType.eOkBtn, () =>
                                                {
                                                    GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(BootFrameId);
                                                    if (frame.GetRoot() != null)
                                                    {
                                                        Transform slider = frame.GetRoot().transform.FindChild(@"Slider");
                                                        slider.gameObject.SetActive(true);
                                                    }
                                                    // Same queue-then-start sequence as OnAddDown; the
                                                    // result arrives in OnUpdFinCB.
                                                    ResUpdFact.Inst().AddUpdRes(urlArray, verFilePath);
                                                    ResUpdFact.Inst().Start(OnUpdFinCB, OnDownIngCB, this.OnSpeedCB);
                                                },
                                                () => { OnDetermineFrameNo(); }
                                );

                                }

                                else
                                {

                                    ResUpdFact.Inst().AddUpdRes(urlArray, verFilePath);
                                    ResUpdFact.Inst().Start(OnUpdFinCB, OnDownIngCB, this.OnSpeedCB);
                                }
                                break;
                        }
                    }
                    else
                    {
                        OnUpdFinCB("succ", string.Empty);
                    }
                }
            });
        }

        /// <summary>
        /// Maps the failed step to an error text, defaulting to the network error text. "succ"
        /// returns without showing anything. After OK and a 3000 ms delay, the whole resource
        /// update step starts over.
        /// </summary>
        void OnRetryConnect(string ret, string errorCode)
        {
            InterErrStrId err = InterErrStrId.DATA_UPDATE_NET;
            switch (ret)
            {
                case "succ":
                    return;
                case "down":
                    err = InterErrStrId.DATA_UPDATE_NET;
                    break;
                case "md5":
                    err = InterErrStrId.DATA_UPDATE_MD;
                    break;
                case "unzip":
                    err = InterErrStrId.DATA_UPDATE;
                    break;
                default:
                    break;
            }

            MessageBox.Show(MLangMgr.Inst().GetInterErrStr(err) + "  "+ errorCode , EMsgBoxType.eOkBtn, () =>
            {
                int timerId;
                TimerFactory.GetInstance().CreateAndStart(3000, () =>
                {
                    SwitchLoadState(EBootState.BS_RES_UPD);
                }, out timerId, false, false, true);
            });
        }

        /// <summary>
        /// Queues the URLs with the updater and starts it, with OnUpdFinCB receiving the outcome. A
        /// null or empty list only asserts and starts nothing, so the update chain does not move on
        /// from here.
        /// </summary>
        void OnAddDown()
        {
            Logger.LogMsg("UPDATE! Version need update");
            string[] urlArray = VersChkrFact.Inst().GetAddUpdUrl(EVerType.eResVer);
            string verFilePath = VersChkrFact.Inst().GetVerFilePath(EResPathType.EPT_ASB_UPD_PATH, false);
            if (null != urlArray && 0 < urlArray.Length)
            {
                ResUpdFact.Inst().AddUpdRes(urlArray, verFilePath);
                ResUpdFact.Inst().Start(OnUpdFinCB, OnDownIngCB, this.OnSpeedCB);

            }
            else
            {
                Logger.Assert(false, "error! server data invalid!");
            }
        }

        /// <summary>
        /// Hides the slow network marker. Any step other than "succ" goes to the retry prompt;
        /// success moves on to applying the SQL files.
        /// </summary>
        void OnUpdFinCB(string step, string errorCode)
        {
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(BootFrameId);
            if (frame != null)
            {
                frame.GetRoot().transform.Find("Slider/NetStat").gameObject.SetActive(false);
            }
            if (step != "succ")
            {
                OnRetryConnect(step, errorCode);
            }
            else
            {
                SwitchUpdState(EUpdState.US_UPD_DB);
            }
        }

        /// <summary>
        /// Applies every .sql file in the update path in the order Directory.GetFiles returns them.
        /// The database is opened for the batch and shut down on both success and failure. A
        /// failing file stops the remaining ones and sets updateSqlErrorFlag. Either way the next
        /// step checks for another version.
        /// </summary>
        void OnUpdDB()
        {
            string[] files = Directory.GetFiles(IResFact.Inst().GetResPath(EResPathType.EPT_ASB_UPD_PATH), "*.sql");
            if (0 < files.Length)
            {
                DataBaseMgr.GetInstance().Start();

                try
                {
                    foreach (var sql in files)
                    {
                        DataBaseMgr.GetInstance().UpdateDB(sql);
                    }
                    DataBaseMgr.GetInstance().Shutdown();
                }
                catch (Exception e)
                {
                    Logger.LogWarning("error! update sql failed: " + e.Message);
                    updateSqlErrorFlag = true;
                    DataBaseMgr.GetInstance().Shutdown();
                }
            }
            SwitchUpdState(EUpdState.US_CHEK_NEXT_VER);
        }

        /// <summary>
        /// After a failed SQL update, downloads the whole database from GetDbUrl and continues in
        /// OnRedownDbFin. Otherwise it ends the update.
        /// </summary>
        void OnRedownDb()
        {
            if (updateSqlErrorFlag)
            {
                DataBaseMgr.GetInstance().Shutdown();
                string[] urlArray = VersChkrFact.Inst().GetDbUrl();
                string verFilePath = VersChkrFact.Inst().GetVerFilePath(EResPathType.EPT_ASB_UPD_PATH, false);
                ResUpdFact.Inst().AddUpdRes(urlArray, verFilePath);
                ResUpdFact.Inst().Start(OnRedownDbFin, OnDownIngCB, this.OnSpeedCB);
            }
            else
            {
                SwitchUpdState(EUpdState.US_UPD_END);
            }
        }

        /// <summary>
        /// A failed redownload starts the redownload again at once, with no prompt or delay. Only
        /// success clears the error flag and ends the update.
        /// </summary>
        void OnRedownDbFin(string ret, string errorCode)
        {
            if (ret != "succ")
            {
                SwitchUpdState(EUpdState.US_REDOWN_DB);
            }
            else
            {
                updateSqlErrorFlag = false;
                SwitchUpdState(EUpdState.US_UPD_END);
            }
        }

        /// <summary>
        /// A true result runs another download round. That round leads through US_UPD_DB back here,
        /// so stepped versions are applied one after another until the check returns false.
        /// </summary>
        void OnChkNextVer()
        {
            if (VersChkrFact.Inst().ChkNextVer())
            {
                SwitchUpdState(EUpdState.US_ADD_DOWN);
            }
            else
            {
                SwitchUpdState(EUpdState.US_REDOWN_DB);
            }
        }

        /// <summary>
        /// Ends the resource check, deletes the downloaded packs and SQL files, and compares
        /// versions again. Higher or equal moves on to login. Lower resets the version checker, the
        /// updater and the counters, then reruns GateServerStart, which comes back through
        /// GetHttpInfoEnd to the version check. Any other state does nothing.
        /// </summary>
        void OnUpdEnd()
        {
            VersChkrFact.Inst().EndChk(EVerType.eResVer);
            ClearPackFile();
            // 资源更新完之后，重新判断服务器版本与资源版本的大小
            EResVerUpdState eResVerState = VersChkrFact.Inst().GetResVerUpdState();
            switch (eResVerState)
            {
                case EResVerUpdState.eHigher:
                case EResVerUpdState.eEqual:
                    SwitchLoadState(EBootState.BS_LOGIN);
                    break;
                case EResVerUpdState.eLower:
                    {
                        VersChkrFact.Inst().ShutDown();
                        VersChkrFact.Inst().Start();
                        ResUpdFact.Inst().Shutdown();
                        ResUpdFact.Inst().Init();
                        downingNum["decompress"] = 0;
                        downingNum["down"] = 0;
                        GateServerStart();
                        break;
                    }
            }
        }

        /// <summary>
        /// Deletes files matching "*resource_*" and "*.sql" in the update path, top level only.
        /// This runs after OnUpdDB has already applied the SQL files.
        /// </summary>
        void ClearPackFile()
        {
            string[] files = Directory.GetFiles(IResFact.Inst().GetResPath(EResPathType.EPT_ASB_UPD_PATH), "*resource_*");
            foreach (var file in files)
            {
                File.Delete(file);
            }
            string[] delFiles = Directory.GetFiles(IResFact.Inst().GetResPath(EResPathType.EPT_ASB_UPD_PATH), "*.sql");
            foreach (var file in delFiles)
            {
                File.Delete(file);
            }

        }

        /// <summary>
        /// Deletes the files directly inside source, then each immediate subdirectory using the
        /// non-recursive Delete overload.
        /// </summary>
        void DeleteAll(DirectoryInfo source)
        {
            if (source == null)
            {
                Logger.LogWarning(" sourceDirectoryInfo is Null! ");
                return;
            }

            foreach (FileInfo fileInfo in source.GetFiles())
            {
                fileInfo.Delete();
            }
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                diSourceSubDir.Delete();
            }

        }
        /// <summary>
        /// Opens the database before the worker thread starts loading tables. It stays open until
        /// Shutdown.
        /// </summary>
        void SysPrepare()
        {
            DataBaseMgr.GetInstance().Start();
            LoadNoneGrahpicRes();
        }
        /// <summary>
        /// Returns if a load is already running. A finished thread is dropped and replaced by a new
        /// one.
        /// </summary>
        private void LoadNoneGrahpicRes()
        {
            if (null != thread && thread.IsAlive)
            {
                return;
            }
            if (null != thread)
            {
                Logger.LogWarning(" is thread alive:" + thread.IsAlive.ToString());
                thread = null; // should not go here
            }
            thread = new Thread(secondThreadResLoad);
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. The order is all tables first, then the user cache from the
        /// database, then language data, payment and card info. Success is reported through
        /// ResLoadFinish. Any exception stops the remaining loads and dispatches DownThreadError,
        /// which leads to the quit prompt.
        /// </summary>
        private void secondThreadResLoad()
        {
            try
            {
                SysUtil.DumpLastTimeInterval("loadAllData");
                //load full table refer to the table Sql/dbData
                act_form_info.LoadAllData();
                activity_info.LoadAllData();
                all_cards_info.LoadAllData();
                arena_config_info.LoadAllData();
                army_num_info.LoadAllData();
                bag_info.LoadAllData();
                boss_reward_info.LoadAllData();
                broadcast_info.LoadAllData();
                buff_info.LoadAllData();
                building_info.LoadAllData();
                building_level_info.LoadAllData();
                card_advance_info.LoadAllData();
                card_color_info.LoadAllData();
                card_color_quality.LoadAllData();
                card_grade_info.LoadAllData();
                card_info.LoadAllData();
                checkin_info.LoadAllData();
                config_info.LoadAllData();
                daily_reward_info.LoadAllData();
                effect_size.LoadAllData();
                equipment_info.LoadAllData();
                equipment_lv_info.LoadAllData();
                equipment_set_info.LoadAllData();
                feature_unlock_info.LoadAllData();
                gacha_info.LoadAllData();
                giftbag_info.LoadAllData();
                guard_tower_item_info.LoadAllData();
                guide_info.LoadAllData();
                guild_info.LoadAllData();
                highest_rank_reward_info.LoadAllData();
                id_info.LoadAllData();
                item_info.LoadAllData();
                lang_info.LoadAllData();
                lang_server_code_info.LoadAllData();
                map_info.LoadAllData();
                map_reward_info.LoadAllData();
                mine_config_info.LoadAllData();
                operation_activity_client_info.LoadAllData();
                operation_activity_info.LoadAllData();
                platform_info.LoadAllData();
                pve_form_info.LoadAllData();
                quest_activity_info.LoadAllData();
                quest_info.LoadAllData();
                recover_info.LoadAllData();
                resource_info.LoadAllData();
                reward_info.LoadAllData();
                role_info.LoadAllData();
                role_level_info.LoadAllData();
                roulette_config_info.LoadAllData();
                rune_info.LoadAllData();
                screen_scale_info.LoadAllData();
                shop_info_ios.LoadAllData();
                skill_active_info.LoadAllData();
                skill_active_level_info.LoadAllData();
                skill_passive_info.LoadAllData();
                skill_passive_level_info.LoadAllData();
                skill_info.LoadAllData();
                skill_expend_info.LoadAllData();
                spend_info.LoadAllData();
                stage_activity_info.LoadAllData();
                stage_info.LoadAllData();
                story_info.LoadAllData();
                strengthen.LoadAllData();
                suit_info.LoadAllData();
                talk_info.LoadAllData();
                tutorial_info.LoadAllData();
                tve_form_info.LoadAllData();
                tve_stage_info.LoadAllData();
                user_level_info.LoadAllData();
                version_info.LoadAllData();
                vip_info.LoadAllData();
                skill_info.LoadAllData();
                ini_form_info.LoadAllData();
                equipment_blueprint_info.LoadAllData();
                skill_config_info.LoadAllData();
                google_achievements.LoadAllData();
                cd_key_client.LoadAllData();

                // 初始化缓存
                LocalUserData.GetInstance().loadCacheByDB();

                MLangMgr.Inst().Start();
                MLangMgr.Inst().LoadData();

                PaymentFactory.GetInstance().Start();

                // The flag is false while card info is being initialized and is set to true only
                // after it completes.
                LocalUserData.GetInstance().loadStageInfoFinishFlag = false;
                LocalUserData.GetInstance().InitAll_cards_info();

                SysUtil.DumpLastTimeInterval("loadAllDataFinish");

                LocalUserData.GetInstance().loadStageInfoFinishFlag = true;

                EventSystem.Instance().DispatchEvent("ResLoadFinish", null);
            }
            catch(Exception e)
            {
               Logger.LogWarning("StageBoot secondThreadResLoad LoadError:" + e.Message + "[Stack]:" + e.StackTrace);
               EventSystem.Instance().DispatchEvent("DownThreadError", null);
            }

            
        }
        /// <summary>
        /// Registers music bundles and starts the newbie guide manager, then runs the final boot
        /// step.
        /// </summary>
        private void OnResLoadFinish(EventBase eb)
        {
            AudioMgr.GetInstance().RegisterMusicUseBundle();
            NewbieGuideStepMgr.GetInstance().Init();
            SwitchLoadState(EBootState.BS_END);
        }

        /// <summary>
        /// Fatal load error; the only choice offered is to quit.
        /// </summary>
        private void OnDownTreadError(EventBase eb)
        {
            MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_FATAL_ERR), EMsgBoxType.eOkBtn, () =>
            {
                Application.Quit();
            });
        }

        /// <summary>
        /// Reached both from a real CONNECTED event and from the direct call in BS_LOGIN; the event
        /// data is ignored.
        /// </summary>
        private void OnSocketConnected(EventDataBase data)
        {
            SwitchLoadState(EBootState.BS_SYS_PREPARE);
        }

        /// <summary>
        /// Starts the platform layer. With the gate connector closed, it starts a platform login
        /// whose callback runs the refund flow in SendRefund. Otherwise it goes to the login stage.
        /// </summary>
        void LoadFinish()
        {
            PlatformFactory.GetInstance().Start();
            if (GateServerConnector.GetInstance().isClosed)
            {
                PlatformFactory.GetInstance().Login(RefundCB);
            }
            else
            {
                NextStage(EStageType.eStageLogin);
            }
        }

        /// <summary>
        /// Moves on to the login stage.
        /// </summary>
        private void SDKInitSuccess_JP()
        {
            NextStage(EStageType.eStageLogin);
        }

        private void SDKInitFailure_JP()
        {

        }
    }
}
