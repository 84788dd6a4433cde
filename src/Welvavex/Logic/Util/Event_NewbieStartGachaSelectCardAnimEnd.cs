/*
 * Carries no data; its constructor only tags the event with id 551.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieStartGachaSelectCardAnimEnd : EventDataBase
	{

		public const int EVENT_ID = 551;
		public Event_NewbieStartGachaSelectCardAnimEnd():base(Event_NewbieStartGachaSelectCardAnimEnd.EVENT_ID)
		{
		}

	}
}
