using System.Collections.Generic;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The chat lines of each channel, newest first, so the last line is the oldest one held
    /// (the chat screen asks the server for the page before it). Each insert sends
    /// Event_RefreshChatRecord with the channel's lines. A page that brings no line means there
    /// is no older history (GetHasData).
    /// </summary>
    public class TalkData
    {
        public enum TalkType
        {
            eNone = 0,
            eWorld = 1,
        }

        /// <summary>
        /// One line as the chat screen lists it.
        /// </summary>
        public class ChatMessageData : GridContentUserData
        {
            public int id;
            public string msg;
            public string pid;
            public string pname;
            public int plv;
            public int pvip;
            public int prole;
            public int time;
        }

        private static TalkData inst = null;

        public static TalkData GetInstance()
        {
            if (null == inst)
            {
                inst = new TalkData();
            }
            return inst;
        }

        private Dictionary<int, List<chatMessage>> chats = new Dictionary<int, List<chatMessage>>();
        private Dictionary<int, bool> hasMore = new Dictionary<int, bool>();

        public List<chatMessage> GetChatListByType(TalkType type)
        {
            List<chatMessage> list = null;
            if (!chats.TryGetValue((int)type, out list))
            {
                list = new List<chatMessage>();
                chats.Add((int)type, list);
            }
            return list;
        }

        public bool GetHasData(TalkType type)
        {
            bool more;
            return !hasMore.TryGetValue((int)type, out more) || more;
        }

        /// <summary>
        /// isPush: lines pushed by the server (new ones), not a page asked for. Lines already
        /// held (same id) are not added again.
        /// </summary>
        public void InsertChatMessage(int channel, List<chatMessage> list, bool isPush = false)
        {
            List<chatMessage> held = GetChatListByType((TalkType)channel);
            if (!isPush)
                hasMore[channel] = null != list && list.Count > 0;
            if (null != list)
            {
                foreach (chatMessage m in list)
                {
                    if (null != m && !held.Exists(x => x.id == m.id))
                        held.Add(m);
                }
            }
            held.Sort((a, b) => b.id.CompareTo(a.id));

            Event_RefreshChatRecord evt = new Event_RefreshChatRecord();
            evt.List = new List<chatMessage>(held);
            evt.isPush = isPush;
            evt.PushList = isPush && null != list ? list : new List<chatMessage>();
            IEventFactory.GetInstance().SendEvent(evt);
        }

        public void ShutDown()
        {
            chats.Clear();
            hasMore.Clear();
        }
    }
}
