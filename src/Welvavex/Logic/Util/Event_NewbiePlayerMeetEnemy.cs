/*
 * Field-less event payload; constructing it only passes id 556 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbiePlayerMeetEnemy : EventDataBase
    {

        public const int EVENT_ID = 556;
        public Event_NewbiePlayerMeetEnemy():base(Event_NewbiePlayerMeetEnemy.EVENT_ID)
        {
        }

    }
}
