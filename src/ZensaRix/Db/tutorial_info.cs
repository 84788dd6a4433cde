/*
 * Caches the rows of the SQLite table named by tableName as tutorial_info_data objects and answers
 * lookups by id, filtered queries, sorted queries and paged queries from that cache. LoadAllData
 * clears both static collections and refills them from one full-table read, and the in-memory
 * filters walk dataList in that read order. Calls made before LoadAllData find an empty cache, so
 * they return null or 0. A query ordered on more than one column goes to staticDBA.SelectWhere,
 * and any ids it reads that are not yet cached are added to the cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using System.Reflection;

namespace ZensaRix.Db
{
	/// <summary>
	/// 训练场表
	/// </summary>
	public class tutorial_info {

		/// <summary>
		/// Names the table for both the full-table read and the SelectWhere path of the ordered
		/// query.
		/// </summary>
		private const string tableName = "tutorial_info";
		/// <summary>
		/// Keyed by id for GetDataById; it holds the same instances as dataList, because both are
		/// filled from the one object built per row.
		/// </summary>
		public static SortedList<int, tutorial_info_data> dataMap = new SortedList<int, tutorial_info_data>();
		/// <summary>
		/// Keeps read order, which decides which row GetFirstDataByQuery returns and the order of
		/// unsorted results.
		/// </summary>
		public static List<tutorial_info_data> dataList = new List<tutorial_info_data>();

		/// <summary>
		/// One table row; all three columns are int, so every filter goes through IntJudge and
		/// every sort through the int branch of the comparers.
		/// </summary>
		public class tutorial_info_data {
			/// <summary>
			/// 训练场步骤ID
			/// </summary>
			public int id;
			/// <summary>
			/// 引导指向控件
			/// </summary>
			public int feature_id;
			/// <summary>
			/// 步骤描述
			/// </summary>
			public int desc;
			public tutorial_info_data() {
			}

			public tutorial_info_data(int id, int feature_id, int desc) {
				this.id = id;
				this.feature_id = feature_id;
				this.desc = desc;
			}
		}

		/// <summary>
		/// Counts only cached rows, so this is 0 until LoadAllData has run.
		/// </summary>
		public static int GetDataCount() {
			return dataList.Count;
		}

		/// <summary>
		/// The filter returns null on an empty cache, and that case is reported here as 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			List<tutorial_info_data> list = GetDataByQuery(col, op, value);
			if (list == null) {
				return 0;
			} else {
				return list.Count;
			}
		}
		
		/// <summary>
		/// Checks ContainsKey first, so an id that is not cached returns null rather than throwing
		/// from the indexer.
		/// </summary>
		public static tutorial_info_data GetDataById(int id) {
			if (!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Builds a new object for each row of a query result and returns those objects, adding to
		/// dataMap and dataList only the rows whose id is not yet cached. The returned entries can
		/// therefore differ by reference from the cached ones with the same id.
		/// </summary>
		private static List<tutorial_info_data> readData(SqliteDataReader reader) {
			List<tutorial_info_data> datas = new List<tutorial_info_data>();
			int _idIndex = reader.GetOrdinal("id");
			int _feature_idIndex = reader.GetOrdinal("feature_id");
			int _descIndex = reader.GetOrdinal("desc");

			while (reader.Read()) {
				int _id = reader.GetInt32(_idIndex);
				int _feature_id = reader.GetInt32(_feature_idIndex);
				int _desc = reader.GetInt32(_descIndex);

				tutorial_info_data data = new tutorial_info_data(_id, _feature_id, _desc);
				
				if (!dataMap.ContainsKey(_id)) {
					dataMap.Add(_id, data);
				}
				// Contains compares references, and each row here is a new object, so the check
				// uses the object cached under this id, and a re-read row whose id is already
				// cached is not appended again.
				if (!dataList.Contains(dataMap[_id])) {
					dataList.Add(dataMap[_id]);
				}
				datas.Add(data);
			}
			// Closes the shared staticDBA after the reader is drained, so the reader is not read
			// again afterwards.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return datas;
		}

		/// <summary>
		/// Returns the first cached row that meets every condition, or null when none does or the
		/// cache is empty. col, op and value are parallel arrays read at the same index j. A column
		/// name that matches no branch leaves condition unchanged and so filters nothing, and an
		/// empty col returns the first row.
		/// </summary>
		public static tutorial_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
			if (dataList == null || 0 >= dataList.Count) return null;
			
			//数值类型参数预处理
			float[] flovalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for (int i = 0; i < value.Length; i++) {
				float.TryParse(value[i], out flovalue[i]);
				// TryParse writes 0 when parsing fails, so a value that is not an int compares as
				// 0.
				int.TryParse(value[i], out intvalue[i]);
			}
			
			bool condition = true;
			//遍历列条件
			for (int i = 0; i < dataList.Count; i++) {
				condition = true;
				for (int j = 0; j < col.Length; j++) {
					string it = col[j];
					if ("id" == it) {
						condition = condition && IntJudge(dataList[i].id, op[j], intvalue[j]);
					} else if ("feature_id" == it) {
						condition = condition && IntJudge(dataList[i].feature_id, op[j], intvalue[j]);
					} else if ("desc" == it) {
						condition = condition && IntJudge(dataList[i].desc, op[j], intvalue[j]);
					}
					
					// Conditions are joined by AND, so checking stops at the first one that fails.
					if (!condition) break;
				}
				
				// Returns at the first match, so later rows are never examined.
				if (condition) return dataList[i];
			}
			
			return null;
		}
		
		/// <summary>
		/// Uses the same matching rules as GetFirstDataByQuery but collects every match in dataList
		/// order. It returns an empty list when nothing matches and null only when the cache is
		/// empty.
		/// </summary>
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			if (dataList == null || 0 >= dataList.Count) return null;
			//数值类型参数预处理
			float[] flovalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for (int i = 0; i < value.Length; i++) {
				float.TryParse(value[i], out flovalue[i]);
				int.TryParse(value[i], out intvalue[i]);
			}

			List<tutorial_info_data> list = new List<tutorial_info_data>();
			bool condition = true;
			//遍历列条件
			for (int i = 0; i < dataList.Count; i++) {
				condition = true;
				for (int j = 0; j < col.Length; j++) {
					string it = col[j];
					if ("id" == it) {
						condition = condition && IntJudge(dataList[i].id, op[j], intvalue[j]);
					} else if ("feature_id" == it) {
						condition = condition && IntJudge(dataList[i].feature_id, op[j], intvalue[j]);
					} else if ("desc" == it) {
						condition = condition && IntJudge(dataList[i].desc, op[j], intvalue[j]);
					}
					
					if (!condition) break;
				}
				
				if (condition) list.Add(dataList[i]);
			}

			return list;
		}
		
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			//判断是否需要排序
			if (orderItem.Length > 1) {
				// Two or more order columns pass the conditions and ordering to
				// staticDBA.SelectWhere and read the rows through readData, which works even with
				// an empty cache. A single order column filters the cache and sorts the result in
				// memory.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.
					SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			} else {
				List<tutorial_info_data> list = GetDataByQuery(col, op, value);
				if (null == list) return null;
				string _orderItem = orderItem[0];
				string _orderOp = orderOp[0];
				// AscSort and DescSort read the static sortField, so it must be set before Sort
				// runs. GetField returns null for a name that is not a public field of
				// tutorial_info_data, and the comparers then return 1.
				sortField = typeof(tutorial_info_data).GetField(_orderItem);
				// The order word is upper-cased first, so "asc" also sorts ascending; any other
				// word sorts descending.
				if ("ASC" == _orderOp.ToUpper()) {
					list.Sort(AscSort);
				} else {
					list.Sort(DescSort);
				}
				return list;
			}
		}

		//带分页的查询接口 start: 从1开始
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		
		/// <summary>
		/// Forwards to the three-array filter and returns its result unchanged.
		/// </summary>
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value);
		}
		
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, start, count);
		}
		
		public static List<tutorial_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears the cache first, so a reload replaces rows instead of appending them.
		/// SortedList.Add throws on a repeated key, so a duplicate id in the table ends the load
		/// with an exception.
		/// </summary>
		public static void LoadAllData() {
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int _idIndex = reader.GetOrdinal("id");
			int _feature_idIndex = reader.GetOrdinal("feature_id");
			int _descIndex = reader.GetOrdinal("desc");

			while (reader.Read()) {
				int _id = reader.GetInt32(_idIndex);
				int _feature_id = reader.GetInt32(_feature_idIndex);
				int _desc = reader.GetInt32(_descIndex);

				tutorial_info_data data = new tutorial_info_data(_id, _feature_id, _desc);

				dataMap.Add(_id, data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData() {
			dataMap.Clear();
			dataList.Clear();
		}
		
		/// <summary>
		/// Copies up to count items starting at the 1-based position star and returns early when
		/// the list runs out. For example, star 4 with count 3 over five items yields items 4 and
		/// 5, and a count of 0 or less yields an empty list.
		/// </summary>
		private static List<tutorial_info_data> GetListByIndex(List<tutorial_info_data> list, int star, int count) {
			if (null == list) return null;
			List<tutorial_info_data> returnList = new List<tutorial_info_data>();
			int i = 0;
			int index = star - 1;
			while (i < count) {
				if (list.Count <= index) return returnList;
				returnList.Add(list[index]);
				++i;
				++index;
			}
			return returnList;
		}

		//排序相关
		private static FieldInfo sortField;
		//升序
		private static int AscSort(tutorial_info_data one, tutorial_info_data two) {
			// Chooses the comparison from the declared type of sortField; every field here is int,
			// so the int branch is the one reached.
			if (null == sortField) return 1;
			object _value = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType) {
				return (_value.ToString()).CompareTo((string)sortField.GetValue(two));
			} else if (typeof(float) == sortField.FieldType) {
				return ((float)_value).CompareTo((float)sortField.GetValue(two));
			} else if (typeof(int) == sortField.FieldType) {
				return ((int)_value).CompareTo((int)sortField.GetValue(two));
			}
			return 1;
		}
		//降序
		private static int DescSort(tutorial_info_data one, tutorial_info_data two) {
			// Computes the ascending comparison and flips its sign. With 7 against 3 the raw
			// result is positive, the method returns -1, and the row holding 7 comes first.
			if (null == sortField) return 1;
			int _result = 0;
			object _value = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType) {
				_result = (_value.ToString()).CompareTo((string)sortField.GetValue(two));
			} else if (typeof(float) == sortField.FieldType) {
				_result = ((float)_value).CompareTo((float)sortField.GetValue(two));
			} else if (typeof(int) == sortField.FieldType) {
				_result = ((int)_value).CompareTo((int)sortField.GetValue(two));
			}
			if (_result > 0) {
				return -1;
			} else if(_result < 0) {
				return 1;
			} else {
				return 0;
			}
		}
		
		//整形比较判断
		private static bool IntJudge(int value, string op, int parvalue) {
			// Evaluates one of the accepted operator strings, where "<>" and "!=" both mean not
			// equal. Any other string yields false and excludes the row. For example, 5 against 5
			// passes ">=" but fails ">".
			bool condition = false;
			if ("=" == op) {
				condition = value == parvalue;
			} else if (">" == op) {
				condition = value > parvalue;
			} else if (">=" == op) {
				condition = value >= parvalue;
			} else if ("<" == op) {
				condition = value < parvalue;
			} else if ("<=" == op) {
				condition = value <= parvalue;
			} else if ("<>" == op || "!=" == op) {
				condition = value != parvalue;
			}
			return condition;
		}
		
		//单精度浮点比较判断
		private static bool FloatJudge(float value, string op, float parvalue) {
			// "=" holds only when the difference is exactly zero, because float.Epsilon is the
			// smallest positive float.
			bool condition = false;
			if ("=" == op) {
				condition = Math.Abs(value - parvalue) < float.Epsilon;
			} else if (">" == op) {
				condition = value > parvalue;
			} else if (">=" == op) {
				condition = value >= parvalue;
			} else if ("<" == op) {
				condition = value < parvalue;
			} else if ("<=" == op) {
				condition = value <= parvalue;
			} else if ("<>" == op || "!=" == op) {
				condition = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return condition;
		}
		
		//字符串比较判断
		private static bool StringJudge(string value, string op, string parvalue) {
			// Handles only equality and inequality; ordering operators return false.
			bool condition = false;
			if ("=" == op) {
				condition = value == parvalue;
			} else if ("<>" == op || "!=" == op) {
				condition = value != parvalue;
			}
			return condition;
		}

	}
}
