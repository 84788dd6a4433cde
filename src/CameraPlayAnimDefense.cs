/*
 * Plays the attached Animation's default clip, ignoring both the camera root and the clip name.
 */
using UnityEngine;

public class CameraPlayAnimDefense : CameraAnimTrigger
{
   

    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        animation.Play();
    }
}
