namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Shop tab (shop_info_ios.tab) of the island exploration packs, the shop's second tab after
    /// the diamonds (tab 1).
    /// </summary>
    public enum Genre
    {
        eIsland = 2,
    }
}
