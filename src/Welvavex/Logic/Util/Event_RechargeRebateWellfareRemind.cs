/*
 * Field-less event payload; its constructor passes id 606 to EventDataBase and sets nothing else.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    //每次充值后的返利活动
    public class Event_RechargeRebateWellfareRemind : EventDataBase
    {
        public const int EVENT_ID = 606;

        public Event_RechargeRebateWellfareRemind():base(Event_RechargeRebateWellfareRemind.EVENT_ID)
        {
        }
    }
}
