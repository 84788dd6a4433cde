/*
 * Login steps numbered from eWaiting at 0 up to eEntryAlready at 4.
 */
namespace Welvavex.Logic.UData
{
    public enum ELoginState
    {
        eWaiting = 0,
        eLoginStart,
        eLoginAlready,
        eEntryStart,
        eEntryAlready,
    }
}
