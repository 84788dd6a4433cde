/*
 * Battle enums: a legion fight state, a group state, and legion effect kinds.
 */
namespace Welvavex.Logic.BattleTeam
{
    public enum EFightState
    {
        eNone = 0,
        eOffense = 1,
        eDefense = 2,
        eRaid = 3,
        eGoHome = 4,
        eStandBy = 5,
        eForward = 6,
        eAutoOffense = 7,
        eDead = 8,
        /// <summary>
        /// eMax is 9, one past eDead at 8, so it can size arrays indexed by fight state.
        /// </summary>
        eMax = 9,
    }

    public enum EGroupState
    {
        eNone = 0,
        eDefense = 1,
        eOffense = 2,
    }

    public enum ELegionEffectType
    {
        eNone = 0,
        eNightKnock = 1,
        eArchorAttack = 2,
        eNormalMove = 3,
        eNightMove = 4,
    }
}
