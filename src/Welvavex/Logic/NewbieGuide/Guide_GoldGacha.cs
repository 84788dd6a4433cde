/*
 * Walks a new player through a gold summon after a group that only brings them from login to home.
 * It enables camera drag, waits for the home frame and for the announcement to close, then points
 * a 3D hand at the summon building. Inside the gacha frame only the gold one-pull button responds,
 * and the hand points at it. After the card-select animation the hand points at card 1, and the
 * card update event forms the new hero into the team. The guide then syncs progress, waits for the
 * skip button, and shuts every gacha collider except the back button before pointing at close.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Event;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 金币召唤指引
    /// </summary>
    public class Guide_GoldGacha : GuideBase
    {
        /// <summary>
        /// Guide id for the gold summon guide.
        /// </summary>
        public static int GUIDE_ID = 7;

        public Guide_GoldGacha()
            : base(Guide_GoldGacha.GUIDE_ID)
        {
            // The first group holds only the login-to-home step, and the guide's own steps start
            // in the group appended next.
            this.stepMgr.AppendGroup();
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }

            this.stepMgr.AppendGroup();
            
            {
                // Drag is enabled both before and after the home frame opens. The second call
                // repeats the first.
                Step_EnableDragCamera step = new Step_EnableDragCamera(true);
                this.stepMgr.AppendStep(step);
            }
            {
                // The collider and hand steps below act on objects in the home frame, so they come
                // after this wait for it to open.
                Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
                this.stepMgr.AppendStep(step);
            }
            
            //point1
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.e3DBuildingSummon);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableDragCamera step = new Step_EnableDragCamera(true);
                this.stepMgr.AppendStep(step);
            }		
            {
                // The hand appears only after the announcement frame has closed, and by then the
                // summon building is the only enabled collider.
                Step_ConditionListener step = new Step_ConditionListener {
                    conditionCheckCB = StepCommon.WaitAnnouncementFrameClose };
                this.stepMgr.AppendStep(step);
            }		
            {
                //show assitant n hand 20006
                Step_ShowAssistantN3DHand step_1 = new Step_ShowAssistantN3DHand();
                step_1.sessionId = 20006;
                step_1.big_prefab = false;
                step_1.right = true;
                step_1.show_mode = false;
                step_1.mClickToDeactive = false;
                // This step ends on a click on a 3D building, which is found inside the home frame
                // by the scene path set two lines below.
                step_1.desEventId = EEventID.eClick3DBuilding;
                step_1._frame = GUIFrameID.eStageHomeFrame;
				step_1._name = "Home_LD/SC_Parts_Island_home/SC_island_Summon/SC_Island_Summon/polySurface2";
                this.stepMgr.AppendStep(step_1);
            }
			
			/////////////////
			//1
			{
				// The button and hand steps below name objects inside the gacha frame, so the
				// guide first waits for that frame to open.
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eGachaFrame);
                this.stepMgr.AppendStep(step);
			}
			{
				// The collider, button and hand steps wait until the gold one-pull button has
				// loaded, so they do not act on a frame that is still being built.
				Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitGoldGachaOneBtnLoaded };
				this.stepMgr.AppendStep(step);
			}
			{
                // Only the gold one-pull button is clickable. The weekly roots below are disabled
                // as well.
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eGachaGoldOneBtn);
                this.stepMgr.AppendStep(step);
            }
			{
                // Each of the three weekly roots under card 2 is turned off by name inside the
                // gacha frame. With b set to false, the button is disabled.
                Step_EnableBtn step = new Step_EnableBtn();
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
				step_1.sessionId = 20007;
				step_1.mClickToDeactive = false;
				// This hand step ends on the gacha select frame event rather than on a click on
				// the hand, since mClickToDeactive is false.
				step_1.frameEventId = GUIFrameEventID.eGachaSelect;
				step_1._frameID = GUIFrameID.eGachaFrame;
				// The hand points at card 1's one-pull button, which matches the gold collider.
				step_1.hand_root = "SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn";
                step_1.big_prefab = false;
                step_1.right = true;
                step_1.show_mode = false;
                this.stepMgr.AppendStep(step_1);
            }
            {
                // Every collider is opened again once the pull is made, before the card-select
                // animation runs.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }
				
			//2
            {
                // Card 1 becomes clickable only after the start card-select animation event
                // arrives, and not while the animation plays.
                Step_EventListener step = new Step_EventListener(EEventID.eNewbieStartGachaSelectCardAnimEnd);
                this.stepMgr.AppendStep(step);
            }
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eGachaFrameCardSelect1);
                this.stepMgr.AppendStep(step);
            }
            {
                //show assitant n hand sessionId:20008
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                step_1.sessionId = 20008;
                step_1.mClickToDeactive = false;
                // The lucky draw frame event ends this step. The hand sits on card 1, the only
                // card collider enabled just before.
                step_1.frameEventId = GUIFrameEventID.eLuckyDraw;
                step_1._frameID = GUIFrameID.eGachaFrame;
				step_1.hand_root = StepCommon.GACHA_CARD1;
                step_1.right = true;
                step_1.show_mode = false;
                this.stepMgr.AppendStep(step_1);
            }
			{
				//添加第一个英雄
				Step_EventListener step = new Step_EventListener(EEventID.eUpdateCard);
				// When the card update event arrives, the new hero is auto-formed into the team.
				step.onReceiveEvent = UICommonUtil.AutoForm;
                this.stepMgr.AppendStep(step);
			}

			//3
			{
				// Progress is saved before the skip button, the model colliders and the close
				// steps.
				Step_SyncGuideID step = new Step_SyncGuideID(Guide_GoldGacha.GUIDE_ID);
	            this.stepMgr.AppendStep(step);
			}
			{
				//检索按钮
				Step_BtnClickEventListener step = new Step_BtnClickEventListener(GUIFrameEventID.eSkipTeachingGetCard);
	            // The guide waits for the skip-teaching button click before it locks down the
	            // result view.
	            this.stepMgr.AppendStep(step);
	        }
			{
				//退出抽卡模型
				Step_EnableCapCollider step = new Step_EnableCapCollider();
				// This full scene path reaches the 3D hero model shown on card 1, and _b false
				// switches its colliders off.
				step._name = "UIRoot/Anchor/Panel/FrameNode/GachaFrame(Clone)/SubFrame2/GachaCard1/GachaCard/CardFore/3DCard(Clone)/heroShow/mode";
	            step._b = false;
	            this.stepMgr.AppendStep(step);
	        }
			{
				//退出面板
				Step_EnableGoAllCollider step = new Step_EnableGoAllCollider();
				// Every collider under the gacha frame instance is switched off. The next step
				// then turns only the back button on again, so the two must stay in this order.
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
                // This is the guide's last step, and it ends when the gacha frame closes. The
                // camera drag enabled at the start is not turned off anywhere in this guide.
                step_1.sessionId = 20009;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eFrame_Close;
                step_1._frameID = GUIFrameID.eGachaFrame;
				step_1.hand_root = StepCommon.GACHA_CLOSE;
                this.stepMgr.AppendStep(step_1);
            }
        }
    }
}
