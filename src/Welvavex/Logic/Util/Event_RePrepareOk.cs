/*
 * Carries no data; constructing it only tags the event with id 541.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_RePrepareOk : EventDataBase
    {

        public const int EVENT_ID = 541;
        public Event_RePrepareOk():base(Event_RePrepareOk.EVENT_ID)
        {
        }

    }
}
