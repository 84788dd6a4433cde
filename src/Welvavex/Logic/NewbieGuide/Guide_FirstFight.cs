/*
 * Builds the fight tutorial for stage 1102 as a step script in the Guide_FirstFight constructor.
 * After the login-only group, the second group starts on the home frame and restricts colliders to
 * the new-map building. It waits for the announcement frame to close and enables camera drag, then
 * shows a 3D hand on that building. The script continues the same way as Guide_Fight1_3: map
 * selection, a 3D hand on the level node, the PVE info wait, the play button prompt, closing
 * colliders, Step_LevelClear and the guide ID sync. The private fields choose the level collider
 * and the scene path for the level prompt.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 碳青小坡 战斗引导
    /// </summary>
    public class Guide_FirstFight : GuideBase
    {
        public static int GUIDE_ID = 8;

        /// <summary>
        /// These two fields must refer to the same level. One sets the collider at the map
        /// selection step, and the other is the 3D hand's _name for that level.
        /// </summary>
        private ENewbieColliderID stageColliderIdx = ENewbieColliderID.e3DCommonLevel2;
        private string levelPath = "SkyLayer4(isle)/map1/map01/island_small2";
        public Guide_FirstFight()
            : base(Guide_FirstFight.GUIDE_ID)
        {

            this.stepMgr.AppendGroup();
            
            //point1
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }
            
            this.stepMgr.AppendGroup();


            //0
            {
                // This is the home frame part that Guide_Fight1_3 lacks. It leads the player from
                // home to the map before the level is picked.
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
                this.stepMgr.AppendStep(step);
            }
            {
                // Colliders are narrowed to the new-map building first. The announcement wait and
                // the drag camera step then come before the 3D hand on that building.
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.e3DBuildingNewMap);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_ConditionListener step = new Step_ConditionListener {
                    conditionCheckCB = StepCommon.WaitAnnouncementFrameClose };
                this.stepMgr.AppendStep(step);
            }
            {
                // Camera drag is enabled here, and this script appends no step that disables it
                // again.
                Step_EnableDragCamera step = new Step_EnableDragCamera(true);
                this.stepMgr.AppendStep(step);
            }

            //1
            {
                Step_ShowAssistantN3DHand step_1 = new Step_ShowAssistantN3DHand();
                step_1.big_prefab = false;
                step_1.sessionId = 20010;
                step_1.mClickToDeactive = false;
                step_1.desEventId = EEventID.eClick3DBuilding;
                step_1._frame = GUIFrameID.eStageHomeFrame;
                // This 3D prompt leaves right and _name_go_stage unset. Its _name is a collider
                // object path under Home_LD_Programing, not a mesh path on an island.
                step_1._name = "Home_LD_Programing/BuildingCollider/NewMap";
                this.stepMgr.AppendStep(step_1);
            }


            //选关1102
            {
                // Colliders are reopened before the map selection frame listener, then narrowed to
                // stageColliderIdx once that listener is passed.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSelectMapFrame);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(this.stageColliderIdx);
                this.stepMgr.AppendStep(step);
            }
            {
                //show assitant n hand id:20011
                Step_ShowAssistantN3DHand step_1 = new Step_ShowAssistantN3DHand();
                step_1.big_prefab = false;
                step_1.right = true;
                step_1.sessionId = 20011;
                step_1.mClickToDeactive = false;
                step_1.desEventId = EEventID.eClick3DBuilding;
                step_1._frame = GUIFrameID.eSelectMapFrame;
                // _name_go_stage "HomeRoot" together with _frame eSelectMapFrame matches the level
                // prompt setup in Guide_Fight1_3.
                step_1._name_go_stage = "HomeRoot";
                step_1._name = this.levelPath;
                this.stepMgr.AppendStep(step_1);
            }
                   
            {
                // The PVE info wait separates the level click prompt from the play button collider
                // and prompt.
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
                // Colliders are closed after the play prompt. Nothing after this point in the
                // guide opens them again.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllClose);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_LevelClear step = new Step_LevelClear();
                // 1102 matches the level selected through stageColliderIdx and levelPath.
                // Guide_Fight1_3 uses the same structure for 1103.
                step.stage_id = 1102;
                this.stepMgr.AppendStep(step);
            }


            //3
            {
                // The sync is the final step, after the level clear step.
                Step_SyncGuideID step = new Step_SyncGuideID(Guide_FirstFight.GUIDE_ID);
                this.stepMgr.AppendStep(step);
            }
        }
    }
}
