/*
 * Builds the hero evolution tutorial as a step script that forks. The shared part goes from home
 * through the army button, the card list, the card's evolve info and the drop source frame, then
 * to the stage info play button. A Step_ABTestThenGoto step is then appended, followed by two
 * sub-sequences. The B group waits for the drop source frame again, prompts the evolve update
 * button, syncs the guide ID, and ends with a Step_Goto that jumps past the A group's home
 * listener. The A group waits for the home frame. AppendStep return values tie the fork together:
 * endIdx and homeIdx become AppendStepIn targets, and curIdx becomes the goto target.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using ZensaRix.Event;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_HeroEvolve : GuideBase
    {
        /// <summary>
        /// This value is passed both to the base constructor and to Step_SyncGuideID inside the B
        /// group. It is a static field, not a constant.
        /// </summary>
        public static int GUIDE_ID = 31;

        public Guide_HeroEvolve()
            : base(Guide_HeroEvolve.GUIDE_ID)
        {
            this.stepMgr.AppendGroup();
            //point1
            {
                Step_Login2Home step = new Step_Login2Home();
                this.stepMgr.AppendStep(step);
            }

            this.stepMgr.AppendGroup();

            {
                // Colliders are opened before the home frame listener and the announcement wait,
                // and are narrowed to eHomeFrameArmy only after both.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllOpen);
                this.stepMgr.AppendStep(step);
            }

			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
                this.stepMgr.AppendStep(step);
			}
            {
                Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitAnnouncementFrameClose };
                this.stepMgr.AppendStep(step);
            }

		
			//点军队
            {
                Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eHomeFrameArmy);
                this.stepMgr.AppendStep(step);
            }
			{
				//show assitant n hand sessionId:20037
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                // This prompt is keyed to eHome2Troops on eStageHomeFrame with
                // StepCommon.HOME_BTN_ARMY as hand_root. The card list wait comes right after it.
                step_1.sessionId = 20037;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eHome2Troops;
                step_1._frameID = GUIFrameID.eStageHomeFrame;
				step_1.hand_root = StepCommon.HOME_BTN_ARMY;
                this.stepMgr.AppendStep(step_1);
			}
			
			{
				//等待卡牌列表加载
				Step_ConditionListener step = new Step_ConditionListener {conditionCheckCB = StepCommon.WaitCardListLoaded };
                this.stepMgr.AppendStep(step);
            }

			{
				// StepCommon.ExchgCardForNewbie runs once the card list has loaded and before the
				// prompt on list item 1, so that prompt follows this procedure.
				Step_Procedure step = new Step_Procedure { procedure = StepCommon.ExchgCardForNewbie };
				this.stepMgr.AppendStep(step);
			}


			//点卡牌
			{
				// List drag is switched off before the list item prompt and back on at the next
				// Step_EnableListDrag. The two steps bracket the prompt on item 1.
				Step_EnableListDrag step = new Step_EnableListDrag { name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", b = false };
                this.stepMgr.AppendStep(step);
			}
			{
				Step_ShowAssistantNShowHandOnListItem step = new Step_ShowAssistantNShowHandOnListItem();
                step.sessionId = 20038;
                // This prompt is the only one in this guide with mClickToDeactive set to true. It
                // also sets show_hand_bg to false, unlike the other prompts.
                step.mClickToDeactive = true;
                step.frameEventId = GUIFrameEventID.eCardListCardSelect;
                step.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
				step._index = 1;
				step.w = 40;
                step.h = 100;

				step.right = true;
				step.show_mode = true;
				step.z = -500;
				step.show_hand_bg = false;

                this.stepMgr.AppendStep(step);
			}

			{
				Step_EnableListDrag step = new Step_EnableListDrag { name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", b = true };
                this.stepMgr.AppendStep(step);
			}

			//点碎片界面
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eCardAttrWithEquip);
                this.stepMgr.AppendStep(step);
			}
			{
				// The eProvenance collider is set once eCardAttrWithEquip is open, before the
				// prompt on EvolveInfo/DropInfoBtn, which waits for eOperateCard_Tab.
				Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eProvenance);
				this.stepMgr.AppendStep(step);
			}
			{
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                step_1.sessionId = 20039;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eOperateCard_Tab;
                step_1._frameID = GUIFrameID.eCardAttrWithEquip;
				step_1.hand_root = "EvolveInfo/DropInfoBtn";
				step_1.right = true;
                this.stepMgr.AppendStep(step_1);
			}


			//获得途径界面
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSoulDroppedNewFrame);
				this.stepMgr.AppendStep(step);
			}
			{
				// A fixed Step_DelayTime(100) is placed between the drop source frame opening and
				// the prompt on its first way button.
				Step_DelayTime step = new Step_DelayTime(100);
				this.stepMgr.AppendStep(step);
			}
            {
                Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                step_1.sessionId = 20040;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eGoToGetCard;
                step_1._frameID = GUIFrameID.eSoulDroppedNewFrame;
				step_1.hand_root = "Show/way1/go_Btn";
                this.stepMgr.AppendStep(step_1);
			}

			//点击途径
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSelectMapFrame);
                this.stepMgr.AppendStep(step);
			}
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSelectMapFrame);
                this.stepMgr.AppendStep(step);
			}
			{
				// Once the map selection frame listeners have passed, only the play collider is
				// set. The prompt on Button/Next_button is then keyed to eSelectMapPlay in
				// ePveStageInfoFrame.
				Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eSelectMapPlay);
                this.stepMgr.AppendStep(step);
			}
			{
				Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                step_1.sessionId = 20041;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eSelectMapPlay;
                step_1._frameID = GUIFrameID.ePveStageInfoFrame;
				step_1.hand_root = "Button/Next_button";
                this.stepMgr.AppendStep(step_1);
			}
            
            {
                // Colliders are closed just before the fork. Each branch sets its own colliders
                // after this.
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllClose);
                this.stepMgr.AppendStep(step);
            }

			//判断是A组还是B组
			Step_ABTestThenGoto abTestStep = new Step_ABTestThenGoto();
			// The fork step is appended here, but its branch entries are added only at the end of
			// the constructor, once endIdx and homeIdx are known.
			this.stepMgr.AppendStep(abTestStep);

//--------------fork Begin----------------
			int curIdx = -1;
			// All three indexes start at -1 and are overwritten with AppendStep return values
			// before they are used. endIdx holds the index of the first B-group step, which is
			// where that branch begins.
			int endIdx = -1;
			// The goto is created before the B group so it can be appended at that group's end,
			// even though its target index is assigned only later.
			Step_Goto gotoStep = new Step_Goto();
			//B组
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eSoulDroppedNewFrame);
                // The B branch starts by waiting for eSoulDroppedNewFrame. The fork later pairs
                // this index with the battle win result listener.
                endIdx = this.stepMgr.AppendStep(step);
			}
			{
				Step_EnableColliders step = new Step_EnableColliders(ENewbieColliderID.eEvolveUpdateBtn);
				this.stepMgr.AppendStep(step);
			}
			{
				// The Show node of SoulDroppedNew gets _b = false during the evolve prompt. The
				// matching step with _b = true is appended after it.
				Step_EnableGoAllCollider step = new Step_EnableGoAllCollider();
				step._name = "UIRoot/Anchor/Panel/FrameNode/SoulDroppedNew(Clone)/Show";
				step._b = false;
				this.stepMgr.AppendStep(step);
			}
			//4
			{
				// The guide ID is synced only in the B branch, before the evolve confirm prompt.
				// The A branch has no sync step.
				Step_SyncGuideID step = new Step_SyncGuideID(Guide_HeroEvolve.GUIDE_ID);
	            this.stepMgr.AppendStep(step);
			}

			{
				Step_ShowAssistantNHand step_1 = new Step_ShowAssistantNHand();
                // This prompt waits for eEvolutionConfirm on eCardAttrWithEquip at
                // EvolveInfo/UpdateBtn, with show_mode true.
                step_1.sessionId = 20042;
                step_1.mClickToDeactive = false;
                step_1.frameEventId = GUIFrameEventID.eEvolutionConfirm;
                step_1._frameID = GUIFrameID.eCardAttrWithEquip;
				step_1.hand_root = "EvolveInfo/UpdateBtn";
				step_1.show_mode = true;
                this.stepMgr.AppendStep(step_1);
			}

			{
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllClose);
                this.stepMgr.AppendStep(step);
            }

			{
				// This reverses the _b = false set on the same Show node earlier in the B branch,
				// after colliders are closed.
				Step_EnableGoAllCollider step = new Step_EnableGoAllCollider();
				step._name = "UIRoot/Anchor/Panel/FrameNode/SoulDroppedNew(Clone)/Show";
				step._b = true;
				this.stepMgr.AppendStep(step);
			}
			
			{
				// This is the same gotoStep instance created before the fork. It ends the B branch
				// by jumping to curIdx.
				Step_Goto step = gotoStep;
				this.stepMgr.AppendStep(step);
			}
//--------------else-------------

//A组
			int homeIdx = -1;
			{
				Step_FrameOpenListener step = new Step_FrameOpenListener(GUIFrameID.eStageHomeFrame);
				// homeIdx marks the start of the A branch, a home frame listener that the B
				// branch's goto skips over.
				homeIdx = this.stepMgr.AppendStep(step);
			}
			{
                Step_EnableColliders step = new Step_EnableColliders(EColliderState.eAllClose);
                // curIdx is the step right after the A branch's home listener. The goto targets
                // it, so both branches finish on this eAllClose step.
                curIdx = this.stepMgr.AppendStep(step);
                // stepIdx can only be filled in here, because the target's index exists only after
                // this AppendStep call.
                gotoStep.stepIdx = curIdx;
			}
//--------------fork End-------------
			abTestStep.AppendStepIn(new Step_FrameOpenListener(GUIFrameID.eBattleWinResultFrame), endIdx);
			{
				// Two entries are added to the fork. The eBattleWinResultFrame listener is paired
				// with endIdx, the B branch. This eStgChgStart listener, filtered by OnRecvEvt, is
				// paired with homeIdx, the A branch.
				Step_EventListener step = new Step_EventListener(EEventID.eStgChgStart);
				step.onReceiveEvent = this.OnRecvEvt;
				abTestStep.AppendStepIn(step, homeIdx);
			}
        }

		/// <summary>
		/// This is the filter for the eStgChgStart listener. It ignores the event data and returns
		/// true only when StageMgr reports eStageBattle as the current stage type. Any other stage
		/// type returns false.
		/// </summary>
		private bool OnRecvEvt(EventDataBase data)
		{
			if(StageMgr.Inst().GetCurStageType() == EStageType.eStageBattle)
			{
				return true;
			}
			return false;
		}


    }
}
