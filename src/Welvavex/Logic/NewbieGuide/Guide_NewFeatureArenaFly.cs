/*
 * Builds the first-unlock guide for the arena. It flies the arena feature icon to a 3D building on
 * the home scene after the unlock stage is cleared. The unlock stage is read once from the
 * feature-unlock row for eHomeArena. The steps wait for that stage clear, apply the back-frame
 * cache step, and wait for the home frame. They close all colliders, wait for the announcement
 * frame to close and for the local IsHomeTop check to pass, and enable dragging. Then come the 3D
 * unlock-flag step, a wait for the arrival event, and the guide id sync.
 */
using System;
using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Db;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /**********************************************************************************
    * 决斗场phase1新功能开启引导
    * 
    * 触发条件：
    *     + 首次开启决斗场
    * 
    **********************************************************************************/
    public class Guide_NewFeatureArenaFly : GuideBase
    {
        public Guide_NewFeatureArenaFly()
            : base(Guide_NewFeatureArenaFly.GUIDE_ID)
        {
            // Read in the constructor, so the feature-unlock table must already be loaded when
            // this guide is created.
            int _arenaUnlockStageId = feature_unlock_info.GetDataById((int)Welvavex.Logic.UData.EHomeFeature.eHomeArena).unlock_level;
            //完成指定关卡胜利
            stepMgr.AppendGroup();

			Step_Login2Home _login2Home = new Step_Login2Home();
			stepMgr.AppendStep(_login2Home);
			stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = _arenaUnlockStageId;
            stepMgr.AppendStep(_levelClear);

            Step_BackFrameCache _stepBackFrameCache = new Step_BackFrameCache();
            // The back-frame cache step is placed directly after the stage clear, before the
            // listener for the home frame.
            stepMgr.AppendStep(_stepBackFrameCache);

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
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = IsHomeTop;
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = Welvavex.Logic.UData.EHomeFeature.eHomeArena;
            // The target is a path in the home scene under BuildingCollider, not an Anchor_ UI
            // path, which is why is_3D is set to true on the next line.
            _step_active_left_entrance.targetKey = "Home_LD_Programing/BuildingCollider/Arena";
            _step_active_left_entrance.is_3D = true;
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);

            // The guide ends right after the arrival event. Unlike the 2D button guides, no
            // Step_ActiveGameObject step comes before the sync.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureArenaFly;

        private bool IsHomeTop()
        {
            // Compares the id of the current top frame with eStageHomeFrame and returns true only
            // when they are equal. For example, if the send-code frame is on top, the ids differ
            // and the method returns false.
            bool _result = false;
            if (GUIFrameMgrFactory.GetInstance().GetTopFrame() == (Int32)GUIFrameID.eStageHomeFrame)
            {
                _result = true;
            }
            return _result;
        }
    }
}
