namespace Welvavex.Logic.UData
{
    /// <summary>
    /// IEventFactory ids the data layer sends to make screens redraw.
    /// </summary>
    public static class UIEvent
    {
        // The friend list changed; the friend list frame asks the server again (it listens on 587).
        public const int UIEVT_SOCIAL_UPDATAFRIENDLIST = 587;
    }
}
