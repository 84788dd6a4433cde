/*
 * Sprite caster that behaves like the archer, but its projectile flies in a straight line between
 * points one unit above source and target.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Imple;
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D_Master : Anim2D_Archer
    {
        public Anim2D_Master()
            : base()
        {
        }

        protected override void Enter()
        {
            base.Enter();

            effect.SetMoveType(ECalculateType.eStraightLine);
            effect.srcOffset = Vector3.up;
            effect.desOffset = Vector3.up;
        }
    }
}
