/*
 * Waiting block event tagged 511; the only constructor sets both enable and showCard, so the
 * eDelayCard initializer is always replaced.
 */
using ZensaRix.Event;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Util
{
    public class Event_WaitingBlock : EventDataBase
    {
        public const int EVENT_ID = 511;

        public bool enable;

        public EEvent_WaitingBlockState showCard = EEvent_WaitingBlockState.eDelayCard;
        public Event_WaitingBlock(bool aEnable, EEvent_WaitingBlockState ashowCard):base(Event_WaitingBlock.EVENT_ID)
        {
            enable = aEnable;
            showCard = ashowCard;
        }
    }
}
