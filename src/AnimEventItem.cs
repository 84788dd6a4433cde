using UnityEngine;
using ZensaRix.Util;

/// <summary>
/// Which clip a step of an animation show plays.
/// </summary>
public enum EAnimNameType
{
    eDefault = 0,   // the step's own animName
    eIdle,
    eDead,
}

/// <summary>
/// Whose object a step of an animation show acts for.
/// </summary>
public enum EOtherGoType
{
    ePlayerHero = 0,
    eEnemyHero,
}

/// <summary>
/// One step of an animation show (OnDeadMono runs the steps of an object by index): plays its
/// clip on the object's Animation and calls onEndCb when the clip (or duration, if longer) is
/// over. A disabled step does nothing.
/// </summary>
public class AnimEventItem : MonoBehaviour
{
    public int index;
    public string animName = string.Empty;
    public float duration = 0f;
    [HideInInspector]
    public EAnimNameType playType = EAnimNameType.eDefault;
    [HideInInspector]
    public EOtherGoType otherGoType = EOtherGoType.ePlayerHero;
    public Void_Void onEndCb;

    private Animation anim;

    public void ShowTime(bool show)
    {
        if (!show || !enabled)
        {
            return;
        }
        string clipName = GetClipName();
        float length = duration;
        anim = GetComponentInChildren(typeof(Animation)) as Animation;
        if (null != anim && !string.IsNullOrEmpty(clipName))
        {
            anim.Play(clipName);
            AnimationState animState = anim[clipName];
            if (null != animState && animState.length > length)
            {
                length = animState.length;
            }
        }
        if (0f < length)
        {
            Invoke("EndShow", length);
        }
        else
        {
            EndShow();
        }
    }

    public void ReSet()
    {
        CancelInvoke("EndShow");
        if (null != anim)
        {
            anim.Stop();
        }
    }

    public void ReSetAni()
    {
        ReSet();
        enabled = true;
    }

    private string GetClipName()
    {
        switch (playType)
        {
            case EAnimNameType.eIdle:
                return "idle";
            case EAnimNameType.eDead:
                return "dead";
        }
        return animName;
    }

    private void EndShow()
    {
        if (null != onEndCb)
        {
            onEndCb();
        }
    }
}
