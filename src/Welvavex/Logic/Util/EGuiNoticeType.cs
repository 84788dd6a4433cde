namespace Welvavex.Logic.Util
{
    /// <summary>
    /// What Event_GuiNotice reports about a frame; eMax is none.
    /// </summary>
    public enum EGuiNoticeType
    {
        eAfterFrameActive,
        eBeforeFrameDeactive,
        eMax,
    }
}
