/*
 * Field-less event payload whose constructor tags it with id 608.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SevenLoginRemind : EventDataBase
    {
        public const int EVENT_ID = 608;

        public Event_SevenLoginRemind():base(Event_SevenLoginRemind.EVENT_ID)
        {
        }
    }
}
