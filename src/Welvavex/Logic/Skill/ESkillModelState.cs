/*
 * States a skill model can be in, with eNone at zero as default.
 */
namespace Welvavex.Logic.Skill
{
	public enum ESkillModelState
	{
		eNone = 0,
		eRunable = 1,
		eRunning = 2,
		ePause = 3,
		eStop = 4,
		eComplete = 5,
	}
}
