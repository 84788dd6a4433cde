/*
 * Drives the client's lifecycle as an ILogic: Init starts the subsystems in a fixed order, Update
 * pumps the per-frame ones, and Shutdown tears them down. ReStart is reached when event 540,
 * registered in Init, fires. It shuts everything down, loads the Boot scene, collects resources
 * and schedules Init again through a timer, so Init must cope with running more than once on the
 * persistent Main object. Pause and focus changes are forwarded to the current stage, and on
 * resume the network and socket state are checked.
 */
using System;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UI;
using Welvavex.Logic.Audio;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Res;
using ZensaRix.Db;
using ZensaRix.Event;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Pay;
using Welvavex.Logic.Story;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using Welvavex.Game.Event.Extend;
using Welvavex.GameLib;
using ZensaRix.NetWork;
using Welvavex.Logic.NetWork;
/// <summary>
/// 逻辑管理工厂
/// </summary>
namespace Welvavex.Logic.Mgr
{
    public class LogicMgr : ILogic
    {

        //工厂
        private StageMgr stageMgr;
        /// <summary>
        /// Static so that Update can reach the input manager. It stays null until Init runs, which
        /// is why Update checks it before use.
        /// </summary>
        private static InputMgr inputMgr;
        private GameObject mainGo;

        public void Start()
        {
            Init();
        }

        public void ReStart()
        {
            Logger.LogMsg("Logout ReStart B");
            SysUtil.SetDumpLastTimeNow();
            SysUtil.DumpLastTimeInterval("do : LogicMgr.ReStart.Shutdown Start...");
            Shutdown();
            SysUtil.DumpLastTimeInterval("do : LogicMgr.ReStart.Shutdown End...");
            Logger.LogMsg("Logout ReStart M");
            Application.LoadLevel("Boot");
            IResFact.Inst().GC();
            Logger.LogMsg("Logout ReStart E");
            //启动Timer
            int timerId = 0;
            // Init is deferred to a timer callback with a delay of 1000 rather than called inline,
            // and the id written to timerId is not kept.
            TimerFactory.GetInstance().CreateAndStart(1000, new Void_Void(Init), out timerId, false, true, true);      //用Timer以放到主线程里去
        }

        public void Init()
        {
            // When the stored preference turns sound off, both managers are muted through their
            // static flags before anything else starts.
            if (!LocalUserData.GetInstance().GetPlaySound())
            {
                SoundMgr.CLOSE_SOUND = true;
                AudioMgr.CLOSE_AUDIO = true;
            }
            //图像性能
            PerfMgrFact.Inst().Start();
            PerfCompFact.CreatePerfComp();
            EPerfLv lv = EPerfLv.eNone;
            // LoadOption returning eNone means no level has been stored yet. The level is then
            // chosen automatically and saved, so later launches take the else branch and reuse it.
            if ((lv = PerfMgrFact.Inst().LoadOption()) == EPerfLv.eNone)
            {
                PerfMgrFact.Inst().AutoPerfLv();
                PerfMgrFact.Inst().SaveOption(PerfMgrFact.Inst().GetPerfLv());
            }
            else
            {
                PerfMgrFact.Inst().SetPerfLv(lv);
            }

            // ResLoadAsync is added only when it is absent, so a second Init after ReStart does
            // not attach a duplicate to Main.
            Component com = GameObject.Find("Main").GetComponent("ResLoadAsync");
            if (null == com)
            {
              GameObject.Find("Main").AddComponent("ResLoadAsync");         
            }

           //注册重登游戏事件
           IEventFactory.GetInstance().RegisterEvent(540, new Void_EventDataBase(this.OnGameReentry));
           SysUtil.SetDumpLastTimeNow();

           //设置全局唯一的Go，切换场景时不销毁
           mainGo = GameObject.Find("Main");
           // Marking Main persistent keeps it, and the ResLoadAsync component added above, alive
           // when ReStart loads the Boot scene.
           UnityEngine.Object.DontDestroyOnLoad(mainGo);  
           NetChkrFact.Inst().Start();
           ErrMgrFact.Inst();
           FrameRecover.Inst().Start();

           StoryMgrFact.Inst().Start();
           WelfareAwardData.Inst().Start();
           TimerFactory.GetInstance().Init();
           //InputMgr
           (inputMgr = InputMgr.GetInstance()).Start();
            SysUtil.DumpLastTimeInterval("do : InputMgr Start");
            //连接管理启动
             SocketClientFactory.GetInstance();
             SysUtil.DumpLastTimeInterval("do : SocketClientFactory Start");
            //gui管理器
            GUIFrameMgrFactory.GetInstance().Start();
            SysUtil.DumpLastTimeInterval("do : GUIFrameStart!");

            stageMgr = StageMgr.Inst();
            // The boot stage is entered only after the input, socket and GUI frame managers have
            // started, and before the load manager and the common UI are built.
            stageMgr.ChangeStage(EStageType.eStageBoot, null);
            SysUtil.DumpLastTimeInterval("do : StageMgr Run Default!");
            LoadMgrFact.Inst().Start();
            GUIFrameFact.Build_CommonUI();

            //检测版本
            SysUtil.DumpLastTimeInterval("do : BuildCommonUI");
       
            VersChkrFact.Inst().Start();
            ;
            ResUpdFact.Inst().Init(); 
        }

        /// <summary>
        /// Per-frame order is input, GUI frames, the resource manager, then the socket client
        /// unless SysUtil.isSingle is set, and the event system tick last.
        /// </summary>
        public void Update()
        {
            //InputMgr 
            if (inputMgr != null)
            {
                inputMgr.Update();
            }
            //GUI
            GUIFrameMgrFactory.GetInstance().Update();
            IResFact.Inst().Update();
            if (!SysUtil.isSingle)
                SocketClient.ShareInstance().Update();

            EventSystem.Instance().OnTick();
        }
        public void Shutdown()
        {
            // Order of teardown: newbie guide, story, audio and sound, user data and payment
            // first, then GUI, loading, stages, input, timers and the socket, with the event
            // factories, checkers and helpers at the end.
            SysUtil.SetDumpLastTimeNow();
            NewbieGuideStepMgr.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : NewbieGuideStepMgr Shutdown!");
            StoryMgrFact.Inst().ShutDown();
            #region 声音管理器 数据管理器
            AudioMgr.GetInstance().Shutdown();
            SoundMgr.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : AudioMgr and SoundMgr Shutdown!");
            LocalUserData.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : LocalUserData Shutdown!");
            PaymentFactory.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : PaymentFactory Shutdown!");
            #endregion
            #region GUI
            GUIFrameFact.ShutDown();
            SysUtil.DumpLastTimeInterval("do : GUIFrameFact Shutdown!");
            #endregion
            LoadMgrFact.Inst().ShutDown();
            StageMgr.Inst().Shutdown();
            SysUtil.DumpLastTimeInterval("do : StageMgr Shutdown!");

            GUIFrameMgrFactory.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : GUIFrameMgrFactory Shutdown!");

            InputMgr.GetInstance().Shutdown();
            TimerFactory.GetInstance().Shutdown();
            SysUtil.DumpLastTimeInterval("do : TimerFactory Shutdown!");

            SocketClientFactory.ShutDown();
            SysUtil.DumpLastTimeInterval("do : SocketClient Shutdown!");


            NetChkrFact.Inst().ShutDown();
            ErrMgrFact.ShutDown();
            EffectPlayCenter.GetInstance().ShutDown();
            PerfMgrFact.Inst().ShutDown();
            IEventFactory.GetInstance().ShutDown(); 
             EventSystem.Instance().ShutDown(); 
             IBuferfEventFactory.GetInstance().ShutDown();
            VersChkrFact.ShutDown();
            ResUpdFact.Inst().Shutdown();

            NumberToos.GetInstance().Shutdown();
            FrameRecover.Inst().ShutDown();
            WaitForNextFrame.GetInstance().ShutDown();
        }

        //切换
        public void OnApplicationPause(bool pause)
        {
            //应用切到后台时以及应用被激活
            if (StageMgr.Inst().GetCurStage() != null)
                StageMgr.Inst().GetCurStage().OnApplicationPause(pause);
            //被激活就检查服务器是否有效连接
            if (!pause)
            {
                // With no network at all, a fatal error box is shown and the socket check below is
                // skipped.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Logger.LogWarning(" NetworkReachability NotReachable! ");
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNetDisconnectr_FATALERRORPING, null);
                    return;
                }
                // When the device is reachable but the connection reports not connected, the game
                // network layer's DisConnect is called.
                if (!SocketClientFactory.GetInstance().IsPomeloConnect())
                {
                    Logger.LogWarning(" OnApplicationPause -- Socket not connect!");
                    IGameNetFactory.GetInstance().DisConnect();
                }
            }
        }

        //应用获得或失去焦点时调用
        public void OnApplicationFocus(bool focus)
        {
            // Focus changes are only forwarded when a stage is current; unlike pause, nothing is
            // checked here.
            if (StageMgr.Inst().GetCurStage() != null)
                StageMgr.Inst().GetCurStage().OnApplicationFocus(focus);
        }
        
        //重进游戏事件处理
        private void OnGameReentry(EventDataBase eData)
        {
            // Handler for event 540 registered in Init. A reentry request performs the full
            // shutdown, the Boot scene load and the deferred Init.
            ReStart();
        }
    }
}
