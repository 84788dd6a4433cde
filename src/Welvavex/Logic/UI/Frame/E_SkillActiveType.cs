namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// skill_info skill_type of a hero's ultimate skill, the one that gets the splash.
	/// </summary>
	public enum E_SkillActiveType
	{
		Ultimate = 1,
	}
}
