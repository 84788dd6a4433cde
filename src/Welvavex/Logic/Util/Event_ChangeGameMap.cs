/*
 * Map change event: the sender sets newMapType and newMapId after constructing it with id 574.
 */
using ZensaRix.Event;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_ChangeGameMap : EventDataBase
    {
        public const int EVENT_ID = 574;
        public EMapType newMapType;
        public int newMapId;

        public Event_ChangeGameMap():base(Event_ChangeGameMap.EVENT_ID)
        {
        }

    }
}
