/*
 * Caches the rows of the suit_info table in memory and answers lookups and filtered, sorted or
 * paged queries against that cache. LoadAllData must run first: it clears the cache, then fills
 * dataMap (keyed by suits) and dataList (in read order) from a full table read. Until dataList has
 * rows, the filtering queries return null. A query test checks each cached row against parallel
 * arrays of column names, operators and values. A query ordered by more than one column goes to
 * the database instead, and readData merges its rows into the cache.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db{
	public class suit_info {
		/// <summary>
		/// Table name used both by the full read in LoadAllData and by the SQL query in the
		/// multi-column ordering overload.
		/// </summary>
		const string tableName = "suit_info";
		#region Const
		/// <summary>
		/// One table row. readData and LoadAllData build it through the six-argument constructor.
		/// AscSort and DescSort find its fields by name through reflection, so renaming a field
		/// changes which orderItem names can sort.
		/// </summary>
		public class suit_info_data {
			public int suits; //suits
			public float life_factor; //life_factor
			public int dmg_factor1; //dmg_factor1
			public int dmg_factor2; //dmg_factor2
			public int dmg_factor3; //dmg_factor3
			public int dmg_factor4; //dmg_factor4

			public suit_info_data() {}

			public suit_info_data(int suits,float life_factor,int dmg_factor1,int dmg_factor2,int dmg_factor3,int dmg_factor4) {
				this.suits = suits;
				this.life_factor = life_factor;
				this.dmg_factor1 = dmg_factor1;
				this.dmg_factor2 = dmg_factor2;
				this.dmg_factor3 = dmg_factor3;
				this.dmg_factor4 = dmg_factor4;
			}
		}
		#endregion

		#region 静态数据库管理
		/// <summary>
		/// Holds the same instances as dataList, keyed by suits; it backs GetDataById and the
		/// duplicate check in readData.
		/// </summary>
		public static SortedList<int, suit_info_data> dataMap = new SortedList<int, suit_info_data>();
		/// <summary>
		/// Every in-memory filter scans this list, so unsorted results keep its load order.
		/// </summary>
		public static List<suit_info_data> dataList = new List<suit_info_data>();

		
		public static int GetDataCount() {
            return dataList.Count;
		}
		
		/// <summary>
		/// An empty cache makes GetDataByQuery return null, which counts as 0 here.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			List<suit_info_data> tempList = GetDataByQuery(col, op, value);
            if (null == tempList) {
                return 0;
            }
			return tempList.Count;
		}

		/// <summary>
		/// An unknown suits value gives null rather than an exception.
		/// </summary>
		public static suit_info_data GetDataById(int id) {
			if (!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Reads the column ordinals once, then builds a new object for each row. The returned list
		/// holds these new instances even when dataMap already had another instance for the same
		/// suits, so the caller may get objects that are not the cached ones.
		/// </summary>
		private static List<suit_info_data> readData(SqliteDataReader reader) {
			List<suit_info_data> returnList = new List<suit_info_data>(); 
			int suits = reader.GetOrdinal("suits");
			int life_factor = reader.GetOrdinal("life_factor");
			int dmg_factor1 = reader.GetOrdinal("dmg_factor1");
			int dmg_factor2 = reader.GetOrdinal("dmg_factor2");
			int dmg_factor3 = reader.GetOrdinal("dmg_factor3");
			int dmg_factor4 = reader.GetOrdinal("dmg_factor4");

			while (reader.Read()) {
			int tempsuits = reader.GetInt32(suits);
			float templife_factor = reader.GetFloat(life_factor);
			int tempdmg_factor1 = reader.GetInt32(dmg_factor1);
			int tempdmg_factor2 = reader.GetInt32(dmg_factor2);
			int tempdmg_factor3 = reader.GetInt32(dmg_factor3);
			int tempdmg_factor4 = reader.GetInt32(dmg_factor4);

				suit_info_data resultdata = new suit_info_data(tempsuits,templife_factor,tempdmg_factor1,tempdmg_factor2,tempdmg_factor3,tempdmg_factor4);

				if (!dataMap.ContainsKey(tempsuits)) {
					dataMap.Add(tempsuits, resultdata);
				}
				// Contains compares references, and each row is a new instance, so this check uses
				// the row cached under this suits value and stops it from being added again.
				if (!dataList.Contains(dataMap[tempsuits])) {
					dataList.Add(dataMap[tempsuits]);
				}
				returnList.Add(resultdata);
			}
			
			// The shared connection is closed only after the loop has read every row.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return returnList;
		}

		/// <summary>
		/// Uses the same matching as GetDataByQuery but returns the first cached row, in dataList
		/// order, that meets every condition. It returns null when the cache is empty or nothing
		/// matches. With an empty col array, dataList[0] is returned.
		/// </summary>
		public static suit_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
			if (null == dataList || 0 >= dataList.Count) {
				return null;
			}
			
			// Each value is parsed both ways up front so int and float columns can share one
			// index. A failed parse leaves 0, so "abc" compares as 0, and "2.5" compares as 0
			// against an int column but as 2.5 against life_factor under a culture using '.' for
			// decimals.
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int a = 0, al = value.Length; a < al; a++) {
				float.TryParse(value[a], out floatValues[a]);
				int.TryParse(value[a], out intValues[a]);
			}
			
			bool bJudge = true;
			for (int i = 0, i_len = dataList.Count; i < i_len; i++) {
				bJudge = true;
				// Condition j is col[j] op[j] value[j], so op and value need at least col.Length
				// entries, and all conditions must hold. A column name not listed below adds no
				// test, so the row still passes that condition.
				for (int j = 0; j < col.Length; j++) {
					string tempCol = col[j];
					if ("suits" == tempCol) {
						bJudge &= IntJudge(dataList[i].suits, op[j], intValues[j]);
					}
					else if ("life_factor" == tempCol) {
						bJudge &= FloatJudge(dataList[i].life_factor, op[j], floatValues[j]);
					}
					else if ("dmg_factor1" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor1, op[j], intValues[j]);
					}
					else if ("dmg_factor2" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor2, op[j], intValues[j]);
					}
					else if ("dmg_factor3" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor3, op[j], intValues[j]);
					}
					else if ("dmg_factor4" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor4, op[j], intValues[j]);
					}
					// Skips the remaining conditions once one has failed.
					if (!bJudge) {
						break;
					} 
				}
				if (bJudge) {
					return dataList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Filters dataList in memory with the same AND logic as GetFirstDataByQuery and returns
		/// every match in dataList order. It returns null when the cache is empty, but an empty
		/// list when rows exist and none match.
		/// </summary>
		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			if (null == dataList || 0 >= dataList.Count) {
				return null;
			}
			
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int a = 0, al = value.Length; a < al; a++) {
				float.TryParse(value[a], out floatValues[a]);
				int.TryParse(value[a], out intValues[a]);
			}
			
			List<suit_info_data> returnList = new List<suit_info_data>();
			bool bJudge = true;
			for (int i = 0, i_len = dataList.Count; i < i_len; i++) {
				bJudge = true;
				for (int j = 0; j < col.Length; j++) {
					string tempCol = col[j];
					if ("suits" == tempCol) {
						bJudge &= IntJudge(dataList[i].suits, op[j], intValues[j]);
					}
					else if ("life_factor" == tempCol) {
						bJudge &= FloatJudge(dataList[i].life_factor, op[j], floatValues[j]);
					}
					else if ("dmg_factor1" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor1, op[j], intValues[j]);
					}
					else if ("dmg_factor2" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor2, op[j], intValues[j]);
					}
					else if ("dmg_factor3" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor3, op[j], intValues[j]);
					}
					else if ("dmg_factor4" == tempCol) {
						bJudge &= IntJudge(dataList[i].dmg_factor4, op[j], intValues[j]);
					}
					if (!bJudge) {
						break;
					} 
				}
				if (bJudge) {
					returnList.Add(dataList[i]);
				}
			}
			return returnList;
		}

		/// <summary>
		/// With two or more order columns the query runs in SQL through SelectWhere and readData,
		/// which also adds unseen rows to the cache. With one order column it filters the cache and
		/// sorts by that field in memory. orderItem and orderOp each need at least one entry, since
		/// index 0 is read directly.
		/// </summary>
		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
		 													string[] orderItem, string[] orderOp) {
			if (orderItem.Length > 1) {
				SqliteDataReader reader =  DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*" },col, op, value,
				 																	orderItem, orderOp);
				return readData(reader);
			}
			List<suit_info_data> tempList = GetDataByQuery(col, op, value);
			if (null == tempList) {
				return null;
			}
			string tempItem = orderItem[0];
			string tempOp = orderOp[0];

			// sortField is static state read by both comparers, so it must be set before Sort
			// runs. A name that is not a public field of suit_info_data leaves it null.
			sortField = typeof(suit_info_data).GetField(tempItem);
			// Only "ASC", in any letter case, sorts ascending; "desc", an empty string or any
			// other value sorts descending.
			if ("ASC" == tempOp.ToUpper()) {
				tempList.Sort(AscSort);
			}
			else {
				tempList.Sort(DescSort);
			}
			return tempList;
		}

		/// <summary>
		/// start counts from 1; see GetListByIndex.
		/// </summary>
		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		
		/// <summary>
		/// The items dictionary is not passed on, so the result equals that of the overload without
		/// it.
		/// </summary>
		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value,				 										
												Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value);
		}
		
		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<suit_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}


		/// <summary>
		/// Clears both caches before reading, so a second call reloads rather than appends. A
		/// repeated suits value makes SortedList.Add throw an ArgumentException after the earlier
		/// rows are already cached.
		/// </summary>
		public static void LoadAllData() {
			UnLoadAllData();
		 	
		 	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int suits = reader.GetOrdinal("suits");
			int life_factor = reader.GetOrdinal("life_factor");
			int dmg_factor1 = reader.GetOrdinal("dmg_factor1");
			int dmg_factor2 = reader.GetOrdinal("dmg_factor2");
			int dmg_factor3 = reader.GetOrdinal("dmg_factor3");
			int dmg_factor4 = reader.GetOrdinal("dmg_factor4");

			while (reader.Read()) {
			int tempsuits = reader.GetInt32(suits);
			float templife_factor = reader.GetFloat(life_factor);
			int tempdmg_factor1 = reader.GetInt32(dmg_factor1);
			int tempdmg_factor2 = reader.GetInt32(dmg_factor2);
			int tempdmg_factor3 = reader.GetInt32(dmg_factor3);
			int tempdmg_factor4 = reader.GetInt32(dmg_factor4);

				suit_info_data resultdata = new suit_info_data(tempsuits,templife_factor,tempdmg_factor1,tempdmg_factor2,tempdmg_factor3,tempdmg_factor4);

				dataMap.Add(tempsuits, resultdata);
				dataList.Add(resultdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData() {
		 	dataMap.Clear();
		 	dataList.Clear();
		}


		 
		 /// <summary>
		 /// Copies up to count items starting at the 1-based position star and stops early at the
		 /// end of the list. With 5 items, star 4 and count 5, it returns indexes 3 and 4. Count 0
		 /// gives an empty list. star must be at least 1, because star 0 reads index -1.
		 /// </summary>
		 private static List<suit_info_data> GetListByIndex(List<suit_info_data> list, int star , int count) {
			 if (null == list) {
				 return null;
			 }
		 	List<suit_info_data> returnList = new List<suit_info_data>();
			for (int i = 0, j = star - 1; i < count; i++) {
				if (list.Count <= j) {
					return returnList;
				}
				returnList.Add(list[j]);
				j++;
			}
			return returnList;
		}
		
	/// <summary>
	/// Set by the single-column ordering overload and kept after the sort finishes.
	/// </summary>
	private static FieldInfo sortField = null;
	/// <summary>
	/// Compares the field value of one against the boxed value of two, using the field type's
	/// CompareTo, which gives ascending order. A null sortField, or a field type other than string,
	/// float or int, returns 1 for every pair.
	/// </summary>
	private static int AscSort(suit_info_data one, suit_info_data two) {
		if (null == sortField) {
			return 1;
		}
		object tempValue = sortField.GetValue(one);
		if (sortField.FieldType == typeof(string)) { 
			return tempValue.ToString().CompareTo(sortField.GetValue(two));
		}
		if (sortField.FieldType == typeof(float)) {
			return Convert.ToSingle(tempValue).CompareTo(sortField.GetValue(two));
		}
		if (sortField.FieldType == typeof(int)) {
			return Convert.ToInt32(tempValue).CompareTo(sortField.GetValue(two));
		}
		return 1;
	}
	
	/// <summary>
	/// Makes the same comparison as AscSort and flips its sign. With suits 3 and 5, CompareTo is
	/// negative, this returns 1, and 5 sorts before 3.
	/// </summary>
	private static int DescSort(suit_info_data one, suit_info_data two) {
		if (null == sortField) {
			return 1;
		}
		int returnValue = 0;
		object tempValue = sortField.GetValue(one);
		if (sortField.FieldType == typeof(string)) { 
			returnValue = tempValue.ToString().CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(float)) {
			returnValue = Convert.ToSingle(tempValue).CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(int)) {
			returnValue = Convert.ToInt32(tempValue).CompareTo(sortField.GetValue(two));
		}
		if (returnValue > 0) {
			return -1;
		}
		else if (returnValue < 0) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// "&lt;&gt;" and "!=" both mean not equal. Any other operator string returns false, which
	/// rejects the row.
	/// </summary>
	private static bool IntJudge(int value, string op, int parvalue) {
		bool returnValue = false;
		if ("=" == op) {
			returnValue = value == parvalue;
		}
		else if (">" == op) {
			returnValue = value > parvalue;
		}
		else if (">=" == op) {
			returnValue = value >= parvalue;
		}
		else if ("<" == op) {
			returnValue = value < parvalue;
		}
		else if ("<=" == op) {
			returnValue = value <= parvalue;
		}
		else if ("<>" == op || "!=" == op) {
			returnValue = value != parvalue;
		}
		return returnValue;
	}

	/// <summary>
	/// float.Epsilon is the smallest positive float, so "=" holds only for a difference of exactly
	/// 0 and "&lt;&gt;" for any nonzero difference. Two values one representable step apart are not
	/// equal, and NaN fails both tests.
	/// </summary>
	private static bool FloatJudge(float value, string op, float parvalue) {
		bool returnValue = false;
		if ("=" == op) {
			returnValue = Math.Abs(value - parvalue) < float.Epsilon;
		}
		else if (">" == op) {
			returnValue = value > parvalue;
		}
		else if (">=" == op) {
			returnValue = value >= parvalue;
		}
		else if ("<" == op) {
			returnValue = value < parvalue;
		}
		else if ("<=" == op) {
			returnValue = value <= parvalue;
		}
		else if ("<>" == op || "!=" == op) {
			returnValue = Math.Abs(value - parvalue) > float.Epsilon;
		}
		return returnValue;
	}

	/// <summary>
	/// Handles only equality and inequality, using string ==; other operators return false.
	/// </summary>
	private static bool StringJudge(string value, string op, string parvalue) {
		bool returnValue = false;
		if ("=" == op) {
			returnValue = value == parvalue;
		}
		else if ("<>" == op || "!=" == op) {
			returnValue = value != parvalue;
		}
		return returnValue;
	}
#endregion
	}
}
