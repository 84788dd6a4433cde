/*
 * Plays the named legacy clip at normal speed, or, when forward is cleared, starts it at its end
 * with speed -1 so it runs backward to the start.
 */
using UnityEngine;

public class CameraPlayAnimSpy : CameraAnimTrigger
{
    public bool forward = true;

    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        AnimationState animState = animation[animName];
        if ( forward )
        {
            animState.speed = 1;
        }
        else
        {
            animState.normalizedTime = 1.0f;
            animState.speed = -1;
        }
        animation.Play( animName );
    }
}
