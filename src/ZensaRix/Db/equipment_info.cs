/*
 * Keeps one SQLite table's rows as equipment_info_data objects in two static collections, dataMap
 * keyed by id and dataList in read order, and answers lookups and filtered queries from them.
 * LoadAllData clears both, reads every row through the shared staticDBA of DataBaseMgr, then
 * closes it. Queries scan dataList, test parallel col, op and value arrays with IntJudge,
 * FloatJudge or StringJudge, and AND the results. A single sort key is applied in memory through
 * the static sortField, which AscSort or DescSort reads. Several keys go to the database through
 * SelectWhere and readData, which adds unseen ids to the cache. Paging uses GetListByIndex.
 */
namespace ZensaRix.Db
{
	//Sqlite
	using UnityEngine;
	using System;
	using System.Data;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using Mono.Data.Sqlite;

	/// <summary>
	/// Static in-memory cache of the equipment_info table. LoadAllData must run before any query;
	/// otherwise the queries return null and the lookups return nothing.
	/// </summary>
	public class equipment_info
	{
		//table name
		private const string tableName = "equipment_info";

		//data instance
		public static SortedList<int, equipment_info_data> dataMap = new SortedList<int, equipment_info_data>();

		//data instance
		public static List<equipment_info_data> dataList = new List<equipment_info_data>();

		//排序字段
		private static FieldInfo sortField = null;

		#region member method
		//取数据总数
		public static int GetDataCount()
		{
			// Counts dataList, which holds one object per distinct id, because LoadAllData throws
			// on a repeated id and readData skips ids already cached. Rows that readData merged in
			// from a multi-key sorted query are included in this count.
			return dataList.Count;
		}

		//根据查询条件取数据总数
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// A null result from an empty cache counts as 0.
			List<equipment_info_data> findList = GetDataByQuery(col, op, value);
			if (null == findList)
			{
				return 0;
			}
			else
			{
				// For example, with cached qualities 2, 3 and 4, col {"quality"}, op {">="} and
				// value {"3"} give 2. An empty col array gives the full dataList count.
				return findList.Count;
			}
		}

		//根据id查询
		public static equipment_info_data GetDataById(int id)
		{
			// An unknown id returns null rather than throwing, so callers must check the result.
			if (!dataMap.ContainsKey(id))
			{
				return null;
			}
			// The indexer repeats the lookup that ContainsKey just did, and that check is what
			// keeps it from throwing KeyNotFoundException. The returned object is the cached
			// instance shared with dataList, so edits to it change what later queries see.
			return dataMap[id];
		}

		//读取数据
		private static List<equipment_info_data> readData(SqliteDataReader reader)
		{
			// readData turns a reader produced by SelectWhere into objects. Each row goes into the
			// returned list. It also goes into dataMap and dataList when its id is new, so a
			// sorted database query can grow the in-memory cache between loads.
			List<equipment_info_data> findList = new List<equipment_info_data>(); //查询到的数据
			// Ordinals are looked up once before the loop. A column missing from the result set
			// makes GetOrdinal throw before any row is read.
			int idIndex = reader.GetOrdinal("id");
			int nameIndex = reader.GetOrdinal("name");
			int descriptionIndex = reader.GetOrdinal("description");
			int posIndex = reader.GetOrdinal("pos");
			int typeIndex = reader.GetOrdinal("type");
			int qualityIndex = reader.GetOrdinal("quality");
			int rankIndex = reader.GetOrdinal("rank");
			int useLevelIndex = reader.GetOrdinal("use_level");
			int professionIndex = reader.GetOrdinal("profession");
			int skill_iconIndex = reader.GetOrdinal("skill_icon");
			int ph_atkIndex = reader.GetOrdinal("ph_atk");
			int mg_atkIndex = reader.GetOrdinal("mg_atk");
			int ph_defIndex = reader.GetOrdinal("ph_def");
			int mg_defIndex = reader.GetOrdinal("mg_def");
			int hpIndex = reader.GetOrdinal("hp");
			int ph_atk_enhanceIndex = reader.GetOrdinal("ph_atk_enhance");
			int mg_atk_enhanceIndex = reader.GetOrdinal("mg_atk_enhance");
			int ph_def_enhanceIndex = reader.GetOrdinal("ph_def_enhance");
			int mg_def_enhanceIndex = reader.GetOrdinal("mg_def_enhance");
			int hp_enhanceIndex = reader.GetOrdinal("hp_enhance");
			int skill_enhanceIndex = reader.GetOrdinal("skill_enhance");
			int ph_atk_upIndex = reader.GetOrdinal("ph_atk_up");
			int mg_atk_upIndex = reader.GetOrdinal("mg_atk_up");
			int ph_def_upIndex = reader.GetOrdinal("ph_def_up");
			int mg_def_upIndex = reader.GetOrdinal("mg_def_up");
			int hp_upIndex = reader.GetOrdinal("hp_up");
			int ph_atk_enhance_upIndex = reader.GetOrdinal("ph_atk_enhance_up");
			int mg_atk_enhance_upIndex = reader.GetOrdinal("mg_atk_enhance_up");
			int ph_def_enhance_upIndex = reader.GetOrdinal("ph_def_enhance_up");
			int mg_def_enhance_upIndex = reader.GetOrdinal("mg_def_enhance_up");
			int hp_enhance_upIndex = reader.GetOrdinal("hp_enhance_up");
			int skill_enhance_upIndex = reader.GetOrdinal("skill_enhance_up");
			int build_consumeIndex = reader.GetOrdinal("build_consume");
			int build_consume_upIndex = reader.GetOrdinal("build_consume_up");
			int consume_lv1Index = reader.GetOrdinal("consume_lv1");
			int consume_lv2Index = reader.GetOrdinal("consume_lv2");
			int consume_lv3Index = reader.GetOrdinal("consume_lv3");
			int set_idIndex = reader.GetOrdinal("set_id");
			int sell_consumeIndex = reader.GetOrdinal("sell_consume");
			int sell_consume_upIndex = reader.GetOrdinal("sell_consume_up");
			int syntheticIndex = reader.GetOrdinal("synthetic");
			int wholeIndex = reader.GetOrdinal("whole");
			int debris1Index = reader.GetOrdinal("debris1");
			int num1Index = reader.GetOrdinal("num1");
			int debris2Index = reader.GetOrdinal("debris2");
			int num2Index = reader.GetOrdinal("num2");
			int debris3Index = reader.GetOrdinal("debris3");
			int num3Index = reader.GetOrdinal("num3");
			int debris4Index = reader.GetOrdinal("debris4");
			int num4Index = reader.GetOrdinal("num4");
			int debris5Index = reader.GetOrdinal("debris5");
			int num5Index = reader.GetOrdinal("num5");
			int debris6Index = reader.GetOrdinal("debris6");
			int num6Index = reader.GetOrdinal("num6");
			int indiana_n_pIndex = reader.GetOrdinal("indiana_n_p");
			int indiana_p_pIndex = reader.GetOrdinal("indiana_p_p");
			int Crit_2Index = reader.GetOrdinal("Crit_2");
			int Crit_3Index = reader.GetOrdinal("Crit_3");
			int Crit_4Index = reader.GetOrdinal("Crit_4");
			int Crit_5Index = reader.GetOrdinal("Crit_5");
			int Strong_maxIndex = reader.GetOrdinal("Strong_max");
			int give_expIndex = reader.GetOrdinal("give_exp");
			int loot_infoIndex = reader.GetOrdinal("loot_info");
			int availableIndex = reader.GetOrdinal("available");
			int drop_stageIndex = reader.GetOrdinal("drop_stage");

			// Read returns false after the last row, which ends the loop. An empty result set
			// gives an empty list and still reaches the Close call below.
			while (reader.Read())
			{
				// Values are read into locals so the constructor call below can receive them in
				// the order it declares. The order of these locals does not matter; only the
				// argument order in that call does.
				int idTmp = reader.GetInt32(idIndex);
				int nameTmp = reader.GetInt32(nameIndex);
				int descriptionTmp = reader.GetInt32(descriptionIndex);
				int posTmp = reader.GetInt32(posIndex);
				int typeTmp = reader.GetInt32(typeIndex);
				int qualityTmp = reader.GetInt32(qualityIndex);
				int rankTmp = reader.GetInt32(rankIndex);
				int use_levelTmp = reader.GetInt32(useLevelIndex);
				int professionTmp = reader.GetInt32(professionIndex);
				// skill_icon is the only column read with GetString, and it is also the only one
				// the query loops pass to StringJudge.
				string skill_iconTmp = reader.GetString(skill_iconIndex);
				int ph_atkTmp = reader.GetInt32(ph_atkIndex);
				int mg_atkTmp = reader.GetInt32(mg_atkIndex);
				int ph_defTmp = reader.GetInt32(ph_defIndex);
				int mg_defTmp = reader.GetInt32(mg_defIndex);
				int hpTmp = reader.GetInt32(hpIndex);
				// The enhance and enhance_up columns are read with GetFloat into float fields,
				// which the query loops compare through FloatJudge against the float parse of the
				// value.
				float ph_atk_enhanceTmp = reader.GetFloat(ph_atk_enhanceIndex);
				float mg_atk_enhanceTmp = reader.GetFloat(mg_atk_enhanceIndex);
				float ph_def_enhanceTmp = reader.GetFloat(ph_def_enhanceIndex);
				float mg_def_enhanceTmp = reader.GetFloat(mg_def_enhanceIndex);
				float hp_enhanceTmp = reader.GetFloat(hp_enhanceIndex);
				float skill_enhanceTmp = reader.GetFloat(skill_enhanceIndex);
				int ph_atk_upTmp = reader.GetInt32(ph_atk_upIndex);
				int mg_atk_upTmp = reader.GetInt32(mg_atk_upIndex);
				int ph_def_upTmp = reader.GetInt32(ph_def_upIndex);
				int mg_def_upTmp = reader.GetInt32(mg_def_upIndex);
				int hp_upTmp = reader.GetInt32(hp_upIndex);
				float ph_atk_enhance_upTmp = reader.GetFloat(ph_atk_enhance_upIndex);
				float mg_atk_enhance_upTmp = reader.GetFloat(mg_atk_enhance_upIndex);
				float ph_def_enhance_upTmp = reader.GetFloat(ph_def_enhance_upIndex);
				float mg_def_enhance_upTmp = reader.GetFloat(mg_def_enhance_upIndex);
				float hp_enhance_upTmp = reader.GetFloat(hp_enhance_upIndex);
				float skill_enhance_upTmp = reader.GetFloat(skill_enhance_upIndex);
				int build_consumeTmp = reader.GetInt32(build_consumeIndex);
				int build_consume_upTmp = reader.GetInt32(build_consume_upIndex);
				int consume_lv1Tmp = reader.GetInt32(consume_lv1Index);
				int consume_lv2Tmp = reader.GetInt32(consume_lv2Index);
				int consume_lv3Tmp = reader.GetInt32(consume_lv3Index);
				int set_idTmp = reader.GetInt32(set_idIndex);
				int sell_consumeTmp = reader.GetInt32(sell_consumeIndex);
				int sell_consume_upTmp = reader.GetInt32(sell_consume_upIndex);
				int syntheticTmp = reader.GetInt32(syntheticIndex);
				int wholeTmp = reader.GetInt32(wholeIndex);
				int debris1Tmp = reader.GetInt32(debris1Index);
				int num1Tmp = reader.GetInt32(num1Index);
				int debris2Tmp = reader.GetInt32(debris2Index);
				int num2Tmp = reader.GetInt32(num2Index);
				int debris3Tmp = reader.GetInt32(debris3Index);
				int num3Tmp = reader.GetInt32(num3Index);
				int debris4Tmp = reader.GetInt32(debris4Index);
				int num4Tmp = reader.GetInt32(num4Index);
				int debris5Tmp = reader.GetInt32(debris5Index);
				int num5Tmp = reader.GetInt32(num5Index);
				int debris6Tmp = reader.GetInt32(debris6Index);
				int num6Tmp = reader.GetInt32(num6Index);
				int indiana_n_pTmp = reader.GetInt32(indiana_n_pIndex);
				int indiana_p_pTmp = reader.GetInt32(indiana_p_pIndex);
				int Crit_2Tmp = reader.GetInt32(Crit_2Index);
				int Crit_3Tmp = reader.GetInt32(Crit_3Index);
				int Crit_4Tmp = reader.GetInt32(Crit_4Index);
				int Crit_5Tmp = reader.GetInt32(Crit_5Index);
				int Strong_maxTmp = reader.GetInt32(Strong_maxIndex);
				int give_expTmp = reader.GetInt32(give_expIndex);
				int loot_infoTmp = reader.GetInt32(loot_infoIndex);
				int availableTmp = reader.GetInt32(availableIndex);
				int drop_stageTmp = reader.GetInt32(drop_stageIndex);

				// The object is built before the cache check, so findList always receives it, even
				// when dataMap keeps an older object under the same id.
				equipment_info_data _data = new equipment_info_data(idTmp, nameTmp, descriptionTmp, posTmp, typeTmp, qualityTmp, rankTmp, use_levelTmp, professionTmp, skill_iconTmp, ph_atkTmp, mg_atkTmp, ph_defTmp, mg_defTmp, hpTmp, ph_atk_enhanceTmp, mg_atk_enhanceTmp, ph_def_enhanceTmp, mg_def_enhanceTmp, hp_enhanceTmp, skill_enhanceTmp, ph_atk_upTmp, mg_atk_upTmp, ph_def_upTmp, mg_def_upTmp, hp_upTmp, ph_atk_enhance_upTmp, mg_atk_enhance_upTmp, ph_def_enhance_upTmp, mg_def_enhance_upTmp, hp_enhance_upTmp, skill_enhance_upTmp, build_consumeTmp, build_consume_upTmp, consume_lv1Tmp, consume_lv2Tmp, consume_lv3Tmp, set_idTmp, sell_consumeTmp, sell_consume_upTmp, syntheticTmp, wholeTmp, debris1Tmp, num1Tmp, debris2Tmp, num2Tmp, debris3Tmp, num3Tmp, debris4Tmp, num4Tmp, debris5Tmp, num5Tmp, debris6Tmp, num6Tmp, indiana_n_pTmp, indiana_p_pTmp, Crit_2Tmp, Crit_3Tmp, Crit_4Tmp, Crit_5Tmp, Strong_maxTmp, give_expTmp, loot_infoTmp, availableTmp, drop_stageTmp);

				// Rows read here are added to the shared cache only when their id is new. A row
				// already cached keeps its existing object in dataMap.
				if (!dataMap.ContainsKey(idTmp))
				{
					dataMap.Add(idTmp, _data);
				}

				// Contains compares references, and _data is always a new object, so the check
				// uses the object cached under idTmp. A row whose id is already cached is not
				// added to dataList again.
				if (!dataList.Contains(dataMap[idTmp]))
				{
					dataList.Add(dataMap[idTmp]);
				}

				// findList keeps the database's order and includes every row returned, whether or
				// not it was already cached.
				findList.Add(_data);
			}
			// The shared connection is closed only after all rows are read, since reading ends
			// when Read returns false.
			DataBaseMgr.GetInstance().staticDBA.Close();
			// For an id that was already cached, findList holds the newly read object rather than
			// the one in dataMap, so edits to one are not seen through the other. The list order
			// is whatever SelectWhere returned.
			return findList;
		}

		//根据查询条件取第一条数据
		public static equipment_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			// Same rules as GetDataByQuery, but it returns the first matching row in dataList
			// order, which is load order, not id order.
			if (null == dataList || 0 >= dataList.Count)
			{
				// An empty cache returns null here, which is the same value as a search that
				// matches no row, so a caller cannot tell the two cases apart.
				return null;
			}

			// Each value is parsed once, both as float and as int, before the row scan. Text that
			// fails to parse leaves 0 in that slot, so a condition like "id = abc" compares
			// against 0. A value such as "1.5" parses as float but not as int, so int columns
			// compare against 0.
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			//对value进行预解析
			for (int i = 0, iMax = value.Length; i < iMax; ++i)
			{
				// The bool results of TryParse are ignored and only the out values are used.
				// float.TryParse uses the current culture, so how a value such as "1.5" is read
				// depends on that culture's separators.
				float.TryParse(value[i], out floatValue[i]);
				// A null value element makes both TryParse calls fail, which leaves 0 in both
				// slots.
				int.TryParse(value[i], out intValue[i]);
			}
			bool result = true;
			// count is taken once before the scan, and the loop body does not change dataList.
			int count = dataList.Count;
			// Rows are tested in dataList order, and the loop returns the first row that passes
			// every condition, so later matches are never examined.
			for (int i = 0; i < count; ++i)
			{
				// result is reset for each row so that a failed condition on one row does not
				// carry over to the next.
				result = true;
				// For each j below col.Length the loop reads op[j], value[j], intValue[j] and
				// floatValue[j]. op and value must therefore be at least as long as col, or
				// indexing throws. Extra elements are ignored.
				for (int j = 0; j < col.Length; ++j)
				{
					// Names are matched case-sensitively with ==, so "ID" or "Quality" fall
					// through every branch, add no test and match any row.
					string item = col[j];
					if ("id" == item)
					{
						// For example, col {"id"}, op {"="} and value {"1001"} compare each row's
						// id with intValue 1001 and return the first row that has it.
						result = result && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if ("name" == item)
					{
						result = result && IntJudge(dataList[i].name, op[j], intValue[j]);
					}
					else if ("description" == item)
					{
						result = result && IntJudge(dataList[i].description, op[j], intValue[j]);
					}
					else if ("pos" == item)
					{
						result = result && IntJudge(dataList[i].pos, op[j], intValue[j]);
					}
					else if ("type" == item)
					{
						result = result && IntJudge(dataList[i].type, op[j], intValue[j]);
					}
					else if ("quality" == item)
					{
						result = result && IntJudge(dataList[i].quality, op[j], intValue[j]);
					}
					else if ("rank" == item)
					{
						result = result && IntJudge(dataList[i].rank, op[j], intValue[j]);
					}
					else if ("use_level" == item)
					{
						result = result && IntJudge(dataList[i].use_level, op[j], intValue[j]);
					}
					else if ("profession" == item)
					{
						result = result && IntJudge(dataList[i].profession, op[j], intValue[j]);
					}
					else if ("skill_icon" == item)
					{
						// skill_icon is compared against the raw value string, not a parsed
						// number, and StringJudge accepts only equality and inequality operators.
						result = result && StringJudge(dataList[i].skill_icon, op[j], value[j]);
					}
					else if ("ph_atk" == item)
					{
						result = result && IntJudge(dataList[i].ph_atk, op[j], intValue[j]);
					}
					else if ("mg_atk" == item)
					{
						result = result && IntJudge(dataList[i].mg_atk, op[j], intValue[j]);
					}
					else if ("ph_def" == item)
					{
						result = result && IntJudge(dataList[i].ph_def, op[j], intValue[j]);
					}
					else if ("mg_def" == item)
					{
						result = result && IntJudge(dataList[i].mg_def, op[j], intValue[j]);
					}
					else if ("hp" == item)
					{
						result = result && IntJudge(dataList[i].hp, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance" == item)
					{
						// Float columns use floatValue, so a value of "0.5" compares as 0.5f here,
						// while the int slot for the same condition holds 0.
						result = result && FloatJudge(dataList[i].ph_atk_enhance, op[j], floatValue[j]);
					}
					else if ("mg_atk_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].mg_atk_enhance, op[j], floatValue[j]);
					}
					else if ("ph_def_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].ph_def_enhance, op[j], floatValue[j]);
					}
					else if ("mg_def_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].mg_def_enhance, op[j], floatValue[j]);
					}
					else if ("hp_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].hp_enhance, op[j], floatValue[j]);
					}
					else if ("skill_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].skill_enhance, op[j], floatValue[j]);
					}
					else if ("ph_atk_up" == item)
					{
						result = result && IntJudge(dataList[i].ph_atk_up, op[j], intValue[j]);
					}
					else if ("mg_atk_up" == item)
					{
						result = result && IntJudge(dataList[i].mg_atk_up, op[j], intValue[j]);
					}
					else if ("ph_def_up" == item)
					{
						result = result && IntJudge(dataList[i].ph_def_up, op[j], intValue[j]);
					}
					else if ("mg_def_up" == item)
					{
						result = result && IntJudge(dataList[i].mg_def_up, op[j], intValue[j]);
					}
					else if ("hp_up" == item)
					{
						result = result && IntJudge(dataList[i].hp_up, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].ph_atk_enhance_up, op[j], floatValue[j]);
					}
					else if ("mg_atk_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].mg_atk_enhance_up, op[j], floatValue[j]);
					}
					else if ("ph_def_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].ph_def_enhance_up, op[j], floatValue[j]);
					}
					else if ("mg_def_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].mg_def_enhance_up, op[j], floatValue[j]);
					}
					else if ("hp_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].hp_enhance_up, op[j], floatValue[j]);
					}
					else if ("skill_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].skill_enhance_up, op[j], floatValue[j]);
					}
					else if ("build_consume" == item)
					{
						result = result && IntJudge(dataList[i].build_consume, op[j], intValue[j]);
					}
					else if ("build_consume_up" == item)
					{
						result = result && IntJudge(dataList[i].build_consume_up, op[j], intValue[j]);
					}
					else if ("consume_lv1" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv1, op[j], intValue[j]);
					}
					else if ("consume_lv2" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv2, op[j], intValue[j]);
					}
					else if ("consume_lv3" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv3, op[j], intValue[j]);
					}
					else if ("set_id" == item)
					{
						result = result && IntJudge(dataList[i].set_id, op[j], intValue[j]);
					}
					else if ("sell_consume" == item)
					{
						result = result && IntJudge(dataList[i].sell_consume, op[j], intValue[j]);
					}
					else if ("sell_consume_up" == item)
					{
						result = result && IntJudge(dataList[i].sell_consume_up, op[j], intValue[j]);
					}
					else if ("synthetic" == item)
					{
						result = result && IntJudge(dataList[i].synthetic, op[j], intValue[j]);
					}
					else if ("whole" == item)
					{
						result = result && IntJudge(dataList[i].whole, op[j], intValue[j]);
					}
					else if ("debris1" == item)
					{
						result = result && IntJudge(dataList[i].debris1, op[j], intValue[j]);
					}
					else if ("num1" == item)
					{
						result = result && IntJudge(dataList[i].num1, op[j], intValue[j]);
					}
					else if ("debris2" == item)
					{
						result = result && IntJudge(dataList[i].debris2, op[j], intValue[j]);
					}
					else if ("num2" == item)
					{
						result = result && IntJudge(dataList[i].num2, op[j], intValue[j]);
					}
					else if ("debris3" == item)
					{
						result = result && IntJudge(dataList[i].debris3, op[j], intValue[j]);
					}
					else if ("num3" == item)
					{
						result = result && IntJudge(dataList[i].num3, op[j], intValue[j]);
					}
					else if ("debris4" == item)
					{
						result = result && IntJudge(dataList[i].debris4, op[j], intValue[j]);
					}
					else if ("num4" == item)
					{
						result = result && IntJudge(dataList[i].num4, op[j], intValue[j]);
					}
					else if ("debris5" == item)
					{
						result = result && IntJudge(dataList[i].debris5, op[j], intValue[j]);
					}
					else if ("num5" == item)
					{
						result = result && IntJudge(dataList[i].num5, op[j], intValue[j]);
					}
					else if ("debris6" == item)
					{
						result = result && IntJudge(dataList[i].debris6, op[j], intValue[j]);
					}
					else if ("num6" == item)
					{
						result = result && IntJudge(dataList[i].num6, op[j], intValue[j]);
					}
					else if ("indiana_n_p" == item)
					{
						result = result && IntJudge(dataList[i].indiana_n_p, op[j], intValue[j]);
					}
					else if ("indiana_p_p" == item)
					{
						result = result && IntJudge(dataList[i].indiana_p_p, op[j], intValue[j]);
					}
					else if ("Crit_2" == item)
					{
						result = result && IntJudge(dataList[i].Crit_2, op[j], intValue[j]);
					}
					else if ("Crit_3" == item)
					{
						result = result && IntJudge(dataList[i].Crit_3, op[j], intValue[j]);
					}
					else if ("Crit_4" == item)
					{
						result = result && IntJudge(dataList[i].Crit_4, op[j], intValue[j]);
					}
					else if ("Crit_5" == item)
					{
						result = result && IntJudge(dataList[i].Crit_5, op[j], intValue[j]);
					}
					else if ("Strong_max" == item)
					{
						result = result && IntJudge(dataList[i].Strong_max, op[j], intValue[j]);
					}
					else if ("give_exp" == item)
					{
						result = result && IntJudge(dataList[i].give_exp, op[j], intValue[j]);
					}
					else if ("loot_info" == item)
					{
						result = result && IntJudge(dataList[i].loot_info, op[j], intValue[j]);
					}
					else if ("available" == item)
					{
						result = result && IntJudge(dataList[i].available, op[j], intValue[j]);
					}
					else if ("drop_stage" == item)
					{
						result = result && IntJudge(dataList[i].drop_stage, op[j], intValue[j]);
					}

					// The first failing condition ends the inner loop, and the remaining
					// conditions for that row are skipped.
					if (!result)
					{
						break;
					}
				}

				if (result)
				{
					// The cached object itself is returned, not a copy, so a caller that changes
					// its fields changes the entry in dataMap and dataList.
					return dataList[i];
				}
			}

			// No row passed, so the method returns null, which is also what an empty cache
			// returns.
			return null;
		}

		//根据查询条件取数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Returns null rather than an empty list when nothing is loaded. GetDataCount and the
			// sorted overload check for this null.
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}

			// Both parse arrays are built once per call, before the row loop, so each row compares
			// against numbers that are already parsed.
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			//对value进行预解析
			for (int i = 0, iMax = value.Length; i < iMax; ++i)
			{
				float.TryParse(value[i], out floatValue[i]);
				int.TryParse(value[i], out intValue[i]);
			}
			// findList is a new list, so the single-key sort and paging can reorder or slice it
			// without changing dataList. Its elements are still the shared cached objects.
			List<equipment_info_data> findList = new List<equipment_info_data>();
			bool result = true;
			int count = dataList.Count;
			for (int i = 0; i < count; ++i)
			{
				// Conditions are combined with AND. An empty col array matches every row. A column
				// name not listed below adds no test, so it matches everything.
				result = true;
				// col, op and value are read by the same index j, so op and value must be at least
				// as long as col or indexing throws.
				for (int j = 0; j < col.Length; ++j)
				{
					string item = col[j];
					// Because of the break below, result is always true when any branch is
					// reached, so each branch's value is simply that condition's outcome.
					if ("id" == item)
					{
						result = result && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if ("name" == item)
					{
						result = result && IntJudge(dataList[i].name, op[j], intValue[j]);
					}
					else if ("description" == item)
					{
						result = result && IntJudge(dataList[i].description, op[j], intValue[j]);
					}
					else if ("pos" == item)
					{
						result = result && IntJudge(dataList[i].pos, op[j], intValue[j]);
					}
					else if ("type" == item)
					{
						result = result && IntJudge(dataList[i].type, op[j], intValue[j]);
					}
					else if ("quality" == item)
					{
						result = result && IntJudge(dataList[i].quality, op[j], intValue[j]);
					}
					else if ("rank" == item)
					{
						result = result && IntJudge(dataList[i].rank, op[j], intValue[j]);
					}
					else if ("use_level" == item)
					{
						result = result && IntJudge(dataList[i].use_level, op[j], intValue[j]);
					}
					else if ("profession" == item)
					{
						result = result && IntJudge(dataList[i].profession, op[j], intValue[j]);
					}
					else if ("skill_icon" == item)
					{
						// skill_icon is tested against value[j] as text, and the parsed slots for
						// that condition are not used.
						result = result && StringJudge(dataList[i].skill_icon, op[j], value[j]);
					}
					else if ("ph_atk" == item)
					{
						result = result && IntJudge(dataList[i].ph_atk, op[j], intValue[j]);
					}
					else if ("mg_atk" == item)
					{
						result = result && IntJudge(dataList[i].mg_atk, op[j], intValue[j]);
					}
					else if ("ph_def" == item)
					{
						result = result && IntJudge(dataList[i].ph_def, op[j], intValue[j]);
					}
					else if ("mg_def" == item)
					{
						result = result && IntJudge(dataList[i].mg_def, op[j], intValue[j]);
					}
					else if ("hp" == item)
					{
						result = result && IntJudge(dataList[i].hp, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance" == item)
					{
						// For example, op ">" with value "0.1" keeps rows whose ph_atk_enhance is
						// above 0.1f. The int slot for that condition is not consulted.
						result = result && FloatJudge(dataList[i].ph_atk_enhance, op[j], floatValue[j]);
					}
					else if ("mg_atk_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].mg_atk_enhance, op[j], floatValue[j]);
					}
					else if ("ph_def_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].ph_def_enhance, op[j], floatValue[j]);
					}
					else if ("mg_def_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].mg_def_enhance, op[j], floatValue[j]);
					}
					else if ("hp_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].hp_enhance, op[j], floatValue[j]);
					}
					else if ("skill_enhance" == item)
					{
						result = result && FloatJudge(dataList[i].skill_enhance, op[j], floatValue[j]);
					}
					else if ("ph_atk_up" == item)
					{
						result = result && IntJudge(dataList[i].ph_atk_up, op[j], intValue[j]);
					}
					else if ("mg_atk_up" == item)
					{
						result = result && IntJudge(dataList[i].mg_atk_up, op[j], intValue[j]);
					}
					else if ("ph_def_up" == item)
					{
						result = result && IntJudge(dataList[i].ph_def_up, op[j], intValue[j]);
					}
					else if ("mg_def_up" == item)
					{
						result = result && IntJudge(dataList[i].mg_def_up, op[j], intValue[j]);
					}
					else if ("hp_up" == item)
					{
						result = result && IntJudge(dataList[i].hp_up, op[j], intValue[j]);
					}
					else if ("ph_atk_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].ph_atk_enhance_up, op[j], floatValue[j]);
					}
					else if ("mg_atk_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].mg_atk_enhance_up, op[j], floatValue[j]);
					}
					else if ("ph_def_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].ph_def_enhance_up, op[j], floatValue[j]);
					}
					else if ("mg_def_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].mg_def_enhance_up, op[j], floatValue[j]);
					}
					else if ("hp_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].hp_enhance_up, op[j], floatValue[j]);
					}
					else if ("skill_enhance_up" == item)
					{
						result = result && FloatJudge(dataList[i].skill_enhance_up, op[j], floatValue[j]);
					}
					else if ("build_consume" == item)
					{
						result = result && IntJudge(dataList[i].build_consume, op[j], intValue[j]);
					}
					else if ("build_consume_up" == item)
					{
						result = result && IntJudge(dataList[i].build_consume_up, op[j], intValue[j]);
					}
					else if ("consume_lv1" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv1, op[j], intValue[j]);
					}
					else if ("consume_lv2" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv2, op[j], intValue[j]);
					}
					else if ("consume_lv3" == item)
					{
						result = result && IntJudge(dataList[i].consume_lv3, op[j], intValue[j]);
					}
					else if ("set_id" == item)
					{
						result = result && IntJudge(dataList[i].set_id, op[j], intValue[j]);
					}
					else if ("sell_consume" == item)
					{
						result = result && IntJudge(dataList[i].sell_consume, op[j], intValue[j]);
					}
					else if ("sell_consume_up" == item)
					{
						result = result && IntJudge(dataList[i].sell_consume_up, op[j], intValue[j]);
					}
					else if ("synthetic" == item)
					{
						result = result && IntJudge(dataList[i].synthetic, op[j], intValue[j]);
					}
					else if ("whole" == item)
					{
						result = result && IntJudge(dataList[i].whole, op[j], intValue[j]);
					}
					else if ("debris1" == item)
					{
						result = result && IntJudge(dataList[i].debris1, op[j], intValue[j]);
					}
					else if ("num1" == item)
					{
						result = result && IntJudge(dataList[i].num1, op[j], intValue[j]);
					}
					else if ("debris2" == item)
					{
						result = result && IntJudge(dataList[i].debris2, op[j], intValue[j]);
					}
					else if ("num2" == item)
					{
						result = result && IntJudge(dataList[i].num2, op[j], intValue[j]);
					}
					else if ("debris3" == item)
					{
						result = result && IntJudge(dataList[i].debris3, op[j], intValue[j]);
					}
					else if ("num3" == item)
					{
						result = result && IntJudge(dataList[i].num3, op[j], intValue[j]);
					}
					else if ("debris4" == item)
					{
						result = result && IntJudge(dataList[i].debris4, op[j], intValue[j]);
					}
					else if ("num4" == item)
					{
						result = result && IntJudge(dataList[i].num4, op[j], intValue[j]);
					}
					else if ("debris5" == item)
					{
						result = result && IntJudge(dataList[i].debris5, op[j], intValue[j]);
					}
					else if ("num5" == item)
					{
						result = result && IntJudge(dataList[i].num5, op[j], intValue[j]);
					}
					else if ("debris6" == item)
					{
						result = result && IntJudge(dataList[i].debris6, op[j], intValue[j]);
					}
					else if ("num6" == item)
					{
						result = result && IntJudge(dataList[i].num6, op[j], intValue[j]);
					}
					else if ("indiana_n_p" == item)
					{
						result = result && IntJudge(dataList[i].indiana_n_p, op[j], intValue[j]);
					}
					else if ("indiana_p_p" == item)
					{
						result = result && IntJudge(dataList[i].indiana_p_p, op[j], intValue[j]);
					}
					else if ("Crit_2" == item)
					{
						result = result && IntJudge(dataList[i].Crit_2, op[j], intValue[j]);
					}
					else if ("Crit_3" == item)
					{
						result = result && IntJudge(dataList[i].Crit_3, op[j], intValue[j]);
					}
					else if ("Crit_4" == item)
					{
						result = result && IntJudge(dataList[i].Crit_4, op[j], intValue[j]);
					}
					else if ("Crit_5" == item)
					{
						result = result && IntJudge(dataList[i].Crit_5, op[j], intValue[j]);
					}
					else if ("Strong_max" == item)
					{
						result = result && IntJudge(dataList[i].Strong_max, op[j], intValue[j]);
					}
					else if ("give_exp" == item)
					{
						result = result && IntJudge(dataList[i].give_exp, op[j], intValue[j]);
					}
					else if ("loot_info" == item)
					{
						result = result && IntJudge(dataList[i].loot_info, op[j], intValue[j]);
					}
					else if ("available" == item)
					{
						result = result && IntJudge(dataList[i].available, op[j], intValue[j]);
					}
					else if ("drop_stage" == item)
					{
						// drop_stage is the last named column. Any other name reaching this point
						// adds no test and leaves result true.
						result = result && IntJudge(dataList[i].drop_stage, op[j], intValue[j]);
					}

					// Stops checking the remaining conditions once one fails, since the AND result
					// cannot recover.
					if (!result)
					{
						break;
					}
				}

				if (result)
				{
					// Matches are appended in dataList order: load order, followed by any rows
					// that readData merged in later.
					findList.Add(dataList[i]);
				}
			}

			// When rows are cached but none match, the result is an empty list rather than null.
			// Only an empty cache yields null.
			return findList;
		}

		//根据查询条件排序
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// With more than one sort key, the query and sort are sent to the database through
			// SelectWhere, and readData also merges any new rows into the cache. A single key
			// filters and sorts in memory instead. orderItem must have at least one element, or
			// orderItem[0] throws.
			if (orderItem.Length > 1)
			{
				// 查询多个字段排序
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]
				{
					"*"
				}, col, op, value, orderItem, orderOp);
				// This branch reads from the database instead of the cache, so it returns a list
				// even when nothing was loaded. The single-key branch returns null in that case.
				return readData(reader);
			}
			else
			{
				// 查询一个字段排序
				List<equipment_info_data> findList = GetDataByQuery(col, op, value);
				// A null here means the cache is empty, and it is passed on without sorting.
				if (null == findList)
				{
					return null;
				}

				// This branch uses only the first sort key and direction. orderOp must have at
				// least one element, and a null orderOp[0] makes ToUpper throw
				// NullReferenceException.
				string item = orderItem[0];
				// ToUpper turns "asc" or "Asc" into "ASC", so lowercase or mixed-case input still
				// selects ascending.
				string op2 = orderOp[0];
				// GetField matches the name exactly and is case-sensitive, and it is stored in a
				// static field shared with AscSort and DescSort. Two sorts running at the same
				// time would interfere with each other.
				sortField = typeof(equipment_info_data).GetField(item);

				// Any orderOp other than "ASC", in any letter case, sorts descending.
				if ("ASC" == op2.ToUpper())
				{
					// This sorts the list returned by GetDataByQuery, which is a new list, so
					// dataList keeps its load order.
					findList.Sort(AscSort);
				}
				else
				{
					// Descending uses DescSort, which reverses the ascending comparison. For
					// example, quality values 3, 1, 2 come out as 3, 2, 1. List.Sort is not
					// stable, so rows with equal keys may end up in any order.
					findList.Sort(DescSort);
				}
				// The sorted list is returned directly, and its elements are the cached objects.
				return findList;
			}
		}

		//根据查询条件查询指定区间数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// The filter runs over the whole cache before paging, so start and count index into
			// the matches, not into dataList.
			List<equipment_info_data> findList = GetDataByQuery(col, op, value);
			// For example, with ten matches, start 4 and count 3 return matches 4, 5 and 6 in
			// dataList order.
			return GetListByIndex(findList, start, count);
		}

		//根据查询条件查询指定区间数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Sorting runs before paging, so a page is taken from the sorted order. With several
			// sort keys, the sort also goes through the database read in readData.
			List<equipment_info_data> findList = GetDataByQuery(col, op, value, orderItem, orderOp);
			// With five sorted matches, start 4 and count 3 return only the 4th and 5th, because
			// GetListByIndex stops at the end of the list.
			return GetListByIndex(findList, start, count);
		}


		//根据查询条件取数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		//根据查询条件排序
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		//根据查询条件查询指定区间数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count,Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		
		//根据查询条件查询指定区间数据
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		//load表数据到dictionary
		public static void LoadAllData()
		{
			// Clearing first keeps dataMap.Add from throwing on ids that are already loaded when
			// the table is reloaded.
			UnLoadAllData();
			// The reader comes from the shared staticDBA object, and Close on that same object is
			// called after the last row.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			// Ordinals are resolved by name before the first Read, so the table's column order
			// does not matter; only the column names must exist.
			int idIndex = reader.GetOrdinal("id");
			int nameIndex = reader.GetOrdinal("name");
			int descriptionIndex = reader.GetOrdinal("description");
			int posIndex = reader.GetOrdinal("pos");
			int typeIndex = reader.GetOrdinal("type");
			int qualityIndex = reader.GetOrdinal("quality");
			int rankIndex = reader.GetOrdinal("rank");
			int useLevelIndex = reader.GetOrdinal("use_level");
			int professionIndex = reader.GetOrdinal("profession");
			int skill_iconIndex = reader.GetOrdinal("skill_icon");
			int ph_atkIndex = reader.GetOrdinal("ph_atk");
			int mg_atkIndex = reader.GetOrdinal("mg_atk");
			int ph_defIndex = reader.GetOrdinal("ph_def");
			int mg_defIndex = reader.GetOrdinal("mg_def");
			int hpIndex = reader.GetOrdinal("hp");
			int ph_atk_enhanceIndex = reader.GetOrdinal("ph_atk_enhance");
			int mg_atk_enhanceIndex = reader.GetOrdinal("mg_atk_enhance");
			int ph_def_enhanceIndex = reader.GetOrdinal("ph_def_enhance");
			int mg_def_enhanceIndex = reader.GetOrdinal("mg_def_enhance");
			int hp_enhanceIndex = reader.GetOrdinal("hp_enhance");
			int skill_enhanceIndex = reader.GetOrdinal("skill_enhance");
			int ph_atk_upIndex = reader.GetOrdinal("ph_atk_up");
			int mg_atk_upIndex = reader.GetOrdinal("mg_atk_up");
			int ph_def_upIndex = reader.GetOrdinal("ph_def_up");
			int mg_def_upIndex = reader.GetOrdinal("mg_def_up");
			int hp_upIndex = reader.GetOrdinal("hp_up");
			int ph_atk_enhance_upIndex = reader.GetOrdinal("ph_atk_enhance_up");
			int mg_atk_enhance_upIndex = reader.GetOrdinal("mg_atk_enhance_up");
			int ph_def_enhance_upIndex = reader.GetOrdinal("ph_def_enhance_up");
			int mg_def_enhance_upIndex = reader.GetOrdinal("mg_def_enhance_up");
			int hp_enhance_upIndex = reader.GetOrdinal("hp_enhance_up");
			int skill_enhance_upIndex = reader.GetOrdinal("skill_enhance_up");
			int build_consumeIndex = reader.GetOrdinal("build_consume");
			int build_consume_upIndex = reader.GetOrdinal("build_consume_up");
			int consume_lv1Index = reader.GetOrdinal("consume_lv1");
			int consume_lv2Index = reader.GetOrdinal("consume_lv2");
			int consume_lv3Index = reader.GetOrdinal("consume_lv3");
			int set_idIndex = reader.GetOrdinal("set_id");
			int sell_consumeIndex = reader.GetOrdinal("sell_consume");
			int sell_consume_upIndex = reader.GetOrdinal("sell_consume_up");
			int syntheticIndex = reader.GetOrdinal("synthetic");
			int wholeIndex = reader.GetOrdinal("whole");
			int debris1Index = reader.GetOrdinal("debris1");
			int num1Index = reader.GetOrdinal("num1");
			int debris2Index = reader.GetOrdinal("debris2");
			int num2Index = reader.GetOrdinal("num2");
			int debris3Index = reader.GetOrdinal("debris3");
			int num3Index = reader.GetOrdinal("num3");
			int debris4Index = reader.GetOrdinal("debris4");
			int num4Index = reader.GetOrdinal("num4");
			int debris5Index = reader.GetOrdinal("debris5");
			int num5Index = reader.GetOrdinal("num5");
			int debris6Index = reader.GetOrdinal("debris6");
			int num6Index = reader.GetOrdinal("num6");
			int indiana_n_pIndex = reader.GetOrdinal("indiana_n_p");
			int indiana_p_pIndex = reader.GetOrdinal("indiana_p_p");
			int Crit_2Index = reader.GetOrdinal("Crit_2");
			int Crit_3Index = reader.GetOrdinal("Crit_3");
			int Crit_4Index = reader.GetOrdinal("Crit_4");
			int Crit_5Index = reader.GetOrdinal("Crit_5");
			int Strong_maxIndex = reader.GetOrdinal("Strong_max");
			int give_expIndex = reader.GetOrdinal("give_exp");
			int loot_infoIndex = reader.GetOrdinal("loot_info");
			int availableIndex = reader.GetOrdinal("available");
			int drop_stageIndex = reader.GetOrdinal("drop_stage");

			// Columns are read with GetInt32, GetFloat or GetString. A NULL cell or a value of
			// another type makes the reader throw, so every column must hold a value of the
			// expected type.
			while (reader.Read())
			{
				// id is read first and becomes this row's key in dataMap.
				int idTmp = reader.GetInt32(idIndex);
				int nameTmp = reader.GetInt32(nameIndex);
				int descriptionTmp = reader.GetInt32(descriptionIndex);
				int posTmp = reader.GetInt32(posIndex);
				int typeTmp = reader.GetInt32(typeIndex);
				int qualityTmp = reader.GetInt32(qualityIndex);
				int rankTmp = reader.GetInt32(rankIndex);
				int use_levelTmp = reader.GetInt32(useLevelIndex);
				int professionTmp = reader.GetInt32(professionIndex);
				// skill_icon is read as text. Every other column is read as int or float to match
				// the field types of equipment_info_data.
				string skill_iconTmp = reader.GetString(skill_iconIndex);
				int ph_atkTmp = reader.GetInt32(ph_atkIndex);
				int mg_atkTmp = reader.GetInt32(mg_atkIndex);
				int ph_defTmp = reader.GetInt32(ph_defIndex);
				int mg_defTmp = reader.GetInt32(mg_defIndex);
				int hpTmp = reader.GetInt32(hpIndex);
				float ph_atk_enhanceTmp = reader.GetFloat(ph_atk_enhanceIndex);
				float mg_atk_enhanceTmp = reader.GetFloat(mg_atk_enhanceIndex);
				float ph_def_enhanceTmp = reader.GetFloat(ph_def_enhanceIndex);
				float mg_def_enhanceTmp = reader.GetFloat(mg_def_enhanceIndex);
				float hp_enhanceTmp = reader.GetFloat(hp_enhanceIndex);
				float skill_enhanceTmp = reader.GetFloat(skill_enhanceIndex);
				int ph_atk_upTmp = reader.GetInt32(ph_atk_upIndex);
				int mg_atk_upTmp = reader.GetInt32(mg_atk_upIndex);
				int ph_def_upTmp = reader.GetInt32(ph_def_upIndex);
				int mg_def_upTmp = reader.GetInt32(mg_def_upIndex);
				int hp_upTmp = reader.GetInt32(hp_upIndex);
				float ph_atk_enhance_upTmp = reader.GetFloat(ph_atk_enhance_upIndex);
				float mg_atk_enhance_upTmp = reader.GetFloat(mg_atk_enhance_upIndex);
				float ph_def_enhance_upTmp = reader.GetFloat(ph_def_enhance_upIndex);
				float mg_def_enhance_upTmp = reader.GetFloat(mg_def_enhance_upIndex);
				float hp_enhance_upTmp = reader.GetFloat(hp_enhance_upIndex);
				float skill_enhance_upTmp = reader.GetFloat(skill_enhance_upIndex);
				int build_consumeTmp = reader.GetInt32(build_consumeIndex);
				int build_consume_upTmp = reader.GetInt32(build_consume_upIndex);
				int consume_lv1Tmp = reader.GetInt32(consume_lv1Index);
				int consume_lv2Tmp = reader.GetInt32(consume_lv2Index);
				int consume_lv3Tmp = reader.GetInt32(consume_lv3Index);
				int set_idTmp = reader.GetInt32(set_idIndex);
				int sell_consumeTmp = reader.GetInt32(sell_consumeIndex);
				int sell_consume_upTmp = reader.GetInt32(sell_consume_upIndex);
				int syntheticTmp = reader.GetInt32(syntheticIndex);
				int wholeTmp = reader.GetInt32(wholeIndex);
				int debris1Tmp = reader.GetInt32(debris1Index);
				int num1Tmp = reader.GetInt32(num1Index);
				int debris2Tmp = reader.GetInt32(debris2Index);
				int num2Tmp = reader.GetInt32(num2Index);
				int debris3Tmp = reader.GetInt32(debris3Index);
				int num3Tmp = reader.GetInt32(num3Index);
				int debris4Tmp = reader.GetInt32(debris4Index);
				int num4Tmp = reader.GetInt32(num4Index);
				int debris5Tmp = reader.GetInt32(debris5Index);
				int num5Tmp = reader.GetInt32(num5Index);
				int debris6Tmp = reader.GetInt32(debris6Index);
				int num6Tmp = reader.GetInt32(num6Index);
				int indiana_n_pTmp = reader.GetInt32(indiana_n_pIndex);
				int indiana_p_pTmp = reader.GetInt32(indiana_p_pIndex);
				int Crit_2Tmp = reader.GetInt32(Crit_2Index);
				int Crit_3Tmp = reader.GetInt32(Crit_3Index);
				int Crit_4Tmp = reader.GetInt32(Crit_4Index);
				int Crit_5Tmp = reader.GetInt32(Crit_5Index);
				int Strong_maxTmp = reader.GetInt32(Strong_maxIndex);
				int give_expTmp = reader.GetInt32(give_expIndex);
				int loot_infoTmp = reader.GetInt32(loot_infoIndex);
				int availableTmp = reader.GetInt32(availableIndex);
				int drop_stageTmp = reader.GetInt32(drop_stageIndex);


				// The arguments follow the constructor's parameter order, which is the same order
				// readData passes them in.
				equipment_info_data _data = new equipment_info_data(idTmp, nameTmp, descriptionTmp, posTmp, typeTmp, qualityTmp, rankTmp, use_levelTmp, professionTmp, skill_iconTmp, ph_atkTmp, mg_atkTmp, ph_defTmp, mg_defTmp, hpTmp, ph_atk_enhanceTmp, mg_atk_enhanceTmp, ph_def_enhanceTmp, mg_def_enhanceTmp, hp_enhanceTmp, skill_enhanceTmp, ph_atk_upTmp, mg_atk_upTmp, ph_def_upTmp, mg_def_upTmp, hp_upTmp, ph_atk_enhance_upTmp, mg_atk_enhance_upTmp, ph_def_enhance_upTmp, mg_def_enhance_upTmp, hp_enhance_upTmp, skill_enhance_upTmp, build_consumeTmp, build_consume_upTmp, consume_lv1Tmp, consume_lv2Tmp, consume_lv3Tmp, set_idTmp, sell_consumeTmp, sell_consume_upTmp, syntheticTmp, wholeTmp, debris1Tmp, num1Tmp, debris2Tmp, num2Tmp, debris3Tmp, num3Tmp, debris4Tmp, num4Tmp, debris5Tmp, num5Tmp, debris6Tmp, num6Tmp, indiana_n_pTmp, indiana_p_pTmp, Crit_2Tmp, Crit_3Tmp, Crit_4Tmp, Crit_5Tmp, Strong_maxTmp, give_expTmp, loot_infoTmp, availableTmp, drop_stageTmp);
				// Add throws on a duplicate id, so the table must have unique ids. A duplicate
				// ends the load part-way, and the connection is then not closed.
				dataMap.Add(idTmp, _data);
				// dataList receives the same object as dataMap, so both collections share one
				// instance per id, and dataList keeps the table's read order.
				dataList.Add(_data);
			}
			// A throw inside the loop skips this call and leaves dataMap and dataList holding only
			// the rows read before it.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		//卸载load表数据到dictionary
		public static void UnLoadAllData()
		{
			// Both collections are cleared together so they stay in step. Objects that callers
			// already hold stay usable but can no longer be reached through the cache.
			dataMap.Clear();
			dataList.Clear();
		}
		#endregion


		#region private method

		//按下标去指定数据列
		private static List<equipment_info_data> GetListByIndex(List<equipment_info_data> list, int star, int count)
		{
			// A null list from an empty table is passed through as null, not turned into an empty
			// page.
			if (null == list)
			{
				return null;
			}
			// Trace: for a list of 5 with start 4 and count 3, i starts at 3, items 3 and 4
			// (0-based) are copied, then i = 5 reaches list.Count and the partial page is
			// returned.
			List<equipment_info_data> findList = new List<equipment_info_data>();
			// start is 1-based: start = 1, count = 3 returns items at indexes 0..2. A start of 0
			// or below makes i negative, and list[i] then throws.
			int index = 0, i = star - 1;
			// A count of 0 or below skips the loop and returns an empty list without reading list.
			while (index < count)
			{
				// Stops early once the source runs out, so the page can be shorter than count. A
				// start past the end gives an empty list.
				if (list.Count <= i)
				{
					// Returning from inside the loop hands back the items copied so far.
					return findList;
				}
				findList.Add(list[i]);
				++index;
				++i;
			}

			// This point is reached only when exactly count items were copied.
			return findList;
		}

		//正序排序方法
		private static int AscSort(equipment_info_data one, equipment_info_data two)
		{
			// A null sortField means GetField found no public field with the requested name.
			// Returning 1 for every pair gives an inconsistent comparer, so the final order of the
			// list is not defined.
			if (null == sortField)
			{
				return 1;
			}

			// Field values are read through reflection on every comparison, so each comparison
			// during the sort makes two GetValue calls.
			object item = sortField.GetValue(one);
			// FieldType picks the comparison. Every field of equipment_info_data is a string,
			// float or int, so none of the current fields reaches the fall-through return below.
			if (sortField.FieldType == typeof(string))
			{
				// The comparison passes the second value boxed, so string.CompareTo(object) is
				// used; it throws if that value is not a string.
				return item.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				// float.CompareTo(object) needs the boxed argument to be a float, which holds
				// because both sides come from the same float field.
				return Convert.ToSingle(item).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				// int.CompareTo(object) needs a boxed int; both values come from the same int
				// field, so the types always match.
				return Convert.ToInt32(item).CompareTo(sortField.GetValue(two));
			}
			// This is reached for field types other than string, float and int. As with a null
			// field, the constant 1 leaves the order undefined.
			return 1;
		}

		//倒序排序方法
		private static int DescSort(equipment_info_data one, equipment_info_data two)
		{
			// This is the same fallback AscSort uses when GetField found no field with the
			// requested name.
			if (null == sortField)
			{
				return 1;
			}

			// result stays 0 for any field type other than string, float and int, so DescSort
			// treats such pairs as equal where AscSort returns 1.
			int result = 0;
			object item = sortField.GetValue(one);

			if (sortField.FieldType == typeof(string))
			{
				result = item.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(item).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(item).CompareTo(sortField.GetValue(two));
			}
			// DescSort inverts the sign of the ascending comparison instead of negating it, which
			// avoids overflow when the result is int.MinValue. Equal items still return 0.
			if (result > 0)
			{
				// A positive ascending result means one sorts after two, so returning -1 places
				// one first in descending order.
				return -1;
			}
			else if (result < 0)
			{
				// A negative ascending result means one sorts before two, so returning 1 places it
				// after two here.
				return 1;
			}

			// Equal values give 0 in both directions.
			return 0;
		}

		//int类型值判断
		private static bool IntJudge(int value, string op, int parvalue)
		{
			// An operator outside the listed set yields false, so a row with an unknown op never
			// matches.
			bool result = false;
			// Operators must match exactly, so "==", "=>" or " = " with spaces fall through every
			// branch and give false.
			if ("=" == op)
			{
				// For example, value 5 with op ">=" and parvalue 3 gives true, and with op "="
				// gives false.
				result = (value == parvalue);
			}
			else if (">" == op)
			{
				result = (value > parvalue);
			}
			else if (">=" == op)
			{
				result = (value >= parvalue);
			}
			else if ("<" == op)
			{
				result = (value < parvalue);
			}
			else if ("<=" == op)
			{
				result = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				// Both "<>" and "!=" mean not equal. When the value string did not parse, parvalue
				// is 0, so this matches every nonzero row.
				result = (value != parvalue);
			}
			// A null op matches no branch and returns false without throwing.
			return result;
		}

		//float类型值判断
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			// result starts false, so an unknown op excludes the row, as it does in IntJudge.
			bool result = false;
			if ("=" == op)
			{
				// float.Epsilon is the smallest positive float, so this test is true only when the
				// difference is exactly zero. For example, 0.1f compared with a stored 0.1f
				// matches, but 0.1f compared with 0.10000001f does not.
				result = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if (">" == op)
			{
				// Ordering tests compare the raw floats. When the value string did not parse,
				// parvalue is 0, so ">" keeps every positive value.
				result = (value > parvalue);
			}
			else if (">=" == op)
			{
				result = (value >= parvalue);
			}
			else if ("<" == op)
			{
				result = (value < parvalue);
			}
			else if ("<=" == op)
			{
				result = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				// This uses the same exact-difference rule as "=", so "!=" is true whenever the
				// two floats differ at all.
				result = Math.Abs(value - parvalue) > float.Epsilon;
			}
			// Any op not listed above leaves result false, so the row fails this condition.
			return result;
		}

		//string类型值判断
		private static bool StringJudge(string value, string op, string parvalue)
		{
			// Strings only support equality and inequality. Any ordering operator returns false,
			// which excludes every row.
			bool result = false;
			if ("=" == op)
			{
				// String == compares contents ordinally and case-sensitively, so "Icon" does not
				// equal "icon". A null value equals only a null parvalue.
				result = (value == parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				result = (value != parvalue);
			}
			// A null op matches neither branch and returns false.
			return result;
		}
		#endregion
		
		//construction
		public equipment_info()
		{
		}


		/// <summary>
		/// One row of the table. Field names match column names, and the sort code looks fields up
		/// by those names through reflection.
		/// </summary>
		public class equipment_info_data
		{
			/// <summary>
			/// The parameterless constructor leaves every int and float field at 0 and skill_icon
			/// null.
			/// </summary>
			public equipment_info_data()
			{
			}

			/// <summary>
			/// Argument order must match the column reads in LoadAllData and readData; many
			/// arguments share a type, so a swap would compile without error.
			/// </summary>
			public equipment_info_data(int id, int name, int description, int pos, int type, int quality, int rank, int use_level, int profession, string skill_icon, int ph_atk, int mg_atk, int ph_def, int mg_def, int hp, float ph_atk_enhance, float mg_atk_enhance, float ph_def_enhance, float mg_def_enhance, float hp_enhance, float skill_enhance, int ph_atk_up, int mg_atk_up, int ph_def_up, int mg_def_up, int hp_up, float ph_atk_enhance_up, float mg_atk_enhance_up, float ph_def_enhance_up, float mg_def_enhance_up, float hp_enhance_up, float skill_enhance_up, int build_consume, int build_consume_up, int consume_lv1, int consume_lv2, int consume_lv3, int set_id, int sell_consume, int sell_consume_up, int synthetic, int whole, int debris1, int num1, int debris2, int num2, int debris3, int num3, int debris4, int num4, int debris5, int num5, int debris6, int num6, int indiana_n_p, int indiana_p_p, int Crit_2, int Crit_3, int Crit_4, int Crit_5, int Strong_max, int give_exp, int loot_info, int available, int drop_stage)
			{
				// Each parameter is stored in the field of the same name. The this. prefix is
				// needed because the parameters hide the fields.
				this.id = id;
				this.name = name;
				this.description = description;
				this.pos = pos;
				this.type = type;
				this.quality = quality;
				this.rank = rank;
				this.use_level = use_level;
				this.profession = profession;
				this.skill_icon = skill_icon;
				this.ph_atk = ph_atk;
				this.mg_atk = mg_atk;
				this.ph_def = ph_def;
				this.mg_def = mg_def;
				this.hp = hp;
				this.ph_atk_enhance = ph_atk_enhance;
				this.mg_atk_enhance = mg_atk_enhance;
				this.ph_def_enhance = ph_def_enhance;
				this.mg_def_enhance = mg_def_enhance;
				this.hp_enhance = hp_enhance;
				this.skill_enhance = skill_enhance;
				this.ph_atk_up = ph_atk_up;
				this.mg_atk_up = mg_atk_up;
				this.ph_def_up = ph_def_up;
				this.mg_def_up = mg_def_up;
				this.hp_up = hp_up;
				this.ph_atk_enhance_up = ph_atk_enhance_up;
				this.mg_atk_enhance_up = mg_atk_enhance_up;
				this.ph_def_enhance_up = ph_def_enhance_up;
				this.mg_def_enhance_up = mg_def_enhance_up;
				this.hp_enhance_up = hp_enhance_up;
				this.skill_enhance_up = skill_enhance_up;
				this.build_consume = build_consume;
				this.build_consume_up = build_consume_up;
				this.consume_lv1 = consume_lv1;
				this.consume_lv2 = consume_lv2;
				this.consume_lv3 = consume_lv3;
				this.set_id = set_id;
				this.sell_consume = sell_consume;
				this.sell_consume_up = sell_consume_up;
				this.synthetic = synthetic;
				this.whole = whole;
				this.debris1 = debris1;
				this.num1 = num1;
				this.debris2 = debris2;
				this.num2 = num2;
				this.debris3 = debris3;
				this.num3 = num3;
				this.debris4 = debris4;
				this.num4 = num4;
				this.debris5 = debris5;
				this.num5 = num5;
				this.debris6 = debris6;
				this.num6 = num6;
				this.indiana_n_p = indiana_n_p;
				this.indiana_p_p = indiana_p_p;
				this.Crit_2 = Crit_2;
				this.Crit_3 = Crit_3;
				this.Crit_4 = Crit_4;
				this.Crit_5 = Crit_5;
				this.Strong_max = Strong_max;
				this.give_exp = give_exp;
				this.loot_info = loot_info;
				this.available = available;
				this.drop_stage = drop_stage;
			}

			/// <summary>
			/// The fields are public, which lets GetField(name) in the single-key sort find them,
			/// since that GetField overload returns only public members.
			/// </summary>
			public int id;
			public int name;
			public int description;
			public int pos;
			public int type;
			public int quality;
			public int rank;
			public int use_level;
			public int profession;
			/// <summary>
			/// skill_icon is the only reference-typed field. On an object built with the
			/// parameterless constructor it is null, and the item.ToString() call in AscSort and
			/// DescSort would throw on it.
			/// </summary>
			public string skill_icon;
			public int ph_atk;
			public int mg_atk;
			public int ph_def;
			public int mg_def;
			public int hp;
			/// <summary>
			/// The six enhance fields are float, and their query conditions go through FloatJudge
			/// against the float parse of the value.
			/// </summary>
			public float ph_atk_enhance;
			public float mg_atk_enhance;
			public float ph_def_enhance;
			public float mg_def_enhance;
			public float hp_enhance;
			public float skill_enhance;
			public int ph_atk_up;
			public int mg_atk_up;
			public int ph_def_up;
			public int mg_def_up;
			public int hp_up;
			/// <summary>
			/// The enhance_up fields are also float, and both LoadAllData and readData read them
			/// with GetFloat.
			/// </summary>
			public float ph_atk_enhance_up;
			public float mg_atk_enhance_up;
			public float ph_def_enhance_up;
			public float mg_def_enhance_up;
			public float hp_enhance_up;
			public float skill_enhance_up;
			public int build_consume;
			public int build_consume_up;
			public int consume_lv1;
			public int consume_lv2;
			public int consume_lv3;
			public int set_id;
			public int sell_consume;
			public int sell_consume_up;
			public int synthetic;
			public int whole;
			public int debris1;
			public int num1;
			public int debris2;
			public int num2;
			public int debris3;
			public int num3;
			public int debris4;
			public int num4;
			public int debris5;
			public int num5;
			public int debris6;
			public int num6;
			public int indiana_n_p;
			public int indiana_p_p;
			public int Crit_2;
			public int Crit_3;
			public int Crit_4;
			public int Crit_5;
			public int Strong_max;
			public int give_exp;
			public int loot_info;
			public int available;
			/// <summary>
			/// drop_stage is the last constructor parameter and the last column read. Adding a
			/// column means extending the ordinal list, the getter list and the constructor call in
			/// both readers, and adding a branch to each query loop.
			/// </summary>
			public int drop_stage;
		}
	}
}
