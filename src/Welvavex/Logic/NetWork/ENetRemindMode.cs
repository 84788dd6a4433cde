/*
 * Network reminder modes, set through IGameNet.ChangeRemindMode. eNormal is 0, so it is what a
 * field of this type holds by default.
 */
using SimpleJson;

using ZensaRix.NetWork;
using ZensaRix.Util;

using ZensaRix.Db;
using Welvavex.GameLib;
using ZensaRix.UI;
using Welvavex.Logic.Story;
using ZensaRix.Res;
using UnityEngine;


namespace Welvavex.Logic.NetWork
{
	public enum ENetRemindMode
	{
		eNormal = 0,       // 主动网络请求显示转菊花，没有网络时，弹出网络不可用对话框，并有重试按钮
		eLazySilence = 1,  // 被动网络请求时不显示转菊花，没有网络时不切换UI，不弹出对话框，在下次联网成功时转跳
	}
}
