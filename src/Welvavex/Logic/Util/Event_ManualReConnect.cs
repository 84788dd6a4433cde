/*
 * Field-less event payload whose constructor tags it with id 536.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ManualReConnect : EventDataBase
    {

        public const int EVENT_ID = 536;
        public Event_ManualReConnect():base(Event_ManualReConnect.EVENT_ID)
        {
        }
    }
}
