/*
 * Socket response event carrying sendRoute, an empty string until the sender fills it in.
 */
using System;
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketResponseMsg : EventDataBase
    {

        public const int EVENT_ID = 533;
        public String sendRoute = string.Empty;

        public Event_SocketResponseMsg():base(Event_SocketResponseMsg.EVENT_ID)
        {
        }

    }
}
