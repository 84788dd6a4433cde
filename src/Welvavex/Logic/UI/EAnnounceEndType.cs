/*
 * What happens when an announcement closes; eQuitGame is 0, the default.
 */
namespace Welvavex.Logic.UI
{
	public enum EAnnounceEndType
	{
		eQuitGame = 0,              // 停服公告 
		eCloseAnnounceFrame = 1,    // 普通关闭
		eShowWeb = 2,               // 加载网页
		eNothing = 3,               // 弹出公告，但不做任务事情
	}
}
