using ZensaRix.Db;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.GameLib;
using Welvavex.Logic.Player;
using ZensaRix.Util;

namespace Welvavex.Logic.Formation
{
    /// <summary>
    /// eNone = 0 means nothing changed. The others name which part of the formation data changed.
    /// </summary>
    public enum EFormInfoChangeType
    {
        eNone = 0,
        eRole = 1,       //role data changed
        eLoc = 2,        //loc data changed
        eIdx = 3,        //idx data changed
    }
}
