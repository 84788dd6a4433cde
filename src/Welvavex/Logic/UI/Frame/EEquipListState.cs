/*
 * Modes for the equipment list, with eNone at 0 as the default.
 */
namespace Welvavex.Logic.UI.Frame
{
    public enum EEquipListState
    {
        eNone = 0,
        eNormal,   //正常状态
        eSelect,   //选择界面
        eOnlyForShow,//只显示一个角色的装备
    }
}
