/*
 * Field-less event payload; the constructor only passes id 571 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_AppearanceFriend : EventDataBase
    {
        public const int EVENT_ID = 571;

        public Event_AppearanceFriend():base(Event_AppearanceFriend.EVENT_ID)
        {
        }
    }
}
