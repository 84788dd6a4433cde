/*
 * Shop currencies as small ordinals 1 to 4, unlike the 9001-based ids in EMoneyType.
 */
namespace Welvavex.Logic.UData
{
	public enum ShopMoneyType
	{
		eGold = 1,
		eDiamond = 2,
		eArena = 3,             
		eGlory = 4             
	}
}
