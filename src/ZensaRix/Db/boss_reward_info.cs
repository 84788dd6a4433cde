/*
 * Keeps an in-memory copy of the boss_reward_info SQLite table and answers lookups and filtered
 * queries against it. LoadAllData reads every row through DataBaseMgr's static accessor into
 * dataMap, keyed and ordered by id, and into dataList, kept in read order. The query methods then
 * filter dataList in memory, using parallel arrays of column names, operators and values compared
 * as integers. Results can be sorted by one field through reflection and paged from a 1-based
 * start. Ordering by several fields goes back to the database, and readData merges those rows into
 * the same cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using Mono.Data.Sqlite;
using ZensaRix.Util;
using UnityEngine;

namespace ZensaRix
{
		namespace Db
		{
			public class boss_reward_info
			{
				private const string tableName = "boss_reward_info";
				/// <summary>
				/// One table row; each public field holds the column of the same name, and the full
				/// constructor takes them in the order readData and LoadAllData read them.
				/// </summary>
				public class boss_reward_info_data
				{
					public int id;
					public int boss_rank;
					public int item1;
					public int num1;
					public int item2;
					public int num2;
					public int day;

					public boss_reward_info_data(){}
					public boss_reward_info_data(int id,int boss_rank,int item1,int num1,int item2,int num2,int day)
					{
						this.id = id;
						this.boss_rank = boss_rank;
						this.item1 = item1;
						this.num1 = num1;
						this.item2 = item2;
						this.num2 = num2;
						this.day = day;
					}

				}

				/// <summary>
				/// Lookup index by id, filled alongside dataList; as a SortedList it keeps ids
				/// ascending, and GetDataById reads only this map.
				/// </summary>
				public static SortedList<int,boss_reward_info_data> dataMap = new SortedList<int,boss_reward_info_data>();
				/// <summary>
				/// Rows in the order the reader returned them; every in-memory query scans this
				/// list, so its order is the order of unsorted results.
				/// </summary>
				public static List<boss_reward_info_data> dataList = new List<boss_reward_info_data>();
				/// <summary>
				/// Set by the single-field ordered query just before sorting and read by AscSort
				/// and DescSort, so it is shared static state that each ordered query overwrites.
				/// </summary>
				private static FieldInfo sortField;

				/// <summary>
				/// Counts every cached row, so it gives 0 until LoadAllData has run.
				/// </summary>
				public static int GetDataCount(){
					return dataList.Count;
				}
				
				/// <summary>
				/// Runs the unpaged filter and counts the matches; the null returned for an empty
				/// cache becomes 0 here.
				/// </summary>
				public static int GetDataCount(string[] col, string[] op, string[] value)
				{
					List<boss_reward_info_data> list = GetDataByQuery(col, op, value);
					
					if (null == list) {
						return 0;
					}
					
					return list.Count;
				}
				
				/// <summary>
				/// Consults dataMap only and returns null for an unknown id rather than going to
				/// the database.
				/// </summary>
				public static boss_reward_info_data GetDataById(int id)
				{
					if (dataMap.ContainsKey(id))
					
					{
						return dataMap[id];
					}
					
					return null;
				}
				
				/// <summary>
				/// Turns a reader positioned before its first row into data objects and merges them
				/// into the cache. dataMap gains an id only if it is new. dataList gains the new
				/// object unless it already holds the object stored under that id. The returned
				/// list holds every row read, including ones already cached.
				/// </summary>
				private static List<boss_reward_info_data> readData( SqliteDataReader reader)
				{
					List<boss_reward_info_data> arr = new List<boss_reward_info_data>();
					// Column positions are resolved once by name, so the loop reads by index and
					// the column order of the query does not matter.
					int _id = reader.GetOrdinal("id");
					int _boss_rank = reader.GetOrdinal("boss_rank");
					int _item1 = reader.GetOrdinal("item1");
					int _num1 = reader.GetOrdinal("num1");
					int _item2 = reader.GetOrdinal("item2");
					int _num2 = reader.GetOrdinal("num2");
					int _day = reader.GetOrdinal("day");
					while (reader.Read())
					{
							int id = reader.GetInt32(_id);
							int boss_rank = reader.GetInt32(_boss_rank);
							int item1 = reader.GetInt32(_item1);
							int num1 = reader.GetInt32(_num1);
							int item2 = reader.GetInt32(_item2);
							int num2 = reader.GetInt32(_num2);
							int day = reader.GetInt32(_day);
	
						boss_reward_info_data data = new boss_reward_info_data(id,boss_rank,item1,num1,item2,num2,day);
						if (!dataMap.ContainsKey(id))
						{
							dataMap.Add(id,data);
						}
						if(!dataList.Contains(dataMap[id]))
						{
							dataList.Add(data);
						}
						arr.Add(data);
					}
					
					// The accessor's connection is closed only after the loop has copied every row
					// out of the reader.
					DataBaseMgr.GetInstance().staticDBA.Close();
					
					return arr;
				}
				/// <summary>
				/// Returns the first row in dataList order that meets every condition, or null when
				/// none does or the cache is empty. Conditions are read from col, op and value at
				/// the same index, so op and value need at least as many entries as col.
				/// </summary>
				public static boss_reward_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value){
					if (null == dataList || 0 >= dataList.Count) {
						return null;
					}
					float[] parFloat = new float[value.Length];
					int[] parInt = new int[value.Length];
					// Values are parsed once up front; text that is not an integer leaves 0 in
					// parInt, so "abc" with "=" matches rows whose field is 0.
					for (int i = 0, count = value.Length; i < count; i++) {
						float.TryParse(value[i], out parFloat[i]);
						int.TryParse(value[i], out parInt[i]);
					}
					bool pass = true;
					for (int i = 0, count = dataList.Count; i < count; i++) {
						// Each row starts as passing and is ANDed with every condition, so an
						// empty col array lets the first row through.
						pass = true;
						for (int j = 0; j < col.Length; j++) {
							string nameCol = col[j];
							// Names are compared exactly and case-sensitively; a name matching no
							// field leaves pass unchanged, so that condition is ignored.
							if ("id" == nameCol) {
								pass = pass && IntJudge(dataList[i].id, op[j], parInt[j]);
							}
							else if ("boss_rank" == nameCol) {
								pass = pass && IntJudge(dataList[i].boss_rank, op[j], parInt[j]);
							}
							else if ("item1" == nameCol) {
								pass = pass && IntJudge(dataList[i].item1, op[j], parInt[j]);
							}
							else if ("num1" == nameCol) {
								pass = pass && IntJudge(dataList[i].num1, op[j], parInt[j]);
							}
							else if ("item2" == nameCol) {
								pass = pass && IntJudge(dataList[i].item2, op[j], parInt[j]);
							}
							else if ("num2" == nameCol) {
								pass = pass && IntJudge(dataList[i].num2, op[j], parInt[j]);
							}
							else if ("day" == nameCol) {
								pass = pass && IntJudge(dataList[i].day, op[j], parInt[j]);
							}
							// Stops at the first failing condition, since later ones cannot make
							// the row pass again.
							if (!pass) {
								break;
							}

						}
					
						if (pass) {
							return dataList[i];
						}
					}
					
					
					return null;
				}
				
				/// <summary>
				/// Matches rows the same way as GetFirstDataByQuery but collects every passing row
				/// in dataList order. It returns null, not an empty list, when the cache is empty,
				/// while a loaded cache with no matches gives an empty list; GetDataCount and
				/// GetListByIndex both check for that null.
				/// </summary>
				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
				{
					if (null == dataList || 0 >= dataList.Count) {
						return null;
					}
					float[] parFloat = new float[value.Length];
					int[] parInt = new int[value.Length];
					for (int i = 0, count = value.Length; i < count; i++) {
						float.TryParse(value[i], out parFloat[i]);
						int.TryParse(value[i], out parInt[i]);
					}
					List<boss_reward_info_data> retList = new List<boss_reward_info_data>();
					bool pass = true;
					for (int i = 0, count = dataList.Count; i < count; i++) {
						pass = true;
						for (int j = 0; j < col.Length; j++) {
							string nameCol = col[j];
							if ("id" == nameCol) {
								pass = pass && IntJudge(dataList[i].id, op[j], parInt[j]);
							}
							else if ("boss_rank" == nameCol) {
								pass = pass && IntJudge(dataList[i].boss_rank, op[j], parInt[j]);
							}
							else if ("item1" == nameCol) {
								pass = pass && IntJudge(dataList[i].item1, op[j], parInt[j]);
							}
							else if ("num1" == nameCol) {
								pass = pass && IntJudge(dataList[i].num1, op[j], parInt[j]);
							}
							else if ("item2" == nameCol) {
								pass = pass && IntJudge(dataList[i].item2, op[j], parInt[j]);
							}
							else if ("num2" == nameCol) {
								pass = pass && IntJudge(dataList[i].num2, op[j], parInt[j]);
							}
							else if ("day" == nameCol) {
								pass = pass && IntJudge(dataList[i].day, op[j], parInt[j]);
							}
							if (!pass) {
								break;
							}

						}
					
						if (pass) {
							retList.Add (dataList [i]);
						}
					}
					
					
					return retList;
				}
				/// <summary>
				/// Sorts filtered results. With more than one order field, the whole query, filters
				/// included, goes to SelectWhere and the rows come back through readData, which
				/// also merges them into the cache. Otherwise the in-memory filter runs and the
				/// list is sorted by the field in orderItem[0], so orderItem and orderOp each need
				/// at least one entry.
				/// </summary>
				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
				{
					if (orderItem.Length > 1) // 仅支持一个排序字段
					{	
						SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new String[] { "*" },col, op, value,orderItem, orderOp);					
						return readData(reader);
					}
					
					List<boss_reward_info_data> list = GetDataByQuery(col, op, value);
					if (null == list) {
						return null;
					}
					
					string name = orderItem[0];
					string shunxu = orderOp[0];
					
					// GetField needs the exact public field name; an unknown name gives null, and
					// then both comparers return 1 for every pair, so the result follows no field.
					sortField = typeof(boss_reward_info_data).GetField(name);
					// Direction is case-insensitive: "asc" or "ASC" sorts ascending, and any other
					// text, "DESC" included, sorts descending.
					if ("ASC" == shunxu.ToUpper()) {
						list.Sort( AscSort);
					}
					else {
						list.Sort(DescSort);
					}
					return list;
				}
				/// <summary>
				/// Filters first, then keeps count rows beginning at the 1-based position start.
				/// </summary>
				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
				{
					return GetListByIndex(GetDataByQuery(col, op, value), start, count);
				}
				
				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
				{
					return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
				}
				/// <summary>
				/// The items dictionary is never read; this and the next three overloads forward to
				/// the matching overload without it.
				/// </summary>
				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value);
				}

				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, orderItem, orderOp);
				}

				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, start, count);
				}

				public static List<boss_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
				}

				/// <summary>
				/// Rebuilds the cache from the full table. Clearing first keeps a repeated call
				/// from doubling the rows. SortedList.Add throws on a repeated key, so two rows
				/// sharing an id raise an exception during the load.
				/// </summary>
				public static void LoadAllData(){
					UnLoadAllData();
					SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
					int _id = reader.GetOrdinal("id");
					int _boss_rank = reader.GetOrdinal("boss_rank");
					int _item1 = reader.GetOrdinal("item1");
					int _num1 = reader.GetOrdinal("num1");
					int _item2 = reader.GetOrdinal("item2");
					int _num2 = reader.GetOrdinal("num2");
					int _day = reader.GetOrdinal("day");
					while(reader.Read()){
								int id = reader.GetInt32(_id);
								int boss_rank = reader.GetInt32(_boss_rank);
								int item1 = reader.GetInt32(_item1);
								int num1 = reader.GetInt32(_num1);
								int item2 = reader.GetInt32(_item2);
								int num2 = reader.GetInt32(_num2);
								int day = reader.GetInt32(_day);

						boss_reward_info_data data = new boss_reward_info_data(id,boss_rank,item1,num1,item2,num2,day);
						dataMap.Add(id,data);
						dataList.Add(data);
					}
					
					DataBaseMgr.GetInstance().staticDBA.Close();
				}
				
				public static void UnLoadAllData(){
					dataMap.Clear();
					dataList.Clear();
				}

				/// <summary>
				/// Pages a list from a 1-based start. For a 5-row list, start 4 and count 3 copy
				/// indices 3 and 4, then si reaches 5, equal to Count, and the 2 rows are returned.
				/// A null list stays null, a count of 0 or less gives an empty list, and start must
				/// be at least 1.
				/// </summary>
				private static List<boss_reward_info_data> GetListByIndex(List<boss_reward_info_data> list, int star, int count)
				{
					if (null == list) {
						return null;
					}
					List<boss_reward_info_data> retList = new List<boss_reward_info_data>();
					int ei = 0;
					int si = star-1; 
					while (ei < count)
					{
						if (list.Count <= si )
						{
							return retList;
						}
						retList.Add(list[si]);
										
						ei ++;
						si ++;
					}
						
						return retList;
				}
				
				/// <summary>
				/// Comparer for List.Sort: takes sortField's value from both rows and compares the
				/// first, as its own type, against the second as an object. This gives ascending
				/// order for string, float and int fields; any other field type returns 1.
				/// </summary>
				private static int AscSort(boss_reward_info_data one, boss_reward_info_data two)
				{
					if (null == sortField) {
						return 1;
					}
					
					object oneValue = sortField.GetValue(one);
					
					if (sortField.FieldType == typeof(string)) {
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
				
				/// <summary>
				/// Makes the same comparison as AscSort and reverses its sign. Comparing 3 with 5
				/// gives -1, which becomes 1 here, so 5 is placed before 3.
				/// </summary>
				private static int DescSort(boss_reward_info_data one, boss_reward_info_data two)
				{
					if (null == sortField) {
						return 1;
					}
					
					int ret = 0;
					object oneValue = sortField.GetValue(one);
					
					if (sortField.FieldType == typeof(string)) {
						ret = oneValue.ToString().CompareTo(sortField.GetValue(two));
					}
					else if (sortField.FieldType == typeof(float)) {
						ret = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
					}
					else if (sortField.FieldType == typeof(int)) {
						ret = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
					}
					
					if (ret > 0) {
						return -1;
					}
					else if (ret < 0) {
						return 1;
					}
					return 0;
				}
				
				/// <summary>
				/// Tests one condition on an int for "=", "&gt;", "&gt;=", "&lt;", "&lt;=", and for
				/// inequality written as either "&lt;&gt;" or "!=". Any other operator text returns
				/// false, so the row fails.
				/// </summary>
				private static bool IntJudge(int value, string op, int parvalue)
				{
					bool pass = false;
					if ("=" == op) {
						pass = (value == parvalue);
					}
					else if (">" == op) {
					
						pass = (value > parvalue);
					}
					else if (">=" == op) {
					
						pass = (value >= parvalue);
					}
					else if ("<" == op) {
					
						pass = (value < parvalue);
					}
					else if ("<=" == op) {
					
						pass = (value <= parvalue);
					}
					else if ("<>" == op || "!=" == op) {
					
						pass = (value != parvalue);
					}
					
					return pass;
				}
				
				/// <summary>
				/// Float version of the same operators; equality holds only when the difference is
				/// below float.Epsilon, the smallest positive float.
				/// </summary>
				private static bool FloatJudge(float value, string op, float parvalue)
				{
					bool pass = false;
					if ("=" == op) {
						pass = (Math.Abs(value - parvalue) < float.Epsilon);
					}
					else if (">" == op) {
					
						pass = (value > parvalue);
					}
					else if (">=" == op) {
					
						pass = (value >= parvalue);
					}
					else if ("<" == op) {
					
						pass = (value < parvalue);
					}
					else if ("<=" == op) {
					
						pass = (value <= parvalue);
					}
					else if ("<>" == op || "!=" == op) {
					
						pass = (Math.Abs(value - parvalue) > float.Epsilon);
					}
					
					return pass;
				}
				
				/// <summary>
				/// Strings support only equality and the two inequality spellings; any ordering
				/// operator returns false.
				/// </summary>
				private static bool StringJudge(string value, string op, string parvalue)
				{
					bool pass = false;
					
					if ("=" == op) {
						pass = (value == parvalue);
					}
					else if ("<>" == op || "!=" == op) {
					
						pass = (value != parvalue);
					}
					
					return pass;
				}
			
			}
		}
	}
