using Welvavex.Logic.Util;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// IEventFactory ids the groups send and hear. eStageBattleStateChange is the id of
    /// Event_StageBattleStateChange; the other two are sent as plain EventDataBase.
    /// </summary>
    public enum EEventTypeId
    {
        eStageBattleStateChange = Event_StageBattleStateChange.EVENT_ID,
        eEventShowLegionHead = 7101,                // 新一波的军团头像已显示
        eEventNoticeCoDoBucketPlayerMpCom = 7102,   // B方角色已全部阵亡
    }
}
