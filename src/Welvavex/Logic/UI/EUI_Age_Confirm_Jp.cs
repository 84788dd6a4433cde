namespace Welvavex.Logic.UI
{
    /// <summary>
    /// AgeJPFrame.ui_type: 0 asks for the age, 1 asks for the guardian.
    /// </summary>
    public enum EUI_Age_Confirm_Jp
    {
        _EUI_AGE_CONFIRM_JP_AGE = 0,
        _EUI_AGE_CONFIRM_JP_MINOR = 1,
    }

    /// <summary>
    /// BuyLimitJPFrame.ui_type: 1 shows the minor's purchase limit.
    /// </summary>
    public enum EUI_BuyLimit_Jp
    {
        _EUI_BUYLIMIT_JP_MINOR_LIMIT = 1,
    }
}
