/*
 * Plays the named clip on the attached legacy Animation, or does nothing when there is none.
 */
using UnityEngine;

public class CameraPlayAnimCommon : CameraAnimTrigger
{
    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        if ( null == animation )
        {
            return;
        }

        animation.Play( animName );
    }
}
