/*
 * Tower variant that turns its crossbow mount toward the target before each attack. Enter resolves
 * the weapon point and the attack hook path, runs the base setup, then applies the archer tower's
 * attack speed.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
    public class AnimArchorTower : AnimTower
    {
        Transform weaponPoint;
        
        // Use this for initialization
        public AnimArchorTower()
            : base()
        {
        }
        
        protected override void Enter()
        {
            // Without a role object, the method logs a warning and returns before base.Enter, so
            // none of the base setup runs.
            if (null == roleCommonObj || null == roleCommonObj.go)
            {
                Logger.LogWarning("AnimArchorTower Enter go is Null!");
                return;
            }
            weaponPoint = roleCommonObj.go.transform.FindChild("Root/weapon_point"); 

            // The hook path is set before base.Enter runs.
            weaponBaseHook = "weapon_point/tower_crossbow/attack_point";

            base.Enter();
            weaponSpeed = buildingAttackSpeed_archor;

        }

        public override void StartAttack(int extension_para = -1)
        {

            // Rotation is skipped when the weapon point or the target is missing, but the base
            // attack always runs.
            if (null != weaponPoint)
            {
                if ((null != roleCommonObj.targetActor) && (null != roleCommonObj.targetActor.GetGameObject()))
                {
                    weaponPoint.LookAt(roleCommonObj.targetActor.GetGameObject().transform);
                }
            }

            base.StartAttack(extension_para);
        }
    }
}
