/*
 * Builds the guide that flies the game-activity feature icon to its home-screen button. No
 * stage-clear step is appended, so this constructor puts no stage gate on the guide. After the
 * login group, the steps wait for the home frame and close all colliders. They then wait for the
 * announcement frame to close and for the home frame to be on top, and enable camera dragging.
 * Next come the unlock-flag step aimed at the activity button and a wait for the arrival event.
 * The button is then shown, dragging is switched back off, and the guide id is synced.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureActivityFly : GuideBase
    {
        public Guide_NewFeatureActivityFly()
            : base(Guide_NewFeatureActivityFly.GUIDE_ID)
        {
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            // All colliders are set to the closed state before the waits below. The guide appends
            // no later collider step that reopens them.
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            // Shared helper from StepCommon. It gates the guide on the announcement frame closing,
            // so the flag does not play under the announcement.
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = Welvavex.Logic.UI.Frame.UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = Welvavex.Logic.UData.EHomeFeature.eGameAct;
            // This path must match the name given to Step_ActiveGameObject below. Otherwise the
            // icon lands on one object while a different object is shown.
            _step_active_left_entrance.targetKey = "Anchor_RT/ActivityBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            // eFeaturePicArriveTarget is the event the next steps depend on. The entrance button
            // is activated only after it arrives.
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_RT/ActivityBtn";
            stepMgr.AppendStep(_open_entrance_step);

            // Sets b to false, which pairs with the true given before the unlock step and returns
            // camera dragging to disabled at the end.
            Step_EnableDragCamera _forbid_stremble_transform_ = new Step_EnableDragCamera();
            _forbid_stremble_transform_.b = false;
            stepMgr.AppendStep(_forbid_stremble_transform_);

            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureActivityFly;
    }
}
