namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Legion ids of side A: the building (tower) is legion 0 (GroupData gives building teams
    /// LegionId 0), the formation's legions are 1 to 5 and the friend's helper (reinforcement)
    /// is 6; the neutral buildings of a PVE stage count from 101.
    /// </summary>
    public static class BattleDataConst
    {
        public const int BUILD_TEAMGROUP_ID = 0;
        public const int FRIEND_TEAM_GROUP_BUILD_ID = 0;
        public const int FRIEND_TEAM_GROUP_START_ID = 0;
        public const int FRIEND_TEAM_GROUP_ID = 6;
    }

    /// <summary>
    /// The formation's legion ids, 1 to 5.
    /// </summary>
    public enum CountToId
    {
        eCount1 = 1,
        eCount2,
        eCount3,
        eCount4,
        eCount5,
    }
}
