/*
 * Provides one process-wide static slot for an OnBattleEndCb delegate, which receives the
 * EPlayerSide it is given.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;


namespace Welvavex.Logic.BattleTeam 
{
    public class IBattleTeamCb 
    {
		public static OnBattleEndCb onBattleEndCb;
		
		public delegate void OnBattleEndCb(EPlayerSide side);
    }
}
