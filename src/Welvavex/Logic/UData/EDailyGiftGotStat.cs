/*
 * Daily gift claim count, from zero to two, with eNone set to -1.
 */
namespace Welvavex.Logic.UData
{
    public enum EDailyGiftGotStat
    {
        eGotZero = 0,
        eGotOne,
        eGotTwo,
        eNone = -1,
    }
}
