/*
 * Bit flags for log outputs; eAll ORs all three into 7.
 */
namespace ZensaRix.Util
{
    public enum ELogMedia : int
    {
        eNone = 0,
        eConsoleWindow = 1,
        eScreen = 2,
        eLogFile = 4,
        eAll = eConsoleWindow | eScreen | eLogFile,
    }
}
