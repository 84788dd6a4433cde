/*
 * Field-less event payload; its constructor tags it with id 526.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_HeartBeatTimeOut : EventDataBase
    {

        public const int EVENT_ID = 526;
        public Event_HeartBeatTimeOut():base(Event_HeartBeatTimeOut.EVENT_ID)
        {
        }
    }
}
