/*
 * Where a gacha was opened from, its price ids and price kinds, and the gacha types.
 */
namespace Welvavex.Logic.UData
{
    public enum EFrom
    {
        eHome = 1,
        eTask,
        eBattle,
        eStrong,
    }

    /// <summary>
    /// Peep and draw members share the values 10 and 20, so each pair compares equal and cannot be
    /// told apart at run time.
    /// </summary>
    enum EGachaPriceID
    {
        ePeepPriceGold = 10,
        ePeepPriceGem = 20,
        eDrawPriceGold = 10,
        eDrawPriceGem = 20,
    }

    public enum EGachaPriceType
    {
        eNormDraw = 0,
        ePeepPrice = 1,
        eMultiDrawPrice = 2,
    }

    public enum EGachaType
    {
        eFreeGacha = 1,
        eGemGacha = 2,
        eHighlyPaid = 3,
        eCreditGacha = 4,
        eSoulBoxGacha = 5,
        eGoldTenGacha = 6,
        eGemTenGacha = 7,
    }
}
