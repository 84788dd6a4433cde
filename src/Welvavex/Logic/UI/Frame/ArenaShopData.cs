/*
 * Holds one arena shop entry as a grid cell's user data: its id, count, cost type and cost amount,
 * index, and remaining purchases.
 */
using SimpleJson;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Util;
using ZensaRix.NetWork;
using ZensaRix.Event;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class ArenaShopData : GridContentUserData
	{
		public int id;
		public int num;
		public int costType;
		public int costNum;
		public int index;
		public int leftBuy;
	}

}
