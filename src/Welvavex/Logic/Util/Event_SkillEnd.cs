/*
 * Three field-less skill-end events share this file: enemy skill end (562), team skill end (563)
 * and plain skill end (561). Each constructor only passes its own id.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_EnemySkillEnd : EventDataBase
    {
        public const int EVENT_ID = 562;

        public Event_EnemySkillEnd():base(Event_EnemySkillEnd.EVENT_ID)
        {
        }
    }

    public class Event_TeamSkillEnd : EventDataBase
	{
		public const int EVENT_ID = 563;

		public Event_TeamSkillEnd():base(Event_TeamSkillEnd.EVENT_ID)
		{
		}
	}

    public class Event_SkillEnd : EventDataBase
    {
        public const int EVENT_ID = 561;

        public Event_SkillEnd():base(Event_SkillEnd.EVENT_ID)
        {
        }
    }
}
