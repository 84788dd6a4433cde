namespace Welvavex.Logic
{
    /// <summary>
    /// 关卡目标 (stage_info.goal).
    /// </summary>
    public enum EGoal
    {
        eNone = 0,
        eAttack = 1,    // 攻占
        eDefense = 2,   // 防守
        eKillBoss = 3,  // 击杀BOSS
        eDott = 4,      // 塔防
    }
}
