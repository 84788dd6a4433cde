/*
 * Event payload carrying unlock_level as a string, empty until the sender fills it in; tagged with
 * id 549.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_DoNewbieByPlayerLevel : EventDataBase
    {
        public const int EVENT_ID = 549;

        public String unlock_level = string.Empty;

        public Event_DoNewbieByPlayerLevel():base(Event_DoNewbieByPlayerLevel.EVENT_ID)
        {
        }

    }
}
