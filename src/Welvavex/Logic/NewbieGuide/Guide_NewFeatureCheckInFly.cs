/*
 * Builds the guide that announces the check-in feature by flying its icon to the check-in button
 * at the top left of the home frame. The trigger stage is the unlock_level of the eCheckIn row.
 * After login, colliders are closed before the stage-clear step, which is earlier than in the
 * sibling guides. The steps then wait for the home frame, for the announcement frame to close and
 * for home to be on top. They enable dragging, play the unlock flag, wait for the arrival event,
 * show the button and sync the guide id.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    /**********************************************************************************
    * 签到系统上线引导
    **********************************************************************************/

    public class Guide_NewFeatureCheckInFly : GuideBase
    {
        public Guide_NewFeatureCheckInFly() : base(GUIDE_ID)
        {
            // Taken from the table in the constructor, so the table must be loaded before this
            // guide is created.
            int unlockOpenBtnStage = feature_unlock_info.GetDataById((int)EHomeFeature.eCheckIn).unlock_level;
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            // Here the collider-closing step comes before Step_LevelClear. In most of the sibling
            // guides it comes after the stage clear or after the home frame opens.
            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);


            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = unlockOpenBtnStage;
            stepMgr.AppendStep(_levelClear);

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			// A null callback means the listener is given no extra action to run once the home
			// frame is activated.
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            // Uses the shared UICommonUtil.IsHomeTop rather than a local helper like the
            // invitation and arena guides have.
            _condition.conditionCheckCB = UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eCheckIn;
            // This is the same path as the name of the Step_ActiveGameObject step below. The flag
            // must land on the button that is then activated, so keep the two strings in step.
            _step_active_left_entrance.targetKey = "Anchor_LT/checkInBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            // b set to true activates the button object named below on the home frame, once the
            // icon has arrived.
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_LT/checkInBtn";
            stepMgr.AppendStep(_open_entrance_step);

            // The last step, so the guide id is synced only after the button has been shown.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }
        
        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureCheckInFly;
    }
}
