/*
 * Field-less event payload whose constructor just tags it with id 570.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_AppearanceEnemy : EventDataBase
    {
        public const int EVENT_ID = 570;

        public Event_AppearanceEnemy():base(Event_AppearanceEnemy.EVENT_ID)
        {
        }
    }

}
