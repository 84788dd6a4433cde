/*
 * Builds the guide that flies the skill level-up icon to the army button on the home frame. The
 * trigger stage is the eSkillLvUp unlock level, read during construction. The steps wait for the
 * stage clear and the first RPG camera update, apply the back-frame cache and wait for the home
 * frame. They close all colliders, wait for the announcement frame to close and for home to be on
 * top, enable dragging, and wait 2000 units. The flag then plays, the guide waits for arrival, and
 * it syncs the id without activating the button.
 */
using System;
using ZensaRix.Db;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_NewFeatureHeroSkillLevelUpFly : GuideBase
    {
        public Guide_NewFeatureHeroSkillLevelUpFly()
            : base(Guide_NewFeatureHeroSkillLevelUpFly.GUIDE_ID)
        {
            // Read from the table when the guide is constructed, so the table must be loaded
            // before that and later edits are not picked up.
            int _skillLevelUpUnlockLevel = feature_unlock_info.GetDataById((int)EHomeFeature.eSkillLvUp).unlock_level;

			stepMgr.AppendGroup();
            Step_Login2Home _login2Home = new Step_Login2Home();
            stepMgr.AppendStep(_login2Home);
            stepMgr.AppendGroup();

            Step_LevelClear _levelClear = new Step_LevelClear();
            _levelClear.stage_id = _skillLevelUpUnlockLevel;
            stepMgr.AppendStep(_levelClear);

            Step_EventListener _waitHomeFormationCameraReady = new Step_EventListener();
            _waitHomeFormationCameraReady.desEventId = EEventID.eFirstUpdateRPGCamera;
            // The camera event is awaited before the back-frame cache step. The cache step
            // therefore runs only after the first camera update.
            stepMgr.AppendStep(_waitHomeFormationCameraReady);


            Step_BackFrameCache _back_home = new Step_BackFrameCache();
            // Here the back-frame cache step comes after the camera event. In the daily-quest and
            // arena guides it follows the stage clear directly.
            stepMgr.AppendStep(_back_home);

			//打开主界面
			Step_FrameOpenListener _onHomefFrameOpenListenerStep = new Step_FrameOpenListener();
			_onHomefFrameOpenListenerStep.destFrameId = (Int32)GUIFrameID.eStageHomeFrame;
			_onHomefFrameOpenListenerStep.onDestFrameAfterActived = null;
			stepMgr.AppendStep(_onHomefFrameOpenListenerStep);

            Step_EnableColliders _show_layer = new Step_EnableColliders();
            _show_layer.type = (int)EColliderState.eAllClose;
            // Colliders close after the home frame opens and stay closed through the delay and the
            // flag.
            stepMgr.AppendStep(_show_layer);

            Step_ConditionListener _stepWaitHomeFeatureTips = new Step_ConditionListener();
            _stepWaitHomeFeatureTips.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(_stepWaitHomeFeatureTips);

            Step_ConditionListener _condition = new Step_ConditionListener();
            _condition.conditionCheckCB = Welvavex.Logic.UI.Frame.UICommonUtil.IsHomeTop;
            // Fully qualified call to the shared home-top check, used as the gate before dragging
            // is enabled.
            stepMgr.AppendStep(_condition);

            Step_EnableDragCamera _stremble_transform_ = new Step_EnableDragCamera();
            _stremble_transform_.b = true;
            stepMgr.AppendStep(_stremble_transform_);

            Step_DelayTime _delay = new Step_DelayTime();
            // The same delay value as the equipment and hero level-up guides, so all three wait
            // equally before their flag plays.
            _delay.delayTime = 2000;
            stepMgr.AppendStep(_delay);

            Step_ActiveFlagUnlockFeatureFrame _step_active_left_entrance = new Step_ActiveFlagUnlockFeatureFrame();
            _step_active_left_entrance.feature = EHomeFeature.eSkillLvUp;
            // The same army button path as the equipment and hero level-up guides, so the three
            // flags all land on one button.
            _step_active_left_entrance.targetKey = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
            stepMgr.AppendStep(_step_active_left_entrance);

            Step_EventListener _feature_fly_done_listener = new Step_EventListener();
            _feature_fly_done_listener.desEventId = EEventID.eFeaturePicArriveTarget;
            stepMgr.AppendStep(_feature_fly_done_listener);
            // The guide id is synced right after arrival, with no Step_ActiveGameObject step, as
            // in the hero level-up guide.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));
        }

        public static int GUIDE_ID = (int)ENewbieGuideTask.eNewFeatureHeroSkillLevelUpFly;
    }
}
