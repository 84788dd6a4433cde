namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// role_info role_type of a monster, beyond ERoleType's soldier (0), hero (1) and tower (2).
	/// </summary>
	public enum E_RoleType
	{
		Monster = 3,
	}
}
