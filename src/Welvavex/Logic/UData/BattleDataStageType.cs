namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 战斗系统 阶段类型
    /// </summary>
    public class BattleDataStageType
    {
    }
}
