/*
 * Drives the battle story flow for four trigger points: before battle, after battle, first entry
 * and boss entrance. For each one it checks the stage tables and local progress to decide whether
 * a story exists, and works out the animation resource name. It then runs the story player, the
 * dialog frame and the curtain-call frame, and at the end calls the callback passed to PlayAnim.
 * While an animation plays, Event_StoryDialog pauses it to show a dialog and resumes it when the
 * frame closes. Event_FateOut sends control to the end handler of whichever trigger
 * curPlayStoryIdx marks. stageStar is written by the before-battle query and read by the
 * after-battle query, so that order matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static ZensaRix.Db.stage_info;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.user_level_info;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.BattleTeam;
using ZensaRix.UI;
using ZensaRix.Time;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Story;
using ZensaRix.Res;

namespace Welvavex.Logic.Story.Impl
{
    public class StoryMgrImpl : IStoryMgr
    {
        // 演出播放器：播放器只管播
        private IStoryPlayer storyPlayer = StoryPlayerFact.Inst();

        /// <summary>
        /// Set by OnRoleArrForBtl. OnLoadFrdFin, OnLoadEmyFin and GetPropHookGo all return early
        /// while it is null, so roles can only be hooked after an arrangement callback has run.
        /// </summary>
        StoryMonoHandler monoHandler = null;

        /// <summary>
        /// eMax means no trigger is active. Each Play* entry sets it, and the end handlers and
        /// ShutDown reset it to eMax. PlayDialog, OnFateOut and GetCurStoryID all branch on it.
        /// </summary>
        private EStoryChanceID curPlayStoryIdx = EStoryChanceID.eMax;

        // the only one that u know step starting from ui.
        private int story3 = -1;

        // story播完了立刻会清了extraMap
        private int stageStar = 0;

        // 外部Frame&Tutorial用来控制当前Story的流程通知。
        private Void_Void onStoryFinCB = null;

        public StoryMgrImpl()
        {
        }
        /// <summary>
        /// Queues a load only when a story exists for the trigger; OnStoryPreloadFin then hands the
        /// loaded object to the player. For eBossTime this runs BossShowData.Start twice, once
        /// directly and once through GetStoryAnimRes.
        /// </summary>
        public void PreloadRes(EStoryChanceID id)
        {
            if (IsThereStory(id))
            {
                LoadMgrFact.Inst().AddRes(ELoaderType.eLoadStoryAnim, GetStoryAnimRes(id), OnStoryPreloadFin);
            }
        }
        /// <summary>
        /// Registers the three event handlers that ShutDown removes again; the handlers are the
        /// same method groups, so the pair must stay matched.
        /// </summary>
        public void Start()
        {
            storyPlayer.Start();
            IEventFactory.GetInstance().RegisterEvent(Event_StoryDialog.EVENT_ID, OnStoryDialog);
            IEventFactory.GetInstance().RegisterEvent(Event_IntroTower.EVENT_ID, OnIntroTower);
            IEventFactory.GetInstance().RegisterEvent(Event_FateOut.EVENT_ID, OnFateOut);
        }
        /// <summary>
        /// Returns the player and all state fields to their initial values and drops the event
        /// handlers, so nothing fires into a stale callback.
        /// </summary>
        public void ShutDown()
        {
            storyPlayer.ShutDown();
            curPlayStoryIdx = EStoryChanceID.eMax;
            story3 = -1;
            stageStar = 0;
            onStoryFinCB = null;

            IEventFactory.GetInstance().UnregisterEvent(Event_StoryDialog.EVENT_ID, OnStoryDialog);
            IEventFactory.GetInstance().UnregisterEvent(Event_IntroTower.EVENT_ID, OnIntroTower);
            IEventFactory.GetInstance().UnregisterEvent(Event_FateOut.EVENT_ID, OnFateOut);
        }
        //////////////////////////////////////////////////////////////////////////////////
        public void PlayAnim(EStoryChanceID id, Void_Void aOnStoryFinCB)
        {
            // Stored before dispatch because some paths call it synchronously. FirstEntryStory
            // without a story, or BossShowTime without a boss show, invokes it before PlayAnim
            // returns. An unknown id only asserts, and the callback is then never called.
            onStoryFinCB = aOnStoryFinCB;

            switch (id)
            {
                case EStoryChanceID.eBefoBtlAnim:
                    PlayStoryBefoBtl();
                    break;
                case EStoryChanceID.eAftBtlAnim:
                    PlayStoryAftBtl();
                    break;
                case EStoryChanceID.eFirstEntryAnim:
                    FirstEntryStory();
                    break;
                case EStoryChanceID.eBossTime:
                    BossShowTime();
                    break;
                default:
                    Logger.Assert(false, "invalid id=" + id);
                    break;
            }
        }
        /// <summary>
        /// Each name is recomputed through GetStoryAnimRes, which reruns IsThereStory. Bundles are
        /// therefore unloaded only for triggers that report a story for the current stage right
        /// now, and eFirstEntryAnim always yields an empty name.
        /// </summary>
        public void UnLoadAllStoryBundle()
        {
            if (!string.IsNullOrEmpty(GetStoryAnimRes(EStoryChanceID.eBefoBtlAnim)))
            {
                DownloadManager.Instance.UnloadBundle(GetStoryAnimRes(EStoryChanceID.eBefoBtlAnim));
            }

            if (!string.IsNullOrEmpty(GetStoryAnimRes(EStoryChanceID.eAftBtlAnim)))
            {
                DownloadManager.Instance.UnloadBundle(GetStoryAnimRes(EStoryChanceID.eAftBtlAnim));
            }

            if (!string.IsNullOrEmpty(GetStoryAnimRes(EStoryChanceID.eFirstEntryAnim)))
            {
                DownloadManager.Instance.UnloadBundle(GetStoryAnimRes(EStoryChanceID.eFirstEntryAnim));
            }

            if (!string.IsNullOrEmpty(GetStoryAnimRes(EStoryChanceID.eBossTime)))
            {
                DownloadManager.Instance.UnloadBundle(GetStoryAnimRes(EStoryChanceID.eBossTime));
            }

        }
        /// <summary>
        /// Returns the trigger currently being played, or eMax between stories.
        /// </summary>
        public EStoryChanceID GetCurStoryState()
        {
            return curPlayStoryIdx;
        }
        public bool IsStoryPlaying()
        {
            return storyPlayer.IsPlaying();
        }
        /// <summary>
        /// Opens the dialog frame for one dialog session. When an animation trigger is active, it
        /// also pauses the player so the dialog shows over it. onDlgFinCB runs when the frame
        /// deactivates; OnStoryDialog passes OnDlgFin so the player resumes.
        /// </summary>
        public void PlayDialog(int story_id, Void_Void onDlgFinCB)
        {
            /// 没有该对白，直接跳过
            if (Formula_cs.GetStoryListByStoryId(story_id) == null)
            {
                return;
            }

            if (curPlayStoryIdx != EStoryChanceID.eMax)
            {
                /// 此时UICamera必然需要被激活以正常渲染对白，且它不应该参与计算TimeScale
                /// 这里可以放心启用，因为在退出时会由StoryBoardFrame.UnInit()关闭
                UnityEngine.Camera uiCamera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
                uiCamera.gameObject.SetActive(true);
                storyPlayer.Pause();
            }

            // Reuses the frame if it already exists, otherwise builds it with auto scaling, so
            // repeated dialogs share one frame instance.
            StoryBoardFrame dialogFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
            if (dialogFrame == null)
            {
                dialogFrame = GUIFrameMgrFactory.GetInstance().BuildFrame<StoryBoardFrame>((int)GUIFrameID.eStoryBoardFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            }

            dialogFrame.SetSessionId(story_id);
            // Overwrites any earlier deactivate callback; only the most recent dialog's finish
            // handler runs.
            dialogFrame.onFrameDeactive = onDlgFinCB;

            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStoryBoardFrame);
        }
        /// <summary>
        /// Stops playback and closes the dialog frame. It does not reset curPlayStoryIdx and does
        /// not invoke onStoryFinCB.
        /// </summary>
        public void Stop()
        {
            storyPlayer.Stop();
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStoryBoardFrame, true);
        }
        /// <summary>
        /// Shuts down only the player; the manager's fields and event registrations stay as they
        /// are.
        /// </summary>
        public void ReSetStoryPlay()
        {
            storyPlayer.ShutDown();
        }
        //////////////////////////////////////////////////////////////////////////////////
        void OnStoryDialog(EventDataBase data)
        {
            /// Pause则不再播放对白（如2321剧情战的要求
            if (!storyPlayer.IsPlaying())
            {
                return;
            }

            // idxInAnim is the 1-based position of this dialog stop within the running animation.
            Event_StoryDialog hitData = (Event_StoryDialog)data;
            int idxInAnim = hitData.idxInAnim;
            // For example, the second stop in a before-battle animation resolves to story_id2, and
            // in an after-battle one to story_id7. PlayDialog skips ids that have no story list.
            int story_id = GetCurStoryID(idxInAnim);
            PlayDialog(story_id, OnDlgFin);
        }

        /// <summary>
        /// Called when a fade-out completes; the trigger in progress decides which end handler
        /// runs. First entry and before battle share the curtain-call path. With eMax the event is
        /// ignored.
        /// </summary>
        void OnFateOut(EventDataBase data)
        {
            switch (curPlayStoryIdx)
            {
                case EStoryChanceID.eFirstEntryAnim:
                case EStoryChanceID.eBefoBtlAnim:
                    PlayCurtainCall_StoryBeforBtlEnd();
                    break;
                case EStoryChanceID.eAftBtlAnim:
                    OnStoryFinAftBtl();
                    break;
                case EStoryChanceID.eBossTime:
                    OnBossShowTimeEnd();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// For each of the three stage ids, the assistant dialog is shown only while that tower
        /// feature's first click is still pending. IntroTowerCB is then subscribed, and a 500 ms
        /// timer freezes time if the dialog frame is active by then. A battle has one StageID, so
        /// at most one block runs.
        /// </summary>
        void OnIntroTower(EventDataBase data)
        {
            int aCurrentStoryID = 0;

            if (BattleData.GetInstance().StageID == 1103 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eTower1))
            {
                aCurrentStoryID = 20013;
                UICommonUtil.ShowAssistant(aCurrentStoryID, true, false);

                // IntroTowerCB removes itself when it runs, so each subscription fires once.
                DialogueSystemEventMgr.onAssistantDialogueEndCB += IntroTowerCB;

                int aTimerIndex = 0;
                // The freeze is checked when the timer fires, not now. If the dialog frame is no
                // longer active after 500 ms, time scale is left untouched.
                TimerFactory.GetInstance().CreateAndStart(500, () =>
                {
                    if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStoryBoardFrame))
                    {
                        GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eNewBie, 0.0f);
                    }
                }, out aTimerIndex);
            }

            if (BattleData.GetInstance().StageID == 1105 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eTower2))
            {
                aCurrentStoryID = 20051;
                UICommonUtil.ShowAssistant(aCurrentStoryID, true, false);

                DialogueSystemEventMgr.onAssistantDialogueEndCB += IntroTowerCB;

                int aTimerIndex = 0;
                TimerFactory.GetInstance().CreateAndStart(500, () =>
                {
                    if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStoryBoardFrame))
                    {
                        GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eNewBie, 0.0f);
                    }
                }, out aTimerIndex);
            }

            if (BattleData.GetInstance().StageID == 1108 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eTower3))
            {
                aCurrentStoryID = 20052;
                UICommonUtil.ShowAssistant(aCurrentStoryID, true, false);

                DialogueSystemEventMgr.onAssistantDialogueEndCB += IntroTowerCB;

                int aTimerIndex = 0;
                TimerFactory.GetInstance().CreateAndStart(500, () =>
                {
                    if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eStoryBoardFrame))
                    {
                        GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eNewBie, 0.0f);
                    }
                }, out aTimerIndex);
            }
        }

        /// <summary>
        /// Unsubscribes first, restores the newbie time scale to 1 to undo the timer's freeze, then
        /// reports the first click for whichever tower feature matches the current stage.
        /// </summary>
        void IntroTowerCB()
        {
            DialogueSystemEventMgr.onAssistantDialogueEndCB -= IntroTowerCB;

            GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eNewBie, 1.0f);

            if (BattleData.GetInstance().StageID == 1103)
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eTower1);
            }

            if (BattleData.GetInstance().StageID == 1105)
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eTower2);
            }

            if (BattleData.GetInstance().StageID == 1108)
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eTower3);
            }
        }

        /// <summary>
        /// Resumes the player that PlayDialog paused when the dialog was opened during an
        /// animation.
        /// </summary>
        void OnDlgFin()
        {
            storyPlayer.Resume();
        }
        /// <summary>
        /// 每次调用此函数，则已知当前是第几个对白站桩了，根据当前正在播的剧情Id就可以得知是剧情动画中的哪个对白了
        /// </summary>
        /// <param name="dlgIdx"></param>
        /// <returns></returns>
        int GetCurStoryID(int dlgIdx)
        {
            // Stays 0 for first entry, boss time, or an index outside 1..5. The row is looked up
            // by the current StageID, and the before-battle case uses columns 1-5 while the
            // after-battle case uses columns 6-10.
            int story_id = 0;
            var data = Formula_cs.GetPVEStoryById(BattleData.GetInstance().StageID);
            switch (curPlayStoryIdx)
            {
                case EStoryChanceID.eBefoBtlAnim:
                    switch (dlgIdx)
                    {
                        case 1:
                            story_id = data.story_id1;
                            break;
                        case 2:
                            story_id = data.story_id2;
                            break;
                        case 3:
                            story_id = data.story_id3;
                            break;
                        case 4:
                            story_id = data.story_id4;
                            break;
                        case 5:
                            story_id = data.story_id5;
                            break;
                        default:
                            Logger.LogWarning("error! invalid story dilaog idx=" + dlgIdx + " curPlayStoryIdx=" + curPlayStoryIdx);
                            break;
                    }
                    break;
                case EStoryChanceID.eAftBtlAnim:
                    switch (dlgIdx)
                    {
                        case 1:
                            story_id = data.story_id6;
                            break;
                        case 2:
                            story_id = data.story_id7;
                            break;
                        case 3:
                            story_id = data.story_id8;
                            break;
                        case 4:
                            story_id = data.story_id9;
                            break;
                        case 5:
                            story_id = data.story_id10;
                            break;
                        default:
                            Logger.LogWarning("error! invalid story dilaog idx=" + dlgIdx + " curPlayStoryIdx=" + curPlayStoryIdx); 
                            break;
                    }
                    break;
                case EStoryChanceID.eFirstEntryAnim:
                case EStoryChanceID.eBossTime:
                    break;
                default:
                    Logger.LogWarning("warning! unknown case in StoryMgrImpl.GetCurStoryID( curPlayStoryIdx = " + curPlayStoryIdx + " )");
                    break;
            }
            return story_id;
        }
        /// <summary>
        /// IsThereStory reports false for eFirstEntryAnim, so this path calls the finish callback
        /// at once and returns.
        /// </summary>
        void FirstEntryStory()
        {
            if (!IsThereStory(EStoryChanceID.eFirstEntryAnim))
            {
                if (null != onStoryFinCB)
                {
                    onStoryFinCB();
                }
                return;
            }

            // 隐藏我方&敌方
            IBattleTeamFactory.GetInstance().HiddenAllLegion(true);
            storyPlayer.PlayStory(GetStoryAnimRes(EStoryChanceID.eFirstEntryAnim),
                OnRoleArrFirstStory, OnEntryStoryFinFirstEntry);
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryFrame);
        }
        /// <summary>
        /// The first-entry animation's finish callback simply passes control on to the caller's
        /// callback.
        /// </summary>
        void OnEntryStoryFinFirstEntry()
        {
            if (null != onStoryFinCB)
            {
                onStoryFinCB();
            }
        }
        /// <summary>
        /// The loaded asset is cast to GameObject and given to the player as the object it plays
        /// with.
        /// </summary>
        void OnStoryPreloadFin(string name, System.Object obj)
        {
            storyPlayer.SetPlayerGo((GameObject)obj);
        }
        /// <summary>
        /// 查询关卡触发时机是否有剧情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsThereStory(EStoryChanceID id)
        {
            bool bResult = false;
            switch (id)
            {
                case EStoryChanceID.eFirstEntryAnim:
                    bResult = false;                     /// 新手引导顺序更改至GameEntry -> Open -> FreeSlot，不再播剧情
                    break;
                case EStoryChanceID.eBefoBtlAnim:
                    {
                        /// 先看是否是样本体战斗，优先查询样本体剧情
                        if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle_Perform)
                        {
                            // On a Perform stage there is always a before-battle story and never
                            // an after-battle one.
                            bResult = true;
                        }
                        else
                        {
                            switch (BattleData.GetInstance().stageType)
                            {
                                case ELevelType.ePveLevel:
                                case ELevelType.ePveMBoss:
                                    {
                                        /// 如果是pve，取得对应pve关卡的stageList数据
                                        if (BattleData.GetInstance().IsPveLevel())
                                        {
                                            StageListData slData = LocalUserData.GetInstance().GetPveStageDataById(BattleData.GetInstance().StageID);
                                            if (null != slData && null != slData.pveStageListData)
                                            {
                                                // Captured here so the later after-battle check can
                                                // see the star count saved before this battle's
                                                // result.
                                                stageStar = slData.pveStageListData.star;
                                            }
                                        }

                                        /// 完成了战斗场次
                                        if (LocalUserData.GetInstance().GetLastPveStageData() != null)
                                        {
                                            // True only when the last saved PvE stage is this
                                            // stage and its end2 flag is 0. For example, last
                                            // stage equals current with end2 0 gives true, while
                                            // end2 1 gives false.
                                            bResult = LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.stage_id == BattleData.GetInstance().StageID
                                                && LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.end2 == 0;
                                        }
                                        break;
                                    }
                                default:
                                    bResult = false;
                                    break;
                            }
                            break;
                        }

                    }
                    break;
                case EStoryChanceID.eAftBtlAnim:
                    {
                        if (StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle_Perform)
                        {
                            bResult = false;
                        }
                        else
                        {
                            switch (BattleData.GetInstance().stageType)
                            {
                                case ELevelType.ePveLevel:
                                case ELevelType.ePveMBoss:
                                    // Needs a PvE level, a victory, saved data for this stage, and
                                    // a stageStar of 0 from the before-battle query. For example,
                                    // a won stage whose stored star was 0 plays, while a stored
                                    // star of 2 does not.
                                    bResult = BattleData.GetInstance().IsPveLevel()
                                        && BattleData.GetInstance().isVictory
                                        && LocalUserData.GetInstance().GetPveStageDataById(BattleData.GetInstance().StageID) != null
                                        && 0 == stageStar /// 只在获得三星的那1次播二段剧情
                                        ;
                                    break;
                                default:
                                    bResult = false;
                                    break;
                            }
                            break;
                        }

                    }
                    break;
                case EStoryChanceID.eBossTime:
                    {
                        switch (BattleData.GetInstance().stageType)
                        {
                            case ELevelType.ePveLevel:
                            case ELevelType.ePveMBoss:
                            case ELevelType.ePveLBoss:
                                // Start prepares the boss-show data that CanShow then checks; the
                                // other stage types leave the result false.
                                BossShowData.Inst().Start();
                                bResult = BossShowData.Inst().CanShow();
                                break;
                            default:
                                break;
                        }
                        break;
                    }
            }
            return bResult;
        }
        /// <summary>
        /// 获取动画资源的文件名
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        string GetStoryAnimRes(EStoryChanceID id)
        {
            // Gets the animation name for a trigger, or empty when none exists. Because the story
            // check comes first, a missing story yields empty without touching the table.
            if (!IsThereStory(id))
            {
                return string.Empty;
            }

            string anim = string.Empty;

            // Perform stages always read table row 1; every other stage reads the row for its own
            // StageID.
            int queryStageId = StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle_Perform ? 1 : BattleData.GetInstance().StageID;
            /// 得到关卡唯一的剧情数据信息
            stage_info_data data = Formula_cs.GetPVEStoryById(queryStageId);
            if (null != data)
            {
                switch (id)
                {
                    case EStoryChanceID.eFirstEntryAnim:
                        anim = "story_anim501";
                        break;
                    case EStoryChanceID.eBefoBtlAnim:
                        anim = data.anim1;
                        break;
                    case EStoryChanceID.eAftBtlAnim:
                        anim = data.anim2;
                        break;
                    case EStoryChanceID.eBossTime:
                        anim = BossShowData.Inst().GetShowResName();
                        break;
                }
            }
            // A table value of "NULL" in any letter case means no animation; callers test for an
            // empty name.
            if (anim.ToUpper().Equals("NULL"))
                anim = string.Empty;

            return anim;            
        }    
        /// <summary>
        /// 剧情战Boss出场特殊处理
        /// </summary>
        void BossShowTime()
        {
            // Marked before the check so OnFateOut can route the boss-show end. When a boss show
            // plays, it has no finish callback; its end arrives through Event_FateOut, which calls
            // OnBossShowTimeEnd.
            curPlayStoryIdx = EStoryChanceID.eBossTime;
            if (IsThereStory(EStoryChanceID.eBossTime))
            {
                BattleData.GetInstance().PauseTime();
                storyPlayer.Clear();
                storyPlayer.PlayStory(GetStoryAnimRes(EStoryChanceID.eBossTime), OnRoleArrForBossTime, null);
            }
            else
            {
                // Without a boss show this ends at once, resuming battle time and calling
                // onStoryFinCB synchronously.
                OnBossShowTimeEnd();
            }
        }
        /// <summary>
        /// 看到Frame介入了根据1个ID播kv的需求吗？
        /// </summary>
        void PlayStoryBefoBtl()
        {
            // All three paths end in PlayCurtainCall_StoryBeforBtlEnd: Perform animation, table
            // animation or dialog, and camera animation. After the curtain call, OnStoryFinBefBtl
            // starts the boss show, so the caller's callback fires only after that.
            curPlayStoryIdx = EStoryChanceID.eBefoBtlAnim;

            /// 如果是样本体战斗，查询样本体的kv
            if (StageBattleFactory.GetCurStageBattle() == StageBattle_Perform.GetInstace())
            {
                stage_info_data data = Formula_cs.GetPVEStoryById(BattleData.GetInstance().StageID);

                /// 隐藏我方&敌方
                BattleData.GetInstance().PauseTime();
                IBattleTeamFactory.GetInstance().HiddenAllLegion(true);
                // Plays anim1 directly from the StageID row, without the IsThereStory check used
                // below.
                storyPlayer.PlayStory(data.anim1, OnRoleArrFirstStory, PlayCurtainCall_StoryBeforBtlEnd);
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryFrame);
                return;
            }

            /// 看bossShow，看BeforBtlAnim，再看cameraAnim
            bool hasStory = false;
            // If a story exists but has no animation name, the first dialog story_id1 is used
            // instead.
            if (IsThereStory(EStoryChanceID.eBefoBtlAnim))
            {
                string anim;
                if (!string.IsNullOrEmpty(anim = GetStoryAnimRes(EStoryChanceID.eBefoBtlAnim)))
                {
                    hasStory = true;
                    BattleData.GetInstance().PauseTime();

                    // 隐藏我方&敌方
                    IBattleTeamFactory.GetInstance().HiddenAllLegion(true);
                    storyPlayer.PlayStory(anim, OnRoleArrForBtl, PlayCurtainCall_StoryBeforBtlEnd);
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryFrame);
                }
                else
                {
                    stage_info_data data = Formula_cs.GetPVEStoryById(BattleData.GetInstance().StageID);
                    int story_id = data.story_id1;
                    if (0 != story_id)
                    {
                        hasStory = true;
                        BattleData.GetInstance().PauseTime();

                        // Unlike PlayDialog, this path does not build the frame, so it relies on
                        // the dialog frame already existing.
                        StoryBoardFrame dlgFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
                        dlgFrame.SetSessionId(story_id);
                        // Closing the dialog leads into the curtain call and then into the boss
                        // show.
                        dlgFrame.onFrameDeactive = PlayCurtainCall_StoryBeforBtlEnd;

                        /// 应该只有dlgFrame。后置回调会设置为不播放BOSS出场
                        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStoryBoardFrame);
                    }
                }
            }

            // Both the no-animation and no-dialog cases fall through here, so the main camera
            // animation also leads into the curtain call.
            if (!hasStory)
            {
                // 决议：新涅槃对战、vsr战斗时，不再播放boss出场相机动画。
                StageBattleFactory.GetCurStageBattle().PlayCameraAnim("MainCamera_Battle", PlayCurtainCall_StoryBeforBtlEnd);
            }
        }
        void PlayStoryAftBtl()
        {
            // Marked immediately, although in the non-Perform case the decision runs 2 seconds
            // later.
            curPlayStoryIdx = EStoryChanceID.eAftBtlAnim;

            /// 如果是样本体战斗，查询样本体的kv
            if (StageBattleFactory.GetCurStageBattle() == StageBattle_Perform.GetInstace())
            {
                stage_info_data data = Formula_cs.GetPVEStoryById(BattleData.GetInstance().StageID);

                // 隐藏我方&敌方
                IBattleTeamFactory.GetInstance().HiddenAllLegion(true);
                // The Perform stage plays anim2 at once and skips the delay.
                storyPlayer.PlayStory(data.anim2, OnRoleArrFirstStory, OnStoryFinAftBtl);
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryFrame);
                return;
            }

            // Captured by the timer lambda and read only when the timer fires.
            bool hasStory = false;
            int timerIdx = 0;

            // 延时2秒，给漂浮飘字留出时间
            TimerFactory.GetInstance().Create(2000, () =>
                {
                    string anim;
                    if (IsThereStory(EStoryChanceID.eAftBtlAnim))
                    {
                        if (!string.IsNullOrEmpty(anim = GetStoryAnimRes(EStoryChanceID.eAftBtlAnim)))
                        {
                            hasStory = true;
                            IBattleTeamFactory.GetInstance().HiddenAllLegion(true);
                            storyPlayer.PlayStory(anim, OnRoleArrForBtl, OnStoryFinAftBtl);
                            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eStoryFrame);
                        }
                        else
                        {
                            stage_info_data data = Formula_cs.GetPVEStoryById(BattleData.GetInstance().StageID);
                            // Columns 1 and 2 are skipped here; only a nonzero story_id3 opens the
                            // end-of-battle dialog.
                            story3 = data.story_id3;
                            /// story_id_1/2已经在播了不播了。再播3/4/5
                            if (0 != story3)
                            {
                                hasStory = true;
                                StoryBoardFrame dlgFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStoryBoardFrame) as StoryBoardFrame;
                                dlgFrame.SetSessionId(story3);
                                dlgFrame.onFrameDeactive = OnStoryFinAftBtl;

                                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStoryBoardFrame);
                                // BattleEndDialogueEnd then marks end3 on the last saved stage
                                // when the dialog system reports the battle-end dialog is done.
                                DialogueSystemEventMgr.onBattleEndDialogueCB += BattleEndDialogueEnd;
                            }
                        }
                    }

                    if (!hasStory)
                    {
                        // With no animation and no dialog, it goes straight to the curtain call
                        // and the final callback.
                        OnStoryFinAftBtl();
                    }
                }, out timerIdx);
            TimerFactory.GetInstance().Start(timerIdx);
        }
        void OnStoryFinBefBtl()
        {
            // Closes the story frame and clears the trigger before starting the boss show. The
            // boss show sets its own trigger, and its end calls onStoryFinCB.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStoryFrame, true);
            curPlayStoryIdx = EStoryChanceID.eMax;

            /// 有这样一个顺序限制：BOSS出场要在通知server战斗后
            BossShowTime();
        }
        void OnStoryFinAftBtl()
        {
            // Closes the story frame, then plays the curtain call; onStoryFinCB runs only when the
            // curtain call ends.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStoryFrame, true);
            curPlayStoryIdx = EStoryChanceID.eMax;

            CurtainCallFrame curFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCurtainCall) as CurtainCallFrame;
            // The lambda reads the field when it runs, so a PlayAnim made before the curtain call
            // ends changes which callback fires.
            curFrame.SetEndCallBack(null, () =>
            {
                if (null != onStoryFinCB)
                {
                    onStoryFinCB();
                }
            });
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCurtainCall);
        }
        void OnBossShowTimeEnd()
        {
            // Undoes the pause and hiding done by the before-battle and boss-show paths. It
            // resumes time and shows the legions even when no boss show played.
            curPlayStoryIdx = EStoryChanceID.eMax;
            BossShowData.Inst().End();
            BattleData.GetInstance().ResumeTime();
            IBattleTeamFactory.GetInstance().HiddenAllLegion(false);
            if (null != onStoryFinCB)
            {
                onStoryFinCB();
            }
        }
        void PlayCurtainCall_StoryBeforBtlEnd()
        {       
            // Shared end of the first-entry and before-battle paths: when the curtain call ends,
            // OnStoryFinBefBtl runs.
            CurtainCallFrame curFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCurtainCall) as CurtainCallFrame;
            curFrame.SetEndCallBack(null, OnStoryFinBefBtl);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCurtainCall);
        }
        /// <summary>
        /// Used for Perform stages and first entry. It places the role tree at the world origin and
        /// spawns no roles; it returns early when the handler has no role tree.
        /// </summary>
        void OnRoleArrFirstStory(StoryMonoHandler hdMono)
        {
            if (null == hdMono.roleTree)
            {
                return;
            }

            // 重置Pos
            hdMono.roleTree.transform.position = Vector3.zero;
        }
        /// <summary>
        /// 根据敌方队伍筛选需要播放的宝宝
        /// </summary>
        /// <param name="aMax"></param>
        /// <returns>目前确定是AB值越高越靠前(所有类型的小怪)，最后放BOSS(目前只有1个BOSS)</returns>
        public List<string> GetEnemyRoleNames(int aMax)
        {
            if (StageBattleFactory.GetCurStageBattle() == StageBattle_Perform.GetInstace())
            {
                return LocalUserData.GetInstance().GetRoleNames_Perform(aMax, 1);
            }

            List<string> names = new List<string>();
            int left = aMax;
            // Checked after the Perform branch, so a non-positive limit still reaches
            // GetRoleNames_Perform there.
            if (aMax <= 0)
            {
                return names;
            }

            Dictionary<int, List<PveFormInfoData>> dicPveForm = LocalUserData.GetInstance().pveFormDatasDic;
            if (null == dicPveForm || 0 >= dicPveForm.Count)
            {
                Logger.LogWarning(" No Pve Enmey be Found! ");
                return names;
            }

            // PvE没有多队伍，只有1个队伍，取到多于1个则说明错乱
            List<PveFormInfoData> arrPveRole = dicPveForm[0];
            if (null == arrPveRole || 0 >= arrPveRole.Count)
            {
                Logger.LogWarning("Pve enmey 0 is Null!");
                return names;
            }

            //根据出现优先级显示数量为show_type为1的宝宝:1 -血量高的宝宝   2 - 血量低的宝宝    3 - 速度快的宝宝    4 - 速度慢的宝宝  5 - 普通宝宝
            string firstBossAvatarName = null;
            int curMonsterId = -1;
            for (int i = 0, imax = arrPveRole.Count; i < imax; i++)
            {
                // Both passes skip team_type 3 roles, names already taken, empty avatar names and
                // the three listed hero ids.
                if (arrPveRole[i].pveFormInfoData.team_type == 3 ||
                    names.Contains(arrPveRole[i].heroInfo.avatar_name))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(arrPveRole[i].heroInfo.avatar_name))
                {
                    continue;
                }

                curMonsterId = arrPveRole[i].heroInfo.id;
                if (curMonsterId == 1299 || curMonsterId == 1399 || curMonsterId == 1499)
                {
                    continue;
                }

                //如果是boss优先级为1的话，暂时先把它存储起来，等其他的显示完之后要一定要显示它
                if (arrPveRole[i].pveFormInfoData.show_type != 1)
                {
                    continue;
                }

                names.Add(arrPveRole[i].heroInfo.avatar_name);
                // Keeps the list at most left long by removing from the front. For example, with
                // left 2 and names A, B, C, the list ends as [B,C].
                while (names.Count > left)
                {
                    names.RemoveAt(0);
                }
            }

            //优先级低的显示无论如何也要保证boss出现
            //如果boss优先级为1的话，则没用，如果为别的优先级则这时显示boss
            for (int i = 0, imax = arrPveRole.Count; i < imax; i++)
            {
                // If the first pass filled the list, no show_type 2 or 5 role is added.
                if (names.Count >= left)
                {
                    break;
                }
                if (arrPveRole[i].pveFormInfoData.team_type == 3 ||
                    names.Contains(arrPveRole[i].heroInfo.avatar_name))
                {
                    continue;
                }

                if (string.IsNullOrEmpty(arrPveRole[i].heroInfo.avatar_name))
                {
                    continue;
                }

                curMonsterId = arrPveRole[i].heroInfo.id;
                if (curMonsterId == 1299 || curMonsterId == 1399 || curMonsterId == 1499)
                {
                    continue;
                }


                if (arrPveRole[i].pveFormInfoData.show_type == 2 ||
                    arrPveRole[i].pveFormInfoData.show_type == 5)
                {
                    if (!string.IsNullOrEmpty(firstBossAvatarName))
                    {
                        Logger.LogWarning(" Duplicate Boss in Pve Enemy Form!!!!!! ");
                    }

                    names.Add(arrPveRole[i].heroInfo.avatar_name);
                    // Only one such role is added; the loop stops at the first match.
                    break;
                }
            }

            // Reversed so that the role added last comes first in the result.
            names.Reverse();

            return names;
        }
        /// <summary>
        /// 根据我方出战队伍筛选出我方需要播的剧情
        /// </summary>
        /// <param name="max"></param>
        /// <returns></returns>
        public List<string> GetFrdRoleNames(int max)
        {
            if (StageBattleFactory.GetCurStageBattle() == StageBattle_Perform.GetInstace())
            {
                return LocalUserData.GetInstance().GetRoleNames_Perform(max, 2);
            }

            List<string> names = new List<string>();
            List<int> cardIds = new List<int>();
            int left = max;
            string strName = string.Empty;

            if (null == LocalUserData.GetInstance().formDatasDic
                || !LocalUserData.GetInstance().formDatasDic.ContainsKey((int)LocalUserData.GetInstance().curFormationtype))
            {
                Logger.LogWarning("player ATK_FORM not found!");
                return names;
            }

            Dictionary<int, FormListData> curFormDictionary = LocalUserData.GetInstance().formDatasDic[(int)LocalUserData.GetInstance().curFormationtype];
            foreach (KeyValuePair<int,FormListData> pair in curFormDictionary)
            {
                if (left <= 0)
                {
                    break;
                }
                if (null == pair.Value.cardListData)
                {
                    continue;
                }
                if (cardIds.Contains(pair.Value.cardListData.id))
                {
                    continue;
                }

                cardIds.Add(pair.Value.cardListData.id);
                // The card id must be a key in roleDatasDic; the indexer is used without a check.
                strName = LocalUserData.GetInstance().roleDatasDic[pair.Value.cardListData.id].roleHeroInfo.avatar_name;
                if (!names.Contains(strName))
                {
                    names.Add(strName);
                }
                left--;
            }
            return names;
        }
        /// <summary>
        /// The number of friend hook objects the animation provides caps how many friend roles
        /// GetFrdRoleNames returns.
        /// </summary>
        int GetFrdRoleNum(StoryMonoHandler hdMono)
        {
            return hdMono.roleGrpA.Count;
        }
        /// <summary>
        /// Likewise, the enemy hook count caps GetEnemyRoleNames.
        /// </summary>
        int GetEnemyRoleNum(StoryMonoHandler hdMono)
        {
            return hdMono.roleGrpB.Count;
        }
        /// <summary>
        /// Stores the handler, so the load callbacks can find hooks, before any role is spawned.
        /// </summary>
        void OnRoleArrForBtl(StoryMonoHandler hdMono)
        {
            var hdTree = hdMono.roleTree;
            monoHandler = hdMono;

            // find the first and unique mono handler by name
            GameObject spwObj = GameObject.Find(hdMono.SpawnPointName);
            // Falls back to the world origin when no object has the spawn point's name.
            hdTree.transform.position = null != spwObj ? spwObj.transform.position : Vector3.zero;

            // PVE战斗剧情人物家在参看小怪的表现方式
            List<string> frdNames = GetFrdRoleNames(GetFrdRoleNum(hdMono));
            List<string> emyNames = GetEnemyRoleNames(GetEnemyRoleNum(hdMono));
            int i, imax;
            for (i = 0, imax = frdNames.Count; i < imax; i++)
            {
                // The pooled instance is only a template: it is copied with Instantiate and then
                // returned to the pool, and the copy is what gets hooked.
                GameObject go = Nest.GetInstance().SpawnImmediate(frdNames[i], true, true, true) as GameObject;
                var goRole = MonoBehaviour.Instantiate(go, NeedForRole.playerBGroupPos, Quaternion.identity) as GameObject;
                Nest.GetInstance().Despawn(go);
                OnLoadFrdFin(frdNames[i], goRole);
            }
            for (i = 0, imax = emyNames.Count; i < imax; i++)
            {
                // Enemy prefabs use the same avatar name with the "_enemy" suffix.
                GameObject go = Nest.GetInstance().SpawnImmediate(emyNames[i] + "_enemy", true, true, true) as GameObject;
                var goRole = MonoBehaviour.Instantiate(go, NeedForRole.playerBGroupPos, Quaternion.identity) as GameObject;
                Nest.GetInstance().Despawn(go);
                OnLoadEmyFin(emyNames[i] + "_enemy", goRole);
            }
        }
        /// <summary>
        /// Hooks a friend role under the first free group A hook. When none is free, HookRole
        /// receives null and only logs a warning.
        /// </summary>
        void OnLoadFrdFin(string name, GameObject asset)
        {
            if (null == asset)
            {
                Logger.Assert(false, "error! load res failed! " + name);
                return;
            }

            if (null == monoHandler)
            {
                return;
            }
            HookRole(GetPropHookGo(monoHandler.roleGrpA), asset);
        }
        void OnLoadEmyFin(string name, GameObject asset)
        {
            if (null == asset)
            {
                Logger.Assert(false, "error! load res failed! " + name);
                return;
            }

            if (null == monoHandler)
            {
                return;
            }

            // Unlike the friend path, a missing free enemy hook is asserted here.
            GameObject hookGo = GetPropHookGo(monoHandler.roleGrpB);
            if (null != hookGo)
            {
                HookRole(hookGo, asset);
            }
            else
            {
                Logger.Assert(false, "error! can't find hook! name=" + name);
            }
        }
        /// <summary>
        /// Boss-show role placement is handled entirely by BossShowData.
        /// </summary>
        void OnRoleArrForBossTime(StoryMonoHandler hdMono)
        {
            BossShowData.Inst().RoleArrange(hdMono);
        }
        /// <summary>
        /// 将人物挂点至指定的节点下，并初始化相关的变换量
        /// </summary>
        /// <param name="hookGo">角色挂点节点</param>
        /// <param name="aRoleGo">角色对象</param>
        void HookRole(GameObject hookGo, GameObject aRoleGo)
        {
            if (null == hookGo || null == aRoleGo)
            {
                Logger.LogWarning(" HookRole hookGo || aRoleGo is Null! ");
                return;
            }

            aRoleGo.SetActive(true);
            aRoleGo.transform.parent = hookGo.transform;
            aRoleGo.transform.localPosition = Vector3.zero;
            aRoleGo.transform.localScale = Vector3.one;
            aRoleGo.transform.localRotation = Quaternion.identity;
        }
        /// <summary>
        /// Returns the first non-null hook with no child whose name contains "CH_", or null when
        /// every hook is occupied or no handler is stored. For example, with hooks [h0 holding
        /// "CH_a", h1 empty], h1 is returned.
        /// </summary>
        GameObject GetPropHookGo(List<GameObject> hookGoes)
        {
            GameObject retGo = null;
            if (null == monoHandler)
            {
                return null;
            }

            int i, imax;
            for (i = 0, imax = hookGoes.Count; i < imax; i++)
            {
                GameObject hookGo = hookGoes[i];

                // 1.hook节点是否存在
                if (null == hookGo)
                {
                    continue;
                }

                // 2.该节点下是否挂点小人。hook节点的所有子节点都不能挂着大英雄，也就是不能含有CH_
                bool hasChild = false;
                for (int j = 0, jmax = hookGo.transform.childCount; j < jmax; j++)
                {
                    if (hookGo.transform.GetChild(j).gameObject.name.Contains("CH_"))
                    {
                        hasChild = true;
                        break;
                    }
                }

                if (!hasChild)
                {
                    retGo = hookGo;
                    break;
                }
            }
            return retGo;
        }

        public void BattleEndDialogueEnd()
        {
            // Assigning null removes every subscriber of the delegate, not just this method.
            DialogueSystemEventMgr.onBattleEndDialogueCB = null;
            // The last saved PvE stage data must exist here, because its record is written without
            // a check.
            LocalUserData.GetInstance().GetLastPveStageData().pveStageListData.end3 = 1;
        }        
    }
}
