/*
 * Carries no data; constructing it only tags it with event id 567.
 */
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.Util
{
    public class Event_BattleWinOkButtonEnable : EventDataBase
    {
        public const int EVENT_ID = 567;

        public Event_BattleWinOkButtonEnable():base(Event_BattleWinOkButtonEnable.EVENT_ID)
        {
        }
    }

}
