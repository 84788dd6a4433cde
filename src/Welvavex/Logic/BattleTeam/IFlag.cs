/*
 * Flag enums: movement destination kinds, needed info, flag levels from eSoldier to eGroup, and,
 * in the Imple namespace, flag action and run states.
 */
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.BattleTeam
{
    public enum EFlagMoveDesType
    {
        eNone = 0,
        eTargetLegion = 1,
        eRestrainTarget = 2,
        eOurLegion = 3,
        eGround = 4,
    }

    public enum EFlagNeceInfo
    {
        eNone = 0,
        eAttackTarget = 1,
        eMoveTarget = 2,
    }

    public enum EFlagType
    {
        eNone = 0,
        eSoldier = 1,
        eTeam = 2,
        eLegion = 3,
        eGroup = 4,
        /// <summary>
        /// eMax is 5, one past eGroup at 4.
        /// </summary>
        eMax = 5,
    }
}

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// These names match EFightState's, but the numbers do not: eStandBy is 3 here and 5 there, and
    /// eForward is 4 here and 6 there. Convert between the two by name, never by cast.
    /// </summary>
    public enum EFlagActionState
    {
        eNone = 0,               //NONE
        eOffense = 1,            //Attack mode
        eDefense = 2,            //Defense mode
        eStandBy = 3,            //StandBy mode     
        eForward = 4,            //Forward mode
    }

    public enum EFlagState
    {
        eNone = 0,               //NONE
        eRunnable = 1,           //Runnable mode
        eRunning = 2,            //running mode
        eMoving = 3,             //moving mode
        eStop = 4,               //stop mode
    }
}
