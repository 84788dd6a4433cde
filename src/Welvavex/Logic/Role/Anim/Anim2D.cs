/*
 * Base class for sprite roles. On entry it finds a SixWayAnim among the role's children and
 * asserts that one exists. It reports a fixed frame rate of 1 and always reports playing. It
 * rescales a clip's frame rate so the clip fits a preset duration.
 */
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    public class Anim2D : AnimBase
    {
        public Anim2D()
        {
        }

        protected override void Enter()
        {
            base.Enter();
            animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
            ZensaRix.Util.Logger.Assert(null != animator, "error! need SixWayAnim!");
        }

        public override float GetAnimFrameFps(EPlayAnimType animName)
        {
            return 1.0f;
        }

        public override bool IsPlaying(EPlayAnimType msg)
        {
            return true;
        }

        /// <summary>
        /// 根据预置时间获取实际的播放FPS
        /// </summary>
        /// <param name="animName"> 动画名 </param>
        /// <returns> fps </returns>
        public virtual float GetRealFps(string animName)
        {
            var fps = animator.GetClipFpsByName(animName);
            var time = animator.GetClipTimeSecondByName(animName);

            // The fps is scaled so the clip lasts animFpsRatio seconds. For example, a 12 fps clip
            // of 0.5 s with a ratio of 1.0 becomes 12 * 1.0 / 0.5 = 24 fps and lasts 1 s. When the
            // ratio already equals the clip time, the fps is unchanged.
            if (!Mathf.Approximately(playParam.animFpsRatio, time))
                fps *= playParam.animFpsRatio/time;
            return fps;
        }
    }
}
