/*
 * Field-less event payload; constructing it only supplies id 611.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ReceiveMail : EventDataBase
    {
        public const int EVENT_ID = 611;

        public Event_ReceiveMail():base(Event_ReceiveMail.EVENT_ID)
        {

        }
    }
}
