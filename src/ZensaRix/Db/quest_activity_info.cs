/*
 * Keeps an in-memory copy of the quest_activity_info SQLite table and answers id lookups and
 * filtered queries over it. LoadAllData has to run first: it empties two static collections and
 * then fills both with the same row objects, dataMap keyed by id and dataList in read order.
 * Queries filter dataList in memory by ANDing column, operator and value triples. They can sort
 * the result on one field through reflection and return one page of it with a one-based start. A
 * query ordered on more than one field goes to the database instead, and the rows it reads are
 * merged into the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Mono.Data.Sqlite;
namespace ZensaRix.Db{
	/// <summary>
	/// All members are static, so there is one cache per process and every caller shares it.
	/// </summary>
	public class quest_activity_info {
		/// <summary>
		/// One table row. Each public field carries its column's name, which lets the ordered query
		/// find a sort field by column name through GetField. Every field is int or string,
		/// matching the GetInt32 and GetString reads.
		/// </summary>
		public class quest_activity_info_data {
			public int id;
			public int sort_id;
			public int task_name;
			public int task_obj;
			public string task_icon;
			public string pre_task;
			public string follow_task;
			public int task_type;
			public int open_level;
			public int open_type;
			public int open_date;
			public int close_date;
			public string open_time;
			public string close_time;
			public int obj_type;
			public int done_num;
			public int obj_length;
			public int obj_num;
			public int need_count;
			public int goto_ui;
			public int id1;
			public int num1;
			public int id2;
			public int num2;
			public int id3;
			public int num3;
			public int id4;
			public int num4;
			public int gets;

			/// <summary>
			/// Leaves every int at 0 and every string at null.
			/// </summary>
			public quest_activity_info_data() {
			}

			/// <summary>
			/// Arguments follow the column order used by readData and LoadAllData. Swapping two int
			/// parameters would still compile but would put values into the wrong fields.
			/// </summary>
			public quest_activity_info_data(int id, int sort_id, int task_name, int task_obj, string task_icon, string pre_task, string follow_task, int task_type, int open_level, int open_type, int open_date, int close_date, string open_time, string close_time, int obj_type, int done_num, int obj_length, int obj_num, int need_count, int goto_ui, int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4, int gets) {
				this.id = id;
				this.sort_id = sort_id;
				this.task_name = task_name;
				this.task_obj = task_obj;
				this.task_icon = task_icon;
				this.pre_task = pre_task;
				this.follow_task = follow_task;
				this.task_type = task_type;
				this.open_level = open_level;
				this.open_type = open_type;
				this.open_date = open_date;
				this.close_date = close_date;
				this.open_time = open_time;
				this.close_time = close_time;
				this.obj_type = obj_type;
				this.done_num = done_num;
				this.obj_length = obj_length;
				this.obj_num = obj_num;
				this.need_count = need_count;
				this.goto_ui = goto_ui;
				this.id1 = id1;
				this.num1 = num1;
				this.id2 = id2;
				this.num2 = num2;
				this.id3 = id3;
				this.num3 = num3;
				this.id4 = id4;
				this.num4 = num4;
				this.gets = gets;
			}
		}
		/// <summary>
		/// Table name passed to both ReadFullTable and SelectWhere.
		/// </summary>
		private const string tableName = "quest_activity_info";

		/// <summary>
		/// Lookup by id. SortedList keeps its keys ascending, and its Add throws on an id it
		/// already holds, which is why LoadAllData clears it first and readData checks ContainsKey.
		/// </summary>
		public static SortedList<int, quest_activity_info.quest_activity_info_data> dataMap = new SortedList<int, quest_activity_info.quest_activity_info_data>();

		/// <summary>
		/// Holds the same objects as dataMap, in the order rows were read. Every in-memory query
		/// scans this list, so results come in this order unless they are sorted.
		/// </summary>
		public static List<quest_activity_info.quest_activity_info_data> dataList = new List<quest_activity_info.quest_activity_info_data>();

		/// <summary>
		/// Number of cached rows, which is 0 before LoadAllData or after UnLoadAllData.
		/// </summary>
		public static int GetDataCount() {
			return dataList.Count;
		}
		/// <summary>
		/// Runs the in-memory filter and counts the matches. The null returned for an empty cache
		/// is turned into 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value){
			List<quest_activity_info_data> datalist = GetDataByQuery(col, op, value);
			if(null == datalist){
				return 0;
			}
			return datalist.Count;
		}
		/// <summary>
		/// Returns null for an unknown id or before loading, instead of the KeyNotFoundException
		/// the indexer would throw.
		/// </summary>
		public static quest_activity_info.quest_activity_info_data GetDataById(int id) {
			if (!quest_activity_info.dataMap.ContainsKey(id)) {
				return null;
			}
			return quest_activity_info.dataMap[id];
		}

		/// <summary>
		/// Builds data objects from the rows of a query that has already run and merges them into
		/// the cache. A row with a new id is added to both dataMap and dataList. For an id already
		/// cached, the cached object stays and the fresh object is only returned, so the returned
		/// list can hold objects that are not the cached instances.
		/// </summary>
		private static List<quest_activity_info.quest_activity_info_data> readData(SqliteDataReader reader){
			List<quest_activity_info.quest_activity_info_data> retlist = new List<quest_activity_info_data>();

			// Column positions are looked up by name once, before the loop, so each row is then
			// read by index.
			int ordinal_id = reader.GetOrdinal("id");
			int ordinal_sort_id = reader.GetOrdinal("sort_id");
			int ordinal_task_name = reader.GetOrdinal("task_name");
			int ordinal_task_obj = reader.GetOrdinal("task_obj");
			int ordinal_task_icon = reader.GetOrdinal("task_icon");
			int ordinal_pre_task = reader.GetOrdinal("pre_task");
			int ordinal_follow_task = reader.GetOrdinal("follow_task");
			int ordinal_task_type = reader.GetOrdinal("task_type");
			int ordinal_open_level = reader.GetOrdinal("open_level");
			int ordinal_open_type = reader.GetOrdinal("open_type");
			int ordinal_open_date = reader.GetOrdinal("open_date");
			int ordinal_close_date = reader.GetOrdinal("close_date");
			int ordinal_open_time = reader.GetOrdinal("open_time");
			int ordinal_close_time = reader.GetOrdinal("close_time");
			int ordinal_obj_type = reader.GetOrdinal("obj_type");
			int ordinal_done_num = reader.GetOrdinal("done_num");
			int ordinal_obj_length = reader.GetOrdinal("obj_length");
			int ordinal_obj_num = reader.GetOrdinal("obj_num");
			int ordinal_need_count = reader.GetOrdinal("need_count");
			int ordinal_goto_ui = reader.GetOrdinal("goto_ui");
			int ordinal_id1 = reader.GetOrdinal("id1");
			int ordinal_num1 = reader.GetOrdinal("num1");
			int ordinal_id2 = reader.GetOrdinal("id2");
			int ordinal_num2 = reader.GetOrdinal("num2");
			int ordinal_id3 = reader.GetOrdinal("id3");
			int ordinal_num3 = reader.GetOrdinal("num3");
			int ordinal_id4 = reader.GetOrdinal("id4");
			int ordinal_num4 = reader.GetOrdinal("num4");
			int ordinal_gets = reader.GetOrdinal("gets");
			while(reader.Read()){
				int quest_activity_info_id = reader.GetInt32(ordinal_id);
				int quest_activity_info_sort_id = reader.GetInt32(ordinal_sort_id);
				int quest_activity_info_task_name = reader.GetInt32(ordinal_task_name);
				int quest_activity_info_task_obj = reader.GetInt32(ordinal_task_obj);
				string quest_activity_info_task_icon = reader.GetString(ordinal_task_icon);
				string quest_activity_info_pre_task = reader.GetString(ordinal_pre_task);
				string quest_activity_info_follow_task = reader.GetString(ordinal_follow_task);
				int quest_activity_info_task_type = reader.GetInt32(ordinal_task_type);
				int quest_activity_info_open_level = reader.GetInt32(ordinal_open_level);
				int quest_activity_info_open_type = reader.GetInt32(ordinal_open_type);
				int quest_activity_info_open_date = reader.GetInt32(ordinal_open_date);
				int quest_activity_info_close_date = reader.GetInt32(ordinal_close_date);
				string quest_activity_info_open_time = reader.GetString(ordinal_open_time);
				string quest_activity_info_close_time = reader.GetString(ordinal_close_time);
				int quest_activity_info_obj_type = reader.GetInt32(ordinal_obj_type);
				int quest_activity_info_done_num = reader.GetInt32(ordinal_done_num);
				int quest_activity_info_obj_length = reader.GetInt32(ordinal_obj_length);
				int quest_activity_info_obj_num = reader.GetInt32(ordinal_obj_num);
				int quest_activity_info_need_count = reader.GetInt32(ordinal_need_count);
				int quest_activity_info_goto_ui = reader.GetInt32(ordinal_goto_ui);
				int quest_activity_info_id1 = reader.GetInt32(ordinal_id1);
				int quest_activity_info_num1 = reader.GetInt32(ordinal_num1);
				int quest_activity_info_id2 = reader.GetInt32(ordinal_id2);
				int quest_activity_info_num2 = reader.GetInt32(ordinal_num2);
				int quest_activity_info_id3 = reader.GetInt32(ordinal_id3);
				int quest_activity_info_num3 = reader.GetInt32(ordinal_num3);
				int quest_activity_info_id4 = reader.GetInt32(ordinal_id4);
				int quest_activity_info_num4 = reader.GetInt32(ordinal_num4);
				int quest_activity_info_gets = reader.GetInt32(ordinal_gets);
			
				quest_activity_info.quest_activity_info_data data = new quest_activity_info.quest_activity_info_data(quest_activity_info_id, quest_activity_info_sort_id, quest_activity_info_task_name, quest_activity_info_task_obj, quest_activity_info_task_icon, quest_activity_info_pre_task, quest_activity_info_follow_task, quest_activity_info_task_type, quest_activity_info_open_level, quest_activity_info_open_type, quest_activity_info_open_date, quest_activity_info_close_date, quest_activity_info_open_time, quest_activity_info_close_time, quest_activity_info_obj_type, quest_activity_info_done_num, quest_activity_info_obj_length, quest_activity_info_obj_num, quest_activity_info_need_count, quest_activity_info_goto_ui, quest_activity_info_id1, quest_activity_info_num1, quest_activity_info_id2, quest_activity_info_num2, quest_activity_info_id3, quest_activity_info_num3, quest_activity_info_id4, quest_activity_info_num4, quest_activity_info_gets);
				// Only the first object seen for an id enters the map; later rows with that id do
				// not replace it.
				if(!dataMap.ContainsKey(quest_activity_info_id)){
					dataMap.Add(quest_activity_info_id, data);
				}
				// Contains compares references, because the data class does not override Equals.
				// This keeps dataList in step with dataMap and adds no object twice.
				if(!dataList.Contains(dataMap[quest_activity_info_id])){
					dataList.Add(dataMap[quest_activity_info_id]);
				}
				// The freshly built object goes into the result even when its id was already
				// cached, so the result follows database order.
				retlist.Add(data);
			}
			// Closes the shared connection only after the loop has read every row from the reader.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return retlist;
		}

		/// <summary>
		/// Scans dataList in order and returns the first row that meets every condition, or null
		/// when nothing matches or the cache is empty. col, op and value are parallel arrays, so op
		/// and value must be at least as long as col. With an empty col, the first cached row is
		/// returned.
		/// </summary>
		public static quest_activity_info.quest_activity_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value){
			if(null == dataList || 0 >= dataList.Count){
				return null;
			}
			float[] pv = new float[value.Length];
			int[] piv = new int[value.Length];
			// Each value is parsed once, up front. int.TryParse leaves 0 when parsing fails: "12"
			// gives 12, while "1.5" or "abc" gives 0, so an int column is then compared with 0.
			for(int k = 0, j = value.Length; k < j; ++k){
				float.TryParse(value[k], out pv[k]);
				int.TryParse(value[k], out piv[k]);
			}
			bool bStatus = true;
			for(int i = 0, c = dataList.Count; i < c; ++i){
				// Reset for each row. Conditions are ANDed, and the inner loop stops at the first
				// false one.
				bStatus = true;
				// A column name that matches none of the branches leaves bStatus unchanged, so
				// that condition is ignored rather than failing the row.
				for(int u = 0; u < col.Length; ++u){
					string sc = col[u];
					if("id" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id, op[u], piv[u]);
					}
					else if("sort_id" == sc){
						bStatus = bStatus && IntJudge(dataList[i].sort_id, op[u], piv[u]);
					}
					else if("task_name" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_name, op[u], piv[u]);
					}
					else if("task_obj" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_obj, op[u], piv[u]);
					}
					else if("task_icon" == sc){
						// String columns are compared with the raw value text, and only equality
						// operators can succeed for them.
						bStatus = bStatus && StringJudge(dataList[i].task_icon, op[u], value[u]);
					}
					else if("pre_task" == sc){
						bStatus = bStatus && StringJudge(dataList[i].pre_task, op[u], value[u]);
					}
					else if("follow_task" == sc){
						bStatus = bStatus && StringJudge(dataList[i].follow_task, op[u], value[u]);
					}
					else if("task_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_type, op[u], piv[u]);
					}
					else if("open_level" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_level, op[u], piv[u]);
					}
					else if("open_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_type, op[u], piv[u]);
					}
					else if("open_date" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_date, op[u], piv[u]);
					}
					else if("close_date" == sc){
						bStatus = bStatus && IntJudge(dataList[i].close_date, op[u], piv[u]);
					}
					else if("open_time" == sc){
						bStatus = bStatus && StringJudge(dataList[i].open_time, op[u], value[u]);
					}
					else if("close_time" == sc){
						bStatus = bStatus && StringJudge(dataList[i].close_time, op[u], value[u]);
					}
					else if("obj_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_type, op[u], piv[u]);
					}
					else if("done_num" == sc){
						bStatus = bStatus && IntJudge(dataList[i].done_num, op[u], piv[u]);
					}
					else if("obj_length" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_length, op[u], piv[u]);
					}
					else if("obj_num" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_num, op[u], piv[u]);
					}
					else if("need_count" == sc){
						bStatus = bStatus && IntJudge(dataList[i].need_count, op[u], piv[u]);
					}
					else if("goto_ui" == sc){
						bStatus = bStatus && IntJudge(dataList[i].goto_ui, op[u], piv[u]);
					}
					else if("id1" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id1, op[u], piv[u]);
					}
					else if("num1" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num1, op[u], piv[u]);
					}
					else if("id2" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id2, op[u], piv[u]);
					}
					else if("num2" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num2, op[u], piv[u]);
					}
					else if("id3" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id3, op[u], piv[u]);
					}
					else if("num3" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num3, op[u], piv[u]);
					}
					else if("id4" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id4, op[u], piv[u]);
					}
					else if("num4" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num4, op[u], piv[u]);
					}
					else if("gets" == sc){
						bStatus = bStatus && IntJudge(dataList[i].gets, op[u], piv[u]);
					}
					if(!bStatus){
						break;
					}
				}
				// The first row whose conditions all hold ends the search.
				if(bStatus){
					return dataList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Matches rows the same way as GetFirstDataByQuery but collects every match in dataList
		/// order. Example: col {"task_type","open_level"}, op {"=","&lt;="}, value {"2","10"} keeps
		/// rows whose task_type is 2 and whose open_level is at most 10. Returns null when the
		/// cache is empty and an empty list when nothing matches.
		/// </summary>
		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
			if(null == dataList || 0 >= dataList.Count){
				return null;
			}
			float[] pv = new float[value.Length];
			int[] piv = new int[value.Length];
			for(int k = 0, j = value.Length; k < j; ++k){
				float.TryParse(value[k], out pv[k]);
				int.TryParse(value[k], out piv[k]);
			}
			// A new list, so sorting or paging the result later never reorders dataList.
			List<quest_activity_info_data> retlist = new List<quest_activity_info_data>();
			bool bStatus = true;
			for(int i = 0, c = dataList.Count; i < c; ++i){
				bStatus = true;
				for(int u = 0; u < col.Length; ++u){
					string sc = col[u];
					if("id" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id, op[u], piv[u]);
					}
					else if("sort_id" == sc){
						bStatus = bStatus && IntJudge(dataList[i].sort_id, op[u], piv[u]);
					}
					else if("task_name" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_name, op[u], piv[u]);
					}
					else if("task_obj" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_obj, op[u], piv[u]);
					}
					else if("task_icon" == sc){
						bStatus = bStatus && StringJudge(dataList[i].task_icon, op[u], value[u]);
					}
					else if("pre_task" == sc){
						bStatus = bStatus && StringJudge(dataList[i].pre_task, op[u], value[u]);
					}
					else if("follow_task" == sc){
						bStatus = bStatus && StringJudge(dataList[i].follow_task, op[u], value[u]);
					}
					else if("task_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].task_type, op[u], piv[u]);
					}
					else if("open_level" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_level, op[u], piv[u]);
					}
					else if("open_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_type, op[u], piv[u]);
					}
					else if("open_date" == sc){
						bStatus = bStatus && IntJudge(dataList[i].open_date, op[u], piv[u]);
					}
					else if("close_date" == sc){
						bStatus = bStatus && IntJudge(dataList[i].close_date, op[u], piv[u]);
					}
					else if("open_time" == sc){
						bStatus = bStatus && StringJudge(dataList[i].open_time, op[u], value[u]);
					}
					else if("close_time" == sc){
						bStatus = bStatus && StringJudge(dataList[i].close_time, op[u], value[u]);
					}
					else if("obj_type" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_type, op[u], piv[u]);
					}
					else if("done_num" == sc){
						bStatus = bStatus && IntJudge(dataList[i].done_num, op[u], piv[u]);
					}
					else if("obj_length" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_length, op[u], piv[u]);
					}
					else if("obj_num" == sc){
						bStatus = bStatus && IntJudge(dataList[i].obj_num, op[u], piv[u]);
					}
					else if("need_count" == sc){
						bStatus = bStatus && IntJudge(dataList[i].need_count, op[u], piv[u]);
					}
					else if("goto_ui" == sc){
						bStatus = bStatus && IntJudge(dataList[i].goto_ui, op[u], piv[u]);
					}
					else if("id1" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id1, op[u], piv[u]);
					}
					else if("num1" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num1, op[u], piv[u]);
					}
					else if("id2" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id2, op[u], piv[u]);
					}
					else if("num2" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num2, op[u], piv[u]);
					}
					else if("id3" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id3, op[u], piv[u]);
					}
					else if("num3" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num3, op[u], piv[u]);
					}
					else if("id4" == sc){
						bStatus = bStatus && IntJudge(dataList[i].id4, op[u], piv[u]);
					}
					else if("num4" == sc){
						bStatus = bStatus && IntJudge(dataList[i].num4, op[u], piv[u]);
					}
					else if("gets" == sc){
						bStatus = bStatus && IntJudge(dataList[i].gets, op[u], piv[u]);
					}
					if(!bStatus){
						break;
					}
				}
				if(bStatus){
					retlist.Add(dataList[i]);
				}
			}
			return retlist;
		}

		/// <summary>
		/// With more than one order field, the query is sent to the database through SelectWhere
		/// and read by readData. That path merges unseen rows into the cache and closes the
		/// connection. Otherwise the in-memory result is sorted on orderItem[0], so orderItem and
		/// orderOp need at least one entry in that branch.
		/// </summary>
		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){
			if(orderItem.Length > 1){
				// Selects every column so that readData finds all the ordinals it asks for.
				SqliteDataReader reader=DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem,orderOp);
				return readData(reader);
			}
			else{
				List<quest_activity_info.quest_activity_info_data> datalist = GetDataByQuery(col, op, value);
				// An empty cache yields null here, and no sorting is attempted.
				if(null == datalist){
					return null;
				}
				string orderitem = orderItem[0];
				string orderby = orderOp[0];
				// GetField finds a public instance field with exactly this name, matched
				// case-sensitively. The result sits in the static sortField that the comparers
				// read, so it must be set right before Sort and stay unchanged until Sort returns.
				sortField = typeof(quest_activity_info_data).GetField(orderitem);
				// "ASC" in any letter case sorts ascending; any other orderOp value sorts
				// descending.
				if("ASC" == orderby.ToUpper()){
					datalist.Sort(AscSort);
				}									
				else{
					datalist.Sort(DescSort);
				}
				return datalist;
			}			
		}

		/// <summary>
		/// Pages the unsorted in-memory result, with start counted from 1.
		/// </summary>
		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		/// <summary>
		/// items is not read; the call forwards to the overload without it, as do the three
		/// overloads below.
		/// </summary>
		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items){
			return GetDataByQuery(col, op, value);
		}

		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items){
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items){
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<quest_activity_info.quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items){
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		///
		/// 读取数据库
		///
		public static void LoadAllData() {
			// Clearing first lets the method run again to reload. Without it, dataMap.Add below
			// would throw on the first id already held.
			UnLoadAllData();
			// Reads every row of the table through the shared database access object.
			SqliteDataReader reader=DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int ordinal_id = reader.GetOrdinal("id");
			int ordinal_sort_id = reader.GetOrdinal("sort_id");
			int ordinal_task_name = reader.GetOrdinal("task_name");
			int ordinal_task_obj = reader.GetOrdinal("task_obj");
			int ordinal_task_icon = reader.GetOrdinal("task_icon");
			int ordinal_pre_task = reader.GetOrdinal("pre_task");
			int ordinal_follow_task = reader.GetOrdinal("follow_task");
			int ordinal_task_type = reader.GetOrdinal("task_type");
			int ordinal_open_level = reader.GetOrdinal("open_level");
			int ordinal_open_type = reader.GetOrdinal("open_type");
			int ordinal_open_date = reader.GetOrdinal("open_date");
			int ordinal_close_date = reader.GetOrdinal("close_date");
			int ordinal_open_time = reader.GetOrdinal("open_time");
			int ordinal_close_time = reader.GetOrdinal("close_time");
			int ordinal_obj_type = reader.GetOrdinal("obj_type");
			int ordinal_done_num = reader.GetOrdinal("done_num");
			int ordinal_obj_length = reader.GetOrdinal("obj_length");
			int ordinal_obj_num = reader.GetOrdinal("obj_num");
			int ordinal_need_count = reader.GetOrdinal("need_count");
			int ordinal_goto_ui = reader.GetOrdinal("goto_ui");
			int ordinal_id1 = reader.GetOrdinal("id1");
			int ordinal_num1 = reader.GetOrdinal("num1");
			int ordinal_id2 = reader.GetOrdinal("id2");
			int ordinal_num2 = reader.GetOrdinal("num2");
			int ordinal_id3 = reader.GetOrdinal("id3");
			int ordinal_num3 = reader.GetOrdinal("num3");
			int ordinal_id4 = reader.GetOrdinal("id4");
			int ordinal_num4 = reader.GetOrdinal("num4");
			int ordinal_gets = reader.GetOrdinal("gets");
			while(reader.Read()){
				int quest_activity_info_id = reader.GetInt32(ordinal_id);
				int quest_activity_info_sort_id = reader.GetInt32(ordinal_sort_id);
				int quest_activity_info_task_name = reader.GetInt32(ordinal_task_name);
				int quest_activity_info_task_obj = reader.GetInt32(ordinal_task_obj);
				string quest_activity_info_task_icon = reader.GetString(ordinal_task_icon);
				string quest_activity_info_pre_task = reader.GetString(ordinal_pre_task);
				string quest_activity_info_follow_task = reader.GetString(ordinal_follow_task);
				int quest_activity_info_task_type = reader.GetInt32(ordinal_task_type);
				int quest_activity_info_open_level = reader.GetInt32(ordinal_open_level);
				int quest_activity_info_open_type = reader.GetInt32(ordinal_open_type);
				int quest_activity_info_open_date = reader.GetInt32(ordinal_open_date);
				int quest_activity_info_close_date = reader.GetInt32(ordinal_close_date);
				string quest_activity_info_open_time = reader.GetString(ordinal_open_time);
				string quest_activity_info_close_time = reader.GetString(ordinal_close_time);
				int quest_activity_info_obj_type = reader.GetInt32(ordinal_obj_type);
				int quest_activity_info_done_num = reader.GetInt32(ordinal_done_num);
				int quest_activity_info_obj_length = reader.GetInt32(ordinal_obj_length);
				int quest_activity_info_obj_num = reader.GetInt32(ordinal_obj_num);
				int quest_activity_info_need_count = reader.GetInt32(ordinal_need_count);
				int quest_activity_info_goto_ui = reader.GetInt32(ordinal_goto_ui);
				int quest_activity_info_id1 = reader.GetInt32(ordinal_id1);
				int quest_activity_info_num1 = reader.GetInt32(ordinal_num1);
				int quest_activity_info_id2 = reader.GetInt32(ordinal_id2);
				int quest_activity_info_num2 = reader.GetInt32(ordinal_num2);
				int quest_activity_info_id3 = reader.GetInt32(ordinal_id3);
				int quest_activity_info_num3 = reader.GetInt32(ordinal_num3);
				int quest_activity_info_id4 = reader.GetInt32(ordinal_id4);
				int quest_activity_info_num4 = reader.GetInt32(ordinal_num4);
				int quest_activity_info_gets = reader.GetInt32(ordinal_gets);

				quest_activity_info.quest_activity_info_data data = new quest_activity_info.quest_activity_info_data(quest_activity_info_id, quest_activity_info_sort_id, quest_activity_info_task_name, quest_activity_info_task_obj, quest_activity_info_task_icon, quest_activity_info_pre_task, quest_activity_info_follow_task, quest_activity_info_task_type, quest_activity_info_open_level, quest_activity_info_open_type, quest_activity_info_open_date, quest_activity_info_close_date, quest_activity_info_open_time, quest_activity_info_close_time, quest_activity_info_obj_type, quest_activity_info_done_num, quest_activity_info_obj_length, quest_activity_info_obj_num, quest_activity_info_need_count, quest_activity_info_goto_ui, quest_activity_info_id1, quest_activity_info_num1, quest_activity_info_id2, quest_activity_info_num2, quest_activity_info_id3, quest_activity_info_num3, quest_activity_info_id4, quest_activity_info_num4, quest_activity_info_gets);

				// Unlike readData, there is no ContainsKey check here. Two rows with the same id
				// make SortedList.Add throw and end the load, with the earlier rows already
				// cached.
				dataMap.Add(quest_activity_info_id, data);
				dataList.Add(data);
			}
			// Closes the shared connection once every row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// Empties both collections together so they stay in step. Afterwards queries return null
		/// and GetDataCount returns 0.
		/// </summary>
		public static void UnLoadAllData() {
			quest_activity_info.dataMap.Clear();
			quest_activity_info.dataList.Clear();
		}

		/// <summary>
		/// Takes up to count items starting at the one-based position star. Example: with a list of
		/// 5, star 4 and count 3 give the items at indices 3 and 4, then the end of the list stops
		/// it. star must be at least 1, since 0 would index -1. A count of 0 or less gives an empty
		/// list, and a null list is passed through as null.
		/// </summary>
		private static List<quest_activity_info.quest_activity_info_data> GetListByIndex(List<quest_activity_info.quest_activity_info_data> list, int star, int count) {
			if (null == list) {
				return null;
			}
			List<quest_activity_info.quest_activity_info_data> retlist = new List<quest_activity_info.quest_activity_info_data>();
			int c = 0;
			int tempStar = star - 1;
			while (c < count) {
				if (list.Count <= tempStar) {
					return retlist;
				}
				retlist.Add(list [tempStar]);
				++c;
				++tempStar;
			}
			return retlist;
		}

		/// <summary>
		/// The field that AscSort and DescSort compare. The ordered query sets it before each Sort,
		/// and this one static slot is shared by all callers.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Orders two rows ascending by sortField. The first value is unboxed and the second stays
		/// boxed, going to CompareTo(object). For strings this comparison is culture-aware. Example
		/// for sort_id: 3 against 5 gives a negative result, so 3 comes first.
		/// </summary>
		private static int AscSort(quest_activity_info.quest_activity_info_data one, quest_activity_info.quest_activity_info_data two) {
			// When no field was found, every pair reports 1, so no field sets the resulting order.
			if (null == sortField) {
				return 1;
			}
			object v1 = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string)) {
				return v1.ToString().CompareTo((sortField.GetValue(two)));
			}
			else if (sortField.FieldType == typeof(float)) {
				return Convert.ToSingle(v1).CompareTo((sortField.GetValue(two)));
			}
			else if (sortField.FieldType == typeof(int)) {
				return Convert.ToInt32(v1).CompareTo((sortField.GetValue(two)));
			}
			else {
				return 1;
			}
		}

		/// <summary>
		/// Runs the same comparison as AscSort and flips its sign into -1, 1 or 0. For example, 5
		/// against 3 gives a positive flag, which returns -1 and puts 5 first.
		/// </summary>
		private static int DescSort(quest_activity_info.quest_activity_info_data one, quest_activity_info.quest_activity_info_data two) {
			if (null == sortField) {
				return 1;
			}
			// flag stays 0 for a field type other than string, float or int, so such pairs count
			// as equal here, whereas AscSort returns 1 for them.
			int flag = 0;
			object v1 = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string)) {
				flag = (v1.ToString().CompareTo((sortField.GetValue(two))));
			}
			else if (sortField.FieldType == typeof(float)) {
				flag = (Convert.ToSingle(v1).CompareTo((sortField.GetValue(two))));
			}
			else if (sortField.FieldType == typeof(int)) {
				flag = Convert.ToInt32(v1).CompareTo((sortField.GetValue(two)));
			}
			if (flag > 0) {
				return -1;
			}
			else if (flag < 0) {
				return 1;
			}
			else {
				return 0;
			}
		}

		/// <summary>
		/// Compares the row value on the left with the query value on the right according to the
		/// operator text. Both "&lt;&gt;" and "!=" mean not equal, and an unknown operator makes
		/// the condition false. Example: value 7, op "&gt;=", parvalue 5 gives true.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue) {
			bool flag = false;
			if ("=" == op) {
				flag = (value == parvalue);
			}
			else if (">" == op) {
				flag = (value > parvalue);
			}
			else if (">=" == op) {
				flag = (value >= parvalue);
			}
			else if ("<" == op) {
				flag = (value < parvalue);
			}
			else if ("<=" == op) {
				flag = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op) {
				flag = (value != parvalue);
			}
			return flag;
		}

		/// <summary>
		/// Float counterpart of IntJudge. Single.Epsilon is the smallest positive float, so the
		/// absolute difference is below it only when it is exactly zero. That makes "=" exact
		/// equality and "&lt;&gt;" or "!=" any nonzero difference.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue) {
			bool flag = false;
			if ("=" == op) {
				flag = (Math.Abs(value - parvalue) < Single.Epsilon);
			}
			else if (">" == op) {
				flag = (value > parvalue);
			}
			else if (">=" == op) {
				flag = (value >= parvalue);
			}
			else if ("<" == op) {
				flag = (value < parvalue);
			}
			else if ("<=" == op) {
				flag = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op) {
				flag = (Math.Abs(value - parvalue) > Single.Epsilon);
			}
			return flag;
		}

		/// <summary>
		/// Strings support only "=", "&lt;&gt;" and "!="; ordering operators such as "&gt;" give
		/// false. The == and != used here are ordinal and case-sensitive, and null equals null.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue) {
			bool flag = false;
			if ("=" == op) {
				flag = (value == parvalue);
			}
			else if ("<>" == op || "!=" == op) {
				flag = (value != parvalue);
			}
			return flag;
		}

	}
}
