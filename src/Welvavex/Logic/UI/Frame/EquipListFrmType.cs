using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The bag tabs that EquipListFrame can open on (its treaTab): the treasure pieces and the
	/// treasures (EPlayerPackageType values).
	/// </summary>
	public enum EquipListFrmType
	{
		ePieceTabe = EPlayerPackageType.eEquipFragment,
		eActivedTabe = EPlayerPackageType.eTreasure,
	}
}
