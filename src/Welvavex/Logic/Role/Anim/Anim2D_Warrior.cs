/*
 * Sprite melee role. Clips are named by animNamePrefix plus "_run", "_idle" or "_attack". Its
 * Enter fetches the SixWayAnim directly instead of calling the base Enter. There is no projectile
 * and no busy flag, so every StartAttack call replays the attack. The attack rate comes from
 * GetRealFps on the "_attack_2" clip, and the play mode comes from playParam.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D_Warrior : Anim2D
    {
        public Anim2D_Warrior()
            : base()
        {
        }

        protected override void Enter() 
        {
            animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
            // The assertion carries an empty message, unlike the base class's assertion.
            Logger.Assert(null != animator, string.Empty);
        }

        /// <summary>
        /// Overridden with an empty body, so no special messages are handled for this role.
        /// </summary>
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

            // Victory loops the idle clip instead of playing a distinct win clip.
            animator.Play(animNamePrefix + idle, 0.0f, EPlayMode.eLoop);
        }
    }
}
