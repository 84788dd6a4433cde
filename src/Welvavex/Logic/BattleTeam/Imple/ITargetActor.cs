/*
 * Declares a callback that receives the new target Legion.
 */
using Welvavex.Logic.Role.CoDef;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public delegate void NotifyTeamOnAttack(Legion newTargetLegion);
}
