/// <summary>
/// State of a SplineController's path: none, a temporary path begun (TempFollowSpline), or a
/// temporary path ended, which hands the camera over to following its target.
/// </summary>
public enum TempLocusState
{
    eNone = 0,
    eBegin,
    eEnd,
}
