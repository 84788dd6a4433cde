/*
 * Keeps sprite animators showing the clip that matches the side of Root the main camera sees.
 * Items register through AddItems, and the first one carrying a tk2dSpriteAnimator and a
 * tk2dSprite supplies the ones read here. Each frame Update turns the camera-to-Root angle into
 * one of six facings. When the facing changes, it rebuilds the clip name as {char}_{act}_{dir} and
 * passes it, with the current wrap mode, clip time and stored fps, to every item. Play requests
 * that come back through ItemCallBack are renamed the same way, and left facings reuse the
 * right-side clip names.
 */
using E8Dir = EightWayAnim.E8Dir;
using ZensaRix.Util;
using System.Collections.Generic;

using UnityEngine;
using Welvavex.Logic.Role.Anim;


public class SixWayAnimCenter : MonoBehaviour
{
    /// <summary>
    /// Sector bounds in degrees for the signed angle from Get8DirIdx. Each sector is 45 degrees
    /// wide, centred on 0, ±45, ±90, ±135 and 180.
    /// </summary>
    private const float UpAngle = 22.5f;
    private const float LeftUpAngle = 67.5f;
    private const float LeftAngle = 112.5f;
    private const float LeftDownAngle = 157.5f;
    // 记录当前方向
    private E8Dir curDir = E8Dir.eNone;

    // 记录当前使用的animator
    private List<SixWayAnim> items;
    /// <summary>
    /// Its forward and right axes are compared with the camera's forward to choose the facing.
    /// </summary>
    public GameObject Root;

  

    /// <summary>
    /// The main camera is looked up in Awake, and again in Update or Play while it is still null.
    /// </summary>
    private Camera targetCamera;

    /// <summary>
    /// Taken from the first added item that has the component. The clip name, clip time and frame
    /// events are all read from this one animator.
    /// </summary>
    private tk2dSpriteAnimator animator;
    /// <summary>
    /// Update does nothing until both this and the animator have been found by AddItems.
    /// </summary>
    private tk2dSprite sprite;

    // 播放的wrapmode
    private tk2dSpriteAnimationClip.WrapMode curWrapMode;

    //当前动画的帧率
    private float mCurClipFPS = 0.0f;

    /// <summary>
    /// Multicast subscribers that OnAnimEvent feeds with each triggered frame's eventInfo.
    /// </summary>
    private AnimEventCB mAnimEventCB = null;


    private void Awake()
    {
        // Camera.main can be null this early, so Update and Play retry the lookup.
        targetCamera = Camera.main;
    }

    // Use this for initialization
    void Start() { }

	// Update is called once per frame
	void Update () {
        // There is nothing to drive until AddItems has found both components on an item.
        if (null == animator || null == sprite)
            return;

        if (null == targetCamera)
        {
            targetCamera = Camera.main;
            // The method returns right after a successful lookup, so the facing is first computed
            // on the next frame.
            return;
        }
        
        // 没有需要切帧的节点，说明这个动画不需要切换动画, 或是没有角色动画组件
        if (items == null || items.Count <= 0)
        {
            return;
        }

        // 计算6向的index
        E8Dir dir = Get8DirIdx(targetCamera.transform, Root.transform);

        // curDir starts as eNone, so the first frame with items always switches. After that, only
        // a change of facing rebuilds the clip name.
        if (dir != curDir)
        {
            // 切换动画
            //如果当前clip已经是null了，就直接返回
            tk2dSpriteAnimationClip curClip = animator.CurrentClip;
            // The clip's name, wrap mode and time are all needed to build and continue the new
            // clip.
            if (curClip == null)
                return;

            // from clip name get anim name
            string CharName = string.Empty;
            string ActName = string.Empty;
            E8Dir srcDir = E8Dir.eNone;
            // Only the character and action parts are kept, and srcDir is discarded. For example,
            // "hero_run_3" with the new facing eRight becomes "hero_run_" followed by the integer
            // value of eRight.
            ParseAnimName(curClip.name, out CharName, out ActName, out srcDir);

            string dstAnimName = MakeAnimName(CharName, ActName, dir);

            // Copied so that the switched clip keeps the same looping behaviour as the one it
            // replaces.
            curWrapMode = curClip.wrapMode;

            // The current clip time and fps are passed along, so the new direction's clip can
            // continue from the same point instead of restarting.
            // The new direction is passed as the target, so every item mirrors its sprite for it.
            UpdateItems(new SixWayAnimParam(curWrapMode, dir, dstAnimName, (float)animator.ClipTimeSeconds, this.mCurClipFPS, string.Empty));

            // 更新朝向
            curDir = dir;
        }
    }

    public bool IsEnable()
    {
        return this.enabled;
    }

    public void Enable(bool enable)
    {
        // Clearing enabled stops Unity from calling Update, so the facing stops following the
        // camera. Play requests arriving through ItemCallBack still get renamed.
        this.enabled = enable;
    }

    public void AddItems(SixWayAnim item)
    {
        if (null == items)
        {
            items = new List<SixWayAnim>();
            // Only the item added while the list is still null gets ItemCallBack, so play requests
            // reach this center through that first item.
            item.callBack_Center = ItemCallBack;
        }
        if (null == animator)
        {
            // Once the animator is set, later items do not replace it.
            animator = (tk2dSpriteAnimator)item.GetComponent(typeof(tk2dSpriteAnimator));
        }

        if (null == sprite)
        {
            sprite = (tk2dSprite)item.GetComponent(typeof(tk2dSprite));
        }

        // Items are never removed here. An item added twice receives UpdateAnimator twice.
        items.Add(item);
    }

    public void ItemCallBack(ECBType eType, object param)
    {
        switch (eType)
        {
            // Only ePlay is handled, and every other type is ignored. The param is cast with as,
            // so any object other than a SixWayAnimParam arrives as null.
            case ECBType.ePlay:
                if (param == null)
                    break;
                SixWayAnimParam temp = param as SixWayAnimParam;
                this.Play(temp);
                break;
        }
    }

    private void UpdateItems(SixWayAnimParam param)
    {
        if (items == null || items.Count <= 0)
            return;

        // The count is cached when the loop starts, so items added during the loop are not
        // visited.
        for (int i = 0, imax = items.Count; i < imax; i++)
            items[i].UpdateAnimator(param);
    }

    private void Play(SixWayAnimParam param)
    {
        string CharName = string.Empty;
        string ActName = string.Empty;
        E8Dir DstDir = E8Dir.eNone;
        // The direction parsed from the requested name is only used as a fallback when there is no
        // camera.
        ParseAnimName(param.animName, out CharName, out ActName, out DstDir);

        // If no main camera existed at Awake, the lookup is retried here; without one the requested direction is kept.
        if (null == targetCamera)
            targetCamera = Camera.main;
        // The live camera facing overrides the requested direction, so a play request always shows
        // the side the camera currently sees.
        E8Dir dir = null != targetCamera ? Get8DirIdx(targetCamera.transform, Root.transform) : DstDir;

        // 没做第一次动画加载的判断,相反,会让sixway的动画先播放一次
        string dstAnimName = MakeAnimName(CharName, ActName, dir);
        // The param is modified in place, so the caller's object ends up holding the resolved
        // direction and clip name.
        param.tarDirIdx = dir;
        param.clipName = dstAnimName;
        
        UpdateItems(param);
    }

    public bool IsPlay(string animName)
    {
        if (null == animator)
            return false;

        // The name is checked as given, without being converted to the current facing, so it has
        // to include the direction suffix.
        return animator.IsPlaying(animName);
    }


    public void AddAnimEventCB(AnimEventCB cb)
    {
        // Delegates are chained with +=, so adding the same callback twice makes it run twice per
        // event.
        mAnimEventCB += cb;

        // The animator must already exist, so AddItems has to run first. The handler is installed
        // only when the slot is empty, so an existing handler is left in place and OnAnimEvent is
        // not hooked.
        if (null == animator.AnimationEventTriggered)
        {
            animator.AnimationEventTriggered = OnAnimEvent;
        }
    }

    private void OnAnimEvent(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameId)
    {
        // The frame is looked up first, and its eventInfo goes to every chained subscriber in a
        // single invocation.
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameId);
        if (mAnimEventCB != null)
        {
            mAnimEventCB(frame.eventInfo);
            return;
        }
    }

    public void RemoveAnimEventCB(AnimEventCB cb)
    {
        // The animator handler stays installed, and with no subscribers left OnAnimEvent simply
        // does nothing.
        this.mAnimEventCB -= cb;
    }
    // 设置装饰动画的后缀名，这里不用，因为飞船没有
    public void SetDecoSpriteSuffixName(string suffixName)
    {

    }

    // 设置当前动画的帧率，换装时需要手动重置当前动画帧率
    public void SetCurrentClipFps(float aCurClipFps)
    {
        // This value is read only when Update switches facing. It must therefore be set before the
        // next switch so that the new clip gets the right speed.
        mCurClipFPS = aCurClipFps;
    }

    public void Stop()
    {
        if (null != animator)
            animator.Stop();
    }

    public void Pause()
    {
        if (null != animator)
            animator.Pause();
    }

    public void Resume()
    {
        if (null != animator)
            animator.Resume();

    }

    private void FixSpriteShow(E8Dir dir)
    {
        switch (dir)
        {
            case E8Dir.eLeftDown:
            case E8Dir.eLeft:
            case E8Dir.eLeftUp:
                sprite.FlipX = true;
                break;
            default:
                sprite.FlipX = false;
                break;
        }
    }

    private string MakeAnimName(string charName, string actName, E8Dir dir)
    {
        // Left facings are mapped to their right counterparts (eLeftUp to eUpRight, eLeft to
        // eRight, eLeftDown to eRightDown), so only right-side clip names are ever built.
        if (dir == E8Dir.eLeftUp)
            dir = E8Dir.eUpRight;
        else if (dir == E8Dir.eLeft)
            dir = E8Dir.eRight;
        else if (dir == E8Dir.eLeftDown)
            dir = E8Dir.eRightDown;

        // 组合name  --{charname}_{actname}_{dir}
        return charName + "_" + actName + "_" + ((int)dir).ToString();
    }

    public bool ParseAnimName(string name, out string outCharName, out string outActName, out E8Dir outDirIdx)
    {
        outCharName = string.Empty;
        outActName = string.Empty;
        outDirIdx = E8Dir.eNone;

        // The name is split at its first two underscores, so the character and action parts cannot
        // contain one. For example, "hero_run_3" gives hero, run and (E8Dir)3; "hero_run" and
        // "hero_run_" give eNone and true; "hero" and "hero__3" give false. "hero_run_x" and
        // "a_b_c_1" also give false, because everything after the second underscore must parse as
        // an int. The parsed value is not range-checked.
        int nIndex = name.IndexOf('_');
        if (nIndex < 0)
        {
            Logger.LogWarning("Error! [" + name + "] is not a animation name!");
            return false;
        }
        outCharName = name.Substring(0, nIndex);

        nIndex += 1;
        int nNextIndex = name.IndexOf('_', nIndex);
        outActName = nNextIndex < 0 ? name.Substring(nIndex) : name.Substring(nIndex, nNextIndex - nIndex);
        if (0 >= outActName.Length)
        {
            Logger.LogWarning("Error! [" + name + "] is not a animation name!");
            return false;
        }

        // 如果不存在 方向序列
        if (nNextIndex < 0)
        {
            return true;
        }

        nNextIndex += 1;
        string strDirIdx = name.Substring(nNextIndex);
        if (0 < strDirIdx.Length)
        {
            int iDir = -1;
            if (!int.TryParse(strDirIdx, out iDir))
            {
                Logger.LogWarning("Error! [" + name + "] is not a animation name!");
                return false;
            }
            else
            {
                outDirIdx = (E8Dir)iDir;
            }
        }
        else
            outDirIdx = E8Dir.eNone;
        return true;
    }

    public static E8Dir Get8DirIdx(Transform cameraGo, Transform targetGo)
    {
        Vector3 forward = cameraGo.forward;
        Vector3 right = targetGo.right;
        // The camera's forward takes the y of Root's right instead of zero before it is
        // normalized. A positive dot with Root's right flips the sign, which selects the left-side
        // facings.
        forward.y = right.y;
        forward.Normalize();
        float dotValue = Vector3.Dot(forward, right);
        float symbol = 1.0f;
        if (dotValue > 0.0f)
            symbol = -1.0f;

        Vector3 dirForward = targetGo.forward;
        dirForward.y = right.y;
        // Vector3.Angle returns a value from 0 to 180, so only the sign from the dot product tells
        // left apart from right.
        float angle = Vector3.Angle(dirForward, forward);
        angle = angle * symbol;

        // calc E8Dir
        E8Dir dir = E8Dir.eNone;
        // up
        if (angle < UpAngle && angle > -UpAngle)
            dir = angle > 0.0f ? E8Dir.eUpRight : E8Dir.eLeftUp;
        // left up
        else if (angle < -UpAngle && angle > -LeftUpAngle)
            dir = E8Dir.eLeftUp;
        // left
        else if (angle < -LeftUpAngle && angle > -LeftAngle)
            dir = E8Dir.eLeft;
        // left down
        else if (angle < -LeftAngle && angle > -LeftDownAngle)
            dir = E8Dir.eLeftDown;
        // right up
        else if (angle > UpAngle && angle < LeftUpAngle)
            dir = E8Dir.eUpRight;
        // right
        else if (angle > LeftUpAngle && angle < LeftAngle)
            dir = E8Dir.eRight;
        // right down
        else if (angle > LeftAngle && angle < LeftDownAngle)
            dir = E8Dir.eRightDown;
        // down
        else if ((angle < -LeftDownAngle || angle > LeftDownAngle))
        {
            dir = angle > 0.0f ? E8Dir.eRightDown : E8Dir.eLeftDown;
        }

        // For example, 30 degrees with a positive dot becomes -30 and gives eLeftUp, 100 with a
        // non-positive dot gives eRight, and ±170 gives eRightDown or eLeftDown. An angle of
        // exactly 0 gives eLeftUp. A value landing exactly on a bound, such as 22.5 or -67.5,
        // matches no branch and returns eNone.
        return dir;
    }

    public int GetCurrentClipFrameCount()
    {
        if (null != animator)
        {
            if (animator.CurrentClip != null)
                return animator.CurrentClip.frames.Length;
        }
        // A return of -1 means there is no animator or no current clip.
        return -1;
    }

    public int GetClipFrameCountByName(string animName)
    {
        int count = -1;
        // The clip is resolved through GetActClip, so the count belongs to the clip for the
        // current camera facing.
        tk2dSpriteAnimationClip clip = this.GetActClip(animName);
        if (clip != null)
            count = clip.frames.Length;
        return count;
    }

    public float GetCurrentClipFPS()
    {
        if (null != animator && animator.CurrentClip != null)
            return animator.CurrentClip.fps;

        return -1f;
    }

    public float GetClipFpsByName(string animName)
    {
        if (null != animator)
        {
            tk2dSpriteAnimationClip clip = this.GetActClip(animName);
            if (clip != null)
                return clip.fps;
        }

        return -1f;
    }

    public tk2dSpriteAnimationClip GetActClip(string animName)
    {
        if (null != animator)
        {
            // from anim name
            string CharName = string.Empty;
            string ActName = string.Empty;
            E8Dir DstDir = E8Dir.eNone;
            ParseAnimName(animName, out CharName, out ActName, out DstDir);
            // Any direction in animName is replaced by the current camera facing, so the lookup
            // returns the clip that would be shown right now.
            E8Dir dirIndex = Get8DirIdx(targetCamera.transform, Root.transform);
            string dstAnimName = MakeAnimName(CharName, ActName, dirIndex);
            return animator.GetClipByName(dstAnimName);
        }
        return null;
    }

    public float GetClipTimeSecondByName(string animName)
    {
        float timeSecond = -1f;
        tk2dSpriteAnimationClip clip = this.GetActClip(animName);
        if (clip != null)
            timeSecond = clip.frames.Length / clip.fps;
        return timeSecond;
    }

    public float GetCurrentClipTimeSecond()
    {
        // This is the same playback time that Update hands to the items when it switches facing.
        if (null != animator)
            return (float)animator.ClipTimeSeconds;
        return -1.0f;
    }

    
}
