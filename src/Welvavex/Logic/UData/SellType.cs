/*
 * Sellable item kinds: prop, material, fragment; eMax is 4.
 */
namespace Welvavex.Logic.UData
{
    public enum SellType
    {
		eNone = 0,
		eProp = 1,                   // 道具
		eMaterial = 2,               // 材料
		eFrag = 3,                   // 碎片
		eMax = 4,
    }
}
