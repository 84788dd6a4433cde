/*
 * Builds the guide that flies the equipment-slot icon to the army button on the home frame. The
 * trigger stage is the unlock level of the eEquipmentPos1 row. After the stage clear, the steps
 * wait for the first RPG camera update and the home frame, then close all colliders. A toggle-open
 * step is then appended; it appears in no other guide shown. After that come the waits for the
 * announcement frame and for home to be on top, dragging being enabled, a delay of 2000 units, the
 * flag, the arrival wait, the button being shown, and the id sync.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureEquipmentsFly : GuideBase
    {
        public Guide_NewFeatureEquipmentsFly()
            : base(Guide_NewFeatureEquipmentsFly.GUIDE_ID)
        {
            // Uses the eEquipmentPos1 row, so this guide is keyed to the first equipment slot's
            // unlock stage.
            int _accessKeyUnlockLevel = feature_unlock_info.GetDataById((int)EHomeFeature.eEquipmentPos1).unlock_level;
            
			stepMgr.AppendGroup();
            Step_Login2Home _login2Home = new Step_Login2Home();
            stepMgr.AppendStep(_login2Home);
            stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = _accessKeyUnlockLevel;
            stepMgr.AppendStep(_levelClear);

            Step_EventListener _waitHomeFormationCameraReady = new Step_EventListener();
            _waitHomeFormationCameraReady.desEventId = EEventID.eFirstUpdateRPGCamera;
            stepMgr.AppendStep(_waitHomeFormationCameraReady);

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_ToggleBtnOpen _toggle_btn = new Step_ToggleBtnOpen();
            // Step_ToggleBtnOpen is given no fields. Whatever it toggles is fixed inside the step,
            // and it runs before the announcement wait.
            stepMgr.AppendStep(_toggle_btn);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB =  Welvavex.Logic.UI.Frame.UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_DelayTime _delay = new Step_DelayTime();
            // The value 2000 is passed as delayTime. The hero level-up and skill level-up guides
            // use the same value before their flags.
            _delay.delayTime = 2000;
            stepMgr.AppendStep(_delay);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eEquipmentPos1;
            // Army button path. The hero level-up and skill level-up guides aim at this same path,
            // and Step_ActiveGameObject below must use it too.
            _step_active_left_entrance.targetKey = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            Step_ActiveGameObject _open_entrance_step = new Step_ActiveGameObject();
            // b set to true activates the army button on the home frame only after the icon has
            // arrived.
            _open_entrance_step.b = true;
            _open_entrance_step._frame = GUIFrameID.eStageHomeFrame;
            _open_entrance_step.name = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_open_entrance_step);
            // The guide id is synced after the button step, so it is the last step in the second
            // group.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureEquipmentsFly;
    }
}
