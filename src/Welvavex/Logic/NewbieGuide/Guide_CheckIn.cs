/*
 * Scripts the check-in reward tutorial. After a login-to-home group, the second group waits for
 * the home frame and the announcement to close. It then runs three hand prompts in a row, each
 * waiting for its own frame event: the home check-in button (eHome2DailyGift), the check-in button
 * inside the check-in frame (eCheckIn), and that frame's close button (eCloseCheckIn). Each prompt
 * is preceded by a step that enables the collider for the control it points at. Camera dragging is
 * turned on before the first prompt and off again as the last step.
 */
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 签到奖励引导
    /// </summary>
    public class Guide_CheckIn : GuideBase
    {
        /// <summary>
        /// Passed to the base constructor and to Step_SyncGuideID below.
        /// </summary>
        public static int GUIDE_ID = 26;                        // 签到奖励教学

        public Guide_CheckIn() : base(GUIDE_ID)
        {
            //歼灭第一关，5-2
            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_Login2Home());

            stepMgr.AppendGroup();

            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = (int)ZensaRix.UI.GUIFrameID.eStageHomeFrame });                         // 侦听停留在诸侯庄园，关闭了诸侯庄园UI这个事件发送的时候返回，否则阻断
            stepMgr.AppendStep(new Step_EnableColliders() { _colliderID = ENewbieColliderID.eHomeFrameCheckInBtn });

            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitAnnouncementFrameClose });// 侦听停留在诸侯庄园存在公告牌这个条件是否满足，要保证关闭过
            // Here the guide id is synced before any hand prompt, whereas the hero-draw guide
            // syncs after its draw prompt.
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));                                         // 2017.08.14 策划新增

            stepMgr.AppendStep(new Step_EnableDragCamera { b = true });
            Step_ShowAssistantNHand s7 = new Step_ShowAssistantNHand();
            s7.right = true;
            s7.sessionId = 20034;                                                               // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s7.mClickToDeactive = false;
            s7.frameEventId = ZensaRix.UI.GUIFrameEventID.eHome2DailyGift;                                                       // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s7._frameID = ZensaRix.UI.GUIFrameID.eStageHomeFrame;                                                    // 代表受这个id的UI影响
            s7.hand_root = StepCommon.HOME_BTN_CHECKIN;                                      // 找到诸侯主界面的签到按钮
            stepMgr.AppendStep(s7);

            // Waits for the check-in frame to open before any of its colliders are touched.
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = (int)ZensaRix.UI.GUIFrameID.eCheckInFrame });                        // 等待签到界面开启
            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eCheckIn });

            // 禁用最后领取了的签到
            stepMgr.AppendStep(new Step_EnableGoAllCollider { _name = "UIRoot/Anchor/Panel/FrameNode/ActivityDailyGiftFrame(Clone)/Gift", _b = false });

            // hand_root is a short name resolved under eCheckInFrame, not a full UIRoot path.
            // right is left unset on this hand and the next.
            Step_ShowAssistantNHand s10 = new Step_ShowAssistantNHand();
            s10.sessionId = 20035;                                                                          // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s10.mClickToDeactive = false;
            s10.frameEventId = ZensaRix.UI.GUIFrameEventID.eCheckIn;
            s10._frameID = ZensaRix.UI.GUIFrameID.eCheckInFrame;
            s10.hand_root =  "Btn_checkin";
            stepMgr.AppendStep(s10);

            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eCheckInClose });
            Step_ShowAssistantNHand s11 = new Step_ShowAssistantNHand();                                  // 教学最后关闭签到界面
            // With sessionId 0 there is no line; the hand waits for the close button's event.
            s11.sessionId = 0;                                                                          // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s11.mClickToDeactive = false;
            s11.frameEventId = ZensaRix.UI.GUIFrameEventID.eCloseCheckIn;
            s11._frameID = ZensaRix.UI.GUIFrameID.eCheckInFrame;
            s11.hand_root = "close_btn";
            stepMgr.AppendStep(s11);
            // Turns off the camera dragging enabled before the first prompt.
            stepMgr.AppendStep(new Step_EnableDragCamera { b = false});
        }
    }
}
