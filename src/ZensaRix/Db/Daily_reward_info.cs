/*
 * Keeps an in-memory copy of the daily_reward_info table and serves lookups by id and filtered,
 * sorted or paged queries over its rows. LoadAllData reads the whole table through DataBaseMgr's
 * staticDBA, after clearing dataMap (keyed by id) and dataList (read order), and fills both with
 * the same objects. The in-memory query overloads scan dataList, test each row against parallel
 * column, operator and value arrays joined with AND, and then sort by one reflected field or take
 * a 1-based page. Ordering on two or more fields goes to the database instead, and readData merges
 * the returned rows into the caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
namespace ZensaRix.Db
{
	public class daily_reward_info
	{
		const string tableName = "daily_reward_info";

		/// <summary>
		/// Sorted by id; GetDataById reads from here.
		/// </summary>
		public static SortedList<int,daily_reward_info_data> dataMap = new SortedList<int,daily_reward_info_data>();

		/// <summary>
		/// Rows in read order; all in-memory filtering walks this list, so unsorted results keep
		/// this order.
		/// </summary>
		public static List<daily_reward_info_data> dataList = new List<daily_reward_info_data>();

		/// <summary>
		/// One table row. The constructor takes all 23 columns in the order readData and
		/// LoadAllData read them. task_icon, open_time and close_time are strings and every other
		/// column is an int.
		/// </summary>
		public class daily_reward_info_data{  
			public int id;
			public int sort_id;
			public int task_name;
			public int task_obj;
			public string task_icon;
			public int follow_task;
			public int task_type;
			public int open_level;
			public string open_time;
			public string close_time;
			public int obj_type;
			public int done_num;
			public int obj_num;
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
			public daily_reward_info_data(){}
			public daily_reward_info_data( int id, int sort_id, int task_name, int task_obj, string task_icon, int follow_task, int task_type, int open_level, string open_time, string close_time, int obj_type, int done_num, int obj_num, int goto_ui, int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4, int gets ){
				this.id = id;
				this.sort_id = sort_id;
				this.task_name = task_name;
				this.task_obj = task_obj;
				this.task_icon = task_icon;
				this.follow_task = follow_task;
				this.task_type = task_type;
				this.open_level = open_level;
				this.open_time = open_time;
				this.close_time = close_time;
				this.obj_type = obj_type;
				this.done_num = done_num;
				this.obj_num = obj_num;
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

		public static int GetDataCount(){
			return dataList.Count;
		}

		/// <summary>
		/// A null query result from an empty cache counts as 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op,string[] value){
			List<daily_reward_info_data> list = GetDataByQuery(col,op,value);
			if( null == list) return 0;
			return list.Count;
		}

		/// <summary>
		/// Returns null for an id that is not loaded, instead of the exception the SortedList
		/// indexer would throw.
		/// </summary>
		public static daily_reward_info_data GetDataById(int id){
			if(!dataMap.ContainsKey(id)) return null;
			return dataMap[id];
		}

		/// <summary>
		/// Builds rows from a reader returned by SelectWhere and returns them in the database's
		/// order. An id missing from dataMap is added with the new object; dataList then receives
		/// the new object if dataMap's entry for that id is not already in it. The shared
		/// connection is closed after the last row.
		/// </summary>
		private static List<daily_reward_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader){
			List<daily_reward_info_data> list = new List<daily_reward_info_data>();
			// All 23 ordinals are resolved once before the loop, so a missing column fails here
			// before any row is read.
			int id_pos = reader.GetOrdinal("id");
			int sort_id_pos = reader.GetOrdinal("sort_id");
			int task_name_pos = reader.GetOrdinal("task_name");
			int task_obj_pos = reader.GetOrdinal("task_obj");
			int task_icon_pos = reader.GetOrdinal("task_icon");
			int follow_task_pos = reader.GetOrdinal("follow_task");
			int task_type_pos = reader.GetOrdinal("task_type");
			int open_level_pos = reader.GetOrdinal("open_level");
			int open_time_pos = reader.GetOrdinal("open_time");
			int close_time_pos = reader.GetOrdinal("close_time");
			int obj_type_pos = reader.GetOrdinal("obj_type");
			int done_num_pos = reader.GetOrdinal("done_num");
			int obj_num_pos = reader.GetOrdinal("obj_num");
			int goto_ui_pos = reader.GetOrdinal("goto_ui");
			int id1_pos = reader.GetOrdinal("id1");
			int num1_pos = reader.GetOrdinal("num1");
			int id2_pos = reader.GetOrdinal("id2");
			int num2_pos = reader.GetOrdinal("num2");
			int id3_pos = reader.GetOrdinal("id3");
			int num3_pos = reader.GetOrdinal("num3");
			int id4_pos = reader.GetOrdinal("id4");
			int num4_pos = reader.GetOrdinal("num4");
			int gets_pos = reader.GetOrdinal("gets");
			while(reader.Read()){
				
				int id = reader.GetInt32(id_pos);
				int sort_id = reader.GetInt32(sort_id_pos);
				int task_name = reader.GetInt32(task_name_pos);
				int task_obj = reader.GetInt32(task_obj_pos);
				string task_icon = reader.GetString(task_icon_pos);
				int follow_task = reader.GetInt32(follow_task_pos);
				int task_type = reader.GetInt32(task_type_pos);
				int open_level = reader.GetInt32(open_level_pos);
				string open_time = reader.GetString(open_time_pos);
				string close_time = reader.GetString(close_time_pos);
				int obj_type = reader.GetInt32(obj_type_pos);
				int done_num = reader.GetInt32(done_num_pos);
				int obj_num = reader.GetInt32(obj_num_pos);
				int goto_ui = reader.GetInt32(goto_ui_pos);
				int id1 = reader.GetInt32(id1_pos);
				int num1 = reader.GetInt32(num1_pos);
				int id2 = reader.GetInt32(id2_pos);
				int num2 = reader.GetInt32(num2_pos);
				int id3 = reader.GetInt32(id3_pos);
				int num3 = reader.GetInt32(num3_pos);
				int id4 = reader.GetInt32(id4_pos);
				int num4 = reader.GetInt32(num4_pos);
				int gets = reader.GetInt32(gets_pos);
				daily_reward_info_data _tmpdata = new daily_reward_info_data(id, sort_id, task_name, task_obj, task_icon, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_num, goto_ui, id1, num1, id2, num2, id3, num3, id4, num4, gets);
				if(!dataMap.ContainsKey(id)){
					dataMap.Add(id,_tmpdata);
				}
				if(!dataList.Contains(dataMap[id])){
					dataList.Add(_tmpdata);
				}
				// The returned list always holds the newly built objects, whether or not the id
				// was already cached.
				list.Add(_tmpdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}

		/// <summary>
		/// Runs the same per-row test as GetDataByQuery but returns the first passing row in
		/// dataList order, or null when none passes or nothing is loaded.
		/// </summary>
		public static daily_reward_info_data GetFirstDataByQuery(string [] col, string [] op,string [] value){
			if(null == dataList || 0 >= dataList.Count) return null;
			float [] tmpFValue = new float[value.Length];
			int [] tmpIValue = new int[value.Length];
			// Both parses run for every value; a failed int parse leaves 0, so task_type = "x"
			// matches rows whose task_type is 0.
			for(int i=0,len=value.Length; i<len; i++){
				float.TryParse(value[i],out tmpFValue[i]);
				int.TryParse(value[i],out tmpIValue[i]);
			}
			bool flag = true;
			for(int j=0, len=dataList.Count; j<len; j++){
				flag = true;
				for(int k=0; k<col.Length; k++){
					string item = col[k];
					// Each column name picks its field and comparer. The three string columns use
					// StringJudge with the raw text, and all others use IntJudge with the parsed
					// integer. An unknown name matches no branch and is ignored.
					if("id" == item){
						flag = flag && IntJudge(dataList[j].id,op[k],tmpIValue[k]);
					}
					else if("sort_id" == item){
						flag = flag && IntJudge(dataList[j].sort_id,op[k],tmpIValue[k]);
					}
					else if("task_name" == item){
						flag = flag && IntJudge(dataList[j].task_name,op[k],tmpIValue[k]);
					}
					else if("task_obj" == item){
						flag = flag && IntJudge(dataList[j].task_obj,op[k],tmpIValue[k]);
					}
					else if("task_icon" == item){
						flag = flag && StringJudge(dataList[j].task_icon,op[k],value[k]);
					}
					else if("follow_task" == item){
						flag = flag && IntJudge(dataList[j].follow_task,op[k],tmpIValue[k]);
					}
					else if("task_type" == item){
						flag = flag && IntJudge(dataList[j].task_type,op[k],tmpIValue[k]);
					}
					else if("open_level" == item){
						flag = flag && IntJudge(dataList[j].open_level,op[k],tmpIValue[k]);
					}
					else if("open_time" == item){
						// open_time and close_time are compared as text, and only for = and <> or
						// !=, so a < or > condition on them fails every row.
						flag = flag && StringJudge(dataList[j].open_time,op[k],value[k]);
					}
					else if("close_time" == item){
						flag = flag && StringJudge(dataList[j].close_time,op[k],value[k]);
					}
					else if("obj_type" == item){
						flag = flag && IntJudge(dataList[j].obj_type,op[k],tmpIValue[k]);
					}
					else if("done_num" == item){
						flag = flag && IntJudge(dataList[j].done_num,op[k],tmpIValue[k]);
					}
					else if("obj_num" == item){
						flag = flag && IntJudge(dataList[j].obj_num,op[k],tmpIValue[k]);
					}
					else if("goto_ui" == item){
						flag = flag && IntJudge(dataList[j].goto_ui,op[k],tmpIValue[k]);
					}
					else if("id1" == item){
						flag = flag && IntJudge(dataList[j].id1,op[k],tmpIValue[k]);
					}
					else if("num1" == item){
						flag = flag && IntJudge(dataList[j].num1,op[k],tmpIValue[k]);
					}
					else if("id2" == item){
						flag = flag && IntJudge(dataList[j].id2,op[k],tmpIValue[k]);
					}
					else if("num2" == item){
						flag = flag && IntJudge(dataList[j].num2,op[k],tmpIValue[k]);
					}
					else if("id3" == item){
						flag = flag && IntJudge(dataList[j].id3,op[k],tmpIValue[k]);
					}
					else if("num3" == item){
						flag = flag && IntJudge(dataList[j].num3,op[k],tmpIValue[k]);
					}
					else if("id4" == item){
						flag = flag && IntJudge(dataList[j].id4,op[k],tmpIValue[k]);
					}
					else if("num4" == item){
						flag = flag && IntJudge(dataList[j].num4,op[k],tmpIValue[k]);
					}
					else if("gets" == item){
						flag = flag && IntJudge(dataList[j].gets,op[k],tmpIValue[k]);
					}
					// Stops checking a row once one condition fails, since the conditions are
					// joined with AND.
					if(!flag) break;
				}
				if(flag) return dataList[j];
			}
			return null;
		}

		/// <summary>
		/// col drives the loop, and op and value are indexed alongside it, so both must be at least
		/// as long as col. For example, col {"task_type","open_level"}, op {"=","&lt;="}, value
		/// {"2","10"} keeps rows with task_type 2 and open_level at most 10. Returns null when the
		/// cache is empty, and an empty list when nothing matches.
		/// </summary>
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value){
			if(null == dataList || 0 >= dataList.Count) return null;
			float [] tmpFValue = new float[value.Length];
			int [] tmpIValue = new int[value.Length];
			for(int i=0,len=value.Length; i<len; i++){
				float.TryParse(value[i],out tmpFValue[i]);
				int.TryParse(value[i],out tmpIValue[i]);
			}
			List<daily_reward_info_data> list = new List<daily_reward_info_data>();
			bool flag = true;
			for(int j=0, len=dataList.Count; j<len; j++){
				flag = true;
				for(int k=0; k<col.Length; k++){
					string item = col[k];
					if("id" == item){
						flag = flag && IntJudge(dataList[j].id,op[k],tmpIValue[k]);
					}
					else if("sort_id" == item){
						flag = flag && IntJudge(dataList[j].sort_id,op[k],tmpIValue[k]);
					}
					else if("task_name" == item){
						flag = flag && IntJudge(dataList[j].task_name,op[k],tmpIValue[k]);
					}
					else if("task_obj" == item){
						flag = flag && IntJudge(dataList[j].task_obj,op[k],tmpIValue[k]);
					}
					else if("task_icon" == item){
						flag = flag && StringJudge(dataList[j].task_icon,op[k],value[k]);
					}
					else if("follow_task" == item){
						flag = flag && IntJudge(dataList[j].follow_task,op[k],tmpIValue[k]);
					}
					else if("task_type" == item){
						flag = flag && IntJudge(dataList[j].task_type,op[k],tmpIValue[k]);
					}
					else if("open_level" == item){
						flag = flag && IntJudge(dataList[j].open_level,op[k],tmpIValue[k]);
					}
					else if("open_time" == item){
						flag = flag && StringJudge(dataList[j].open_time,op[k],value[k]);
					}
					else if("close_time" == item){
						flag = flag && StringJudge(dataList[j].close_time,op[k],value[k]);
					}
					else if("obj_type" == item){
						flag = flag && IntJudge(dataList[j].obj_type,op[k],tmpIValue[k]);
					}
					else if("done_num" == item){
						flag = flag && IntJudge(dataList[j].done_num,op[k],tmpIValue[k]);
					}
					else if("obj_num" == item){
						flag = flag && IntJudge(dataList[j].obj_num,op[k],tmpIValue[k]);
					}
					else if("goto_ui" == item){
						flag = flag && IntJudge(dataList[j].goto_ui,op[k],tmpIValue[k]);
					}
					else if("id1" == item){
						flag = flag && IntJudge(dataList[j].id1,op[k],tmpIValue[k]);
					}
					else if("num1" == item){
						flag = flag && IntJudge(dataList[j].num1,op[k],tmpIValue[k]);
					}
					else if("id2" == item){
						flag = flag && IntJudge(dataList[j].id2,op[k],tmpIValue[k]);
					}
					else if("num2" == item){
						flag = flag && IntJudge(dataList[j].num2,op[k],tmpIValue[k]);
					}
					else if("id3" == item){
						flag = flag && IntJudge(dataList[j].id3,op[k],tmpIValue[k]);
					}
					else if("num3" == item){
						flag = flag && IntJudge(dataList[j].num3,op[k],tmpIValue[k]);
					}
					else if("id4" == item){
						flag = flag && IntJudge(dataList[j].id4,op[k],tmpIValue[k]);
					}
					else if("num4" == item){
						flag = flag && IntJudge(dataList[j].num4,op[k],tmpIValue[k]);
					}
					else if("gets" == item){
						flag = flag && IntJudge(dataList[j].gets,op[k],tmpIValue[k]);
					}
					if(!flag) break;
				}
				// Matches are added by reference, so changes to a returned row are seen through
				// dataMap and dataList.
				if(flag) list.Add(dataList[j]);
			}
			return list;
		}

		/// <summary>
		/// Written by the sorting overload right before List.Sort and read inside AscSort and
		/// DescSort; it is static, so it is shared by every caller.
		/// </summary>
		static FieldInfo sortField = null;
		/// <summary>
		/// With two or more order fields, the whole query, ordering included, is sent to
		/// SelectWhere and read back through readData, which also adds rows to the cache. With
		/// exactly one field, the cached rows are filtered, then sorted in memory. orderItem and
		/// orderOp must each hold at least one entry.
		/// </summary>
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp){
			if(orderItem.Length > 1){
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
				return readData(reader);
			}
			List<daily_reward_info_data> list = GetDataByQuery(col,op,value);
			// An empty cache yields null here before any sort field is set.
			if(null == list) return null;
			string item = orderItem[0];
			string orderop = orderOp[0];
			// The order column must name a public field of daily_reward_info_data exactly, such as
			// sort_id; otherwise sortField is null.
			sortField = typeof(daily_reward_info_data).GetField(item);
			// ASC in any letter case sorts ascending; any other orderOp text sorts descending.
			if("ASC" == orderop.ToUpper()){
				list.Sort(AscSort);
			}else{
				list.Sort(DescSort);
			}
			return list;
		}
		/// <summary>
		/// Pages the unsorted filter result; start counts from 1, as GetListByIndex reads it.
		/// </summary>
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count){
			return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}

		/// <summary>
		/// Sorting happens before paging, so start and count select from the ordered list.
		/// </summary>
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp, int start, int count){
			return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
		}

		/// <summary>
		/// Forwards to the three-argument filter.
		/// </summary>
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value);
		}

		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp);
		}
		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,start,count);
		}

		public static List<daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp, int start, int count,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
		}

		/// <summary>
		/// Must run before the in-memory queries return rows. It replaces both caches with a fresh
		/// full-table read.
		/// </summary>
		public static void LoadAllData(){
			// Clearing first stops SortedList.Add from throwing on ids kept from an earlier load.
			UnLoadAllData();

			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_pos = reader.GetOrdinal("id");
			int sort_id_pos = reader.GetOrdinal("sort_id");
			int task_name_pos = reader.GetOrdinal("task_name");
			int task_obj_pos = reader.GetOrdinal("task_obj");
			int task_icon_pos = reader.GetOrdinal("task_icon");
			int follow_task_pos = reader.GetOrdinal("follow_task");
			int task_type_pos = reader.GetOrdinal("task_type");
			int open_level_pos = reader.GetOrdinal("open_level");
			int open_time_pos = reader.GetOrdinal("open_time");
			int close_time_pos = reader.GetOrdinal("close_time");
			int obj_type_pos = reader.GetOrdinal("obj_type");
			int done_num_pos = reader.GetOrdinal("done_num");
			int obj_num_pos = reader.GetOrdinal("obj_num");
			int goto_ui_pos = reader.GetOrdinal("goto_ui");
			int id1_pos = reader.GetOrdinal("id1");
			int num1_pos = reader.GetOrdinal("num1");
			int id2_pos = reader.GetOrdinal("id2");
			int num2_pos = reader.GetOrdinal("num2");
			int id3_pos = reader.GetOrdinal("id3");
			int num3_pos = reader.GetOrdinal("num3");
			int id4_pos = reader.GetOrdinal("id4");
			int num4_pos = reader.GetOrdinal("num4");
			int gets_pos = reader.GetOrdinal("gets");
			while(reader.Read()){
				
				int id = reader.GetInt32(id_pos);
				int sort_id = reader.GetInt32(sort_id_pos);
				int task_name = reader.GetInt32(task_name_pos);
				int task_obj = reader.GetInt32(task_obj_pos);
				string task_icon = reader.GetString(task_icon_pos);
				int follow_task = reader.GetInt32(follow_task_pos);
				int task_type = reader.GetInt32(task_type_pos);
				int open_level = reader.GetInt32(open_level_pos);
				string open_time = reader.GetString(open_time_pos);
				string close_time = reader.GetString(close_time_pos);
				int obj_type = reader.GetInt32(obj_type_pos);
				int done_num = reader.GetInt32(done_num_pos);
				int obj_num = reader.GetInt32(obj_num_pos);
				int goto_ui = reader.GetInt32(goto_ui_pos);
				int id1 = reader.GetInt32(id1_pos);
				int num1 = reader.GetInt32(num1_pos);
				int id2 = reader.GetInt32(id2_pos);
				int num2 = reader.GetInt32(num2_pos);
				int id3 = reader.GetInt32(id3_pos);
				int num3 = reader.GetInt32(num3_pos);
				int id4 = reader.GetInt32(id4_pos);
				int num4 = reader.GetInt32(num4_pos);
				int gets = reader.GetInt32(gets_pos);
				daily_reward_info_data _tmpdata = new daily_reward_info_data(id,sort_id,task_name,task_obj,task_icon,follow_task,task_type,open_level,open_time,close_time,obj_type,done_num,obj_num,goto_ui,id1,num1,id2,num2,id3,num3,id4,num4,gets);
				// An id repeated within the table makes SortedList.Add throw, and that stops the
				// load midway.
				dataMap.Add(id,_tmpdata);
				dataList.Add(_tmpdata);
			}
			// Closes the shared connection after the reader is drained.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData(){
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Converts a 1-based start into index star-1 and copies up to count rows. Start 1 with
		/// count 10 over four rows returns all four. A null input passes through as null.
		/// </summary>
		private static List<daily_reward_info_data> GetListByIndex(List<daily_reward_info_data> list,int star,int count){
			if(null == list) return null;
			List<daily_reward_info_data> tmpList = new List<daily_reward_info_data>();

			for(int i=0,j=star-1;i<count;i++,j++){
				// Returns the rows gathered so far once the index runs past the end of the list.
				if(list.Count <=j) return tmpList;
				tmpList.Add(list[j]);
			}
			return tmpList;
		}

		/// <summary>
		/// Comparer for List.Sort, driven by sortField. A null sortField, or a field type other
		/// than string, float or int, returns 1 for every pair.
		/// </summary>
		private static int AscSort(daily_reward_info_data one, daily_reward_info_data two){
			if(null == sortField) return 1;
			object o = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				// String fields compare with the string's CompareTo against the other row's boxed
				// value.
				return o.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				return Convert.ToSingle(o).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType ==typeof(int)){
				return Convert.ToInt32(o).CompareTo(sortField.GetValue(two));
			}else{
				return 1;
			}
		}
		/// <summary>
		/// Runs the same comparison as AscSort and inverts it: sort_id 7 against 4 gives -1, so 7
		/// comes first. Unhandled field types leave ret at 0, so those rows compare equal.
		/// </summary>
		private static int DescSort(daily_reward_info_data one, daily_reward_info_data two){
			if(null == sortField) return 1;
			int ret = 0;
			object o = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				ret = o.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				ret = Convert.ToSingle(o).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType ==typeof(int)){
				ret = Convert.ToInt32(o).CompareTo(sortField.GetValue(two));
			}
			if(0<ret){
				return -1;
			}else if(0>ret){
				return 1;
			}else{
				return 0;
			}
		}

		/// <summary>
		/// Supports =, &gt;, &gt;=, &lt;, &lt;= and &lt;&gt; or !=; any other operator returns
		/// false and so fails the row.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue)?true:false;
			}else if(">" == op){
				ret = (value > parvalue)?true:false;
			}else if(">=" == op){
				ret = (value >= parvalue)?true:false;
			}else if("<" == op){
				ret = (value < parvalue)?true:false;
			}else if("<=" == op){
				ret = (value <= parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (value != parvalue)?true:false;
			}
			return ret;
		}
		private static bool FloatJudge(float value, string op, float parvalue){
			bool ret = false;
			if("=" == op){
				ret = (Math.Abs(value - parvalue) < float.Epsilon)?true:false;
			}else if(">" == op){
				ret = (value > parvalue)?true:false;
			}else if(">=" == op){
				ret = (value >= parvalue)?true:false;
			}else if("<" == op){
				ret = (value < parvalue)?true:false;
			}else if("<=" == op){
				ret = (value <= parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (Math.Abs(value - parvalue) > float.Epsilon)?true:false;
			}
			return ret;
		}
		/// <summary>
		/// Only equality and inequality are supported for text; any other operator returns false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (value != parvalue)?true:false;
			}
			return ret;
		}
	}
}
