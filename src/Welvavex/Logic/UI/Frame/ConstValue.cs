namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Constants of time.
	/// </summary>
	public static class ConstValue
	{
		public const int SECONDS_PER_DAY = 24 * 60 * 60;
	}
}
