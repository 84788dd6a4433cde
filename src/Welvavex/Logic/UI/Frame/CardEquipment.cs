/*
 * Plain record of a card-equipment frame's state: tab, page, id, equipment index, frame type, and
 * a formation type that starts as ePveAct.
 */
using ZensaRix.UI;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	// 形式上跟 CardEquipement一摸一样 就是tab页数和 合成了band
	// 必须也一定是必须一模一样行为的
	public class CardEquipment : FrameRecData
	{
		public int		tab;
		public int		page;
		public int		id;
		public int		equipIndex;
		public int		frameType;
		public FormationType				curformationType			= FormationType.ePveAct;
	}
}
