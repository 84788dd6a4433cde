/*
 * Skill target search enums: ESearchCondition picks how targets are chosen, and ESearchTargetSide
 * picks own side or enemy.
 */
using Welvavex.Logic.Role.CoDef;
using ZensaRix.Util;

namespace Welvavex.Logic.BattleTeam
{
    //搜索目标
    public enum ESearchCondition
    {
        eNone = 0,
        eSelf = 1,
        eTarget = 2,
        eRandom = 3,
        eForceFirst = 4,
        eForceLast = 5,
        eHpFirst = 6,
        eHpLast = 7,
        eDead = 8,
        eMinDis = 9,
        eMaxDis = 10,
        eAroundSelf = 11,
        eAroundTarget = 12,
        eLastFilterTarget = 13,
        eExtra = 14,        // 沿用上一个效果的目标
        eSkilled = 15,      // 沿用技能的首批目标
    }

    /// <summary>
    /// There is no zero member, so a field left at default holds 0, which is neither eSelf nor
    /// eEnemy.
    /// </summary>
    public enum ESearchTargetSide
    {
        eSelf = 1,
        eEnemy = 2,
    }

}
