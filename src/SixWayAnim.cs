/*
 * Drives a tk2d sprite animator for a character drawn in six facing directions, with left-facing
 * views made by flipping right-facing clips. Play does not play anything itself: it packs the
 * request into a SixWayAnimParam and hands it to callBack_Center. UpdateAnimator(param) then
 * applies the clip name, wrap mode, start time and fps to the animator. Clip queries parse a name
 * of the form character_action_direction, replace the direction with one computed from the camera
 * and Root, and look up the rebuilt name. Animator events are forwarded to registered AnimEventCB
 * delegates.
 */
using E8Dir = EightWayAnim.E8Dir;
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;


/// <summary>
/// Carries one play request; Play fills only the wrap mode, start time, fps and animName.
/// </summary>
public class SixWayAnimParam
{
    public tk2dSpriteAnimationClip.WrapMode wrapMode;
    public E8Dir tarDirIdx;
    public string clipName;
    public float clipSeconds;
    public float clipFPS;
    public string animName;
    public SixWayAnimParam(tk2dSpriteAnimationClip.WrapMode aWrapMode, E8Dir aTarDirIdx, string aClipName, float aClipSeconds, float aClipFPS, string aAnimName)
    {
        wrapMode = aWrapMode;
        tarDirIdx = aTarDirIdx;
        clipName = aClipName;
        clipSeconds = aClipSeconds;
        clipFPS = aClipFPS;
        animName = aAnimName;
    }
}

// 6向动画管理器
public class SixWayAnim : MonoBehaviour, IAnimator
{
    /// <summary>
    /// Bin edges in degrees, 45 apart, for the signed angle that Get8DirIdx computes.
    /// </summary>
    private const float UpAngle = 22.5f;
    private const float LeftUpAngle = 67.5f;
    private const float LeftAngle = 112.5f;
    private const float LeftDownAngle = 157.5f;

    // 主动画根节点
    public GameObject Root;

    //方向指示节点
    // 注意：Camera.main变量已经可以在Awake之前被调用
    // 不能要求在Awake中为targetCamera赋值
    // 只能在Start中判空为main
    private Camera targetCamera;

    //当前动作方向
    // 动画播放接口的调用细节
    // 动作不允许比中途改变方向 这么做会造成动画播放的巨大开销
    // 除非指定清理动画资源的标记 (尚不允许)
    // 新动作的方向 调用后即生效 无论是否播放新动作

    E8Dir curDir = E8Dir.eNone;

    //动画状态管理器
    // 非NULL
    // 本组件在加载预制件的时候连带加载
    private tk2dSpriteAnimator animator = null;
    private tk2dSprite sprite = null;


    //动作的播放字符串描述
    //动作名格式：角色名_动作名_方向下标
    // 具体角色动作名成、角色动作下标取决于具体动作图集
    // 方向下标 '0' 算 '8' 一组动画
    private string curClipName = string.Empty;
    /// <summary>
    /// Settings of the last applied request; SetCurrentClipFps changes only the stored fps, which
    /// reaches the animator on the next UpdateAnimator call.
    /// </summary>
    private tk2dSpriteAnimationClip.WrapMode curWrapMode;
    private float curClipFPS;
    private float curTimeSeconds;


    public CallBack_Center callBack_Center;

    private AnimEventCB mAnimEventCB;

    #region Unity特有

    // 初始化
    void Awake()
    {
        // Camera.main may still be null this early, so Start tries again.
        targetCamera = Camera.main;

        // 获得管理器
        animator = GetComponent<tk2dSpriteAnimator>();
        Logger.Assert(null != animator, " tk2dSpriteAnimator Get failed !! !! ");

        sprite = GetComponent<tk2dSprite>();
        Logger.Assert(null != sprite, string.Empty);
    }

    // 第一帧即可获得正确的Main Camera
    void Start()
    {
        //可能在camera更新之前创建我们的组件
        // 找到了正式摄像机
        if (null == targetCamera)
        {
            targetCamera = Camera.main;
        }
    }

    /// <summary>
    /// Stores every field of the request and then plays it; the clip is found by clipName, and
    /// animName is not used.
    /// </summary>
    public void UpdateAnimator(SixWayAnimParam param)
    {
        curDir = param.tarDirIdx;
        curClipName = param.clipName;
        curWrapMode = param.wrapMode;
        curClipFPS = param.clipFPS;
        curTimeSeconds = param.clipSeconds;
        UpdateAnimator();
    }

    void UpdateAnimator()
    {
        //方向档案分析与补全
        // 方向转换

        FixSpriteShow(curDir);

        //动作档案
        // 播放动作
        tk2dSpriteAnimationClip curClip = animator.GetClipByName(curClipName);

        // An unknown clip name still leaves the sprite flipped for the new direction, while the
        // previous clip keeps playing.
        if (curClip == null) return;

        // The wrap mode is written onto the clip object itself, so it stays with that clip
        // afterwards.
        curClip.wrapMode = curWrapMode;


        animator.PlayFrom(curClip, curTimeSeconds);
        animator.ClipFps = curClipFPS;
    }
    #endregion

    #region 接口继承
    public bool IsEnable()
    {
        return enabled;
    }
    public void Enable(bool enable)
    {
        enabled = enable;
    }

    // 播放新动作
    // 工具数 与动作无关
    public void Play(string animName, float clipStartTime, EPlayMode mode, float clipFps)
    {
        if (null != this.callBack_Center)
        {
            if (clipFps == 0)
            {
                clipFps = -1;
            }

            tk2dSpriteAnimationClip.WrapMode wrapt = tk2dSpriteAnimationClip.WrapMode.Once;
            switch (mode)
            {
                case EPlayMode.eLoop: wrapt = tk2dSpriteAnimationClip.WrapMode.Loop; break;
                case EPlayMode.eOnce: wrapt = tk2dSpriteAnimationClip.WrapMode.Once; break;
                case EPlayMode.ePingPong: wrapt = tk2dSpriteAnimationClip.WrapMode.PingPong; break;
                case EPlayMode.eSingle: wrapt = tk2dSpriteAnimationClip.WrapMode.Single; break;
                default: break;
            }
            // The direction is left as eNone and the clip name empty, while UpdateAnimator plays
            // by clipName.
            this.callBack_Center.Invoke(ECBType.ePlay, new SixWayAnimParam(wrapt, E8Dir.eNone, string.Empty, clipStartTime, clipFps, animName));
        }
    }

    // 是否播放某动作
    public bool IsPlay(string animName)
    {
        if (null == animator) //Awake还没调用
        {
            return false;
        }

        return animator.IsPlaying(animName);
    }

    public void AddAnimEventCB(AnimEventCB cb)
    {
        mAnimEventCB += cb;
        // The handler is attached only while the animator event has no subscribers, so repeated
        // registrations share one hook; the animator must already have been found in Awake.
        if (animator.AnimationEventTriggered == null)
        {
            animator.AnimationEventTriggered += OnAnimEvent;
        }
    }

    private void OnAnimEvent(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameId)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameId);
        if (mAnimEventCB != null)
        {
            mAnimEventCB(frame.eventInfo);
        }
    }

    public void RemoveAnimEventCB(AnimEventCB cb)
    {
        // Only the delegate is removed; the animator keeps calling OnAnimEvent, which does nothing
        // once no callbacks remain.
        mAnimEventCB -= cb;
    }

    public void SetDecoSpriteSuffixName(string suffixName)
    {
    }

    public void SetCurrentClipFps(float aCurClipFps)
    {
        curClipFPS = aCurClipFps;
    }

    // 停止动作
    // 必须调用此接口来保证动画资源的正确释放！
    public void Stop()
    {
        if (null != animator)
        {
            animator.Stop();
        }
    }

    // 暂停动作
    public void Pause()
    {
        if (null != animator)
        {
            animator.Pause();
        }
    }

    // 继续接口
    public void Resume()
    {
        if (null != animator)
        {
            animator.Resume();
        }
    }
    #endregion
    #region 动作播放相关

    // 修正角色画面
    // 实现3个水平翻转
    void FixSpriteShow(E8Dir dir)
    {
        // Flips for enum values from eLeftDown through eLeftUp inclusive, so which directions flip
        // depends on how E8Dir is numbered.
        sprite.FlipX = (E8Dir.eLeftUp >= dir && E8Dir.eLeftDown <= dir);
    }

    /// <summary>
    /// Left directions map to their mirrors, so "hero", "run" with eLeft yields "hero_run_"
    /// followed by eRight's integer value.
    /// </summary>
    private string MakeAnimName(string charName, string actName, E8Dir dir)
    {
        // 通过动画方向 确定FlipX值
        if (E8Dir.eLeftUp == dir)
        {
            dir = E8Dir.eUpRight;
        }
        else if (E8Dir.eLeft == dir)
        {
            dir = E8Dir.eRight;
        }
        else if (E8Dir.eLeftDown == dir)
        {
            dir = E8Dir.eRightDown;
        }

        return (charName + "_" + actName + "_" + ((int)dir).ToString());

    }

    /// <summary>
    /// Splits at the first two underscores. "hero_run_3" gives hero, run and direction 3;
    /// "hero_run" and "hero_run_" succeed with eNone. "hero", "hero__3", "hero_run_x" and "a_b_c_3"
    /// fail with a warning. Outputs read before a failure stay set.
    /// </summary>
    public bool ParseAnimName(
        string name,
        out string outCharName, out string outActName, out E8Dir outDirIdx)
    {
        outCharName = string.Empty;
        outActName = string.Empty;
        outDirIdx = E8Dir.eNone;
        int first = name.IndexOf('_');
        if (first < 0)
        {
            Logger.LogWarning("Error! [" + name + "] is not a animation name!");
            return false;
        }

        outCharName = name.Substring(0, first);

        ++first;
        int second = name.IndexOf('_', first);
        outActName = (second < 0) ? (name.Substring(first)) : (name.Substring(first, second - first));
        if (0 >= outActName.Length)
        {
            Logger.LogWarning("Error! [" + name + "] is not a animation name!");
            return false;
        }
        if (second < 0)
        {
            return true;
        }


        ++second;
        string dirString = name.Substring(second);
        if (0 < dirString.Length)
        {
            int dirIdx = -1;
            if (false == int.TryParse(dirString, out dirIdx))
            {
                Logger.LogWarning("Error! [" + name + "] is not a animation name!");
                return false;
            }
            outDirIdx = (E8Dir)dirIdx;
        }
        else
        {
            outDirIdx = E8Dir.eNone;
        }

        return true;
    }
    #endregion

    // 记录出现问题原因 不能引入ezPlay
    public static E8Dir Get8DirIdx(Transform cameraGo, Transform targetGo)
    {
        // Returns one of six directions, or eNone, from the signed horizontal angle between the
        // camera's forward vector and the target's forward vector.
        Vector3 nowCameraDir = cameraGo.forward;
        Vector3 nowSpriteDir = targetGo.right;
        //------------将摄像机方向变换到平面方向--------------
        nowCameraDir.y = nowSpriteDir.y;
        nowCameraDir.Normalize();
        //--判断是顺时针还是逆时针--
        float tempCross = Vector3.Dot(nowCameraDir, nowSpriteDir);
        float tempF = 1.0f;
        // A positive dot with the target's right vector makes the angle negative, so negative
        // angles fill the left-hand bins.
        if (tempCross > 0)
            tempF = -1.0f;
        //------------将精灵物体变成2d侧身效果--------------
        Vector3 nowSpriteDir2 = targetGo.forward;
        nowSpriteDir2.y = nowSpriteDir.y;
        float angel2D = Vector3.Angle(nowSpriteDir2, nowCameraDir);
        angel2D *= tempF;
        E8Dir curDir = E8Dir.eNone;
        // An angle of 100 with a positive dot becomes -100 and gives eLeft; with a negative dot it
        // gives eRight, and 0 gives eLeftUp. All comparisons are strict, so an angle exactly on an
        // edge, such as 22.5, returns eNone.
        if (angel2D < UpAngle && angel2D > (0 - UpAngle))
        {
            curDir = (angel2D > 0) ? E8Dir.eUpRight : E8Dir.eLeftUp;
        }
        else if (angel2D < (0 - UpAngle) && angel2D > (0 - LeftUpAngle))
        {
            //-(UpAngle,LeftUpAngle)
            curDir = E8Dir.eLeftUp;
        }
        else if (angel2D < (0 - LeftUpAngle) && angel2D > (0 - LeftAngle))
        {
            //(LeftUpAngle,LeftAngle)
            curDir = E8Dir.eLeft;
        }
        else if (angel2D < (0 - LeftAngle) && angel2D > (0 - LeftDownAngle))
        {
            curDir = E8Dir.eLeftDown;
        }
        else if (angel2D > UpAngle && angel2D < LeftUpAngle)
        {
            curDir = E8Dir.eUpRight;
        }
        else if (angel2D > LeftUpAngle && angel2D < LeftAngle)
        {
            curDir = E8Dir.eRight;
        }
        else if (angel2D > LeftAngle && angel2D < LeftDownAngle)
        {
            curDir = E8Dir.eRightDown;
        }
        else if (angel2D < 0 - LeftDownAngle || angel2D > LeftDownAngle)
        {
            curDir = (angel2D > 0) ? E8Dir.eRightDown : E8Dir.eLeftDown;
        }
        return curDir;
    }

    public int GetCurrentClipFrameCount()
    {
        if ((null != animator) && (null != animator.CurrentClip))
        {
            // This and the getters below return -1 when there is no animator or no clip.
            return animator.CurrentClip.frames.Length;
        }
        return -1;
    }

    public int GetClipFrameCountByName(string animName)
    {
        int curClipFrameCount = -1;
        tk2dSpriteAnimationClip tempClip = GetActClip(animName);
        if (null != tempClip)
        {
            curClipFrameCount = tempClip.frames.Length;
        }
        return curClipFrameCount;
    }

    public float GetCurrentClipFPS()
    {
        if ((null != animator) && (null != animator.CurrentClip))
        {
            return animator.CurrentClip.fps;
        }
        return -1;
    }

    public float GetClipFpsByName(string animName)
    {
        if ((null != animator))
        {
            tk2dSpriteAnimationClip tempClip = GetActClip(animName);
            if (null != tempClip)
            {
                return tempClip.fps;
            }
        }
        return -1;
    }
    /// <summary>
    /// The direction in the name is parsed but discarded; it is recomputed from targetCamera and
    /// Root, so both must be set. A name that fails to parse is still looked up from whatever parts
    /// were read.
    /// </summary>
    public tk2dSpriteAnimationClip GetActClip(string animName)
    {
        if ((null != animator))
        {
            string tempCharName = string.Empty;
            string tempActName = string.Empty;
            E8Dir tempByteDirIdx = E8Dir.eNone;
            ParseAnimName(animName, out tempCharName, out tempActName, out tempByteDirIdx);
            //计算出动作方向播放对应动作
            E8Dir dirIdx = Get8DirIdx(targetCamera.transform/*摄像机的方向*/, Root.transform/*目标的方向*/);
            string aniName = MakeAnimName(tempCharName, tempActName, dirIdx);

            return animator.GetClipByName(aniName);
        }
        return null;
    }

    public float GetClipTimeSecondByName(string animName)
    {
        float tempClipTimeSencond = -1;
        tk2dSpriteAnimationClip tempClip = GetActClip(animName);
        if (null != tempClip)
        {
            // 12 frames at 8 fps gives 1.5 seconds.
            tempClipTimeSencond = tempClip.frames.Length / tempClip.fps;//相除结果相同
        }
        return tempClipTimeSencond;
    }
    public float GetCurrentClipTimeSecond()
    {
        if ((null != animator))
        {
            return animator.ClipTimeSeconds;
        }
        return -1;
    }
}
