using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The kind an itemInfo carries for the server (EItemType values).
	/// </summary>
	public enum ENetItemType
	{
		eEquip = EItemType.eEquip,
	}
}
