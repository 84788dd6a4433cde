namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The sub panels of the equipment screens that EquipStateManager switches between; buttons
	/// pass these as ints in their command. eMax closes the open panel.
	/// </summary>
	public enum EquipBranchState
	{
		None = 0,
		EStrengthening,
		EFindPeopleWear,
		EReCommnetWearEquip,
		ESynthetic,
		EFindPeopleUp,
		EFindPeopleDown,
		eMax,
	}
}
