/*
 * Event payload with id 555 carrying two floats, x and z, set by the sender.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieMove2Target : EventDataBase
	{

		public const int EVENT_ID = 555;
		public Event_NewbieMove2Target():base(Event_NewbieMove2Target.EVENT_ID)
		{
		}

		public float x;
		public float z;
	}
}
