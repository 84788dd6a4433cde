/*
 * Builds the guide that flies the gold-gacha icon to the summon object in the home scene. Its
 * trigger stage comes from the eFaithGacha unlock row. The steps wait for the stage clear, the
 * first RPG camera update and the home frame. They close all colliders, wait for the announcement
 * frame to close, enable dragging, play the 3D flag, wait for arrival and sync the id. Unlike the
 * diamond guide, no home-top condition step is appended.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureGoldGachaFly : GuideBase
    {
        public Guide_NewFeatureGoldGachaFly()
            : base(Guide_NewFeatureGoldGachaFly.GUIDE_ID)
        {
            // The unlock row is eFaithGacha, while the guide id is eNewFeatureGoldGachaFly. The
            // stage gate and the guide id come from different enums.
            int _faithGachaUnlockLevel = feature_unlock_info.GetDataById((int)EHomeFeature.eFaithGacha).unlock_level;
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = _faithGachaUnlockLevel;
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

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            // The next appended step enables dragging directly. No IsHomeTop condition sits
            // between the announcement wait and the flag.
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eFaithGacha;
            // The same scene path as the diamond-gacha guide, so both point at one summon mesh.
            // Edit the path in both places together.
            _step_active_left_entrance.targetKey = "Home_LD/SC_Parts_Island_home/SC_island_Summon/SC_Island_Summon/polySurface2";
            _step_active_left_entrance.is_3D = true;
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);
            // The guide id is synced right after the arrival event. No button object is activated.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

    public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureGoldGachaFly;
    }
}
