using UnityEngine;

/// <summary>
/// Whether the player is dragging the battle camera, and where the drag began (on the ground
/// and on the screen); PanCameraOnBattle_AutoMove reports the begin and the end.
/// </summary>
public class DragCameraSign
{
    private static DragCameraSign inst = null;

    public static DragCameraSign GetInstance()
    {
        if (null == inst)
        {
            inst = new DragCameraSign();
        }
        return inst;
    }

    private bool dragging = false;
    private Vector3 beginGroundPos = Vector3.zero;
    private Vector3 beginTouchPos = Vector3.zero;

    public void DragCameraBegin(Vector3 groundPos, Vector3 touchPos)
    {
        dragging = true;
        beginGroundPos = groundPos;
        beginTouchPos = touchPos;
    }

    public void DragCameraEnd()
    {
        dragging = false;
    }
}
