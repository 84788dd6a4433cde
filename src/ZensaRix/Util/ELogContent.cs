/*
 * Flag values choosing what a log entry holds; eAll is both.
 */
namespace ZensaRix.Util
{
    public enum ELogContent : int
    {
        eContent = 1,
        eCallStack = 2,
        eAll = 3,
    }
}
