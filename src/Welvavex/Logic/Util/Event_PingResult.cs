/*
 * Ping result event carrying a result type and a success flag, both set by the sender.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_PingResult : EventDataBase
    {

        public const int EVENT_ID = 537;
        public int resultType;
        public Boolean result;

        public Event_PingResult():base(Event_PingResult.EVENT_ID)
        {
        }

    }
}
