// Stand-in for uSequencer (WellFired's cut-scene sequencer for Unity): a sequence plays on game time, fires its child events at their FireTime and reports start, stop and finish.
using System;
using System.Collections.Generic;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class USequencerEventAttribute : Attribute
{
    public readonly string EventPath;
    public USequencerEventAttribute(string eventPath) { EventPath = eventPath; }
}

[AttributeUsage(AttributeTargets.Class)]
public class USequencerFriendlyNameAttribute : Attribute
{
    public readonly string FriendlyName;
    public USequencerFriendlyNameAttribute(string friendlyName) { FriendlyName = friendlyName; }
}

public abstract class USEventBase : MonoBehaviour
{
    public float FireTime;
    public float Duration;
    public GameObject AffectedObject { get; set; }

    public abstract void FireEvent();
    public abstract void ProcessEvent(float runningTime);
    public virtual void StopEvent() { }
}

public class USSequencer : MonoBehaviour
{
    public float Duration;              // seconds; an empty sequence ends on its first frame
    public float RunningTime;
    public Action PlaybackStarted;
    public Action PlaybackStopped;
    public Action PlaybackFinished;

    bool mPlaying;
    bool mPaused;
    USEventBase[] mEvents = new USEventBase[0];
    readonly HashSet<USEventBase> mFired = new HashSet<USEventBase>();

    public bool IsPlaying { get { return mPlaying && !mPaused; } }

    // Starts from the beginning, or goes on after Pause.
    public void Play()
    {
        if (mPlaying && mPaused)
        {
            mPaused = false;
            return;
        }
        mPlaying = true;
        mPaused = false;
        RunningTime = 0f;
        mFired.Clear();
        mEvents = GetComponentsInChildren<USEventBase>();
        if (PlaybackStarted != null) PlaybackStarted();
    }

    public void Pause()
    {
        if (mPlaying) mPaused = true;
    }

    public void Stop()
    {
        if (!mPlaying) return;
        foreach (USEventBase e in mFired) if (e != null) e.StopEvent();
        mPlaying = false;
        mPaused = false;
        RunningTime = 0f;
        mFired.Clear();
        if (PlaybackStopped != null) PlaybackStopped();
    }

    void Update()
    {
        if (!mPlaying || mPaused) return;
        RunningTime += Time.deltaTime;
        foreach (USEventBase e in mEvents)
        {
            if (e == null) continue;
            if (!mFired.Contains(e) && RunningTime >= e.FireTime)
            {
                mFired.Add(e);
                e.FireEvent();
            }
            if (mFired.Contains(e) && RunningTime <= e.FireTime + e.Duration) e.ProcessEvent(RunningTime - e.FireTime);
        }
        if (RunningTime >= Duration)
        {
            mPlaying = false;
            if (PlaybackFinished != null) PlaybackFinished();
        }
    }
}
