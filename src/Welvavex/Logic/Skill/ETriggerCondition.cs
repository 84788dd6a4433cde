/*
 * Events that can trigger a skill; values skip 10 to 13, and eAttack stands apart at 999.
 */
namespace Welvavex.Logic.Skill
{
	public enum ETriggerCondition
	{
		eNone = 0,
		eNormalAttack = 1,
		eSkillAttack = 2,
		eBeAttack = 3,
		eCritical = 4,
		eBeCritical = 5,
		eDodge = 6,
		eBedodge = 7,
		eHpabove = 8,
		eHpbelow = 9,
		eKill = 14,
		eDead = 15,
		eBeHeal = 16,
		eHeal = 17,
		eAttack = 999,
	}
}
