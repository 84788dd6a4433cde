namespace Welvavex.Logic.Role
{
    /// <summary>
    /// 队形类型: the formation a flag keeps its members in, attacking or on the move.
    /// </summary>
    public enum ETeamFormType
    {
        eAttack = 0,
        eMove,
    }
}
