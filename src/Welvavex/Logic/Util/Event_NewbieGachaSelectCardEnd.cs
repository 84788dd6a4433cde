/*
 * Field-less event payload; its constructor passes id 552 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieGachaSelectCardEnd : EventDataBase
	{

		public const int EVENT_ID = 552;
		public Event_NewbieGachaSelectCardEnd():base(Event_NewbieGachaSelectCardEnd.EVENT_ID)
		{
		}
	}
}
