namespace Welvavex.Logic.Formation.Mgr
{
    /// <summary>
    /// 有几种应用形式,pve战斗，pvp战斗，pve ui显示，pvp ui显示，玩家本地保存
    /// </summary>
    public enum EFormInfoType
    {
        /// <summary>
        /// The values run 0 to 2, so ePveForm is the default.
        /// </summary>
        ePveForm = 0,
        ePvpForm,
        ePlayer,
    }
}
