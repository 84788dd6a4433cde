using System.Diagnostics;

namespace ZensaRix.Util
{
    /// <summary>
    /// isSingle marks the stand-alone (no server) game. The dump pair measures start-up and
    /// shutdown steps: SetDumpLastTimeNow sets the mark, each DumpLastTimeInterval logs the
    /// milliseconds since the mark and moves the mark to now.
    /// </summary>
    public static class SysUtil
    {
        public static bool isSingle = false;

        private static readonly Stopwatch watch = Stopwatch.StartNew();
        private static long lastDumpTime = 0;

        public static void SetDumpLastTimeNow()
        {
            lastDumpTime = watch.ElapsedMilliseconds;
        }

        public static void DumpLastTimeInterval(string msg)
        {
            long now = watch.ElapsedMilliseconds;
            Logger.LogMsg(msg + " : " + (now - lastDumpTime) + "ms");
            lastDumpTime = now;
        }

        /// <summary>
        /// False for null or anything int.TryParse refuses; value is then 0.
        /// </summary>
        public static bool TryParseIntValue(string str, out int value)
        {
            return int.TryParse(str, out value);
        }
    }
}
