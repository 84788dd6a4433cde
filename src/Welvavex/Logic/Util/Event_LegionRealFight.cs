/*
 * Field-less event tagged 521; FightCount is static, so one counter starting at 0 is shared by all
 * instances.
 */
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.Util
{
    public class Event_LegionRealFight : EventDataBase
    {
        public const int EVENT_ID = 521;

        public Event_LegionRealFight():base(Event_LegionRealFight.EVENT_ID)
        {
            
        }

        public static int FightCount = 0;
    }                  
}
