namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Where the battle's end stands (Event_BattleEndClear.endState): eEndBegin once the battle
    /// team manager has begun ending it.
    /// </summary>
    public enum EEvent_BattleEndState
    {
        eNone,
        eEndBegin,
    }
}
