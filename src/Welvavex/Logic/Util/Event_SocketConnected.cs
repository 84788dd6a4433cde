/*
 * Field-less event payload; constructing it only supplies id 528.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketConnected : EventDataBase
    {
        public const int EVENT_ID = 528;
        public Event_SocketConnected():base(Event_SocketConnected.EVENT_ID)
        {
        }
    }
}
