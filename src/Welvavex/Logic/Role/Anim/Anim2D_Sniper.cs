/*
 * Sprite sniper that reuses the archer's projectile behaviour unchanged.
 */
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D_Sniper : Anim2D_Archer
    {
        public Anim2D_Sniper()
            : base()
        {
        }
    }
}
