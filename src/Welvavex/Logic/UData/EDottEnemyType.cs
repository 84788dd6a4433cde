/*
 * Entry kinds for Dott, counted up from eNone at 0.
 */
namespace Welvavex.Logic.UData
{
    public enum EDottEnemyType
    {
		eNone,
        eEnemy,
        eBox,
        eProvision,
    }
}
