/*
 * Event payload with id 592 carrying the wave number in curWave, set by the sender.
 */
using ZensaRix.Event;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Util
{
    public class Event_LoadNextWaveEnemy : EventDataBase
    {

        public const int EVENT_ID = 592;

        public int curWave;

        public Event_LoadNextWaveEnemy() : base(Event_LoadNextWaveEnemy.EVENT_ID)
        {

        }
    }
}
