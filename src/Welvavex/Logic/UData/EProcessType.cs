/*
 * Source of processing: native (1) or server (2), with eNone at 0.
 */
namespace Welvavex.Logic.UData
{
    public enum EProcessType
    {
        eNone = 0,
        eFromNative = 1,
        eFromServer,
    };
}
