namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// skill_info.skill_target / status_target / event_target: whom a skill is aimed at.
    /// Compared with the int columns directly.
    /// </summary>
    public static class ETargetCondition
    {
        public const int eMate = 1;     // 友方 (SkillBase: skill_target 1 is the caster's side)
        public const int eEnemy = 2;    // 敌方
    }

    /// <summary>
    /// skill_info.event_target as an enum.
    /// </summary>
    public enum ETargetType
    {
        eSKILL_TARGET_TEAM = 1,     // 友方
        eSKILL_TARGET_ENEMY = 2,
    }

    /// <summary>
    /// skill_info.event_target_condition: how trigger targets are picked.
    /// </summary>
    public enum ESkillTargetCondition
    {
        eSKILL_TARGET_NONE = 0,
        eSKILL_TARGET_FIRST = 1,            // the first targets of the skill
        eSKILL_TARGET_RANDOM_INSERT = 2,    // random targets
    }

    /// <summary>
    /// skill_info.event_trigger_condition of a trigger model.
    /// </summary>
    public enum ESkillTrigger
    {
        eTrigger_None = 0,
        eTrigger_Legion_Missing = 1,        // 军团阵亡
    }

    /// <summary>
    /// skill_info.skill_type of the skills that wait for a trigger.
    /// </summary>
    public enum ESKILL_TYPE
    {
        eSkillTypeNone = 0,
        eSkillTypeProtect = 4,          // 守护
        eSkillTypePrepareAttack = 5,    // 伏击
        eSkillTypeDefend = 6,           // 防御
    }

    /// <summary>
    /// skill_info.skill_type, compared with the int column directly.
    /// </summary>
    public static class ESkillType
    {
        public const int eSkillTypeHero = 1;    // 主角技能
        public const int PassiveSkill = 2;      // 被动技能
    }
}

namespace Welvavex.Client.Skill
{
    /// <summary>
    /// skill_info.skill_type of the skills that are used only when a target is found.
    /// </summary>
    public enum ESkillType
    {
        eActivePassive = 3,         // 主动被动
        eStatueActivePassive = 7,   // 机关主动被动
    }
}
