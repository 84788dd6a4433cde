/*
 * Holds one networked gloryTower state for a tower battle.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class TowerBattleStatus
	{
		public gloryTower gTower;		
	}
}
