/*
 * Field-less event payload; the constructor passes id 544 to EventDataBase.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_PvpStageDataChanged : EventDataBase
    {

        public const int EVENT_ID = 544;

        public Event_PvpStageDataChanged():base(Event_PvpStageDataChanged.EVENT_ID)
        {
        }
    }
}
