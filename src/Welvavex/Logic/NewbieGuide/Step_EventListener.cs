/*
 * Guide step that registers OnEventCB for desEventId on Enter and unregisters it on Exit. Each
 * event is offered to onReceiveEvent, and the step ends on the first one it accepts.
 */
using ZensaRix.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 侦听事件：desEventId 发出且 onReceiveEvent（如有）返回 true 时结束
    /// </summary>
    public class Step_EventListener : Step
    {
        public EEventID desEventId;
        public Bool_EventDataBase onReceiveEvent;

        public Step_EventListener() { }
        public Step_EventListener(EEventID eventId)
        {
            desEventId = eventId;
        }
        public override void Enter()
        {
            base.Enter();
            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
        }
        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            base.Exit();
        }
        void OnEventCB(EventDataBase data)
        {
            // A null filter ends the step on the first event. A filter that returns false keeps
            // the step listening for the next one.
            if (null == onReceiveEvent || onReceiveEvent(data))
            {
                Exit();
            }
        }
    }
}
