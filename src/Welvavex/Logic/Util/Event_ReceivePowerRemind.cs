/*
 * Carries no data; the constructor only tags the event with id 609.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ReceivePowerRemind : EventDataBase
    {
        public const int EVENT_ID = 609;

        public Event_ReceivePowerRemind():base(Event_ReceivePowerRemind.EVENT_ID)
        {
        }
    }
}
