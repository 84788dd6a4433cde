/*
 * Holds one formation (group) as lists of TeamData and saves and loads it. The load methods read
 * stored form, PvP and PvE records and turn them into hero, soldier and building teams, with
 * member offsets taken from a fixed position table; they also register teams by wave and add hero
 * skills to BattleData. ReFreshTeamList rebuilds TeamList from BuildingTeamList followed by
 * RoleTeamList, but some loaders set TeamList or RoleTeamList directly, so callers must refresh at
 * the right point. SaveFormListInfo goes the other way: it turns TeamList back into per-legion
 * form_list records, skips the save when nothing differs, rewrites local form data (including the
 * other forms that share cards) and reports through the static onSaveFormOk callback. The
 * reinforce records and onSaveFormOk are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using SimpleJson;

namespace Welvavex.Logic.Formation.Mgr
{
	public class GroupData
	{
		/// <summary>
		/// Signature of the save-result callback; it receives true on success or no change, and
		/// false on failure.
		/// </summary>
		public delegate void OnSaveFormOk(bool isOk);
		/// <summary>
		/// Static, so one subscriber slot is shared by every GroupData. Destroy on any instance
		/// clears it.
		/// </summary>
		public static OnSaveFormOk onSaveFormOk;
		#region UI Data
		/// <summary>
		/// 方阵（军团）世界坐标位置
		/// </summary>
		public Vector3 groupWorldPos = Vector3.zero;
		/// <summary>
		/// 军团面板对应方阵id
		/// </summary>
		public int gFormId = -1;
		
		/// <summary>
		/// teamList is the combined view that ReFreshTeamList rebuilds; buildingTeamList and
		/// roleTeamList are its two sources. All three stay null until a load, the copy constructor
		/// or ReFreshTeamList creates them.
		/// </summary>
		List<TeamData> teamList;
		List<TeamData> buildingTeamList;
		List<TeamData> roleTeamList;
		
		/// <summary>
		/// Side passed to AddRoleSkillInfo by LoadPlayerRole and the PvE loader. The copy
		/// constructor leaves it at the enum default.
		/// </summary>
		public EPlayerSide PlayerSide;

		
		/// <summary>
		/// Starts with no team lists and gFormId -1; a load method or ReFreshTeamList must run
		/// before TeamList is used.
		/// </summary>
		public GroupData(EPlayerSide side)
		{
			PlayerSide = side;
		}
				
		/// <summary>
		/// Initializes a new instance of the GroupData class.
		/// 复制一份阵法数据
		/// </summary>
		/// <param name="data">Data.</param>
		public GroupData(GroupData data)
		{
			// Copies the world position and then the building and role teams as new TeamData and
			// MemberData objects. Only grpId, radius, RelaInGroup, TeamRoleType, teamRoleColor,
			// flagBirthPos and member positions are carried over. Kind, LegionId, card data,
			// gFormId, PlayerSide and the wave table keep their defaults.
			this.groupWorldPos.x = data.groupWorldPos.x;
			this.groupWorldPos.y = data.groupWorldPos.y;
			this.groupWorldPos.z = data.groupWorldPos.z;
			
			// Pass 0 copies the source's building teams and pass 1 its role teams. Each pass
			// appends to the matching list here, creating the list on first use.
			for (int j = 0; j < 2; ++j)
			{
				List<TeamData> listTeamData = null;
				if (j == 0)
				{
					listTeamData = data.BuildingTeamList;
				}
				else
				{
					listTeamData = data.RoleTeamList;
				}
				
				// A null source list is skipped, so the copy's list stays null until
				// ReFreshTeamList below creates it empty.
				if (null == listTeamData)
				{
					continue;
				}
				foreach (TeamData i in listTeamData)
				{
					TeamData teamData = new TeamData();
					teamData.grpId = i.grpId;
					teamData.radius = i.radius;
					teamData.RelaInGroup = Vector3.zero;
					teamData.RelaInGroup.x = i.RelaInGroup.x;
					teamData.RelaInGroup.y = i.RelaInGroup.y;
					teamData.RelaInGroup.z = i.RelaInGroup.z;
					teamData.TeamRoleType = i.TeamRoleType;
					teamData.teamRoleColor = i.teamRoleColor;
										
					teamData.flagBirthPos.x = i.flagBirthPos.x;
					teamData.flagBirthPos.y = i.flagBirthPos.y;
					teamData.flagBirthPos.z = i.flagBirthPos.z;
					// Each member keeps only its position. Other MemberData fields, such as
					// isAlive, start fresh.
					foreach (MemberData k in i.formPos)
					{
						MemberData newMemberData = new MemberData();
						newMemberData.memPos = Vector3.zero;
						newMemberData.memPos.x = k.memPos.x;
						newMemberData.memPos.y = k.memPos.y;
						newMemberData.memPos.z = k.memPos.z;
						teamData.formPos.Add(newMemberData);
					}
					
					if (j == 0)
					{
						if (null == BuildingTeamList)
						{
							BuildingTeamList = new List<TeamData>();
						}
						BuildingTeamList.Add(teamData);
					}
					else
					{
						if (null == RoleTeamList)
						{
							RoleTeamList = new List<TeamData>();
						}
						RoleTeamList.Add(teamData);
					}
				}
			}			
			// Builds TeamList so the copy has the same building-then-role order as the source.
			ReFreshTeamList();
		}
		/// <summary>
		/// Six slot offsets. Entries one to five step 10 units along x, from -15 to 25, all at z =
		/// 5; the sixth repeats the third entry's position (5, 0, 5).
		/// </summary>
		public static Vector3[] LegionPosInGroup = new Vector3[]{
			new Vector3(-15f, 0, 5f), //legionArrange1
			new Vector3(-5f, 0, 5f), //legionArrange2
			new Vector3(5f, 0, 5f), //legionArrange3
			new Vector3(15f, 0, 5f), //legionArrange4
			new Vector3(25f, 0, 5f), //legionArrange5
			new Vector3(5f, 0, 5f) //支援英雄
		};

		/// <summary>
		/// Set by SaveFormLocInfo from legion-6 hero and soldier teams, and reset to Vector3.up by
		/// Destroy. Both are static and shared by all instances.
		/// </summary>
		public static Vector3 reinforceHero_nativeRecord = Vector3.up;
		public static Vector3 reinforceSoldier_nativeRecord = Vector3.up;


		#region 历史的逻辑

		
		public int GFormId
		{
			get
			{
				return gFormId;
			}
			set
			{
				gFormId = value;
			}
		}
				
		/// <summary>
		/// Iterated by both save methods. LoadPlayerBinfoFromDB_SimpleByFormationType assigns it
		/// directly, and the next ReFreshTeamList replaces that content.
		/// </summary>
		public List<TeamData> TeamList
		{
			get
			{
				return teamList;
			}
			set
			{
				teamList = value;
			}
		}
		
		public List<TeamData> BuildingTeamList
		{
			get
			{
				return buildingTeamList;
			}
			set
			{
				buildingTeamList = value;
			}
		}
		
		public List<TeamData> RoleTeamList
		{
			get
			{
				return roleTeamList;
			}
			set
			{
				roleTeamList = value;
			}
		}
		/// <summary>
		/// Maps a wave number to the teams spawned in that wave and is filled by PveAddNewWave.
		/// Nothing in this class clears it, so loading again on the same instance appends the same
		/// kind of teams again.
		/// </summary>
		Dictionary<int, List<TeamData>> teamData_Wave = new Dictionary<int, List<TeamData>>();
		public Dictionary<int, List<TeamData>> TeamData_Wave 
		{
			get{return teamData_Wave;}
			set{teamData_Wave = value;}
		}
		/// <summary>
		/// Creates any missing list, then rebuilds TeamList as all building teams followed by all
		/// role teams. For example, 1 building and 4 role teams give 5 entries, with the building
		/// at index 0.
		/// </summary>
		public void ReFreshTeamList()
		{
			if(null == TeamList)
			{
				TeamList = new List<TeamData>();
			}
			if (null == BuildingTeamList)
			{
				BuildingTeamList = new List<TeamData>();
			}
			if (null == RoleTeamList)
			{
				RoleTeamList = new List<TeamData>();
			}
			// Clearing first keeps TeamList from gaining duplicates when the refresh runs more
			// than once.
			TeamList.Clear();
			TeamList.AddRange(BuildingTeamList);
			TeamList.AddRange(RoleTeamList);
		}
		
		/// <summary>
		/// Resets this instance for reuse. It leaves TeamData_Wave and PlayerSide as they are.
		/// </summary>
		public void Destroy()
		{
			groupWorldPos = Vector3.zero;
			GFormId = -1;
			
			// Each list is cleared before its reference is dropped, which also empties it for any
			// caller still holding it from the getters.
			if( null != BuildingTeamList )
				BuildingTeamList.Clear();
			BuildingTeamList = null;
			
			if( null != RoleTeamList )
				RoleTeamList.Clear();
			RoleTeamList = null;
			
			if( null != TeamList )
				TeamList.Clear();
			TeamList = null;

			// These are static, so this also removes the callback and reinforce records used by
			// every other instance.
			onSaveFormOk = null;

			reinforceHero_nativeRecord = Vector3.up;
			reinforceSoldier_nativeRecord = Vector3.up;
		}
		
		public void SetGroupWorldPos(Vector3 pos)
		{
			groupWorldPos = pos;
		}
		
		//存储当前阵法的详细信息
		[System.Obsolete]
		public static void SaveFormLocInfo(GroupData aGData)
		{
			// Writes team offsets from TeamList straight into the stored FormListData objects of
			// this form, in place and without contacting the server. It returns quietly when the
			// group is null or its form id is not in formDatasDic.
			int form_id = null == aGData ? -1 : aGData.GFormId;
			if( null == aGData || !LocalUserData.GetInstance().formDatasDic.ContainsKey(form_id) )
			{
				return;
			}
			
			Dictionary<int, FormListData> curLegioInfo = LocalUserData.GetInstance().formDatasDic[form_id];
			List<TeamData> tdList = aGData.TeamList;
			TeamData td = null;
			FormListData fld = null;
			for (int index = 0, count =  tdList.Count; index < count;  ++index)
			{
				td = tdList[index];
				// Teams with no members are skipped, so they keep their stored positions.
				if( null == td	||  null == td.FormPos || 0 >= td.FormPos.Count )
				{
					continue;
				}

				// Legion 6 has no stored entry here. Its hero and soldier offsets go only into the
				// static reinforce records.
				if (td.LegionId == 6)
				{
					//替补英雄
					if (td.kind == (int)(ETeamType.eHero))
					{
						reinforceHero_nativeRecord = td.RelaInGroup;
						Logger.LogWarning("reinforceHero_nativeRecord  " + reinforceHero_nativeRecord.ToString());
					}
					else if (td.kind == (int)(ETeamType.eSoldier))
					{
						//替补士兵
						reinforceSoldier_nativeRecord = td.RelaInGroup;
					}

				}
				else if (curLegioInfo.ContainsKey(td.LegionId))
				{
					fld = curLegioInfo[td.LegionId];
					if( null == fld	||  null == fld.formListData )
					{
						continue;
					}
					
					// The offset is truncated toward zero on x and z and y is forced to 0. For
					// example, (3.7, 1, -2.4) is stored as hero_pos (3, 0, -2).
					if (td.kind == (int)(ETeamType.eHero))
					{
						Vector3 aM = td.RelaInGroup;
						//英雄
						fld.formListData.hero_pos_x = (int)aM.x;
						fld.formListData.hero_pos_y = 0f;
						fld.formListData.hero_pos_z = (int)aM.z;
					}
					else if (td.kind == (int)(ETeamType.eSoldier))
					{
						Vector3 aM = td.RelaInGroup;
						//部队
						fld.formListData.pos_x = (int)aM.x;
						fld.formListData.pos_y = 0f;
						fld.formListData.pos_z = (int)aM.z;
					}
				}
			}
		}

		/// <summary>
		/// Converts TeamList into one form_list_data per legion, compares it with the stored form,
		/// and only on a difference replaces local data and, if syncToServer is set, sends it.
		/// Every early exit reports through SaveFormOk.
		/// </summary>
		public static void SaveFormListInfo(GroupData aGData, bool syncToServer = true)
		{
			int form_id = null == aGData ? -1 : aGData.GFormId;
			if( null == aGData || !LocalUserData.GetInstance().formDatasDic.ContainsKey(form_id) )
			{
				SaveFormOk(false);
				return;
			}


			// hasChange is a single flag. After the first difference, later legions are still
			// converted but no longer compared.
			bool hasChange = false;
			
			Dictionary<int, FormListData> curLegionInfo = LocalUserData.GetInstance().formDatasDic[form_id];
			List<TeamData> tdList = aGData.TeamList;
			Dictionary<int, ZensaRix.Db.form_list.form_list_data> dFLData = new Dictionary<int, ZensaRix.Db.form_list.form_list_data>();
			ZensaRix.Db.form_list.form_list_data fld = null;
			int isSame = 0;
			foreach (TeamData td in tdList)
			{
				// Only legions 0 to 5 are saved. Building teams and higher legion ids, including
				// reinforce legion 6, are left out.
				if (null == td || td.kind == (int)(ETeamType.eBuilding) || td.LegionId > 5)
				{
					continue;
				}

				// A legion's hero team and soldier team share one record: the first of them
				// creates it and the second reuses it. InitFormTeam then fills in hero_pos or pos
				// depending on the team's kind.
				if (!dFLData.ContainsKey(td.LegionId))
				{
					fld = new ZensaRix.Db.form_list.form_list_data();
					fld.idx = td.LegionId;
					fld.card_id = td.card_id;
					fld.form_id = form_id;
					// Maps the fight state to a status code: eOffense gives 1, eRaid gives 3, and
					// any other state gives 2.
					fld.status = td.mFightState == EFightState.eOffense ? 1 : (td.mFightState == EFightState.eRaid ? 3 : 2);
					fld.team_shape = td.team_shape;

					dFLData.Add(fld.idx, fld);
				}
				else
				{
					fld = dFLData[td.LegionId];
				}

				InitFormTeam(td, ref fld, td.kind);
				
				if (!hasChange)
				{
					if (curLegionInfo.ContainsKey(td.LegionId))
					{
						// IsFormDataEquals returns 0 for a match. Any other value marks a change,
						// and a value above 1 is logged separately.
						if ((isSame = Formula_cs.IsFormDataEquals(fld, curLegionInfo[td.LegionId].formListData)) != 0)
						{
							if (isSame > 1) //reinforce
								Logger.LogMsg("hasChangeRole2");

							Logger.LogMsg("hasChange:" + isSame);
							hasChange = true;
						}
					}
					else
					{
						hasChange = true;
						Logger.LogMsg("hasChangeRole3");
					}
				}
			}
			
			//形状不一样 即刻保存
			if (curLegionInfo.Count != dFLData.Count)
			{
				// A different number of legions than the stored form counts as a change even if
				// every compared legion matched.
				Logger.LogMsg("hasChangeRole4");
				hasChange = true;
			}
			// With no change nothing is written or sent, and the callback reports true.
			if (!hasChange) 
			{
				Logger.LogMsg("Form No Change!");
				SaveFormOk(true);
				return;
			}
			
			if (null == dFLData || 0 >= dFLData.Count)
			{
				Logger.Assert(false, "save Form list Null!!");
				SaveFormOk(false);
				return; 
			}

			// In the Dott stage, records are converted and passed to the Dott notifier, but
			// formDatasDic is left untouched.
			if (BattleData.GetInstance().stageType == ELevelType.eDott)
			{
				List<ZensaRix.NetWork.playerForm> playerFormList = new List<playerForm>();
				foreach (KeyValuePair<int, ZensaRix.Db.form_list.form_list_data> pair in dFLData)
				{
					playerFormList.Add(Formula_cs.GetPlayerFormByFormList(pair.Value));
				}
				if (syncToServer)
					NotifyServerSaveData_Dott(form_id, playerFormList);
			}
			else
			{
				Dictionary<int, ZensaRix.Db.form_list.form_list_data> retList;
				// Runs before this form's own entry is replaced, so the other forms are brought in
				// line with the cards being saved. retList is filled but not read here.
				SyncFormRole(form_id, dFLData, out retList);

				List<ZensaRix.NetWork.playerForm> playerFormList = new List<ZensaRix.NetWork.playerForm>();
				// The stored entry for this form is removed and rebuilt from the new records. This
				// happens before any server reply, and a later failure reply does not restore it.
				LocalUserData.GetInstance().formDatasDic.Remove(form_id);
				foreach (KeyValuePair<int, ZensaRix.Db.form_list.form_list_data> pair in dFLData)
				{
					playerFormList.Add(Formula_cs.GetPlayerFormByFormList(pair.Value));
					LocalUserData.GetInstance().AddFormData(pair.Value);
				}
				// With syncToServer false the local data is still replaced, but no result callback
				// is raised on this path.
				if (syncToServer)
					NotifyServerSaveData_pve(form_id, playerFormList);
			}
		}
		

		static void NotifyServerSaveData_Dott(int formId, List<ZensaRix.NetWork.playerForm> aPlayerForm)
		{
		}

		/// <summary>
		/// Sends the arrange-form request. The reply arrives in the lambda, which reports success
		/// or failure through SaveFormOk and, on an error code, dispatches a "nethint" event
		/// carrying that code.
		/// </summary>
		static void NotifyServerSaveData_pve(int formId, List<ZensaRix.NetWork.playerForm> aPlayerForm)
		{
			CTSarrangeForm aCTS = new CTSarrangeForm();
			
			aCTS.Form_id = formId;
			aCTS.Form = aPlayerForm;
			SocketClient.ShareInstance().SendMsg(aCTS, (JsonObject jo) => {
				STCarrangeForm retSTC = new STCarrangeForm();
				retSTC.Parse(jo);
				if (retSTC.code == ErrorCode.OK)
				{
					SaveFormOk(true);
				}
				else
				{
					SaveFormOk(false);
					EventSystem.Instance().DispatchEvent("nethint", retSTC.code);
				}
			});
		}

		/// <summary>
		/// Does nothing when no callback is registered, so a save result with no listener is
		/// dropped.
		/// </summary>
		static void SaveFormOk(bool isOk)
		{
			if (null != onSaveFormOk)
			{
				onSaveFormOk(isOk);
			}
		}
		/// <summary>
		/// Writes a team's offset into the record by kind. Building and hero teams fill hero_pos,
		/// soldier teams fill pos, and the team_type is building for buildings and role otherwise.
		/// Any other kind sets only team_type.
		/// </summary>
		static void InitFormTeam(TeamData td, ref ZensaRix.Db.form_list.form_list_data fData, int kind)
		{
			ETeamType eTT = (ETeamType)kind;
			if (eTT == ETeamType.eBuilding)
			{
				fData.team_type = (int)eTT;
				//英雄
				fData.hero_pos_x = td.RelaInGroup.x;
				fData.hero_pos_y = td.RelaInGroup.y;
				fData.hero_pos_z = td.RelaInGroup.z;
			}
			else
			{
				fData.team_type = (int)ETeamType.eRole;
				if (eTT == ETeamType.eSoldier)
				{
					//部队
					fData.pos_x = td.RelaInGroup.x;
					fData.pos_y = td.RelaInGroup.y;
					fData.pos_z = td.RelaInGroup.z;
				}
				else if (eTT == ETeamType.eHero)
				{
					//英雄
					fData.hero_pos_x = td.RelaInGroup.x;
					fData.hero_pos_y = td.RelaInGroup.y;
					fData.hero_pos_z = td.RelaInGroup.z;
				}
			}
		}
		//每次保存都必须和动态获得表同步 只能保存一次  刷新同步一下
		static void SyncFormRole(int form_id, Dictionary<int, ZensaRix.Db.form_list.form_list_data> idList, out Dictionary<int, ZensaRix.Db.form_list.form_list_data> outList)
		{
			// For each form other than form_id, the stored entries are rebuilt to hold exactly the
			// cards of the saved form. A card the other form already has keeps that form's own
			// entry but takes the saved form's idx. A card it lacks gets a copy of the saved entry
			// with that form's id. Other cards are dropped. For example, if form 1 saves card 101
			// at idx 2 and card 102 at idx 1, and form 2 held card 101 at idx 4 and card 103, form
			// 2 ends with its own 101 entry at idx 2 plus a copy of 102 at idx 1.
			outList = new Dictionary<int, ZensaRix.Db.form_list.form_list_data>();
			// The outer map is copied because the loop below removes and re-adds entries in
			// formDatasDic; changing a Dictionary while enumerating it throws
			// InvalidOperationException.
			Dictionary<int, Dictionary<int, FormListData>> oldFormDataDic = new Dictionary<int, Dictionary<int, FormListData>>();
			foreach(KeyValuePair<int, Dictionary<int, FormListData>> pair in LocalUserData.GetInstance().formDatasDic)
			{
				oldFormDataDic.Add(pair.Key,pair.Value);
			}
			
			Dictionary<int, FormListData> preData = null;
			Dictionary<int, ZensaRix.Db.form_list.form_list_data> currentCardIdData = new Dictionary<int, ZensaRix.Db.form_list.form_list_data>();
			Dictionary<int, ZensaRix.Db.form_list.form_list_data> preCardIdData = new Dictionary<int, ZensaRix.Db.form_list.form_list_data>(); 
			// Indexes the saved records by card_id. A repeated card_id logs a warning and the
			// later record wins.
			foreach(ZensaRix.Db.form_list.form_list_data fl_data in  idList.Values)
			{
				if(currentCardIdData.ContainsKey(fl_data.card_id))
				{
					Logger.LogWarning("Wrong ! duplicate card_id in cur form_list");					
					currentCardIdData[fl_data.card_id] = fl_data;
				}
				else
				{
					currentCardIdData.Add(fl_data.card_id, fl_data);
				}
			}
			
			int formID = 0;
			ZensaRix.Db.form_list.form_list_data newData = null;
			foreach(KeyValuePair<int, Dictionary<int, FormListData>> pair in oldFormDataDic)
			{
				if(pair.Key == form_id)
				{
					continue;
				}
				formID = pair.Key;
				preData = pair.Value;
				outList.Clear();
				preCardIdData.Clear();
				foreach(FormListData fl_data in preData.Values)
				{
					// team_type 3 is the type LoadPveBuilding loads as buildings. Such entries are
					// not indexed here, so they are absent from the rebuilt form.
					if(null == fl_data || fl_data.formListData.team_type == 3)
					{
						continue;
					}
					if(preCardIdData.ContainsKey(fl_data.formListData.card_id))
					{
						Logger.LogWarning("Wrong ! duplicate card_id in cur form_list");					
						preCardIdData[fl_data.formListData.card_id] = fl_data.formListData;
					}
					else
					{
						preCardIdData.Add(fl_data.formListData.card_id, fl_data.formListData);
					}
				}
				
				foreach(ZensaRix.Db.form_list.form_list_data pre in currentCardIdData.Values)
				{
					if(preCardIdData.ContainsKey(pre.card_id))
					{
						// The existing object is reused and changed in place, so this form's
						// stored positions and status survive and only idx changes.
						newData = preCardIdData[pre.card_id];
						newData.idx = currentCardIdData[pre.card_id].idx;
					}
					else
					{
						newData = new ZensaRix.Db.form_list.form_list_data(pre.id,formID,pre.team_type,pre.card_id,pre.team_shape,pre.pos_x,pre.pos_y,pre.pos_z,pre.hero_pos_x,pre.hero_pos_y,pre.hero_pos_z,pre.status,pre.idx);
					}
					
					Logger.Assert(!outList.ContainsKey(newData.idx), "new FormDataDic duplicate idx!:" + newData.idx);
					outList.Add(newData.idx, newData);
				}
				// The old entries are replaced by outList. outList is cleared at the start of each
				// form, so each form gets only its own records.
				LocalUserData.GetInstance().formDatasDic.Remove(formID);
				
				foreach(ZensaRix.Db.form_list.form_list_data item in outList.Values)
				{
					LocalUserData.GetInstance().AddFormData(item);
				}
			}
		}
		
		/// <summary>
		/// Returns a new empty list every time and touches no state.
		/// </summary>
		public List<TeamData> LoadPlayerBuilding(int formId)
		{
			return new List<TeamData>();
		}

		/// <summary>
		/// Builds the player's teams from BattleData's form for formId, a SortedList keyed by
		/// legion id. It returns null and leaves RoleTeamList unchanged when the form is missing or
		/// empty. On success it sets RoleTeamList but not TeamList; ReFreshTeamList is needed
		/// afterwards.
		/// </summary>
		public List<TeamData> LoadPlayerRole(int formId)
		{
			if (null == BattleData.GetInstance().GetBattleFormDic(formId))
			{
				return null;
			}
			SortedList formData = BattleData.GetInstance().GetBattleFormDic(formId);
			if (null == formData || 0 >= formData.Count)
			{
				return null;
			}
			Dictionary<int, RoleData> sDic = LocalUserData.GetInstance().roleDatasDic;
			List<TeamData> tdList = new List<TeamData>();
			TeamData[] teams = null;
			MemberData md = null;
			foreach(object index in formData.Keys)
			{
				int legionId = System.Convert.ToInt32(index);
				FormListData fld = (FormListData)formData[index];
				// Building entries (team_type 3) produce no teams here.
				if(fld.formListData.team_type == 3){ continue; }
				teams = new TeamData[2];
				// Each legion yields up to two teams that share the card data: a hero team in pass
				// 0 and a soldier team in pass 1.
				for (int j = 0; j < 2; j++)  //0 hero 1 soldier
				{
					TeamData team = teams[j];
					team = new TeamData();
					ZensaRix.Db.form_list.form_list_data flData = fld.formListData;
					team.formId = flData.form_id;
					team.LegionId = legionId;
					Logger.Assert(team.LegionId >= 0, "role info:group_id in form_List must bigger than 0");
					team.Team_id = flData.card_id;
					team.team_shape = flData.team_shape;
					Logger.Assert(sDic.ContainsKey(flData.card_id), "the player don't have the role of the id:" + flData.card_id + "  or wrong  team_id !");
					team.card_id = fld.cardListData.id;
					team.level = fld.cardListData.level;
					team.quality = fld.cardListData.quality;
					team.Star = fld.cardListData.star;
					team.grade = fld.cardListData.grade;
					team.mFightState = BattleTeamUtil.GetFightStateById(fld.formListData.status);
					team.MemberTeamMemberCount = fld.cardListData.member_num;
					team.MemberRoleId = fld.cardListData.army_id;
					if (j == 1)
					{
						//部队
						if (0 >= team.MemberTeamMemberCount)
						{
							// A card with member_num 0 or less gets only its hero team; this skip
							// drops the soldier team before it is added.
							continue;
						}
						team.kind = (int)(ETeamType.eSoldier);
						team.TeamRoleType = sDic[flData.card_id].cardListData.army_id;
						team.teamRoleColor = RoleUtil.GetRoleColorByInt(sDic[flData.card_id].cardInfoData.suits);
						// x and z are scaled by the shared TeamSpace, while y is used as stored.
						// For example, with TeamSpace 2, pos (1, 0, -3) becomes (2, 0, -6).
						team.RelaInGroup = new Vector3(flData.pos_x*FormationCommonDef.TeamSpace, flData.pos_y, flData.pos_z*FormationCommonDef.TeamSpace);
						team.member_num = fld.cardListData.member_num;
						team.soldierCarceer = (ESoldierCarceer)sDic[flData.card_id].roleArmyInfo.soldiers_career;
					}
					else
					{
						//英雄
						team.kind = (int)(ETeamType.eHero);
						team.TeamRoleType = sDic[flData.card_id].cardListData.hero_id;
						team.teamRoleColor = RoleUtil.GetRoleColorByInt(sDic[flData.card_id].cardInfoData.suits);
						
						// The hero also starts from pos_x and pos_z, not from the hero_pos fields.
						Vector3 o = new Vector3(flData.pos_x * FormationCommonDef.TeamSpace, flData.pos_y, flData.pos_z * FormationCommonDef.TeamSpace);
						Event_SetHeroRelaInGroup evt = new Event_SetHeroRelaInGroup();
						evt.relaInGroupPos = o;
						evt.legionIndex = team.LegionId;
						IEventFactory.GetInstance().SendEvent(evt);
						// The offset is read back from the event right after SendEvent returns, so
						// a handler that changes relaInGroupPos during dispatch decides the hero's
						// final offset.
						team.RelaInGroup = evt.relaInGroupPos;
						
						team.member_num = 1;
						
						// Heroes loaded here register their skill with order -1 under this
						// instance's PlayerSide.
						team.skillOrder = -1;
						team.soldierCarceer = (ESoldierCarceer)sDic[flData.card_id].roleHeroInfo.soldiers_career;

						BattleData.GetInstance().AddRoleSkillInfo(PlayerSide, team.skillOrder, team.LegionId ,sDic[flData.card_id].roleHeroInfo.skill_id2, team.Star, false);
					}
					
					// Members are placed with GetSolPos, from the table row for the team size.
					// Heroes always have one member, at (0, 0, 2).
					for (int i = team.member_num, mIdx = 0; mIdx < i; mIdx++)
					{
						md = new MemberData();
						TeamAddMember(md, ref team.formPos, mIdx, i, GetSolPos(i, mIdx));
					}
					tdList.Add(team);
				}
			}
			RoleTeamList = tdList;
			return tdList;
		}
				
		/// <summary>
		/// Chooses the enemy source by stage type. PvE-style stages load the stage's PvE
		/// checkpoint. The PvP stages use PvP role data when PvP building data exists and otherwise
		/// fall back to PvE checkpoint 0. Other stage types load nothing.
		/// </summary>
		public void LoadEnemyInfo(ELevelType stageType, int stageId, int mode)
		{
			switch (stageType)
			{
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
			case ELevelType.ePveActivity:
			case ELevelType.eDott:
			case ELevelType.eWorldBoss:
				// This path sets TeamList directly and does not call ReFreshTeamList, which would
				// replace it.
				LoadPlayerBinfoFromDB_SimpleByFormationType(stageId, mode);
				break;
			case ELevelType.ePvpArena:
			case ELevelType.eRob:
				if (null == LocalUserData.GetInstance().pvpBuildingDatasDic || 0 >= LocalUserData.GetInstance().pvpBuildingDatasDic.Count)
				{
					LoadPlayerBinfoFromDB_SimpleByFormationType(0, mode);
				}
				else
				{
					// LoadPvpPlayerRole fills only RoleTeamList, so the refresh that follows is
					// what places those teams in TeamList.
					LoadPvpPlayerRole(1);
					ReFreshTeamList();
				}
				break;
			case ELevelType.ePvpLevel:
				if (null == LocalUserData.GetInstance().pvpBuildingDatasDic || 0 >= LocalUserData.GetInstance().pvpBuildingDatasDic.Count)
				{
					LoadPlayerBinfoFromDB_SimpleByFormationType(0, mode);
				}
				else
				{
					LoadPvpPlayerRole(1);
					ReFreshTeamList();
				}
				break;
			}
		}
		
		/// <summary>
		/// Returns neutral building teams for the stage without storing them in this instance. It
		/// returns null, after a warning, for stage types not listed.
		/// </summary>
		public List<TeamData> LoadNeutralInfo(ELevelType stageType)
		{
			List<TeamData> ret = null;
			switch(stageType)
			{
			case ELevelType.ePveLevel:
			case ELevelType.ePveMBoss:
			case ELevelType.ePveLBoss:
				ret = LoadPveBuilding(0);
				break;
			case ELevelType.eDott:
				ret = LoadPveBuilding(4);
				break;
			case ELevelType.ePvpLevel:
				int iType = 3;
				// PvP levels read checkpoint 3, or checkpoint 5 when the stage's output_type is 2.
				if (BattleData.GetInstance().stageData.stageInfoData.output_type == 2)
				{
					iType = 5;                                                         
				}
				ret = LoadPveBuilding(iType);
				break;
			default:
				Logger.LogWarning("Not found LoadNeutralInfo case for ELevelType:" + stageType);
				break;
			}
			return ret;
		}
		
		/// <summary>
		/// 团队添加成员
		/// </summary>
		/// <param name="mData">M data.</param>
		void TeamAddMember(MemberData mData, ref List<MemberData> team, int index, int max, Vector3 pos)
		{
			// Appends a member at pos to the given list. A null member or list logs a warning and
			// adds nothing.
			if(mData == null)
			{
				Logger.LogWarning(" mData is Null! ");
				return;
			}
			if(team == null)
			{
				Logger.LogWarning(" mData is Null! ");
				return;
			}
			// A member whose index is past max is added but flagged not alive.
			if (index > max)
			{
				mData.isAlive = false;
			}
			mData.memPos = pos;
			team.Add(mData);
		}
		
		//士兵站位
		static Vector3[][] posTable = new Vector3[][]
		{
			new Vector3[] 
			{
				new Vector3(0, 0, 2),
			},
			new Vector3[] 
			{
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2),
				new Vector3(-2, 0, -2),
				new Vector3(2, 0, -2),
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), 
				new Vector3(-2, 0, -2),
				new Vector3(2, 0, -2),
				new Vector3(0, 0, -2)
			},
			new Vector3[] 
			{
				new Vector3(1, 0, 2), 
				new Vector3(-2, 0, -2),
				new Vector3(2, 0, -2),
				new Vector3(0, 0, -2), 
				new Vector3(-1, 0, 2)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2)
			},
			new Vector3[] 
			{
				new Vector3(-1, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(1, 0, 2)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(0, 0, 3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(0, 0, 3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(3, 0, 3),
				new Vector3(-3, 0, 3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(0, 0, -3),
				new Vector3(-3, 0, 3),
				new Vector3(3, 0, 3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(0, 0, 3),
				new Vector3(0, 0, -3),
				new Vector3(-3, 0, 3),
				new Vector3(3, 0, 3)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(0, 0, 3),
				new Vector3(0, 0, -3),
				new Vector3(-3, 0, 3),
				new Vector3(3, 0, 3),
				new Vector3(0, 0, 4)
			},
			new Vector3[] 
			{
				new Vector3(0, 0, 2), //0
				new Vector3(-2, 0, -2), //1 
				new Vector3(2, 0, -2),   //2
				new Vector3(0, 0, -2), //3
				new Vector3(-2, 0, 2),
				new Vector3(2, 0, 2),
				new Vector3(-2, 0, 0),
				new Vector3(2, 0, 0),
				new Vector3(-3, 0, -3),
				new Vector3(3, 0, -3),
				new Vector3(0, 0, 3),
				new Vector3(0, 0, -3),
				new Vector3(-3, 0, 3),
				new Vector3(3, 0, 3),
				new Vector3(-3, 0, 0),
				new Vector3(3, 0, 0)
			}
		};

		/// <summary>
		/// Looks up member offsets in posTable, where row n-1 holds the n positions for a team of n
		/// members, for up to 16 members. len 0 or less gives Vector3.zero. A negative index
		/// becomes 0, len is capped at 16, and an index at or past len becomes len-1. For example,
		/// len 3 with index 1 gives (-2, 0, -2); len 20 with index 18 becomes row 16, index 15, (3,
		/// 0, 0), so members past the sixteenth share that last spot.
		/// </summary>
		public static Vector3 GetSolPos(int len, int index)
		{
			
			if(0 >= len)
			{
				return Vector3.zero;
			}
			
			if(0 > index)
			{
				index =0;
			}
			
			if(len > posTable.Length)
			{
				len = posTable.Length;
			}
			
			if(index >= len)
			{
				index = len -1;
			}
			
			return posTable[len - 1][index];
		}

		#endregion
		#endregion
		
		~GroupData(){}
		#region 后来新增加的PVP逻辑
		/// <summary>
		/// Pvp仅仅为PVP做准备
		/// </summary>
		/// <returns>The player building.</returns>
		public List<TeamData> LoadPvpBuildingRole(int formId)
		{
			// Builds one PvP building team from pvpBuildingDatasDic entry 1, which must exist or
			// the lookup throws. The team has one member at the origin, is registered as wave 1,
			// and replaces BuildingTeamList.
			Dictionary<int, PvpBuildingData> bDic= LocalUserData.GetInstance().pvpBuildingDatasDic;
			//加载
			List<TeamData> tdList = new List<TeamData>();
			TeamData team = new TeamData();
			MemberData mData = new MemberData();
			team.formId = formId;
			team.LegionId = 0;
			Logger.Assert(team.LegionId >= 0, "building info:group_id in form_List must less than 0");
			team.Team_id = 1;
			team.team_shape = 1;
			team.card_id = 1;
			team.level = bDic[1].buildingListData.level;
			team.kind = (int)(ETeamType.eBuilding);
			team.TeamRoleType = bDic[team.Team_id].buildingListData.kind;
			team.RelaInGroup = Vector3.zero;
			team.mFightState = EFightState.eDefense;
			
			team.member_num = 1;
			for (int j = 0; j < 1; j++)
			{
				mData.memPos = Vector3.zero;
				team.formPos.Add(mData);
			}
			team.wave = 1;
			// Registers the team in TeamData_Wave as well as in BuildingTeamList.
			PveAddNewWave(team.wave, team);
			tdList.Add(team);
			BuildingTeamList = tdList;
			return tdList;
		}
		
		/// <summary>
		/// 加载玩家的人
		/// </summary>
		/// <returns>玩家人物列表</returns>
		/// <param name="formId">Form identifier.</param>
		public List<TeamData> LoadPvpPlayerRole(int formId)
		{
			// Builds the PvP enemy teams. It returns null, leaving RoleTeamList unchanged, when
			// there is no enemy form data; on success it replaces RoleTeamList.
			List<PvpFormListData> sDic = LocalUserData.GetInstance().GetPvpEnemyFormDataList();			
			if (null == sDic || 0 >= sDic.Count)
			{
				return null;
			}
			Dictionary<int, PvpRoleData> pvpRoleDic = LocalUserData.GetInstance().pvpRoleDatasDic;

			List<TeamData> tdList = new List<TeamData>();
			TeamData[] teams = null;
			MemberData md = null;
			// Legion ids are counted from 1 in list order, ignoring any id in the data. Buildings
			// are skipped and do not use up a number.
			int legionId = 0;
			foreach(PvpFormListData fld in sDic)
			{
				if(fld.formListData.team_type == 3){ continue; }
				teams = new TeamData[2];
				legionId++;
				// Pass 0 here is the soldier team and pass 1 the hero team, the reverse of
				// LoadPlayerRole. TeamList order therefore differs between the two loaders.
				for (int j = 0; j < 2; j++)  //0  solider 1 hero
				{
					TeamData team = teams[j];
					team = new TeamData();
					ZensaRix.Db.pvp_form_list.pvp_form_list_data flData = fld.formListData;
					team.formId = flData.form_id;
					team.LegionId = legionId;
					Logger.Assert(team.LegionId >= 0, "pvp  role info:group_id in form_List must bigger than 0");
					team.Team_id = flData.card_id;
					team.team_shape = flData.team_shape;
					Logger.Assert(pvpRoleDic.ContainsKey(flData.card_id), "the player don't have the  pvp role of the id:" + flData.card_id + "  or wrong  team_id !");
					team.card_id = fld.cardListData.id;
					team.level = fld.cardListData.level;
					team.quality = fld.cardListData.quality;
					team.grade = fld.cardListData.grade;
					team.Star = fld.cardListData.star;
					team.mFightState = BattleTeamUtil.GetFightStateById(fld.formListData.status);
					team.wave = 1;
					team.skillOrder = flData.skill_order;
					team.MemberTeamMemberCount = fld.cardListData.member_num;
					team.MemberRoleId = fld.cardListData.army_id;
					if (j == 0)
					{
						//部队
						if (0 >= team.MemberTeamMemberCount)
						{
							continue;
						}
						team.kind = (int)(ETeamType.eSoldier);
						team.TeamRoleType = pvpRoleDic[flData.card_id].cardListData.army_id;
						team.teamRoleColor = RoleUtil.GetRoleColorByInt(pvpRoleDic[flData.card_id].cardInfoData.suits);
						team.RelaInGroup = new Vector3(flData.pos_x*FormationCommonDef.TeamSpace, flData.pos_y, flData.pos_z*FormationCommonDef.TeamSpace);
						team.member_num = fld.cardListData.member_num;
						
						team.soldierCarceer = (ESoldierCarceer)pvpRoleDic[flData.card_id].roleArmyInfo.soldiers_career;
					}
					else
					{
						//英雄
						team.kind = (int)(ETeamType.eHero);
						team.TeamRoleType = pvpRoleDic[flData.card_id].cardListData.hero_id;
						team.teamRoleColor = RoleUtil.GetRoleColorByInt(pvpRoleDic[flData.card_id].cardInfoData.suits);
						// Unlike LoadPlayerRole, the PvP hero takes its offset from the hero_pos
						// fields.
						team.RelaInGroup = new Vector3(flData.hero_pos_x*FormationCommonDef.TeamSpace, flData.hero_pos_y, flData.hero_pos_z*FormationCommonDef.TeamSpace);
						team.member_num = 1;
						
						team.soldierCarceer = (ESoldierCarceer)pvpRoleDic[flData.card_id].roleHeroInfo.soldiers_career;
					}
					
					for (int i = team.member_num, mIdx = 0; mIdx < i; mIdx++)
					{
						md = new MemberData();
						md.memPos = GetSolPos(i, mIdx);
						team.formPos.Add(md);
					}
					//技能添加
					if (team.kind == (int)(ETeamType.eHero))
					{
						// Skills are registered for ePlayerB whatever this instance's PlayerSide
						// is, using the skill order from the form data.
						BattleData.GetInstance().AddRoleSkillInfo(EPlayerSide.ePlayerB, team.skillOrder, team.LegionId ,pvpRoleDic[flData.card_id].roleHeroInfo.skill_id2, team.Star, false);
					}

					PveAddNewWave(team.wave, team);
					tdList.Add(team);
				}
			}
			RoleTeamList = tdList;
			return tdList;
		}
		/// <summary>
		/// Looks up the PvE formation stored for checkPoint and loads it. A missing checkpoint
		/// asserts and returns with the teams unchanged; mode is not used here.
		/// </summary>
		public void LoadPlayerBinfoFromDB_SimpleByFormationType(int checkPoint, int mode)
		{
			Dictionary<int, List<PveFormInfoData>> bDic = LocalUserData.GetInstance().pveFormDatasDic;
			if(!bDic.ContainsKey(checkPoint))
			{
				Logger.Assert(false, "no checkPoint with this level :) " + checkPoint);
				return;
			}
			
			List<PveFormInfoData> bfData = bDic[checkPoint];
			LoadPlayerBinfoFromDB_SimpleByFormationType(bfData);
		}
		/// <summary>
		/// Turns only the building entries (team_type 3) of a PvE checkpoint into building teams,
		/// each with one member at the origin and registered as wave 1. A missing checkpoint
		/// asserts and returns null.
		/// </summary>
		public List<TeamData> LoadPveBuilding(int checkPoint)
		{
			Dictionary<int, List<PveFormInfoData>> bDic = LocalUserData.GetInstance().pveFormDatasDic;
			if(!bDic.ContainsKey(checkPoint))
			{
				Logger.Assert(false, "no checkPoint with this level :) " + checkPoint);
				return null;
			}
			
			
			List<PveFormInfoData> bfData = bDic[checkPoint];
			MemberData mData = null;
			List<TeamData> tdList = new List<TeamData>();
			foreach(PveFormInfoData info in bfData)
			{
				if(3 == info.pveFormInfoData.team_type)
				{
					TeamData team = null;
					team = new TeamData();					
					team.formId = info.pveFormInfoData.id;
					team.LegionId = 0;
					team.Team_id = info.pveFormInfoData.card_id;
					team.team_shape = info.pveFormInfoData.team_shape;
					team.card_id = info.pveFormInfoData.card_id;
					team.level = info.pveFormInfoData.level;
					team.teamRoleColor = RoleUtil.GetRoleColorByInt(info.pveFormInfoData.suits);
					team.quality = info.pveFormInfoData.quality;
					team.grade = info.pveFormInfoData.grade;
					team.Star = info.pveFormInfoData.star;
					team.kind = (int)(ETeamType.eBuilding);
					team.TeamRoleType = info.pveFormInfoData.hero_id;
					team.soldierCarceer = (ESoldierCarceer)Formula_cs.GetRoleInfo(info.pveFormInfoData.hero_id).soldiers_career;
					
					// This writes the shared FormationCommonDef.TeamSpace, so every later offset
					// scaled by TeamSpace, in any loader, uses 1 from here on.
					FormationCommonDef.TeamSpace = 1f;
					
					team.RelaInGroup = new Vector3(info.pveFormInfoData.pos_x*FormationCommonDef.TeamSpace,
					                               info.pveFormInfoData.pos_y,
					                               info.pveFormInfoData.pos_z*FormationCommonDef.TeamSpace);
					team.member_num = 1;
					team.mFightState = BattleTeamUtil.GetFightStateById(info.pveFormInfoData.status);
					
					mData = new MemberData();
					mData.memPos = Vector3.zero;
					team.formPos.Add(mData);
					
					team.wave = 1;
					PveAddNewWave(1, team);
					
					tdList.Add(team);				
				}
				
			}
			return tdList;
		}
		
		/// <summary>
		/// Turns each non-building PvE entry into a hero team and, when it has soldiers, a soldier
		/// team. Each team keeps the entry's wave and is registered in TeamData_Wave. The result
		/// replaces TeamList directly.
		/// </summary>
		public void LoadPlayerBinfoFromDB_SimpleByFormationType(List<PveFormInfoData> pveList)
		{
			List<TeamData> tdList = new List<TeamData>();
			TeamData[] teams = null;
			MemberData mData = null;
			int legionId = 0;
			
			foreach(PveFormInfoData info in pveList)
			{
				teams = new TeamData[2];
				
				TeamData team = null;
				int wave = info.pveFormInfoData.wave;
				
				// Building entries are ignored here; LoadPveBuilding handles them.
				if(3 == info.pveFormInfoData.team_type)
				{
					//Building
				}
				else 
				{
					// Legion ids run 1, 2, 3 in list order for non-building entries only.
					legionId++;				
					for(int j = 0; j<2; ++j)
					{
						//0 hero 1 soldier
						team = teams[j];
						team = new TeamData();					
						team.formId = info.pveFormInfoData.id;
						team.LegionId = legionId;
						team.Team_id = info.pveFormInfoData.card_id;
						team.team_shape = info.pveFormInfoData.team_shape;
						team.card_id = info.pveFormInfoData.card_id;
						team.level = info.pveFormInfoData.level;
						team.teamRoleColor = RoleUtil.GetRoleColorByInt(info.pveFormInfoData.suits);
						team.quality = info.pveFormInfoData.quality;
						team.grade = info.pveFormInfoData.grade;
						team.wave = wave;
						team.Star = info.pveFormInfoData.star;
						// This overwrites the colour set from RoleUtil a few lines above; the
						// direct cast of suits is the value that stays.
						team.teamRoleColor = (ESuit)info.pveFormInfoData.suits;
						team.showType = info.pveFormInfoData.show_type;
						
						team.MemberTeamMemberCount = info.pveFormInfoData.member_num;
						team.MemberRoleId = info.pveFormInfoData.army_id;
						team.mFightState = BattleTeamUtil.GetFightStateById(info.pveFormInfoData.status);
						//0为英雄1为士兵
						if(0 == j)
						{
							team.kind =  (int)(ETeamType.eHero);
							team.member_num = 1;
							// An entry with hero_id 0 still gets a pass-0 team, but it is built
							// from the army data (army_id and armyInfo) and has no skill order.
							if(0 == info.pveFormInfoData.hero_id)
							{
								team.TeamRoleType = info.pveFormInfoData.army_id;
								team.RelaInGroup = new Vector3(info.pveFormInfoData.pos_x*FormationCommonDef.TeamSpace, info.pveFormInfoData.pos_y, info.pveFormInfoData.pos_z*FormationCommonDef.TeamSpace);
								team.soldierCarceer = (ESoldierCarceer)info.armyInfo.soldiers_career;
							}
							else
							{
								team.TeamRoleType = info.pveFormInfoData.hero_id;
								team.RelaInGroup = new Vector3(info.pveFormInfoData.pos_x*FormationCommonDef.TeamSpace, info.pveFormInfoData.pos_y, info.pveFormInfoData.pos_z*FormationCommonDef.TeamSpace);
								team.soldierCarceer = (ESoldierCarceer)info.heroInfo.soldiers_career;
								team.skillOrder = info.pveFormInfoData.skill_order;
							}
						}
						else 
						{
							// The soldier team is skipped when the entry has no members or an
							// army_id of 0.
							if (0 >= team.MemberTeamMemberCount)
							{
								continue;
							}
							if (0 == info.pveFormInfoData.army_id)
							{
								continue;
							}
							team.kind =  (int)(ETeamType.eSoldier);
							team.TeamRoleType = info.pveFormInfoData.army_id;
							team.RelaInGroup = new Vector3(info.pveFormInfoData.pos_x*FormationCommonDef.TeamSpace, info.pveFormInfoData.pos_y, info.pveFormInfoData.pos_z*FormationCommonDef.TeamSpace);
							team.member_num = info.pveFormInfoData.member_num;
							team.soldierCarceer = (ESoldierCarceer)info.armyInfo.soldiers_career;
						}
						
						for(int i = team.member_num, mIdx = 0; mIdx < i; mIdx++)
						{
							mData = new MemberData();
							TeamAddMember(mData, ref team.formPos, mIdx, i, GetSolPos(i, mIdx));
						}
						
						
						if (team.kind == (int)(ETeamType.eHero))
						{
							// For these three hero_id values no skill is registered; the others
							// register under PlayerSide with the hero_id as the skill argument.
							if (info.pveFormInfoData.hero_id == 1299 || info.pveFormInfoData.hero_id == 1399 || info.pveFormInfoData.hero_id == 1499)
							{
								Logger.LogMsg(" no skill! ");
							}
							else
							{
								BattleData.GetInstance().AddRoleSkillInfo(PlayerSide, team.skillOrder ,team.LegionId ,info.pveFormInfoData.hero_id, team.Star, true);
							}
						}
						
						
						PveAddNewWave(wave, team);
						tdList.Add(team);
					}
				}
			}
			// A later ReFreshTeamList would replace this list with the building and role lists.
			TeamList = tdList;
		}

		/// <summary>
		/// Creates the wave's list on first use, then appends. Adding the same team twice puts it
		/// in the list twice.
		/// </summary>
		private void PveAddNewWave(int wave, TeamData td)
		{
			if(!TeamData_Wave.ContainsKey(wave))
			{
				TeamData_Wave.Add(wave, new List<TeamData>());
			}
			TeamData_Wave[wave].Add(td);
		}
		#endregion
		
		
	}
}
