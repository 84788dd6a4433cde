/*
 * Caches the broadcast_info SQLite table in memory and serves id lookups and filtered, sorted and
 * paged queries over it. LoadAllData fills dataMap, ordered by id, and dataList, in reader order,
 * from a full-table read through DataBaseMgr's static accessor. Filtering walks dataList and
 * compares each named field as an integer against a parsed value, ANDing all conditions. A single
 * order field is sorted in memory by reflection through the shared sortField. Several order fields
 * send the query to the database, and readData adds any new rows to the cache.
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
			public class broadcast_info
			{
				private const string tableName = "broadcast_info";
				/// <summary>
				/// Holds one row; the ten public int fields mirror the table's columns by name, and
				/// the full constructor receives them in the order the readers fetch them.
				/// </summary>
				public class broadcast_info_data
				{
					public int id;
					public int LV1_min;
					public int LV1_max;
					public int priority1;
					public int LV2_min;
					public int LV2_max;
					public int priority2;
					public int open;
					public int num;
					public int messag_id;

					public broadcast_info_data(){}
					public broadcast_info_data(int id,int LV1_min,int LV1_max,int priority1,int LV2_min,int LV2_max,int priority2,int open,int num,int messag_id)
					{
						this.id = id;
						this.LV1_min = LV1_min;
						this.LV1_max = LV1_max;
						this.priority1 = priority1;
						this.LV2_min = LV2_min;
						this.LV2_max = LV2_max;
						this.priority2 = priority2;
						this.open = open;
						this.num = num;
						this.messag_id = messag_id;
					}

				}

				/// <summary>
				/// Id index for GetDataById; SortedList keeps its keys ascending regardless of the
				/// order rows were read.
				/// </summary>
				public static SortedList<int,broadcast_info_data> dataMap = new SortedList<int,broadcast_info_data>();
				/// <summary>
				/// Scanned by every in-memory query, so its order, the reader's row order, is the
				/// order unsorted results come back in.
				/// </summary>
				public static List<broadcast_info_data> dataList = new List<broadcast_info_data>();
				/// <summary>
				/// Written by the single-field ordered query right before List.Sort and read inside
				/// both comparers; it is static, so the latest ordered query decides its value.
				/// </summary>
				private static FieldInfo sortField;

				/// <summary>
				/// Size of the whole cache; 0 before LoadAllData or after UnLoadAllData.
				/// </summary>
				public static int GetDataCount(){
					return dataList.Count;
				}
				
				/// <summary>
				/// Counts matches of the unpaged filter, treating the null an empty cache produces
				/// as 0.
				/// </summary>
				public static int GetDataCount(string[] col, string[] op, string[] value)
				{
					List<broadcast_info_data> list = GetDataByQuery(col, op, value);
					
					if (null == list) {
						return 0;
					}
					
					return list.Count;
				}
				
				/// <summary>
				/// Reads only dataMap, so an id not yet cached gives null even if the table holds
				/// it.
				/// </summary>
				public static broadcast_info_data GetDataById(int id)
				{
					if (dataMap.ContainsKey(id))
					
					{
						return dataMap[id];
					}
					
					return null;
				}
				
				/// <summary>
				/// Builds data objects from a reader that has not yet been advanced and folds them
				/// into the cache. An id new to dataMap is added there. dataList gains the object
				/// only when dataMap now holds that very object, so a row whose id was already
				/// cached is returned but not listed twice. The returned list includes every row
				/// read.
				/// </summary>
				private static List<broadcast_info_data> readData( SqliteDataReader reader)
				{
					List<broadcast_info_data> arr = new List<broadcast_info_data>();
					// Ordinals are looked up once by column name, so the loop reads by index and
					// does not depend on the column order of the query.
					int _id = reader.GetOrdinal("id");
					int _LV1_min = reader.GetOrdinal("LV1_min");
					int _LV1_max = reader.GetOrdinal("LV1_max");
					int _priority1 = reader.GetOrdinal("priority1");
					int _LV2_min = reader.GetOrdinal("LV2_min");
					int _LV2_max = reader.GetOrdinal("LV2_max");
					int _priority2 = reader.GetOrdinal("priority2");
					int _open = reader.GetOrdinal("open");
					int _num = reader.GetOrdinal("num");
					int _messag_id = reader.GetOrdinal("messag_id");
					while (reader.Read())
					{
							int id = reader.GetInt32(_id);
							int LV1_min = reader.GetInt32(_LV1_min);
							int LV1_max = reader.GetInt32(_LV1_max);
							int priority1 = reader.GetInt32(_priority1);
							int LV2_min = reader.GetInt32(_LV2_min);
							int LV2_max = reader.GetInt32(_LV2_max);
							int priority2 = reader.GetInt32(_priority2);
							int open = reader.GetInt32(_open);
							int num = reader.GetInt32(_num);
							int messag_id = reader.GetInt32(_messag_id);
	
						broadcast_info_data data = new broadcast_info_data(id,LV1_min,LV1_max,priority1,LV2_min,LV2_max,priority2,open,num,messag_id);
						if (!dataMap.ContainsKey(id))
						{
							dataMap.Add(id,data);
						}
						if(dataMap[id] == data)
						{
							dataList.Add(data);
						}
						arr.Add(data);
					}
					
					// The shared connection is closed after every row has been copied out.
					DataBaseMgr.GetInstance().staticDBA.Close();
					
					return arr;
				}
				/// <summary>
				/// Gives the first row, in dataList order, for which all conditions hold, or null
				/// if none does or nothing is cached. For example, col {"open","LV1_min"}, op
				/// {"=","&lt;="} and value {"1","10"} returns the first row with open 1 and LV1_min
				/// at most 10.
				/// </summary>
				public static broadcast_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value){
					if (null == dataList || 0 >= dataList.Count) {
						return null;
					}
					float[] parFloat = new float[value.Length];
					int[] parInt = new int[value.Length];
					// Values are parsed before scanning; an unparsable value becomes 0 in parInt,
					// so the condition compares against 0.
					for (int i = 0, count = value.Length; i < count; i++) {
						float.TryParse(value[i], out parFloat[i]);
						int.TryParse(value[i], out parInt[i]);
					}
					bool pass = true;
					for (int i = 0, count = dataList.Count; i < count; i++) {
						// Resetting pass per row makes conditions ANDed within a row only; with no
						// conditions at all, the first row is returned.
						pass = true;
						for (int j = 0; j < col.Length; j++) {
							string nameCol = col[j];
							// The name must match exactly, case included; an unrecognised name
							// skips the condition rather than failing the row.
							if ("id" == nameCol) {
								pass = pass && IntJudge(dataList[i].id, op[j], parInt[j]);
							}
							else if ("LV1_min" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV1_min, op[j], parInt[j]);
							}
							else if ("LV1_max" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV1_max, op[j], parInt[j]);
							}
							else if ("priority1" == nameCol) {
								pass = pass && IntJudge(dataList[i].priority1, op[j], parInt[j]);
							}
							else if ("LV2_min" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV2_min, op[j], parInt[j]);
							}
							else if ("LV2_max" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV2_max, op[j], parInt[j]);
							}
							else if ("priority2" == nameCol) {
								pass = pass && IntJudge(dataList[i].priority2, op[j], parInt[j]);
							}
							else if ("open" == nameCol) {
								pass = pass && IntJudge(dataList[i].open, op[j], parInt[j]);
							}
							else if ("num" == nameCol) {
								pass = pass && IntJudge(dataList[i].num, op[j], parInt[j]);
							}
							else if ("messag_id" == nameCol) {
								pass = pass && IntJudge(dataList[i].messag_id, op[j], parInt[j]);
							}
							// Leaves the condition loop early once the row has failed.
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
				/// Returns every row meeting all conditions, in dataList order. An empty cache
				/// yields null, whereas a loaded cache with no matches yields an empty list, so
				/// callers must handle both.
				/// </summary>
				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
					List<broadcast_info_data> retList = new List<broadcast_info_data>();
					bool pass = true;
					// Each row is checked independently, so the result holds a subset of dataList
					// in its original order.
					for (int i = 0, count = dataList.Count; i < count; i++) {
						pass = true;
						for (int j = 0; j < col.Length; j++) {
							string nameCol = col[j];
							if ("id" == nameCol) {
								pass = pass && IntJudge(dataList[i].id, op[j], parInt[j]);
							}
							else if ("LV1_min" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV1_min, op[j], parInt[j]);
							}
							else if ("LV1_max" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV1_max, op[j], parInt[j]);
							}
							else if ("priority1" == nameCol) {
								pass = pass && IntJudge(dataList[i].priority1, op[j], parInt[j]);
							}
							else if ("LV2_min" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV2_min, op[j], parInt[j]);
							}
							else if ("LV2_max" == nameCol) {
								pass = pass && IntJudge(dataList[i].LV2_max, op[j], parInt[j]);
							}
							else if ("priority2" == nameCol) {
								pass = pass && IntJudge(dataList[i].priority2, op[j], parInt[j]);
							}
							else if ("open" == nameCol) {
								pass = pass && IntJudge(dataList[i].open, op[j], parInt[j]);
							}
							else if ("num" == nameCol) {
								pass = pass && IntJudge(dataList[i].num, op[j], parInt[j]);
							}
							else if ("messag_id" == nameCol) {
								pass = pass && IntJudge(dataList[i].messag_id, op[j], parInt[j]);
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
				/// Sorts filtered results. Two or more order fields send the query, filters
				/// included, to SelectWhere, and the rows come back through readData, which also
				/// adds new ids to the cache. One field filters in memory and sorts by
				/// orderItem[0], so orderItem and orderOp need at least one element.
				/// </summary>
				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
				{
					if (orderItem.Length > 1) // 仅支持一个排序字段
					{	
						SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new String[] { "*" },col, op, value,orderItem, orderOp);					
						return readData(reader);
					}
					
					List<broadcast_info_data> list = GetDataByQuery(col, op, value);
					if (null == list) {
						return null;
					}
					
					string name = orderItem[0];
					string shunxu = orderOp[0];
					
					// The field is found by exact public name; with no match sortField is null and
					// both comparers answer 1 for every pair.
					sortField = typeof(broadcast_info_data).GetField(name);
					// ToUpper makes "asc" and "Asc" ascending; every other string, including
					// "DESC", sorts descending.
					if ("ASC" == shunxu.ToUpper()) {
						list.Sort( AscSort);
					}
					else {
						list.Sort(DescSort);
					}
					return list;
				}
				/// <summary>
				/// Filter then page: start counts from 1, so start 1 with count 10 takes up to the
				/// first ten matches.
				/// </summary>
				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
				{
					return GetListByIndex(GetDataByQuery(col, op, value), start, count);
				}
				
				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
				{
					return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
				}
				/// <summary>
				/// The items argument is ignored here and in the next three overloads, each of
				/// which calls its counterpart without it.
				/// </summary>
				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value);
				}

				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, orderItem, orderOp);
				}

				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, start, count);
				}

				public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
				{
					return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
				}

				/// <summary>
				/// Clears the cache and reloads it from the full table, so repeated calls do not
				/// pile up rows. dataMap.Add throws on a duplicate id, which ends the load with an
				/// exception.
				/// </summary>
				public static void LoadAllData(){
					UnLoadAllData();
					SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
					int _id = reader.GetOrdinal("id");
					int _LV1_min = reader.GetOrdinal("LV1_min");
					int _LV1_max = reader.GetOrdinal("LV1_max");
					int _priority1 = reader.GetOrdinal("priority1");
					int _LV2_min = reader.GetOrdinal("LV2_min");
					int _LV2_max = reader.GetOrdinal("LV2_max");
					int _priority2 = reader.GetOrdinal("priority2");
					int _open = reader.GetOrdinal("open");
					int _num = reader.GetOrdinal("num");
					int _messag_id = reader.GetOrdinal("messag_id");
					while(reader.Read()){
								int id = reader.GetInt32(_id);
								int LV1_min = reader.GetInt32(_LV1_min);
								int LV1_max = reader.GetInt32(_LV1_max);
								int priority1 = reader.GetInt32(_priority1);
								int LV2_min = reader.GetInt32(_LV2_min);
								int LV2_max = reader.GetInt32(_LV2_max);
								int priority2 = reader.GetInt32(_priority2);
								int open = reader.GetInt32(_open);
								int num = reader.GetInt32(_num);
								int messag_id = reader.GetInt32(_messag_id);

						broadcast_info_data data = new broadcast_info_data(id,LV1_min,LV1_max,priority1,LV2_min,LV2_max,priority2,open,num,messag_id);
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
				/// Copies count entries starting at the 1-based position star. With 5 rows, star 4
				/// and count 3, si runs 3 and 4 and then hits 5, which equals Count, so 2 rows come
				/// back. A null list returns null, count 0 or below returns an empty list, and star
				/// must be 1 or more.
				/// </summary>
				private static List<broadcast_info_data> GetListByIndex(List<broadcast_info_data> list, int star, int count)
				{
					if (null == list) {
						return null;
					}
					List<broadcast_info_data> retList = new List<broadcast_info_data>();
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
				/// Reads the sorted field from both rows and calls CompareTo on the first value,
				/// typed as string, float or int, passing the second as an object; this gives
				/// ascending order. Any other field type answers 1.
				/// </summary>
				private static int AscSort(broadcast_info_data one, broadcast_info_data two)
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
				/// Makes the ascending comparison and inverts its sign: for 2 against 7 the
				/// comparison is -1, returned as 1, so 7 sorts ahead of 2.
				/// </summary>
				private static int DescSort(broadcast_info_data one, broadcast_info_data two)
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
				/// Evaluates one integer condition; "&lt;&gt;" and "!=" both mean not equal, and an
				/// operator outside the six handled forms fails the row.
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
				/// Floating-point counterpart; "=" holds only when the absolute difference is under
				/// float.Epsilon, and "&lt;&gt;" or "!=" only when it is above it.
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
				/// Handles only equality and inequality of strings; every other operator, including
				/// "&lt;" and "&gt;", returns false.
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
