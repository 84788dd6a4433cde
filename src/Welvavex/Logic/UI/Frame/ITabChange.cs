using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Told by TabTagMgr about each tab tag button as the tags are ordered.
	/// </summary>
	public interface ITabChange
	{
		void OnReOrderTag(int _id, GameObject _tabGo);
	}
}
