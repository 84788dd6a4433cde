/*
 * Builds the guide that flies the daily-quest icon to its button at the top right of the home
 * frame after the unlock stage is cleared. The stage comes from the eDailyQuest unlock row. After
 * the stage-clear step, the steps apply the back-frame cache and close all colliders. They wait
 * for the first RPG camera update and then for the home frame. They wait for the announcement
 * frame to close and for home to be on top, and enable dragging. Then come the flag, a wait for
 * arrival, the button being shown, and the id sync.
 */
using System;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;


namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureDailyQuestFly : GuideBase
    {
        public Guide_NewFeatureDailyQuestFly()
            : base(Guide_NewFeatureDailyQuestFly.GUIDE_ID)
        {
            // The trigger stage is read once at construction. Later edits to the unlock table do
            // not reach a guide that is already built.
            int _triggerStage = feature_unlock_info.GetDataById((int)EHomeFeature.eDailyQuest).unlock_level;

			stepMgr.AppendGroup();
            Step_Login2Home _login2Home = new Step_Login2Home();
            stepMgr.AppendStep(_login2Home);
            stepMgr.AppendGroup();

            Step_LevelClear _waitLevelClearStep = new Step_LevelClear();
            _waitLevelClearStep.stage_id = _triggerStage;
            stepMgr.AppendStep(_waitLevelClearStep);

            Step_BackFrameCache _back_home = new Step_BackFrameCache();
            // Back-frame cache step placed straight after the stage clear, as in the arena guide.
            stepMgr.AppendStep(_back_home);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_EventListener _waitHomeFormationCameraReady = new Step_EventListener();
            // Waits for eFirstUpdateRPGCamera before listening for the home frame, so the flag
            // steps do not start before the first camera update.
            _waitHomeFormationCameraReady.desEventId = EEventID.eFirstUpdateRPGCamera;
            stepMgr.AppendStep(_waitHomeFormationCameraReady);

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = UICommonUtil.IsHomeTop;
            // The home-top check comes after the announcement wait. The order means the
            // announcement frame must close first, and home must then be on top.
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eDailyQuest;
            // Same path as the Step_ActiveGameObject name below. The icon and the button that
            // appears must match.
            _step_active_left_entrance.targetKey = "Anchor_RT/DailyQuestBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            // The button object stays as it was until this event arrives.
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_RT/DailyQuestBtn";
            stepMgr.AppendStep(_open_entrance_step);
            // The guide id is synced last, after the button is active.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
    }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureDailyQuestFly;
        }
}
