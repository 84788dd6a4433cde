namespace Welvavex.Logic.Data
{
	/// <summary>
	/// Days of month card left above which a player may not buy the card again (the JP pay frame
	/// says the same: more than 3 days).
	/// </summary>
	public enum NetMonthBuyLimit
	{
		eNormalUser = 3,
	}
}
