/*
 * Scripts the hero-draw tutorial in three step groups. The first only takes the player from login
 * to the home screen. The second waits for the home frame, the announcement to close and the army
 * UI to load, then points a hand at the army button. The third works in the card list: it runs a
 * data procedure, locks list dragging and item colliders, points at one list item until eCallCard,
 * syncs the guide id, locks the list again after a reload, and ends at the close button.
 * AssistantShow is handed to the army-button hand step and re-enables that group's army collider.
 */
using ZensaRix.UI;
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 召唤武将
    /// （进入军营->弹出抽将界面->教学点击一次抽将->跳过文数显示->跳过点击查看->连续抽将教学->弹出再次抽将教学->退回城主界面）
    /// </summary>
    public class Guide_CallHero : GuideBase
    {
        /// <summary>
        /// Passed to the base constructor and also to Step_SyncGuideID in the card-list group.
        /// </summary>
        public static int GUIDE_ID = 17;                        // 抽将引导

        public static int CALL_HERO_INDEX = 3;                  // 抽将武将 高速

        public Guide_CallHero() : base(GUIDE_ID)
        {
            //歼灭第一关，5-2
            stepMgr.AppendGroup();
            // The first group contains only this step.
            stepMgr.AppendStep(new Step_Login2Home());

            stepMgr.AppendGroup();

            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = (int)GUIFrameID.eStageHomeFrame });                         // 侦听停留在诸侯庄园，关闭了诸侯庄园UI这个事件发送的时候返回，否则阻断
            // Enabled before the announcement wait; AssistantShow enables the same collider again
            // later.
            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eHomeFrameArmy });
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitAnnouncementFrameClose });// 侦听停留在诸侯庄园存在公告牌这个条件是否满足，要保证关闭过
            // Camera dragging is turned on here and turned off again by the last step of the
            // guide.
            stepMgr.AppendStep(new Step_EnableDragCamera { b = true});
            stepMgr.AppendStep(new Step_EnableBtn{b = false, _frame = GUIFrameID.eStageHomeFrame , name = "Anchor_RT/QuestBtn"});       // 弥补下关闭了任务按扭
            stepMgr.AppendStep(new Step_ToggleBtnOpen() );
            // 让后继续
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitHomeArmyLoaded });                        // 侦听停留在诸侯庄园的ui是不是都被加载了
            Step_ShowAssistantNHand s7 = new Step_ShowAssistantNHand();
            s7.AssistantShowEvent = AssistantShow;                                           // 这里必须要加上一个step来重新激活去点不然不能点击      
            s7.sessionId = 21056;                                                               // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s7.mClickToDeactive = false;
            s7.frameEventId = GUIFrameEventID.eHome2Troops;                                                       // 当frame发出是动作后手掌会进行消失,None的话就是全程显示
            s7._frameID = GUIFrameID.eStageHomeFrame;                                                    // 代表受这个id的UI影响
            s7.hand_root = StepCommon.HOME_BTN_ARMY;                                      // 找到诸侯主界面左侧的军营按钮
            stepMgr.AppendStep(s7);

            // 第二组引导-卡牌界面
            stepMgr.AppendGroup();
            stepMgr.AppendStep(new Step_FrameOpenListener { destFrameId = (int)GUIFrameID.eCardListFrame});                        // 当军营界面被打开时，继续加载该step后面的step
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitCardListLoaded });        // 等待军营给加载的时候再往下走

            // Runs ExchgSoulDataForNewbie after the card list has loaded and before any list items
            // are locked.
            Step_Procedure s9 = new Step_Procedure();
            s9.procedure = StepCommon.ExchgSoulDataForNewbie;
            stepMgr.AppendStep(s9);

            // The same ScrollView path appears in five steps of this group, so a change to that
            // frame's hierarchy must be made in every one of them.
            stepMgr.AppendStep(new Step_EnableListItemColliders { _name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", _b = false });      // 注意mCAP里的itemlist必须使用可以searchtrans路径的root的childrenlist，而不能内卡牌list是全路径才可以，不然不能遍历它内部所有的widget
            stepMgr.AppendStep(new Step_EnableListDrag { name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", b = false });

            // Unlike s7, this hand has sessionId 0 and mClickToDeactive true, and it ends on
            // eCallCard.
            Step_ShowAssistantNShowHandOnListItem s10 = new Step_ShowAssistantNShowHandOnListItem();
            s10.right = true;                                                                           // 手掌的手指向右边进行右划
            s10.show_mode = true;                                                                       // true为列表模式
            s10.sessionId = 0;                                                                          // 当有序列时，序列号相同的时候被引导器所激活，当值为0的时候新手引导自动跳过,当序列号设为-1时，表示该教学会自动通过，不会去激活引导
            s10.mClickToDeactive = true;
            s10._index = 1;                                                                             // 列表的index为1或者2表示为第n项（在这指定卡牌列表里的第二项）
            s10.frameEventId = GUIFrameEventID.eCallCard;
            s10.list_name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";                 // 指卡牌列表的ItemList的字符路径
            s10.w = 40;
            s10.h = 100;
            s10.z = -500;
            s10.show_hand_bg = false;
            stepMgr.AppendStep(s10);                                                                  // 在手上显示指定某项ItemList里面的第几项button的UI进行detect以及点击
            // 此处需要同步序列号
            Step_SyncGuideID s11 = new Step_SyncGuideID(GUIDE_ID);                                     // 设定了序列则代表主引导和子引导要同步序列号
            stepMgr.AppendStep(s11);                                                                   // 以服务器给的序列号为主设定当前引导的序列号（更新）

            // A second wait for the card list, after which dragging and item colliders are
            // disabled again on the list as it is loaded at that point.
            stepMgr.AppendStep(new Step_ConditionListener { conditionCheckCB = StepCommon.WaitCardListLoaded });
            stepMgr.AppendStep(new Step_EnableListDrag { name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", b = false} );      // 开启or禁用拖拽
            stepMgr.AppendStep(new Step_EnableListItemColliders { _name = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView", _b = false});

            // 增加一个指定id的教学点
            stepMgr.AppendStep(new Step_BtnClickEventListener { frameEventId = GUIFrameEventID.eSkipTeachingGetCard });                

            // The close collider is opened before the hand points at closeBtn, so eCardList2Home
            // can be raised from it.
            stepMgr.AppendStep(new Step_EnableColliders { _colliderID = ENewbieColliderID.eCardListClose});         
            stepMgr.AppendStep(new Step_ShowHandBtnClickEventListener()
            {
                frameEventId = GUIFrameEventID.eCardList2Home,                                                             // 当指定id的button这个事件触发发送的时候启动子引导,当frame发出是动作后手掌会进行消失,None的话就是全程显示
                _frameID = GUIFrameID.eCardListFrame,                                                               // 代表受这个id的UI影响
                hand_root = "AnchorR/closeBtn",                                               // 手掌所要指的控件
                direction_x = true,                                                         // 用在button的话默认右划，x轴true&y轴false 右划，x轴false&y轴true 上划
                direction_y = false,
                show_hand_bg = false
            });

            // Reverses the camera-drag enable made in the second group.
            stepMgr.AppendStep(new Step_EnableDragCamera { b = false});
        }

        /// <summary>
        /// Builds a temporary Step_EnableColliders for eHomeFrameArmy and calls Enter directly,
        /// outside the step list.
        /// </summary>
        void AssistantShow()
        {
            Step_EnableColliders enableColliders = new Step_EnableColliders();
            enableColliders._colliderID = ENewbieColliderID.eHomeFrameArmy;
            enableColliders.Enter();
        }
    }
}
