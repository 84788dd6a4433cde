/*
 * Guide completion event; the constructor takes the guide id and stores it in guidId.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_GuideEnd : EventDataBase
    {

        public const int EVENT_ID = 578;

        public int guidId;

        public Event_GuideEnd(int aGuidId):base(Event_GuideEnd.EVENT_ID)
        {
            guidId = aGuidId;
        }
    }

}
