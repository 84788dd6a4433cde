/*
 * Holds the map_info table of the static database in memory and answers lookups and filtered
 * queries over it. LoadAllData clears the two static caches, reads each row into a map_info_data
 * object, and stores it both in dataMap by id and in dataList in reading order; GetDataById reads
 * dataMap, and the query methods filter dataList. A filter is three parallel arrays of column
 * name, operator and value, compared as ints and joined by AND. Sorting by one column happens in
 * memory through the reflected field in the shared sortField, while sorting by several columns
 * goes back to the database and merges any new rows into the caches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	public class map_info
	{
		/// <summary>
		/// One row of the table; every column is an Int32, so the int branches of IntJudge and the
		/// sort comparers cover all of its fields.
		/// </summary>
		public class map_info_data
		{    /// <summary>
			/// id
			/// </summary>
			public System.Int32 id;
			/// <summary>
			/// 静态数据_地图类型
			/// </summary>
			public System.Int32 map_id;
			/// <summary>
			/// 难度表
			/// </summary>
			public System.Int32 difficulty;
			/// <summary>
			/// 名字
			/// </summary>
			public System.Int32 map_name;
			/// <summary>
			/// 等级限制
			/// </summary>
			public System.Int32 level_limit;
			/// <summary>
			/// 地图资源id
			/// </summary>
			public System.Int32 map_res_id;
			public map_info_data()
			{
				
			}
			/// <summary>
			/// Arguments follow the column order that readData and LoadAllData read.
			/// </summary>
			public map_info_data(  System.Int32 id
			,  System.Int32 map_id
			,  System.Int32 difficulty
			,  System.Int32 map_name
			,  System.Int32 level_limit
			,  System.Int32 map_res_id
			)
			{
				 this.id = id;
				 this.map_id = map_id;
				 this.difficulty = difficulty;
				 this.map_name = map_name;
				 this.level_limit = level_limit;
				 this.map_res_id = map_res_id;
			}
		}		private const string tableName = "map_info";
		/// <summary>
		/// Keyed by id and kept sorted by key; SortedList.Add throws on a repeated key, so each id
		/// can appear once.
		/// </summary>
		public static SortedList<System.Int32, map_info_data> dataMap = new SortedList<System.Int32, map_info_data>();
		/// <summary>
		/// After LoadAllData it holds the same objects as dataMap, in the order the reader returned
		/// them; the in-memory queries scan this list, so their results follow that order.
		/// </summary>
		public static List<map_info_data> dataList = new List<map_info_data>();
		public static int GetDataCount()
		{
			return dataList.Count;
		}
		/// <summary>
		/// The null returned when nothing is loaded becomes a count of 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<map_info_data> list = GetDataByQuery(col, op, value);
			if (null == list) return 0;
			return list.Count;
		}
		public static map_info_data GetDataById(System.Int32 id)
		{
			// Gives null for an id that is not cached, including every id before LoadAllData has
			// run.
			if (! dataMap.ContainsKey(id)) return null;
			return dataMap[id];
		}
	    /// <summary>
	    /// Turns the reader's rows into new objects, returned in reader order, and adds to the
	    /// caches any id they lack. Column ordinals are looked up once before the loop. The static
	    /// database is closed afterwards, so the reader is finished once this returns.
	    /// </summary>
	    private static List<map_info_data> readData(SqliteDataReader reader)
		{
			List<map_info_data> list = new List<map_info_data>();
			int indexId = reader.GetOrdinal("id");
			int indexMap_id = reader.GetOrdinal("map_id");
			int indexDifficulty = reader.GetOrdinal("difficulty");
			int indexMap_name = reader.GetOrdinal("map_name");
			int indexLevel_limit = reader.GetOrdinal("level_limit");
			int indexMap_res_id = reader.GetOrdinal("map_res_id");
			while(reader.Read())
			{
				System.Int32 valueId = reader.GetInt32(indexId);
				System.Int32 valueMap_id = reader.GetInt32(indexMap_id);
				System.Int32 valueDifficulty = reader.GetInt32(indexDifficulty);
				System.Int32 valueMap_name = reader.GetInt32(indexMap_name);
				System.Int32 valueLevel_limit = reader.GetInt32(indexLevel_limit);
				System.Int32 valueMap_res_id = reader.GetInt32(indexMap_res_id);
				map_info_data data = new map_info_data(
					 valueId
					,valueMap_id
					,valueDifficulty
					,valueMap_name
					,valueLevel_limit
					,valueMap_res_id
				);
				// An id that is already cached keeps its existing object; Contains compares
				// references here, so that cached object is appended to dataList only once.
				if (! dataMap.ContainsKey(valueId))
				{
					dataMap.Add(valueId, data);
				}
				if (!dataList.Contains(dataMap[valueId]))
				{
					dataList.Add(dataMap[valueId]);
				}
				// The returned list holds the freshly built object, which for an id already cached
				// is a different instance from the one in dataMap.
				list.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		/// <summary>
		/// Returns the first row, in dataList order, that passes every condition, or null if none
		/// does or nothing is loaded.
		/// </summary>
		public static map_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			float[] fParValues = new float[value.Length];
			int[] iParValues = new int[value.Length];
			// Each value is parsed as an int; a value that is not an integer, such as "2.5",
			// leaves 0, so its condition compares against 0.
			for( int i=0, length=value.Length; i<length; i++)
			{
				float.TryParse(value[i], out fParValues[i]);
				int.TryParse(value[i], out iParValues[i]);
			}
			bool juge = true;
			for(int j=0, length=dataList.Count; j<length; j++)
			{
				juge = true;
				// Conditions are joined by AND and checking stops at the first false one; a column
				// name not listed below leaves juge unchanged, so that condition passes. Example:
				// col {"difficulty","level_limit"}, op {"=","<="}, value {"2","30"} matches a row
				// with difficulty 2 and level_limit 25.
				for(int i=0; i< col.Length; i++)
				{
					string sColumn = col[i];
					if ("id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].id, op[i], iParValues[i]);
					}
					else if ("map_id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_id, op[i], iParValues[i]);
					}
					else if ("difficulty" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].difficulty, op[i], iParValues[i]);
					}
					else if ("map_name" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_name, op[i], iParValues[i]);
					}
					else if ("level_limit" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].level_limit, op[i], iParValues[i]);
					}
					else if ("map_res_id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_res_id, op[i], iParValues[i]);
					}
					if (! juge)
					{
						break;
					}
				}
				if (juge)
				{
					return dataList[j];
				}
			}
			return null;
		}
		/// <summary>
		/// Same filter as GetFirstDataByQuery but collects every match: an empty list when none
		/// match, null when nothing is loaded. col, op and value are read by the same index, so op
		/// and value need at least as many entries as col.
		/// </summary>
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			float[] fParValues = new float[value.Length];
			int[] iParValues = new int[value.Length];
			for( int i=0, length=value.Length; i<length; i++)
			{
				float.TryParse(value[i], out fParValues[i]);
				int.TryParse(value[i], out iParValues[i]);
			}
			List<map_info_data> listResult = new List<map_info_data>();
			bool juge = true;
			for(int j=0, length=dataList.Count; j<length; j++)
			{
				juge = true;
				for(int i=0; i< col.Length; i++)
				{
					string sColumn = col[i];
					if ("id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].id, op[i], iParValues[i]);
					}
					else if ("map_id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_id, op[i], iParValues[i]);
					}
					else if ("difficulty" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].difficulty, op[i], iParValues[i]);
					}
					else if ("map_name" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_name, op[i], iParValues[i]);
					}
					else if ("level_limit" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].level_limit, op[i], iParValues[i]);
					}
					else if ("map_res_id" == sColumn)
					{
						juge = juge && IntJudge(dataList[j].map_res_id, op[i], iParValues[i]);
					}
					if (! juge)
					{
						break;
					}
				}
				if (juge)
				{
					listResult.Add(dataList[j]);
				}
			}
			return listResult;
		}
		/// <summary>
		/// With two or more order columns, the whole query goes to the database and its rows come
		/// back through readData; with one, the in-memory result is sorted here. orderItem[0] and
		/// orderOp[0] are read, so both arrays need at least one entry.
		/// </summary>
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader;
			if (orderItem.Length > 1)
			{
				reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			else
			{
				List<map_info_data> listResult = GetDataByQuery(col, op, value);
				if (null == listResult) return null;
				string sSort = orderItem[0];
				string sOp = orderOp[0];
				// sortField is static and read by AscSort and DescSort, so it is set just before
				// Sort; GetField gives null for a name that is not a public field, and the
				// comparers then return 1.
				sortField = typeof (map_info_data).GetField(sSort);
				// Compared after ToUpper, so "asc" also sorts ascending; any other operator string
				// sorts descending.
				if ("ASC" == sOp.ToUpper())
				{
					listResult.Sort(AscSort);
				}
				else
				{
					listResult.Sort(DescSort);
				}
				return listResult;
			}
		}
		/// <summary>
		/// start is 1-based and counts positions in the filtered list.
		/// </summary>
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		/// <summary>
		/// The items dictionary is not read; this overload and the three below forward to the
		/// matching overload without it.
		/// </summary>
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value,start, count);
		}
		public static List<map_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		/// <summary>
		/// Must run before the in-memory queries, which return null while dataList is empty.
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first lets a reload run without dataMap.Add meeting ids from the previous
			// load.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int indexId = reader.GetOrdinal("id");
			int indexMap_id = reader.GetOrdinal("map_id");
			int indexDifficulty = reader.GetOrdinal("difficulty");
			int indexMap_name = reader.GetOrdinal("map_name");
			int indexLevel_limit = reader.GetOrdinal("level_limit");
			int indexMap_res_id = reader.GetOrdinal("map_res_id");
			while(reader.Read())
			{
				System.Int32 valueId = reader.GetInt32(indexId);
				System.Int32 valueMap_id = reader.GetInt32(indexMap_id);
				System.Int32 valueDifficulty = reader.GetInt32(indexDifficulty);
				System.Int32 valueMap_name = reader.GetInt32(indexMap_name);
				System.Int32 valueLevel_limit = reader.GetInt32(indexLevel_limit);
				System.Int32 valueMap_res_id = reader.GetInt32(indexMap_res_id);
				map_info_data data = new map_info_data(
					 valueId
					,valueMap_id
					,valueDifficulty
					,valueMap_name
					,valueLevel_limit
					,valueMap_res_id
				);
				// A repeated id within the table still makes this Add throw, leaving the caches
				// partly filled.
				dataMap.Add(valueId, data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
		/// <summary>
		/// Copies up to count items starting at the 1-based position star; length is the list index
		/// and i the number copied. Example: with 5 items, star 4 and count 3 copy indexes 3 and 4,
		/// then return two items once the index reaches Count.
		/// </summary>
		private static List<map_info_data> GetListByIndex(List<map_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}
			List<map_info_data> listResult = new List<map_info_data>();
			for( int i=0, length=star-1; i<count; length++)
			{
				if (list.Count <= length) return listResult;
				listResult.Add(list[length]);
				i++;
			}
			return listResult;
		}
		/// <summary>
		/// Compares two rows by the field in sortField; all map_info_data fields are int, so the
		/// int branch runs, comparing the first row's value with the second row's boxed value.
		/// </summary>
		private static int AscSort(map_info_data one, map_info_data two)
		{
			if (null == sortField) return 1;
			object value = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				return value.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
			}
			else return 1;
		}
		/// <summary>
		/// Runs the same comparison as AscSort and then flips its sign, so larger values come
		/// first.
		/// </summary>
		private static int DescSort(map_info_data one, map_info_data two)
		{
			if (null == sortField) return 1;
			int result = 0;
			object value = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				result = value.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
			}
			if (result > 0) return -1;
			if (result < 0) return 1;
			return 0;
		}
		/// <summary>
		/// Handles =, &gt;, &gt;=, &lt;, &lt;= and both &lt;&gt; and != for inequality; any other
		/// operator string gives false, so a condition with an unknown operator never matches.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else if (">" == op )
			{
				result = (value > parvalue);
			}
			else if (">=" == op )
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
		/// <summary>
		/// Same operators as IntJudge; = and != test whether the difference lies below or above
		/// float.Epsilon.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (Math.Abs(value - parvalue) < float.Epsilon);
			}
			else if (">" == op )
			{
				result = (value > parvalue);
			}
			else if (">=" == op )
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
				result = (Math.Abs(value - parvalue) > float.Epsilon);
			}
			return result;
		}
		/// <summary>
		/// Only equality and inequality are handled; ordering operators give false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool result = false;
			if ("=" == op )
			{
				result = (value == parvalue);
			}
			if ("<>" == op || "!=" == op)
			{
				result = (value != parvalue);
			}
			return result;
		}
		/// <summary>
		/// Keeps the last field chosen for an in-memory sort between calls.
		/// </summary>
		private static FieldInfo sortField;
	}
}
