namespace Welvavex.Logic.UI
{
    /// <summary>
    /// lang_info ids of the JP platform's messages. The ids are not known here, so a run's texts
    /// must use these numbers.
    /// </summary>
    public enum EPlatform_Jp_Text
    {
        eJP_Network_Error = 990100,
    }
}
