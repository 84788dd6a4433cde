namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Bases of the event ids that are given as an offset (Event_* EVENT_ID = base + n): the
    /// logic events from LogicBegin, above the ids the events give as plain numbers (500-700);
    /// the UI component events from Custom_ComponentUI, whose ids 669 and 679 fill two gaps among
    /// those numbers: PlayerInfoFrame registers Event_RefreshNameAndIcon by its number, 669.
    /// </summary>
    public static class IEventMain
    {
        public const int LogicBegin = 1000;
        public const int Custom_ComponentUI = 659;
    }
}
