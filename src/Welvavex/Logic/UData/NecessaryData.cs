using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.UData
{
	/// <summary>
	/// What the battle keeps of one legion or one of its teams: role and skill rows, hit points,
	/// whether it lives, and the battle button that shows it. The id is the legion id for a
	/// legion and the role type for a team.
	/// </summary>
	public class NecessaryData
	{
		protected int id;

		public RoleData roleData;
		public skill_active_info_data_Extend skillData;
		public skill_active_info_data_Extend normalAttackSkillData;
		public ETeamType teamType = ETeamType.eNone;
		public bool IsAlive;
		public float CurHp;
		public float TotalHp;
		public GameObject BtnGO;

		public NecessaryData (int aId) {
			id = aId;
		}
	}
}
