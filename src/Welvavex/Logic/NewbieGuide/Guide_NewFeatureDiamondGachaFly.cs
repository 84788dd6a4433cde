/*
 * Builds the guide that flies the diamond-gacha icon to the summon object in the home scene after
 * its unlock stage is cleared. The stage comes from the eDiamondGacha unlock row. The steps wait
 * for the stage clear, the first RPG camera update and the home frame. They then close all
 * colliders, wait for the announcement frame to close and for home to be on top, and enable
 * dragging. Last come the 3D unlock-flag step, the wait for the arrival event and the id sync. No
 * button object is activated afterwards.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;


namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureDiamondGachaFly : GuideBase
    {
        public Guide_NewFeatureDiamondGachaFly()
            : base(Guide_NewFeatureDiamondGachaFly.GUIDE_ID)
        {
            // Read from the feature-unlock table during construction, so the table must be ready
            // first.
            int _triggerStage = feature_unlock_info.GetDataById((int)EHomeFeature.eDiamondGacha).unlock_level;

			stepMgr.AppendGroup();
            Step_Login2Home _login2Home = new Step_Login2Home();
            stepMgr.AppendStep(_login2Home);
            stepMgr.AppendGroup();

            Step_LevelClear _waitLevelClearStep = new Step_LevelClear();
            _waitLevelClearStep.stage_id = _triggerStage;
            stepMgr.AppendStep(_waitLevelClearStep);

            Step_EventListener _waitHomeFormationCameraReady = new Step_EventListener();
            _waitHomeFormationCameraReady.desEventId = EEventID.eFirstUpdateRPGCamera;
            // The camera event is awaited before the home-frame listener, so the later steps
            // depend on the first camera update.
            stepMgr.AppendStep(_waitHomeFormationCameraReady);

            //打开主界面
            Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
            _onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
            _onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
            stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            // Colliders close only after the home frame opens. In the check-in guide they close
            // before the stage clear.
            _show_layer.type = (int)EColliderState.eAllClose;
            stepMgr.AppendStep(_show_layer);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = UICommonUtil.IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eDiamondGacha;
            // Scene path to the summon mesh. Guide_NewFeatureGoldGachaFly uses the identical path,
            // so both flags land on the same object and a change to the path affects both.
            _step_active_left_entrance.targetKey = "Home_LD/SC_Parts_Island_home/SC_island_Summon/SC_Island_Summon/polySurface2";
            // is_3D is true because the target is a scene object path, not an Anchor_ UI path.
            _step_active_left_entrance.is_3D = true;
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);
            // The guide id is synced directly after arrival, with no Step_ActiveGameObject step.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureDiamondGachaFly;
    }
}
