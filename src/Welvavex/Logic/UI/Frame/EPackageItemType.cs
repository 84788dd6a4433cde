using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Item kinds as TabCardEquipAttr compares them with a card's card_type (EItemType values;
	/// materials count as props).
	/// </summary>
	public enum EPackageItemType
	{
		eSoulCard = EItemType.eSoulCard,
		eEquip = EItemType.eEquip,
		eMaterial = EItemType.eProp,
	}
}
