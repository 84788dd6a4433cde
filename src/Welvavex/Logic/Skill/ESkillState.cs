/*
 * Status a skill can report, with eNone at zero as the default.
 */
namespace Welvavex.Logic.Skill
{
	public enum ESkillState
	{
		eNone = 0,
		eRunning = 1,
		eNoSkillTarget = 2,
		eOverHeating = 3,
	}
}
