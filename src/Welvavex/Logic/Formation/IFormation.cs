/*
 * Formation data contract. Loaders return GroupData for enemy, building or role teams, or for a
 * given EFormInfoType, and neutral teams come back as a List<TeamData>. Save calls write a
 * GroupData back, and the simple save has a sync flag.
 */
using System.Collections.Generic;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;

namespace Welvavex.Logic.Formation
{
    public enum ESimpleFormationType
    {
        eNone = 0,
        eTrig = 1001,
        eLine = 1002,
        eTest1 = 1003,
    }

    public interface IFormation
    {
        GroupData LoadEnemyBattleTeamData(UData.ELevelType stageType, EPlayerSide side, int id);
        GroupData LoadBattleBuildingTeamData(EPlayerSide side, int formId);
        GroupData LoadBattleRoleTeamData(EPlayerSide side, int formId);
        void SaveASideFormationInfo2DB(GroupData groupData);
        void SaveASideFormationInfo2DB_Simple(GroupData groupData, bool syncToServer);
        void SaveASideFormationLocInfo(GroupData groupData);
        GroupData LoadFormInfo(EFormInfoType formType, EPlayerSide side, int id, UData.ELevelType stageType);
        List<TeamData> LoadNeutralInfo(UData.ELevelType stageType);
        void Destroy();
    }
}
