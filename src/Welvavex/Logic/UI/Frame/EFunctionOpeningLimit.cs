namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The welfare activities that double the PvP mine output, by their activity type (the number
	/// in the name), for Formula_cs.DoubleOpening.
	/// </summary>
	public enum EFunctionOpeningLimit
	{
		eVariable22 = 22,
		eVariable24 = 24,
	}
}
