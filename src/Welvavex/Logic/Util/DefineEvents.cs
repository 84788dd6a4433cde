/*
 * Declares two gacha-related event payloads whose fields the sender fills after construction.
 */
using ZensaRix.Event;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.Util
{
    public class Event_UpdateGachaInfo : EventDataBase
    {
        public const int EVENT_ID = 624;

        /// <summary>
        /// gold1st starts at 1, unlike the other counters, which start at 0.
        /// </summary>
        public int gold1st = 1;
        public int gold_cnt;
        public int goldRecoveryTime;
        public int diamondRecoveryTime;
        public int free1st;
        public int multiple;
        /// <summary>
        /// Created empty so handlers can iterate it even when the sender adds nothing.
        /// </summary>
        public System.Collections.Generic.List<int> multiItems = new System.Collections.Generic.List<int>();

        public Event_UpdateGachaInfo()
            : base(EVENT_ID)
        {
        }
    }

    public class Event_FreeGachaTimeOut : EventDataBase
    {
        public const int EVENT_ID = 625;

        public Welvavex.Logic.UData.EGachaType type;
        public int free_count;

        public Event_FreeGachaTimeOut()
            : base(EVENT_ID)
        {
        }
    }
}
