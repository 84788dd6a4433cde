/*
 * Data-free event payload; its constructor supplies id 621 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_LoadVipGiftList : EventDataBase
    {
        public const int EVENT_ID = 621;

        public Event_LoadVipGiftList():base(Event_LoadVipGiftList.EVENT_ID)
        {
            
        }
    }
}
