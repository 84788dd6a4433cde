/*
 * Show modes; eNone is -1, so zero, the default, is eHide.
 */
namespace Welvavex.Logic.UData{
public enum EShowType
{
    eNone = -1,
    eHide = 0,
    eShow,
    eShowAndBoss,
	eShowEnemy,
	eTower,

	eShowLittleBoss,
}
}
