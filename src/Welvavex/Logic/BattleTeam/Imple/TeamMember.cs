/*
 * Abstract actor base that turns move and fight requests into the base Actor's Move and Fight
 * calls with fixed action names. It also copies the side and list references from Group objects
 * into the actor. The two-group SetGroupInfo applies our group first, then the target group.
 */
using UnityEngine;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public abstract class TeamMember : Actor
    {
        public TeamMember(Team aOurTeam,
                                    int aRoleType,
                                    EFlagType isFlag = EFlagType.eSoldier)
            : base(aOurTeam, aRoleType, isFlag)
        {          
        }
        public void Move2Direction(Vector3 targetDirection)
        {
            // Destination is the member's formation offset plus the given vector; e.g. offset
            // (1,0,0) plus (0,0,5) gives (1,0,5).
            this.Move(roleCommonParam.relaPosInForm + targetDirection, "Move");
        }
        
        public void SetGroupInfo(Group ourGroup)
        {
            this.SetPlayerSide(ourGroup.GetPlayerSide());
            this.SetOurBuildingTeamList(ourGroup.BuildingTeamList);
            this.SetOurTeamList(ourGroup.TeamList);
            this.SetOurLegionList(ourGroup.LegionList);
        }
        public void SetTargetGroupInfo(Group targetGroup)
        {
            this.SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
            this.SetTargetTeamList(targetGroup.TeamList);
            this.SetTargetLegionList(targetGroup.LegionList);
        }
        public void SetGroupInfo(Group ourGroup,Group targetGroup)
        {
            this.SetGroupInfo(ourGroup);
            this.SetTargetGroupInfo(targetGroup);
        }
        public virtual void Move2Pos(Vector3 targetPos)
        {
            this.Move(targetPos, "Move");
        }

        public void Fight(Team targetTeam)
        {
            // targetTeam is not passed on; only the action name reaches the base Fight.
            this.Fight("Fight");
        }
    }
}
