/*
 * Drives a tower's attack effect and death handling instead of playing clips. Enter adds an
 * EffectBuildingArrow to the role's object and creates a TowerArrow source object under the weapon
 * hook point. StartAttack loads the bullet prefab named by afc, which InitWeapon reads from the
 * role info, and launches the effect at the current target. GetAnimTime aims the effect and
 * returns its flight time as distance over weaponSpeed. Dead sends Event_BasecampBroken and
 * destroys the actor when the object has a TowerExplor. AnimWarriorTower sets the hook path before
 * the base Enter runs and replaces weaponSpeed afterwards.
 */
using System;
using UnityEngine;


using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Anim
{
    public class AnimTower : AnimBase
    {
        private EffectBuildingArrow effect;

        private UnityEngine.Object typeGo;
        protected string weaponBaseHook = string.Empty;

        /// <summary>
        /// Divisor for the flight time in GetAnimTime; at the default of 100, a target 250 units
        /// away gives 2.5 seconds.
        /// </summary>
        protected float weaponSpeed = 100;

        /// <summary>
        /// The last state set by Idle, StartAttack or Dead; PlayingAnim returns it as is.
        /// </summary>
        private EPlayAnimType curAnimType = EPlayAnimType.eNone;
        public AnimTower()
            : base()
        {

        }

        /// <summary>
        /// 初始化武器
        /// </summary>
        public override void InitWeapon()
        {
            base.InitWeapon();

            // The role type is the key into the role info table, and its bullet_res is kept in afc
            // for StartAttack to load.
            int raceType = roleCommonParam.roleType;

            role_info.role_info_data temp = Formula_cs.GetRoleInfo(raceType);

            afc = temp.bullet_res;
        }

        protected override void Enter()
        {
            // Reset before the null check, so an Enter that returns early still reports eNone.
            curAnimType = EPlayAnimType.eNone ;
            if (roleCommonObj == null || null == roleCommonObj.go)
            {
                Logger.LogWarning("AnimTower Enter go is Null!");
                return;
            }

            effect = roleCommonObj.go.gameObject.AddComponent<EffectBuildingArrow>();
            Logger.Assert(null != effect, "AddComponent< EffectArrow > Failed!");

            effect.srcGo = new GameObject("TowerArrow");

            // When the hook child is not found, the arrow starts from the role's own transform.
            Transform tempPoint = roleCommonObj.go.gameObject.transform.FindChild("Root/" + weaponBaseHook);
            if (null == tempPoint)
            {
                tempPoint = roleCommonObj.go.transform;
            }

            Vector3 tempPos = tempPoint.position;
            effect.srcGo.transform.position = new Vector3(tempPos.x, tempPos.y, tempPos.z );
            // Setting parent keeps the world position that was just set, so the arrow starts at
            // the hook and then follows it.
            effect.srcGo.transform.parent = tempPoint;
            // The effect's speed comes from the role's attack speed, while the flight time in
            // GetAnimTime uses weaponSpeed.
            effect.speed = roleCommonParam.property.attackSpeed;
        }

        public override void SpecialExec_msg(EPlayAnimType msg)
        {
            
        }

        public override void Destroy()
        {
            curAnimType = EPlayAnimType.eNone;
            if (null != effect)
            {
                effect.Destroy();
                effect = null;
            }
            // The effect is released first so that the base teardown runs after it.
            base.Destroy();
        }

        public override void Idle()
        {
            curAnimType = EPlayAnimType.eIdle;
        }

        public override void StartAttack(int extension_para = -1)
        {
            curAnimType = EPlayAnimType.eStartAttack;

            // The sprite is assigned only when effect exists.
            if (null != effect)
            {
                effect.sprite = RolePrefabFactory.GetWeaponPrefab_effect(afc, true);
                RemoveOtherComp(effect.sprite);
            }
            if (null != effect && null != effect.sprite)
            {

                // A new attack does not interrupt an arrow still in flight; it returns without
                // firing, otherwise the previous arrow is stopped before a new one is set up.
                if (effect.IsFlying == true)
                {
                    return;
                }

                effect.StopFlyArrow();
            }
            // A shot is set up only when a target with a live GameObject exists.
            if (null != effect && roleCommonObj.targetActor != null && roleCommonObj.targetActor.GetGameObject())
            {
                SetBuildingAttackEffect(ref effect, typeGo, weaponSpeed);

            }
        }

        public override void Dead()
        {
            curAnimType = EPlayAnimType.eDead;

            if (null != effect)
            {
                // The arrow is stopped even if the steps below return early.
                effect.StopFlyArrow();
            }
            if (roleCommonObj != null && null != roleCommonObj.go)
            {
                TowerExplor explor = roleCommonObj.go.GetComponent(typeof(TowerExplor)) as TowerExplor;
                // Without a TowerExplor component, the state becomes eDead but no event is sent
                // and the actor is not destroyed here.
                if (null == explor)
                {
                    return;
                }

                if (null == roleCommonParam)
                {
                    return;
                }
                Event_BasecampBroken tempEvent = new Event_BasecampBroken();
                tempEvent.basecampGo = roleCommonObj.go;
                tempEvent.playerSide = roleCommonParam.playerSide;

                IEventFactory.GetInstance().SendEvent(tempEvent);

                OnEffectOver();
            }
        }

        public void OnEffectOver()
        {
            roleCommonObj.thisActor.Destroy();
        }

        public override float GetAnimTime(EPlayAnimType animName)
        {
            // Any type other than eStartAttack returns -1.
            float ret = -1f;

            switch( animName )
            {
                case EPlayAnimType.eStartAttack:
                    // Falls back to 1 second when there is no effect, source object or target
                    // object.
                    ret = 1f;
                    if (null == effect || null == effect.srcGo || roleCommonObj == null || roleCommonObj.targetActor == null || null == roleCommonObj.targetActor.GetGameObject())
                    {
                        Logger.Assert(null != effect, " effect is Null!");

                        return ret;
                    }
                    // Getting the time also sets the effect's destination and duration, so it aims
                    // the shot as a side effect.
                    effect.desGo = roleCommonObj.targetActor.GetGameObject();

                    float dis = Vector3.Distance(effect.desGo.transform.position, effect.srcGo.transform.position);
                    effect.duration = dis / weaponSpeed;
                    ret = effect.duration;
                    break;
            }

            return ret;
        }


        public override bool IsPlaying(EPlayAnimType msg)
        {
            // The switch sets nothing, so the result is false for every message.
            bool ret = false;

            switch( msg )
            {
                case EPlayAnimType.eStartAttack:
                    break;
            }

            return ret;
        }

        public override EPlayAnimType PlayingAnim()
        {
            return curAnimType;
        }

        private void OnArrowEffectEnd()
        {
            // Hides the loaded arrow sprite when there is one.
            if (null != effect.sprite)
            {
                effect.sprite.SetActive(false);
            }
        }
    }

    public class AnimWarriorTower : AnimTower
    {
        public AnimWarriorTower()
            : base()
        {

        }

        protected override void Enter()
        {
            // Must be set before base.Enter, which reads it to find the launch point under Root.
            weaponBaseHook = "weapon_point/tower_fighting/attack_point";

            base.Enter();

            // Set after base.Enter, replacing the default of 100 with buildingAttackSpeed_normal
            // for the flight time.
            weaponSpeed = buildingAttackSpeed_normal;
        }
    }
}
