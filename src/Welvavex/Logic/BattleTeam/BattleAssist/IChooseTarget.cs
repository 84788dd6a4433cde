/*
 * Target chooser. After Init, SetTeamBases takes both sides' team lists, and GetTargetId returns
 * an int id for a legion and side.
 */
using System.Collections.Generic;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam.BattleAssist
{
    public interface IChooseTarget
    {
        void Init();
        void SetTeamBases(List<TeamBase> aPlayerTeams, List<TeamBase> enemyTeams);
        int GetTargetId(int legionId, EPlayerSide side);
        void ShutDown();
    }
}
