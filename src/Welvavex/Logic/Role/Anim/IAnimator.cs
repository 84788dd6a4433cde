/*
 * Declares an animator that plays named clips in once, loop, ping-pong or single mode, reports
 * clip length and frame rate by name, pauses and resumes, and passes animation events by name to
 * registered callbacks.
 */
using UnityEngine;

namespace Welvavex.Logic.Role.Anim
{
    // 动画事件回调
    public delegate void AnimEventCB(string evtName);

    /// <summary>
    /// 动画器类型
    /// </summary>
    public enum EAnimatorType
    {
        eSixWay2DAnimator = 0,      // 六方向2D动画
        eEightWay2DAnimator,        // 八方向2D动画
        eAnimation3DAnimator,       // 3D动画
        /// <summary>
        /// This is 3, the number of animator types.
        /// </summary>
        eMax,
    }

    /// <summary>
    /// 播放的动画类型
    /// </summary>
    public enum EPlayAnimType
    {
        eStartAttack = 0,
        eMoveStart,
        eIdle,
        eBeStatic,
        eDead,
        eVictory,
        eSkill,
        eBeHit,
        eOnlyIdle,
        /// <summary>
        /// eNone is last at 9, not 0, so a default value of this type means eStartAttack.
        /// </summary>
        eNone,
    }

    /// <summary>
    /// 播放模式
    /// </summary>
    public enum EPlayMode
    {
        eOnce = 0,
        eLoop,
        ePingPong,
        eSingle,
    }

    public interface IAnimator
    {
        void Stop();
        void SetCurrentClipFps(float fps);
        float GetClipTimeSecondByName(string animName);
        float GetClipFpsByName(string name);
        bool IsEnable();
        void Enable(bool enable);
        void Play(string animName, float clipStartTime, EPlayMode mode, float clipFps = 0);
        bool IsPlay(string animName);
        /// <summary>
        /// Each callback gets the event name; unregister it through RemoveAnimEventCB.
        /// </summary>
        void AddAnimEventCB(AnimEventCB cb);
        void RemoveAnimEventCB(AnimEventCB cb);
        void Pause();
        void Resume();
    }
}
