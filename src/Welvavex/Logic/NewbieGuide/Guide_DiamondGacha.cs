/*
 * Builds the diamond summon tutorial as an ordered script of steps, which the Guide_DiamondGacha
 * constructor appends to stepMgr after passing GUIDE_ID to GuideBase. The first group holds only a
 * Step_Login2Home step. The second group runs from the home frame to the summon building, then
 * through the gem one-card button in eGachaFrame, the card pick after the selection animation
 * event, and finally the frame close prompt. The order of AppendStep calls sets the order of the
 * script, so each hand prompt comes after the frame listener, condition wait and collider setting
 * it relies on.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.Db;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 钻石召唤引导
    /// </summary>
    public class Guide_DiamondGacha : GuideBase
    {
        /// <summary>
        /// The base constructor and the Step_SyncGuideID step near the end both read this value, so
        /// they always agree. It is a mutable static field, not a constant, so changing it affects
        /// every guide constructed afterwards.
        /// </summary>
        public static int GUIDE_ID = 13;

        public Guide_DiamondGacha()
            : base(Guide_DiamondGacha.GUIDE_ID)
        {
            int nOpenGemGachaLevel = feature_unlock_info.GetDataById(11).unlock_level;

            // Every guide in these files opens with a group that holds only Step_Login2Home. All
            // the teaching steps go into the second group.
            this.stepMgr.AppendGroup();
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }

            this.stepMgr.AppendGroup();

            //2 -> 点击钻石召唤
            {
                // The home frame listener comes first, so the collider, announcement wait and 3D
                // hand steps below all follow it.
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
                this.stepMgr.AppendStep(step);
            }
            {
                // Colliders are narrowed to the summon building before the 3D hand is shown.
                // Step_EnableColliders(EColliderState.eAllOpen) further down is the next change to
                // this collider setting.
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.e3DBuildingSummon);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_ConditionListener step = new Step_ConditionListener {
                    conditionCheckCB = StepCommon.WaitAnnouncementFrameClose };
                this.stepMgr.AppendStep(step);
            }
            {
                Step_ToggleBtnOpen step = new Step_ToggleBtnOpen();
                this.stepMgr.AppendStep(step);
            }
            {
                // Passing true here is paired with Step_EnableDragCamera(false) as the very last
                // step, so this camera setting spans all the teaching steps in between.
                Step_EnableDragCamera step = new Step_EnableDragCamera(true);
                this.stepMgr.AppendStep(step);
            }		
            {
                //show assitant n hand 20018
                Step_ShowAssistantN3DHand step_1 = new Step_ShowAssistantN3DHand();
                // This prompt is tied to EEventID.eClick3DBuilding rather than a GUI frame event.
                // _name is the scene path of the summon building mesh, looked up with
                // eStageHomeFrame as _frame.
                step_1.sessionId = 20018;
                step_1.big_prefab = false;
                step_1.right = true;
                step_1.show_mode = false;
                step_1.mClickToDeactive = false;
                step_1.desEventId = EEventID.eClick3DBuilding;
                step_1._frame = GUIFrameID.eStageHomeFrame;
				step_1._name = "Home_LD/SC_Parts_Island_home/SC_island_Summon/SC_Island_Summon/polySurface2";
                this.stepMgr.AppendStep(step_1);
            }
			
			/////////////////
			//1
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eGachaFrame);
                this.stepMgr.AppendStep(step);
			}
			{
				// The condition callback used here is StepCommon.WaitGoldGachaOneBtnLoaded. The
				// collider and hand that follow target the gem one-card button under GachaCard2.
				Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitGoldGachaOneBtnLoaded };
				this.stepMgr.AppendStep(step);
			}
			{
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eGachaGemOneBtn);
                this.stepMgr.AppendStep(step);
            }
			{
                Step_EnableBtn step = new Step_EnableBtn();
				// The three Step_EnableBtn steps each pass b = false, for RootWeek1, RootWeek2 and
				// RootWeek3 under GachaCard2 in eGachaFrame. All three are appended before the
				// hand is placed on GachaCard2's OneBtn.
				step.name = "SubFrame1/SelectFrame/GachaCard2/CardBack/ratio/RootWeek1";
				step._frame = GUIFrameID.eGachaFrame;
				step.b = false;
                this.stepMgr.AppendStep(step);
			}			
            {
                Step_EnableBtn step = new Step_EnableBtn();
				step.name = "SubFrame1/SelectFrame/GachaCard2/CardBack/ratio/RootWeek2";
				step._frame = GUIFrameID.eGachaFrame;
				step.b = false;
                this.stepMgr.AppendStep(step);
            } 
            {
                Step_EnableBtn step = new Step_EnableBtn();
				step.name = "SubFrame1/SelectFrame/GachaCard2/CardBack/ratio/RootWeek3";
				step._frame = GUIFrameID.eGachaFrame;
				step.b = false;
                this.stepMgr.AppendStep(step);
            } 
			{
                //show assitant n hand
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
				// Unlike the 3D hand above, this prompt is keyed to the GUI frame event
				// eGachaSelect. Its hand_root is a path relative to eGachaFrame, not a full scene
				// path.
				step_1.sessionId = 20019;
				step_1.mClickToDeactive = false;
				step_1.frameEventId = GUIFrameEventID.eGachaSelect;
				step_1._frameID = GUIFrameID.eGachaFrame;
				step_1.hand_root = "SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn";
                step_1.big_prefab = false;
                step_1.right = false;
                step_1.show_mode = false;
                this.stepMgr.AppendStep(step_1);
            }
            {
                // Colliders are set back to eAllOpen right after the one-card prompt and before
                // the selection animation event is awaited.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }
				
			//2
            {
                // The card pick part starts on eNewbieStartGachaSelectCardAnimEnd. The
                // eGachaFrameCardSelect1 collider and the prompt on StepCommon.GACHA_CARD1 are
                // appended only after this listener.
                Step_EventListener step = new Step_EventListener(EEventID.eNewbieStartGachaSelectCardAnimEnd);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eGachaFrameCardSelect1);
                this.stepMgr.AppendStep(step);
            }
            {
                //show assitant n hand
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                step_1.sessionId = 20008;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eLuckyDraw;
                step_1._frameID = GUIFrameID.eGachaFrame;
				step_1.hand_root = StepCommon.GACHA_CARD1;
                step_1.right = true;
                step_1.show_mode = false;
                this.stepMgr.AppendStep(step_1);
            }

			//3
			{
	            // The guide ID is synced after the card pick prompt and before the skip listener
	            // and the close prompt. In this guide, the sync therefore precedes the final close
	            // steps.
	            Step_SyncGuideID step = new Step_SyncGuideID(Guide_DiamondGacha.GUIDE_ID);
	            this.stepMgr.AppendStep(step);
	        }
            {
                Step_BtnClickEventListener step = new Step_BtnClickEventListener(GUIFrameEventID.eSkipTeachingGetCard);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableCapCollider step = new Step_EnableCapCollider();
                // These two steps use absolute UIRoot paths. Each passes _b = false: first for the
                // hero model under GachaCard1 in SubFrame2, then for the whole GachaFrame clone.
                // Both come before eGachaFrameBack is set as the collider.
                step._name = "UIRoot/Anchor/Panel/FrameNode/GachaFrame(Clone)/SubFrame2/GachaCard1/GachaCard/CardFore/3DCard(Clone)/heroShow/mode";
                step._b = false;
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableGoAllCollider step = new Step_EnableGoAllCollider();
                step._name = "UIRoot/Anchor/Panel/FrameNode/GachaFrame(Clone)";
                step._b = false;
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eGachaFrameBack);
                this.stepMgr.AppendStep(step);
            }
			{
                //show assitant n hand
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                // The close prompt is keyed to eFrame_Close with StepCommon.GACHA_CLOSE as
                // hand_root. right and show_mode are not set here, so they keep
                // Step_ShowAssistantNHand's own defaults.
                step_1.sessionId = 20020;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eFrame_Close;
                step_1._frameID = GUIFrameID.eGachaFrame;
				step_1.hand_root = StepCommon.GACHA_CLOSE;
                this.stepMgr.AppendStep(step_1);
            }
            {
                // This is the last step of the guide, and it reverses the drag camera setting made
                // near the start of the second group.
                Step_EnableDragCamera step = new Step_EnableDragCamera(false);
                this.stepMgr.AppendStep(step);
            }	
			
        }
    }
}
