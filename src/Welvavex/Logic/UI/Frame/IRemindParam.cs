namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// What a red-point judge is asked about (a hero, a form slot, a welfare tab, a count); each
	/// judge casts it to the kind its callers pass.
	/// </summary>
	public interface IRemindParam
	{
	}
}
