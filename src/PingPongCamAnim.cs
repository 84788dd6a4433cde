/*
 * Plays a named clip forward, or backward when the name ends with a _back suffix. If the Animation
 * is already playing, it resumes from the clip's current point so the camera reverses without a
 * jump.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PingPongCamAnim : CameraAnimTrigger
{
    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        if ( null == animation )
        {
            return;
        }

        float speed = 1f;
        float normalizedTime = 0f;
        if ( animName.Contains( "_back" ) )
        {
            // Example: Zoom_back becomes Zoom, with speed -1 and a start at normalized time 1, the
            // clip's end.
            animName = animName.Remove( animName.IndexOf( "_back" ) );
            speed = -1f;
            normalizedTime = 1f;
        }

        AnimationState animState = animation[animName];
        if (animation.isPlaying)
        {
            normalizedTime = animState.normalizedTime;
            animation.Stop();
        }
        animState.normalizedTime = normalizedTime;
        animState.speed = speed;

        animation.Play( animName );
    }
}
