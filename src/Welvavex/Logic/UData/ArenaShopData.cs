/*
 * Holds one networked shop list for the arena shop.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class ArenaShopData
	{
		public shopList shoplist;
	}
}
