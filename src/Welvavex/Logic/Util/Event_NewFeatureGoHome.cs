/*
 * Field-less event payload; the constructor passes id 589 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewFeatureGoHome : EventDataBase
    {

        public const int EVENT_ID = 589;

        public Event_NewFeatureGoHome():base(Event_NewFeatureGoHome.EVENT_ID)
        {

        }
    }
}
