using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.Time;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role.Brain.State.Action;

namespace Welvavex.Logic.Role.Anim
{
    /// <summary>
    /// 角色动画组件基类. Exec_msg turns an action's message into the matching virtual (Idle,
    /// StartAttack, Dead...); the plain AnimBase, given to flags, plays nothing.
    /// </summary>
    public class AnimBase : RoleComponentBase
    {
        /// <summary>
        /// Flight speeds of the tower arrows (world units per second).
        /// </summary>
        protected const float buildingAttackSpeed_normal = 60f;
        protected const float buildingAttackSpeed_archor = 120f;

        /// <summary>
        /// Weapon resource names by role type, read once from role_info; Release empties it.
        /// </summary>
        private static Dictionary<int, string> weaponStrDic = new Dictionary<int, string>();

        protected IAnimator animator;
        protected PlayAnimParam playParam = new PlayAnimParam();
        public string animNamePrefix = string.Empty;
        protected string weaponName = string.Empty;
        protected string afc = string.Empty;
        protected bool isBusy = false;
        protected bool isFirstOfTeam = false;
        private EPlayAnimType curPlayAnim = EPlayAnimType.eNone;

        public AnimBase()
        {
        }

        public static void Release()
        {
            weaponStrDic.Clear();
        }

        public void InitAnim()
        {
            Enter();
        }

        protected virtual void Enter()
        {
            isBusy = false;
            curPlayAnim = EPlayAnimType.eNone;
        }

        public virtual void InitWeapon()
        {
        }

        public void IsFirstOfTeam(bool isFirst)
        {
            isFirstOfTeam = isFirst;
        }

        /// <summary>
        /// 执行动画消息
        /// </summary>
        public void Exec_msg(EPlayAnimType msg, int extension_para = -1, PlayAnimParam param = null)
        {
            if (null != param)
            {
                playParam = param;
            }
            curPlayAnim = msg;
            switch (msg)
            {
                case EPlayAnimType.eStartAttack:
                    StartAttack(extension_para);
                    break;
                case EPlayAnimType.eMoveStart:
                    MoveStart();
                    break;
                case EPlayAnimType.eIdle:
                    Idle();
                    break;
                case EPlayAnimType.eOnlyIdle:
                case EPlayAnimType.eBeStatic:
                    OnlyIdle();
                    break;
                case EPlayAnimType.eDead:
                    Dead();
                    break;
                case EPlayAnimType.eVictory:
                    Victory();
                    break;
                case EPlayAnimType.eBeHit:
                    BeHit();
                    break;
                default:
                    SpecialExec_msg(msg);
                    break;
            }
        }

        public virtual void SpecialExec_msg(EPlayAnimType msg)
        {
        }

        public virtual void MoveStart()
        {
        }

        public virtual void Idle()
        {
        }

        protected virtual void OnlyIdle()
        {
        }

        public virtual void StartAttack(int extension_para = -1)
        {
        }

        protected virtual void BeHit()
        {
        }

        /// <summary>
        /// Without a death animation the death is over at once.
        /// </summary>
        public virtual void Dead()
        {
            InvokeOnDead();
        }

        public virtual void Victory()
        {
        }

        public virtual void Stop()
        {
            if (null != animator)
            {
                animator.Stop();
            }
        }

        public virtual EPlayAnimType PlayingAnim()
        {
            return curPlayAnim;
        }

        /// <summary>
        /// Clip names of the sprite units: prefix plus action, e.g. "archer_run".
        /// </summary>
        public virtual string GetAnimName(EPlayAnimType msg)
        {
            switch (msg)
            {
                case EPlayAnimType.eMoveStart:
                    return animNamePrefix + "_run";
                case EPlayAnimType.eIdle:
                case EPlayAnimType.eOnlyIdle:
                case EPlayAnimType.eBeStatic:
                case EPlayAnimType.eVictory:
                    return animNamePrefix + "_idle";
                case EPlayAnimType.eStartAttack:
                    return animNamePrefix + "_attack";
                case EPlayAnimType.eDead:
                    return animNamePrefix + "_dead";
            }
            return string.Empty;
        }

        public virtual bool IsPlaying(EPlayAnimType msg)
        {
            if (null == animator)
            {
                return false;
            }
            return animator.IsPlay(GetAnimName(msg));
        }

        /// <summary>
        /// 获取动画时间(秒), 非法值返回-1
        /// </summary>
        public virtual float GetAnimTime(EPlayAnimType animName)
        {
            return -1f;
        }

        /// <summary>
        /// 获取动画fps, 非法值返回-1
        /// </summary>
        public virtual float GetAnimFrameFps(EPlayAnimType animName)
        {
            return -1f;
        }

        /// <summary>
        /// 死亡之舞: plays the death clip once and ends the death (InvokeOnDead) when it is over.
        /// </summary>
        protected void DanceOfDeath()
        {
            isBusy = false;
            float deadTime = 0f;
            string deadName = GetAnimName(EPlayAnimType.eDead);
            if (null != animator && !string.IsNullOrEmpty(deadName))
            {
                animator.Play(deadName, 0.0f, EPlayMode.eOnce);
                deadTime = animator.GetClipTimeSecondByName(deadName);
            }
            int timerId = -1;
            TimerFactory.GetInstance().CreateAndStart(Mathf.Max(0, (int)(deadTime * 1000)), InvokeOnDead, out timerId, false, false, true);
        }

        /// <summary>
        /// 武器资源名 (role_info.bullet_res of this role).
        /// </summary>
        protected string GetWeaponStr()
        {
            int roleType = roleCommonParam.roleType;
            string weapon;
            if (!weaponStrDic.TryGetValue(roleType, out weapon))
            {
                role_info.role_info_data data = Formula_cs.GetRoleInfo(roleType);
                weapon = null == data ? string.Empty : data.bullet_res;
                weaponStrDic[roleType] = weapon;
            }
            return weapon;
        }

        /// <summary>
        /// A pooled weapon effect must not destroy itself: its auto-destruct component is removed.
        /// </summary>
        protected void RemoveOtherComp(GameObject go)
        {
            if (null == go)
            {
                return;
            }
            NcAutoDestruct nc = go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
            if (null != nc)
            {
                Object.Destroy(nc);
            }
        }

        /// <summary>
        /// Sends the tower's arrow from its hook to the target at the given speed.
        /// </summary>
        protected void SetBuildingAttackEffect(ref EffectBuildingArrow effect, Object typeGo, float weaponSpeed)
        {
            if (null == effect || null == effect.srcGo || null == effect.sprite || null == roleCommonObj.targetActor)
            {
                return;
            }
            effect.desGo = roleCommonObj.targetActor.GetGameObject();
            if (null == effect.desGo)
            {
                return;
            }
            float dis = Vector3.Distance(effect.desGo.transform.position, effect.srcGo.transform.position);
            effect.duration = dis / weaponSpeed;
            effect.BeginFlyArrow();
        }

        /// <summary>
        /// Only the component's own state is dropped; the shared common objects belong to the actor.
        /// </summary>
        public override void Destroy()
        {
            if (null != animator)
            {
                animator.Stop();
                animator = null;
            }
            isBusy = false;
            curPlayAnim = EPlayAnimType.eNone;
        }
    }
}
