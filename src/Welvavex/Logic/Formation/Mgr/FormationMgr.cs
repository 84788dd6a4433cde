using System.Collections.Generic;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.Formation.Mgr
{
	/// <summary>
	/// 阵型管理: builds the GroupData of a side from the form tables (player form, pve form by
	/// checkpoint, pvp enemy form) and saves side A's form. A form that has no waves of its own
	/// is wave 1 as a whole. The last group loaded per side gives the wave count.
	/// </summary>
	public class FormationMgr : IFormation
	{
		private static FormationMgr instance;
		private Dictionary<EPlayerSide, GroupData> lastGroupDic = new Dictionary<EPlayerSide, GroupData>();

		public static FormationMgr GetInstance()
		{
			if (null == instance)
			{
				instance = new FormationMgr();
			}
			return instance;
		}

		public GroupData LoadEnemyBattleTeamData(ELevelType stageType, EPlayerSide side, int id)
		{
			GroupData gd = new GroupData(side);
			gd.GFormId = id;
			gd.LoadEnemyInfo(stageType, id, 0);
			return Keep(side, gd);
		}

		public GroupData LoadBattleBuildingTeamData(EPlayerSide side, int formId)
		{
			GroupData gd = new GroupData(side);
			gd.GFormId = formId;
			gd.BuildingTeamList = gd.LoadPlayerBuilding(formId);
			gd.ReFreshTeamList();
			return Keep(side, gd);
		}

		public GroupData LoadBattleRoleTeamData(EPlayerSide side, int formId)
		{
			GroupData gd = new GroupData(side);
			gd.GFormId = formId;
			gd.RoleTeamList = gd.LoadPlayerRole(formId);
			gd.ReFreshTeamList();
			return Keep(side, gd);
		}

		public GroupData LoadFormInfo(EFormInfoType formType, EPlayerSide side, int id, ELevelType stageType)
		{
			GroupData gd = new GroupData(side);
			gd.GFormId = id;
			switch (formType)
			{
				case EFormInfoType.ePveForm:
					gd.LoadPlayerBinfoFromDB_SimpleByFormationType(id, 0);
					break;
				case EFormInfoType.ePvpForm:
					gd.BuildingTeamList = gd.LoadPvpBuildingRole(id);
					gd.RoleTeamList = gd.LoadPvpPlayerRole(id);
					gd.ReFreshTeamList();
					break;
				case EFormInfoType.ePlayer:
					gd.BuildingTeamList = gd.LoadPlayerBuilding(id);
					gd.RoleTeamList = gd.LoadPlayerRole(id);
					gd.ReFreshTeamList();
					break;
			}
			return Keep(side, gd);
		}

		public List<TeamData> LoadNeutralInfo(ELevelType stageType)
		{
			return new GroupData(EPlayerSide.ePlayerCount).LoadNeutralInfo(stageType);
		}

		public void SaveASideFormationInfo2DB(GroupData groupData)
		{
			GroupData.SaveFormListInfo(groupData, true);
		}

		public void SaveASideFormationInfo2DB_Simple(GroupData groupData, bool syncToServer)
		{
			GroupData.SaveFormListInfo(groupData, syncToServer);
		}

		public void SaveASideFormationLocInfo(GroupData groupData)
		{
#pragma warning disable 612, 618
			GroupData.SaveFormLocInfo(groupData);
#pragma warning restore 612, 618
		}

		public int GetTotalWave(EPlayerSide side)
		{
			GroupData gd;
			if (!lastGroupDic.TryGetValue(side, out gd) || null == gd || null == gd.TeamData_Wave)
			{
				return 0;
			}
			return gd.TeamData_Wave.Count;
		}

		public void Destroy()
		{
			foreach (GroupData gd in lastGroupDic.Values)
			{
				if (null != gd)
				{
					gd.Destroy();
				}
			}
			lastGroupDic.Clear();
		}

		/// <summary>
		/// Teams not placed in a wave by the loader all come in wave 1.
		/// </summary>
		private GroupData Keep(EPlayerSide side, GroupData gd)
		{
			if (0 >= gd.TeamData_Wave.Count && null != gd.TeamList && 0 < gd.TeamList.Count)
			{
				gd.TeamData_Wave.Add(1, new List<TeamData>(gd.TeamList));
			}
			lastGroupDic[side] = gd;
			return gd;
		}
	}
}
