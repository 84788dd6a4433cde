/*
 * Carries the data for a passive skill trigger, storing the trigger condition enum as an int.
 */
using ZensaRix.Event;
using System.Collections.Generic;
using Welvavex.Logic.Skill;
using Welvavex.Logic.BattleTeam;
namespace Welvavex.Logic.Util
{
    public class Event_PassiveSkillTrigger : EventDataBase
    {
        public const int EVENT_ID = 668;
        public int condition;
        public object heroLegion;
        public ILegion targetLegion;
        public List<object> targets;

        /// <summary>
        /// hLe goes to targetLegion and heroLe to heroLegion; target and heroLe default to null.
        /// </summary>
        public Event_PassiveSkillTrigger(Welvavex.Logic.Skill.ETriggerCondition state, ILegion hLe , List<object> target = null , object heroLe = null)
            : base(EVENT_ID)
        {
            this.condition = (int)state;
            this.targetLegion = hLe;
            this.targets = target;
            this.heroLegion = heroLe; 
        }
    }
}
