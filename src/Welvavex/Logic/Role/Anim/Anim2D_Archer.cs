/*
 * Sprite archer animation. InitWeapon stores the weapon name, and Enter reads it, so InitWeapon
 * must run first. Enter hooks animation events and, when a weapon exists, adds a parabolic
 * EffectArrow that starts at the center flag. StartAttack plays the attack clip at a rate set by
 * the "_attack_2" clip's timing. For the first unit of a team, with effects on, it also refreshes
 * the arrow sprite and target. The "OnHitPoint" clip event marks the role busy and sends the fly
 * message. The arrow's end event clears busy so the next attack can start.
 */
using UnityEngine;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D_Archer: Anim2D
    {
        /// <summary>
        /// Projectile component created in Enter. It stays null when the weapon name is empty or
        /// "NULL", and every use checks for that.
        /// </summary>
        protected EffectArrow effect;
        protected UnityEngine.Object typeGo;

        /// <summary>
        /// 是否进行的定点射击
        /// </summary>
        protected bool is_desPos;
        /// <summary>
        /// 实际的武器资源名, 通常的锁定射击时投掷物的前三个字符和Sprite中的相同
        /// </summary>
        protected string weaponPrefabName;
            
        // Use this for initialization
        public Anim2D_Archer()
            : base()
        {
        }

        /// <summary>
        /// Must run before Enter, because Enter skips all projectile setup when this name is empty
        /// or "NULL".
        /// </summary>
        public override void InitWeapon()
        {
            weaponPrefabName = GetWeaponStr();
        }

        protected override void Enter()
        {
            base.Enter();
            // The callback is registered before the weapon check, so animation events arrive even
            // for roles without a projectile.
            animator.AddAnimEventCB(OnAnimEventCB);
            if (string.IsNullOrEmpty(weaponPrefabName) || "NULL" == weaponPrefabName) {
                return;
            }

            effect = roleCommonObj.go.gameObject.AddComponent<EffectArrow>();
            effect.SetMoveType(ECalculateType.eParabola);
            
            ZensaRix.Util.Logger.Assert(null != effect, "AddComponent< EffectArrow > Failed!");

            effect.srcGo = roleCommonObj.centerFlag.GetGameObject();
            if (roleCommonParam!=null)
            {
                // Publishes the arrow sprite in the shared role property throwObj. StartAttack
                // overwrites it each time it swaps the sprite.
                roleCommonParam.property.throwObj = effect.sprite;
            }

            effect.OnEffectEndEvent = OnArrowEffectEnd;
        }

        public override void SpecialExec_msg(EPlayAnimType msg)
        {
        }

        public override void MoveStart()
        {
            animator.Play(animNamePrefix + "_run", Random.Range(0.0f, 0.5f), EPlayMode.eLoop);
        }
        
        public override void Idle()
        {
            string idle = "_idle";

            animator.Play(animNamePrefix + idle, 0.0f, EPlayMode.eOnce);
        }

        protected override void OnlyIdle()
        {
            string idle = "_idle";
            animator.Play(animNamePrefix + idle, 0.0f, EPlayMode.eOnce);
        }

        
        public override void StartAttack(int extension_para = -1)
        {
            // isBusy is set by the "OnHitPoint" event and cleared only when the arrow's flight
            // ends. While an arrow is out, new attack requests are ignored entirely.
            if (isBusy)
            {
                return;
            }

            // Only 1 selects the fixed-position barrage shot. Any other value, including the
            // default -1, selects a normal targeted shot.
            if (extension_para == 1)
            {
                is_desPos = true;
            }
            else
            {
                is_desPos = false;
            }

            // The rate comes from the "_attack_2" clip's fps and length, but the "_attack" clip is
            // the one played at that rate.
            string atkAnimName = animNamePrefix + "_attack_2";
            float rfps = GetRealFps(atkAnimName);
            animator.Play(animNamePrefix + "_attack", 0.0f, EPlayMode.eOnce, rfps);

            // Only the first unit of a team with effects enabled prepares the projectile. Other
            // units only play the animation.
            if (!EffectPlayCenter.GetInstance().toggleEffect)
            {
                return;
            }
            if(!isFirstOfTeam)
            {
                return;
            }

            if (null != effect)
            {
                // 通常情况需要重新设置子弹的图片
                effect.sprite = RolePrefabFactory.GetWeaponPrefab_effect(weaponPrefabName, false);
                if(!EffectPlayCenter.GetInstance().toggleEffect)
                {
                    effect.sprite = null;
                }
                // The fixed speed of 50 is reapplied on every attack.
                effect.speed = 50;
                if(roleCommonParam!=null)
                {
                    roleCommonParam.property.throwObj = effect.sprite;
                }
                // The new sprite starts inactive. This method does not activate it.
                effect.sprite.SetActive(false);
            }

            // The arrow is aimed at whatever target the role holds when the attack begins.
            if(null!= effect && roleCommonObj.targetActor != null)
            {
                effect.desGo = roleCommonObj.targetActor.GetGameObject();
            }
        }

        public override void Dead()
        {
            DanceOfDeath();
        }
        
        public override void Victory()
        {
            string idle = "_idle";

            animator.Play(animNamePrefix + idle, 0.0f, EPlayMode.eLoop);
        }
        
        public override void Destroy()
        {
            // The arrow is shut down through its own Destroy before the component is removed and
            // the field cleared. Only then does the base cleanup run.
            if (null != effect)
            {
                effect.Destroy();
                Object.Destroy(effect);
                effect = null;
            }
            base.Destroy();
        }
        
        protected virtual void OnAnimEventCB(string evtName)
        {
            // Events from other team members are dropped, so only the team's first unit fires
            // arrows and toggles isBusy.
            if (!isFirstOfTeam)
            {
                return;
            }
            
            if (evtName == "OnHitPoint")
            {
                // isBusy is set even when the object checks below return early. After that, only
                // OnArrowEffectEnd clears it.
                isBusy = true;

                if (null == roleCommonObj || null == roleCommonObj.go)
                {
                    return;
                }
                // DontRequireReceiver makes SendMessage do nothing, rather than log an error, when
                // no component handles the message.
                if (!is_desPos)
                {
                    roleCommonObj.go.SendMessage("BeginFlyArrow", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    roleCommonObj.go.SendMessage("BeginFlyArrowBarrage", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        /// <summary>
        /// Runs when the arrow finishes. For normal shots it re-aims at the current target if one
        /// still exists. It always clears isBusy, which unblocks StartAttack.
        /// </summary>
        protected virtual void OnArrowEffectEnd(GameObject arrow)
        {
            if(!is_desPos && roleCommonObj != null && roleCommonObj.targetActor != null && roleCommonObj.targetActor.GetGameObject()!= null)
            {
                effect.desGo = roleCommonObj.targetActor.GetGameObject();
            }

            isBusy = false;

        }
    }
}
