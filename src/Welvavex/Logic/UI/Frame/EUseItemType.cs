namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// What a usable prop gives, its item_info detail_type.
	/// </summary>
	public enum EUseItemType
	{
		ePower = 1,
		eExp,
		eMoney,
		eGem,
	}
}
