/*
 * Defines the keys for shared brain data and nine relative positions, the center plus four sides
 * and four corners, each enum starting at 0.
 */
namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// 中心数据类型
    /// </summary>
    public enum ECenterDataType
    {
        eMoveSpeed = 0,     // 移动速度
        eTarget,            // 目标
    }

    /// <summary>
    /// 方位类型
    /// </summary>
    public enum EDirectType
    {
        eCenter = 0,
        eLeft,
        eRight,
        eTop,
        eBottom,
        eLeftTop,
        eLeftBottom,
        eRightTop,
        eRightBottom,
    }
}
