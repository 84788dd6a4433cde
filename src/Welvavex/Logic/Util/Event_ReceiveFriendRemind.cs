/*
 * Field-less event payload tagged with id 603 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ReceiveFriendRemind : EventDataBase
    {
        public const int EVENT_ID = 603;

        public Event_ReceiveFriendRemind():base(Event_ReceiveFriendRemind.EVENT_ID)
        {
        }
    }
}
