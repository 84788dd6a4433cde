namespace ZensaRix.Time
{
    public class TimerFactory
    {
        /// <summary>
        /// Returns the shared timer service, creating it on first use.
        /// </summary>
        public static ITimer GetInstance()
        {
            return TimerImpl.Inst();
        }
    }
}
