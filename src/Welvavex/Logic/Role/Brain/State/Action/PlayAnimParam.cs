using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 动画播放参数: what an action asks of the animation component with Exec_msg.
    /// </summary>
    public class PlayAnimParam
    {
        /// <summary>
        /// Playback speed factor; 1 plays the clip at its own speed.
        /// </summary>
        public float animFpsRatio = 1.0f;
        public EPlayMode mode = EPlayMode.eOnce;
        public string animName = string.Empty;
        /// <summary>
        /// The attack cycle in seconds (100 / attack speed).
        /// </summary>
        public float LongRandAttackTime;
    }
}
