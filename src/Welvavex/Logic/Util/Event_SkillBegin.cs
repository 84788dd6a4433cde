/*
 * Field-less event payload tagged with id 560 by its constructor.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_SkillBegin : EventDataBase
    {
        public const int EVENT_ID = 560;

        public Event_SkillBegin():base(Event_SkillBegin.EVENT_ID)
        {
        }
    }
}
