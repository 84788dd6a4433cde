/*
 * Data-free event payload whose constructor tags it with id 554.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieDialogueEnd : EventDataBase
	{

		public const int EVENT_ID = 554;

		public Event_NewbieDialogueEnd():base(Event_NewbieDialogueEnd.EVENT_ID)
		{
		}
	}
}
