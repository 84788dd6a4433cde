namespace ZensaRix.Time
{
    /// <summary>
    /// Made by TimerFactory.GetInstance().Init(). Each frame it ticks the Clock, then the timers:
    /// game time is Unity's scaled deltaTime times the C# time scale, real time is the Clock's
    /// unscaled frame time.
    /// </summary>
    public class TimerMono : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            Clock clock = Clock.GetInstance();
            clock.Tick();
            float gameMs = UnityEngine.Time.deltaTime * 1000f * clock.GetCShapeTimeScale();
            TimerFactory.GetInstance().Update(gameMs, clock.SysDeltaTimeSec * 1000f);
        }
    }
}
