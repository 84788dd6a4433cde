/*
 * Data-free event payload whose constructor passes id 612 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ReceiveIntelligence : EventDataBase
    {
        public const int EVENT_ID = 612;

        public Event_ReceiveIntelligence():base(Event_ReceiveIntelligence.EVENT_ID)
        {
        }
    }

}
