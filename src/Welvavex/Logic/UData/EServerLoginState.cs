/*
 * Server login states, with eFreeze at 0, so it is also the default.
 */
namespace Welvavex.Logic.UData
{
    public enum EServerLoginState
    {
        eFreeze = 0,
        eNew = 1,
        eHot = 2,
        eFull = 3,
        eClosed = 4
    }
}
