/*
 * Field-less event payload tagged with id 573 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_IKown : EventDataBase
    {
        public const int EVENT_ID = 573;

        public Event_IKown():base(Event_IKown.EVENT_ID)
        {
        }
    }
}
