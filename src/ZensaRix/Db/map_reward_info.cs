/*
 * Caches the rows of the map_reward_info SQLite table in memory as map_reward_info_data objects
 * and answers id lookups and filtered queries from that cache. LoadAllData clears and refills two
 * static collections, dataMap keyed by id and dataList in read order, from a full-table read. The
 * query methods then scan dataList and keep rows that satisfy every condition given by parallel
 * arrays of column names, operators and values. A sort on one column runs in memory through a
 * static FieldInfo shared with the comparers, while a multi-column order goes to the database
 * through readData, which also merges unseen rows into the cache. Until something fills the cache,
 * the in-memory queries return null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// Static-only access point for the table: every member is static, so all callers share one
	/// cache per process and a reload affects every holder of the lists.
	/// </summary>
	public class map_reward_info
	{
		/// <summary>
		/// One table row; each public field has the same name as its column, which matters because
		/// the query methods match columns by these names and the in-memory sort finds a field by
		/// reflection from the orderItem string.
		/// </summary>
		public class map_reward_info_data
		{
		    public int id;
		    public int map_id;
		    public int difficulty;
		    public int star_num;
		    public int star_cop;
		    public int cop_item1;
		    public int cop_num1;
		    public int cop_item2;
		    public int cop_num2;
		    public int cop_item3;
		    public int cop_num3;
		    public int cop_item4;
		    public int cop_num4;
		    public int star_sil;
		    public int sil_item1;
		    public int sil_num1;
		    public int sil_item2;
		    public int sil_num2;
		    public int sil_item3;
		    public int sil_num3;
		    public int sil_item4;
		    public int sil_num4;
		    public int star_gold;
		    public int gold_item1;
		    public int gold_num1;
		    public int gold_item2;
		    public int gold_num2;
		    public int gold_item3;
		    public int gold_num3;
		    public int gold_item4;
		    public int gold_num4;
				
			/// <summary>
			/// Leaves every field at 0; the loaders use the positional constructor instead.
			/// </summary>
			public map_reward_info_data() {}
			
			/// <summary>
			/// Positional constructor whose parameter order must match both call sites in readData
			/// and LoadAllData; because every parameter is an int, swapping two arguments still
			/// compiles and silently stores values in the wrong fields.
			/// </summary>
			public map_reward_info_data(int id ,int map_id ,int difficulty ,int star_num ,int star_cop ,int cop_item1 ,int cop_num1 ,int cop_item2 ,int cop_num2 ,int cop_item3 ,int cop_num3 ,int cop_item4 ,int cop_num4 ,int star_sil ,int sil_item1 ,int sil_num1 ,int sil_item2 ,int sil_num2 ,int sil_item3 ,int sil_num3 ,int sil_item4 ,int sil_num4 ,int star_gold ,int gold_item1 ,int gold_num1 ,int gold_item2 ,int gold_num2 ,int gold_item3 ,int gold_num3 ,int gold_item4 ,int gold_num4 )
			{
				this.id = id;
				this.map_id = map_id;
				this.difficulty = difficulty;
				this.star_num = star_num;
				this.star_cop = star_cop;
				this.cop_item1 = cop_item1;
				this.cop_num1 = cop_num1;
				this.cop_item2 = cop_item2;
				this.cop_num2 = cop_num2;
				this.cop_item3 = cop_item3;
				this.cop_num3 = cop_num3;
				this.cop_item4 = cop_item4;
				this.cop_num4 = cop_num4;
				this.star_sil = star_sil;
				this.sil_item1 = sil_item1;
				this.sil_num1 = sil_num1;
				this.sil_item2 = sil_item2;
				this.sil_num2 = sil_num2;
				this.sil_item3 = sil_item3;
				this.sil_num3 = sil_num3;
				this.sil_item4 = sil_item4;
				this.sil_num4 = sil_num4;
				this.star_gold = star_gold;
				this.gold_item1 = gold_item1;
				this.gold_num1 = gold_num1;
				this.gold_item2 = gold_item2;
				this.gold_num2 = gold_num2;
				this.gold_item3 = gold_item3;
				this.gold_num3 = gold_num3;
				this.gold_item4 = gold_item4;
				this.gold_num4 = gold_num4;
			}
			
			
		}
       	/// <summary>
       	/// Table name passed to both ReadFullTable and SelectWhere, so it must equal the table's
       	/// name in the database.
       	/// </summary>
       	const string tableName = "map_reward_info";
       	/// <summary>
       	/// Field to sort by, set just before each in-memory Sort and read by AscSort and DescSort;
       	/// it is static and keeps the last value between calls, so a sort must set it before the
       	/// comparers run.
       	/// </summary>
       	private static FieldInfo sortField;
    	/// <summary>
    	/// Id-to-row index; SortedList keeps keys in ascending order and Add throws
    	/// ArgumentException on an id already present, which matters in LoadAllData where no
    	/// ContainsKey check precedes it.
    	/// </summary>
    	public static SortedList<int, map_reward_info_data> dataMap = new SortedList<int, map_reward_info_data>();
    	/// <summary>
    	/// Rows in the order they were read; every query scans this list, and it holds the same
    	/// objects as dataMap, not copies.
    	/// </summary>
    	public static List<map_reward_info_data> dataList = new List<map_reward_info_data>();

		// 获取所有数据的条数
		public static int GetDataCount ()
		{
			// Counts cached rows only, so it is 0 before LoadAllData or after UnLoadAllData,
			// whatever the table holds.
			return dataList.Count;
		}

		// 查询满足指定条件的数据的条数
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			// GetDataByQuery returns null when the cache is empty, which this maps to 0 so callers
			// always get a number.
			List<map_reward_info_data> list = GetDataByQuery(col, op, value);
			return (null==list?0:list.Count);
		}

		// 根据id获取数据
		public static map_reward_info_data GetDataById(int id) {
			// Null for an id that is not cached; the returned object is the shared cached
			// instance, so changing its fields changes what every later query sees.
			return (dataMap.ContainsKey(id)? dataMap[id]: null);
		}

		// 将数据库数据解析后放入内存
		private static List<map_reward_info_data> readData(SqliteDataReader reader) {
			List<map_reward_info_data> query_map_list = new List<map_reward_info_data>();
		    int idColumn = reader.GetOrdinal("id");
		    int map_idColumn = reader.GetOrdinal("map_id");
		    int difficultyColumn = reader.GetOrdinal("difficulty");
		    int star_numColumn = reader.GetOrdinal("star_num");
		    int star_copColumn = reader.GetOrdinal("star_cop");
		    int cop_item1Column = reader.GetOrdinal("cop_item1");
		    int cop_num1Column = reader.GetOrdinal("cop_num1");
		    int cop_item2Column = reader.GetOrdinal("cop_item2");
		    int cop_num2Column = reader.GetOrdinal("cop_num2");
		    int cop_item3Column = reader.GetOrdinal("cop_item3");
		    int cop_num3Column = reader.GetOrdinal("cop_num3");
		    int cop_item4Column = reader.GetOrdinal("cop_item4");
		    int cop_num4Column = reader.GetOrdinal("cop_num4");
		    int star_silColumn = reader.GetOrdinal("star_sil");
		    int sil_item1Column = reader.GetOrdinal("sil_item1");
		    int sil_num1Column = reader.GetOrdinal("sil_num1");
		    int sil_item2Column = reader.GetOrdinal("sil_item2");
		    int sil_num2Column = reader.GetOrdinal("sil_num2");
		    int sil_item3Column = reader.GetOrdinal("sil_item3");
		    int sil_num3Column = reader.GetOrdinal("sil_num3");
		    int sil_item4Column = reader.GetOrdinal("sil_item4");
		    int sil_num4Column = reader.GetOrdinal("sil_num4");
		    int star_goldColumn = reader.GetOrdinal("star_gold");
		    int gold_item1Column = reader.GetOrdinal("gold_item1");
		    int gold_num1Column = reader.GetOrdinal("gold_num1");
		    int gold_item2Column = reader.GetOrdinal("gold_item2");
		    int gold_num2Column = reader.GetOrdinal("gold_num2");
		    int gold_item3Column = reader.GetOrdinal("gold_item3");
		    int gold_num3Column = reader.GetOrdinal("gold_num3");
		    int gold_item4Column = reader.GetOrdinal("gold_item4");
		    int gold_num4Column = reader.GetOrdinal("gold_num4");
		    
		    while (reader.Read()) {
				int id = reader.GetInt32(idColumn);
				int map_id = reader.GetInt32(map_idColumn);
				int difficulty = reader.GetInt32(difficultyColumn);
				int star_num = reader.GetInt32(star_numColumn);
				int star_cop = reader.GetInt32(star_copColumn);
				int cop_item1 = reader.GetInt32(cop_item1Column);
				int cop_num1 = reader.GetInt32(cop_num1Column);
				int cop_item2 = reader.GetInt32(cop_item2Column);
				int cop_num2 = reader.GetInt32(cop_num2Column);
				int cop_item3 = reader.GetInt32(cop_item3Column);
				int cop_num3 = reader.GetInt32(cop_num3Column);
				int cop_item4 = reader.GetInt32(cop_item4Column);
				int cop_num4 = reader.GetInt32(cop_num4Column);
				int star_sil = reader.GetInt32(star_silColumn);
				int sil_item1 = reader.GetInt32(sil_item1Column);
				int sil_num1 = reader.GetInt32(sil_num1Column);
				int sil_item2 = reader.GetInt32(sil_item2Column);
				int sil_num2 = reader.GetInt32(sil_num2Column);
				int sil_item3 = reader.GetInt32(sil_item3Column);
				int sil_num3 = reader.GetInt32(sil_num3Column);
				int sil_item4 = reader.GetInt32(sil_item4Column);
				int sil_num4 = reader.GetInt32(sil_num4Column);
				int star_gold = reader.GetInt32(star_goldColumn);
				int gold_item1 = reader.GetInt32(gold_item1Column);
				int gold_num1 = reader.GetInt32(gold_num1Column);
				int gold_item2 = reader.GetInt32(gold_item2Column);
				int gold_num2 = reader.GetInt32(gold_num2Column);
				int gold_item3 = reader.GetInt32(gold_item3Column);
				int gold_num3 = reader.GetInt32(gold_num3Column);
				int gold_item4 = reader.GetInt32(gold_item4Column);
				int gold_num4 = reader.GetInt32(gold_num4Column);
		    	map_reward_info_data data = new map_reward_info_data(id ,map_id ,difficulty ,star_num ,star_cop ,cop_item1 ,cop_num1 ,cop_item2 ,cop_num2 ,cop_item3 ,cop_num3 ,cop_item4 ,cop_num4 ,star_sil ,sil_item1 ,sil_num1 ,sil_item2 ,sil_num2 ,sil_item3 ,sil_num3 ,sil_item4 ,sil_num4 ,star_gold ,gold_item1 ,gold_num1 ,gold_item2 ,gold_num2 ,gold_item3 ,gold_num3 ,gold_item4 ,gold_num4 );
				// The first object cached for an id stays; a later row with the same id does not
				// replace it, even if its values differ.
				if (!dataMap.ContainsKey(id)) {
					dataMap.Add(id, data);
				}

				// Contains compares references, and data is always a new object, so this check
				// uses the object cached under this id. A call does not append duplicates of rows
				// already cached.
				if (!dataList.Contains(dataMap[id])) {
					dataList.Add(dataMap[id]);
				}

				// The returned list gets the fresh object, not the cached one, so rows from this
				// path are different instances from those GetDataById returns for the same id.
				query_map_list.Add(data);
		    }

		    // 关闭数据库连接
			DataBaseMgr.GetInstance().staticDBA.Close();
			return query_map_list;
		}

		// 根据条件查询出满足的第一条数据
		public static map_reward_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
            // An empty cache yields null, not a miss, which callers cannot tell apart from "no row
            // matched".
            if (dataList == null || 0 >= dataList.Count)
            {
                return null;
            }
		    
			// float数组
			float[] parValues = new float[value.Length];
			// int数组
			int[] parIValues = new int[value.Length];
			for (int j=0,len2=value.Length;j<len2;++j) {
				float.TryParse(value[j], out parValues[j]);
				// TryParse leaves 0 on failure, so a non-numeric value such as "abc" is compared
				// as 0 rather than rejected.
				int.TryParse(value[j], out parIValues[j]);
			}
			
		    bool isMatch = true;
		    // Linear scan in dataList order, returning the first row that passes; for example col
		    // {"map_id","difficulty"}, op {"=",">="}, value {"3","2"} gives the earliest cached
		    // row with map_id 3 and difficulty at least 2.
		    for (int i = 0, len = dataList.Count; i < len; ++i) {
		    	isMatch = true;
		    	// Conditions are joined with AND. A name matching no branch leaves isMatch
		    	// unchanged, so it filters nothing: col {"foo"} matches every row, and an empty
		    	// col returns the first cached row.
		    	for (int j=0,len2=col.Length;j<len2;++j) {
					string item = col[j];
					if ("id" == item) {
						isMatch = isMatch && IntJudge(dataList[i].id, op[j], parIValues[j]);
					} 
					else if ("map_id" == item) {
						isMatch = isMatch && IntJudge(dataList[i].map_id, op[j], parIValues[j]);
					} 
					else if ("difficulty" == item) {
						isMatch = isMatch && IntJudge(dataList[i].difficulty, op[j], parIValues[j]);
					} 
					else if ("star_num" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_num, op[j], parIValues[j]);
					} 
					else if ("star_cop" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_cop, op[j], parIValues[j]);
					} 
					else if ("cop_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item1, op[j], parIValues[j]);
					} 
					else if ("cop_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num1, op[j], parIValues[j]);
					} 
					else if ("cop_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item2, op[j], parIValues[j]);
					} 
					else if ("cop_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num2, op[j], parIValues[j]);
					} 
					else if ("cop_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item3, op[j], parIValues[j]);
					} 
					else if ("cop_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num3, op[j], parIValues[j]);
					} 
					else if ("cop_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item4, op[j], parIValues[j]);
					} 
					else if ("cop_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num4, op[j], parIValues[j]);
					} 
					else if ("star_sil" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_sil, op[j], parIValues[j]);
					} 
					else if ("sil_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item1, op[j], parIValues[j]);
					} 
					else if ("sil_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num1, op[j], parIValues[j]);
					} 
					else if ("sil_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item2, op[j], parIValues[j]);
					} 
					else if ("sil_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num2, op[j], parIValues[j]);
					} 
					else if ("sil_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item3, op[j], parIValues[j]);
					} 
					else if ("sil_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num3, op[j], parIValues[j]);
					} 
					else if ("sil_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item4, op[j], parIValues[j]);
					} 
					else if ("sil_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num4, op[j], parIValues[j]);
					} 
					else if ("star_gold" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_gold, op[j], parIValues[j]);
					} 
					else if ("gold_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item1, op[j], parIValues[j]);
					} 
					else if ("gold_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num1, op[j], parIValues[j]);
					} 
					else if ("gold_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item2, op[j], parIValues[j]);
					} 
					else if ("gold_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num2, op[j], parIValues[j]);
					} 
					else if ("gold_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item3, op[j], parIValues[j]);
					} 
					else if ("gold_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num3, op[j], parIValues[j]);
					} 
					else if ("gold_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item4, op[j], parIValues[j]);
					} 
					else if ("gold_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num4, op[j], parIValues[j]);
					} 
					
					// Skips the remaining conditions for this row once one has failed.
					if (!isMatch) {
						break;
					}
				}
				
				if (isMatch) {
					return dataList[i];
				}
			}
			
			// No cached row satisfied all conditions.
			return null;
		}
		
		// 根据条件查询出满足的所有数据  
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
            // Same guard as GetFirstDataByQuery: null means the cache is empty, while an empty
            // list returned below means rows exist but none matched.
            if (dataList == null || 0 >= dataList.Count)
            {
                return null;
            }
		    
			// float数组
			float[] parValues = new float[value.Length];
			// int数组
			int[] parIValues = new int[value.Length];
			for (int j=0,len2=value.Length;j<len2;++j) {
				float.TryParse(value[j], out parValues[j]);
				int.TryParse(value[j], out parIValues[j]);
			}
			
			// Results keep dataList order and reference the cached objects.
			List<map_reward_info_data> queryDataList = new List<map_reward_info_data>();
		    bool isMatch = true;
			for (int i = 0, len = dataList.Count; i < len; ++i)
			{
				isMatch = true;
				// Same AND semantics as GetFirstDataByQuery: unknown column names are ignored and
				// an empty col keeps every row.
				for (int j=0,len2=col.Length;j<len2;++j) {
					string item = col[j];
					if ("id" == item) {
						isMatch = isMatch && IntJudge(dataList[i].id, op[j], parIValues[j]);
					} 
					else if ("map_id" == item) {
						isMatch = isMatch && IntJudge(dataList[i].map_id, op[j], parIValues[j]);
					} 
					else if ("difficulty" == item) {
						isMatch = isMatch && IntJudge(dataList[i].difficulty, op[j], parIValues[j]);
					} 
					else if ("star_num" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_num, op[j], parIValues[j]);
					} 
					else if ("star_cop" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_cop, op[j], parIValues[j]);
					} 
					else if ("cop_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item1, op[j], parIValues[j]);
					} 
					else if ("cop_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num1, op[j], parIValues[j]);
					} 
					else if ("cop_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item2, op[j], parIValues[j]);
					} 
					else if ("cop_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num2, op[j], parIValues[j]);
					} 
					else if ("cop_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item3, op[j], parIValues[j]);
					} 
					else if ("cop_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num3, op[j], parIValues[j]);
					} 
					else if ("cop_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_item4, op[j], parIValues[j]);
					} 
					else if ("cop_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].cop_num4, op[j], parIValues[j]);
					} 
					else if ("star_sil" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_sil, op[j], parIValues[j]);
					} 
					else if ("sil_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item1, op[j], parIValues[j]);
					} 
					else if ("sil_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num1, op[j], parIValues[j]);
					} 
					else if ("sil_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item2, op[j], parIValues[j]);
					} 
					else if ("sil_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num2, op[j], parIValues[j]);
					} 
					else if ("sil_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item3, op[j], parIValues[j]);
					} 
					else if ("sil_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num3, op[j], parIValues[j]);
					} 
					else if ("sil_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_item4, op[j], parIValues[j]);
					} 
					else if ("sil_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].sil_num4, op[j], parIValues[j]);
					} 
					else if ("star_gold" == item) {
						isMatch = isMatch && IntJudge(dataList[i].star_gold, op[j], parIValues[j]);
					} 
					else if ("gold_item1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item1, op[j], parIValues[j]);
					} 
					else if ("gold_num1" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num1, op[j], parIValues[j]);
					} 
					else if ("gold_item2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item2, op[j], parIValues[j]);
					} 
					else if ("gold_num2" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num2, op[j], parIValues[j]);
					} 
					else if ("gold_item3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item3, op[j], parIValues[j]);
					} 
					else if ("gold_num3" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num3, op[j], parIValues[j]);
					} 
					else if ("gold_item4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_item4, op[j], parIValues[j]);
					} 
					else if ("gold_num4" == item) {
						isMatch = isMatch && IntJudge(dataList[i].gold_num4, op[j], parIValues[j]);
					} 
					
					if (!isMatch) {
						break;
					}
				}
				
				if (isMatch) {
					// Collects every passing row instead of returning at the first, so the cost is
					// always a full scan of dataList.
					queryDataList.Add(dataList[i]);
				}
			}
			
			return queryDataList;
		}
		
		// 根据条件查询出满足的所有数据并按照指定条件进行排序
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			// With two or more order columns the query goes to the database through SelectWhere
			// and readData; that path does not need a loaded cache and returns fresh objects, and
			// it adds unseen rows to the cache as a side effect. An empty orderItem skips this and
			// fails at orderItem[0] below.
			if (orderItem.Length > 1) {
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			// One order column: filter the cache first, so this path, like GetDataByQuery, returns
			// null when nothing is cached.
			List<map_reward_info_data> queryDataList = GetDataByQuery(col, op, value);
			if (null == queryDataList) {
				return null;
			}
			// Only the first entry of orderItem and orderOp is used here; orderOp must have at
			// least one entry.
			string sortItem = orderItem[0];
			string sortType = orderOp[0];
			// GetField finds a public field by exact, case-sensitive name; a name such as
			// "Difficulty" or an unknown column gives null, and both comparers then return 1 for
			// every pair, so no field decides the order.
			sortField = typeof(map_reward_info_data).GetField(sortItem);
			// Any order word other than ASC in any letter case, including "DESC" or an empty
			// string, sorts descending.
			if ("ASC" == sortType.ToUpper()) {
				// List.Sort is not stable, so rows with equal values in the sort field may come
				// out in a different relative order than in dataList.
				queryDataList.Sort(AscSort);
			} else {
				queryDataList.Sort(DescSort);
			}
			
			return queryDataList;
		}
		
		// 根据条件查询出满足的指定索引范围的数据 start表示开始的索引(从1开始计算), 最多返回count条
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			// Filters first, then takes a 1-based window: with 25 matches, start 11 and count 10
			// return matches at positions 11 to 20, and start 21 returns the last five.
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		
		// 根据条件查询出满足的指定索引范围且排序好的数据  start表示开始的索引(从1开始计算), 最多返回count条
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			// The window is cut after sorting, so paging follows the requested order rather than
			// dataList order.
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		
		// 重载接口 兼容C++版接口
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
			// The dictionary argument is accepted and ignored; the call behaves exactly like the
			// three-array GetDataByQuery.
			return GetDataByQuery(col, op, value);
		}
		
		// 重载接口 兼容C++版接口
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
			// Ignores the dictionary and forwards to the sorted query.
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		// 重载接口 兼容C++版接口
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
			// Ignores the dictionary and forwards to the paged query.
			return GetDataByQuery(col, op, value, start, count);
		}
		
		// 重载接口 兼容C++版接口
		public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
			// Ignores the dictionary and forwards to the sorted, paged query.
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		// 数据加载策略 所有数据预先加载到内存中
		public static void LoadAllData() {
			// Clearing first makes a repeated load replace the cache instead of adding to it;
			// without it the second dataMap.Add of each id would throw.
			UnLoadAllData();
			
			// 读取数据库数据
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		    // Ordinals are looked up once per load by column name, so column order in the table
		    // does not matter, but each name must exist.
		    int idColumn = reader.GetOrdinal("id");
		    int map_idColumn = reader.GetOrdinal("map_id");
		    int difficultyColumn = reader.GetOrdinal("difficulty");
		    int star_numColumn = reader.GetOrdinal("star_num");
		    int star_copColumn = reader.GetOrdinal("star_cop");
		    int cop_item1Column = reader.GetOrdinal("cop_item1");
		    int cop_num1Column = reader.GetOrdinal("cop_num1");
		    int cop_item2Column = reader.GetOrdinal("cop_item2");
		    int cop_num2Column = reader.GetOrdinal("cop_num2");
		    int cop_item3Column = reader.GetOrdinal("cop_item3");
		    int cop_num3Column = reader.GetOrdinal("cop_num3");
		    int cop_item4Column = reader.GetOrdinal("cop_item4");
		    int cop_num4Column = reader.GetOrdinal("cop_num4");
		    int star_silColumn = reader.GetOrdinal("star_sil");
		    int sil_item1Column = reader.GetOrdinal("sil_item1");
		    int sil_num1Column = reader.GetOrdinal("sil_num1");
		    int sil_item2Column = reader.GetOrdinal("sil_item2");
		    int sil_num2Column = reader.GetOrdinal("sil_num2");
		    int sil_item3Column = reader.GetOrdinal("sil_item3");
		    int sil_num3Column = reader.GetOrdinal("sil_num3");
		    int sil_item4Column = reader.GetOrdinal("sil_item4");
		    int sil_num4Column = reader.GetOrdinal("sil_num4");
		    int star_goldColumn = reader.GetOrdinal("star_gold");
		    int gold_item1Column = reader.GetOrdinal("gold_item1");
		    int gold_num1Column = reader.GetOrdinal("gold_num1");
		    int gold_item2Column = reader.GetOrdinal("gold_item2");
		    int gold_num2Column = reader.GetOrdinal("gold_num2");
		    int gold_item3Column = reader.GetOrdinal("gold_item3");
		    int gold_num3Column = reader.GetOrdinal("gold_num3");
		    int gold_item4Column = reader.GetOrdinal("gold_item4");
		    int gold_num4Column = reader.GetOrdinal("gold_num4");
		    
		    while (reader.Read()) {
				int id = reader.GetInt32(idColumn);
				int map_id = reader.GetInt32(map_idColumn);
				int difficulty = reader.GetInt32(difficultyColumn);
				int star_num = reader.GetInt32(star_numColumn);
				int star_cop = reader.GetInt32(star_copColumn);
				int cop_item1 = reader.GetInt32(cop_item1Column);
				int cop_num1 = reader.GetInt32(cop_num1Column);
				int cop_item2 = reader.GetInt32(cop_item2Column);
				int cop_num2 = reader.GetInt32(cop_num2Column);
				int cop_item3 = reader.GetInt32(cop_item3Column);
				int cop_num3 = reader.GetInt32(cop_num3Column);
				int cop_item4 = reader.GetInt32(cop_item4Column);
				int cop_num4 = reader.GetInt32(cop_num4Column);
				int star_sil = reader.GetInt32(star_silColumn);
				int sil_item1 = reader.GetInt32(sil_item1Column);
				int sil_num1 = reader.GetInt32(sil_num1Column);
				int sil_item2 = reader.GetInt32(sil_item2Column);
				int sil_num2 = reader.GetInt32(sil_num2Column);
				int sil_item3 = reader.GetInt32(sil_item3Column);
				int sil_num3 = reader.GetInt32(sil_num3Column);
				int sil_item4 = reader.GetInt32(sil_item4Column);
				int sil_num4 = reader.GetInt32(sil_num4Column);
				int star_gold = reader.GetInt32(star_goldColumn);
				int gold_item1 = reader.GetInt32(gold_item1Column);
				int gold_num1 = reader.GetInt32(gold_num1Column);
				int gold_item2 = reader.GetInt32(gold_item2Column);
				int gold_num2 = reader.GetInt32(gold_num2Column);
				int gold_item3 = reader.GetInt32(gold_item3Column);
				int gold_num3 = reader.GetInt32(gold_num3Column);
				int gold_item4 = reader.GetInt32(gold_item4Column);
				int gold_num4 = reader.GetInt32(gold_num4Column);
		    	map_reward_info_data data = new map_reward_info_data(id ,map_id ,difficulty ,star_num ,star_cop ,cop_item1 ,cop_num1 ,cop_item2 ,cop_num2 ,cop_item3 ,cop_num3 ,cop_item4 ,cop_num4 ,star_sil ,sil_item1 ,sil_num1 ,sil_item2 ,sil_num2 ,sil_item3 ,sil_num3 ,sil_item4 ,sil_num4 ,star_gold ,gold_item1 ,gold_num1 ,gold_item2 ,gold_num2 ,gold_item3 ,gold_num3 ,gold_item4 ,gold_num4 );
				// Unlike readData, there is no ContainsKey check, so a repeated id in the table
				// throws from Add and stops the load with part of the rows cached.
				dataMap.Add(id, data);
				// The same object goes into both collections, keeping GetDataById and the scans
				// consistent with each other.
				dataList.Add(data);
		    }

		    // 关闭数据库连接
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		// 数据卸载 清除所有数据
		public static void UnLoadAllData() {
			// Both collections are emptied together so that dataMap and dataList never disagree
			// about which rows are cached.
			dataMap.Clear();
			dataList.Clear();
		}

		// 截取列表指定索引范围内的列表 start index从1开始的索引
		private static List<map_reward_info_data> GetListByIndex(List<map_reward_info_data> list, int star, int count) {
			if (null == list) {
				return null;
			}

			List<map_reward_info_data> returnList = new List<map_reward_info_data>();
			int cur = 0;
			int cursor = star - 1;
			while (cur < count) {
				// Running past the end is not an error; whatever was collected so far is returned,
				// which may be an empty list.
				if (list.Count <= cursor) {
					return returnList;
				}
				returnList.Add(list[cursor]);
				++cur;
				++cursor;
			}
			return returnList;
		}
		
		// 列表排序（升序）
		private static int AscSort(map_reward_info_data one, map_reward_info_data two) {
			if (null == sortField) {
				return 1;
			}
			
			object oneValue = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string)) {
				// The second value is passed as an object to CompareTo, which compares it with the
				// first as long as its runtime type matches the field type.
				return oneValue.ToString().CompareTo(sortField.GetValue(two));
			} 
			else if (sortField.FieldType == typeof(float)) {
				return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			} 
			else if (sortField.FieldType == typeof(int)) {
				return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		
		// 列表排序（降序）
		private static int DescSort(map_reward_info_data one, map_reward_info_data two) {
			if (null == sortField) {
				return 1;
			}
			
			// Stays 0 for a field type that none of the branches handle, so such fields compare as
			// equal instead of returning 1 as AscSort does.
			int isHere = 0;
			object oneValue = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string)) {
				isHere = oneValue.ToString().CompareTo(sortField.GetValue(two));
			} 
			else if (sortField.FieldType == typeof(float)) {
				isHere = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			} 
			else if (sortField.FieldType == typeof(int)) {
				isHere = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			
			// Maps any positive result to -1 and any negative one to 1, inverting the ascending
			// order whatever the magnitude CompareTo returned.
			if (isHere > 0) {
				return -1;
			} else if (isHere < 0) {
				return 1;
			} else {
				return 0;
			}
		}
		
		// int比较
		private static bool IntJudge(int value, string op, int parvalue) 
		{
			bool isMatch = false;
			// Operators are compared as exact strings, so spacing or other spellings fall through
			// to false.
			if ("=" == op) {
				isMatch = (value == parvalue);
			} else if (">" == op) {
				isMatch = (value > parvalue);
			} else if (">=" == op) {
				isMatch = (value >= parvalue);
			} else if ("<" == op) {
				isMatch = (value < parvalue);
			} else if ("<=" == op) {
				isMatch = (value <= parvalue);
			} else if ("<>" == op || "!=" == op) {
				isMatch = !(value == parvalue);
			}
			
			return isMatch;
		}
			
		// float比较
		private static bool FloatJudge(float value, string op, float parvalue) 
		{
			bool isMatch = false;
			if ("=" == op) {
				// float.Epsilon is the smallest positive float, so a difference below it means the
				// values are exactly equal; 0.1f and 0.1000001f do not match here.
				isMatch = (Math.Abs(value - parvalue) < float.Epsilon);
			} else if (">" == op) {
				isMatch = (value > parvalue);
			} else if (">=" == op) {
				isMatch = (value >= parvalue);
			} else if ("<" == op) {
				isMatch = (value < parvalue);
			} else if ("<=" == op) {
				isMatch = (value <= parvalue);
			} else if ("<>" == op || "!=" == op) {
				// The reverse of the equality test above: any nonzero difference counts as not
				// equal.
				isMatch = (Math.Abs(value - parvalue) > float.Epsilon);
			}
			
			return isMatch;
		}
		
		// string比较
		private static bool StringJudge(string value, string op, string parvalue) 
		{
			bool isMatch = false;
			if ("=" == op) {
				// The == operator on strings compares their contents ordinally and
				// case-sensitively, so "Gold" and "gold" differ.
				isMatch = (value == parvalue);
			} else if ("<>" == op || "!=" == op) {
				isMatch = (value != parvalue);
			}
			
			return isMatch;
		}
	}
}
