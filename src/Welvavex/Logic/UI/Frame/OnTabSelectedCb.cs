namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Called by CommonTab with true when its tab is selected and false when it loses selection.
	/// </summary>
	public delegate bool OnTabSelectedCb(bool selected);
}
