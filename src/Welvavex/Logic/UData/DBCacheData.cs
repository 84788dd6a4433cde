/*
 * Plain data holders: a cached hero's role data with its exp and level, the parts of a
 * reinforcement offer, a battle legion that keeps its teams in an int-keyed dictionary along with
 * a fight state and two skill data sets, and a dropped box with its item, world position and scene
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Skill;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using ZensaRix.NetWork;
using ZensaRix.Db;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Formation;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.UData
{
	public class HeroCacheData
	{
		public RoleData rd;
		public int exp;
		public int level;

		public HeroCacheData ()
		{

		}
	}


	public class ReinforceData{
		public playerFriend pFriend;
		public role_info.role_info_data heroInfo;
		public role_info.role_info_data armyInfo;
		public card_info.card_info_data showCardInfo;
	}

	public class BattleLegionData : NecessaryData
	{
		private EFightState fightState;

		/// <summary>
		/// Starts empty for each instance; assigning mTeamsDic replaces the whole dictionary rather
		/// than merging entries into it.
		/// </summary>
		private Dictionary<int, NecessaryData> teamsDic = new Dictionary<int, NecessaryData> ();

		public Dictionary<int, NecessaryData> mTeamsDic {
			get {
				return teamsDic ;
			}
			set {
				teamsDic = value;
			}
		}

		public EFightState mFightState {
			get {
				return fightState ;
			}
			set {
				fightState = value ;
			}
		}

		private SkillCommonData mSkillCommonData;
		public SkillCommonData skillCommonData {
			get{ return mSkillCommonData;}
			set{ mSkillCommonData = value;}
		}

		private SkillCommonData mNormalCommonData;
		public SkillCommonData normalCommonData {
			get{ return mNormalCommonData; }
			set{ mNormalCommonData = value; }
		}

		public BattleLegionData (int aId):base(aId)
		{
		}
	}




		
	public class DropBoxInfo{
		
		public const string Msg_Open = "BoxOpen";
		public const string Msg_Drop = "BoxDrop";
		
		public itemInfo item;//待领取的物品
		
		public Vector3 boxWorldPos;//世界坐标中的位置
		
		public GameObject boxGo;
		
		public DropBoxInfo(itemInfo aItem,Vector3 pos,GameObject aBoxGo){
			item = aItem;
			boxWorldPos = pos;
			boxGo = aBoxGo;
		}
	}
}
