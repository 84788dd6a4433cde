/*
 * Bit flags for log severities; eAll ORs all four into 15.
 */
namespace ZensaRix.Util
{
    public enum ELogLevel : int
    {
        eNone = 0,
        eMessage = 1,
        eWarning = 2,
        eError = 4,
        eException = 8,
        eAll = eMessage | eWarning | eError | eException,
    }
}
