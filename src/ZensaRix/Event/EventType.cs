namespace ZensaRix.Event
{
    /// <summary>
    /// IEventFactory ids under the names the free gacha and PvP count timers use: the gacha
    /// info update (Event_UpdateGachaInfo) and the PvP data change sent when the remaining PvP
    /// count is updated (Event_PvpStageDataChanged).
    /// </summary>
    public static class EventType
    {
        public const int event_updateGacha = Welvavex.Logic.Util.Event_UpdateGachaInfo.EVENT_ID;
        public const int event_updatePvpUserRemainCount = Welvavex.Logic.Util.Event_PvpStageDataChanged.EVENT_ID;
    }
}
