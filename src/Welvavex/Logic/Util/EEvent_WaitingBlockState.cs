namespace Welvavex.Logic.Util
{
    /// <summary>
    /// What the waiting block (Event_WaitingBlock, WaitingBlockFrame) shows besides blocking the
    /// screen: no card, the card at once, or the card only once the block has lasted 2 s.
    /// </summary>
    public enum EEvent_WaitingBlockState
    {
        eNotCard,
        eQuickCard,
        eDelayCard,
    }
}
