/*
 * Model melee role. It hooks animation events when an animator exists and forwards the clip's
 * "HitPoint" event as the "HitPoint" role event, so damage lands on the swing's frame.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim3D_Warrior : Anim3D
    {
        public Anim3D_Warrior()
            : base()
        {
        }

        protected override void Enter()
        {
            base.Enter();

            if (animator != null)
            {
                animator.AddAnimEventCB(OnAnimEventCB);
            }
        }
        protected override void OnAnimEventCB(string evtName)
        {
            if (evtName == "HitPoint")
            {
                SendRoleCompEvent("HitPoint", null);
            }
        }
    }
}
