/*
 * Equipment data change event; the only constructor requires the gold amount and stores it in
 * gold.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_EquipDataChanged : EventDataBase
    {

        public const int EVENT_ID = 545;

        public int gold;

        public Event_EquipDataChanged(int gold):base(Event_EquipDataChanged.EVENT_ID)
        {
            this.gold = gold;
        }
    }
}
