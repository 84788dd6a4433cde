namespace Welvavex.Logic.Util
{
    /// <summary>
    /// EventSystem (string-keyed) event names.
    /// </summary>
    public static class EventNameDef
    {
        // The hero list has shown the soul tab's list (the newbie guide waits for it).
        public const string EVENT_NAME_NEWBIE_SOUL_LIST_LOADED = "newbieSoulListLoaded";
    }
}
