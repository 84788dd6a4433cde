/*
 * User login mode: none, native or network, numbered 0 to 2.
 */
namespace Welvavex.Logic.UData
{
    public enum EUserLoginState
    {
        eNone = 0,
        eNative,
        eNetWork
    }
}
