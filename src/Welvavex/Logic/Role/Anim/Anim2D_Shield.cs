/*
 * Sprite shield-bearer with no projectile. Its Enter only fetches the SixWayAnim, without calling
 * the base Enter and without an assertion. Run, idle, attack and victory clips are chosen by the
 * animNamePrefix plus a suffix.
 */
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D_Shield : Anim2D
    {
        public Anim2D_Shield()
            : base()
        {
        }

        protected override void Enter() 
        {
            animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
        }

        public override void MoveStart()
        {
            animator.Play(animNamePrefix + "_run", Random.Range(0.0f, 0.5f), EPlayMode.eLoop);
        }

        public override void Idle() 
        {
            animator.Play(animNamePrefix + "_idle", 0.0f, EPlayMode.eOnce);
        }

        /// <summary>
        /// There is no busy guard. The play mode comes from playParam, and the rate is derived from
        /// the "_attack_2" clip's timing.
        /// </summary>
        public override void StartAttack(int extension_para = -1)
        {
            string atkAnimName = animNamePrefix + "_attack_2";
            float rfps = GetRealFps(atkAnimName);
            animator.Play(animNamePrefix + "_attack", 0.0f, playParam.mode, rfps);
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
    }
}
