/*
 * Carries no data; the constructor tags the event with id 604 and sets nothing else.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SinglePayAwardWellfareRemind : EventDataBase
    {
        public const int EVENT_ID = 604;

        public Event_SinglePayAwardWellfareRemind():base(Event_SinglePayAwardWellfareRemind.EVENT_ID)
        {
        }
    }
}
