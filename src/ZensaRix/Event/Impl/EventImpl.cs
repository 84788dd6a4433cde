using System.Collections.Generic;

namespace ZensaRix.Event.Impl
{
    public class EventImpl : IEvent
    {
        private static EventImpl instance;
        private readonly Dictionary<int, Void_EventDataBase> listeners = new Dictionary<int, Void_EventDataBase>();

        public static EventImpl Inst()
        {
            if (null == instance)
            {
                instance = new EventImpl();
            }
            return instance;
        }

        public void RegisterEvent(int id, Void_EventDataBase cb)
        {
            Void_EventDataBase old;
            listeners.TryGetValue(id, out old);
            listeners[id] = old + cb;
        }

        public void UnregisterEvent(int id, Void_EventDataBase cb)
        {
            Void_EventDataBase old;
            if (!listeners.TryGetValue(id, out old))
            {
                return;
            }
            old -= cb;
            if (null == old)
            {
                listeners.Remove(id);
            }
            else
            {
                listeners[id] = old;
            }
        }

        /// <summary>
        /// The listener list is taken before the first call, so listeners added or removed by a
        /// handler take effect from the next SendEvent. A null event is dropped.
        /// </summary>
        public void SendEvent(EventDataBase eData)
        {
            if (null == eData)
            {
                return;
            }
            Void_EventDataBase cb;
            if (listeners.TryGetValue(eData.Id, out cb) && null != cb)
            {
                cb(eData);
            }
        }

        /// <summary>
        /// Drops every listener; LogicMgr.Init registers its own again after a restart.
        /// </summary>
        public void ShutDown()
        {
            listeners.Clear();
        }
    }
}
