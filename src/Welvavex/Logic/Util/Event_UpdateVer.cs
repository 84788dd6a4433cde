/*
 * Version update event carrying evType, plus a static bit test, IsNeedUpdate.
 */
using ZensaRix.Event;
using Welvavex.GameLib;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_UpdateVer : EventDataBase
    {
        public const int EVENT_ID = 524;

        public int evType;

        public static Boolean IsNeedUpdate(EVerType aEvType, int eT)
        {
            int v = (int)aEvType;
            // Example: v 4 and eT 6 give 6 & 4 = 4, so false; eT 3 gives 0, so true.
            if ((eT & v) == v)
            {
                return false;
            }

            return true;
        }

        public Event_UpdateVer():base(Event_UpdateVer.EVENT_ID)
        {
        }
    }
}
