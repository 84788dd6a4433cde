/*
 * Field-less event payload; constructing it only passes id 601 to EventDataBase and sets nothing
 * else.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SignUpdateWellfareRemind : EventDataBase
    {
        public const int EVENT_ID = 601;

        public Event_SignUpdateWellfareRemind():base(Event_SignUpdateWellfareRemind.EVENT_ID)
        {
            
        }
    }
}
