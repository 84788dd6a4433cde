/*
 * Main skill slots: normal attack, normal skill, three passives, and super skill.
 */
namespace Welvavex.Logic.Skill
{
	public enum ESkillMainType
	{
		eNone = 0,
		eNormalAttack = 1,
		eNormalSkill = 2,
		ePassiveSkill_1 = 3,
		ePassiveSkill_2 = 4,
		ePassiveSkill_3 = 5,
		eSuperSkill = 6,
	}
}
