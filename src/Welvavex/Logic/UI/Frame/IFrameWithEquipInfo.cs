using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// A frame that shows one hero's equipment: the equipment panels ask it for that hero and its
	/// formation slot.
	/// </summary>
	public interface IFrameWithEquipInfo
	{
		RoleData GetRoleData();

		int GetSelectedFormId();
	}
}
