/*
 * Scripts the first guided battle as one step group that runs as a sequence. Time is paused before
 * each prompt and resumed after it. A hand points first at one card, then at a second card, then
 * at skill 1, skill 3 and the team skill, with waits on battle events, energy checks and fixed
 * delays in between. CB, EnergyUpdate1 and EnergyUpdate3 are the only code here that runs outside
 * the step list. CB drives the eTime2 listener, and the two predicates gate the skill-1 and
 * skill-3 prompts. Every card-selection register step is later matched by an unregister step with
 * the same card_id.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_BattleShow : GuideBase
    {
        /// <summary>
        /// Passed to the base constructor as this guide's id. The other guides here use 1, 17, 26
        /// and 24.
        /// </summary>
        public static int GUIDE_ID = 2;

        /// <summary>
        /// Used by the register step, the hand step and the unregister step of the first card
        /// prompt. All three must use the same value so the unregister undoes that register.
        /// </summary>
        public const int TARGET_A_CARD_ID = 350;                // 高速
        /// <summary>
        /// Plays the same role as TARGET_A_CARD_ID, but for the second card prompt.
        /// </summary>
        public const int TARGET_B_CARD_ID = 433;                // 贾诩

        public Guide_BattleShow() : base(GUIDE_ID)
        {
            // This guide uses a single group, so every step below belongs to it.
            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_ChangeStage2BattleShow());
            // Waits for the battle frame to open, so the collider and selection steps that follow
            // act on its UI.
            stepMgr.AppendStep(new Step_FrameOpenListener(){destFrameId = (int)ZensaRix.UI.GUIFrameID.eStageBattleFrame});
            stepMgr.AppendStep(new Step_EnableScaleCamera(){b = false});
            stepMgr.AppendStep(new Step_EnableColliders(){type = (int)EColliderState.eAllClose});        // 禁用界面所有控件
            // A register with no card_id, matched by the unregister at the end of this block.
            stepMgr.AppendStep(new Step_RegisterOnGroupCanSelectedEventByCardID());
            // CB both pauses time and raises Event_Time2, so the listener below only advances
            // after the 1800 ms. This pause is why no PauseTime(true) step comes before card A's
            // prompt, while one does come before card B's.
            stepMgr.AppendStep(new Step_Timer { interval = 1800, CB = CB} );                // 设了时间1.8s，1.8s后计时器回调CB
            stepMgr.AppendStep(new Step_EventListener() { desEventId = EEventID.eTime2 });  // 当时间到1.8s这个点时定时器会发出事件
            stepMgr.AppendStep(new Step_UnregisterOnGroupCanSelectedEventByCardID());

            stepMgr.AppendStep(new Step_RegisterOnGroupCanSelectedEventByCardID() { card_id = TARGET_A_CARD_ID });           // 教学-【高速】这个英雄的空白部分可以进行UI点击
            // The hand is tied to card A and to eSelectEnemy. With mClickToDeactive false, a plain
            // click does not dismiss it.
            stepMgr.AppendStep(new Step_ShowAssistantN3DHandByCardID()
            {
                right = false,                                                                                          // 手掌的手指向左边进行下划
                show_mode = false,                                                                                      // false经典指点模式（一个手去指定一个位置），true为敌人模式
                SessionId = 19990,                                                                                      // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
                mClickToDeactive = false,
                card_id = TARGET_A_CARD_ID,
                desEventId = EEventID.eSelectEnemy
            });
            // Resumes the time that CB paused.
            stepMgr.AppendStep(new Step_PauseTime {timePauseOrRun = false});
            stepMgr.AppendStep(new Step_UnregisterOnGroupCanSelectedEventByCardID { card_id = TARGET_A_CARD_ID });
            // Re-registers with no card_id once card A's registration is removed. The matching
            // unregister comes just before card B's block.
            stepMgr.AppendStep(new Step_RegisterOnGroupCanSelectedEventByCardID());      // 不在锁集合之内的除了教学英雄都禁止可选


            // Waits for a death in battle, then gives 1000 ms before time is paused for the second
            // prompt.
            stepMgr.AppendStep(new Step_EventListener() { desEventId = EEventID.eDeadOnBattle });
            stepMgr.AppendStep(new Step_DelayTime { delayTime = 1000});                  // 延迟

            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = true });

            // 启动第二个新手引导
            stepMgr.AppendStep(new Step_UnregisterOnGroupCanSelectedEventByCardID());
            // Card B repeats card A's register, hand, resume and unregister pattern, with its own
            // card id and session 19991.
            stepMgr.AppendStep(new Step_RegisterOnGroupCanSelectedEventByCardID() { card_id = TARGET_B_CARD_ID });
            stepMgr.AppendStep(new Step_ShowAssistantN3DHandByCardID()
            {
                right = false,                                                                                          
                show_mode = false,                                                                                      
                SessionId = 19991,                                                                                      
                mClickToDeactive = false,
                card_id = TARGET_B_CARD_ID,
                desEventId = EEventID.eSelectEnemy                          
            });
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = false });
            stepMgr.AppendStep(new Step_UnregisterOnGroupCanSelectedEventByCardID { card_id = TARGET_B_CARD_ID });
            stepMgr.AppendStep(new Step_RegisterOnGroupCanSelectedEventByCardID());      
            
            // EnergyUpdate1 accepts only legion 1 of ePlayerA. For example, legion 3 on ePlayerA,
            // or legion 1 on the other side, returns false.
            Step_EventListener s6 = new Step_EventListener();                                // 当遇到eEnergyUpdate这个事件且满足条件的时候，会继续执行下步
            s6.desEventId = EEventID.eEnergyUpdate;
            s6.onReceiveEvent = EnergyUpdate1;
            stepMgr.AppendStep(s6);

            // 处理第三个教学
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = true });
            // Only the Skill1 collider is opened, and screen drag is turned off while the hand
            // points at it.
            stepMgr.AppendStep(new Step_EnableColliders() { _colliderID = ENewbieColliderID.eBattleMainUISkill1 });
            stepMgr.AppendStep(new Step_EnableScreenDrag { enable = false});
            // With frameEventId eNone, the s7 hand stays visible for the whole step rather than
            // hiding on a frame event.
            Step_ShowAssistantNHand s7 = new Step_ShowAssistantNHand();
            s7.right = true;                                                                                        // 手掌的手指向右边进行上划
            s7.sessionId = 20000;                                                                                   // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s7.mClickToDeactive = false;
            s7.frameEventId = ZensaRix.UI.GUIFrameEventID.eNone;                                                       // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s7._frameID = ZensaRix.UI.GUIFrameID.eStageBattleFrame;                                                    // 代表受这个id的UI影响
            s7.hand_root =  StepCommon.BATTLE_SKILL1;                                      // 战法按钮
            stepMgr.AppendStep(s7);

            // All colliders are closed again before time resumes, so no other control can be
            // tapped while the skill plays out until eEnemySkillEnd.
            stepMgr.AppendStep(new Step_EnableColliders { type = (int)EColliderState.eAllClose} );        // 禁用界面所有控件
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = false});
            stepMgr.AppendStep(new Step_EventListener() { desEventId = EEventID.eEnemySkillEnd });         // 等待技能结束

            // Cartoon
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = true });
            // eStoryBoardNext is the only collider opened while the storyboard shows with time
            // paused.
            stepMgr.AppendStep(new Step_EnableColliders() { _colliderID = ENewbieColliderID.eStoryBoardNext });
            stepMgr.AppendStep(new Step_EnableScreenDrag { enable = false });
            stepMgr.AppendStep(new Step_ShowStoryboard { frameTransparent = true, sessionId = 4} );                                 // 出现剧情对话
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = false });
            // Same pattern as s6, but EnergyUpdate3 gates the skill-3 prompt on legion 3.
            Step_EventListener s30 = new Step_EventListener();                                // 当遇到eEnergyUpdate这个事件且满足条件的时候，会继续执行下步
            s30.desEventId = EEventID.eEnergyUpdate;
            s30.onReceiveEvent = EnergyUpdate3;
            stepMgr.AppendStep(s30);


            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = true });                                       // 暂停UI动画和战斗动作

            // 处理第三个教学
            stepMgr.AppendStep(new Step_EnableColliders() { _colliderID = ENewbieColliderID.eBattleMainUISkill3 });
            stepMgr.AppendStep(new Step_EnableScreenDrag { enable = false});
            // s9 mirrors s7, but points at BATTLE_SKILL3 with session 20001.
            Step_ShowAssistantNHand s9 = new Step_ShowAssistantNHand();
            s9.right = true;                                                                                        // 手掌的手指向右边进行上划
            s9.sessionId = 20001;                                                                                   // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s9.mClickToDeactive = false;
            s9.frameEventId = ZensaRix.UI.GUIFrameEventID.eNone;                                                       // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s9._frameID = ZensaRix.UI.GUIFrameID.eStageBattleFrame;                                                    // 代表受这个id的UI影响
            s9.hand_root = StepCommon.BATTLE_SKILL3;                                      // 战法按钮
            stepMgr.AppendStep(s9);

            stepMgr.AppendStep(new Step_EnableColliders { type = (int)EColliderState.eAllClose });        // 禁用界面所有控件

            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = false });

            // This is a fixed 9000 ms wait, not a wait on a battle event.
            stepMgr.AppendStep(new Step_DelayTime { delayTime = 9000});       // 保证第二个战法全阵亡了

            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = true });                                       // 暂停UI动画和战斗动作

            // 增加第五个教学-战阵
            stepMgr.AppendStep(new Step_EnableScreenDrag { enable = false });
            // Closing everything first and then opening the team-skill collider leaves that button
            // as the only one opened here. In the reverse order, the close-all step would run
            // last.
            stepMgr.AppendStep(new Step_EnableColliders {type = (int)EColliderState.eAllClose }); 
            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eBattleMainUITeamSkill });
            stepMgr.AppendStep(new Step_EnableScreenDrag { enable = false });
            Step_ShowAssistantNHand s12 = new Step_ShowAssistantNHand();
            s12.right = true;                                                                                        // 手掌的手指向右边进行上划
            s12.sessionId =20002;                                                                                   // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s12.mClickToDeactive = false;
            // Unlike s7 and s9, this hand hides when the frame emits eBattleTeamSkill, and it sets
            // direction_x.
            s12.frameEventId = ZensaRix.UI.GUIFrameEventID.eBattleTeamSkill;                                          // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s12._frameID = ZensaRix.UI.GUIFrameID.eStageBattleFrame;                                                   // 代表受这个id的UI影响
            s12.hand_root = StepCommon.BATTLE_TEAMSKILL;
            s12.direction_x = true;
            stepMgr.AppendStep(s12);

            stepMgr.AppendStep(new Step_EnableColliders { type = (int)EColliderState.eAllClose } );          // 直接禁用所有控件
            stepMgr.AppendStep(new Step_PauseTime { timePauseOrRun = false });

            // Matches the no-card register made after card B's prompt, so no selection
            // registration is left when the guide ends.
            stepMgr.AppendStep(new Step_UnregisterOnGroupCanSelectedEventByCardID());
        }

        /// <summary>
        /// Timer callback for the Step_Timer above. It runs outside the step list, so it pauses
        /// time and sends the event itself.
        /// </summary>
        void CB()
        {
            // A temporary step whose Enter is called directly; it is never appended to stepMgr.
            new Step_PauseTime{timePauseOrRun = true}.Enter();
            IEventFactory.GetInstance().SendEvent(new Event_Time2());                       // 当定时器到时间就会发出该事件
        }

        // 判断是不是我方1号军团进行了放开技能
        bool EnergyUpdate1(EventDataBase data)
        {
            // Returns true only for playerSide ePlayerA with legionId 1. Any other side or legion
            // returns false.
            Event_EnergyUpdate e = data as Event_EnergyUpdate;
            if(e.playerSide == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA && e.legionId == 1)          // 当检测到是我方并且足够点数触发了这个战法的时候才进行下一步
                return true;
            return false;
        }

        bool EnergyUpdate3(EventDataBase data)
        {
            // Same check as EnergyUpdate1, but for legionId 3.
            Event_EnergyUpdate e = data as Event_EnergyUpdate;
            if (e.playerSide == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA && e.legionId == 3)          // 当检测到是我方并且足够点数触发了这个战法的时候才进行下一步
                return true;
            return false;
        }
    }
}
