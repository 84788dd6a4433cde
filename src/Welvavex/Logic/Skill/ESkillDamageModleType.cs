/*
 * Kinds of skill damage model, numbered 0 to 3, with eNum right after them.
 */
namespace Welvavex.Logic.Skill
{
	public enum ESkillDamageModleType
	{
		eNone = 0,
		eNormalSkill = 1,
		eTrigger = 2,
		eStatue = 3,
		eNum = 4,		// 模型种类数
	}
}
