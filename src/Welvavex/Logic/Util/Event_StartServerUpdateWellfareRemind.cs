/*
 * Field-less event payload; its constructor supplies id 602 to EventDataBase and sets nothing
 * else.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_StartServerUpdateWellfareRemind : EventDataBase
    {
        public const int EVENT_ID = 602;

        public Event_StartServerUpdateWellfareRemind():base(Event_StartServerUpdateWellfareRemind.EVENT_ID)
        {
            
        }
    }

}
