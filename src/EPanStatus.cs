/// <summary>
/// Stage of a one-finger pan gesture (PanCamera): idle, pressed, dragging, ended by leaving the
/// drag, ended by lifting the finger.
/// </summary>
public enum EPanStatus
{
    eNone = 0,
    eBegin,
    eMoving,
    eDragEnd,
    eUpEnd,
}
