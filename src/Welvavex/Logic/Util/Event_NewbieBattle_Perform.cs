/*
 * Field-less event payload; constructing it only supplies id 564 to the base class.
 */
namespace Welvavex.Logic.Util
{
    using ZensaRix.Event;

    public class Event_NewbieBattle_Perform : EventDataBase
    {
        public const int EVENT_ID = 564;

        public Event_NewbieBattle_Perform():base(Event_NewbieBattle_Perform.EVENT_ID)
        {
        }
    }
}
