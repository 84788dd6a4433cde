/*
 * Field-less event payload, tagged with id 595 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CloseRestraintFrame : EventDataBase
    {

        public const int EVENT_ID = 595;

        public Event_CloseRestraintFrame():base(Event_CloseRestraintFrame.EVENT_ID)
        {

        }
    }
}
