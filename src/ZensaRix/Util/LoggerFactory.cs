namespace ZensaRix.Util
{
    /// <summary>
    /// Builds the one logger on first use. It writes to the engine console and passes every call
    /// on to the loggers registered with it.
    /// </summary>
    public static class LoggerFactory
    {
        private static readonly object sync = new object();
        private static ILoggerContainer instance;

        public static ILoggerContainer GetInstance()
        {
            lock (sync)
            {
                if (null == instance)
                {
                    instance = new LoggerImpl();
                    instance.Start();
                }
                return instance;
            }
        }
    }
}
