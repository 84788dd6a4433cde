/*
 * Data-free event payload; its constructor only supplies id 620 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_UpdateActivityQuest : EventDataBase
    {
        public const int EVENT_ID = 620;

        public Event_UpdateActivityQuest():base(Event_UpdateActivityQuest.EVENT_ID)
        {
            
        }
    }
}
