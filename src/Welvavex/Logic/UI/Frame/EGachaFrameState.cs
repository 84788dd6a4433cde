/*
 * Gacha frame steps; eSelectTypeFrame is 0, so it is the default.
 */
namespace Welvavex.Logic.UI.Frame
{
    public enum EGachaFrameState
    {
        eSelectTypeFrame,
        eDrawCardFrame,
        ePeepFrame,
        eMultiDrawFrame,
        eGachaBoxFrame,
        eMax,
    }
}
