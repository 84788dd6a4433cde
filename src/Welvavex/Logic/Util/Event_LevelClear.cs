/*
 * Level clear event payload; the sender sets stageId after construction.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
	public class Event_LevelClear : EventDataBase
    {
        public const int EVENT_ID = 568;

        public int stageId;

		public Event_LevelClear():base(Event_LevelClear.EVENT_ID)
		{
		}
    }
}
