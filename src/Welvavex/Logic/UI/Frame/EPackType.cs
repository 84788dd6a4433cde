using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// A bag as the equipment list numbers its tabs: each value is the tab index that
	/// EquipListFrame registers for that bag, its EPlayerPackageType.
	/// </summary>
	public enum EPackType
	{
		epropsTabIndex = EPlayerPackageType.ePorp,
		eEquipmentTabIndex = EPlayerPackageType.eEquipment,
		eDrawingsTabIndex = EPlayerPackageType.eDrawings,
		eMaterialTabIndex = EPlayerPackageType.eMaterial,
	}
}
