/*
 * Describes one battle team: settings such as role type, member count, legion and card ids, plus
 * its member slots. Static helpers build a shared spiral of unit offsets once, hand out its first
 * positions as slots, and reject records that lack a role type or members. TeamSign is rebuilt
 * whenever LegionId or TeamRoleType is set, so whichever setter ran last decides its format.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Formation.Mgr
{
	public class TeamData
	{
		public int formId;
		public int grpId;
		public float radius;
		/// <summary>
		/// The member team member count.
		/// </summary>
		//每个units中的unit
		public int MemberTeamMemberCount;
		public string strFlagRoleType;
		public string strRoleType;
		public int MemberRoleId;
		private Role.CoDef.ESoldierCarceer mSoldierCarceer;
		public int kind;
		//RoleType 标识
		public int teamRoleType = 0;
		public Role.CoDef.ESuit teamRoleColor ;
		public int card_id;
		public int level;
		public int team_id;
		/// <summary>
		/// Starts at -1, so a count that is never set fails EnableUse, which needs a count above
		/// zero.
		/// </summary>
		public int member_num = -1;
		public int wave = -1;
		public int team_shape = 1;//队型
		public int quality = -1;//品质:Comman_Tollgate
		public int grade = 1;
		//军团属性初始化
		private int legionId = -1;

		private int star = 1;

		public Vector3 RelaInGroup = Vector3.zero;
		public Vector3 flagBirthPos = Vector3.zero;
		public Vector3 relaInGroup {
			get {
				return RelaInGroup;
			}
		}

		public List<MemberData> formPos = new List<MemberData> ();

		public List<MemberData> FormPos {
			get {
				return formPos;
			}
		}

		public Role.CoDef.ESoldierCarceer soldierCarceer{
			get {
				return mSoldierCarceer;
			}
			set {
				mSoldierCarceer = value;
			}
		}

		public TeamData ()
		{
		}

		/// <summary>
		/// TeamRoleType writes a sign first, while the legion id is still -1. LegionId runs last,
		/// after team_id is set, so legionId 3 and team_id 7 leave TeamSign as 3_7.
		/// </summary>
		public TeamData (int form_id, int grpId, float radius, Vector3 RelaInGroup, Vector3 flagBirthPos, int member_num, int kind, 
		                 int teamRoleType, Role.CoDef.ESuit teamRoleColor, int card_id, int team_id, int team_shape, int quality, int grade, int legionId)
		{
			this.formId = form_id;
			this.grpId = grpId;
			this.radius = radius;
			this.RelaInGroup = RelaInGroup;
			this.flagBirthPos = flagBirthPos;
			this.member_num = member_num;
			this.kind = kind;
			this.TeamRoleType = teamRoleType;
			this.teamRoleColor = teamRoleColor;
			this.card_id = card_id;
			this.Team_id = team_id;
			this.team_id = team_id;
			this.team_shape = team_shape;
			this.quality = quality;
			this.grade = grade;
			LegionId = legionId;
		}

		public int TeamRoleType {
			get {
				return teamRoleType;
			}
			set {
				teamRoleType = value;
				// Setting this after construction turns a sign such as 3_7 into 3_ followed by the
				// role type.
				teamSign = legionId + "_" + teamRoleType;
			}
		}



		public int Team_id {
			get;
			set;
		}


		public int Star {
			get { return star; }
			set { star = value; }
		}

		private int mShowType;

		public int showType {
			get { return mShowType; }
			set{ mShowType=value; }
		}

		public int LegionId {
			get {
				return legionId;
			}
			set {
				legionId = value;
				// Built from the team_id field, which the constructor assigns along with the
				// Team_id property.
				teamSign = legionId + "_" + team_id;
			}
		}

		private string teamSign = string.Empty;

		public string TeamSign {
			get{ return teamSign; }
			set{ teamSign = value; }
		}

		private EFightState fightState;

		public EFightState mFightState {
			get{ return fightState;}
			set{ fightState = value; }
		}

		/// <summary>
		/// Shared by every TeamData and filled on the first PrepareFormation_Square call.
		/// </summary>
		private static List<Vector3> posTable=new List<Vector3>();

		private int mSkillOrder;

		public int skillOrder {
			get{ return mSkillOrder; }
			set{ mSkillOrder = value; }
		}

		/// <summary>
		/// Appends memCount slots to tList without clearing it, moving from the center outward. The
		/// table holds 121 points, so a larger count makes the list indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static void GetMembers (int memCount, int teamShape, List<MemberData> tList)
		{
			List<Vector3> tempList = null;

			PrepareFormation_Square (out tempList);

			int teamCount = memCount;
			MemberData md = null;
			for (int i = 0; i < teamCount; i++) {
				md = new MemberData ();
				md.memPos = tempList [i];
				tList.Add (md);
			}
		}

		/// <summary>
		/// Gate for usable team records; the default teamRoleType of 0 and the default member_num
		/// of -1 both fail it.
		/// </summary>
		public static bool EnableUse (TeamData td)
		{
			if (td == null || td.teamRoleType == 0 || 0 >= td.member_num) {
				ZensaRix.Util.Logger.LogWarning (" Useless TeamData Data! ");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the table once: the center, then five square rings on the XZ plane at unit
		/// spacing. Ring i has four sides of 2i points, 8i in all, for 121 in total; the first 9
		/// points fill a 3x3 block and the first 25 a 5x5 block.
		/// </summary>
		public static void PrepareFormation_Square (out List<Vector3> list)
		{
			if (posTable.Count == 0) {
				posTable.Add (new Vector3 (0, 0, 0)); //これは九宮格の中央
				for (int i = 1; i <= 5; i++) {  //くり返して九宮格を外へ
					int len = i * 2;
					// For ring 1, half is 0, so the left side gives (-1,0,0) and (-1,0,1). Each
					// side ends on a different corner, so no point repeats.
					int half = i - 1;
					for (int j = 0; j < len; j++) { //左
						posTable.Add (new Vector3 (-1 * i, 0, j - half));
					}
					for (int j = 0; j < len; j++) { //下
						posTable.Add (new Vector3 (j - half, 0, i));
					}
					for (int j = 0; j < len; j++) { //右
						posTable.Add (new Vector3 (i, 0, -1 * (j - half)));
					}
					for (int j = 0; j < len; j++) { //上
						posTable.Add (new Vector3 (-1 * (j - half), 0, -1 * i));
					}
				}	
			}
			// Hands back the cached list itself, so changing it changes what every later call
			// gets.
			list = posTable;
		}

		public override string ToString ()
		{
			string str = string.Format ("[TeamData: relaInGroup={0}, FormPos={1}, soldierCarceer={2}, TeamRoleType={3}, Team_id={4}, Star={5}, showType={6}, LegionId={7}, TeamSign={8}, mFightState={9}, skillOrder={10}]", 
				                                   relaInGroup, 
				                                   FormPos, 
				                                   soldierCarceer, 
				                                   TeamRoleType, 
				                                   Team_id, 
				                                   Star, 
				                                   showType, 
				                                   LegionId, 
				                                   TeamSign, 
				                                   mFightState, 
				                                   skillOrder);
			// Formatting FormPos above prints only the list's type name, so each member's position
			// is appended here, each followed by a comma.
			for (int i = 0, j = formPos.Count; i < j; i++) {
				str += formPos [i].ToString () + ",";
			}
			return str;
		}
	}
}
