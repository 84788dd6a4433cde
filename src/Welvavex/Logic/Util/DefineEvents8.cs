/*
 * Declares two skill event payloads: one carrying a skill common id, the other a SkillCommonData.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.Util
{
    public class Event_SkillCreateDamage : EventDataBase
    {
        public const int EVENT_ID = 670;
        /// <summary>
        /// Starts at -1, but the constructor always replaces it with its argument.
        /// </summary>
        public int skillCommonId = -1;

        public Event_SkillCreateDamage(int skillCommonId)
            : base(EVENT_ID)
        {
            this.skillCommonId = skillCommonId;
        }
    }

    public class Event_UseTeamSkill_ASide : EventDataBase
    {
        public const int EVENT_ID = 673;
 
        public SkillCommonData commonData;

        public Event_UseTeamSkill_ASide(SkillCommonData commonData)
            : base(EVENT_ID)
        {
            this.commonData = commonData;
        }
    }
}
