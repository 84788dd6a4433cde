/*
 * Caches every row of the skill_active_info table in memory and answers lookups and filtered,
 * sorted or paged queries from that cache. LoadAllData must run first: it clears the two static
 * collections, reads the full table through DataBaseMgr's staticDBA, and fills dataMap (keyed by
 * id) and dataList (in read order) with the same row objects. GetDataById reads dataMap, while
 * each filtering query scans dataList and joins one condition per col/op/value triple with AND,
 * through IntJudge or StringJudge. A single sort key is sorted in memory by AscSort or DescSort,
 * which read the static sortField set just before the sort; more than one key sends the query to
 * the database and merges its rows into the cache through readData. Paged overloads slice their
 * result with GetListByIndex, using a 1-based start.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections.Generic;

namespace ZensaRix.Db
{
	/// <summary>
	/// Every member of this class is static apart from the empty constructor, so callers use it
	/// through the type name; the nested skill_active_info_data is the per-row type it stores and
	/// returns.
	/// </summary>
	public class skill_active_info
	{
		/// <summary>
		/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the multi-key
		/// sort query.
		/// </summary>
		private const string tableName = "skill_active_info";
		/// <summary>
		/// Field of skill_active_info_data picked by name in the single-key sort overload. AscSort
		/// and DescSort read it during List.Sort, so it has to be set before each sort, and it
		/// keeps the last key used afterwards. It is null when the key names no public field, and
		/// both comparers then return 1 for every pair.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
		public skill_active_info()
		{
		}
		/// <summary>
		/// Row objects keyed by id. SortedList keeps the keys in ascending order and finds them by
		/// binary search. It holds the same instances as dataList, and GetDataById hands out those
		/// shared instances, so changing a returned object's fields changes the cached row.
		/// </summary>
		public static SortedList<int,skill_active_info.skill_active_info_data> dataMap = new SortedList<int, skill_active_info.skill_active_info_data>();
		/// <summary>
		/// Row objects in the order they were read. Every filtering query scans this list from
		/// front to back, so "first match" means the earliest row in read order, not the lowest id.
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> dataList = new List<skill_active_info.skill_active_info_data>();

		/// <summary>
		/// 获取skill_active_info数据表的数据数目
		/// </summary>
		public static int GetDataCount()
		{
			// Counts cached rows only. It stays 0 until LoadAllData or a multi-key sort query has
			// filled the cache.
			return dataList.Count;
		}
	
		/// <summary>
		/// 获取符合条件的skill_active_info数据数目
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// Builds the full match list just to count it. GetDataByQuery returns null when the
			// cache is empty, and that case is reported here as 0.
			List<skill_active_info.skill_active_info_data> list = GetDataByQuery(col, op, value);
			if (null == list)
				return 0;
			return list.Count;
		}
	
		/// <summary>
		/// 通过skill_active_info唯一ID获得指定skill_active_info数据
		/// </summary>
		public static skill_active_info.skill_active_info_data GetDataById(int id)
		{
			// ContainsKey guards the indexer, which would throw KeyNotFoundException for an absent
			// id, so a missing id yields null instead.
			if (!dataMap.ContainsKey(id))
			   return null;
			return dataMap[id];
		}

		
		/// <summary>
		/// 开放需要处理数据库读取的方法
		/// </summary>
		private static List<skill_active_info.skill_active_info_data> readData(SqliteDataReader reader)
		{
			// Collects the rows built during this call, whatever the cache already held. The
			// multi-key sort path calls this with the reader returned by SelectWhere, and that
			// reader must carry every column name looked up below.
			List<skill_active_info.skill_active_info_data> list = new List<skill_active_info.skill_active_info_data>();
			
			// Column ordinals are resolved once before the loop, so each row is then read by index
			// rather than by name.
			int idIndex= reader.GetOrdinal("id");
			int skill_nameIndex= reader.GetOrdinal("skill_name");
			int skill_descriptionIndex= reader.GetOrdinal("skill_description");
			int skill_desc_shortIndex= reader.GetOrdinal("skill_desc_short");
			int skill_description2Index= reader.GetOrdinal("skill_description2");
			int unlock_levelIndex= reader.GetOrdinal("unlock_level");
			int level_limitsIndex= reader.GetOrdinal("level_limits");
			int skill_priorityIndex= reader.GetOrdinal("skill_priority");
			int skill_typeIndex= reader.GetOrdinal("skill_type");
			int skill_targetIndex= reader.GetOrdinal("skill_target");
			int skill_atk_typeIndex= reader.GetOrdinal("skill_atk_type");
			int hero_ratioIndex= reader.GetOrdinal("hero_ratio");
			int harm_numIndex= reader.GetOrdinal("harm_num");
			int add_toIndex= reader.GetOrdinal("add_to");
			int durationIndex= reader.GetOrdinal("duration");
			int hp_enhanceIndex= reader.GetOrdinal("hp_enhance");
			int ph_atk_enhanceIndex= reader.GetOrdinal("ph_atk_enhance");
			int mg_atk_enhanceIndex= reader.GetOrdinal("mg_atk_enhance");
			int ph_def_enhanceIndex= reader.GetOrdinal("ph_def_enhance");
			int mg_def_enhanceIndex= reader.GetOrdinal("mg_def_enhance");
			int speed_enhanceIndex= reader.GetOrdinal("speed_enhance");
			int level_addIndex= reader.GetOrdinal("level_add");
			int skill_mainIndex= reader.GetOrdinal("skill_main");
			int skill_probabilityIndex= reader.GetOrdinal("skill_probability");
			int blood_ratioIndex= reader.GetOrdinal("blood_ratio");
			int anger_ratioIndex= reader.GetOrdinal("anger_ratio");
			int atk_rangeIndex= reader.GetOrdinal("atk_range");
			int skill_iconIndex= reader.GetOrdinal("skill_icon");
			int eff_res_executeIndex= reader.GetOrdinal("eff_res_execute");
			int eff_res_hitIndex= reader.GetOrdinal("eff_res_hit");
			int se_play_timeIndex= reader.GetOrdinal("se_play_time");
			int se_res_nameIndex= reader.GetOrdinal("se_res_name");
			int show_typeIndex= reader.GetOrdinal("show_type");
			int army_ratioIndex= reader.GetOrdinal("army_ratio");
			int skill_point1Index= reader.GetOrdinal("skill_point1");
			int skill_point2Index= reader.GetOrdinal("skill_point2");
			int skill_point3Index= reader.GetOrdinal("skill_point3");
			int skill_point4Index= reader.GetOrdinal("skill_point4");
			int skill_point5Index= reader.GetOrdinal("skill_point5");
			int effect_num1Index= reader.GetOrdinal("effect_num1");
			int effect_num2Index= reader.GetOrdinal("effect_num2");
			int effect_num3Index= reader.GetOrdinal("effect_num3");
			int effect_num4Index= reader.GetOrdinal("effect_num4");
			int effect_num5Index= reader.GetOrdinal("effect_num5");
			int duration1Index= reader.GetOrdinal("duration1");
			int duration2Index= reader.GetOrdinal("duration2");
			int duration3Index= reader.GetOrdinal("duration3");
			int duration4Index= reader.GetOrdinal("duration4");
			int duration5Index= reader.GetOrdinal("duration5");
			int aim_suitIndex= reader.GetOrdinal("aim_suit");
			int eff_res_prepareIndex= reader.GetOrdinal("eff_res_prepare");
		
			while (reader.Read())
			{
				// Each getter matches the field's type: GetInt32 for the int fields, and GetString
				// for the five text fields skill_icon, eff_res_execute, eff_res_hit, se_res_name
				// and eff_res_prepare.
				int _idResult= reader.GetInt32(idIndex);
				int _skill_nameResult= reader.GetInt32(skill_nameIndex);
				int _skill_descriptionResult= reader.GetInt32(skill_descriptionIndex);
				int _skill_desc_shortResult= reader.GetInt32(skill_desc_shortIndex);
				int _skill_description2Result= reader.GetInt32(skill_description2Index);
				int _unlock_levelResult= reader.GetInt32(unlock_levelIndex);
				int _level_limitsResult= reader.GetInt32(level_limitsIndex);
				int _skill_priorityResult= reader.GetInt32(skill_priorityIndex);
				int _skill_typeResult= reader.GetInt32(skill_typeIndex);
				int _skill_targetResult= reader.GetInt32(skill_targetIndex);
				int _skill_atk_typeResult= reader.GetInt32(skill_atk_typeIndex);
				int _hero_ratioResult= reader.GetInt32(hero_ratioIndex);
				int _harm_numResult= reader.GetInt32(harm_numIndex);
				int _add_toResult= reader.GetInt32(add_toIndex);
				int _durationResult= reader.GetInt32(durationIndex);
				int _hp_enhanceResult= reader.GetInt32(hp_enhanceIndex);
				int _ph_atk_enhanceResult= reader.GetInt32(ph_atk_enhanceIndex);
				int _mg_atk_enhanceResult= reader.GetInt32(mg_atk_enhanceIndex);
				int _ph_def_enhanceResult= reader.GetInt32(ph_def_enhanceIndex);
				int _mg_def_enhanceResult= reader.GetInt32(mg_def_enhanceIndex);
				int _speed_enhanceResult= reader.GetInt32(speed_enhanceIndex);
				int _level_addResult= reader.GetInt32(level_addIndex);
				int _skill_mainResult= reader.GetInt32(skill_mainIndex);
				int _skill_probabilityResult= reader.GetInt32(skill_probabilityIndex);
				int _blood_ratioResult= reader.GetInt32(blood_ratioIndex);
				int _anger_ratioResult= reader.GetInt32(anger_ratioIndex);
				int _atk_rangeResult= reader.GetInt32(atk_rangeIndex);
				string _skill_iconResult= reader.GetString(skill_iconIndex);
				string _eff_res_executeResult= reader.GetString(eff_res_executeIndex);
				string _eff_res_hitResult= reader.GetString(eff_res_hitIndex);
				int _se_play_timeResult= reader.GetInt32(se_play_timeIndex);
				string _se_res_nameResult= reader.GetString(se_res_nameIndex);
				int _show_typeResult= reader.GetInt32(show_typeIndex);
				int _army_ratioResult= reader.GetInt32(army_ratioIndex);
				int _skill_point1Result= reader.GetInt32(skill_point1Index);
				int _skill_point2Result= reader.GetInt32(skill_point2Index);
				int _skill_point3Result= reader.GetInt32(skill_point3Index);
				int _skill_point4Result= reader.GetInt32(skill_point4Index);
				int _skill_point5Result= reader.GetInt32(skill_point5Index);
				int _effect_num1Result= reader.GetInt32(effect_num1Index);
				int _effect_num2Result= reader.GetInt32(effect_num2Index);
				int _effect_num3Result= reader.GetInt32(effect_num3Index);
				int _effect_num4Result= reader.GetInt32(effect_num4Index);
				int _effect_num5Result= reader.GetInt32(effect_num5Index);
				int _duration1Result= reader.GetInt32(duration1Index);
				int _duration2Result= reader.GetInt32(duration2Index);
				int _duration3Result= reader.GetInt32(duration3Index);
				int _duration4Result= reader.GetInt32(duration4Index);
				int _duration5Result= reader.GetInt32(duration5Index);
				int _aim_suitResult= reader.GetInt32(aim_suitIndex);
				string _eff_res_prepareResult= reader.GetString(eff_res_prepareIndex);
				// Arguments are positional and follow the field order of skill_active_info_data.
				// Adding or reordering a column means changing this call, the constructor and the
				// matching call in LoadAllData together.
				skill_active_info.skill_active_info_data resultData = new skill_active_info.skill_active_info_data(
				_idResult,_skill_nameResult,_skill_descriptionResult,_skill_desc_shortResult,_skill_description2Result,_unlock_levelResult,_level_limitsResult,_skill_priorityResult,_skill_typeResult,_skill_targetResult,_skill_atk_typeResult,_hero_ratioResult,_harm_numResult,_add_toResult,_durationResult,_hp_enhanceResult,_ph_atk_enhanceResult,_mg_atk_enhanceResult,_ph_def_enhanceResult,_mg_def_enhanceResult,_speed_enhanceResult,_level_addResult,_skill_mainResult,_skill_probabilityResult,_blood_ratioResult,_anger_ratioResult,_atk_rangeResult,_skill_iconResult,_eff_res_executeResult,_eff_res_hitResult,_se_play_timeResult,_se_res_nameResult,_show_typeResult,_army_ratioResult,_skill_point1Result,_skill_point2Result,_skill_point3Result,_skill_point4Result,_skill_point5Result,_effect_num1Result,_effect_num2Result,_effect_num3Result,_effect_num4Result,_effect_num5Result,_duration1Result,_duration2Result,_duration3Result,_duration4Result,_duration5Result,_aim_suitResult,_eff_res_prepareResult);

				// An id that is already cached keeps its earlier object. The new one is not
				// stored, and dataMap[_idResult] below then refers to the older instance. Example:
				// if id 1001 was loaded before, its map entry is left as it was, and only the
				// returned list receives the freshly built object for 1001.
				if(!dataMap.ContainsKey(_idResult))
				    dataMap.Add(_idResult,resultData);
				// Contains compares by reference, because skill_active_info_data does not override
				// Equals. The cached instance is appended only if it is not in dataList yet, so
				// each id is listed once. The check scans the whole list for every row read.
				if (!dataList.Contains(dataMap[_idResult]))
				    dataList.Add(dataMap[_idResult]);
				// The returned list receives the object built from this row even when the cache
				// kept an older one for the same id, so its entries are not always the cached
				// instances.
				list.Add(resultData);
			}
			// Runs only after the loop has consumed every row the reader returned.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
	
		/// <summary>
		/// 获取符合条件的skill_active_info第一条数据
		/// </summary>
		public static skill_active_info.skill_active_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			// Filters the cache only. Before LoadAllData, or after UnLoadAllData, it returns null
			// rather than a row.
			if (null == dataList || 0 >= dataList.Count)
				return null;
			// Each value is parsed once up front instead of once per row. A failed TryParse leaves
			// 0: value "abc" or "2.5" gives intValue 0, so an int condition then compares against
			// 0. col, op and value are read with the same index j, so op and value must be at
			// least as long as col.
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			for (int i = 0, max = value.Length; i < max; i++)
			{
				float.TryParse(value[i], out floatValue[i]);
				int.TryParse(value[i], out intValue[i]);
			}
			bool add = true;
			// Rows are tested in dataList order, and the first one that passes every condition is
			// returned at once.
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				add = true;
				// Conditions are joined with AND. A column name that matches no branch leaves add
				// unchanged, so an unknown name filters nothing, and an empty col lets the first
				// row match. Names are compared exactly, including case.
				for (int j = 0; j < col.Length; j++)
				{
					string item = col[j];
					// Integer columns compare against the parsed intValue. Example: col
					// {"unlock_level"}, op {">="} and value {"10"} give intValue[0] = 10, so a row
					// with unlock_level 12 passes and one with 8 fails.
					if ("id" == item)
					{
	 					add = add && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if ("skill_name" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_name, op[j], intValue[j]);
					}
					else if ("skill_description" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_description, op[j], intValue[j]);
					}
					else if ("skill_desc_short" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_desc_short, op[j], intValue[j]);
					}
					else if ("skill_description2" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_description2, op[j], intValue[j]);
					}
					else if ("unlock_level" == item)
					{
	 					add = add && IntJudge(dataList[i].unlock_level, op[j], intValue[j]);
					}
					else if ("level_limits" == item)
					{
	 					add = add && IntJudge(dataList[i].level_limits, op[j], intValue[j]);
					}
					else if ("skill_priority" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_priority, op[j], intValue[j]);
					}
					else if ("skill_type" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_type, op[j], intValue[j]);
					}
					else if ("skill_target" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_target, op[j], intValue[j]);
					}
					else if ("skill_atk_type" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_atk_type, op[j], intValue[j]);
					}
					else if ("hero_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].hero_ratio, op[j], intValue[j]);
					}
					else if ("harm_num" == item)
					{
	 					add = add && IntJudge(dataList[i].harm_num, op[j], intValue[j]);
					}
					else if ("add_to" == item)
					{
	 					add = add && IntJudge(dataList[i].add_to, op[j], intValue[j]);
					}
					else if ("duration" == item)
					{
	 					add = add && IntJudge(dataList[i].duration, op[j], intValue[j]);
					}
					else if ("hp_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].hp_enhance, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].ph_atk_enhance, op[j], intValue[j]);
					}
					else if ("mg_atk_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].mg_atk_enhance, op[j], intValue[j]);
					}
					else if ("ph_def_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].ph_def_enhance, op[j], intValue[j]);
					}
					else if ("mg_def_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].mg_def_enhance, op[j], intValue[j]);
					}
					else if ("speed_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].speed_enhance, op[j], intValue[j]);
					}
					else if ("level_add" == item)
					{
	 					add = add && IntJudge(dataList[i].level_add, op[j], intValue[j]);
					}
					else if ("skill_main" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_main, op[j], intValue[j]);
					}
					else if ("skill_probability" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_probability, op[j], intValue[j]);
					}
					else if ("blood_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].blood_ratio, op[j], intValue[j]);
					}
					else if ("anger_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].anger_ratio, op[j], intValue[j]);
					}
					else if ("atk_range" == item)
					{
	 					add = add && IntJudge(dataList[i].atk_range, op[j], intValue[j]);
					}
					else if ("skill_icon" == item)
					{
	 					// Text columns compare against the raw value string rather than a parsed
	 					// number, and StringJudge supports only equality and inequality.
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
					else if ("se_play_time" == item)
					{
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
					else if ("army_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].army_ratio, op[j], intValue[j]);
					}
					else if ("skill_point1" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point1, op[j], intValue[j]);
					}
					else if ("skill_point2" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point2, op[j], intValue[j]);
					}
					else if ("skill_point3" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point3, op[j], intValue[j]);
					}
					else if ("skill_point4" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point4, op[j], intValue[j]);
					}
					else if ("skill_point5" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point5, op[j], intValue[j]);
					}
					else if ("effect_num1" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num1, op[j], intValue[j]);
					}
					else if ("effect_num2" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num2, op[j], intValue[j]);
					}
					else if ("effect_num3" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num3, op[j], intValue[j]);
					}
					else if ("effect_num4" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num4, op[j], intValue[j]);
					}
					else if ("effect_num5" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num5, op[j], intValue[j]);
					}
					else if ("duration1" == item)
					{
	 					add = add && IntJudge(dataList[i].duration1, op[j], intValue[j]);
					}
					else if ("duration2" == item)
					{
	 					add = add && IntJudge(dataList[i].duration2, op[j], intValue[j]);
					}
					else if ("duration3" == item)
					{
	 					add = add && IntJudge(dataList[i].duration3, op[j], intValue[j]);
					}
					else if ("duration4" == item)
					{
	 					add = add && IntJudge(dataList[i].duration4, op[j], intValue[j]);
					}
					else if ("duration5" == item)
					{
	 					add = add && IntJudge(dataList[i].duration5, op[j], intValue[j]);
					}
					else if ("aim_suit" == item)
					{
	 					add = add && IntJudge(dataList[i].aim_suit, op[j], intValue[j]);
					}
					else if ("eff_res_prepare" == item)
					{
	 					add = add && StringJudge(dataList[i].eff_res_prepare, op[j], value[j]);
					}
					// Stops checking further columns for this row as soon as one condition fails.
					// add stays false, so the row is skipped.
					if (!add)
						break;
				}
			    // Reached with add still true only when every listed condition held, or when col
			    // was empty.
			    if (add)
				    return dataList[i];
			}
			return null;
		}
	
		/// <summary>
		/// 获取所有符合条件的skill_active_info数据
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Same filter as GetFirstDataByQuery, but it collects every match in dataList order.
			// It returns null when the cache is empty and an empty list when nothing matches.
			if (null == dataList || 0 >= dataList.Count)
				return null;
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			for (int i = 0, max = value.Length; i < max; i++)
			{
				float.TryParse(value[i], out floatValue[i]);
				int.TryParse(value[i], out intValue[i]);
			}
			List<skill_active_info.skill_active_info_data> resultList = new List<skill_active_info.skill_active_info_data>();
			bool add = true;
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				add = true;
				// The condition chain below mirrors the one in GetFirstDataByQuery branch for
				// branch, so a new column must be added to both chains.
				for (int j = 0; j < col.Length; j++)
				{
					string item = col[j];
					if ("id" == item)
					{
	 					add = add && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if ("skill_name" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_name, op[j], intValue[j]);
					}
					else if ("skill_description" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_description, op[j], intValue[j]);
					}
					else if ("skill_desc_short" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_desc_short, op[j], intValue[j]);
					}
					else if ("skill_description2" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_description2, op[j], intValue[j]);
					}
					else if ("unlock_level" == item)
					{
	 					add = add && IntJudge(dataList[i].unlock_level, op[j], intValue[j]);
					}
					else if ("level_limits" == item)
					{
	 					add = add && IntJudge(dataList[i].level_limits, op[j], intValue[j]);
					}
					else if ("skill_priority" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_priority, op[j], intValue[j]);
					}
					else if ("skill_type" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_type, op[j], intValue[j]);
					}
					else if ("skill_target" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_target, op[j], intValue[j]);
					}
					else if ("skill_atk_type" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_atk_type, op[j], intValue[j]);
					}
					else if ("hero_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].hero_ratio, op[j], intValue[j]);
					}
					else if ("harm_num" == item)
					{
	 					add = add && IntJudge(dataList[i].harm_num, op[j], intValue[j]);
					}
					else if ("add_to" == item)
					{
	 					add = add && IntJudge(dataList[i].add_to, op[j], intValue[j]);
					}
					else if ("duration" == item)
					{
	 					add = add && IntJudge(dataList[i].duration, op[j], intValue[j]);
					}
					else if ("hp_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].hp_enhance, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].ph_atk_enhance, op[j], intValue[j]);
					}
					else if ("mg_atk_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].mg_atk_enhance, op[j], intValue[j]);
					}
					else if ("ph_def_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].ph_def_enhance, op[j], intValue[j]);
					}
					else if ("mg_def_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].mg_def_enhance, op[j], intValue[j]);
					}
					else if ("speed_enhance" == item)
					{
	 					add = add && IntJudge(dataList[i].speed_enhance, op[j], intValue[j]);
					}
					else if ("level_add" == item)
					{
	 					add = add && IntJudge(dataList[i].level_add, op[j], intValue[j]);
					}
					else if ("skill_main" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_main, op[j], intValue[j]);
					}
					else if ("skill_probability" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_probability, op[j], intValue[j]);
					}
					else if ("blood_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].blood_ratio, op[j], intValue[j]);
					}
					else if ("anger_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].anger_ratio, op[j], intValue[j]);
					}
					else if ("atk_range" == item)
					{
	 					add = add && IntJudge(dataList[i].atk_range, op[j], intValue[j]);
					}
					else if ("skill_icon" == item)
					{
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
					else if ("se_play_time" == item)
					{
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
					else if ("army_ratio" == item)
					{
	 					add = add && IntJudge(dataList[i].army_ratio, op[j], intValue[j]);
					}
					else if ("skill_point1" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point1, op[j], intValue[j]);
					}
					else if ("skill_point2" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point2, op[j], intValue[j]);
					}
					else if ("skill_point3" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point3, op[j], intValue[j]);
					}
					else if ("skill_point4" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point4, op[j], intValue[j]);
					}
					else if ("skill_point5" == item)
					{
	 					add = add && IntJudge(dataList[i].skill_point5, op[j], intValue[j]);
					}
					else if ("effect_num1" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num1, op[j], intValue[j]);
					}
					else if ("effect_num2" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num2, op[j], intValue[j]);
					}
					else if ("effect_num3" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num3, op[j], intValue[j]);
					}
					else if ("effect_num4" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num4, op[j], intValue[j]);
					}
					else if ("effect_num5" == item)
					{
	 					add = add && IntJudge(dataList[i].effect_num5, op[j], intValue[j]);
					}
					else if ("duration1" == item)
					{
	 					add = add && IntJudge(dataList[i].duration1, op[j], intValue[j]);
					}
					else if ("duration2" == item)
					{
	 					add = add && IntJudge(dataList[i].duration2, op[j], intValue[j]);
					}
					else if ("duration3" == item)
					{
	 					add = add && IntJudge(dataList[i].duration3, op[j], intValue[j]);
					}
					else if ("duration4" == item)
					{
	 					add = add && IntJudge(dataList[i].duration4, op[j], intValue[j]);
					}
					else if ("duration5" == item)
					{
	 					add = add && IntJudge(dataList[i].duration5, op[j], intValue[j]);
					}
					else if ("aim_suit" == item)
					{
	 					add = add && IntJudge(dataList[i].aim_suit, op[j], intValue[j]);
					}
					else if ("eff_res_prepare" == item)
					{
	 					add = add && StringJudge(dataList[i].eff_res_prepare, op[j], value[j]);
					}
					if (!add)
						break;
				}
			    // Matches are added as the cached instances themselves, not as copies.
			    if (add)
				    resultList.Add(dataList[i]);
			}
			return resultList;
		}
		
		
		/// <summary>
		/// 排序查询
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// With more than one sort key the query goes to the database. SelectWhere receives all
			// the filter and order arrays, and readData builds the result while adding any row not
			// yet cached to dataMap and dataList. This path works even when the cache is empty.
			if (1 < orderItem.Length)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			// With a single key the filter runs on the cache and the sort happens in memory.
			// orderItem and orderOp must each hold at least one element, since index 0 is read
			// below.
			List<skill_active_info.skill_active_info_data> list = GetDataByQuery(col, op, value);
			if (null == list)
				return null;
			string item = orderItem[0];
			string sortOp = orderOp[0];
			// GetField finds a public instance field by its exact, case-sensitive name, such as
			// "unlock_level". A name that matches no field yields null, and both comparers then
			// return 1 for every pair.
			sortField = typeof(skill_active_info_data).GetField(item);
			// Only "ASC", in any letter case, sorts ascending; every other order string sorts
			// descending.
			if ("ASC" == sortOp.ToUpper())
			{
				// List.Sort is not stable, so rows with equal keys can end up in any order
				// relative to each other.
				list.Sort(AscSort);
			}
			else
			{
				list.Sort(DescSort);
			}
			return list;
		}
		
		/// <summary>
		/// 读取区间数据
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// start is 1-based in GetListByIndex. For example, start 1 with count 10 returns the
			// first ten matches, and a null filter result stays null.
			List<skill_active_info.skill_active_info_data> resultList = GetDataByQuery(col, op, value);
			return GetListByIndex(resultList, start, count);
		}

		/// <summary>
		/// 排序并读取区间数据
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Sorts first and then slices, so the range is taken from the ordered list. With more
			// than one key, this also reads from the database.
			List<skill_active_info.skill_active_info_data> resultList = GetDataByQuery(col, op, value, orderItem, orderOp);
			return GetListByIndex(resultList, start, count);
		}
		
		/// <summary>
		/// 根据参数组合查询
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string,string> items)
		{
			// Forwards col, op and value to the basic filter and returns its result unchanged.
			return GetDataByQuery(col, op, value);
		}
		
		/// <summary>
		/// 根据参数组合排序查询
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
		{
			// Forwards to the sorting overload, so the same one-key versus multi-key split
			// applies.
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		/// <summary>
		/// 根据参数组合读取区间数据
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string,string> items)
		{
			// Forwards to the range overload, so start keeps its 1-based meaning.
			return GetDataByQuery(col, op, value, start, count);
		}
		
		/// <summary>
		/// 根据参数组合排序并读取区间数据
		/// </summary>
		public static List<skill_active_info.skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
		{
			// Forwards to the sort-then-slice overload and returns its result unchanged.
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first makes a repeated load replace the cache. Without it, dataMap.Add
			// below would throw ArgumentException on the first id that is already present.
			UnLoadAllData();
			// Reads every row of the table, and rows enter dataList in the order the reader
			// returns them.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int idIndex= reader.GetOrdinal("id");
			int skill_nameIndex= reader.GetOrdinal("skill_name");
			int skill_descriptionIndex= reader.GetOrdinal("skill_description");
			int skill_desc_shortIndex= reader.GetOrdinal("skill_desc_short");
			int skill_description2Index= reader.GetOrdinal("skill_description2");
			int unlock_levelIndex= reader.GetOrdinal("unlock_level");
			int level_limitsIndex= reader.GetOrdinal("level_limits");
			int skill_priorityIndex= reader.GetOrdinal("skill_priority");
			int skill_typeIndex= reader.GetOrdinal("skill_type");
			int skill_targetIndex= reader.GetOrdinal("skill_target");
			int skill_atk_typeIndex= reader.GetOrdinal("skill_atk_type");
			int hero_ratioIndex= reader.GetOrdinal("hero_ratio");
			int harm_numIndex= reader.GetOrdinal("harm_num");
			int add_toIndex= reader.GetOrdinal("add_to");
			int durationIndex= reader.GetOrdinal("duration");
			int hp_enhanceIndex= reader.GetOrdinal("hp_enhance");
			int ph_atk_enhanceIndex= reader.GetOrdinal("ph_atk_enhance");
			int mg_atk_enhanceIndex= reader.GetOrdinal("mg_atk_enhance");
			int ph_def_enhanceIndex= reader.GetOrdinal("ph_def_enhance");
			int mg_def_enhanceIndex= reader.GetOrdinal("mg_def_enhance");
			int speed_enhanceIndex= reader.GetOrdinal("speed_enhance");
			int level_addIndex= reader.GetOrdinal("level_add");
			int skill_mainIndex= reader.GetOrdinal("skill_main");
			int skill_probabilityIndex= reader.GetOrdinal("skill_probability");
			int blood_ratioIndex= reader.GetOrdinal("blood_ratio");
			int anger_ratioIndex= reader.GetOrdinal("anger_ratio");
			int atk_rangeIndex= reader.GetOrdinal("atk_range");
			int skill_iconIndex= reader.GetOrdinal("skill_icon");
			int eff_res_executeIndex= reader.GetOrdinal("eff_res_execute");
			int eff_res_hitIndex= reader.GetOrdinal("eff_res_hit");
			int se_play_timeIndex= reader.GetOrdinal("se_play_time");
			int se_res_nameIndex= reader.GetOrdinal("se_res_name");
			int show_typeIndex= reader.GetOrdinal("show_type");
			int army_ratioIndex= reader.GetOrdinal("army_ratio");
			int skill_point1Index= reader.GetOrdinal("skill_point1");
			int skill_point2Index= reader.GetOrdinal("skill_point2");
			int skill_point3Index= reader.GetOrdinal("skill_point3");
			int skill_point4Index= reader.GetOrdinal("skill_point4");
			int skill_point5Index= reader.GetOrdinal("skill_point5");
			int effect_num1Index= reader.GetOrdinal("effect_num1");
			int effect_num2Index= reader.GetOrdinal("effect_num2");
			int effect_num3Index= reader.GetOrdinal("effect_num3");
			int effect_num4Index= reader.GetOrdinal("effect_num4");
			int effect_num5Index= reader.GetOrdinal("effect_num5");
			int duration1Index= reader.GetOrdinal("duration1");
			int duration2Index= reader.GetOrdinal("duration2");
			int duration3Index= reader.GetOrdinal("duration3");
			int duration4Index= reader.GetOrdinal("duration4");
			int duration5Index= reader.GetOrdinal("duration5");
			int aim_suitIndex= reader.GetOrdinal("aim_suit");
			int eff_res_prepareIndex= reader.GetOrdinal("eff_res_prepare");
			while (reader.Read())
			{
				// Same typed reads as in readData, in the same column order.
				int _idResult= reader.GetInt32(idIndex);
				int _skill_nameResult= reader.GetInt32(skill_nameIndex);
				int _skill_descriptionResult= reader.GetInt32(skill_descriptionIndex);
				int _skill_desc_shortResult= reader.GetInt32(skill_desc_shortIndex);
				int _skill_description2Result= reader.GetInt32(skill_description2Index);
				int _unlock_levelResult= reader.GetInt32(unlock_levelIndex);
				int _level_limitsResult= reader.GetInt32(level_limitsIndex);
				int _skill_priorityResult= reader.GetInt32(skill_priorityIndex);
				int _skill_typeResult= reader.GetInt32(skill_typeIndex);
				int _skill_targetResult= reader.GetInt32(skill_targetIndex);
				int _skill_atk_typeResult= reader.GetInt32(skill_atk_typeIndex);
				int _hero_ratioResult= reader.GetInt32(hero_ratioIndex);
				int _harm_numResult= reader.GetInt32(harm_numIndex);
				int _add_toResult= reader.GetInt32(add_toIndex);
				int _durationResult= reader.GetInt32(durationIndex);
				int _hp_enhanceResult= reader.GetInt32(hp_enhanceIndex);
				int _ph_atk_enhanceResult= reader.GetInt32(ph_atk_enhanceIndex);
				int _mg_atk_enhanceResult= reader.GetInt32(mg_atk_enhanceIndex);
				int _ph_def_enhanceResult= reader.GetInt32(ph_def_enhanceIndex);
				int _mg_def_enhanceResult= reader.GetInt32(mg_def_enhanceIndex);
				int _speed_enhanceResult= reader.GetInt32(speed_enhanceIndex);
				int _level_addResult= reader.GetInt32(level_addIndex);
				int _skill_mainResult= reader.GetInt32(skill_mainIndex);
				int _skill_probabilityResult= reader.GetInt32(skill_probabilityIndex);
				int _blood_ratioResult= reader.GetInt32(blood_ratioIndex);
				int _anger_ratioResult= reader.GetInt32(anger_ratioIndex);
				int _atk_rangeResult= reader.GetInt32(atk_rangeIndex);
				string _skill_iconResult= reader.GetString(skill_iconIndex);
				string _eff_res_executeResult= reader.GetString(eff_res_executeIndex);
				string _eff_res_hitResult= reader.GetString(eff_res_hitIndex);
				int _se_play_timeResult= reader.GetInt32(se_play_timeIndex);
				string _se_res_nameResult= reader.GetString(se_res_nameIndex);
				int _show_typeResult= reader.GetInt32(show_typeIndex);
				int _army_ratioResult= reader.GetInt32(army_ratioIndex);
				int _skill_point1Result= reader.GetInt32(skill_point1Index);
				int _skill_point2Result= reader.GetInt32(skill_point2Index);
				int _skill_point3Result= reader.GetInt32(skill_point3Index);
				int _skill_point4Result= reader.GetInt32(skill_point4Index);
				int _skill_point5Result= reader.GetInt32(skill_point5Index);
				int _effect_num1Result= reader.GetInt32(effect_num1Index);
				int _effect_num2Result= reader.GetInt32(effect_num2Index);
				int _effect_num3Result= reader.GetInt32(effect_num3Index);
				int _effect_num4Result= reader.GetInt32(effect_num4Index);
				int _effect_num5Result= reader.GetInt32(effect_num5Index);
				int _duration1Result= reader.GetInt32(duration1Index);
				int _duration2Result= reader.GetInt32(duration2Index);
				int _duration3Result= reader.GetInt32(duration3Index);
				int _duration4Result= reader.GetInt32(duration4Index);
				int _duration5Result= reader.GetInt32(duration5Index);
				int _aim_suitResult= reader.GetInt32(aim_suitIndex);
				string _eff_res_prepareResult= reader.GetString(eff_res_prepareIndex);
				skill_active_info.skill_active_info_data resultData = new skill_active_info.skill_active_info_data(
				_idResult,_skill_nameResult,_skill_descriptionResult,_skill_desc_shortResult,_skill_description2Result,_unlock_levelResult,_level_limitsResult,_skill_priorityResult,_skill_typeResult,_skill_targetResult,_skill_atk_typeResult,_hero_ratioResult,_harm_numResult,_add_toResult,_durationResult,_hp_enhanceResult,_ph_atk_enhanceResult,_mg_atk_enhanceResult,_ph_def_enhanceResult,_mg_def_enhanceResult,_speed_enhanceResult,_level_addResult,_skill_mainResult,_skill_probabilityResult,_blood_ratioResult,_anger_ratioResult,_atk_rangeResult,_skill_iconResult,_eff_res_executeResult,_eff_res_hitResult,_se_play_timeResult,_se_res_nameResult,_show_typeResult,_army_ratioResult,_skill_point1Result,_skill_point2Result,_skill_point3Result,_skill_point4Result,_skill_point5Result,_effect_num1Result,_effect_num2Result,_effect_num3Result,_effect_num4Result,_effect_num5Result,_duration1Result,_duration2Result,_duration3Result,_duration4Result,_duration5Result,_aim_suitResult,_eff_res_prepareResult);
				// Unlike readData, there is no duplicate check here. Two rows that share an id
				// make dataMap.Add throw ArgumentException, and the rows read before that one stay
				// cached.
				dataMap.Add(_idResult,resultData);
				// dataList receives the same instance as dataMap, so the two collections share
				// their row objects.
				dataList.Add(resultData);
			}
			// Reached only after the last row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// Both collections are cleared together so they stay consistent. Afterwards the cache
			// queries return null or 0 until the next load.
			dataMap.Clear();
			dataList.Clear();
		}
		
		
		
		/// <summary>
		/// One table row held as public, mutable fields, declared in the same order as the columns
		/// read above. Instances are shared between dataMap, dataList and the query results.
		/// </summary>
		public class skill_active_info_data
		{
			public int id;
			public int skill_name;
			public int skill_description;
			public int skill_desc_short;
			public int skill_description2;
			public int unlock_level;
			public int level_limits;
			public int skill_priority;
			public int skill_type;
			public int skill_target;
			public int skill_atk_type;
			public int hero_ratio;
			public int harm_num;
			public int add_to;
			public int duration;
			public int hp_enhance;
			public int ph_atk_enhance;
			public int mg_atk_enhance;
			public int ph_def_enhance;
			public int mg_def_enhance;
			public int speed_enhance;
			public int level_add;
			public int skill_main;
			public int skill_probability;
			public int blood_ratio;
			public int anger_ratio;
			public int atk_range;
			public string skill_icon;
			public string eff_res_execute;
			public string eff_res_hit;
			public int se_play_time;
			public string se_res_name;
			public int show_type;
			public int army_ratio;
			public int skill_point1;
			public int skill_point2;
			public int skill_point3;
			public int skill_point4;
			public int skill_point5;
			public int effect_num1;
			public int effect_num2;
			public int effect_num3;
			public int effect_num4;
			public int effect_num5;
			public int duration1;
			public int duration2;
			public int duration3;
			public int duration4;
			public int duration5;
			public int aim_suit;
			public string eff_res_prepare;
		
			/// <summary>
			/// Leaves every int at 0 and every string at null. The loaders use the full constructor
			/// instead.
			/// </summary>
			public skill_active_info_data()
			{
			}
			/// <summary>
			/// Assigns each parameter to the field of the same name, with no validation or
			/// conversion.
			/// </summary>
			public skill_active_info_data(

		int id,int skill_name,int skill_description,int skill_desc_short,int skill_description2,int unlock_level,int level_limits,int skill_priority,int skill_type,int skill_target,int skill_atk_type,int hero_ratio,int harm_num,int add_to,int duration,int hp_enhance,int ph_atk_enhance,int mg_atk_enhance,int ph_def_enhance,int mg_def_enhance,int speed_enhance,int level_add,int skill_main,int skill_probability,int blood_ratio,int anger_ratio,int atk_range,string skill_icon,string eff_res_execute,string eff_res_hit,int se_play_time,string se_res_name,int show_type,int army_ratio,int skill_point1,int skill_point2,int skill_point3,int skill_point4,int skill_point5,int effect_num1,int effect_num2,int effect_num3,int effect_num4,int effect_num5,int duration1,int duration2,int duration3,int duration4,int duration5,int aim_suit,string eff_res_prepare
		)
		{
				this.id = id;
				this.skill_name = skill_name;
				this.skill_description = skill_description;
				this.skill_desc_short = skill_desc_short;
				this.skill_description2 = skill_description2;
				this.unlock_level = unlock_level;
				this.level_limits = level_limits;
				this.skill_priority = skill_priority;
				this.skill_type = skill_type;
				this.skill_target = skill_target;
				this.skill_atk_type = skill_atk_type;
				this.hero_ratio = hero_ratio;
				this.harm_num = harm_num;
				this.add_to = add_to;
				this.duration = duration;
				this.hp_enhance = hp_enhance;
				this.ph_atk_enhance = ph_atk_enhance;
				this.mg_atk_enhance = mg_atk_enhance;
				this.ph_def_enhance = ph_def_enhance;
				this.mg_def_enhance = mg_def_enhance;
				this.speed_enhance = speed_enhance;
				this.level_add = level_add;
				this.skill_main = skill_main;
				this.skill_probability = skill_probability;
				this.blood_ratio = blood_ratio;
				this.anger_ratio = anger_ratio;
				this.atk_range = atk_range;
				this.skill_icon = skill_icon;
				this.eff_res_execute = eff_res_execute;
				this.eff_res_hit = eff_res_hit;
				this.se_play_time = se_play_time;
				this.se_res_name = se_res_name;
				this.show_type = show_type;
				this.army_ratio = army_ratio;
				this.skill_point1 = skill_point1;
				this.skill_point2 = skill_point2;
				this.skill_point3 = skill_point3;
				this.skill_point4 = skill_point4;
				this.skill_point5 = skill_point5;
				this.effect_num1 = effect_num1;
				this.effect_num2 = effect_num2;
				this.effect_num3 = effect_num3;
				this.effect_num4 = effect_num4;
				this.effect_num5 = effect_num5;
				this.duration1 = duration1;
				this.duration2 = duration2;
				this.duration3 = duration3;
				this.duration4 = duration4;
				this.duration5 = duration5;
				this.aim_suit = aim_suit;
				this.eff_res_prepare = eff_res_prepare;
			}
		}
		
		/// <summary>
		/// Returns up to count items, starting at the 1-based position star and stopping early at
		/// the end of list. Example: a 5-item list with star 4 and count 5 yields the items at
		/// indexes 3 and 4. A null list passes through as null, and a count of 0 or less gives an
		/// empty list.
		/// </summary>
		private static List<skill_active_info.skill_active_info_data> GetListByIndex(List<skill_active_info.skill_active_info_data> list, int star, int count)
		{
			if (null == list)
				return null;
			
			List<skill_active_info.skill_active_info_data> resultList = new List<skill_active_info.skill_active_info_data>();
			// star must be at least 1. A star of 0 makes j start at -1, and the list indexer
			// rejects that index with ArgumentOutOfRangeException.
			for (int i = 0, j = star -1; i < count; i++, j++)
			{
				if (list.Count <= j)
					return resultList;

				resultList.Add(list[j]);
			}
			
			return resultList;
		}
		
		/// <summary>
		/// Ascending comparer. It reads the sortField value from both rows and uses the CompareTo
		/// of that value's type. Example: unlock_level 3 against 5 gives a negative result, so 3
		/// sorts first.
		/// </summary>
		private static int AscSort(skill_active_info.skill_active_info_data one, skill_active_info.skill_active_info_data two)
		{
			if (null == sortField)
				return 1;
			object sortValue = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType)
			{
				// string.CompareTo is culture-sensitive rather than ordinal. A row whose text
				// field is null makes ToString throw NullReferenceException.
				return sortValue.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				return Convert.ToSingle(sortValue).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				// int.CompareTo(object) needs the other value boxed as an int, which holds because
				// the same int field is read from both rows.
				return Convert.ToInt32(sortValue).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		
		/// <summary>
		/// Same comparison as AscSort with the sign reversed. Example: unlock_level 5 against 3
		/// gives ret 1, which is returned as -1, so 5 sorts before 3.
		/// </summary>
		private static int DescSort(skill_active_info.skill_active_info_data one, skill_active_info.skill_active_info_data two)
		{
			if (null == sortField)
				return 1;
			int ret = 0;
			object sortValue = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType)
			{
				ret = sortValue.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				ret = Convert.ToSingle(sortValue).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				ret = Convert.ToInt32(sortValue).CompareTo(sortField.GetValue(two));
			}
			// The result is mapped to -1, 0 or 1 with its sign reversed, rather than passing on
			// the raw CompareTo value.
			if (0 < ret)
				return -1;
			if (0 > ret)
				return 1;
			return 0;
		}
		
		/// <summary>
		/// Applies op to value (the row's field) and parvalue (the parsed query value). The ops it
		/// knows are =, &gt;, &gt;=, &lt;, &lt;=, and both &lt;&gt; and != for inequality. Any
		/// other op string returns false, so that condition excludes every row.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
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
				add = !(value == parvalue);
			}
			return add;
		}
		
		/// <summary>
		/// Float version of the same comparisons. float.Epsilon is the smallest positive single, so
		/// "=" holds only when the difference is below it, which in practice means exact equality,
		/// and "!=" holds when the difference is above it.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool add = false;
			if ("=" == op)
			{
				add = Math.Abs(value - parvalue) < float.Epsilon;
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
				add = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return add;
		}
		
		/// <summary>
		/// Equality uses string ==, which is ordinal. Only =, &lt;&gt; and != are recognised, so
		/// ordering ops such as &gt; return false and exclude the row. Example: eff_res_hit "a"
		/// with op "!=" and parvalue "b" returns true.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool add = false;
			if ("=" == op)
			{
				add = value == parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				add = value != parvalue;
			}
			return add;
		}
	}
}
