/*
 * Holds one networked arena rank record for the player.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class ArenaListRe
	{
		
		public playerArenaRank m_playerArenaRank;
	}
}
