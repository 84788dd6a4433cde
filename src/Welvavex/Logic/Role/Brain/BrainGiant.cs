/*
 * Soldier brain with no members of its own, so every command and action chain comes unchanged from
 * BrainSoldierBase.
 */
using ZensaRix.Res;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;



namespace Welvavex.Logic.Role.Brain
{
    public class BrainGiant : BrainSoldierBase
    {
        public BrainGiant()
        {

        }

    }
}
