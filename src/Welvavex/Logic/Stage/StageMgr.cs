/*
 * Owns the game's stages and switches between them. The constructor builds five stages, hands each
 * one ChangeStage as its way to request a switch, and maps them by EStageType. A switch shows a
 * loading overlay, destroys the current stage, preloads the next one and starts it.
 * OnStageStartFin then clears isLoading and hides the overlay on a timer, and the next switch can
 * cancel that timer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.Stage
{
    public class StageMgr
    {
        /// <summary>
        /// Stage now running. It is null until the first ChangeStage and again after Shutdown.
        /// </summary>
        private StageBase currentStage;
        private StageBase lastStage;
        private bool isLoading;
        /// <summary>
        /// Id of the timer that hides the loading overlay, kept so ChangeStage can cancel it.
        /// </summary>
        private int hideLoadingTimerId;
        public ZensaRix.Res.IPreloadMgr preloadMgr = ZensaRix.Res.LoadMgrFact.Inst();
        private Dictionary<int, StageBase> stageDic = new Dictionary<int, StageBase>();

        /// <summary>
        /// Every stage gets the same ChangeStage callback, so any stage can request a move to
        /// another one.
        /// </summary>
        public StageMgr()
        {
            StageBoot boot = new StageBoot(1);
            StageBattle battle = StageBattle.GetInstance();
            StageHome home = StageHome.GetInstance();
            StageLogin login = StageLogin.GetInstance();
            StageBattle_Perform perform = StageBattle_Perform.GetInstace();

            boot.ChangeStageCB(new StageBase.NextStageCB(ChangeStage));
            login.ChangeStageCB(new StageBase.NextStageCB(ChangeStage));
            perform.ChangeStageCB(new StageBase.NextStageCB(ChangeStage));
            home.ChangeStageCB(new StageBase.NextStageCB(ChangeStage));
            battle.ChangeStageCB(new StageBase.NextStageCB(ChangeStage));

            stageDic.Add((int)EStageType.eStageBoot, boot);
            stageDic.Add((int)EStageType.eStageBattle, battle);
            stageDic.Add((int)EStageType.eStageHome, home);
            stageDic.Add((int)EStageType.eStageLogin, login);
            stageDic.Add((int)EStageType.eStageBattle_Perform, perform);
        }

        private static StageMgr inst = null;

        /// <summary>
        /// Creates the manager, and with it the five stages, on first call.
        /// </summary>
        public static StageMgr Inst()
        {
            if (inst == null)
            {
                inst = new StageMgr();
            }
            return inst;
        }

        /// <summary>
        /// Dereferences currentStage, so ChangeStage must already have set a stage.
        /// </summary>
        public void Start()
        {
            currentStage.SetMonoHandler(global::LogicMonoHandler.GetInstance());
            preloadMgr.Start();
        }

        /// <summary>
        /// Destroys the running stage without a completion callback, shuts down every registered
        /// stage, and forgets both stage references.
        /// </summary>
        public void Shutdown()
        {
            if (currentStage != null)
            {
                currentStage.Destroy(null);
            }
            foreach (StageBase stage in stageDic.Values)
            {
                stage.Shutdown();
            }
            currentStage = null;
            lastStage = null;
        }

        public StageBase GetStage(EStageType stageType)
        {
            if (!stageDic.ContainsKey((int)stageType))
            {
                ZensaRix.Util.Logger.Assert(false, "error! unknown stageType =" + stageType);
                return null;
            }
            return stageDic[(int)stageType];
        }

        /// <summary>
        /// Requests for the stage already running are ignored. On the first switch there is no
        /// stage to tear down, so the new stage loads at once. In that case GoOnChange also records
        /// the new stage as lastStage.
        /// </summary>
        public void ChangeStage(EStageType stageType, StageParam param)
        {
            if (GetCurStageType() == stageType)
            {
                return;
            }
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(new ZensaRix.Event.EventDataBase(629));
            StageBase nextStage = GetStage(stageType);
            if (nextStage == null)
            {
                ZensaRix.Util.Logger.Assert(false, "error! ChangeStage failed! " + stageType);
                return;
            }
            if (currentStage == null)
            {
                currentStage = nextStage;
                GoOnChange(nextStage);
            }
            else
            {
                // The current stage decides which loading prefab covers the switch.
                string assetName = currentStage.IsNeedShowLoadUI() ? "Default/LoadingUI.prefab" : "Default/LoadingUIBlack.prefab";
                Welvavex.Logic.UI.Frame.LoadingUIFrame loadingFrame = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eLoadingFrame) as Welvavex.Logic.UI.Frame.LoadingUIFrame;
                if (loadingFrame == null)
                {
                    loadingFrame = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<Welvavex.Logic.UI.Frame.LoadingUIFrame>((int)ZensaRix.UI.GUIFrameID.eLoadingFrame, ZensaRix.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                }
                loadingFrame.assetName = assetName;
                // A hide still pending from the last switch would drop this switch's overlay.
                ZensaRix.Time.TimerFactory.GetInstance().Remove(hideLoadingTimerId);
                // Teardown starts only once the modal overlay is shown. It runs 100 timer units
                // later, and the next stage loads only after the current one's Destroy completes.
                ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ShowModal((int)ZensaRix.UI.GUIFrameID.eLoadingFrame, () =>
                {
                    int timerId;
                    ZensaRix.Time.TimerFactory.GetInstance().Create(100, () =>
                    {
                        Welvavex.Logic.Audio.Mgr.SoundMgr.GetInstance().UnloadMusicBundle();
                        currentStage.Destroy(() =>
                        {
                            GoOnChange(nextStage);
                        });
                    }, out timerId, false, false, true);
                    ZensaRix.Time.TimerFactory.GetInstance().Start(timerId);
                });
            }
        }

        /// <summary>
        /// Records the outgoing stage, marks loading, and starts the preload. LoadFinish runs when
        /// the preload completes.
        /// </summary>
        private void GoOnChange(StageBase nextStage)
        {
            lastStage = currentStage;
            currentStage = nextStage;
            isLoading = true;
            currentStage.OnPreload();
            preloadMgr.StartLoad(LoadFinish);
        }

        public bool IsLoading()
        {
            return isLoading;
        }

        public StageBase GetCurStage()
        {
            return currentStage;
        }

        /// <summary>
        /// Returns eNone when no stage is running, and otherwise the current stage's ID as an
        /// EStageType.
        /// </summary>
        public EStageType GetCurStageType()
        {
            if (currentStage == null)
            {
                return EStageType.eNone;
            }
            return (EStageType)currentStage.ID;
        }

        public StageBase GetLastStage()
        {
            return lastStage;
        }

        public Camera GetMainCamera()
        {
            if (currentStage == null)
            {
                return null;
            }
            return currentStage.GetMainCamera();
        }

        public GameObject GetMainCameraGo()
        {
            return currentStage.GetMainCameraRootGo();
        }

        /// <summary>
        /// Unity's bool conversion of the component is false for null and for destroyed objects, so
        /// pan is toggled only on a live home-map component.
        /// </summary>
        public void EnableCameraPan(bool enable)
        {
            MonoBehaviour pan = GetPanComponent(Welvavex.Logic.Scene.EMapType.eHomeMap);
            if (pan)
            {
                pan.enabled = enable;
            }
        }

        public GameObject GetGameObject(string _name)
        {
            return GameObject.Find(_name);
        }

        public void ReFresh(string msg)
        {
            if (currentStage != null)
            {
                currentStage.ReFresh(msg);
            }
        }

        private MonoBehaviour GetPanComponent(Welvavex.Logic.Scene.EMapType type)
        {
            return StageHome.GetInstance().GetPanComponent(type);
        }

        /// <summary>
        /// A stage without a parameter object is treated as started at once. Otherwise
        /// OnStageStartFin goes to the stage through stageStartCb for it to call when its start is
        /// done.
        /// </summary>
        private void LoadFinish()
        {
            if (currentStage == null)
            {
                ZensaRix.Util.Logger.Assert(false, "error! null == currentStage, why? ");
                return;
            }
            StageParam stageParam = currentStage.CreateStageParam();
            if (stageParam == null)
            {
                currentStage.Start(null);
                OnStageStartFin();
            }
            else
            {
                stageParam.stageStartCb = OnStageStartFin;
                currentStage.Start(stageParam);
            }
        }

        /// <summary>
        /// Clears isLoading right away, then hides the overlay 300 timer units later. The timer id
        /// is stored so a switch started within that delay can cancel the hide.
        /// </summary>
        private void OnStageStartFin()
        {
            isLoading = false;
            ZensaRix.Time.TimerFactory.GetInstance().Create(300, () =>
            {
                ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eLoadingFrame, true, null);
                isLoading = false;
            }, out hideLoadingTimerId, false, false, false);
            ZensaRix.Time.TimerFactory.GetInstance().Start(hideLoadingTimerId);
        }
    }

    /// <summary>
    /// Empty parameter subtypes that only tell stage parameters apart by type.
    /// </summary>
    internal class StageLoginParam : StageParam
    {
    }

    internal class StageHomeParam : StageParam
    {
    }

    internal class StageFormParam : StageParam
    {
    }

    internal class StageBattleParam : StageParam
    {
    }

    internal class StageMapParam : StageParam
    {
    }

    public class StageBattleCommonDef
    {
        public const int StageID_Perform = 1;
    }
}
