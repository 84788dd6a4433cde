/*
 * Keeps an in-memory copy of every skill_info row and answers lookups on it. LoadAllData empties
 * both static collections, reads the whole table through the staticDBA of DataBaseMgr, builds one
 * skill_info_data per row, adds it to dataMap under its id and to dataList in read order, and then
 * calls Close on staticDBA. GetDataById reads the map, while GetDataCount and GetFirstDataByQuery
 * read the list, and the query scans it with the private IntJudge and StringJudge helpers. All
 * state is static and shared by every caller, so LoadAllData must run before any lookup finds a
 * row, and after UnLoadAllData every lookup returns null or zero.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections.Generic;

namespace ZensaRix.Db
{
	/// <summary>
	/// Cache of the skill_info table, the skills the battle and the frames read (by id, or by the
	/// first row matching a query). LoadAllData fills it; rows are keyed by id.
	/// </summary>
	public class skill_info
	{
		/// <summary>
		/// The table name LoadAllData passes to ReadFullTable; it must match the table holding the
		/// columns whose names are looked up in LoadAllData.
		/// </summary>
		private const string tableName = "skill_info";
		/// <summary>
		/// The instance constructor sets nothing, because every collection and method here is
		/// static; an instance of skill_info carries no data of its own.
		/// </summary>
		public skill_info()
		{
		}
		/// <summary>
		/// Lookup by id for GetDataById. A SortedList keeps its keys in ascending order and finds a
		/// key by binary search, and its Add throws on a key it already holds, so each id may
		/// appear only once per load.
		/// </summary>
		public static SortedList<int,skill_info.skill_info_data> dataMap = new SortedList<int, skill_info.skill_info_data>();
		/// <summary>
		/// The same row objects as dataMap, kept in the order the reader returned them.
		/// GetFirstDataByQuery scans this list, so "first" means first in read order, not lowest
		/// id.
		/// </summary>
		public static List<skill_info.skill_info_data> dataList = new List<skill_info.skill_info_data>();

		/// <summary>
		/// 获取skill_info数据表的数据数目
		/// </summary>
		public static int GetDataCount()
		{
			// Counts the list rather than the map. After a load that ends without an exception
			// both hold the same rows, so the two counts agree; after UnLoadAllData this returns
			// 0.
			return dataList.Count;
		}

		/// <summary>
		/// 通过skill_info唯一ID获得指定skill_info数据
		/// </summary>
		public static skill_info.skill_info_data GetDataById(int id)
		{
			// Two lookups, ContainsKey and then the indexer, so an unknown id returns null instead
			// of the indexer throwing KeyNotFoundException. Callers must check for null, for
			// example when the table was never loaded.
			if (!dataMap.ContainsKey(id))
			   return null;
			return dataMap[id];
		}

		/// <summary>
		/// 获取符合条件的skill_info第一条数据
		/// </summary>
		public static skill_info.skill_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			// An empty or unloaded table returns null before any argument is touched, so col, op
			// and value may even be null in that case without an exception.
			if (null == dataList || 0 >= dataList.Count)
				return null;
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			// The parse loop runs over value.Length, but the match loop below reads op[j],
			// value[j] and intValue[j] for every index of col. Both op and value must therefore be
			// at least as long as col, or the scan throws IndexOutOfRangeException.
			for (int i = 0, max = value.Length; i < max; i++)
			{
				float.TryParse(value[i], out floatValue[i]);
				// int.TryParse writes 0 when the text does not parse, and its result is ignored,
				// so a text such as "3.5" or "abc" is compared as 0. For example, col
				// {"unlock_level"}, op {"<"}, value {"abc"} matches the first row whose
				// unlock_level is negative.
				int.TryParse(value[i], out intValue[i]);
			}
			bool add = true;
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				// Each row starts as a match, and every condition can only turn that off. With an
				// empty col array no condition runs, so the first row in dataList is returned.
				add = true;
				// The conditions are joined with AND. Because add is false after the first failed
				// test, the && skips every later test for that row.
				for (int j = 0; j < col.Length; j++)
				{
					string item = col[j];
					// Column names are compared exactly and case-sensitively. A name that matches
					// none of the branches leaves add unchanged, so an unknown column acts as a
					// condition that always holds.
					if ("id" == item)
					{
						// For example, col {"skill_type", "unlock_level"}, op {"=", "<="}, value
						// {"2", "10"} returns the first row in read order whose skill_type is 2
						// and whose unlock_level is at most 10.
						add = add && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if ("skill_name" == item)
					{
						// skill_name and the three description columns hold ints, so they are
						// matched with IntJudge against the parsed number, not against text.
						add = add && IntJudge(dataList[i].skill_name, op[j], intValue[j]);
					}
					else if ("skill_des" == item)
					{
						add = add && IntJudge(dataList[i].skill_des, op[j], intValue[j]);
					}
					else if ("skill_des_short" == item)
					{
						add = add && IntJudge(dataList[i].skill_des_short, op[j], intValue[j]);
					}
					else if ("skill_des_story" == item)
					{
						add = add && IntJudge(dataList[i].skill_des_story, op[j], intValue[j]);
					}
					else if ("unlock_level" == item)
					{
						add = add && IntJudge(dataList[i].unlock_level, op[j], intValue[j]);
					}
					else if ("level_limits" == item)
					{
						add = add && IntJudge(dataList[i].level_limits, op[j], intValue[j]);
					}
					else if ("skill_type" == item)
					{
						add = add && IntJudge(dataList[i].skill_type, op[j], intValue[j]);
					}
					else if ("skill_atk_type" == item)
					{
						add = add && IntJudge(dataList[i].skill_atk_type, op[j], intValue[j]);
					}
					else if ("skill_priority" == item)
					{
						add = add && IntJudge(dataList[i].skill_priority, op[j], intValue[j]);
					}
					else if ("skill_target" == item)
					{
						add = add && IntJudge(dataList[i].skill_target, op[j], intValue[j]);
					}
					else if ("skill_unit" == item)
					{
						add = add && IntJudge(dataList[i].skill_unit, op[j], intValue[j]);
					}
					else if ("skill_target_condition" == item)
					{
						add = add && IntJudge(dataList[i].skill_target_condition, op[j], intValue[j]);
					}
					else if ("skill_target_num" == item)
					{
						add = add && IntJudge(dataList[i].skill_target_num, op[j], intValue[j]);
					}
					else if ("skill_atk_range" == item)
					{
						add = add && IntJudge(dataList[i].skill_atk_range, op[j], intValue[j]);
					}
					else if ("skill_effect" == item)
					{
						add = add && IntJudge(dataList[i].skill_effect, op[j], intValue[j]);
					}
					else if ("skill_effect_ratio" == item)
					{
						add = add && IntJudge(dataList[i].skill_effect_ratio, op[j], intValue[j]);
					}
					else if ("skill_effect_ratio2" == item)
					{
						add = add && IntJudge(dataList[i].skill_effect_ratio2, op[j], intValue[j]);
					}
					else if ("skill_add" == item)
					{
						add = add && IntJudge(dataList[i].skill_add, op[j], intValue[j]);
					}
					else if ("skill_duration" == item)
					{
						add = add && IntJudge(dataList[i].skill_duration, op[j], intValue[j]);
					}
					else if ("event_target" == item)
					{
						add = add && IntJudge(dataList[i].event_target, op[j], intValue[j]);
					}
					else if ("event_unit" == item)
					{
						add = add && IntJudge(dataList[i].event_unit, op[j], intValue[j]);
					}
					else if ("event_target_condition" == item)
					{
						add = add && IntJudge(dataList[i].event_target_condition, op[j], intValue[j]);
					}
					else if ("event_target_num" == item)
					{
						add = add && IntJudge(dataList[i].event_target_num, op[j], intValue[j]);
					}
					else if ("event_range" == item)
					{
						add = add && IntJudge(dataList[i].event_range, op[j], intValue[j]);
					}
					else if ("event_trigger_condition" == item)
					{
						add = add && IntJudge(dataList[i].event_trigger_condition, op[j], intValue[j]);
					}
					else if ("event_trigger_ratio" == item)
					{
						add = add && IntJudge(dataList[i].event_trigger_ratio, op[j], intValue[j]);
					}
					else if ("event_trigger_add" == item)
					{
						add = add && IntJudge(dataList[i].event_trigger_add, op[j], intValue[j]);
					}
					else if ("event_target_status" == item)
					{
						add = add && IntJudge(dataList[i].event_target_status, op[j], intValue[j]);
					}
					else if ("event_ratio" == item)
					{
						add = add && IntJudge(dataList[i].event_ratio, op[j], intValue[j]);
					}
					else if ("status_target" == item)
					{
						add = add && IntJudge(dataList[i].status_target, op[j], intValue[j]);
					}
					else if ("status_unit" == item)
					{
						add = add && IntJudge(dataList[i].status_unit, op[j], intValue[j]);
					}
					else if ("status_condition" == item)
					{
						add = add && IntJudge(dataList[i].status_condition, op[j], intValue[j]);
					}
					else if ("status_num" == item)
					{
						add = add && IntJudge(dataList[i].status_num, op[j], intValue[j]);
					}
					else if ("status_range" == item)
					{
						add = add && IntJudge(dataList[i].status_range, op[j], intValue[j]);
					}
					else if ("status_effect" == item)
					{
						add = add && IntJudge(dataList[i].status_effect, op[j], intValue[j]);
					}
					else if ("status_effect_ratio" == item)
					{
						add = add && IntJudge(dataList[i].status_effect_ratio, op[j], intValue[j]);
					}
					else if ("status_add" == item)
					{
						add = add && IntJudge(dataList[i].status_add, op[j], intValue[j]);
					}
					else if ("status_duration" == item)
					{
						add = add && IntJudge(dataList[i].status_duration, op[j], intValue[j]);
					}
					else if ("hp_enhance" == item)
					{
						add = add && IntJudge(dataList[i].hp_enhance, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance" == item)
					{
						add = add && IntJudge(dataList[i].ph_atk_enhance, op[j], intValue[j]);
					}
					else if ("ph_def_enhance" == item)
					{
						add = add && IntJudge(dataList[i].ph_def_enhance, op[j], intValue[j]);
					}
					else if ("mg_atk_enhance" == item)
					{
						add = add && IntJudge(dataList[i].mg_atk_enhance, op[j], intValue[j]);
					}
					else if ("mg_def_enhance" == item)
					{
						add = add && IntJudge(dataList[i].mg_def_enhance, op[j], intValue[j]);
					}
					else if ("hp_add" == item)
					{
						add = add && IntJudge(dataList[i].hp_add, op[j], intValue[j]);
					}
					else if ("ph_atk_add" == item)
					{
						add = add && IntJudge(dataList[i].ph_atk_add, op[j], intValue[j]);
					}
					else if ("ph_def_add" == item)
					{
						add = add && IntJudge(dataList[i].ph_def_add, op[j], intValue[j]);
					}
					else if ("mg_atk_add" == item)
					{
						add = add && IntJudge(dataList[i].mg_atk_add, op[j], intValue[j]);
					}
					else if ("mg_def_add" == item)
					{
						add = add && IntJudge(dataList[i].mg_def_add, op[j], intValue[j]);
					}
					else if ("atk_speed_enhance" == item)
					{
						add = add && IntJudge(dataList[i].atk_speed_enhance, op[j], intValue[j]);
					}
					else if ("speed_enhance" == item)
					{
						add = add && IntJudge(dataList[i].speed_enhance, op[j], intValue[j]);
					}
					else if ("hit_rate_enhance" == item)
					{
						add = add && IntJudge(dataList[i].hit_rate_enhance, op[j], intValue[j]);
					}
					else if ("dodge_enhance" == item)
					{
						add = add && IntJudge(dataList[i].dodge_enhance, op[j], intValue[j]);
					}
					else if ("crit_enhance" == item)
					{
						add = add && IntJudge(dataList[i].crit_enhance, op[j], intValue[j]);
					}
					else if ("anti_crit_enhance" == item)
					{
						add = add && IntJudge(dataList[i].anti_crit_enhance, op[j], intValue[j]);
					}
					else if ("hit_rate_add" == item)
					{
						add = add && IntJudge(dataList[i].hit_rate_add, op[j], intValue[j]);
					}
					else if ("dodge_add" == item)
					{
						add = add && IntJudge(dataList[i].dodge_add, op[j], intValue[j]);
					}
					else if ("crit_add" == item)
					{
						add = add && IntJudge(dataList[i].crit_add, op[j], intValue[j]);
					}
					else if ("anti_crit_add" == item)
					{
						add = add && IntJudge(dataList[i].anti_crit_add, op[j], intValue[j]);
					}
					else if ("skill_add_up" == item)
					{
						add = add && IntJudge(dataList[i].skill_add_up, op[j], intValue[j]);
					}
					else if ("status_add_up" == item)
					{
						add = add && IntJudge(dataList[i].status_add_up, op[j], intValue[j]);
					}
					else if ("attached_status" == item)
					{
						add = add && IntJudge(dataList[i].attached_status, op[j], intValue[j]);
					}
					else if ("property_enhance_up" == item)
					{
						add = add && IntJudge(dataList[i].property_enhance_up, op[j], intValue[j]);
					}
					else if ("property_add_up" == item)
					{
						add = add && IntJudge(dataList[i].property_add_up, op[j], intValue[j]);
					}
					else if ("skill_point" == item)
					{
						add = add && IntJudge(dataList[i].skill_point, op[j], intValue[j]);
					}
					else if ("eff_res_size" == item)
					{
						add = add && IntJudge(dataList[i].eff_res_size, op[j], intValue[j]);
					}
					else if ("skill_icon" == item)
					{
						// String columns take the raw value[j] text, not the parsed number, and
						// StringJudge supports only equality and inequality. A ">" here therefore
						// never matches.
						add = add && StringJudge(dataList[i].skill_icon, op[j], value[j]);
					}
					else if ("eff_res_execute" == item)
					{
						add = add && StringJudge(dataList[i].eff_res_execute, op[j], value[j]);
					}
					else if ("eff_res_hit" == item)
					{
						add = add && StringJudge(dataList[i].eff_res_hit, op[j], value[j]);
					}
					else if ("eff_res_status" == item)
					{
						add = add && StringJudge(dataList[i].eff_res_status, op[j], value[j]);
					}
					else if ("se_play_time" == item)
					{
						// se_play_time sits among the string columns but holds an int, so it uses
						// the parsed intValue like the other numeric columns.
						add = add && IntJudge(dataList[i].se_play_time, op[j], intValue[j]);
					}
					else if ("se_res_name" == item)
					{
						add = add && StringJudge(dataList[i].se_res_name, op[j], value[j]);
					}
					else if ("show_type" == item)
					{
						add = add && IntJudge(dataList[i].show_type, op[j], intValue[j]);
					}
					else if ("eff_res_bullet" == item)
					{
						add = add && StringJudge(dataList[i].eff_res_bullet, op[j], value[j]);
					}
					else if ("event_ratio_up" == item)
					{
						add = add && IntJudge(dataList[i].event_ratio_up, op[j], intValue[j]);
					}
				}
				// The scan stops at the first row that passes every condition, so later matching
				// rows are never looked at.
				if (add)
				    return dataList[i];
			}
			// Reached when no row passes, and also when col names only columns whose tests fail
			// for every row.
			return null;
		}

		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// The collections are emptied first, so a second load does not call dataMap.Add with
			// ids it already holds, which would throw.
			UnLoadAllData();
			// The reader returns every row of the table, and all of them are loaded; no filtering
			// happens in this method.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			// Each ordinal is looked up once by name before the loop and reused for every row. A
			// column missing from the table makes GetOrdinal fail here, before any row is added.
			int idIndex= reader.GetOrdinal("id");
			int skill_nameIndex= reader.GetOrdinal("skill_name");
			int skill_desIndex= reader.GetOrdinal("skill_des");
			int skill_des_shortIndex= reader.GetOrdinal("skill_des_short");
			int skill_des_storyIndex= reader.GetOrdinal("skill_des_story");
			int unlock_levelIndex= reader.GetOrdinal("unlock_level");
			int level_limitsIndex= reader.GetOrdinal("level_limits");
			int skill_typeIndex= reader.GetOrdinal("skill_type");
			int skill_atk_typeIndex= reader.GetOrdinal("skill_atk_type");
			int skill_priorityIndex= reader.GetOrdinal("skill_priority");
			int skill_targetIndex= reader.GetOrdinal("skill_target");
			int skill_unitIndex= reader.GetOrdinal("skill_unit");
			int skill_target_conditionIndex= reader.GetOrdinal("skill_target_condition");
			int skill_target_numIndex= reader.GetOrdinal("skill_target_num");
			int skill_atk_rangeIndex= reader.GetOrdinal("skill_atk_range");
			int skill_effectIndex= reader.GetOrdinal("skill_effect");
			int skill_effect_ratioIndex= reader.GetOrdinal("skill_effect_ratio");
			int skill_effect_ratio2Index= reader.GetOrdinal("skill_effect_ratio2");
			int skill_addIndex= reader.GetOrdinal("skill_add");
			int skill_durationIndex= reader.GetOrdinal("skill_duration");
			int event_targetIndex= reader.GetOrdinal("event_target");
			int event_unitIndex= reader.GetOrdinal("event_unit");
			int event_target_conditionIndex= reader.GetOrdinal("event_target_condition");
			int event_target_numIndex= reader.GetOrdinal("event_target_num");
			int event_rangeIndex= reader.GetOrdinal("event_range");
			int event_trigger_conditionIndex= reader.GetOrdinal("event_trigger_condition");
			int event_trigger_ratioIndex= reader.GetOrdinal("event_trigger_ratio");
			int event_trigger_addIndex= reader.GetOrdinal("event_trigger_add");
			int event_target_statusIndex= reader.GetOrdinal("event_target_status");
			int event_ratioIndex= reader.GetOrdinal("event_ratio");
			int status_targetIndex= reader.GetOrdinal("status_target");
			int status_unitIndex= reader.GetOrdinal("status_unit");
			int status_conditionIndex= reader.GetOrdinal("status_condition");
			int status_numIndex= reader.GetOrdinal("status_num");
			int status_rangeIndex= reader.GetOrdinal("status_range");
			int status_effectIndex= reader.GetOrdinal("status_effect");
			int status_effect_ratioIndex= reader.GetOrdinal("status_effect_ratio");
			int status_addIndex= reader.GetOrdinal("status_add");
			int status_durationIndex= reader.GetOrdinal("status_duration");
			int hp_enhanceIndex= reader.GetOrdinal("hp_enhance");
			int ph_atk_enhanceIndex= reader.GetOrdinal("ph_atk_enhance");
			int ph_def_enhanceIndex= reader.GetOrdinal("ph_def_enhance");
			int mg_atk_enhanceIndex= reader.GetOrdinal("mg_atk_enhance");
			int mg_def_enhanceIndex= reader.GetOrdinal("mg_def_enhance");
			int hp_addIndex= reader.GetOrdinal("hp_add");
			int ph_atk_addIndex= reader.GetOrdinal("ph_atk_add");
			int ph_def_addIndex= reader.GetOrdinal("ph_def_add");
			int mg_atk_addIndex= reader.GetOrdinal("mg_atk_add");
			int mg_def_addIndex= reader.GetOrdinal("mg_def_add");
			int atk_speed_enhanceIndex= reader.GetOrdinal("atk_speed_enhance");
			int speed_enhanceIndex= reader.GetOrdinal("speed_enhance");
			int hit_rate_enhanceIndex= reader.GetOrdinal("hit_rate_enhance");
			int dodge_enhanceIndex= reader.GetOrdinal("dodge_enhance");
			int crit_enhanceIndex= reader.GetOrdinal("crit_enhance");
			int anti_crit_enhanceIndex= reader.GetOrdinal("anti_crit_enhance");
			int hit_rate_addIndex= reader.GetOrdinal("hit_rate_add");
			int dodge_addIndex= reader.GetOrdinal("dodge_add");
			int crit_addIndex= reader.GetOrdinal("crit_add");
			int anti_crit_addIndex= reader.GetOrdinal("anti_crit_add");
			int skill_add_upIndex= reader.GetOrdinal("skill_add_up");
			int status_add_upIndex= reader.GetOrdinal("status_add_up");
			int attached_statusIndex= reader.GetOrdinal("attached_status");
			int property_enhance_upIndex= reader.GetOrdinal("property_enhance_up");
			int property_add_upIndex= reader.GetOrdinal("property_add_up");
			int skill_pointIndex= reader.GetOrdinal("skill_point");
			int eff_res_sizeIndex= reader.GetOrdinal("eff_res_size");
			int skill_iconIndex= reader.GetOrdinal("skill_icon");
			int eff_res_executeIndex= reader.GetOrdinal("eff_res_execute");
			int eff_res_hitIndex= reader.GetOrdinal("eff_res_hit");
			int eff_res_statusIndex= reader.GetOrdinal("eff_res_status");
			int se_play_timeIndex= reader.GetOrdinal("se_play_time");
			int se_res_nameIndex= reader.GetOrdinal("se_res_name");
			int show_typeIndex= reader.GetOrdinal("show_type");
			int eff_res_bulletIndex= reader.GetOrdinal("eff_res_bullet");
			int event_ratio_upIndex= reader.GetOrdinal("event_ratio_up");
			// Read advances to the next row and returns false after the last one, so an empty
			// table leaves both collections empty, and Close still runs.
			while (reader.Read())
			{
				// GetInt32 reads each numeric column as an int. The table's values must be
				// integers for these typed reads to succeed.
				int _idResult= reader.GetInt32(idIndex);
				int _skill_nameResult= reader.GetInt32(skill_nameIndex);
				int _skill_desResult= reader.GetInt32(skill_desIndex);
				int _skill_des_shortResult= reader.GetInt32(skill_des_shortIndex);
				int _skill_des_storyResult= reader.GetInt32(skill_des_storyIndex);
				int _unlock_levelResult= reader.GetInt32(unlock_levelIndex);
				int _level_limitsResult= reader.GetInt32(level_limitsIndex);
				int _skill_typeResult= reader.GetInt32(skill_typeIndex);
				int _skill_atk_typeResult= reader.GetInt32(skill_atk_typeIndex);
				int _skill_priorityResult= reader.GetInt32(skill_priorityIndex);
				int _skill_targetResult= reader.GetInt32(skill_targetIndex);
				int _skill_unitResult= reader.GetInt32(skill_unitIndex);
				int _skill_target_conditionResult= reader.GetInt32(skill_target_conditionIndex);
				int _skill_target_numResult= reader.GetInt32(skill_target_numIndex);
				int _skill_atk_rangeResult= reader.GetInt32(skill_atk_rangeIndex);
				int _skill_effectResult= reader.GetInt32(skill_effectIndex);
				int _skill_effect_ratioResult= reader.GetInt32(skill_effect_ratioIndex);
				int _skill_effect_ratio2Result= reader.GetInt32(skill_effect_ratio2Index);
				int _skill_addResult= reader.GetInt32(skill_addIndex);
				int _skill_durationResult= reader.GetInt32(skill_durationIndex);
				int _event_targetResult= reader.GetInt32(event_targetIndex);
				int _event_unitResult= reader.GetInt32(event_unitIndex);
				int _event_target_conditionResult= reader.GetInt32(event_target_conditionIndex);
				int _event_target_numResult= reader.GetInt32(event_target_numIndex);
				int _event_rangeResult= reader.GetInt32(event_rangeIndex);
				int _event_trigger_conditionResult= reader.GetInt32(event_trigger_conditionIndex);
				int _event_trigger_ratioResult= reader.GetInt32(event_trigger_ratioIndex);
				int _event_trigger_addResult= reader.GetInt32(event_trigger_addIndex);
				int _event_target_statusResult= reader.GetInt32(event_target_statusIndex);
				int _event_ratioResult= reader.GetInt32(event_ratioIndex);
				int _status_targetResult= reader.GetInt32(status_targetIndex);
				int _status_unitResult= reader.GetInt32(status_unitIndex);
				int _status_conditionResult= reader.GetInt32(status_conditionIndex);
				int _status_numResult= reader.GetInt32(status_numIndex);
				int _status_rangeResult= reader.GetInt32(status_rangeIndex);
				int _status_effectResult= reader.GetInt32(status_effectIndex);
				int _status_effect_ratioResult= reader.GetInt32(status_effect_ratioIndex);
				int _status_addResult= reader.GetInt32(status_addIndex);
				int _status_durationResult= reader.GetInt32(status_durationIndex);
				int _hp_enhanceResult= reader.GetInt32(hp_enhanceIndex);
				int _ph_atk_enhanceResult= reader.GetInt32(ph_atk_enhanceIndex);
				int _ph_def_enhanceResult= reader.GetInt32(ph_def_enhanceIndex);
				int _mg_atk_enhanceResult= reader.GetInt32(mg_atk_enhanceIndex);
				int _mg_def_enhanceResult= reader.GetInt32(mg_def_enhanceIndex);
				int _hp_addResult= reader.GetInt32(hp_addIndex);
				int _ph_atk_addResult= reader.GetInt32(ph_atk_addIndex);
				int _ph_def_addResult= reader.GetInt32(ph_def_addIndex);
				int _mg_atk_addResult= reader.GetInt32(mg_atk_addIndex);
				int _mg_def_addResult= reader.GetInt32(mg_def_addIndex);
				int _atk_speed_enhanceResult= reader.GetInt32(atk_speed_enhanceIndex);
				int _speed_enhanceResult= reader.GetInt32(speed_enhanceIndex);
				int _hit_rate_enhanceResult= reader.GetInt32(hit_rate_enhanceIndex);
				int _dodge_enhanceResult= reader.GetInt32(dodge_enhanceIndex);
				int _crit_enhanceResult= reader.GetInt32(crit_enhanceIndex);
				int _anti_crit_enhanceResult= reader.GetInt32(anti_crit_enhanceIndex);
				int _hit_rate_addResult= reader.GetInt32(hit_rate_addIndex);
				int _dodge_addResult= reader.GetInt32(dodge_addIndex);
				int _crit_addResult= reader.GetInt32(crit_addIndex);
				int _anti_crit_addResult= reader.GetInt32(anti_crit_addIndex);
				int _skill_add_upResult= reader.GetInt32(skill_add_upIndex);
				int _status_add_upResult= reader.GetInt32(status_add_upIndex);
				int _attached_statusResult= reader.GetInt32(attached_statusIndex);
				int _property_enhance_upResult= reader.GetInt32(property_enhance_upIndex);
				int _property_add_upResult= reader.GetInt32(property_add_upIndex);
				int _skill_pointResult= reader.GetInt32(skill_pointIndex);
				int _eff_res_sizeResult= reader.GetInt32(eff_res_sizeIndex);
				// The five resource-name columns are read with GetString and stay strings in
				// skill_info_data; se_play_time and show_type between them are ints.
				string _skill_iconResult= reader.GetString(skill_iconIndex);
				string _eff_res_executeResult= reader.GetString(eff_res_executeIndex);
				string _eff_res_hitResult= reader.GetString(eff_res_hitIndex);
				string _eff_res_statusResult= reader.GetString(eff_res_statusIndex);
				int _se_play_timeResult= reader.GetInt32(se_play_timeIndex);
				string _se_res_nameResult= reader.GetString(se_res_nameIndex);
				int _show_typeResult= reader.GetInt32(show_typeIndex);
				string _eff_res_bulletResult= reader.GetString(eff_res_bulletIndex);
				int _event_ratio_upResult= reader.GetInt32(event_ratio_upIndex);
				// The arguments follow the constructor's parameter order exactly. Since most
				// parameters are int, swapping two of them would still compile but would store
				// values in the wrong fields.
				skill_info.skill_info_data resultData = new skill_info.skill_info_data(
				_idResult,_skill_nameResult,_skill_desResult,_skill_des_shortResult,_skill_des_storyResult,_unlock_levelResult,_level_limitsResult,_skill_typeResult,_skill_atk_typeResult,_skill_priorityResult,_skill_targetResult,_skill_unitResult,_skill_target_conditionResult,_skill_target_numResult,_skill_atk_rangeResult,_skill_effectResult,_skill_effect_ratioResult,_skill_effect_ratio2Result,_skill_addResult,_skill_durationResult,_event_targetResult,_event_unitResult,_event_target_conditionResult,_event_target_numResult,_event_rangeResult,_event_trigger_conditionResult,_event_trigger_ratioResult,_event_trigger_addResult,_event_target_statusResult,_event_ratioResult,_status_targetResult,_status_unitResult,_status_conditionResult,_status_numResult,_status_rangeResult,_status_effectResult,_status_effect_ratioResult,_status_addResult,_status_durationResult,_hp_enhanceResult,_ph_atk_enhanceResult,_ph_def_enhanceResult,_mg_atk_enhanceResult,_mg_def_enhanceResult,_hp_addResult,_ph_atk_addResult,_ph_def_addResult,_mg_atk_addResult,_mg_def_addResult,_atk_speed_enhanceResult,_speed_enhanceResult,_hit_rate_enhanceResult,_dodge_enhanceResult,_crit_enhanceResult,_anti_crit_enhanceResult,_hit_rate_addResult,_dodge_addResult,_crit_addResult,_anti_crit_addResult,_skill_add_upResult,_status_add_upResult,_attached_statusResult,_property_enhance_upResult,_property_add_upResult,_skill_pointResult,_eff_res_sizeResult,_skill_iconResult,_eff_res_executeResult,_eff_res_hitResult,_eff_res_statusResult,_se_play_timeResult,_se_res_nameResult,_show_typeResult,_eff_res_bulletResult,_event_ratio_upResult);
				// The map is updated before the list. If an id repeats, Add throws here, the loop
				// stops, and the rows read so far stay in both collections.
				dataMap.Add(_idResult,resultData);
				// The same object goes into both collections, so a change made through a
				// GetDataById result is also seen by GetFirstDataByQuery.
				dataList.Add(resultData);
			}
			// Close is called once, after the reader has been exhausted; every value has already
			// been copied into skill_info_data objects by then.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// Both collections are cleared together so that GetDataCount and GetDataById never
			// disagree about whether data is loaded.
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// One row of the table. Each field matches a column of the same name, and the constructor
		/// takes the values in column order.
		/// </summary>
		public class skill_info_data
		{
			/// <summary>
			/// The key used in dataMap and the only value GetDataById can search by.
			/// </summary>
			public int id;
			/// <summary>
			/// The name and description fields hold ints read from the table, not display text.
			/// </summary>
			public int skill_name;
			public int skill_des;
			public int skill_des_short;
			public int skill_des_story;
			public int unlock_level;
			public int level_limits;
			public int skill_type;
			public int skill_atk_type;
			public int skill_priority;
			public int skill_target;
			public int skill_unit;
			public int skill_target_condition;
			public int skill_target_num;
			public int skill_atk_range;
			public int skill_effect;
			public int skill_effect_ratio;
			public int skill_effect_ratio2;
			public int skill_add;
			public int skill_duration;
			public int event_target;
			public int event_unit;
			public int event_target_condition;
			public int event_target_num;
			public int event_range;
			public int event_trigger_condition;
			public int event_trigger_ratio;
			public int event_trigger_add;
			public int event_target_status;
			public int event_ratio;
			public int status_target;
			public int status_unit;
			public int status_condition;
			public int status_num;
			public int status_range;
			public int status_effect;
			public int status_effect_ratio;
			public int status_add;
			public int status_duration;
			public int hp_enhance;
			public int ph_atk_enhance;
			public int ph_def_enhance;
			public int mg_atk_enhance;
			public int mg_def_enhance;
			public int hp_add;
			public int ph_atk_add;
			public int ph_def_add;
			public int mg_atk_add;
			public int mg_def_add;
			public int atk_speed_enhance;
			public int speed_enhance;
			public int hit_rate_enhance;
			public int dodge_enhance;
			public int crit_enhance;
			public int anti_crit_enhance;
			public int hit_rate_add;
			public int dodge_add;
			public int crit_add;
			public int anti_crit_add;
			public int skill_add_up;
			public int status_add_up;
			public int attached_status;
			public int property_enhance_up;
			public int property_add_up;
			public int skill_point;
			public int eff_res_size;
			/// <summary>
			/// The string fields hold whatever text GetString returned for each row; nothing here
			/// checks them.
			/// </summary>
			public string skill_icon;
			public string eff_res_execute;
			public string eff_res_hit;
			public string eff_res_status;
			public int se_play_time;
			public string se_res_name;
			public int show_type;
			public string eff_res_bullet;
			public int event_ratio_up;

			/// <summary>
			/// The parameterless constructor leaves every int at 0 and every string at null.
			/// LoadAllData does not use it.
			/// </summary>
			public skill_info_data()
			{
			}
			/// <summary>
			/// The parameter order must stay the same as the argument order in LoadAllData. Adding
			/// a column means changing the field list, this signature, that call and the query
			/// branches together.
			/// </summary>
			public skill_info_data(

		int id,int skill_name,int skill_des,int skill_des_short,int skill_des_story,int unlock_level,int level_limits,int skill_type,int skill_atk_type,int skill_priority,int skill_target,int skill_unit,int skill_target_condition,int skill_target_num,int skill_atk_range,int skill_effect,int skill_effect_ratio,int skill_effect_ratio2,int skill_add,int skill_duration,int event_target,int event_unit,int event_target_condition,int event_target_num,int event_range,int event_trigger_condition,int event_trigger_ratio,int event_trigger_add,int event_target_status,int event_ratio,int status_target,int status_unit,int status_condition,int status_num,int status_range,int status_effect,int status_effect_ratio,int status_add,int status_duration,int hp_enhance,int ph_atk_enhance,int ph_def_enhance,int mg_atk_enhance,int mg_def_enhance,int hp_add,int ph_atk_add,int ph_def_add,int mg_atk_add,int mg_def_add,int atk_speed_enhance,int speed_enhance,int hit_rate_enhance,int dodge_enhance,int crit_enhance,int anti_crit_enhance,int hit_rate_add,int dodge_add,int crit_add,int anti_crit_add,int skill_add_up,int status_add_up,int attached_status,int property_enhance_up,int property_add_up,int skill_point,int eff_res_size,string skill_icon,string eff_res_execute,string eff_res_hit,string eff_res_status,int se_play_time,string se_res_name,int show_type,string eff_res_bullet,int event_ratio_up
		)
		{
				// Each parameter is stored in the field of the same name with no conversion or
				// check, so the object holds exactly what the reader returned.
				this.id = id;
				this.skill_name = skill_name;
				this.skill_des = skill_des;
				this.skill_des_short = skill_des_short;
				this.skill_des_story = skill_des_story;
				this.unlock_level = unlock_level;
				this.level_limits = level_limits;
				this.skill_type = skill_type;
				this.skill_atk_type = skill_atk_type;
				this.skill_priority = skill_priority;
				this.skill_target = skill_target;
				this.skill_unit = skill_unit;
				this.skill_target_condition = skill_target_condition;
				this.skill_target_num = skill_target_num;
				this.skill_atk_range = skill_atk_range;
				this.skill_effect = skill_effect;
				this.skill_effect_ratio = skill_effect_ratio;
				this.skill_effect_ratio2 = skill_effect_ratio2;
				this.skill_add = skill_add;
				this.skill_duration = skill_duration;
				this.event_target = event_target;
				this.event_unit = event_unit;
				this.event_target_condition = event_target_condition;
				this.event_target_num = event_target_num;
				this.event_range = event_range;
				this.event_trigger_condition = event_trigger_condition;
				this.event_trigger_ratio = event_trigger_ratio;
				this.event_trigger_add = event_trigger_add;
				this.event_target_status = event_target_status;
				this.event_ratio = event_ratio;
				this.status_target = status_target;
				this.status_unit = status_unit;
				this.status_condition = status_condition;
				this.status_num = status_num;
				this.status_range = status_range;
				this.status_effect = status_effect;
				this.status_effect_ratio = status_effect_ratio;
				this.status_add = status_add;
				this.status_duration = status_duration;
				this.hp_enhance = hp_enhance;
				this.ph_atk_enhance = ph_atk_enhance;
				this.ph_def_enhance = ph_def_enhance;
				this.mg_atk_enhance = mg_atk_enhance;
				this.mg_def_enhance = mg_def_enhance;
				this.hp_add = hp_add;
				this.ph_atk_add = ph_atk_add;
				this.ph_def_add = ph_def_add;
				this.mg_atk_add = mg_atk_add;
				this.mg_def_add = mg_def_add;
				this.atk_speed_enhance = atk_speed_enhance;
				this.speed_enhance = speed_enhance;
				this.hit_rate_enhance = hit_rate_enhance;
				this.dodge_enhance = dodge_enhance;
				this.crit_enhance = crit_enhance;
				this.anti_crit_enhance = anti_crit_enhance;
				this.hit_rate_add = hit_rate_add;
				this.dodge_add = dodge_add;
				this.crit_add = crit_add;
				this.anti_crit_add = anti_crit_add;
				this.skill_add_up = skill_add_up;
				this.status_add_up = status_add_up;
				this.attached_status = attached_status;
				this.property_enhance_up = property_enhance_up;
				this.property_add_up = property_add_up;
				this.skill_point = skill_point;
				this.eff_res_size = eff_res_size;
				this.skill_icon = skill_icon;
				this.eff_res_execute = eff_res_execute;
				this.eff_res_hit = eff_res_hit;
				this.eff_res_status = eff_res_status;
				this.se_play_time = se_play_time;
				this.se_res_name = se_res_name;
				this.show_type = show_type;
				this.eff_res_bullet = eff_res_bullet;
				this.event_ratio_up = event_ratio_up;
			}
		}

		/// <summary>
		/// Compares a row value with the parsed query value, with the row value on the left. For
		/// example, op "&gt;=" with value 3 and parvalue 5 gives false.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			// Starting from false means an operator that matches no branch, such as "==" or a null
			// op, rejects every row.
			bool add = false;
			if ("=" == op)
			{
				add = value == parvalue;
			}
			else if (">" == op)
			{
				add = value > parvalue;
			}
			else if (">=" == op)
			{
				add = value >= parvalue;
			}
			else if ("<" == op)
			{
				add = value < parvalue;
			}
			else if ("<=" == op)
			{
				add = value <= parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				// "<>" and "!=" are both accepted and mean the same thing.
				add = !(value == parvalue);
			}
			return add;
		}

		/// <summary>
		/// Compares a row string with the raw query text. C# == on strings is an exact,
		/// case-sensitive, ordinal match, and two nulls count as equal.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			// Starting from false means any operator other than "=", "<>" or "!=", including ">"
			// and "<", rejects every row.
			bool add = false;
			if ("=" == op)
			{
				add = value == parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				// A null row value is unequal to any non-null query text, so "!=" matches it.
				add = value != parvalue;
			}
			return add;
		}

	}
}
