/*
 * Data-free event payload; its constructor only supplies id 576 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_PvpOutcomePeriod : EventDataBase
    {

        public const int EVENT_ID = 576;

        public Event_PvpOutcomePeriod():base(Event_PvpOutcomePeriod.EVENT_ID)
        {
        }
    }
}
