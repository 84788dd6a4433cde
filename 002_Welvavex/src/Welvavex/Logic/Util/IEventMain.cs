namespace Welvavex.Logic.Util
{
    /// <summary>
    /// Bases of the event ids that are given as an offset (Event_* EVENT_ID = base + n): the
    /// logic events from LogicBegin, the UI component events from Custom_ComponentUI. Both lie
    /// above the ids the events give as plain numbers (500-700).
    /// </summary>
    public static class IEventMain
    {
        public const int LogicBegin = 1000;
        public const int Custom_ComponentUI = 2000;
    }
}
