namespace Welvavex.Logic.Data
{
	/// <summary>
	/// Days of week card left above which a player may not buy the card again.
	/// </summary>
	public enum NetWeekBuyLimit
	{
		eNormalUser = 3,
	}
}
