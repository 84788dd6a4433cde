namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// card_list has_card: whether the player owns the hero card.
	/// </summary>
	public enum EHaveCard
	{
		eHaveCard = 1,
	}
}
