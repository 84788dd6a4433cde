namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The team skill id of a form; eNull is no team skill.
	/// </summary>
	public enum ECardSkill
	{
		eNull = 0,
	}
}
