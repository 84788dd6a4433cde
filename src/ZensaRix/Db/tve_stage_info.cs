/*
 * Keeps the rows of the SQLite table tve_stage_info in static memory and answers lookups by id and
 * filtered, sorted and paged queries over them. LoadAllData reads the whole table through the
 * shared DataBaseMgr connection into two caches: a SortedList keyed by id for direct lookups and a
 * List in read order that every in-memory query scans. Query conditions come as three parallel
 * arrays of column names, operators and values, combined with AND and checked per row by the int,
 * float and string judge methods. Sorting by one column uses reflection through the shared
 * sortField. Two or more order columns send the query back to the database, and readData merges
 * any new rows into the caches. Until LoadAllData has run, the in-memory queries return null or 0,
 * and all state is shared by every caller in the process.
 */
namespace ZensaRix.Db
{
	/// <summary>
	/// Holds no instance state; every member is static, so the class acts as one process-wide cache
	/// for the table.
	/// </summary>
	public class tve_stage_info
	{
		/// <summary>
		/// Keyed by id and kept sorted by key, so an id lookup is a binary search. SortedList.Add
		/// throws on a key it already holds, which is why readData checks ContainsKey before adding
		/// and why LoadAllData needs unique ids. After LoadAllData, each value here is the same
		/// instance that dataList holds.
		/// </summary>
		public static System.Collections.Generic.SortedList<int, ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataMap = new System.Collections.Generic.SortedList<int, ZensaRix.Db.tve_stage_info.tve_stage_info_data>();

		/// <summary>
		/// Holds rows in the order the reader returned them, followed by any rows readData appended
		/// later. Every in-memory query scans this list from front to back, so "first" in
		/// GetFirstDataByQuery and the order of unsorted results both follow this order, not id
		/// order.
		/// </summary>
		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataList = new System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data>();

		/// <summary>
		/// Used both for the full-table read in LoadAllData and as the table argument to
		/// SelectWhere on the path with two or more order columns.
		/// </summary>
		private const string tableName = "tve_stage_info";

		/// <summary>
		/// Set by the single-column ordering path just before List.Sort and read by AscSort and
		/// DescSort on every comparison. The comparers receive only the two rows, so the field to
		/// compare reaches them through this static. It keeps its last value after the sort ends.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;

		/// <summary>
		/// Counts cached rows only; this is 0 before LoadAllData has run.
		/// </summary>
		public static int GetDataCount()
		{
			return ZensaRix.Db.tve_stage_info.dataList.Count;
		}

		/// <summary>
		/// Runs the full in-memory filter and builds the matching list only to take its size, so
		/// the cost grows with rows times conditions. The array-length and operator rules of
		/// GetDataByQuery apply here unchanged.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataByQuery = ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value);
			// A null result means nothing is loaded, and it is reported as 0 the same way as no
			// matches.
			if (dataByQuery == null)
			{
				return 0;
			}
			return dataByQuery.Count;
		}

		/// <summary>
		/// After LoadAllData, dataMap holds the same instance as dataList, so a caller that changes
		/// a field on the returned row also changes what later queries and sorts see.
		/// </summary>
		public static ZensaRix.Db.tve_stage_info.tve_stage_info_data GetDataById(int id)
		{
			// Returns null for an id that is not loaded, and does not throw.
			if (!ZensaRix.Db.tve_stage_info.dataMap.ContainsKey(id))
			{
				return null;
			}
			return ZensaRix.Db.tve_stage_info.dataMap[id];
		}

		/// <summary>
		/// Turns the rows of an already executed reader into row objects and merges any new ids
		/// into both caches. Only the ordered query with two or more order columns calls it. Column
		/// positions are looked up by name once before the loop, so the result set may list its
		/// columns in any order, as long as every name below is present.
		/// </summary>
		private static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> result = new System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data>();
			int idOrdinal = reader.GetOrdinal("id");
			int waveIdOrdinal = reader.GetOrdinal("wave_id");
			int enemyPowerOrdinal = reader.GetOrdinal("enemy_power");
			int typeOrdinal = reader.GetOrdinal("type");
			int goalOrdinal = reader.GetOrdinal("goal");
			int mapFileOrdinal = reader.GetOrdinal("s_map_file");
			int weatherOrdinal = reader.GetOrdinal("s_weather");
			int formIdOrdinal = reader.GetOrdinal("form_id");
			int rewardMoneyOrdinal = reader.GetOrdinal("reward_money");
			int rewardGoldOrdinal = reader.GetOrdinal("reward_gold");
			int rewardExpOrdinal = reader.GetOrdinal("reward_exp");
			int rewardMaxOrdinal = reader.GetOrdinal("reward_max");
			int rewardItem1Ordinal = reader.GetOrdinal("reward_item1");
			int rewardNum1Ordinal = reader.GetOrdinal("reward_num1");
			int rewardRatio1Ordinal = reader.GetOrdinal("reward_ratio1");
			int rewardItem2Ordinal = reader.GetOrdinal("reward_item2");
			int rewardNum2Ordinal = reader.GetOrdinal("reward_num2");
			int rewardRatio2Ordinal = reader.GetOrdinal("reward_ratio2");
			int rewardItem3Ordinal = reader.GetOrdinal("reward_item3");
			int rewardNum3Ordinal = reader.GetOrdinal("reward_num3");
			int rewardRatio3Ordinal = reader.GetOrdinal("reward_ratio3");
			int rewardItem4Ordinal = reader.GetOrdinal("reward_item4");
			int rewardNum4Ordinal = reader.GetOrdinal("reward_num4");
			int rewardRatio4Ordinal = reader.GetOrdinal("reward_ratio4");
			int rewardItem5Ordinal = reader.GetOrdinal("reward_item5");
			int rewardNum5Ordinal = reader.GetOrdinal("reward_num5");
			int rewardRatio5Ordinal = reader.GetOrdinal("reward_ratio5");
			int rewardItem6Ordinal = reader.GetOrdinal("reward_item6");
			int rewardNum6Ordinal = reader.GetOrdinal("reward_num6");
			int rewardRatio6Ordinal = reader.GetOrdinal("reward_ratio6");
			int rewardItem7Ordinal = reader.GetOrdinal("reward_item7");
			int rewardNum7Ordinal = reader.GetOrdinal("reward_num7");
			int rewardRatio7Ordinal = reader.GetOrdinal("reward_ratio7");
			int rewardItem8Ordinal = reader.GetOrdinal("reward_item8");
			int rewardNum8Ordinal = reader.GetOrdinal("reward_num8");
			int rewardRatio8Ordinal = reader.GetOrdinal("reward_ratio8");
			int rewardItem9Ordinal = reader.GetOrdinal("reward_item9");
			int rewardNum9Ordinal = reader.GetOrdinal("reward_num9");
			int rewardRatio9Ordinal = reader.GetOrdinal("reward_ratio9");
			int rewardItem10Ordinal = reader.GetOrdinal("reward_item10");
			int rewardNum10Ordinal = reader.GetOrdinal("reward_num10");
			int rewardRatio10Ordinal = reader.GetOrdinal("reward_ratio10");
			int directionOrdinal = reader.GetOrdinal("direction");
			// Read advances one row per call and returns false after the last one. An empty result
			// set leaves the caches untouched, still closes the connection and returns an empty
			// list.
			while (reader.Read())
			{
				// Each value is read through the ordinal cached above instead of by name, so the
				// name lookup happens once per call rather than once per row.
				int id = reader.GetInt32(idOrdinal);
				int waveId = reader.GetInt32(waveIdOrdinal);
				int enemyPower = reader.GetInt32(enemyPowerOrdinal);
				int type = reader.GetInt32(typeOrdinal);
				int goal = reader.GetInt32(goalOrdinal);
				// GetString throws on a NULL cell, so s_map_file and s_weather must be non-null in
				// the table. The same goes for the numeric columns read with GetInt32 and
				// GetFloat.
				string mapFile = reader.GetString(mapFileOrdinal);
				string weather = reader.GetString(weatherOrdinal);
				int formId = reader.GetInt32(formIdOrdinal);
				int rewardMoney = reader.GetInt32(rewardMoneyOrdinal);
				int rewardGold = reader.GetInt32(rewardGoldOrdinal);
				int rewardExp = reader.GetInt32(rewardExpOrdinal);
				int rewardMax = reader.GetInt32(rewardMaxOrdinal);
				int rewardItem1 = reader.GetInt32(rewardItem1Ordinal);
				int rewardNum1 = reader.GetInt32(rewardNum1Ordinal);
				float rewardRatio1 = reader.GetFloat(rewardRatio1Ordinal);
				int rewardItem2 = reader.GetInt32(rewardItem2Ordinal);
				int rewardNum2 = reader.GetInt32(rewardNum2Ordinal);
				float rewardRatio2 = reader.GetFloat(rewardRatio2Ordinal);
				int rewardItem3 = reader.GetInt32(rewardItem3Ordinal);
				int rewardNum3 = reader.GetInt32(rewardNum3Ordinal);
				float rewardRatio3 = reader.GetFloat(rewardRatio3Ordinal);
				int rewardItem4 = reader.GetInt32(rewardItem4Ordinal);
				int rewardNum4 = reader.GetInt32(rewardNum4Ordinal);
				float rewardRatio4 = reader.GetFloat(rewardRatio4Ordinal);
				int rewardItem5 = reader.GetInt32(rewardItem5Ordinal);
				int rewardNum5 = reader.GetInt32(rewardNum5Ordinal);
				float rewardRatio5 = reader.GetFloat(rewardRatio5Ordinal);
				int rewardItem6 = reader.GetInt32(rewardItem6Ordinal);
				int rewardNum6 = reader.GetInt32(rewardNum6Ordinal);
				float rewardRatio6 = reader.GetFloat(rewardRatio6Ordinal);
				int rewardItem7 = reader.GetInt32(rewardItem7Ordinal);
				int rewardNum7 = reader.GetInt32(rewardNum7Ordinal);
				float rewardRatio7 = reader.GetFloat(rewardRatio7Ordinal);
				int rewardItem8 = reader.GetInt32(rewardItem8Ordinal);
				int rewardNum8 = reader.GetInt32(rewardNum8Ordinal);
				float rewardRatio8 = reader.GetFloat(rewardRatio8Ordinal);
				int rewardItem9 = reader.GetInt32(rewardItem9Ordinal);
				int rewardNum9 = reader.GetInt32(rewardNum9Ordinal);
				float rewardRatio9 = reader.GetFloat(rewardRatio9Ordinal);
				int rewardItem10 = reader.GetInt32(rewardItem10Ordinal);
				int rewardNum10 = reader.GetInt32(rewardNum10Ordinal);
				float rewardRatio10 = reader.GetFloat(rewardRatio10Ordinal);
				int direction = reader.GetInt32(directionOrdinal);
				// The arguments are positional and nearly all are int, so swapping two of them
				// would still compile. Their order must follow the constructor's parameter list,
				// which matches the column order read above.
				ZensaRix.Db.tve_stage_info.tve_stage_info_data data = new ZensaRix.Db.tve_stage_info.tve_stage_info_data(id, waveId, enemyPower, type, goal, mapFile, weather, formId, rewardMoney, rewardGold, rewardExp, rewardMax, rewardItem1, rewardNum1, rewardRatio1, rewardItem2, rewardNum2, rewardRatio2, rewardItem3, rewardNum3, rewardRatio3, rewardItem4, rewardNum4, rewardRatio4, rewardItem5, rewardNum5, rewardRatio5, rewardItem6, rewardNum6, rewardRatio6, rewardItem7, rewardNum7, rewardRatio7, rewardItem8, rewardNum8, rewardRatio8, rewardItem9, rewardNum9, rewardRatio9, rewardItem10, rewardNum10, rewardRatio10, direction);
				// Both caches are filled only if they do not already hold this entry. The map
				// keeps the first row seen for each id. dataList.Contains uses reference equality,
				// and data is always a new object, so this check uses the row in the map. The
				// returned list holds every row read, including duplicates.
				if (!ZensaRix.Db.tve_stage_info.dataMap.ContainsKey(id))
				{
					ZensaRix.Db.tve_stage_info.dataMap.Add(id, data);
				}
				if (!ZensaRix.Db.tve_stage_info.dataList.Contains(ZensaRix.Db.tve_stage_info.dataMap[id]))
				{
					ZensaRix.Db.tve_stage_info.dataList.Add(ZensaRix.Db.tve_stage_info.dataMap[id]);
				}
				// When the id was already cached, data is a fresh copy. The caller then gets a
				// different instance from the one GetDataById returns, and edits to one do not
				// reach the other.
				result.Add(data);
			}
			// The shared connection is closed after every read. Callers must not reuse it without
			// opening it again.
			ZensaRix.Db.DataBaseMgr.GetInstance().staticDBA.Close();
			// No in-memory sort is applied to this list, so its order is the order in which the
			// reader produced the rows.
			return result;
		}

		/// <summary>
		/// Condition j is made of col[j], op[j] and value[j]. For example, col {"wave_id",
		/// "reward_ratio1"}, op {"=", "&gt;"} and value {"3", "0.5"} return the first cached row
		/// whose wave_id is 3 and whose reward_ratio1 is above 0.5.
		/// </summary>
		public static ZensaRix.Db.tve_stage_info.tve_stage_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			// Returns null, not an empty result, when nothing is loaded. The check does not depend
			// on the query.
			if (ZensaRix.Db.tve_stage_info.dataList == null || 0 >= ZensaRix.Db.tve_stage_info.dataList.Count)
			{
				return null;
			}
			// Every value is parsed as both float and int up front, so each column can use the
			// type it needs. A value that fails to parse becomes 0. For example, "1.5" gives 1.5f
			// and 0, and "abc" gives 0 and 0. The arrays are indexed by condition position, so
			// value must be at least as long as col, and so must op.
			float[] floatValues = new float[value.Length];
			// Both parses use the current culture's number format, so the decimal separator that
			// float.TryParse accepts depends on the machine's culture. A null entry in value fails
			// both parses and leaves 0 and 0.
			int[] intValues = new int[value.Length];
			int index = 0;
			int length = value.Length;
			while (index < length)
			{
				float.TryParse(value[index], out floatValues[index]);
				int.TryParse(value[index], out intValues[index]);
				index++;
			}
			bool match = true;
			int i = 0;
			// The count is read once before the scan, so dataList must not change while the query
			// runs, for example through a reload on another thread.
			int count = ZensaRix.Db.tve_stage_info.dataList.Count;
			while (i < count)
			{
				// All conditions must hold (logical AND), and checking stops at the first one that
				// fails. A column name that is not listed leaves match unchanged, so that
				// condition is ignored. An empty col matches every row, so the first row is
				// returned.
				match = true;
				for (int j = 0; j < col.Length; j++)
				{
					string column = col[j];
					// Column names are compared with == on strings, which is exact and
					// case-sensitive. "ID" or "Wave_Id" match no branch, so that condition is
					// ignored instead of failing.
					if ("id" == column)
					{
						// Integer columns compare against intValues. A decimal text does not
						// round: "2.5" fails int.TryParse and becomes 0, so id >= "2.5" matches
						// every row with a non-negative id.
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].id, op[j], intValues[j]));
					}
					else if ("wave_id" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].wave_id, op[j], intValues[j]));
					}
					else if ("enemy_power" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].enemy_power, op[j], intValues[j]));
					}
					else if ("type" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].type, op[j], intValues[j]));
					}
					else if ("goal" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].goal, op[j], intValues[j]));
					}
					else if ("s_map_file" == column)
					{
						// The two string columns compare against the raw value text, not a parsed
						// number. "Forest" and "forest" count as different, and a text such as
						// "01" does not equal "1".
						match = (match && ZensaRix.Db.tve_stage_info.StringJudge(ZensaRix.Db.tve_stage_info.dataList[i].s_map_file, op[j], value[j]));
					}
					else if ("s_weather" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.StringJudge(ZensaRix.Db.tve_stage_info.dataList[i].s_weather, op[j], value[j]));
					}
					else if ("form_id" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].form_id, op[j], intValues[j]));
					}
					else if ("reward_money" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_money, op[j], intValues[j]));
					}
					else if ("reward_gold" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_gold, op[j], intValues[j]));
					}
					else if ("reward_exp" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_exp, op[j], intValues[j]));
					}
					else if ("reward_max" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_max, op[j], intValues[j]));
					}
					else if ("reward_item1" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item1, op[j], intValues[j]));
					}
					else if ("reward_num1" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num1, op[j], intValues[j]));
					}
					else if ("reward_ratio1" == column)
					{
						// Ratio columns compare against floatValues, so "0.5" becomes 0.5f here.
						// An integer text such as "2" also parses as 2f, so ratio columns accept
						// either form.
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio1, op[j], floatValues[j]));
					}
					else if ("reward_item2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item2, op[j], intValues[j]));
					}
					else if ("reward_num2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num2, op[j], intValues[j]));
					}
					else if ("reward_ratio2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio2, op[j], floatValues[j]));
					}
					else if ("reward_item3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item3, op[j], intValues[j]));
					}
					else if ("reward_num3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num3, op[j], intValues[j]));
					}
					else if ("reward_ratio3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio3, op[j], floatValues[j]));
					}
					else if ("reward_item4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item4, op[j], intValues[j]));
					}
					else if ("reward_num4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num4, op[j], intValues[j]));
					}
					else if ("reward_ratio4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio4, op[j], floatValues[j]));
					}
					else if ("reward_item5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item5, op[j], intValues[j]));
					}
					else if ("reward_num5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num5, op[j], intValues[j]));
					}
					else if ("reward_ratio5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio5, op[j], floatValues[j]));
					}
					else if ("reward_item6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item6, op[j], intValues[j]));
					}
					else if ("reward_num6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num6, op[j], intValues[j]));
					}
					else if ("reward_ratio6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio6, op[j], floatValues[j]));
					}
					else if ("reward_item7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item7, op[j], intValues[j]));
					}
					else if ("reward_num7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num7, op[j], intValues[j]));
					}
					else if ("reward_ratio7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio7, op[j], floatValues[j]));
					}
					else if ("reward_item8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item8, op[j], intValues[j]));
					}
					else if ("reward_num8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num8, op[j], intValues[j]));
					}
					else if ("reward_ratio8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio8, op[j], floatValues[j]));
					}
					else if ("reward_item9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item9, op[j], intValues[j]));
					}
					else if ("reward_num9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num9, op[j], intValues[j]));
					}
					else if ("reward_ratio9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio9, op[j], floatValues[j]));
					}
					else if ("reward_item10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item10, op[j], intValues[j]));
					}
					else if ("reward_num10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num10, op[j], intValues[j]));
					}
					else if ("reward_ratio10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio10, op[j], floatValues[j]));
					}
					else if ("direction" == column)
					{
						// The branches follow the fields of tve_stage_info_data. Adding a column
						// means adding a branch here and in GetDataByQuery, a read in readData and
						// LoadAllData, and a constructor parameter.
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].direction, op[j], intValues[j]));
					}
					// match can only be false here because the current condition failed. The
					// remaining conditions cannot make it true again, so the loop exits early.
					if (!match)
					{
						break;
					}
				}
				if (match)
				{
					// Returns the cached instance itself, not a copy, so changes to its fields are
					// visible to every other lookup.
					return ZensaRix.Db.tve_stage_info.dataList[i];
				}
				i++;
			}
			// No cached row met all conditions. The caller gets the same null as for an empty
			// cache and cannot tell the two apart.
			return null;
		}

		/// <summary>
		/// Filters the cached rows with the same parallel condition arrays as GetFirstDataByQuery
		/// and returns every match. The list is new on each call, but its elements are the cached
		/// objects.
		/// </summary>
		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Returns null when the cache is empty, but an empty list when the cache has rows and
			// none match. Callers must handle both.
			if (ZensaRix.Db.tve_stage_info.dataList == null || 0 >= ZensaRix.Db.tve_stage_info.dataList.Count)
			{
				return null;
			}
			// Each value is parsed once per call rather than once per row, and the same parsed
			// value is reused for every row scanned below.
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			int index = 0;
			int length = value.Length;
			while (index < length)
			{
				float.TryParse(value[index], out floatValues[index]);
				int.TryParse(value[index], out intValues[index]);
				index++;
			}
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> result = new System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data>();
			bool match = true;
			int i = 0;
			int count = ZensaRix.Db.tve_stage_info.dataList.Count;
			while (i < count)
			{
				// Same column dispatch as GetFirstDataByQuery, except that every matching row is
				// collected in cache order. An unknown column name or an unknown operator is
				// handled the same way there: an unknown column is ignored, and an unknown
				// operator makes the condition false.
				match = true;
				// With an empty col this inner loop never runs, match stays true, and the result
				// becomes a new list holding every cached row in cache order.
				for (int j = 0; j < col.Length; j++)
				{
					string column = col[j];
					if ("id" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].id, op[j], intValues[j]));
					}
					else if ("wave_id" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].wave_id, op[j], intValues[j]));
					}
					else if ("enemy_power" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].enemy_power, op[j], intValues[j]));
					}
					else if ("type" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].type, op[j], intValues[j]));
					}
					else if ("goal" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].goal, op[j], intValues[j]));
					}
					else if ("s_map_file" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.StringJudge(ZensaRix.Db.tve_stage_info.dataList[i].s_map_file, op[j], value[j]));
					}
					else if ("s_weather" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.StringJudge(ZensaRix.Db.tve_stage_info.dataList[i].s_weather, op[j], value[j]));
					}
					else if ("form_id" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].form_id, op[j], intValues[j]));
					}
					else if ("reward_money" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_money, op[j], intValues[j]));
					}
					else if ("reward_gold" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_gold, op[j], intValues[j]));
					}
					else if ("reward_exp" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_exp, op[j], intValues[j]));
					}
					else if ("reward_max" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_max, op[j], intValues[j]));
					}
					else if ("reward_item1" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item1, op[j], intValues[j]));
					}
					else if ("reward_num1" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num1, op[j], intValues[j]));
					}
					else if ("reward_ratio1" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio1, op[j], floatValues[j]));
					}
					else if ("reward_item2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item2, op[j], intValues[j]));
					}
					else if ("reward_num2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num2, op[j], intValues[j]));
					}
					else if ("reward_ratio2" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio2, op[j], floatValues[j]));
					}
					else if ("reward_item3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item3, op[j], intValues[j]));
					}
					else if ("reward_num3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num3, op[j], intValues[j]));
					}
					else if ("reward_ratio3" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio3, op[j], floatValues[j]));
					}
					else if ("reward_item4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item4, op[j], intValues[j]));
					}
					else if ("reward_num4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num4, op[j], intValues[j]));
					}
					else if ("reward_ratio4" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio4, op[j], floatValues[j]));
					}
					else if ("reward_item5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item5, op[j], intValues[j]));
					}
					else if ("reward_num5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num5, op[j], intValues[j]));
					}
					else if ("reward_ratio5" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio5, op[j], floatValues[j]));
					}
					else if ("reward_item6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item6, op[j], intValues[j]));
					}
					else if ("reward_num6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num6, op[j], intValues[j]));
					}
					else if ("reward_ratio6" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio6, op[j], floatValues[j]));
					}
					else if ("reward_item7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item7, op[j], intValues[j]));
					}
					else if ("reward_num7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num7, op[j], intValues[j]));
					}
					else if ("reward_ratio7" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio7, op[j], floatValues[j]));
					}
					else if ("reward_item8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item8, op[j], intValues[j]));
					}
					else if ("reward_num8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num8, op[j], intValues[j]));
					}
					else if ("reward_ratio8" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio8, op[j], floatValues[j]));
					}
					else if ("reward_item9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item9, op[j], intValues[j]));
					}
					else if ("reward_num9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num9, op[j], intValues[j]));
					}
					else if ("reward_ratio9" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio9, op[j], floatValues[j]));
					}
					else if ("reward_item10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_item10, op[j], intValues[j]));
					}
					else if ("reward_num10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_num10, op[j], intValues[j]));
					}
					else if ("reward_ratio10" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.FloatJudge(ZensaRix.Db.tve_stage_info.dataList[i].reward_ratio10, op[j], floatValues[j]));
					}
					else if ("direction" == column)
					{
						match = (match && ZensaRix.Db.tve_stage_info.IntJudge(ZensaRix.Db.tve_stage_info.dataList[i].direction, op[j], intValues[j]));
					}
					if (!match)
					{
						break;
					}
				}
				if (match)
				{
					// Matches are appended in dataList order, so an unsorted result lists rows in
					// the order they were loaded.
					result.Add(ZensaRix.Db.tve_stage_info.dataList[i]);
				}
				i++;
			}
			// The result is always a new list. Reordering or removing items in it leaves dataList
			// unchanged.
			return result;
		}

		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// With two or more order columns the query goes to the database and is not evaluated
			// on the cached rows. readData then adds any rows it finds that are missing from
			// dataMap and dataList. With zero or one order column the cached list is filtered and
			// sorted in memory, so an empty orderItem throws at orderItem[0].
			if (orderItem.Length > 1)
			{
				// Asks for every column with "*", because readData needs all of them. On this path
				// the conditions are evaluated by SelectWhere instead of by the judge methods
				// here, and there is no empty-cache check, so it returns rows even before
				// LoadAllData has run.
				Mono.Data.Sqlite.SqliteDataReader reader = ZensaRix.Db.DataBaseMgr.GetInstance().staticDBA.SelectWhere(ZensaRix.Db.tve_stage_info.tableName, new string[]
				{
					"*"
				}, col, op, value, orderItem, orderOp);
				// readData closes the shared connection before this returns.
				return ZensaRix.Db.tve_stage_info.readData(reader);
			}
			// Filtering uses the cached rows, so the later sort reorders references to cached
			// objects rather than copies.
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataByQuery = ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return null;
			}
			// orderOp must hold at least one entry as well. A null orderOp[0] makes the ToUpper
			// call below throw.
			string orderColumn = orderItem[0];
			string orderDirection = orderOp[0];
			// Only the first order column and direction are used on this path; later entries in
			// orderItem and orderOp are ignored. GetField looks up a public field on
			// tve_stage_info_data by exact name, so the order column must match a field name such
			// as "reward_ratio3". If no field matches, sortField is null and both comparers return
			// 1 for every pair.
			ZensaRix.Db.tve_stage_info.sortField = typeof(ZensaRix.Db.tve_stage_info.tve_stage_info_data).GetField(orderColumn);
			// Any direction other than "ASC", in any letter case, sorts descending. For example,
			// "asc" sorts ascending, while "" or "down" sort descending.
			if ("ASC" == orderDirection.ToUpper())
			{
				// Sorts the freshly built result list in place. dataList keeps its load order.
				dataByQuery.Sort(new System.Comparison<ZensaRix.Db.tve_stage_info.tve_stage_info_data>(ZensaRix.Db.tve_stage_info.AscSort));
			}
			else
			{
				dataByQuery.Sort(new System.Comparison<ZensaRix.Db.tve_stage_info.tve_stage_info_data>(ZensaRix.Db.tve_stage_info.DescSort));
			}
			return dataByQuery;
		}

		/// <summary>
		/// Filters first and then pages the result. The null result from an empty cache passes
		/// through unchanged.
		/// </summary>
		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataByQuery = ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value);
			// For example, if the filter matches 12 rows, start 11 with count 5 returns the 11th
			// and 12th matches.
			return ZensaRix.Db.tve_stage_info.GetListByIndex(dataByQuery, start, count);
		}

		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Paging runs after sorting, so start counts positions in the sorted result. On the
			// path with two or more order columns, it counts positions in the database result.
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> dataByQuery = ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value, orderItem, orderOp);
			return ZensaRix.Db.tve_stage_info.GetListByIndex(dataByQuery, start, count);
		}

		/// <summary>
		/// The items dictionary is not used. This overload and the three below behave exactly like
		/// the overloads without it.
		/// </summary>
		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, System.Collections.Generic.Dictionary<string, string> items)
		{
			return ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value);
		}

		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, System.Collections.Generic.Dictionary<string, string> items)
		{
			return ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value, start, count);
		}

		public static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return ZensaRix.Db.tve_stage_info.GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears the caches first, so a reload replaces all rows rather than adding to them. After
		/// that, a duplicate id in the table makes dataMap.Add throw partway through. The rows
		/// before it stay cached, and the connection is not closed.
		/// </summary>
		public static void LoadAllData()
		{
			// Emptying both caches first means the Add calls below see only this read's ids, so a
			// second call to LoadAllData does not fail on ids from the first.
			ZensaRix.Db.tve_stage_info.UnLoadAllData();
			// The returned reader walks every row of the table, and the loop below reads them in
			// the order it returns them.
			Mono.Data.Sqlite.SqliteDataReader reader = ZensaRix.Db.DataBaseMgr.GetInstance().staticDBA.ReadFullTable(ZensaRix.Db.tve_stage_info.tableName);
			// This column list and the one in readData build the same row type, so the two must
			// stay identical when a column is added or renamed.
			int idOrdinal = reader.GetOrdinal("id");
			int waveIdOrdinal = reader.GetOrdinal("wave_id");
			int enemyPowerOrdinal = reader.GetOrdinal("enemy_power");
			int typeOrdinal = reader.GetOrdinal("type");
			int goalOrdinal = reader.GetOrdinal("goal");
			int mapFileOrdinal = reader.GetOrdinal("s_map_file");
			int weatherOrdinal = reader.GetOrdinal("s_weather");
			int formIdOrdinal = reader.GetOrdinal("form_id");
			int rewardMoneyOrdinal = reader.GetOrdinal("reward_money");
			int rewardGoldOrdinal = reader.GetOrdinal("reward_gold");
			int rewardExpOrdinal = reader.GetOrdinal("reward_exp");
			int rewardMaxOrdinal = reader.GetOrdinal("reward_max");
			int rewardItem1Ordinal = reader.GetOrdinal("reward_item1");
			int rewardNum1Ordinal = reader.GetOrdinal("reward_num1");
			int rewardRatio1Ordinal = reader.GetOrdinal("reward_ratio1");
			int rewardItem2Ordinal = reader.GetOrdinal("reward_item2");
			int rewardNum2Ordinal = reader.GetOrdinal("reward_num2");
			int rewardRatio2Ordinal = reader.GetOrdinal("reward_ratio2");
			int rewardItem3Ordinal = reader.GetOrdinal("reward_item3");
			int rewardNum3Ordinal = reader.GetOrdinal("reward_num3");
			int rewardRatio3Ordinal = reader.GetOrdinal("reward_ratio3");
			int rewardItem4Ordinal = reader.GetOrdinal("reward_item4");
			int rewardNum4Ordinal = reader.GetOrdinal("reward_num4");
			int rewardRatio4Ordinal = reader.GetOrdinal("reward_ratio4");
			int rewardItem5Ordinal = reader.GetOrdinal("reward_item5");
			int rewardNum5Ordinal = reader.GetOrdinal("reward_num5");
			int rewardRatio5Ordinal = reader.GetOrdinal("reward_ratio5");
			int rewardItem6Ordinal = reader.GetOrdinal("reward_item6");
			int rewardNum6Ordinal = reader.GetOrdinal("reward_num6");
			int rewardRatio6Ordinal = reader.GetOrdinal("reward_ratio6");
			int rewardItem7Ordinal = reader.GetOrdinal("reward_item7");
			int rewardNum7Ordinal = reader.GetOrdinal("reward_num7");
			int rewardRatio7Ordinal = reader.GetOrdinal("reward_ratio7");
			int rewardItem8Ordinal = reader.GetOrdinal("reward_item8");
			int rewardNum8Ordinal = reader.GetOrdinal("reward_num8");
			int rewardRatio8Ordinal = reader.GetOrdinal("reward_ratio8");
			int rewardItem9Ordinal = reader.GetOrdinal("reward_item9");
			int rewardNum9Ordinal = reader.GetOrdinal("reward_num9");
			int rewardRatio9Ordinal = reader.GetOrdinal("reward_ratio9");
			int rewardItem10Ordinal = reader.GetOrdinal("reward_item10");
			int rewardNum10Ordinal = reader.GetOrdinal("reward_num10");
			int rewardRatio10Ordinal = reader.GetOrdinal("reward_ratio10");
			int directionOrdinal = reader.GetOrdinal("direction");
			while (reader.Read())
			{
				int id = reader.GetInt32(idOrdinal);
				int waveId = reader.GetInt32(waveIdOrdinal);
				int enemyPower = reader.GetInt32(enemyPowerOrdinal);
				int type = reader.GetInt32(typeOrdinal);
				int goal = reader.GetInt32(goalOrdinal);
				string mapFile = reader.GetString(mapFileOrdinal);
				string weather = reader.GetString(weatherOrdinal);
				int formId = reader.GetInt32(formIdOrdinal);
				int rewardMoney = reader.GetInt32(rewardMoneyOrdinal);
				int rewardGold = reader.GetInt32(rewardGoldOrdinal);
				int rewardExp = reader.GetInt32(rewardExpOrdinal);
				int rewardMax = reader.GetInt32(rewardMaxOrdinal);
				int rewardItem1 = reader.GetInt32(rewardItem1Ordinal);
				int rewardNum1 = reader.GetInt32(rewardNum1Ordinal);
				float rewardRatio1 = reader.GetFloat(rewardRatio1Ordinal);
				int rewardItem2 = reader.GetInt32(rewardItem2Ordinal);
				int rewardNum2 = reader.GetInt32(rewardNum2Ordinal);
				float rewardRatio2 = reader.GetFloat(rewardRatio2Ordinal);
				int rewardItem3 = reader.GetInt32(rewardItem3Ordinal);
				int rewardNum3 = reader.GetInt32(rewardNum3Ordinal);
				float rewardRatio3 = reader.GetFloat(rewardRatio3Ordinal);
				int rewardItem4 = reader.GetInt32(rewardItem4Ordinal);
				int rewardNum4 = reader.GetInt32(rewardNum4Ordinal);
				float rewardRatio4 = reader.GetFloat(rewardRatio4Ordinal);
				int rewardItem5 = reader.GetInt32(rewardItem5Ordinal);
				int rewardNum5 = reader.GetInt32(rewardNum5Ordinal);
				float rewardRatio5 = reader.GetFloat(rewardRatio5Ordinal);
				int rewardItem6 = reader.GetInt32(rewardItem6Ordinal);
				int rewardNum6 = reader.GetInt32(rewardNum6Ordinal);
				float rewardRatio6 = reader.GetFloat(rewardRatio6Ordinal);
				int rewardItem7 = reader.GetInt32(rewardItem7Ordinal);
				int rewardNum7 = reader.GetInt32(rewardNum7Ordinal);
				float rewardRatio7 = reader.GetFloat(rewardRatio7Ordinal);
				int rewardItem8 = reader.GetInt32(rewardItem8Ordinal);
				int rewardNum8 = reader.GetInt32(rewardNum8Ordinal);
				float rewardRatio8 = reader.GetFloat(rewardRatio8Ordinal);
				int rewardItem9 = reader.GetInt32(rewardItem9Ordinal);
				int rewardNum9 = reader.GetInt32(rewardNum9Ordinal);
				float rewardRatio9 = reader.GetFloat(rewardRatio9Ordinal);
				int rewardItem10 = reader.GetInt32(rewardItem10Ordinal);
				int rewardNum10 = reader.GetInt32(rewardNum10Ordinal);
				float rewardRatio10 = reader.GetFloat(rewardRatio10Ordinal);
				int direction = reader.GetInt32(directionOrdinal);
				ZensaRix.Db.tve_stage_info.tve_stage_info_data data = new ZensaRix.Db.tve_stage_info.tve_stage_info_data(id, waveId, enemyPower, type, goal, mapFile, weather, formId, rewardMoney, rewardGold, rewardExp, rewardMax, rewardItem1, rewardNum1, rewardRatio1, rewardItem2, rewardNum2, rewardRatio2, rewardItem3, rewardNum3, rewardRatio3, rewardItem4, rewardNum4, rewardRatio4, rewardItem5, rewardNum5, rewardRatio5, rewardItem6, rewardNum6, rewardRatio6, rewardItem7, rewardNum7, rewardRatio7, rewardItem8, rewardNum8, rewardRatio8, rewardItem9, rewardNum9, rewardRatio9, rewardItem10, rewardNum10, rewardRatio10, direction);
				// Unlike readData, this adds without checking. Each id must be unique in the
				// table.
				ZensaRix.Db.tve_stage_info.dataMap.Add(id, data);
				// dataList receives rows in reader order, which sets the scan order for all later
				// in-memory queries.
				ZensaRix.Db.tve_stage_info.dataList.Add(data);
			}
			// The connection is closed only after the loop has finished, once every row has
			// reached both caches.
			ZensaRix.Db.DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData()
		{
			// Only the caches are emptied. Row objects already handed out keep their values, but
			// GetDataById and the queries no longer reach them. sortField keeps its last value.
			ZensaRix.Db.tve_stage_info.dataMap.Clear();
			ZensaRix.Db.tve_stage_info.dataList.Clear();
		}

		/// <summary>
		/// Pages an already filtered and possibly sorted list. A null list from an empty cache
		/// comes back as null instead of an empty page.
		/// </summary>
		private static System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> GetListByIndex(System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> list, int star, int count)
		{
			if (list == null)
			{
				return null;
			}
			System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data> result = new System.Collections.Generic.List<ZensaRix.Db.tve_stage_info.tve_stage_info_data>();
			// start is one-based: start 1 with count 3 returns items 0, 1 and 2. The result is cut
			// short once the list runs out, so start 9 with count 5 on a ten-item list returns
			// items 8 and 9. A start of 0 or less makes the index negative, which throws on the
			// first read.
			int added = 0;
			int index = star - 1;
			// A count of 0 or less skips the loop and returns an empty list. A start past the end,
			// such as 20 on a ten-item list, also returns empty, because the check below fires
			// before the first add.
			while (added < count)
			{
				// This bounds check runs before every read, so a count larger than the remaining
				// items is cut short without throwing.
				if (list.Count <= index)
				{
					return result;
				}
				result.Add(list[index]);
				added++;
				index++;
			}
			return result;
		}

		/// <summary>
		/// sortField is a shared static value set just before each sort. Two sorts running at the
		/// same time would interfere with each other. A field that is not a string, float or int
		/// compares as 1 for every pair. Each pair is compared by boxing through reflection.
		/// </summary>
		private static int AscSort(ZensaRix.Db.tve_stage_info.tve_stage_info_data one, ZensaRix.Db.tve_stage_info.tve_stage_info_data two)
		{
			if (ZensaRix.Db.tve_stage_info.sortField == null)
			{
				return 1;
			}
			object value = ZensaRix.Db.tve_stage_info.sortField.GetValue(one);
			if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(string))
			{
				// A null string field throws here, because ToString is called on the first value.
				return value.ToString().CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(float))
			{
				// The second row's value is passed boxed to float.CompareTo(object). Both values
				// come from the same float field, so the boxed type always matches.
				return System.Convert.ToSingle(value).CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(int))
			{
				// For example, reward_money 100 against 250 gives -1, so the row with 100 comes
				// first in the ascending result.
				return System.Convert.ToInt32(value).CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			// Every field of tve_stage_info_data is an int, float or string, so this line is
			// reached only if a field of some other type is added.
			return 1;
		}

		private static int DescSort(ZensaRix.Db.tve_stage_info.tve_stage_info_data one, ZensaRix.Db.tve_stage_info.tve_stage_info_data two)
		{
			if (ZensaRix.Db.tve_stage_info.sortField == null)
			{
				return 1;
			}
			// This is the reverse of the ascending comparison, so equal keys still return 0.
			// List.Sort is not stable, so rows with equal keys can come out in any order.
			int comparison = 0;
			// The value is read and typed the same way as in AscSort. Only the sign of the final
			// result is flipped below.
			object value = ZensaRix.Db.tve_stage_info.sortField.GetValue(one);
			if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(string))
			{
				comparison = value.ToString().CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			else if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(float))
			{
				comparison = System.Convert.ToSingle(value).CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			else if (ZensaRix.Db.tve_stage_info.sortField.FieldType == typeof(int))
			{
				comparison = System.Convert.ToInt32(value).CompareTo(ZensaRix.Db.tve_stage_info.sortField.GetValue(two));
			}
			// For example, reward_money 250 against 100 gives a comparison of 1, which is returned
			// as -1, so the row with 250 comes first.
			if (comparison > 0)
			{
				return -1;
			}
			if (comparison < 0)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Supports =, &gt;, &gt;=, &lt;, &lt;= and both &lt;&gt; and != for not equal. Any other
		/// operator, including "==", is false, so the row fails to match.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			// Operators are matched exactly, so " >" with a space or "=>" fall through to false.
			// For example, value 5 with ">=" and parvalue 5 gives true, and with ">" it gives
			// false.
			bool result = false;
			if ("=" == op)
			{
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
				result = (value != parvalue);
			}
			return result;
		}

		private static bool FloatJudge(float value, string op, float parvalue)
		{
			// The text of value was parsed with float.TryParse, so a text that failed to parse
			// compares as 0f. reward_ratio1 "=" "x" then matches rows whose ratio is exactly 0.
			bool result = false;
			if ("=" == op)
			{
				// float.Epsilon is the smallest positive float, so "=" is effectively exact
				// equality. For example, 0.1f compared with a parsed "0.1" matches only when both
				// round to the same float.
				result = (System.Math.Abs(value - parvalue) < float.Epsilon);
			}
			else if (">" == op)
			{
				// The ordering operators compare the floats directly, with no tolerance, unlike
				// the equality checks in this method.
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
				// The value counts as unequal whenever the difference is not zero, so for ordinary
				// values this is the opposite of "=".
				result = (System.Math.Abs(value - parvalue) > float.Epsilon);
			}
			return result;
		}

		/// <summary>
		/// Strings support only equality and inequality, compared by ordinal value. Operators such
		/// as &gt; or &lt; always give false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			// parvalue is the caller's raw text from value[j], not a parsed copy.
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				// "<>" and "!=" give the same result. For example, a row with "forest" tested "<>"
				// against "Forest" gives true, because the comparison is case-sensitive.
				result = (value != parvalue);
			}
			return result;
		}

		/// <summary>
		/// One row of the stage table. Field names match the column names exactly, because both the
		/// query dispatch and the reflection-based sort look fields up by name.
		/// </summary>
		public class tve_stage_info_data
		{
			/// <summary>
			/// The key for dataMap. GetDataById and the duplicate checks in readData and
			/// LoadAllData all rely on this field.
			/// </summary>
			public int id;

			public int wave_id;

			public int enemy_power;

			public int type;

			public int goal;

			/// <summary>
			/// s_map_file and s_weather are the only string fields. They alone go through
			/// StringJudge in queries and through the culture-sensitive string branch when sorting.
			/// </summary>
			public string s_map_file;

			public string s_weather;

			public int form_id;

			public int reward_money;

			public int reward_gold;

			public int reward_exp;

			public int reward_max;

			/// <summary>
			/// The reward columns come in ten numbered groups of item, num and ratio. Each group is
			/// read, stored and queried the same way, and only the ratio in each group is a float.
			/// </summary>
			public int reward_item1;

			public int reward_num1;

			public float reward_ratio1;

			public int reward_item2;

			public int reward_num2;

			public float reward_ratio2;

			public int reward_item3;

			public int reward_num3;

			public float reward_ratio3;

			public int reward_item4;

			public int reward_num4;

			public float reward_ratio4;

			public int reward_item5;

			public int reward_num5;

			public float reward_ratio5;

			public int reward_item6;

			public int reward_num6;

			public float reward_ratio6;

			public int reward_item7;

			public int reward_num7;

			public float reward_ratio7;

			public int reward_item8;

			public int reward_num8;

			public float reward_ratio8;

			public int reward_item9;

			public int reward_num9;

			public float reward_ratio9;

			public int reward_item10;

			public int reward_num10;

			public float reward_ratio10;

			public int direction;

			/// <summary>
			/// The readers here build rows with the full constructor. This one leaves every number
			/// at 0 and both strings null, and a null string makes the string branch of the sort
			/// throw.
			/// </summary>
			public tve_stage_info_data()
			{
			}

			/// <summary>
			/// Every field is set from the argument of the same name. The parameters are
			/// positional, so callers must pass them in exactly this order.
			/// </summary>
			public tve_stage_info_data(int id, int wave_id, int enemy_power, int type, int goal, string s_map_file, string s_weather, int form_id, int reward_money, int reward_gold, int reward_exp, int reward_max, int reward_item1, int reward_num1, float reward_ratio1, int reward_item2, int reward_num2, float reward_ratio2, int reward_item3, int reward_num3, float reward_ratio3, int reward_item4, int reward_num4, float reward_ratio4, int reward_item5, int reward_num5, float reward_ratio5, int reward_item6, int reward_num6, float reward_ratio6, int reward_item7, int reward_num7, float reward_ratio7, int reward_item8, int reward_num8, float reward_ratio8, int reward_item9, int reward_num9, float reward_ratio9, int reward_item10, int reward_num10, float reward_ratio10, int direction)
			{
				this.id = id;
				this.wave_id = wave_id;
				this.enemy_power = enemy_power;
				this.type = type;
				this.goal = goal;
				this.s_map_file = s_map_file;
				this.s_weather = s_weather;
				this.form_id = form_id;
				this.reward_money = reward_money;
				this.reward_gold = reward_gold;
				this.reward_exp = reward_exp;
				this.reward_max = reward_max;
				this.reward_item1 = reward_item1;
				this.reward_num1 = reward_num1;
				this.reward_ratio1 = reward_ratio1;
				this.reward_item2 = reward_item2;
				this.reward_num2 = reward_num2;
				this.reward_ratio2 = reward_ratio2;
				this.reward_item3 = reward_item3;
				this.reward_num3 = reward_num3;
				this.reward_ratio3 = reward_ratio3;
				this.reward_item4 = reward_item4;
				this.reward_num4 = reward_num4;
				this.reward_ratio4 = reward_ratio4;
				this.reward_item5 = reward_item5;
				this.reward_num5 = reward_num5;
				this.reward_ratio5 = reward_ratio5;
				this.reward_item6 = reward_item6;
				this.reward_num6 = reward_num6;
				this.reward_ratio6 = reward_ratio6;
				this.reward_item7 = reward_item7;
				this.reward_num7 = reward_num7;
				this.reward_ratio7 = reward_ratio7;
				this.reward_item8 = reward_item8;
				this.reward_num8 = reward_num8;
				this.reward_ratio8 = reward_ratio8;
				this.reward_item9 = reward_item9;
				this.reward_num9 = reward_num9;
				this.reward_ratio9 = reward_ratio9;
				this.reward_item10 = reward_item10;
				this.reward_num10 = reward_num10;
				this.reward_ratio10 = reward_ratio10;
				this.direction = direction;
			}
		}
	}
}
