using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.Time
{
    /// <summary>
    /// The timer service behind TimerFactory. Any thread may create, start, stop or remove a
    /// timer; callbacks run only inside Update, which TimerMono calls on the main thread. Ids
    /// start at 1 and are never reused, so an unset id (0 or -1) names no timer.
    /// </summary>
    public class TimerImpl : ITimer
    {
        private class Item
        {
            public int id;
            public int interval;
            public Void_Void cb;
            public bool loop;
            public bool ignoreTimeScale;
            public bool autoRemove;
            public bool running;
            public float elapsed;
            public float sinceLastCB;
        }

        private static TimerImpl instance;
        private static readonly object instLock = new object();

        private readonly object sync = new object();
        private readonly Dictionary<int, Item> timers = new Dictionary<int, Item>();
        private int nextId = 1;
        private int lastCBDeltaTime;
        private TimerMono driver;

        public static TimerImpl Inst()
        {
            lock (instLock)
            {
                if (null == instance)
                {
                    instance = new TimerImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the object whose Update ticks the clock and the timers; it survives scene loads.
        /// Calling it again keeps the one already made.
        /// </summary>
        public void Init()
        {
            if (null != driver)
            {
                return;
            }
            UnityEngine.GameObject go = new UnityEngine.GameObject("TimerMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<TimerMono>();
        }

        /// <summary>
        /// Forgets every timer. The ticking object stays, so timers made after this still run.
        /// </summary>
        public void Shutdown()
        {
            lock (sync)
            {
                timers.Clear();
            }
        }

        public void Create(int interval, Void_Void cb, out int id, bool loop = false, bool ignoreTimeScale = false, bool autoRemove = true)
        {
            lock (sync)
            {
                id = nextId++;
                Item t = new Item();
                t.id = id;
                t.interval = interval;
                t.cb = cb;
                t.loop = loop;
                t.ignoreTimeScale = ignoreTimeScale;
                t.autoRemove = autoRemove;
                timers.Add(id, t);
            }
        }

        public void CreateAndStart(int interval, Void_Void cb, out int id, bool loop = false, bool ignoreTimeScale = false, bool autoRemove = true)
        {
            Create(interval, cb, out id, loop, ignoreTimeScale, autoRemove);
            Start(id);
        }

        public void Start(int id)
        {
            lock (sync)
            {
                Item t;
                if (timers.TryGetValue(id, out t))
                {
                    t.running = true;
                    t.elapsed = 0f;
                    t.sinceLastCB = 0f;
                }
            }
        }

        public void Stop(int id)
        {
            lock (sync)
            {
                Item t;
                if (timers.TryGetValue(id, out t))
                {
                    t.running = false;
                }
            }
        }

        public void Remove(int id)
        {
            lock (sync)
            {
                timers.Remove(id);
            }
        }

        public bool IsRunning(int id)
        {
            lock (sync)
            {
                Item t;
                return timers.TryGetValue(id, out t) && t.running;
            }
        }

        public int GetLastCBDeltaTime()
        {
            return lastCBDeltaTime;
        }

        public void Update(float gameDeltaMs, float realDeltaMs)
        {
            List<Item> due = new List<Item>();
            lock (sync)
            {
                foreach (Item t in timers.Values)
                {
                    if (!t.running)
                    {
                        continue;
                    }
                    float d = t.ignoreTimeScale ? realDeltaMs : gameDeltaMs;
                    t.elapsed += d;
                    t.sinceLastCB += d;
                    if (t.elapsed >= t.interval)
                    {
                        due.Add(t);
                    }
                }
            }
            // The timer that fell due first has run over its interval the most; equal ones fire
            // in the order they were made.
            due.Sort((a, b) =>
            {
                int c = (b.elapsed - b.interval).CompareTo(a.elapsed - a.interval);
                return 0 != c ? c : a.id.CompareTo(b.id);
            });
            foreach (Item t in due)
            {
                Void_Void cb;
                lock (sync)
                {
                    // A callback that ran before this one may have removed, stopped or restarted it.
                    Item cur;
                    if (!timers.TryGetValue(t.id, out cur) || cur != t || !t.running || t.elapsed < t.interval)
                    {
                        continue;
                    }
                    lastCBDeltaTime = (int)t.sinceLastCB;
                    t.sinceLastCB = 0f;
                    if (t.loop)
                    {
                        t.elapsed = t.interval > 0 ? t.elapsed % t.interval : 0f;
                    }
                    else
                    {
                        t.running = false;
                        if (t.autoRemove)
                        {
                            timers.Remove(t.id);
                        }
                    }
                    cb = t.cb;
                }
                if (null != cb)
                {
                    cb();
                }
            }
        }
    }
}
