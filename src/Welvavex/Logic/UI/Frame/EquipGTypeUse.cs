namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Which equipment PlayerPackageData.GetEquipNumById counts: eAllType counts every kind.
	/// </summary>
	public enum EquipGTypeUse
	{
		eAllType = 0,
	}
}
