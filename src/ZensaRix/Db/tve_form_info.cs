/*
 * Holds an in-memory copy of the SQLite table named by tableName as tve_form_info_data rows of
 * sixteen int columns. It answers lookups by id, filtered queries, sorted queries and 1-based
 * paged queries from that copy. LoadAllData must run first: it clears dataMap and dataList and
 * refills both from one full-table read, and the filters walk dataList in that order. A query
 * ordered on more than one column is passed to staticDBA.SelectWhere, and its unseen ids are
 * merged into the copy. The single-column sort hands the chosen field to the comparers through the
 * static sortField.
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
	/// All members are static, so every caller shares one cache, and loading or unloading from one
	/// place changes what every other query sees.
	/// </summary>
	public class tve_form_info {

		/// <summary>
		/// Used both by the full-table read in LoadAllData and by the SelectWhere path of the
		/// ordered query.
		/// </summary>
		private const string tableName = "tve_form_info";
		/// <summary>
		/// Lookup by id for GetDataById; it holds the same instances as dataList, because both are
		/// filled from the one object built per row.
		/// </summary>
		public static SortedList<int, tve_form_info_data> dataMap = new SortedList<int, tve_form_info_data>();
		/// <summary>
		/// Keeps read order, which decides which row GetFirstDataByQuery returns and the order of
		/// unsorted query results.
		/// </summary>
		public static List<tve_form_info_data> dataList = new List<tve_form_info_data>();

		/// <summary>
		/// One table row; every column, positions included, is stored as an int, so every filter
		/// goes through IntJudge and every sort through the int branch of the comparers.
		/// </summary>
		public class tve_form_info_data {
			/// <summary>
			/// 流水号
			/// </summary>
			public int id;
			/// <summary>
			/// 关卡id
			/// </summary>
			public int level_id;
			/// <summary>
			/// 英雄类型
			/// </summary>
			public int hero_id;
			/// <summary>
			/// 卡牌id
			/// </summary>
			public int card_id;
			/// <summary>
			/// 卡牌花色
			/// </summary>
			public int suits;
			/// <summary>
			/// 数量
			/// </summary>
			public int num;
			/// <summary>
			/// 等级
			/// </summary>
			public int level;
			/// <summary>
			/// 品质
			/// </summary>
			public int quality;
			/// <summary>
			/// 品阶
			/// </summary>
			public int grade;
			/// <summary>
			/// 星级
			/// </summary>
			public int star;
			/// <summary>
			/// 显示类型
			/// </summary>
			public int show_type;
			/// <summary>
			/// 卡牌状态
			/// </summary>
			public int status;
			/// <summary>
			/// 出场波次
			/// </summary>
			public int wave;
			/// <summary>
			/// 释放技能的顺序
			/// </summary>
			public int skill_order;
			/// <summary>
			/// 站位x
			/// </summary>
			public int pos_x;
			/// <summary>
			/// 站位z
			/// </summary>
			public int pos_z;
			/// <summary>
			/// Leaves every field at its default of 0.
			/// </summary>
			public tve_form_info_data() {
			}

			/// <summary>
			/// Arguments follow the order used by readData and LoadAllData. All sixteen parameters
			/// share one type, so swapping two at a call site would still compile and silently
			/// store values in the wrong fields.
			/// </summary>
			public tve_form_info_data(int id, int level_id, int hero_id, int card_id, int suits, int num, int level, int quality, int grade, int star, int show_type, int status, int wave, int skill_order, int pos_x, int pos_z) {
				this.id = id;
				this.level_id = level_id;
				this.hero_id = hero_id;
				this.card_id = card_id;
				this.suits = suits;
				this.num = num;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.show_type = show_type;
				this.status = status;
				this.wave = wave;
				this.skill_order = skill_order;
				this.pos_x = pos_x;
				this.pos_z = pos_z;
			}
		}

		/// <summary>
		/// Counts only cached rows. It is 0 before LoadAllData, and rows merged in by multi-column
		/// ordered queries raise it.
		/// </summary>
		public static int GetDataCount() {
			return dataList.Count;
		}

		/// <summary>
		/// Runs the full filter and counts its result; an empty cache gives null there and 0 here.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			List<tve_form_info_data> list = GetDataByQuery(col, op, value);
			if (list == null) {
				return 0;
			} else {
				return list.Count;
			}
		}
		
		/// <summary>
		/// Checks ContainsKey first, so a missing id returns null instead of the
		/// KeyNotFoundException the indexer would raise.
		/// </summary>
		public static tve_form_info_data GetDataById(int id) {
			if (!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Builds a new row object for each record of a query result. Column positions are looked
		/// up by name once before the loop, so a result lacking any of the sixteen columns fails in
		/// GetOrdinal before any row is read. Rows with ids not yet cached also join dataMap and
		/// dataList.
		/// </summary>
		private static List<tve_form_info_data> readData(SqliteDataReader reader) {
			List<tve_form_info_data> datas = new List<tve_form_info_data>();
			int _idIndex = reader.GetOrdinal("id");
			int _level_idIndex = reader.GetOrdinal("level_id");
			int _hero_idIndex = reader.GetOrdinal("hero_id");
			int _card_idIndex = reader.GetOrdinal("card_id");
			int _suitsIndex = reader.GetOrdinal("suits");
			int _numIndex = reader.GetOrdinal("num");
			int _levelIndex = reader.GetOrdinal("level");
			int _qualityIndex = reader.GetOrdinal("quality");
			int _gradeIndex = reader.GetOrdinal("grade");
			int _starIndex = reader.GetOrdinal("star");
			int _show_typeIndex = reader.GetOrdinal("show_type");
			int _statusIndex = reader.GetOrdinal("status");
			int _waveIndex = reader.GetOrdinal("wave");
			int _skill_orderIndex = reader.GetOrdinal("skill_order");
			int _pos_xIndex = reader.GetOrdinal("pos_x");
			int _pos_zIndex = reader.GetOrdinal("pos_z");

			while (reader.Read()) {
				int _id = reader.GetInt32(_idIndex);
				int _level_id = reader.GetInt32(_level_idIndex);
				int _hero_id = reader.GetInt32(_hero_idIndex);
				int _card_id = reader.GetInt32(_card_idIndex);
				int _suits = reader.GetInt32(_suitsIndex);
				int _num = reader.GetInt32(_numIndex);
				int _level = reader.GetInt32(_levelIndex);
				int _quality = reader.GetInt32(_qualityIndex);
				int _grade = reader.GetInt32(_gradeIndex);
				int _star = reader.GetInt32(_starIndex);
				int _show_type = reader.GetInt32(_show_typeIndex);
				int _status = reader.GetInt32(_statusIndex);
				int _wave = reader.GetInt32(_waveIndex);
				int _skill_order = reader.GetInt32(_skill_orderIndex);
				int _pos_x = reader.GetInt32(_pos_xIndex);
				int _pos_z = reader.GetInt32(_pos_zIndex);

				tve_form_info_data data = new tve_form_info_data(_id, _level_id, _hero_id, _card_id, _suits, _num, _level, _quality, _grade, _star, _show_type, _status, _wave, _skill_order, _pos_x, _pos_z);
				
				if (!dataMap.ContainsKey(_id)) {
					dataMap.Add(_id, data);
				}
				// Contains compares references, and each row is newly built, so the check uses the
				// row cached under this id. Rows re-read by repeated sorted queries are not
				// appended again.
				if (!dataList.Contains(dataMap[_id])) {
					dataList.Add(dataMap[_id]);
				}
				// The returned list holds this new object even when the id was already cached, so
				// its entries can differ by reference from those in dataMap.
				datas.Add(data);
			}
			// Closes the shared staticDBA after the last row, so the caller gets only the list and
			// never the reader.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return datas;
		}

		/// <summary>
		/// Finds the first cached row that satisfies every condition. col, op and value are
		/// parallel arrays, so condition j applies op[j] and value[j] to column col[j]. An
		/// unrecognized column name leaves condition as it was and filters nothing, and an empty
		/// col matches the first row. For example, col {"level_id","wave"}, op {"=","&gt;="} and
		/// value {"3","2"} return the first row with level_id 3 and wave of at least 2.
		/// </summary>
		public static tve_form_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
			if (dataList == null || 0 >= dataList.Count) return null;
			
			//数值类型参数预处理
			float[] flovalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for (int i = 0; i < value.Length; i++) {
				float.TryParse(value[i], out flovalue[i]);
				// TryParse writes 0 on failure, so "abc" with "=" matches rows whose column is 0.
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
					} else if ("level_id" == it) {
						condition = condition && IntJudge(dataList[i].level_id, op[j], intvalue[j]);
					} else if ("hero_id" == it) {
						condition = condition && IntJudge(dataList[i].hero_id, op[j], intvalue[j]);
					} else if ("card_id" == it) {
						condition = condition && IntJudge(dataList[i].card_id, op[j], intvalue[j]);
					} else if ("suits" == it) {
						condition = condition && IntJudge(dataList[i].suits, op[j], intvalue[j]);
					} else if ("num" == it) {
						condition = condition && IntJudge(dataList[i].num, op[j], intvalue[j]);
					} else if ("level" == it) {
						condition = condition && IntJudge(dataList[i].level, op[j], intvalue[j]);
					} else if ("quality" == it) {
						condition = condition && IntJudge(dataList[i].quality, op[j], intvalue[j]);
					} else if ("grade" == it) {
						condition = condition && IntJudge(dataList[i].grade, op[j], intvalue[j]);
					} else if ("star" == it) {
						condition = condition && IntJudge(dataList[i].star, op[j], intvalue[j]);
					} else if ("show_type" == it) {
						condition = condition && IntJudge(dataList[i].show_type, op[j], intvalue[j]);
					} else if ("status" == it) {
						condition = condition && IntJudge(dataList[i].status, op[j], intvalue[j]);
					} else if ("wave" == it) {
						condition = condition && IntJudge(dataList[i].wave, op[j], intvalue[j]);
					} else if ("skill_order" == it) {
						condition = condition && IntJudge(dataList[i].skill_order, op[j], intvalue[j]);
					} else if ("pos_x" == it) {
						condition = condition && IntJudge(dataList[i].pos_x, op[j], intvalue[j]);
					} else if ("pos_z" == it) {
						condition = condition && IntJudge(dataList[i].pos_z, op[j], intvalue[j]);
					}
					
					// Conditions are joined by AND, so the remaining columns are skipped once one
					// fails.
					if (!condition) break;
				}
				
				// Returns immediately, so dataList order decides which of several matches is
				// chosen.
				if (condition) return dataList[i];
			}
			
			// Reached when no row matches, which gives the same null as an empty cache.
			return null;
		}
		
		/// <summary>
		/// Collects all matching rows in dataList order, using the same rules as
		/// GetFirstDataByQuery. No matches give an empty list, while an empty cache gives null,
		/// which GetDataCount turns into 0 and GetListByIndex passes on.
		/// </summary>
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			if (dataList == null || 0 >= dataList.Count) return null;
			//数值类型参数预处理
			float[] flovalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for (int i = 0; i < value.Length; i++) {
				float.TryParse(value[i], out flovalue[i]);
				int.TryParse(value[i], out intvalue[i]);
			}

			List<tve_form_info_data> list = new List<tve_form_info_data>();
			bool condition = true;
			//遍历列条件
			for (int i = 0; i < dataList.Count; i++) {
				condition = true;
				for (int j = 0; j < col.Length; j++) {
					string it = col[j];
					if ("id" == it) {
						condition = condition && IntJudge(dataList[i].id, op[j], intvalue[j]);
					} else if ("level_id" == it) {
						condition = condition && IntJudge(dataList[i].level_id, op[j], intvalue[j]);
					} else if ("hero_id" == it) {
						condition = condition && IntJudge(dataList[i].hero_id, op[j], intvalue[j]);
					} else if ("card_id" == it) {
						condition = condition && IntJudge(dataList[i].card_id, op[j], intvalue[j]);
					} else if ("suits" == it) {
						condition = condition && IntJudge(dataList[i].suits, op[j], intvalue[j]);
					} else if ("num" == it) {
						condition = condition && IntJudge(dataList[i].num, op[j], intvalue[j]);
					} else if ("level" == it) {
						condition = condition && IntJudge(dataList[i].level, op[j], intvalue[j]);
					} else if ("quality" == it) {
						condition = condition && IntJudge(dataList[i].quality, op[j], intvalue[j]);
					} else if ("grade" == it) {
						condition = condition && IntJudge(dataList[i].grade, op[j], intvalue[j]);
					} else if ("star" == it) {
						condition = condition && IntJudge(dataList[i].star, op[j], intvalue[j]);
					} else if ("show_type" == it) {
						condition = condition && IntJudge(dataList[i].show_type, op[j], intvalue[j]);
					} else if ("status" == it) {
						condition = condition && IntJudge(dataList[i].status, op[j], intvalue[j]);
					} else if ("wave" == it) {
						condition = condition && IntJudge(dataList[i].wave, op[j], intvalue[j]);
					} else if ("skill_order" == it) {
						condition = condition && IntJudge(dataList[i].skill_order, op[j], intvalue[j]);
					} else if ("pos_x" == it) {
						condition = condition && IntJudge(dataList[i].pos_x, op[j], intvalue[j]);
					} else if ("pos_z" == it) {
						condition = condition && IntJudge(dataList[i].pos_z, op[j], intvalue[j]);
					}
					
					if (!condition) break;
				}
				
				if (condition) list.Add(dataList[i]);
			}

			return list;
		}
		
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			//判断是否需要排序
			if (orderItem.Length > 1) {
				// Two or more order columns send the conditions and ordering to
				// staticDBA.SelectWhere and return fresh objects through readData, even when the
				// cache is empty. A single order column filters the cache and sorts the result in
				// memory.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.
					SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			} else {
				List<tve_form_info_data> list = GetDataByQuery(col, op, value);
				if (null == list) return null;
				string _orderItem = orderItem[0];
				string _orderOp = orderOp[0];
				// The comparers read the field from the static sortField, so it must be assigned
				// before Sort. GetField returns null for a name that is not a public field of
				// tve_form_info_data, and the comparers then answer 1 for every pair.
				sortField = typeof(tve_form_info_data).GetField(_orderItem);
				// The order word is upper-cased before the test, so "asc" also sorts ascending;
				// every other word sorts descending.
				if ("ASC" == _orderOp.ToUpper()) {
					list.Sort(AscSort);
				} else {
					list.Sort(DescSort);
				}
				return list;
			}
		}

		//带分页的查询接口 start: 从1开始
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		
		/// <summary>
		/// Sorts first and then pages, so the page is cut from the ordered result.
		/// </summary>
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		
		/// <summary>
		/// Forwards to the overload without the dictionary and returns its result unchanged. The
		/// other three dictionary overloads do the same with their matching overloads.
		/// </summary>
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value);
		}
		
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, start, count);
		}
		
		public static List<tve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears both collections before reading, so reloading replaces the cache instead of
		/// appending to it.
		/// </summary>
		public static void LoadAllData() {
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int _idIndex = reader.GetOrdinal("id");
			int _level_idIndex = reader.GetOrdinal("level_id");
			int _hero_idIndex = reader.GetOrdinal("hero_id");
			int _card_idIndex = reader.GetOrdinal("card_id");
			int _suitsIndex = reader.GetOrdinal("suits");
			int _numIndex = reader.GetOrdinal("num");
			int _levelIndex = reader.GetOrdinal("level");
			int _qualityIndex = reader.GetOrdinal("quality");
			int _gradeIndex = reader.GetOrdinal("grade");
			int _starIndex = reader.GetOrdinal("star");
			int _show_typeIndex = reader.GetOrdinal("show_type");
			int _statusIndex = reader.GetOrdinal("status");
			int _waveIndex = reader.GetOrdinal("wave");
			int _skill_orderIndex = reader.GetOrdinal("skill_order");
			int _pos_xIndex = reader.GetOrdinal("pos_x");
			int _pos_zIndex = reader.GetOrdinal("pos_z");

			while (reader.Read()) {
				int _id = reader.GetInt32(_idIndex);
				int _level_id = reader.GetInt32(_level_idIndex);
				int _hero_id = reader.GetInt32(_hero_idIndex);
				int _card_id = reader.GetInt32(_card_idIndex);
				int _suits = reader.GetInt32(_suitsIndex);
				int _num = reader.GetInt32(_numIndex);
				int _level = reader.GetInt32(_levelIndex);
				int _quality = reader.GetInt32(_qualityIndex);
				int _grade = reader.GetInt32(_gradeIndex);
				int _star = reader.GetInt32(_starIndex);
				int _show_type = reader.GetInt32(_show_typeIndex);
				int _status = reader.GetInt32(_statusIndex);
				int _wave = reader.GetInt32(_waveIndex);
				int _skill_order = reader.GetInt32(_skill_orderIndex);
				int _pos_x = reader.GetInt32(_pos_xIndex);
				int _pos_z = reader.GetInt32(_pos_zIndex);

				tve_form_info_data data = new tve_form_info_data(_id, _level_id, _hero_id, _card_id, _suits, _num, _level, _quality, _grade, _star, _show_type, _status, _wave, _skill_order, _pos_x, _pos_z);

				// SortedList.Add throws ArgumentException on a repeated key, so a duplicate id in
				// the table ends the load with an exception. The rows read before it stay in the
				// cache.
				dataMap.Add(_id, data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// Empties both collections together so they stay in step; queries then return null or 0
		/// until the next load.
		/// </summary>
		public static void UnLoadAllData() {
			dataMap.Clear();
			dataList.Clear();
		}
		
		/// <summary>
		/// Copies count items from the 1-based position star onward and stops early when the list
		/// ends. A null list passes through as null, and a count of 0 or less gives an empty list.
		/// With four items, star 3 and count 5 give items 3 and 4.
		/// </summary>
		private static List<tve_form_info_data> GetListByIndex(List<tve_form_info_data> list, int star, int count) {
			if (null == list) return null;
			List<tve_form_info_data> returnList = new List<tve_form_info_data>();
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
		private static int AscSort(tve_form_info_data one, tve_form_info_data two) {
			// Orders two rows by the value of sortField, picking the comparison from the field's
			// declared type; all fields here are int, so only the int branch is reached.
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
		private static int DescSort(tve_form_info_data one, tve_form_info_data two) {
			// Computes the ascending comparison and returns the opposite sign. With pos_x 4
			// against 9 the raw result is -1, the method returns 1, and the row with 9 sorts
			// first.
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
			// Evaluates one of the accepted operator strings, with "<>" and "!=" both meaning not
			// equal. Any other string yields false and so excludes the row. For example, wave 2
			// against 2 passes "=", ">=" and "<=" but fails ">".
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
			// "=" holds only when the two floats are exactly equal, because no nonzero difference
			// is smaller than float.Epsilon, the smallest positive float; the ordering operators
			// compare directly.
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
			// Supports only "=", "<>" and "!="; any ordering operator returns false.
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
