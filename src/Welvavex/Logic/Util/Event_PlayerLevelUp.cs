/*
 * Level-up event payload with id 565; the sender sets level after construction.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_PlayerLevelUp : EventDataBase
    {
        public const int EVENT_ID = 565;

        public int level;

        public Event_PlayerLevelUp():base(Event_PlayerLevelUp.EVENT_ID)
        {
        }

    }
}
