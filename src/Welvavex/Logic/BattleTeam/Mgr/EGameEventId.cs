using Welvavex.Logic.Util;

namespace Welvavex.Logic.BattleTeam.Mgr
{
    /// <summary>
    /// IEventFactory ids the battle team manager hears: a neutral legion changes side
    /// (Event_ChangeNeutralSide).
    /// </summary>
    public enum EGameEventId
    {
        eEVENT_CHANGE_LEGION_SIDE = Event_ChangeNeutralSide.EVENT_ID,
    }
}
