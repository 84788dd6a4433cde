namespace ZensaRix.Util
{
    /// <summary>
    /// Static front of the logger that LoggerFactory builds. Assert logs only when the flag is
    /// false and hands the flag back, so callers can branch on it.
    /// </summary>
    public static class Logger
    {
        public static bool Assert(bool flag, string logMsg = "")
        {
            return LoggerFactory.GetInstance().Assert(flag, logMsg);
        }

        public static void LogMsg(string msg)
        {
            LoggerFactory.GetInstance().LogMsg(msg);
        }

        public static void LogWarning(string warning)
        {
            LoggerFactory.GetInstance().LogWarning(warning);
        }

        public static void LogError(string error)
        {
            LoggerFactory.GetInstance().LogError(error);
        }
    }
}
