/*
 * Scripts the daily-quest tutorial. After a login-to-home group, the second group waits for
 * Step_LevelClear on the unlock_level read from feature_unlock_info row 80, then for the home
 * frame and the announcement to close. It then points a hand at the daily-quest button. Inside the
 * quest frame it locks the frame collider, the grid colliders and scroll dragging, and points at a
 * list item until eClickDailyQuestDone. It then registers two button event ids, waits for the
 * quest list to reload and locks the grid again, and syncs the guide id. It ends by pointing at
 * the close button and closing all colliders.
 */
using ZensaRix.Db;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_DailyQuest : GuideBase
    {
        /// <summary>
        /// Passed to the base constructor and to Step_SyncGuideID below.
        /// </summary>
        public static int GUIDE_ID = 24;                        // 这里取决于策划所定义给的歼灭的第几关的第几组

        public Guide_DailyQuest() : base(GUIDE_ID)
        {
            // Read once, when the guide is constructed, and then fixed into the Step_LevelClear
            // step.
            int unlock_lv = feature_unlock_info.GetDataById(80).unlock_level;           // 取功能id为80的解锁关卡
            //歼灭第一关，5-2
            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_Login2Home());

            stepMgr.AppendGroup();
            // Nothing after this step in the group runs until this stage counts as cleared.
            stepMgr.AppendStep(new Step_LevelClear { stage_id = unlock_lv});
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = (int)ZensaRix.UI.GUIFrameID.eStageHomeFrame });                         // 侦听停留在诸侯庄园，关闭了诸侯庄园UI这个事件发送的时候返回，否则阻断

            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eHomeFrameDailyQuest });
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitAnnouncementFrameClose });// 侦听停留在诸侯庄园存在公告牌这个条件是否满足，要保证关闭过
            stepMgr.AppendStep(new Step_EnableDragCamera { b = true});
            Step_ShowAssistantNHand s7 = new Step_ShowAssistantNHand();
            s7.sessionId = 20033;                                                               // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s7.mClickToDeactive = false;
            s7.frameEventId = ZensaRix.UI.GUIFrameEventID.eHome2DailyQuest;                                                          // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s7._frameID = ZensaRix.UI.GUIFrameID.eStageHomeFrame;
            s7.hand_root = StepCommon.HOME_BTN_DAILYQUEST;
            stepMgr.AppendStep(s7);                                                                  // 找到诸侯主界面的日常任务按钮

            // 第二组引导-日常任务界面
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitDailyQuestListLoaded });        // 等待日常任务列表加载完成，开始启动后续引导

            // 禁用按钮
            stepMgr.AppendStep(new Step_EnableCollider { _b = false, _name = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)" });
            // These three locks share the DailyQuestFrame path prefix, so a change to that
            // hierarchy must be made in each of them.
            stepMgr.AppendStep(new Step_EnableGoAllCollider { _b = false, _name = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid" });
            stepMgr.AppendStep(new Step_EnableAllUIDragScrollView { _b = false, _name = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid" });

            // Unlike the hero-draw list step, no _index is set, and root names a child path inside
            // each list item.
            stepMgr.AppendStep(new Step_ShowAssistantNShowHandOnListItem { root = "GameObject/root", show_mode = true, sessionId = 0, mClickToDeactive = true,        // 从列表里找出可以领取奖励的list的index
                frameEventId = GUIFrameEventID.eClickDailyQuestDone, list_name = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid"});   // 在手上显示指定某项ItemList里面的button的UI进行detect以及点击

            // 注册button的id
            stepMgr.AppendStep(new Step_EnableGUIFrameEventID { id = GUIFrameEventID.eClickDailyQuestDone});
            // Both button event ids are registered only after the list hand step has ended.
            stepMgr.AppendStep(new Step_EnableGUIFrameEventID { id = GUIFrameEventID.eDailyQuestGoTo });
      
            // 当有奖励的可领取的时候才启动 -2017.03.01
            stepMgr.AppendStep(new Step_EventListener { desEventId = EEventID.eQuestListLoaded});
            // Both the eQuestListLoaded event and the loaded condition must be met before the grid
            // colliders are disabled again on the reloaded list.
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitDailyQuestListLoaded });        // 等待日常任务列表加载完成，开始启动后续引导
            stepMgr.AppendStep(new Step_EnableGoAllCollider { _b = false, _name = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid" });
            stepMgr.AppendStep(new Step_SyncGuideID(GUIDE_ID));

            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eCloseDailyQuets});
            // The hand points at QUEST_CLOSE and waits for eCloseDailyQuest before the final step
            // runs.
            stepMgr.AppendStep(new Step_ShowHandBtnClickEventListener { frameEventId = GUIFrameEventID.eCloseDailyQuest, _frameID = ZensaRix.UI.GUIFrameID.eDailyQuestFrame, hand_root = StepCommon.QUEST_CLOSE, direction_x = true});

            // Unlike the check-in and hero-draw guides, this one ends by closing all colliders
            // rather than turning camera dragging off.
            stepMgr.AppendStep(new Step_EnableColliders { type = (int)EColliderState.eAllClose });
        }
    }
}
