/*
 * Event payload naming a clicked building in build_name, which starts as an empty string until
 * set.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_Click3DBuilding : EventDataBase
    {
        public const int EVENT_ID = 543;
        public String build_name = String.Empty;

        public Event_Click3DBuilding():base(Event_Click3DBuilding.EVENT_ID)
        {
        }
    }
}
