/*
 * Base class for model roles, driven by an AnimationWrap. Enter finds the wrapper in the role's
 * children and immediately loops the idle clip. GetAnimName maps play types to clip names.
 * StartAttack plays playParam.animName scaled by animFpsRatio. The time and fps queries only know
 * the attack type, which reads the "attack01" clip, and they return -1 otherwise or when no
 * animator exists. OnAnimEventCB is an empty hook. This class never registers it, and subclasses
 * register it in their own Enter.
 */
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim3D : AnimBase
    {
        public Anim3D()
        { }

        protected override void Enter()
        {
            base.Enter();
            // The `as` cast yields null when no AnimationWrap is found.
            animator = roleCommonObj.go.GetComponentInChildren(typeof(AnimationWrap)) as AnimationWrap;
            animator.Play(GetAnimName(Welvavex.Logic.Role.Anim.EPlayAnimType.eIdle), 0.0f, EPlayMode.eLoop);
        }

        public override void MoveStart()
        {
            animator.Play("run", Random.Range(0.0f, 0.5f), EPlayMode.eLoop);
        }

        /// <summary>
        /// eIdle, eOnlyIdle and eBeStatic all map to "idle". Types with no case, and any future
        /// enum values, return an empty string.
        /// </summary>
        public override string GetAnimName(Welvavex.Logic.Role.Anim.EPlayAnimType msg)
        {
            switch (msg)
            {
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eMoveStart:
                    return "run";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eIdle:
                    return "idle";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eOnlyIdle:
                    return "idle";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eBeStatic:
                    return "idle";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eStartAttack:
                    return "StartAttack";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eDead:
                    return "dead";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eVictory:
                    return "win";
                case Welvavex.Logic.Role.Anim.EPlayAnimType.eBeHit:
                    return "hit";
                }
            return string.Empty;
        }

        public override void Idle()
        {
            string idle = "idle";

            animator.Play(idle, 0.0f, EPlayMode.eOnce);
        }

        protected override void OnlyIdle()
        {
            string idle = "idle";
            animator.Play(idle, 0.0f, EPlayMode.eOnce);
        }

        /// <summary>
        /// A missing animator makes the attack a silent no-op.
        /// </summary>
        public override void StartAttack(int extension_para = -1)
        {
            if (null == animator)
            {
                return;
            }
            float realFps = 1;
            // realFps ends up equal to animFpsRatio. For example, a ratio of 1.5 plays the clip at
            // 1.5, and 1 leaves it at 1.
            if (playParam.animFpsRatio != 1)
            {
                realFps *= playParam.animFpsRatio;
            }
            animator.Stop();
            animator.Play(playParam.animName, 0.0f, playParam.mode, realFps);
        }

        /// <summary>
        /// 获取动画时间
        /// </summary>
        /// <param name="animName">动画名称枚举</param>
        /// <returns>动画时间(单位秒),非法值返回-1</returns>
        public override float GetAnimTime(Welvavex.Logic.Role.Anim.EPlayAnimType animName)
        {
            // -1 marks an invalid result, returned when there is no animator or the type is
            // anything other than eStartAttack.
            float animTime = -1;
            if (null != animator)
            {
                switch (animName)
                {
                    case Welvavex.Logic.Role.Anim.EPlayAnimType.eStartAttack:
                        // The length is read from "attack01", whichever clip StartAttack plays
                        // from playParam.animName.
                        animTime = animator.GetClipTimeSecondByName("attack01");
                        break;
                    default:
                        break;
                }
            }

            return animTime;
        }
        /// <summary>
        /// 获取动画fps
        /// </summary>
        /// <param name="animName">动画名称枚举</param>
        /// <returns>动画fps,非法值返回-1</returns>
        public override float GetAnimFrameFps(Welvavex.Logic.Role.Anim.EPlayAnimType animName)
        {
            // Same -1 rule as GetAnimTime, applied to the "attack01" clip's fps.
            float animFps = -1;
            if (null != animator)
            {
                switch (animName)
                {
                    case Welvavex.Logic.Role.Anim.EPlayAnimType.eStartAttack:
                        animFps = animator.GetClipFpsByName("attack01");
                        break;
                    default:
                        break;
                }
            }

            return animFps;
        }

        protected override void BeHit()
        {
            if (null != animator)
            {
                animator.Play("hit", 0.0f, EPlayMode.eOnce);
            }
        }

        public override void Dead()
        {
            DanceOfDeath();
        }

        public override void Victory()
        {
            // Victory plays "win" once, whereas the sprite roles loop their idle clip.
            animator.Play("win", 0.0f, EPlayMode.eOnce);
        }

        protected virtual void OnAnimEventCB(string evtName)
        {
        }
    }
}
