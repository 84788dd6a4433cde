/*
 * Hero skill variant that reuses all Event_HeroSkill fields but is tagged with id 509; SkillEnable
 * starts false.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_HeroSkillEnable : Event_HeroSkill
    {
        public const int EVENT_ID = 509;
        public Event_HeroSkillEnable():base(Event_HeroSkillEnable.EVENT_ID)
        {
            SkillEnable = false;
        }
    }
}
