// Stand-in for 2D Toolkit (tk2d, Unikron Software's sprite plug-in for Unity): sprites and clip playback keep their values; frames advance on game time and a frame marked triggerEvent raises AnimationEventTriggered.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    /// <summary>
    /// Setting FlipX here changes nothing else; tk2d's FlipX flips the sprite by changing its
    /// scale.
    /// </summary>
    public bool FlipX;
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
    public bool triggerEvent;
    public string eventInfo = "";
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

// The clip library an animator plays from.
public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip mClip;
    float mFps;
    float mTime;
    bool mPlaying;
    bool mPaused;
    int mFrame = -1;

    public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }
    public float ClipFps { get { return mFps; } set { mFps = value; } }
    public float ClipTimeSeconds { get { return mTime; } }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (Library == null || Library.clips == null) return null;
        foreach (tk2dSpriteAnimationClip c in Library.clips)
            if (c != null && c.name == name) return c;
        return null;
    }

    // Plays the clip from clipStartTime seconds in.
    public void PlayFrom(tk2dSpriteAnimationClip clip, float clipStartTime)
    {
        if (clip == null) return;
        mClip = clip;
        mFps = clip.fps;
        mTime = clipStartTime;
        mPlaying = true;
        mPaused = false;
        mFrame = -1;
    }

    public void PlayFrom(string name, float clipStartTime)
    {
        tk2dSpriteAnimationClip clip = GetClipByName(name);
        if (clip == null) Debug.LogError("tk2dSpriteAnimator: no clip named " + name);
        else PlayFrom(clip, clipStartTime);
    }

    public bool IsPlaying(string name) { return mPlaying && mClip != null && mClip.name == name; }
    public void Stop() { mPlaying = false; }
    public void Pause() { mPaused = true; }
    public void Resume() { mPaused = false; }

    void Update()
    {
        if (!mPlaying || mPaused || mClip == null) return;
        mTime += Time.deltaTime;
        int n = mClip.frames.Length;
        if (n == 0) return;
        int f = (int)(mTime * mFps);
        bool done = false;
        switch (mClip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Once:
                if (f >= n) { f = n - 1; done = true; }
                break;
            case tk2dSpriteAnimationClip.WrapMode.Single:
                f = 0;
                done = true;
                break;
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                int period = Math.Max(1, 2 * n - 2);
                f %= period;
                if (f >= n) f = period - f;
                break;
            // LoopSection, RandomFrame and RandomLoop also land here and loop the whole clip in
            // order. tk2d loops only the part from the clip's loop start, and picks frames at
            // random for the random modes.
            default:
                f %= n;
                break;
        }
        if (f != mFrame)
        {
            mFrame = f;
            if (mClip.frames[f] != null && mClip.frames[f].triggerEvent && AnimationEventTriggered != null)
                AnimationEventTriggered(this, mClip, f);
        }
        if (done) mPlaying = false;
    }
}
