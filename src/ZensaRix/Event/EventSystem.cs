using System.Collections.Generic;
using System.Threading;

namespace ZensaRix.Event
{
    /// <summary>
    /// Events keyed by name. On the main thread DispatchEvent calls the listeners at once; from
    /// any other thread (socket, downloader) the event is queued and OnTick, called once a frame
    /// by the main loop, delivers the queue in arrival order. The main thread is the one that
    /// made the instance, and after that the one that calls OnTick.
    /// </summary>
    public class EventSystem
    {
        public delegate void EventCallback(EventBase data);

        private struct Pending
        {
            public string name;
            public EventBase data;
        }

        private static readonly object instLock = new object();
        private static EventSystem instance;

        private readonly Dictionary<string, EventCallback> listeners = new Dictionary<string, EventCallback>();
        private readonly Queue<Pending> queue = new Queue<Pending>();
        private int mainThreadId;

        private EventSystem()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public static EventSystem Instance()
        {
            lock (instLock)
            {
                if (null == instance)
                {
                    instance = new EventSystem();
                }
                return instance;
            }
        }

        public void RegistEventListener(string eventName, EventCallback cb)
        {
            lock (listeners)
            {
                EventCallback old;
                listeners.TryGetValue(eventName, out old);
                listeners[eventName] = old + cb;
            }
        }

        public void UnregistEventListener(string eventName, EventCallback cb)
        {
            lock (listeners)
            {
                EventCallback old;
                if (listeners.TryGetValue(eventName, out old))
                {
                    old -= cb;
                    if (null == old)
                    {
                        listeners.Remove(eventName);
                    }
                    else
                    {
                        listeners[eventName] = old;
                    }
                }
            }
        }

        public void DispatchEvent(string eventName, object value = null)
        {
            EventBase data = new EventBase(value);
            if (Thread.CurrentThread.ManagedThreadId != mainThreadId)
            {
                lock (queue)
                {
                    queue.Enqueue(new Pending { name = eventName, data = data });
                }
                return;
            }
            Deliver(eventName, data);
        }

        /// <summary>
        /// Takes the queued events one at a time, so events queued while delivering are handled
        /// in the same call.
        /// </summary>
        public void OnTick()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            while (true)
            {
                Pending p;
                lock (queue)
                {
                    if (0 == queue.Count)
                    {
                        return;
                    }
                    p = queue.Dequeue();
                }
                Deliver(p.name, p.data);
            }
        }

        /// <summary>
        /// Drops every listener and every queued event.
        /// </summary>
        public void ShutDown()
        {
            lock (listeners)
            {
                listeners.Clear();
            }
            lock (queue)
            {
                queue.Clear();
            }
        }

        private void Deliver(string eventName, EventBase data)
        {
            EventCallback cb;
            lock (listeners)
            {
                listeners.TryGetValue(eventName, out cb);
            }
            if (null != cb)
            {
                cb(data);
            }
        }
    }
}
