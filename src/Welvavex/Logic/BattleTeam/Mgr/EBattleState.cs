/*
 * Battle phase enum; eNone is 0, the default value of a field of this type.
 */
using Welvavex.Logic.Role.CoDef;
namespace Welvavex.Logic.BattleTeam.Mgr
{
    public enum EBattleState
    {
        eNone = 0,
        eEnd = 1,       //结束
        eFighting = 2,              //战斗中
        ePrepare = 3,               //战斗准么阶段
    }
}
