/*
 * Change direction, up or down, between ENone and EMax at 3.
 */
namespace Welvavex.Logic.UI.Frame
{
    public enum ChangeType
    {
        ENone = 0,
        EUp,
        EDown,
        EMax,
    }
}
