/*
 * Outgoing socket message event that pairs a CTSObject in cts with a callback in cb that takes a
 * JsonObject.
 */
using System;
using SimpleJson;
using ZensaRix.NetWork;
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SocketSendMsg : EventDataBase
    {
        public const int EVENT_ID = 530;


        public Action<JsonObject> cb;
        public CTSObject cts;

        public Event_SocketSendMsg():base(Event_SocketSendMsg.EVENT_ID)
        {
        }

    }
}
