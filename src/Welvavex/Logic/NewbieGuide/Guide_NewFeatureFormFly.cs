/*
 * Builds the guide that flies the formation icon to the formation button on the home frame. No
 * stage-clear step and no unlock-table read appear here, so the guide depends only on login and
 * the home frame. Colliders close right after login. The steps then wait for the home frame, for
 * the announcement frame to close and for home to be on top. Dragging is enabled, the eHomeForm
 * flag plays, and after the arrival event the formation button is activated and the id synced.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureFormFly : GuideBase
    {
        public Guide_NewFeatureFormFly()
            : base(Guide_NewFeatureFormFly.GUIDE_ID)
        {
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            // Closing colliders this early covers the whole wait for the home frame and the
            // announcement, not only the flag steps.
            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            // Uses the fully qualified name of the shared helper. It is the same method the other
            // guides reach through their using directive.
            _condition.conditionCheckCB = Welvavex.Logic.UI.Frame.UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            // The feature is eHomeForm, but GUIDE_ID is eNewFeatureFormFly. The two enums are
            // separate, so each value needs checking on its own.
            _step_active_left_entrance.feature = EHomeFeature.eHomeForm;
            // The path must match the name in the Step_ActiveGameObject step below, or a different
            // object is shown than the one the icon targets.
            _step_active_left_entrance.targetKey = "Anchor_RB/Pop/PanelV/GrpV/FormationBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_RB/Pop/PanelV/GrpV/FormationBtn";
            stepMgr.AppendStep(_open_entrance_step);
            // The id sync is last, after the button has been activated.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureFormFly;
    }
}
