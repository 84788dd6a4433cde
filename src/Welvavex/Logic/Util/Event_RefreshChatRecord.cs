using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.NetWork;

namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Event, id 642, sent by TalkData after lines were added to a channel: List holds all the
    /// channel's lines, PushList those just pushed by the server (isPush).
    /// </summary>
    public class Event_RefreshChatRecord : EventDataBase
    {
        public const int EVENT_ID = 642;

        public List<chatMessage> List;
        public bool isPush;
        public List<chatMessage> PushList;

        public Event_RefreshChatRecord() : base(Event_RefreshChatRecord.EVENT_ID)
        {
        }
    }
}
