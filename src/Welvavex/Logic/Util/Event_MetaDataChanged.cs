/*
 * Carries no data; constructing it only tags the event with id 577.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_MetaDataChanged : EventDataBase
    {

        public const int EVENT_ID = 577;

        public Event_MetaDataChanged():base(Event_MetaDataChanged.EVENT_ID)
		{

		}

    }

}
