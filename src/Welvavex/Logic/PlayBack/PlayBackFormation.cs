/*
 * Holds a formation for playback: an id, a start position for each side's group and each side's
 * group data. Callers set the position and group for each side, then read them back. SetGroup
 * picks the slot from the EPlayerSide value.
 */
namespace Welvavex.Logic.PlayBack
{
    using UnityEngine;
    using Welvavex.Logic.Formation.Mgr;
    using Welvavex.Logic.Role.CoDef;
    using Welvavex.Logic.CoDef;
    using Welvavex.Logic.Role.Imple;
    using ZensaRix.Util;
	
    public class PlayBackFormation {

        public int Id;
        private Vector3 groupA_pos = Vector3.zero;
        private Vector3 groupB_pos = Vector3.zero;
        private GroupData groupA, groupB;

        public PlayBackFormation()
        {

        }

        public void SetGroupAPos(Vector3 v)
        {
            groupA_pos.x = v.x;
            groupA_pos.y = v.y;
            groupA_pos.z = v.z;
        }

        public void SetGroupBPos(Vector3 v)
        {
            groupB_pos.x = v.x;
            groupB_pos.y = v.y;
            groupB_pos.z = v.z;
        }

        public Vector3 GetGroupAPos()
        {
            // Vector3 is a struct, so callers get a copy, and changing it doesn't move the stored
            // position.
            return groupA_pos;
        }

        public Vector3 GetGroupBPos()
        {
            return groupB_pos;
        }

        public GroupData GetGroupA()
        {
            return groupA;
        }

        public GroupData GetGroupB()
        {
            return groupB;
        }

        public void SetGroup(GroupData group, EPlayerSide side)
        {
            if (side == EPlayerSide.ePlayerA)
            {
                // Stores a new GroupData built from the argument rather than the caller's
                // instance. Sides other than A and B are ignored.
                groupA = new GroupData(group);
            } else if (side == EPlayerSide.ePlayerB)
            {
                groupB = new GroupData(group);
            }
        }

        public void PrintGroupTeamList()
        {
            // This needs SetGroup for side A to have run first, because groupA starts unset.
            Logger.LogMsg("GroupA : ");
            Logger.LogMsg(groupA.TeamList.Count.ToString());
        }
    }
}
