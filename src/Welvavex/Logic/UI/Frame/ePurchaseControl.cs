namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// gameConfig.purchase: whether the server lets the client sell anything.
	/// </summary>
	public enum ePurchaseControl
	{
		eClose = 0,
	}
}
