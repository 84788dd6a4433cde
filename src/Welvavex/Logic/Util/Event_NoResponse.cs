/*
 * Field-less event payload tagged with id 531 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NoResponse : EventDataBase
    {

        public const int EVENT_ID = 531;

        public Event_NoResponse():base(Event_NoResponse.EVENT_ID)
        {
        }

    }
}
