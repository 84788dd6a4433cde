/*
 * Builds guide 32, which starts once the stage read from unlock-table entry 15 is cleared. It then
 * follows the new-feature frame, the eReinforcements unlock, the stage-info frame and the embattle
 * form frame, pointing a hand first at the map play button and then at "OkBtn". All colliders stay
 * closed from the unlock onward until the closing eAllOpen step. The id sync comes last.
 */
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.UI;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_Reinforcement : GuideBase
    {
        public static int GUIDE_ID = 32;

        /// <summary>
        /// In C#, field initializers run before the base constructor and the constructor body, so
        /// this table value is set before the level-clear step copies it. OnPveStartCB compares
        /// against the same value.
        /// </summary>
        private int stage_id = feature_unlock_info.GetDataById(15).unlock_level;
        public Guide_Reinforcement() : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            //登录进入主界面
            Step_Login2Home login   = new Step_Login2Home();
            stepMgr.AppendStep(login, -1);

            stepMgr.AppendGroup();

            Step_LevelClear level = new Step_LevelClear();
            level.stage_id = stage_id;
            stepMgr.AppendStep(level, -1);

            //玩法开放界面打开
            Step_FrameOpenListener frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eNewFeatureUnlockFrame;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders def = new Step_EnableColliders();
            def.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(def, -1);

            //玩法“强化”开放
            Step_ActiveFlagUnlockFeatureFrame unlockFeature = new Step_ActiveFlagUnlockFeatureFrame();
            unlockFeature.feature = EHomeFeature.eReinforcements;
            // Unlike the quest guide's unlock step, this one sets close, and it gives no
            // targetKey.
            unlockFeature.close = true;
            stepMgr.AppendStep(unlockFeature, -1);

            //选关界面打开
            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.ePveStageInfoFrame;
            stepMgr.AppendStep(frame, -1);

            // Once the stage-info frame is open, only the eSelectMapPlay collider set is applied,
            // which matches the frameEventId the hand step below waits on.
            Step_EnableColliders all = new Step_EnableColliders();
            all._colliderID = ENewbieColliderID.eSelectMapPlay;
            stepMgr.AppendStep(all, -1);

            Step_ShowAssistantNHand asst = new Step_ShowAssistantNHand();
            asst.right = false;
            asst.show_mode = false;
            asst.sessionId = 0;
            asst.mClickToDeactive = false;
            asst.frameEventId = GUIFrameEventID.eSelectMapPlay;
            asst._frameID = GUIFrameID.ePveStageInfoFrame;
            asst.hand_root = StepCommon.MAP_PLAY;
            stepMgr.AppendStep(asst, -1);
            
            frame = new Step_FrameOpenListener();
            frame.destFrameId = (int)GUIFrameID.eEmbattleChangeFormFrame;
            stepMgr.AppendStep(frame, -1);

            Step_EnableColliders ec = new Step_EnableColliders();
            ec._colliderID = ENewbieColliderID.ePveBeforeFight;
            stepMgr.AppendStep(ec, -1);

            // Both reinforcement grids are set with _b = false: the fixed one under
            // EditReinforceForm and the one inside its ScrollView.
            Step_EnableGoAllCollider hero1 = new Step_EnableGoAllCollider();
            hero1._name = "UIRoot/Anchor/Panel/FrameNode/EditReinforceForm(Clone)/Grid/";
            hero1._b = false;
            stepMgr.AppendStep(hero1, -1);

            Step_EnableGoAllCollider hero2 = new Step_EnableGoAllCollider();
            hero2._name = "UIRoot/Anchor/Panel/FrameNode/EditReinforceForm(Clone)/ScrollView/Grid/";
            hero2._b = false;
            stepMgr.AppendStep(hero2, -1);

            Step_ShowAssistantNHand asst2 = new Step_ShowAssistantNHand();
            asst2.sessionId = 20043;
            asst2.mClickToDeactive = false;
            asst2.frameEventId = GUIFrameEventID.ePveStartFight;
            asst2._frameID = GUIFrameID.ePveBattleBefore;
            asst2.hand_root = "OkBtn";
            stepMgr.AppendStep(asst2, -1);

            // eAllOpen reverses the eAllClose applied after the feature frame, and the sync only
            // follows once that reversal is in place.
            Step_EnableColliders endAll = new Step_EnableColliders();
            endAll.type = (int)EColliderState.eAllOpen;
            stepMgr.AppendStep(endAll, -1);

            Step_SyncGuideID syncId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(syncId, -1);
        }
        /// <summary>
        /// Returns true only for stages strictly after the unlock stage; with stage_id 1203, an
        /// event for 1204 gives true and one for 1203 gives false.
        /// </summary>
        private bool OnPveStartCB(EventDataBase data)
        {
            Event_PveStart ev = (Event_PveStart)data;
            if (ev.stage_id > stage_id)
            {
                return true;
            }
            return false;
        }
    }
}
