/*
 * Field-less event payload; the constructor tags it with id 607 and sets nothing else.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    //累计消费活动
    public class Event_TotalExpenseWellfareRemind : EventDataBase
    {

        public const int EVENT_ID = 607;

        public Event_TotalExpenseWellfareRemind():base(Event_TotalExpenseWellfareRemind.EVENT_ID)
        {
        }
    }
}
