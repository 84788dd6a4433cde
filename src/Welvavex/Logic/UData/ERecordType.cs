/*
 * Record kinds for the last attack by player A or B; 0 has no member.
 */
namespace Welvavex.Logic.UData
{
    public enum ERecordType
    {
		eLastAtk_PlayerA = 1,
        eLastAtk_PlayerB = 2,
    }
}
