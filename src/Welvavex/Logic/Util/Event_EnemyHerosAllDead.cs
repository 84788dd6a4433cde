/*
 * Data-free event payload; the constructor only tags it with id 597.
 */
using ZensaRix.Event;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Util
{
    public class Event_EnemyHerosAllDead : EventDataBase
    {

        public const int EVENT_ID = 597;

        public Event_EnemyHerosAllDead():base(Event_EnemyHerosAllDead.EVENT_ID)
        {
            
        }

    }
}
