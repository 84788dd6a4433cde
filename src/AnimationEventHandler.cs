using UnityEngine;

/// <summary>
/// Sits beside a frame's Animation; GUIFrameDefaultImpl.PlayAnimation puts here the callbacks
/// for the end of a forward play and of a reverse play.
/// </summary>
public class AnimationEventHandler : MonoBehaviour
{
    public delegate void AnimationEventCB();

    public AnimationEventCB onAnimPlayFin;
    public AnimationEventCB onAnimRevPlayFin;
}
