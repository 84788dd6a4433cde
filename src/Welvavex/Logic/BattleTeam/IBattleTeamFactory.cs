/*
 * Exposes the battle team through one static accessor that returns the BattleTeamMgr singleton, so
 * callers such as SkillInfo.GetLegion see only the IBattleTeam interface.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;

using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Db;
using ZensaRix.Time;
using Welvavex.Logic.BattleTeam.Mgr;

namespace Welvavex.Logic.BattleTeam
{
    public class IBattleTeamFactory
    {
        public static IBattleTeam GetInstance()
        {
            return BattleTeamMgr.GetInstance();
        }
    }
}
