using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The kind given to an itemInfo that shows an item of the player's account (equipment, as
	/// EItemType counts it).
	/// </summary>
	public enum EGoodsType
	{
		AccountItem = EItemType.eEquip,
	}
}
