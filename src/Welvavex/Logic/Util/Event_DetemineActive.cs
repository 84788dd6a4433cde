/*
 * Field-less event payload; its constructor passes id 566 to the base class.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_DetemineActive : EventDataBase
    {
        public const int EVENT_ID = 566;

        public Event_DetemineActive():base(Event_DetemineActive.EVENT_ID)
        {
        }
    }
}
