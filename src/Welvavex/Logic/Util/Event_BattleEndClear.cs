/*
 * Event payload with id 517; endState is static, so one value is shared by every instance.
 */
using ZensaRix.Event;
namespace Welvavex.Logic.Util
{
    public class Event_BattleEndClear : EventDataBase
    {
        public const int EVENT_ID = 517;

        public static EEvent_BattleEndState endState;
        public Event_BattleEndClear():base(Event_BattleEndClear.EVENT_ID)
        {

        }
    }
}
