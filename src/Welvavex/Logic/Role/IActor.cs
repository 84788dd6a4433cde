/*
 * Declares what every actor gives: its property set and its side.
 */
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.Role
{
    public interface IActor
    {
        // 获得角色属性
        Property GetProperty();
        // 获得角色所属阵营
        EPlayerSide GetActorPlayerSide();
    }
}
