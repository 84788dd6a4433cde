/*
 * Keeps the talk_info table in memory, keyed by id in dataMap and in read order in dataList, and
 * serves id lookups plus filtered, sorted and paged queries from it. LoadAllData must be called
 * before the in-memory queries can find anything: it clears both caches and refills them from a
 * full table read. Conditions are passed as parallel arrays of column, operator and value, and a
 * row matches only if it satisfies all of them. Ordering by two or more columns instead runs a
 * database query whose rows readData merges into the cache, while single-column ordering sorts the
 * cached matches by reflection.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db{
	public class talk_info {
		/// <summary>
		/// Table name used by ReadFullTable in LoadAllData and by SelectWhere in the multi-column
		/// ordering overload.
		/// </summary>
		const string tableName = "talk_info";
		#region Const
		/// <summary>
		/// One row with seven int columns. AscSort and DescSort read its fields by name through
		/// reflection, so orderItem names must match these field names exactly.
		/// </summary>
		public class talk_info_data {
			public int id; //id
			public int talk_area; //talk_area
			public int interval; //interval
			public int item_type; //item_type
			public int free_num; //free_num
			public int money_type; //money_type
			public int price; //price

			public talk_info_data() {}

			public talk_info_data(int id,int talk_area,int interval,int item_type,int free_num,int money_type,int price) {
				this.id = id;
				this.talk_area = talk_area;
				this.interval = interval;
				this.item_type = item_type;
				this.free_num = free_num;
				this.money_type = money_type;
				this.price = price;
			}
		}
		#endregion

		#region 静态数据库管理
		/// <summary>
		/// Shares its instances with dataList; GetDataById and readData use it to look rows up by
		/// id.
		/// </summary>
		public static SortedList<int, talk_info_data> dataMap = new SortedList<int, talk_info_data>();
		/// <summary>
		/// Insertion order from LoadAllData or readData; every in-memory query walks this list.
		/// </summary>
		public static List<talk_info_data> dataList = new List<talk_info_data>();

		
		public static int GetDataCount() {
            return dataList.Count;
		}
		
		/// <summary>
		/// GetDataByQuery returns null for an empty cache; this maps that to a count of 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			List<talk_info_data> tempList = GetDataByQuery(col, op, value);
            if (null == tempList) {
                return 0;
            }
			return tempList.Count;
		}

		/// <summary>
		/// Unknown ids return null.
		/// </summary>
		public static talk_info_data GetDataById(int id) {
			if (!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Merges the rows of a database query into the cache: an id already in dataMap keeps its
		/// old row, and dataList gets only that cached row, since Contains compares references.
		/// Closes the shared staticDBA connection afterwards.
		/// </summary>
		private static List<talk_info_data> readData(SqliteDataReader reader) {
			List<talk_info_data> returnList = new List<talk_info_data>(); 
			int id = reader.GetOrdinal("id");
			int talk_area = reader.GetOrdinal("talk_area");
			int interval = reader.GetOrdinal("interval");
			int item_type = reader.GetOrdinal("item_type");
			int free_num = reader.GetOrdinal("free_num");
			int money_type = reader.GetOrdinal("money_type");
			int price = reader.GetOrdinal("price");

			while (reader.Read()) {
			int tempid = reader.GetInt32(id);
			int temptalk_area = reader.GetInt32(talk_area);
			int tempinterval = reader.GetInt32(interval);
			int tempitem_type = reader.GetInt32(item_type);
			int tempfree_num = reader.GetInt32(free_num);
			int tempmoney_type = reader.GetInt32(money_type);
			int tempprice = reader.GetInt32(price);

				talk_info_data resultdata = new talk_info_data(tempid,temptalk_area,tempinterval,tempitem_type,tempfree_num,tempmoney_type,tempprice);

				if (!dataMap.ContainsKey(tempid)) {
					dataMap.Add(tempid, resultdata);
				}
				if (!dataList.Contains(dataMap[tempid])) {
					dataList.Add(dataMap[tempid]);
				}
				returnList.Add(resultdata);
			}
			
			// Runs once, after the reader has been read to the end.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return returnList;
		}

		/// <summary>
		/// Returns the first row of dataList that meets all conditions, or null when the cache is
		/// empty or nothing matches. With no conditions, the first cached row is returned.
		/// </summary>
		public static talk_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
			if (null == dataList || 0 >= dataList.Count) {
				return null;
			}
			
			// Every column here is an int, so each condition uses intValues. A value that fails
			// int parsing becomes 0, so "3.0" or "x" compares as 0.
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int a = 0, al = value.Length; a < al; a++) {
				float.TryParse(value[a], out floatValues[a]);
				int.TryParse(value[a], out intValues[a]);
			}
			
			bool bJudge = true;
			for (int i = 0, i_len = dataList.Count; i < i_len; i++) {
				bJudge = true;
				// A column name matching none of the branches adds no test, so the row passes it.
				// op[j] and value[j] must exist for each col[j].
				for (int j = 0; j < col.Length; j++) {
					string tempCol = col[j];
					if ("id" == tempCol) {
						bJudge &= IntJudge(dataList[i].id, op[j], intValues[j]);
					}
					else if ("talk_area" == tempCol) {
						bJudge &= IntJudge(dataList[i].talk_area, op[j], intValues[j]);
					}
					else if ("interval" == tempCol) {
						bJudge &= IntJudge(dataList[i].interval, op[j], intValues[j]);
					}
					else if ("item_type" == tempCol) {
						bJudge &= IntJudge(dataList[i].item_type, op[j], intValues[j]);
					}
					else if ("free_num" == tempCol) {
						bJudge &= IntJudge(dataList[i].free_num, op[j], intValues[j]);
					}
					else if ("money_type" == tempCol) {
						bJudge &= IntJudge(dataList[i].money_type, op[j], intValues[j]);
					}
					else if ("price" == tempCol) {
						bJudge &= IntJudge(dataList[i].price, op[j], intValues[j]);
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
		/// Returns every matching cached row in dataList order. An empty cache gives null, while a
		/// filled cache with no matches gives an empty list, and GetDataCount treats both as 0.
		/// </summary>
		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			if (null == dataList || 0 >= dataList.Count) {
				return null;
			}
			
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int a = 0, al = value.Length; a < al; a++) {
				float.TryParse(value[a], out floatValues[a]);
				int.TryParse(value[a], out intValues[a]);
			}
			
			List<talk_info_data> returnList = new List<talk_info_data>();
			bool bJudge = true;
			for (int i = 0, i_len = dataList.Count; i < i_len; i++) {
				bJudge = true;
				for (int j = 0; j < col.Length; j++) {
					string tempCol = col[j];
					if ("id" == tempCol) {
						bJudge &= IntJudge(dataList[i].id, op[j], intValues[j]);
					}
					else if ("talk_area" == tempCol) {
						bJudge &= IntJudge(dataList[i].talk_area, op[j], intValues[j]);
					}
					else if ("interval" == tempCol) {
						bJudge &= IntJudge(dataList[i].interval, op[j], intValues[j]);
					}
					else if ("item_type" == tempCol) {
						bJudge &= IntJudge(dataList[i].item_type, op[j], intValues[j]);
					}
					else if ("free_num" == tempCol) {
						bJudge &= IntJudge(dataList[i].free_num, op[j], intValues[j]);
					}
					else if ("money_type" == tempCol) {
						bJudge &= IntJudge(dataList[i].money_type, op[j], intValues[j]);
					}
					else if ("price" == tempCol) {
						bJudge &= IntJudge(dataList[i].price, op[j], intValues[j]);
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
		/// Two or more order columns send the whole query to SQL, and readData also caches any row
		/// whose id is new. A single order column filters the cache, then sorts by that field in
		/// memory. Index 0 of orderItem and orderOp is read directly, so both must be non-empty.
		/// </summary>
		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 													string[] orderItem, string[] orderOp) {
			if (orderItem.Length > 1) {
				SqliteDataReader reader =  DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*" },col, op, value,
				 																	orderItem, orderOp);
				return readData(reader);
			}
			List<talk_info_data> tempList = GetDataByQuery(col, op, value);
			if (null == tempList) {
				return null;
			}
			string tempItem = orderItem[0];
			string tempOp = orderOp[0];

			// Must be assigned before Sort because AscSort and DescSort read it. An orderItem that
			// names no public field of talk_info_data sets it to null.
			sortField = typeof(talk_info_data).GetField(tempItem);
			// The ToUpper call makes "asc" and "Asc" ascending too; every other value sorts
			// descending.
			if ("ASC" == tempOp.ToUpper()) {
				tempList.Sort(AscSort);
			}
			else {
				tempList.Sort(DescSort);
			}
			return tempList;
		}

		/// <summary>
		/// Pages the unordered filter result; start counts from 1.
		/// </summary>
		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												int start, int count) {
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		
		/// <summary>
		/// The items argument does not reach any query.
		/// </summary>
		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value,				 										
												Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value);
		}
		
		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<talk_info_data> GetDataByQuery(string[] col, string[] op, string[] value, 
		 										string[] orderItem, string[] orderOp, 
												int start, int count, Dictionary<string, string> items) {
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}


		/// <summary>
		/// Clears both caches first, so reloading does not duplicate rows. A repeated id makes
		/// SortedList.Add throw an ArgumentException while earlier rows stay cached.
		/// </summary>
		public static void LoadAllData() {
			UnLoadAllData();
		 	
		 	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id = reader.GetOrdinal("id");
			int talk_area = reader.GetOrdinal("talk_area");
			int interval = reader.GetOrdinal("interval");
			int item_type = reader.GetOrdinal("item_type");
			int free_num = reader.GetOrdinal("free_num");
			int money_type = reader.GetOrdinal("money_type");
			int price = reader.GetOrdinal("price");

			while (reader.Read()) {
			int tempid = reader.GetInt32(id);
			int temptalk_area = reader.GetInt32(talk_area);
			int tempinterval = reader.GetInt32(interval);
			int tempitem_type = reader.GetInt32(item_type);
			int tempfree_num = reader.GetInt32(free_num);
			int tempmoney_type = reader.GetInt32(money_type);
			int tempprice = reader.GetInt32(price);

				talk_info_data resultdata = new talk_info_data(tempid,temptalk_area,tempinterval,tempitem_type,tempfree_num,tempmoney_type,tempprice);

				dataMap.Add(tempid, resultdata);
				dataList.Add(resultdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData() {
		 	dataMap.Clear();
		 	dataList.Clear();
		}


		 
		 /// <summary>
		 /// star is 1-based: star 1 with count 3 returns indexes 0 to 2, and star 6 on a 5-item
		 /// list returns an empty list. A star below 1 reads a negative index. A null list passes
		 /// through as null.
		 /// </summary>
		 private static List<talk_info_data> GetListByIndex(List<talk_info_data> list, int star , int count) {
			 if (null == list) {
				 return null;
			 }
		 	List<talk_info_data> returnList = new List<talk_info_data>();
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
	/// Field name chosen by the single-column ordering overload; it stays set after the sort ends.
	/// </summary>
	private static FieldInfo sortField = null;
	/// <summary>
	/// For int fields, Convert.ToInt32 unboxes one's value and CompareTo compares it with two's
	/// boxed int: a price of 10 against 20 gives a negative result, so 10 sorts first. Without a
	/// sortField, or for another field type, it returns 1 for every pair.
	/// </summary>
	private static int AscSort(talk_info_data one, talk_info_data two) {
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
	/// Returns the opposite sign of the ascending comparison, so a price of 20 sorts before 10, and
	/// equal values give 0.
	/// </summary>
	private static int DescSort(talk_info_data one, talk_info_data two) {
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
	/// Supports =, &gt;, &gt;=, &lt;, &lt;=, and both &lt;&gt; and != for inequality. An
	/// unrecognized operator returns false, so the row never matches.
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
	/// Because float.Epsilon is the smallest positive float, "=" here is exact equality and
	/// "&lt;&gt;" is any difference. NaN fails both.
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
	/// Only the equality operators are recognized; any other operator yields false.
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
