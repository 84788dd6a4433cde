/*
 * Drives a list of Animation components together, each one playing the clip whose name is at the
 * same index in animNames. Play runs them forward or backward at animSpeed. SetAnimFactor sets the
 * speed that later Play calls use and moves each clip to a normalized time.
 */
using UnityEngine;
using ZensaRix.Util;
using System.Collections.Generic;

public class PlayAnimationTogether : MonoBehaviour
{

    public List<Animation> animComps = null;
    public string animString = string.Empty;
    //新版对应的动画名字 要在此处输入 
    public List<string> animNames = new List<string>();


    /// <summary>
    /// Set only by SetAnimFactor; Play negates it for backward playback.
    /// </summary>
    int animSpeed = 1;

    public void Awake()
    {
    }

    public void Play( bool playForward )
    {
        if ( null == animComps )
        {
            Logger.Assert(false, "Animation is Null!!" );
            return;
        }

        for (int i = 0, max = animComps.Count; i < max; ++i )
        {
            Animation aAnim = animComps[i];
            // A component without a matching non-empty name is skipped, so animNames may be
            // shorter than animComps.
            if (animNames.Count <= i)
                continue;

            if (string.IsNullOrEmpty(animNames[i]))
                continue;

            AnimationState aState = aAnim[animNames[i]];
            // A negative speed plays the clip in reverse; with animSpeed at 0 the clip does not
            // advance.
            aState.speed = playForward ? animSpeed : -animSpeed;
            aAnim.Play(animNames[i]);
        }
    }

    ///animSpeed值1 或 0 animFactor 0. - 1.  animSpeed 要 *  animFactor
    public void SetAnimFactor( float factor , int iSpeed = 1 )
    {
        animSpeed = iSpeed;
        for (int i = 0, max = animComps.Count; i < max; ++i)
        {
            Animation aAnim = animComps[i];
            if (animNames.Count <= i)
                continue;

            if (string.IsNullOrEmpty(animNames[i]))
                continue;

            AnimationState aState = aAnim[animNames[i]];
            // The factor is a normalized position: 0.5 puts each clip at its midpoint and 1 at its
            // end.
            aState.normalizedTime = factor;
        }
    }
}
