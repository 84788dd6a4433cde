/*
 * Event payload with id 610 carrying stageId and mapId, both set by the sender after construction.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    //获得新的pve关卡
    public class Event_NewPveStageUnlock : EventDataBase
    {
        public const int EVENT_ID = 610;

        public int stageId;

        public int mapId;

        public Event_NewPveStageUnlock():base(Event_NewPveStageUnlock.EVENT_ID)
        {
        }
    }
}
