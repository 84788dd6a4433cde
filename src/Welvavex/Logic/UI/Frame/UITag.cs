namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Values the frames hand to card widgets.
	/// </summary>
	public static class UITag
	{
		// The level shown on an opponent's square card.
		public const int x1_0 = 1;
	}
}
