/*
 * Carries no data; constructing it only tags the event with id 605.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SumPayAwardWellfareRemind : EventDataBase
    {
        public const int EVENT_ID = 605;

        public Event_SumPayAwardWellfareRemind():base(Event_SumPayAwardWellfareRemind.EVENT_ID)
        {
        }
    }
}
