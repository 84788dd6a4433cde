/*
 * Picks a clip from animList, plays it and reports its length through the inherited lifeTime. The
 * first call across all instances takes the first entry; later calls pick an entry uniformly at
 * random.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PlayAnimRandom : CameraAnimTrigger
{
    public GameObject cameraObject;

    public List<AnimationClip> animList = new List<AnimationClip>();

    /// <summary>
    /// Static, so one flag is shared by every PlayAnimRandom and is cleared by the first call from
    /// any of them.
    /// </summary>
    static bool bFirstTime = true;

    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        if ( null == animation )
        {
            return;
        }

        if ( animList.Count <= 0 )
        {
            return;
        }

        int randomIndex = 0;
        if ( bFirstTime )
        {
            randomIndex = 0;
            bFirstTime = false;
        }
        else
        {
            randomIndex = UnityEngine.Random.Range( 0, animList.Count );
        }

        AnimationClip anim = animList[randomIndex];
        if ( null == anim )
        {
            // A null list entry plays nothing but still reports a one-second lifetime.
            lifeTime = 1.0f;
            return;
        }

        lifeTime = anim.length;
        animation.Play( anim.name );
    }
}
