/*
 * Field-less event payload whose constructor tags it with id 527.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_PollFailed : EventDataBase
    {

        public const int EVENT_ID = 527;
        public Event_PollFailed():base(Event_PollFailed.EVENT_ID)
        {
        }
    }
}
