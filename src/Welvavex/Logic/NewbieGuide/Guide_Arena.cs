/*
 * Defines the arena newbie guide as a fixed sequence of steps built in the constructor under
 * GUIDE_ID. The steps go into stepMgr, inherited from GuideBase, in two groups. The first group
 * holds only the login-to-home step. The second group waits for the stage home frame, the
 * announcement popup closing and home being the top frame, then syncs the guide id. It then points
 * a hand at the arena building and waits for the arena frame. After that it points at the third
 * opponent's fight button and guides the player through the formation frame to its Next button.
 * IsHomeTop is the only helper and serves as one step's condition callback.
 */
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 新手引导场景: 竞技场
    /// </summary>
    public class Guide_Arena : GuideBase
    {
        /// <summary>
        /// The same value goes to the base constructor and to Step_SyncGuideID, so both read it
        /// when the guide is constructed.
        /// </summary>
        public static int GUIDE_ID = 34;

        public Guide_Arena()
            : base(GUIDE_ID)
        {
            // AppendGroup starts a new group, so the following AppendStep calls belong to it until
            // the next AppendGroup at the start of the second group.
            stepMgr.AppendGroup();
            /**********************************************************************/
            Step_Login2Home login2HomeStep = new Step_Login2Home();
            stepMgr.AppendStep(login2HomeStep);


            stepMgr.AppendGroup();
            /**********************************************************************/
            Step_FrameOpenListener frameOpenListen = new Step_FrameOpenListener();
            frameOpenListen.destFrameId = (int)ZensaRix.UI.GUIFrameID.eStageHomeFrame;
            frameOpenListen.onDestFrameAfterActived = null;
            stepMgr.AppendStep(frameOpenListen);


            Step_EnableColliders enableColliders = new Step_EnableColliders();
            // The arena building collider is enabled before the hand step that points at it, so
            // the building can receive the click.
            enableColliders._colliderID = ENewbieColliderID.e3DBuildingArena;
            stepMgr.AppendStep(enableColliders);

           

#region 等待弹出框关闭
            Step_ConditionListener blockAnnouncementFrameCloseListener = new Step_ConditionListener();
            // The announcement check comes before IsHomeTop, so the guide waits for the popup to
            // close before testing which frame is on top.
            blockAnnouncementFrameCloseListener.conditionCheckCB = StepCommon.WaitAnnouncementFrameClose;
            stepMgr.AppendStep(blockAnnouncementFrameCloseListener);
#endregion

            Step_ConditionListener waitUIAniFinish = new Step_ConditionListener();
            waitUIAniFinish.conditionCheckCB = IsHomeTop;
            stepMgr.AppendStep(waitUIAniFinish);

            /**********************************************************************/
            Step_SyncGuideID GuideIDStep = new Step_SyncGuideID(GUIDE_ID);
            stepMgr.AppendStep(GuideIDStep);
            /**********************************************************************/
            Step_EnableDragCamera drageCamStep = new Step_EnableDragCamera();
            // Camera dragging is switched on here and switched off again by drageCamStep2 after
            // the fight button step.
            drageCamStep.b = true;
            stepMgr.AppendStep(drageCamStep);
            /**********************************************************************/
            Step_ShowAssistantN3DHand gotoArenaStep = new Step_ShowAssistantN3DHand();
            gotoArenaStep.right = false;
            gotoArenaStep.show_mode = false;
            gotoArenaStep.sessionId = 20053;
            gotoArenaStep.mClickToDeactive = false;
            // desEventId ties this step to the 3D building click event, and _name is the scene
            // path of the arena collider under the home frame.
            gotoArenaStep.desEventId = Welvavex.Logic.Util.EEventID.eClick3DBuilding;
            gotoArenaStep._frame = ZensaRix.UI.GUIFrameID.eStageHomeFrame;
            gotoArenaStep._name = "Home_LD_Programing/BuildingCollider/Arena";
            stepMgr.AppendStep(gotoArenaStep);
            /**********************************************************************/
            Step_FrameOpenListener frameOpenListen2 = new Step_FrameOpenListener();
            frameOpenListen2.destFrameId = (int)ZensaRix.UI.GUIFrameID.eArenaFrame;
            frameOpenListen2.onDestFrameAfterActived = null;
            stepMgr.AppendStep(frameOpenListen2);
            /**********************************************************************/
            Step_EnableColliders enableColliders2 = new Step_EnableColliders();
            // eArenaFight3 pairs with the hand_root "opponent3/Btn_Fight" below, so the hand
            // points at the same opponent whose collider is enabled.
            enableColliders2._colliderID = ENewbieColliderID.eArenaFight3;
            stepMgr.AppendStep(enableColliders2);

            /**********************************************************************/
            Step_ShowAssistantNHand showChallenger = new Step_ShowAssistantNHand();
            showChallenger.sessionId = 0;
            showChallenger.mClickToDeactive = false;
            // The hand is anchored through the arena frame's eFormAnchorChallenge event at the
            // path given in hand_root, relative to that frame.
            showChallenger.frameEventId = ZensaRix.UI.GUIFrameEventID.eFormAnchorChallenge;
            showChallenger._frameID = ZensaRix.UI.GUIFrameID.eArenaFrame;
            showChallenger.hand_root = "opponent3/Btn_Fight";
            stepMgr.AppendStep(showChallenger);
            /**********************************************************************/
            Step_EnableDragCamera drageCamStep2 = new Step_EnableDragCamera();
            drageCamStep2.b = false;
            stepMgr.AppendStep(drageCamStep2);

            Step_EnableColliders check_step = new Step_EnableColliders();
            check_step.type = 1;
            stepMgr.AppendStep(check_step);
            /**********************************************************************/
            Step_FrameOpenListener frameOpenListen3 = new Step_FrameOpenListener();
            // This waits until the formation editing frame is open before the collider steps touch
            // its objects.
            frameOpenListen3.destFrameId = (int)ZensaRix.UI.GUIFrameID.eEmbattleChangeFormFrame;
            frameOpenListen3.onDestFrameAfterActived = null;
            stepMgr.AppendStep(frameOpenListen3);
            /**********************************************************************/
            Step_EnableGoAllCollider step_EnableGoAllCollider = new Step_EnableGoAllCollider();
            // "(Clone)" follows Unity's naming of instantiated objects, so these paths point at
            // the spawned form. The all-collider step with _b false runs before the two
            // single-collider steps with _b true, so the later, narrower settings are not
            // overridden by it.
            step_EnableGoAllCollider._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)";
            step_EnableGoAllCollider._b = false;
            stepMgr.AppendStep(step_EnableGoAllCollider);
            /**********************************************************************/
            Step_EnableCollider step_EnableCollider = new Step_EnableCollider();
            step_EnableCollider._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)";
            step_EnableCollider._b = true;
            stepMgr.AppendStep(step_EnableCollider);

            /**********************************************************************/
            Step_EnableCollider step_EnableCollider2 = new Step_EnableCollider();
            step_EnableCollider2._b = true;
            step_EnableCollider2._name = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Next_button";
            stepMgr.AppendStep(step_EnableCollider2);
            /**********************************************************************/
            Step_ShowHandBtnClickEventListener showStart = new Step_ShowHandBtnClickEventListener();
            showStart.frameEventId = ZensaRix.UI.GUIFrameEventID.eFormationFight;
            showStart._frameID = ZensaRix.UI.GUIFrameID.eChangeFormArmy;
            // hand_root is a child name under the frame given in _frameID, and direction_x is set
            // to true for this hand.
            showStart.hand_root = "Next_button";
            showStart.direction_x = true;
            stepMgr.AppendStep(showStart);

        }

        /// <summary>
        /// Returns true only when the top frame id equals eStageHomeFrame; it serves as the
        /// waitUIAniFinish condition.
        /// </summary>
        bool IsHomeTop()
        {
            if (ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetTopFrame() == (int)ZensaRix.UI.GUIFrameID.eStageHomeFrame)
            {
                return true;
            }
            return false;
        }
    }
}
