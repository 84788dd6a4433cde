/*
 * Data-free event payload; the constructor only passes id 572 to the base class.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_StageBattlePerformEnd : EventDataBase
    {

        public const int EVENT_ID = 572;

        public Event_StageBattlePerformEnd():base(Event_StageBattlePerformEnd.EVENT_ID)
        {
        }

    }
}
