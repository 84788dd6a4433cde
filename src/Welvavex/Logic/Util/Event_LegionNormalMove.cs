/*
 * Event payload carrying a Legion in root and a display flag, both set by the sender; id 641.
 */
using ZensaRix.Event;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Util
{
    public class Event_LegionNormalMove : EventDataBase
    {
        public const int EVENT_ID = 641;

        public Legion root;
        public bool display;

        public Event_LegionNormalMove():base(Event_LegionNormalMove.EVENT_ID)
        {
        }
    }
}
