/*
 * Carries no data; its constructor tags the event with id 535.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketDisConnect : EventDataBase
    {

        public const int EVENT_ID = 535;
        public Event_SocketDisConnect():base(Event_SocketDisConnect.EVENT_ID)
        {
        }
    }
}
