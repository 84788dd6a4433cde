/*
 * Configures the magic tower animation by setting its weapon hook path before the base Enter runs,
 * then setting the normal building attack speed afterwards.
 */
using Welvavex.Logic.Role;
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.Role.Anim
{
    public class AnimMasterTower : AnimTower
    {
        public AnimMasterTower():base() { }

        protected override void Enter()
        {
            // 使用武器带挂点(tower_magic/attack_point)
            weaponBaseHook = "weapon_point/tower_magic/attack_point";

            base.Enter();

            // 武器攻击速度
            weaponSpeed = buildingAttackSpeed_normal;

        }
    }
}
