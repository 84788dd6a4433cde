/*
 * Parallel guide completion event tagged 579; the constructor takes the guide id and stores it in
 * guidId.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ParallelGuideEnd : EventDataBase
    {

        public const int EVENT_ID = 579;

        public int guidId;

        public Event_ParallelGuideEnd(int aGuidId):base(Event_ParallelGuideEnd.EVENT_ID)
        {
            guidId = aGuidId;
        }
    }

}
