/*
 * Arena data change event: the constructor sets refType and shopType, while closeFrame stays false
 * unless a sender changes it.
 */
using ZensaRix.Event;
using System;

namespace Welvavex.Logic.Util
{
    public class Event_ArenaDataChanged : EventDataBase
    {

        public const int EVENT_ID = 546;

        public int refType;

        public Boolean closeFrame = false;

        public int shopType = 1;
        
        public Event_ArenaDataChanged(int reftype, int shopType):base(Event_ArenaDataChanged.EVENT_ID)
        {
            this.shopType = shopType;
            this.refType = reftype;
        }
    }
}
