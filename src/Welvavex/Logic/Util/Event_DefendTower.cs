/*
 * Event payload with no fields; constructing it only tags it with id 596.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// 防御塔
    /// </summary>
    public class Event_DefendTower : EventDataBase
    {
        public const int EVENT_ID = 596;

        public Event_DefendTower():base (Event_DefendTower.EVENT_ID)
        {
        }
    }
}
