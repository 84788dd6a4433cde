/*
 * Model archer that reuses the Master's projectile logic but raises the minimum projectile speed
 * to 50 after the base weapon setup.
 */
using UnityEngine;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim3D_Archer : Anim3D_Master
    {
        public Anim3D_Archer()
            : base()
        {
        }
        public override void InitWeapon()
        {
            base.InitWeapon();
            throwObjMinSpeed = 50;
        }
    }
}
