/*
 * Data-free event payload tagged with id 553 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieSoulListLoaded : EventDataBase
	{

		public const int EVENT_ID = 553;
		public Event_NewbieSoulListLoaded():base(Event_NewbieSoulListLoaded.EVENT_ID)
		{
		}
	}
}
