/*
 * Declares DailyQuestFrameRecData as a subclass of FrameRecData that adds no members, so it
 * carries only what FrameRecData defines.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Frame;
using Welvavex.Logic.Util;

using UnityEngine;
using Object = UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame
{
	public class DailyQuestFrameRecData : FrameRecData
	{
		
	}
}
