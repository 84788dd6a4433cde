namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 战斗数据 定时器时间
    /// </summary>
    public class BattleDataTimer
    {
    }
}
