using ZensaRix.Util;

namespace ZensaRix.Time
{
    /// <summary>
    /// Timers by id; intervals in milliseconds. Create makes a stopped timer, Start (re)starts it
    /// from zero, Stop halts it and keeps it, Remove forgets it. loop repeats the callback every
    /// interval; ignoreTimeScale runs the timer on real time instead of game time (Unity's scaled
    /// time times the C# time scale), so it keeps going while the game is paused; autoRemove
    /// forgets a one-shot timer once it has fired. Callbacks run on the main thread, in the order
    /// the timers fell due.
    /// </summary>
    public interface ITimer
    {
        void Init();
        void Shutdown();
        void Create(int interval, Void_Void cb, out int id, bool loop = false, bool ignoreTimeScale = false, bool autoRemove = true);
        void CreateAndStart(int interval, Void_Void cb, out int id, bool loop = false, bool ignoreTimeScale = false, bool autoRemove = true);
        void Start(int id);
        void Stop(int id);
        void Remove(int id);
        bool IsRunning(int id);

        /// <summary>
        /// Inside a callback: the milliseconds since that timer's previous callback (or its
        /// start), on the timer's own time.
        /// </summary>
        int GetLastCBDeltaTime();

        /// <summary>
        /// Advances all running timers and fires those that are due. TimerMono calls it every
        /// frame with the frame's game and real time.
        /// </summary>
        void Update(float gameDeltaMs, float realDeltaMs);
    }
}
