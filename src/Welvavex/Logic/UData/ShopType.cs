/*
 * Shop kinds, plus a struct describing one entry in a use-or-sell list.
 */
namespace Welvavex.Logic.UData
{
    public enum ShopType
    {
		eNone = 0,
		eMysterious = 1,      //杂货铺
		eFateShop ,           //命运商店
        eBlackRockShop,       //黑色魔晶商店
        eArenaShop,              //竞技商店
        eGloryShop,              //荣耀商店
		eRouletteShop,
		eMax
    }

    public struct UseAndSellData
    {
        public int id;
		public int quality;
		public int num;
		/// <summary>
		/// Holds an int, not text, unlike icon below.
		/// </summary>
		public int name;
		public int sellNum;
		public string icon;
		public SellType type;
    }
}
