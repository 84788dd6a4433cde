namespace ZensaRix.Time
{
    /// <summary>
    /// Frame times for code that must not use UnityEngine.Time directly. SysDeltaTime (ms) and
    /// SysDeltaTimeSec are the real, unscaled time of the last frame, taken from
    /// realtimeSinceStartup when TimerMono ticks the clock; they are 0 before the first tick.
    /// The C# time scale is the game's own pause/speed factor (1 normally, 0 while a skill
    /// close-up or story holds the battle); GameClock sets it and the timers that follow game
    /// time are scaled by it.
    /// </summary>
    public class Clock
    {
        private static Clock instance;

        private float lastRealtime = -1f;
        private int sysDeltaTime;
        private float sysDeltaTimeSec;
        private int cSharpTimeScale = 1;

        public static Clock GetInstance()
        {
            if (null == instance)
            {
                instance = new Clock();
            }
            return instance;
        }

        public int SysDeltaTime
        {
            get { return sysDeltaTime; }
        }

        public float SysDeltaTimeSec
        {
            get { return sysDeltaTimeSec; }
        }

        public float GetUnityDeltaTime()
        {
            return UnityEngine.Time.deltaTime;
        }

        public float GetRealtimeSinceStartup()
        {
            return UnityEngine.Time.realtimeSinceStartup;
        }

        public int GetCShapeTimeScale()
        {
            return cSharpTimeScale;
        }

        public void SetCSharpTimeScale(int scale)
        {
            cSharpTimeScale = scale;
        }

        /// <summary>
        /// Called once a frame by TimerMono.
        /// </summary>
        public void Tick()
        {
            float now = UnityEngine.Time.realtimeSinceStartup;
            if (lastRealtime < 0f || now < lastRealtime)
            {
                lastRealtime = now;
            }
            sysDeltaTimeSec = now - lastRealtime;
            sysDeltaTime = (int)(sysDeltaTimeSec * 1000f);
            lastRealtime = now;
        }
    }
}
