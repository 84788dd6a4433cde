namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// strengthen streng_tye: the category the become-stronger frame opens on.
	/// </summary>
	public enum EStrengthenType
	{
		Strengthen = 1,
	}
}
