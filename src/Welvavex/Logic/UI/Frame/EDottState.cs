namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// eNone is 0, and eClear is 5.
    /// </summary>
    public enum EDottState
    {
        eNone = 0, 
        eBattle, //进入战斗
        eBox, //获取宝箱
        eGrocer, //行商
        eLose, //损失
        eClear, //卧底攻击
    }
}
