/*
 * Model ranged role. InitWeapon stores the weapon name and speed bounds, and Enter reads them, so
 * InitWeapon must run first. Enter hooks animation events, reuses or adds an EffectArrow, picks
 * the launch point and applies an optional "BulletSpeed" override. Each StartAttack plays
 * "attack01", replaces the projectile sprite, sets its flight time and aims at the target's hit
 * point. The "ThrowGo" clip event marks the role busy and launches the arrow. The arrow's end
 * clears busy and raises the "HitPoint" role event.
 */
using System;
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim3D_Master : Anim3D
    {
        public Anim3D_Master()
            : base()
        {
        }


        /// <summary>
        /// Key looked up in the role's KeyValuePairMono to override the minimum projectile speed.
        /// </summary>
        public const string BULLETSPEED = "BulletSpeed";
        protected EffectArrow effect;
        protected UnityEngine.Object typeGo;

        /// <summary>
        /// Minimum average flight speed enforced by LimitEffectSpeed. InitWeapon sets it to 10,
        /// Anim3D_Archer to 50, and a positive "BulletSpeed" value replaces it in Enter.
        /// </summary>
        protected float throwObjMinSpeed = 1;
        protected float throwObjMaxSpeed = 1;

        public override void InitWeapon()
        {
            weaponName = GetWeaponStr();

            throwObjMinSpeed = 10;
            throwObjMaxSpeed = 20;
        }

        protected override void Enter()
        {
            base.Enter();
            animator.AddAnimEventCB(OnAnimEventCB);
            if (string.IsNullOrEmpty(weaponName) || "NULL" == weaponName) {
                // The field is cleared explicitly so that every later projectile step skips when
                // there is no weapon.
                effect = null;
                return;
            }
            // 防止复用导致子弹速度过低的BUG
            effect = roleCommonObj.go.gameObject.GetComponent<EffectArrow>();
            // The component is added only when missing, so a reused object keeps a single
            // EffectArrow.
            if(null == effect)
            {
                effect = roleCommonObj.go.gameObject.AddComponent<EffectArrow>();
            }
            effect.SetMoveType(ECalculateType.eStraightLine);

            AttackPlayer atkPlayer = roleCommonObj.go.gameObject.GetComponentInChildren(typeof(AttackPlayer)) as AttackPlayer;
            // The launch point is the AttackPlayer's weaponSrc when both exist. Otherwise it is
            // the role's root object.
            effect.srcGo = (null == atkPlayer) ? roleCommonObj.go : (null == atkPlayer.weaponSrc) ? roleCommonObj.go : atkPlayer.weaponSrc.gameObject;
            effect.srcOffset = Vector3.up;
            effect.desOffset = Vector3.up;
            effect.OnEffectEndEvent = OnArrowEffectEnd;

            if (roleCommonParam != null)
            {
                roleCommonParam.property.throwObj = effect.sprite;
            }

            // 获取并设置子弹的速度
            KeyValuePairMono kv = null;
            if (null != (kv = roleCommonObj.go.GetComponent(typeof (KeyValuePairMono)) as KeyValuePairMono))
            {
                float speed = -1;
                // float.TryParse sets speed to 0 on failure, so only a parsed positive value
                // applies. For example, "35" gives 35, while "abc" or "-2" keep the InitWeapon
                // value.
                float.TryParse(kv.GetValue(BULLETSPEED), out speed);
                if (speed > 0)
                {
                    throwObjMinSpeed = speed;
                }
            }
        }

        public override void Destroy()
        {
            // The base cleanup runs first. The component is only shut down, not removed, so a
            // later Enter on the same object finds it again.
            base.Destroy();

            if (null != effect)
            {
                effect.Destroy();
                effect = null;
            }
        }

        public override void MoveStart()
        {
            animator.Play("run", UnityEngine.Random.Range(0.0f, 0.5f), EPlayMode.eLoop);
        }
        
        public override void Idle()
        {
            // Random.Range with ints excludes the upper bound, so "idle" and "leisure" are each
            // picked half the time.
            string idle = UnityEngine.Random.Range(0, 2) == 0 ? "idle" : "leisure";
            animator.Play(idle, 0.0f, EPlayMode.eOnce);
        }
        
        public override void StartAttack(int extension_para = -1)
        {
            float speed = 1;
            // As in Anim3D, speed ends up equal to animFpsRatio.
            if (playParam.animFpsRatio != 1)
            {
                speed *= playParam.animFpsRatio;
            }
            // While an arrow is in flight (set by "ThrowGo", cleared by OnArrowEffectEnd), the
            // whole attack is skipped.
            if (!isBusy)
            {
                animator.Stop();
                animator.Play("attack01", 0.0f, playParam.mode, speed);

                if (!EffectPlayCenter.GetInstance().toggleEffect)
                {
                    // With effects off, the field stays null until Enter runs again, so later
                    // "ThrowGo" events do nothing.
                    effect = null;
                }
                if (null != effect)
                {
                    // 子弹的销毁,不应该在这里执行
                    if (effect.sprite != null)
                    {
                        ZensaRix.Res.Nest.GetInstance().Despawn(effect.sprite);
                    }

                    // A fresh projectile sprite is fetched for every attack.
                    effect.sprite = RolePrefabFactory.GetWeaponPrefab_effect(weaponName,false);
                    // Flight time is 60% of the attack interval. For example, a LongRandAttackTime
                    // of 2 s gives 1.2 s.
                    effect.duration = playParam.LongRandAttackTime * 0.6f;
                    RemoveOtherComp(effect.sprite);


                    // Without a target, desGo keeps its previous value and no speed limit is
                    // applied.
                    if (roleCommonObj.targetActor != null)
                    {
                        GameObject baseObj = roleCommonObj.targetActor.GetGameObject();
                        //搜索锚点转发挂点
                        if (null != baseObj)
                        {
                            // The aim point is resolved in three steps: the "Root" child, then its
                            // AnimHitEffect_Audio, then GetBeHitPoint. Each missing step falls
                            // back to the target's root object.
                            Transform findTrans = baseObj.transform.FindChild("Root");
                            if(null != findTrans)
                            {
                                AnimHitEffect_Audio anitEff = findTrans.GetComponent(typeof (AnimHitEffect_Audio)) as  AnimHitEffect_Audio;
                                if(null != anitEff)
                                {
                                    findTrans = anitEff.GetBeHitPoint(baseObj);
                                    if(null != findTrans)
                                    {
                                        baseObj = findTrans.gameObject;
                                    }
                                }
                            }
                        }

                        effect.desGo = baseObj;
                        //子弹的速度
                        LimitEffectSpeed(throwObjMinSpeed);
                    }
                }
            }
        }

        /// <summary>
        /// 限制子弹的飞行速度
        /// </summary>
        /// <param name="speedLimit"></param>
        public virtual void LimitEffectSpeed(float speedLimit)
        {
            // Only raises speed and never slows the projectile. For example, a distance of 30 over
            // 1.2 s gives 25. That is below a limit of 50, so duration becomes 30 / 50 = 0.6 s.
            if (null != effect && (null != effect.srcGo) && (null != effect.desGo ))
            {
                float distance = Vector3.Distance(effect.desGo.transform.position, effect.srcGo.transform.position);
                float currSpeed = distance/effect.duration;
                if(currSpeed < speedLimit)
                {
                    effect.duration = distance/speedLimit;
                }
            }
        }

        /// <summary>
        /// 获取动画时间
        /// </summary>
        /// <param name="animName">动画名称枚举</param>
        /// <returns>动画时间(单位秒),非法值返回-1</returns>
        public override float GetAnimTime(Welvavex.Logic.Role.Anim.EPlayAnimType animName)
        {
            // Same rule as Anim3D: only eStartAttack returns the "attack01" length, and everything
            // else returns -1.
            float animTime = -1;
            if (null != animator)
            {
                switch (animName)
                {
                    case Welvavex.Logic.Role.Anim.EPlayAnimType.eStartAttack:
                        animTime = animator.GetClipTimeSecondByName("attack01");
                        break;
                    default:
                        break;
                }
            }
            
            return animTime;
        }

        public override void Dead()
        {
            DanceOfDeath();
        }
        
        public override void Victory()
        {
            animator.Play("win", 0.0f, EPlayMode.eOnce);
        }
        
        protected override void OnAnimEventCB(string evtName)
        {
            // Unlike the sprite archer, this handler has no first-of-team check. It returns early
            // only when there is no projectile.
            if (evtName == "ThrowGo")
            {
                if (null == effect)
                {
                    return;
                }

                // isBusy is set even if the object check below returns. After that, only
                // OnArrowEffectEnd clears it.
                isBusy = true;
                if (null == roleCommonObj || null == roleCommonObj.go)
                {
                    return;
                }
                roleCommonObj.go.SendMessage("BeginFlyArrow", SendMessageOptions.DontRequireReceiver);
            }
        }

        protected virtual void OnArrowEffectEnd(GameObject arrow)
        {
            // When the arrow lands, the projectile is re-aimed at the current target if it still
            // exists. Busy is cleared, and the hit is reported through the role event.
            if (roleCommonObj != null && roleCommonObj.targetActor != null && roleCommonObj.targetActor.GetGameObject() != null &&
                effect != null)
            {
                effect.desGo = roleCommonObj.targetActor.GetGameObject();
            }
            isBusy = false;
            //攻击效果生效
            SendRoleCompEvent("HitPoint", null);
        }
    }
}
