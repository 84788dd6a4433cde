/*
 * Two sides, ePlayerA 0 and ePlayerB 1; ePlayerCount, 2, counts them.
 */
namespace Welvavex.Logic.CoDef
{
    public enum EPlayerSide
    {
        ePlayerA = 0,
        ePlayerB = 1,
        ePlayerCount = 2,
    }

    public delegate void NotifyUIBarrageEndCB();

    public delegate void PrepareSoldierEndCB();
}
