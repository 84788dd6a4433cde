/*
 * Data-free event payload whose constructor passes id 529 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketConnectFailed : EventDataBase
    {

        public const int EVENT_ID = 529;

        public Event_SocketConnectFailed():base(Event_SocketConnectFailed.EVENT_ID)
        {
        }
    }
}
