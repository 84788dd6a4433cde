/*
 * Attack event payload: attack type, killer flag, legion id and player side, filled in by the
 * sender after construction.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;
    using Welvavex.Logic.Role.CoDef;

    public class Event_ActorAttack : EventDataBase
    {
        public EAttackType attackType;
        public bool isKiller;
        public int legionId;
        public const int EVENT_ID = 622;
        public Welvavex.Logic.CoDef.EPlayerSide playerSide;

        public Event_ActorAttack() : base(Event_ActorAttack.EVENT_ID)
        {
        }

        /// <summary>
        /// Lets the same fields travel under a different event id.
        /// </summary>
        public Event_ActorAttack(int id) : base(id)
        {
        }
    }
}
