/*
 * Spending systems: PVP map at 1 and world boss at 2.
 */
namespace Welvavex.Logic.UData
{
    public enum ESpendSysType
    {
        ePvpMap         = 1,
        eWorldBoss,

    }
}
