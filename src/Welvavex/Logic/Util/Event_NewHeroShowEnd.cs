/*
 * Data-free event payload tagged with id 598 by its constructor.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewHeroShowEnd : EventDataBase
    {

        public const int EVENT_ID = 598;

        public Event_NewHeroShowEnd():base(Event_NewHeroShowEnd.EVENT_ID)
        {
        }

    }
}
