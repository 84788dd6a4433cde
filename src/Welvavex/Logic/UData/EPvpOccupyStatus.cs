/*
 * Who holds a PVP spot: ours is 1, others 2; the default 0 has no name.
 */
namespace Welvavex.Logic.UData
{    
    public enum EPvpOccupyStatus
    {
        eOurOccupied = 1,
        eOtherOccupied,
    }
}
