/*
 * Sweep settlement event; the only constructor requires isError, so its default of true is always
 * overwritten.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_SweepSettlenebtDataChanged : EventDataBase
    {
        public const int EVENT_ID = 547;

        public Boolean isError = true;

        public Event_SweepSettlenebtDataChanged(Boolean isError):base(Event_SweepSettlenebtDataChanged.EVENT_ID)
        {
            this.isError = isError;
        }
    }
}
