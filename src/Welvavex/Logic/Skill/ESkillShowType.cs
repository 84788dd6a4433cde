/*
 * How a skill is shown; values start at 1, so default 0 names no member.
 */
namespace Welvavex.Logic.Skill
{
	public enum ESkillShowType
	{
		eCloseShot = 1,
		eNoCloseShot = 2,
		eSimpleMove = 3,
	}
}
