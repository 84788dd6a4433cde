namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Which equipment screen hosts EquipStateManager's panels.
	/// </summary>
	public enum EquipMainstate
	{
		ENone = 0,
		EControl,
		EDrawingsControl,
		EMaterialControl,
		ENoneEquipControl,
	}
}
