using UnityEngine;

/// <summary>
/// Helpers shared by the battle cameras.
/// </summary>
public static class CamControlCommon
{
    /// <summary>
    /// After the camera root has been moved by offset, turns it back to the battle's viewing
    /// angle (its FollowTargetCamera's centerCameraxR, centerCamerayR). A zero offset, or a root
    /// without a FollowTargetCamera, leaves it as it is.
    /// </summary>
    public static void RotationToSuitable(GameObject camRoot, Vector3 offset)
    {
        if (null == camRoot || Vector3.zero == offset)
        {
            return;
        }
        FollowTargetCamera ft = camRoot.GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
        if (null == ft)
        {
            return;
        }
        camRoot.transform.rotation = Quaternion.Euler(ft.centerCameraxR, ft.centerCamerayR, 0);
    }
}
