/*
 * Where the control frame was opened from; eNone comes last, at 2.
 */
namespace Welvavex.Logic.UI.Frame
{
	public enum EControlFrameType
	{
		eFromList = 0,//戴上装备
		eFromAttr = 1,//属性界面
		eNone,
	}
}
