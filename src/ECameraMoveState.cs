/// <summary>
/// What the battle's follow camera is doing (FollowTargetCamera): following a target's pose,
/// panning after a legion's centre, left free to the player, playing a close-up show, or nothing.
/// The view button (StageBattleFrame) toggles between the first two.
/// </summary>
public enum ECameraMoveState
{
    eFollowTargetMove = 0,
    ePanWithCenter = 1,
    eFree,
    eShowing,
    eNone,
}
