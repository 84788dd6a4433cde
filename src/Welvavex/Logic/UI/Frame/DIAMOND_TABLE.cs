namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The shop_info_ios tabs that hold the month card and the week card; the pay frames add
	/// their products to every tab's list.
	/// </summary>
	public enum DIAMOND_TABLE
	{
		eMonthCard = 2,
		eWeekCard = 3,
	}
}
