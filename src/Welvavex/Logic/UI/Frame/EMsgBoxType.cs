namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Which box MessageBox.Show opens: the OK box, the OK/Cancel box, a screen tip or a flashing
    /// tip.
    /// </summary>
    public enum EMsgBoxType
    {
        eOkBtn,
        eOkAndCancelBtn,
        eTips,
        eFlashTips,
    }
}
