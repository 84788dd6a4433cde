/*
 * Builds the fight tutorial for stage 1103 as a step script in the Guide_Fight1_3 constructor.
 * After the login-only group, the second group starts at the map selection frame and points a 3D
 * hand at the level node. It then waits for the PVE stage info, prompts the play button, closes
 * colliders, and appends Step_LevelClear with stage_id 1103. The guide ID is synced as the very
 * last step. The two private fields choose which level collider and which scene path the 3D prompt
 * uses.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 碳青山庄 战斗引导
    /// </summary>
    public class Guide_Fight1_3 : GuideBase
    {
        public static int GUIDE_ID = 9;

        /// <summary>
        /// stageColliderIdx and levelPath must describe the same level. The first becomes the
        /// allowed collider, and the second becomes the _name of the 3D hand. Changing one without
        /// the other splits the collider from the pointed object.
        /// </summary>
        private ENewbieColliderID stageColliderIdx = ENewbieColliderID.e3DCommonLevel3;
        private string levelPath = "SkyLayer4(isle)/map1/map01/island_clubs_color3/root/tree_01";
        public Guide_Fight1_3()
            : base(Guide_Fight1_3.GUIDE_ID)
        {
            this.stepMgr.AppendGroup();
            
            //point1
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }
            
            this.stepMgr.AppendGroup();
            
            {
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSelectMapFrame);
                this.stepMgr.AppendStep(step);
            }
            {
                // Colliders are first set to eAllOpen and then narrowed to stageColliderIdx, in
                // that order, before the 3D hand appears.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(this.stageColliderIdx);
                this.stepMgr.AppendStep(step);
            }
            {
                //show assitant n hand id:20012
                Step_ShowAssistantN3DHand step_1 = new Step_ShowAssistantN3DHand();
                step_1.big_prefab = false;
                step_1.right = true;
                step_1.sessionId = 20012;
                step_1.mClickToDeactive = false;
                step_1.desEventId = EEventID.eClick3DBuilding;
                step_1._frame = GUIFrameID.eSelectMapFrame;
                // _name_go_stage is "HomeRoot" while _frame is eSelectMapFrame. Guide_FirstFight
                // uses the same settings for its level prompt.
                step_1._name_go_stage = "HomeRoot";
                step_1._name = this.levelPath;
                this.stepMgr.AppendStep(step_1);
            }
                   
            {
                // The PVE info wait sits between the 3D level click prompt and the play button
                // steps, so the play collider is set only after that condition holds.
                Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitPveInfoLoaded };
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eSelectMapPlay);
                this.stepMgr.AppendStep(step);
            }
            {
                //show assitant n hand id:20005
                Step_ShowAssistantNHand step = new Step_ShowAssistantNHand();
                step.sessionId = 20005;
                step.mClickToDeactive = false;
                step.frameEventId = GUIFrameEventID.eSelectMapPlay;
                step._frameID = GUIFrameID.ePveStageInfoFrame;
				step.hand_root = StepCommon.MAP_PLAY;
                step.right = false;
                step.show_mode = false;
                this.stepMgr.AppendStep(step);
            }
            
            {
                // eAllClose is set after the play prompt and before Step_LevelClear. No step after
                // it opens colliders again within this guide.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllClose);
                this.stepMgr.AppendStep(step);
            }

            //2
            {
                Step_LevelClear step = new Step_LevelClear();
                // 1103 is the stage this guide ends on. It must match the level that
                // stageColliderIdx and levelPath point at.
                step.stage_id = 1103;
                this.stepMgr.AppendStep(step);
            }
            
            //3
            {
                // Here the sync step is last, so it comes after the Step_LevelClear step for 1103.
                Step_SyncGuideID step = new Step_SyncGuideID(Guide_Fight1_3.GUIDE_ID);
                this.stepMgr.AppendStep(step);
            }
        }
    }
}
