/*
 * Data-free event payload whose constructor passes id 525 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ConnectToServer : EventDataBase
    {
        public const int EVENT_ID = 525;
        public Event_ConnectToServer():base(Event_ConnectToServer.EVENT_ID)
        {
        }
    }
}
