namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The JP buyer's age group (PaymentData.Age_group), as the number in the name.
	/// </summary>
	public enum eAgeGroup
	{
		group_0 = 0,
		group_3 = 3,
	}
}
