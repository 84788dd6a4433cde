using UnityEngine;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The frame that opened RoleListForBattle: it fills each card item of the list and hears which
	/// card was picked.
	/// </summary>
	public interface RoleListFrameFreshListener
	{
		void OnFreshCardListItem(GridContentUserData userData, GameObject itemGo);

		void OnCardSelected(RoleData rd, GameObject go);
	}
}
