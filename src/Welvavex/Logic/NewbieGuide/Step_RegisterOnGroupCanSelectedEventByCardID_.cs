/*
 * Holds several guide steps that act once in Enter and exit in the same call. They add or remove a
 * group-selection handler chosen by card_id, move from the login stage to home, toggle a named
 * child's collider or active state inside a GUI frame, and switch list dragging. Step_SyncGuideID
 * is the exception: it sends its guide id through HomeHandler.GuideEnd and stays open until an
 * eGuideEnd event arrives, then exits.
 */
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 根据卡牌ID注册队列可选5 拖拽进队列
    /// </summary>
    public class Step_RegisterOnGroupCanSelectedEventByCardID : Step
    {
        public int card_id;
        public override void Enter()
        {
            base.Enter();
            // All three branches listen on the same eMatrixCtrlEvent_OnGroupCanNotSelected event;
            // only the StepCommon handler differs. A card_id other than 0, 350 or 433 registers
            // nothing, yet the step still exits.
            if (card_id == 0)
            {
                IEventFactory.GetInstance().RegisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanNotSelected)));
            }
            else if (card_id == 350)
            {
                IEventFactory.GetInstance().RegisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanSelectedA)));
            }
            else if (card_id == 433)
            {
                IEventFactory.GetInstance().RegisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanSelectedB)));
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

    /// <summary>
    /// 解除注册
    /// </summary>
    public class Step_UnregisterOnGroupCanSelectedEventByCardID : Step
    {
        public int card_id;
        public override void Enter()
        {
            base.Enter();
            // Must be given the same card_id as the matching register step, so that the same
            // StepCommon handler is removed from that event.
            if (card_id == 0)
            {
                IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanNotSelected)));
            }
            else if (card_id == 350)
            {
                IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanSelectedA)));
            }
            else if (card_id == 433)
            {
                IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eMatrixCtrlEvent_OnGroupCanNotSelected, (new ZensaRix.Event.Void_EventDataBase(StepCommon.OnGroupCanSelectedB)));
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

    /// <summary>
    /// 从登录场景回到主场景
    /// </summary>
    public class Step_Login2Home : Step
    {
        public ZensaRix.Util.Void_Void OnEvent;
        public override void Enter()
        {
            base.Enter();
            // The stage switch and OnEvent run only when the current stage is the login stage.
            // From any other stage the step just exits.
            if (Welvavex.Logic.Stage.StageMgr.Inst().GetCurStageType() == Welvavex.Logic.Stage.EStageType.eStageLogin)
            {
                Welvavex.Logic.Stage.StageLogin.GetInstance().NextStage(Welvavex.Logic.Stage.EStageType.eStageHome);
                // OnEvent runs right after NextStage is requested, inside the same Enter call.
                if (OnEvent != null)
                {
                    OnEvent();
                }

            }
            Exit();
        }
        public override void Exit() { base.Exit(); }

    }

    /// <summary>
    /// 设置指定名字的GameObject碰撞盒
    /// </summary>
    public class Step_EnableBtn : Step
    {
        public bool b;
        public GUIFrameID _frame;
        /// <summary>
        /// Looked up with Transform.Find under the frame root, so a nested child needs a
        /// slash-separated path such as Parent/Child.
        /// </summary>
        public string name;

        public override void Enter()
        {
            base.Enter();

            ZensaRix.UI.GUIFrame _f = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame);
            // Each failed lookup asserts with the frame id and exits, so a bad frame id or name
            // ends the step without changing anything.
            if (_f == null)
            {
                ZensaRix.Util.Logger.Assert(false, "error! can not found frameid=" + _frame.ToString());
                Exit();
                return;
            }
            if (_f.GetRoot() == null)
            {
                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " frame.GetRoot == null");
                Exit();
                return;
            }

            Transform _r = _f.GetRoot().transform;
            if (null == _r)
            {
                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " root not available!");
                Exit();
                return;
            }

            _r = _r.Find(name);
            if (null == _r)
            {
                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " can not found go = " + name);
                Exit();
                return;
            }

            // Only the BoxCollider is toggled, so the object stays visible either way.
            _r.gameObject.GetComponent<BoxCollider>().enabled = b;
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

    /// <summary>
    /// 设置指定名字的GameObject隐藏显示
    /// </summary>
    public class Step_ActiveGameObject : Step
    {
        public bool b;
        public GUIFrameID _frame;
        public string name;


        public override void Enter()
        {
            base.Enter();

            ZensaRix.UI.GUIFrame _f = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)_frame);
            if (_f == null)
            {
                ZensaRix.Util.Logger.Assert(false, "error! can not found frameid=" + _frame.ToString());
                Exit();
                return;
            }
            if (_f.GetRoot() == null)
            {

                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " frame.GetRoot == null");
                Exit();
                return;
            }

            Transform _r = _f.GetRoot().transform;
            if (null == _r)
            {
                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " root not available!");
                Exit();
                return;
            }

            _r = _r.Find(name);
            if (null == _r)
            {
                ZensaRix.Util.Logger.Assert(false, "error! frameid=" + _frame.ToString() + " can not found go = " + name);
                Exit();
                return;
            }
            // Unlike Step_EnableBtn, this hides or shows the whole object together with its
            // children.
            _r.gameObject.SetActive(b);
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

    /// <summary>
    /// 禁用列表拖动
    /// </summary>
    public class Step_EnableListDrag : Step
    {
        public bool b;
        public string name;

        public override void Enter()
        {
            base.Enter();

            // GameObject.Find searches the whole scene by name and skips inactive objects. If
            // nothing is found, the step simply exits.
            GameObject go = GameObject.Find(name);

            if (go != null)
            {
                // A UIDragCamera takes precedence. When one is present only it is toggled, and a
                // UIScrollView on the same object is left as it is.
                UIDragCamera dragCamera = go.GetComponent<UIDragCamera>();

                if (null != dragCamera)
                {
                    dragCamera.enabled = b;
                }
                else
                {
                    UIScrollView listView = go.GetComponent<UIScrollView>();
                    if (null != listView)
                    {
                        listView.enabled = b;
                    }

                }
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }

    public class Step_SyncGuideID : Step
    {
        private int guidId;
        /// <summary>
        /// The constructor is the only place guidId is set, so the id is fixed per step instance.
        /// </summary>
        public Step_SyncGuideID(int aGuidId)
        {
            guidId = aGuidId;
        }
        public override void Enter()
        {
            base.Enter();
            // The handler is registered before GuideEnd is sent, so an eGuideEnd raised while that
            // call runs still reaches OnGuideEnd.
            ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent((int)EEventID.eGuideEnd, OnGuideEnd);
            Welvavex.Logic.NetWork.HomeHandler.GuideEnd(guidId);
        }
        private void OnGuideEnd(ZensaRix.Event.EventDataBase data)
        {
            // Any eGuideEnd event ends the step; the event data is not compared with guidId. The
            // handler removes itself first so it fires only once.
            ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eGuideEnd, OnGuideEnd);
            Exit();
        }
    }
}
