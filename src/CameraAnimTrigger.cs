using UnityEngine;

/// <summary>
/// A camera animation on the camera root: BeginCameraAnim plays it; lifeTime is how long it
/// lasts, in seconds.
/// </summary>
public abstract class CameraAnimTrigger : MonoBehaviour
{
    public float lifeTime = 1f;

    public abstract void BeginCameraAnim(GameObject camRoot, string animName);
}
