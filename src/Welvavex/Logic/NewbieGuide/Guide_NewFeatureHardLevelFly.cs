/*
 * Builds the guide that flies the hard-map icon to a banner button on the map-selection frame. It
 * then shows an assistant hand that points at the back control until the player returns home. The
 * trigger stage is the instance field stage_id. The steps wait for the stage clear and for the
 * select-map frame, apply the back-frame cache, and wait until the map frame is on top. They close
 * all colliders, turn on the forbid-touch-level flag, play the flag with is_home false, and wait
 * for arrival. They then enable the map-back collider, run the hand step, turn the forbid flag off
 * and sync the id.
 */
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureHardLevelFly : GuideBase
    {
        public Guide_NewFeatureHardLevelFly()
            : base(Guide_NewFeatureHardLevelFly.GUIDE_ID)
        {
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            // The value is read from the field. Its initializer has already run, so it holds the
            // unlock level at this point.
            _levelClear.stage_id = this.stage_id;
            stepMgr.AppendStep(_levelClear);

			//打开选择地图界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			// Frame id given as a GUIFrameID member cast to int. The step matches it
			// against the id of the frame that opens.
			_onHomefFrameOpenListenerStep.destFrameId = (int)GUIFrameID.eSelectMapFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
            stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_BackFrameCache _back_home = new Step_BackFrameCache();
            // Here the back-frame cache step runs after the select-map frame has opened, not
            // directly after the stage clear.
            stepMgr.AppendStep(_back_home);

            Step_ConditionListener _condition = new Step_ConditionListener();
            // Uses IsMapTop, not IsHomeTop, because every later step targets the select-map frame.
            _condition.conditionCheckCB = UICommonUtil.IsMapTop;
            stepMgr.AppendStep(_condition);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_ForbidTouchLevel _step_forbidTouch = new Step_ForbidTouchLevel();
            // b set to true is paired with the b set to false step near the end. Any step placed
            // between the two runs with the flag set.
            _step_forbidTouch.b = true;
            stepMgr.AppendStep(_step_forbidTouch);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eMapDiffHard;
            _step_active_left_entrance.targetKey = "Anchor_BC/Banner/BannerBtn2";
            // is_home is false because the banner button lives on the select-map frame, not the
            // home frame.
            _step_active_left_entrance.is_home = false;
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_EnableColliders _enableCollider = new Step_EnableColliders();
            // Only _colliderID is set here, so this step targets the single eMapFrameBack collider
            // rather than a collider state type.
            _enableCollider._colliderID = ENewbieColliderID.eMapFrameBack;
            stepMgr.AppendStep(_enableCollider);

            Step_ShowAssistantNHand _assistanceHand = new Step_ShowAssistantNHand();
            _assistanceHand.right = true;
            // The sessionId is a fixed literal handed to the hand step. Its meaning lives in data
            // outside this class.
            _assistanceHand.sessionId = 20036;
            // mClickToDeactive is false, so the hand is meant to stay until eSelectMap2home is
            // raised on the select-map frame.
            _assistanceHand.mClickToDeactive = false;
            _assistanceHand.frameEventId = GUIFrameEventID.eSelectMap2home;
            _assistanceHand._frameID = GUIFrameID.eSelectMapFrame;
            // The hand is anchored at this path on the select-map frame.
            _assistanceHand.hand_root = "Anchor_LB/Flee";
            stepMgr.AppendStep(_assistanceHand);

            Step_ForbidTouchLevel _step_forbidTouch1 = new Step_ForbidTouchLevel();
            // Clears the forbid-touch-level flag only after the hand step, so it stays set while
            // the hand is shown.
            _step_forbidTouch1.b = false;
            stepMgr.AppendStep(_step_forbidTouch1);
            Step_SyncGuideID _stepSyncGuideId = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(_stepSyncGuideId);
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureHardLevelFly;
        /// <summary>
        /// Instance field initializers run before the base(GUIDE_ID) call and before the
        /// constructor body. Because of this, stage_id already holds the eMapDiffHard unlock level
        /// when the body copies it into Step_LevelClear.
        /// </summary>
        private int stage_id = feature_unlock_info.GetDataById((int)EHomeFeature.eMapDiffHard).unlock_level;
    }
}
