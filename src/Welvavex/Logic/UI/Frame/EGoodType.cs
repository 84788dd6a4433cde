
/*
 * Good kinds; 3 has no member, and eGoodTypeVIP is 4.
 */
namespace Welvavex.Logic.UI.Frame
{
    public enum EGoodType
	{
		eGoodTypeGem = 0,
		eGoodTypeGold = 1,
		eGoodTypePower = 2,
		eGoodTypeVIP = 4,
	}
}
