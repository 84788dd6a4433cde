/*
 * Field-less event payload tagged with id 534 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketWriteWrong : EventDataBase
    {

        public const int EVENT_ID = 534;
        public Event_SocketWriteWrong():base(Event_SocketWriteWrong.EVENT_ID)
        {
        }
    }
}
