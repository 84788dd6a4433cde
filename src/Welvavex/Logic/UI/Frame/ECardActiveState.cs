namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The look of a card in a tower (Dott) form: its blood bars, or the all-dead mark.
	/// </summary>
	public enum ECardActiveState
	{
		eBlood = 0,
		eAllDead,
	}
}
