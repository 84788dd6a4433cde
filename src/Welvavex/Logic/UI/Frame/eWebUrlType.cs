namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// config_info ids whose game_state holds the JP law pages' web address. The code names no id for
	/// them elsewhere (18: disclaimer, 21: transfer help, 23: refund), so these two are the ids a
	/// run's config_info rows must use.
	/// </summary>
	public enum eWebUrlType
	{
		eSoftwareMoneyLaw = 19,
		eFundCloseLaw = 20,
	}
}
