/*
 * Reports that a legion on a given side entered a new EFightState. The side, legion id and state
 * are all fixed by the constructor under event id 666.
 */
using ZensaRix.Event;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.Util
{
    public class Event_LegionChangeFightState : EventDataBase
    {
        public const int EVENT_ID = 666;
        public CoDef.EPlayerSide side;
        public int legionId;
        public EFightState fightState;

        public Event_LegionChangeFightState(CoDef.EPlayerSide aSide, int aLegionId, EFightState aFightState)
            : base(EVENT_ID)
        {
            side = aSide;
            legionId = aLegionId;
            fightState = aFightState;
        }
    }
}
