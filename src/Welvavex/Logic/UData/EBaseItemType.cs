namespace Welvavex.Logic.UData
{
	/// <summary>
	/// item_info sub_type: the kind of a prop. billing is a prop bought with real money; its id is
	/// not known here, so a run's item rows must use this number.
	/// </summary>
	public enum EBaseItemType
	{
		billing = 1,
	}
}
