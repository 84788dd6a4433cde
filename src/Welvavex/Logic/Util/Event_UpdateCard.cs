/*
 * Event payload with id 590 carrying hero_id, which the sender sets after construction.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// 设置卡牌显示的事件
    /// </summary>
    public class Event_UpdateCard : EventDataBase
    {
        public const int EVENT_ID = 590;
        public int hero_id;

        public Event_UpdateCard():base(Event_UpdateCard.EVENT_ID)
        {
        }

    }
}
