/// <summary>
/// Which bounds a pan would have crossed (PanCamera.ClampOffsetPos/ClampPos), as bit flags:
/// 1 below the minimum x, 4 past the maximum x, 16 past the upper z bound, 32 below the lower z
/// bound; eNone when it stays inside.
/// </summary>
[System.Flags]
public enum EPanOutType
{
    eNone = 0,
}
