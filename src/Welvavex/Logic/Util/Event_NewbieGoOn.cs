/*
 * Carries no data; the constructor only tags it with id 557.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieGoOn : EventDataBase
    {

        public const int EVENT_ID = 557;

        public Event_NewbieGoOn():base(Event_NewbieGoOn.EVENT_ID)
        {
        }

    }
}
