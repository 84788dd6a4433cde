/*
 * Caches the rows of the operation_activity_info SQLite table in memory and answers filtered,
 * sorted and paged lookups over them. LoadAllData clears the two static collections, then reads
 * every row through DataBaseMgr's staticDBA into one operation_activity_info_data object each.
 * Each object goes into dataMap keyed by id and into dataList in read order. The query methods
 * take parallel arrays of column names, operators and values, test each cached row with IntJudge
 * or StringJudge, and AND the results. In-memory sorting sets the static sortField and passes
 * AscSort or DescSort to List.Sort, while queries with more than one order column go back to the
 * database and merge the returned rows into the cache through readData.
 */
using System;
using ZensaRix.Util;
using Mono.Data.Sqlite;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace ZensaRix.Db
{
    /// <summary>
    /// Apart from the nested row type, every member is static, so one cache is shared by all
    /// callers in the process.
    /// </summary>
    public class operation_activity_info
    {
        /// <summary>
        /// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the ordered
        /// query.
        /// </summary>
        private const string tableName = "operation_activity_info";

        /// <summary>
        /// Lookup by id for GetDataById. SortedList keeps its keys in ascending id order, and its
        /// Add throws on an id already present, which is why LoadAllData clears it first and
        /// readData checks ContainsKey.
        /// </summary>
        public static SortedList<int, operation_activity_info_data> dataMap = new SortedList<int, operation_activity_info_data>();

        /// <summary>
        /// Holds the same objects as dataMap, but in the order the reader returned them. Every
        /// in-memory query scans this list, so result order and GetFirstDataByQuery's pick follow
        /// it.
        /// </summary>
        public static List<operation_activity_info_data> dataList = new List<operation_activity_info_data>();
        
        /// <summary>
        /// Counts dataList, so it is 0 until LoadAllData has run and again after UnLoadAllData.
        /// </summary>
        public static int GetDataCount()
        {
			return dataList.Count;
		}
        
		/// <summary>
		/// Runs the full in-memory filter and counts the matches. The null that GetDataByQuery
		/// returns for an empty cache becomes 0 here.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
        {
			List<operation_activity_info_data> list = GetDataByQuery(col, op, value);
			if(list == null) return 0;
			return list.Count;
		}
		
		/// <summary>
		/// ContainsKey is checked first because the SortedList indexer throws KeyNotFoundException
		/// for a missing key, so a missing id gives null instead.
		/// </summary>
		public static operation_activity_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                return null;
            }
            return dataMap[id];
        }
		
        /// <summary>
        /// Turns the rows of a reader from the ordered SQL query into objects and adds any row
        /// whose id is not yet cached to dataMap and dataList. It returns one newly built object
        /// per row, in reader order. When an id is already cached, the cached object stays in both
        /// collections and the returned list holds the new object, so the two are separate
        /// instances for the same id. For example, if id 5 was loaded earlier, a query returning id
        /// 5 leaves dataMap[5] untouched and returns a fresh copy.
        /// </summary>
        private static List<operation_activity_info_data> readData(SqliteDataReader reader)
        {
            List<operation_activity_info_data> rtnList = new List<operation_activity_info_data>();
            // Ordinals are looked up once by column name before the loop, so the column order of
            // the SELECT does not matter, but each named column must be present in the result.
            int id_index = reader.GetOrdinal("id");
            int sort_id_index = reader.GetOrdinal("sort_id");
            int name_index = reader.GetOrdinal("name");
            int platform_type_index = reader.GetOrdinal("platform_type");
            int des_index = reader.GetOrdinal("des");
            int icon_index = reader.GetOrdinal("icon");
            int task_type_index = reader.GetOrdinal("task_type");
            int open_level_index = reader.GetOrdinal("open_level");
            int open_time_index = reader.GetOrdinal("open_time");
            int close_time_index = reader.GetOrdinal("close_time");
            int obj_type_index = reader.GetOrdinal("obj_type");
            int done_num_index = reader.GetOrdinal("done_num");
            int obj_num_index = reader.GetOrdinal("obj_num");
            int cases1_index = reader.GetOrdinal("cases1");
            int cases2_index = reader.GetOrdinal("cases2");
            int cases3_index = reader.GetOrdinal("cases3");
            int cases4_index = reader.GetOrdinal("cases4");
            int cases_type_index = reader.GetOrdinal("cases_type");
            int get_num_index = reader.GetOrdinal("get_num");
            int obj_length_index = reader.GetOrdinal("obj_length");
            int need_count_index = reader.GetOrdinal("need_count");
            int goto_ui_index = reader.GetOrdinal("goto_ui");
            int id1_index = reader.GetOrdinal("id1");
            int num1_index = reader.GetOrdinal("num1");
            int id2_index = reader.GetOrdinal("id2");
            int num2_index = reader.GetOrdinal("num2");
            int id3_index = reader.GetOrdinal("id3");
            int num3_index = reader.GetOrdinal("num3");
            int id4_index = reader.GetOrdinal("id4");
            int num4_index = reader.GetOrdinal("num4");
            int gets_index = reader.GetOrdinal("gets");
            int pre_task_index = reader.GetOrdinal("pre_task");
            int follow_task_index = reader.GetOrdinal("follow_task");
            while(reader.Read())
            {
                // The constructor below takes nearly all of these as ints, so a swapped argument
                // would still compile; its argument order must match its parameter list exactly.
                int id_ = reader.GetInt32(id_index);
                int sort_id_ = reader.GetInt32(sort_id_index);
                int name_ = reader.GetInt32(name_index);
                int platform_type_ = reader.GetInt32(platform_type_index);
                int des_ = reader.GetInt32(des_index);
                string icon_ = reader.GetString(icon_index);
                int task_type_ = reader.GetInt32(task_type_index);
                int open_level_ = reader.GetInt32(open_level_index);
                string open_time_ = reader.GetString(open_time_index);
                string close_time_ = reader.GetString(close_time_index);
                int obj_type_ = reader.GetInt32(obj_type_index);
                int done_num_ = reader.GetInt32(done_num_index);
                int obj_num_ = reader.GetInt32(obj_num_index);
                int cases1_ = reader.GetInt32(cases1_index);
                int cases2_ = reader.GetInt32(cases2_index);
                int cases3_ = reader.GetInt32(cases3_index);
                int cases4_ = reader.GetInt32(cases4_index);
                int cases_type_ = reader.GetInt32(cases_type_index);
                int get_num_ = reader.GetInt32(get_num_index);
                int obj_length_ = reader.GetInt32(obj_length_index);
                int need_count_ = reader.GetInt32(need_count_index);
                int goto_ui_ = reader.GetInt32(goto_ui_index);
                int id1_ = reader.GetInt32(id1_index);
                int num1_ = reader.GetInt32(num1_index);
                int id2_ = reader.GetInt32(id2_index);
                int num2_ = reader.GetInt32(num2_index);
                int id3_ = reader.GetInt32(id3_index);
                int num3_ = reader.GetInt32(num3_index);
                int id4_ = reader.GetInt32(id4_index);
                int num4_ = reader.GetInt32(num4_index);
                int gets_ = reader.GetInt32(gets_index);
                string pre_task_ = reader.GetString(pre_task_index);
                string follow_task_ = reader.GetString(follow_task_index);
                operation_activity_info_data data = new operation_activity_info_data(id_,sort_id_,name_,platform_type_,des_,icon_,task_type_,open_level_,open_time_,close_time_,obj_type_,done_num_,obj_num_,cases1_,cases2_,cases3_,cases4_,cases_type_,get_num_,obj_length_,need_count_,goto_ui_,id1_,num1_,id2_,num2_,id3_,num3_,id4_,num4_,gets_,pre_task_,follow_task_);
                if(!dataMap.ContainsKey(id_))
                {
                    dataMap.Add(id_, data);
                }
                // Contains compares by reference, since operation_activity_info_data does not
                // override Equals, and it scans the whole list for each row read.
                if(!dataList.Contains(dataMap[id_]))
                {
                    dataList.Add(dataMap[id_]);
                }
                rtnList.Add(data);
            }
            // Close is called on the shared accessor only after the loop has read every row from
            // its reader.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return rtnList;
        }
        
		/// <summary>
		/// Returns the first row in dataList order for which every condition holds, or null when
		/// none does or the cache is empty. col, op and value are read at the same index, so op and
		/// value need at least as many entries as col. With an empty col array, the first cached
		/// row is returned.
		/// </summary>
		public static operation_activity_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if(null == dataList || 0 >= dataList.Count) return null;
            float[] fvalue = new float[value.Length];
            int[] ivalue = new int[value.Length];
            // Each value is parsed once, before any row is tested. A value that int.TryParse
            // rejects, such as "abc" or "2.5", leaves 0 in ivalue, so an int column is then
            // compared against 0.
            for(int j = 0, len = value.Length; j < len; j ++)
            {
                float.TryParse(value[j], out fvalue[j]);
                int.TryParse(value[j], out ivalue[j]);
            }
            bool isOk = true;
            for(int i = 0, len = dataList.Count; i < len; i ++)
            {
                // Reset for each row so that a failed condition on one row does not carry over to
                // the next.
                isOk = true;
                for(int j = 0; j < col.Length; j ++)
                {
                    string column = col[j];
                    // Column names match case-sensitively. Int fields are compared against the
                    // parsed ivalue through IntJudge, and string fields against the raw value
                    // through StringJudge. A name that matches no branch leaves isOk unchanged, so
                    // that condition passes for every row.
                    if("id" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id, op[j], ivalue[j]);
                    }
                    else if("sort_id" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].sort_id, op[j], ivalue[j]);
                    }
                    else if("name" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].name, op[j], ivalue[j]);
                    }
                    else if("platform_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].platform_type, op[j], ivalue[j]);
                    }
                    else if("des" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].des, op[j], ivalue[j]);
                    }
                    else if("icon" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].icon, op[j], value[j]);
                    }
                    else if("task_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].task_type, op[j], ivalue[j]);
                    }
                    else if("open_level" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].open_level, op[j], ivalue[j]);
                    }
                    else if("open_time" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if("close_time" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if("obj_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_type, op[j], ivalue[j]);
                    }
                    else if("done_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].done_num, op[j], ivalue[j]);
                    }
                    else if("obj_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_num, op[j], ivalue[j]);
                    }
                    else if("cases1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases1, op[j], ivalue[j]);
                    }
                    else if("cases2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases2, op[j], ivalue[j]);
                    }
                    else if("cases3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases3, op[j], ivalue[j]);
                    }
                    else if("cases4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases4, op[j], ivalue[j]);
                    }
                    else if("cases_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases_type, op[j], ivalue[j]);
                    }
                    else if("get_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].get_num, op[j], ivalue[j]);
                    }
                    else if("obj_length" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_length, op[j], ivalue[j]);
                    }
                    else if("need_count" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].need_count, op[j], ivalue[j]);
                    }
                    else if("goto_ui" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].goto_ui, op[j], ivalue[j]);
                    }
                    else if("id1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id1, op[j], ivalue[j]);
                    }
                    else if("num1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num1, op[j], ivalue[j]);
                    }
                    else if("id2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id2, op[j], ivalue[j]);
                    }
                    else if("num2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num2, op[j], ivalue[j]);
                    }
                    else if("id3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id3, op[j], ivalue[j]);
                    }
                    else if("num3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num3, op[j], ivalue[j]);
                    }
                    else if("id4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id4, op[j], ivalue[j]);
                    }
                    else if("num4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num4, op[j], ivalue[j]);
                    }
                    else if("gets" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].gets, op[j], ivalue[j]);
                    }
                    else if("pre_task" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].pre_task, op[j], value[j]);
                    }
                    else if("follow_task" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].follow_task, op[j], value[j]);
                    }
                    // Stops testing this row at the first failed condition, since the remaining
                    // ANDed conditions cannot make it match.
                    if(!isOk)
                    {
                        break;
                    }
                }
                if(isOk)
                {
                    // Returns at the first match, so later rows are never examined.
                    return dataList[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Uses the same filter as GetFirstDataByQuery but collects every matching row in dataList
        /// order. An empty cache gives null, while a loaded cache with no matches gives an empty
        /// list, so callers must handle both.
        /// </summary>
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if(null == dataList || 0 >= dataList.Count) return null;
            float[] fvalue = new float[value.Length];
            int[] ivalue = new int[value.Length];
            for(int j = 0, len = value.Length; j < len; j ++)
            {
                float.TryParse(value[j], out fvalue[j]);
                int.TryParse(value[j], out ivalue[j]);
            }
            List<operation_activity_info_data> rtnList = new List<operation_activity_info_data>();
            bool isOk = true;
            for(int i = 0, len = dataList.Count; i < len; i ++)
            {
                isOk = true;
                for(int j = 0; j < col.Length; j ++)
                {
                    string column = col[j];
                    // This chain mirrors the one in GetFirstDataByQuery. A field added to the row
                    // type needs a branch in both chains before it can be filtered on.
                    if("id" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id, op[j], ivalue[j]);
                    }
                    else if("sort_id" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].sort_id, op[j], ivalue[j]);
                    }
                    else if("name" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].name, op[j], ivalue[j]);
                    }
                    else if("platform_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].platform_type, op[j], ivalue[j]);
                    }
                    else if("des" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].des, op[j], ivalue[j]);
                    }
                    else if("icon" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].icon, op[j], value[j]);
                    }
                    else if("task_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].task_type, op[j], ivalue[j]);
                    }
                    else if("open_level" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].open_level, op[j], ivalue[j]);
                    }
                    else if("open_time" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if("close_time" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if("obj_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_type, op[j], ivalue[j]);
                    }
                    else if("done_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].done_num, op[j], ivalue[j]);
                    }
                    else if("obj_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_num, op[j], ivalue[j]);
                    }
                    else if("cases1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases1, op[j], ivalue[j]);
                    }
                    else if("cases2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases2, op[j], ivalue[j]);
                    }
                    else if("cases3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases3, op[j], ivalue[j]);
                    }
                    else if("cases4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases4, op[j], ivalue[j]);
                    }
                    else if("cases_type" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].cases_type, op[j], ivalue[j]);
                    }
                    else if("get_num" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].get_num, op[j], ivalue[j]);
                    }
                    else if("obj_length" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].obj_length, op[j], ivalue[j]);
                    }
                    else if("need_count" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].need_count, op[j], ivalue[j]);
                    }
                    else if("goto_ui" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].goto_ui, op[j], ivalue[j]);
                    }
                    else if("id1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id1, op[j], ivalue[j]);
                    }
                    else if("num1" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num1, op[j], ivalue[j]);
                    }
                    else if("id2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id2, op[j], ivalue[j]);
                    }
                    else if("num2" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num2, op[j], ivalue[j]);
                    }
                    else if("id3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id3, op[j], ivalue[j]);
                    }
                    else if("num3" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num3, op[j], ivalue[j]);
                    }
                    else if("id4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].id4, op[j], ivalue[j]);
                    }
                    else if("num4" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].num4, op[j], ivalue[j]);
                    }
                    else if("gets" == column)
                    {
                        isOk = isOk && IntJudge(dataList[i].gets, op[j], ivalue[j]);
                    }
                    else if("pre_task" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].pre_task, op[j], value[j]);
                    }
                    else if("follow_task" == column)
                    {
                        isOk = isOk && StringJudge(dataList[i].follow_task, op[j], value[j]);
                    }
                    if(!isOk)
                    {
                        break;
                    }
                }
                if(isOk)
                {
                    // The cached object itself is added, so a change made to it through the result
                    // also changes the cache.
                    rtnList.Add(dataList[i]);
                }
            }
            return rtnList;
        }
        
        /// <summary>
        /// With more than one order column, the whole query, conditions and ordering alike, is
        /// handed to the database through SelectWhere. With exactly one, the in-memory filter runs
        /// and only orderItem[0] and orderOp[0] are used.
        /// </summary>
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if(orderItem.Length > 1)
			{
				// The rows read here also enter the cache through readData, and the returned list
				// holds the objects readData built.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			// The in-memory path needs at least one entry in orderItem and orderOp. An empty cache
			// gives a null list, which is returned unsorted.
			List<operation_activity_info_data> list = GetDataByQuery(col, op, value);
			if(null == list) return null;
			string item = orderItem[0];
			string type = orderOp[0];
			// GetField finds a public instance field by exact, case-sensitive name and returns
			// null when none exists. For example, "open_level" finds the int field, while
			// "Open_Level" gives null and the comparers then return without comparing.
			sortField = typeof(operation_activity_info_data).GetField(item);
			// ToUpper makes "asc" and "Asc" sort ascending. Every other string, including "DESC"
			// or a typo, sorts descending.
			if("ASC" == type.ToUpper())
			{
				// List.Sort is not stable, so rows with equal sort values may end up in any order
				// relative to each other.
				list.Sort(AscSort);
			}
			else
			{
				list.Sort(DescSort);
			}
			return list;
        }
        
        /// <summary>
        /// Pages the unordered filter result. start counts from 1, as GetListByIndex expects.
        /// </summary>
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        
        /// <summary>
        /// Pages after sorting, so start and count select positions in the sorted order.
        /// </summary>
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }

        /// <summary>
        /// The items dictionary is not read, and the call forwards to the overload without it; the
        /// three overloads that follow do the same.
        /// </summary>
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        
        public static List<operation_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>
        /// Replaces the cache with the full table. UnLoadAllData runs first so that a reload does
        /// not pass ids already present to dataMap.Add. A table with two rows sharing an id still
        /// makes Add throw, after the earlier rows have already been added.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int id_index = reader.GetOrdinal("id");
            int sort_id_index = reader.GetOrdinal("sort_id");
            int name_index = reader.GetOrdinal("name");
            int platform_type_index = reader.GetOrdinal("platform_type");
            int des_index = reader.GetOrdinal("des");
            int icon_index = reader.GetOrdinal("icon");
            int task_type_index = reader.GetOrdinal("task_type");
            int open_level_index = reader.GetOrdinal("open_level");
            int open_time_index = reader.GetOrdinal("open_time");
            int close_time_index = reader.GetOrdinal("close_time");
            int obj_type_index = reader.GetOrdinal("obj_type");
            int done_num_index = reader.GetOrdinal("done_num");
            int obj_num_index = reader.GetOrdinal("obj_num");
            int cases1_index = reader.GetOrdinal("cases1");
            int cases2_index = reader.GetOrdinal("cases2");
            int cases3_index = reader.GetOrdinal("cases3");
            int cases4_index = reader.GetOrdinal("cases4");
            int cases_type_index = reader.GetOrdinal("cases_type");
            int get_num_index = reader.GetOrdinal("get_num");
            int obj_length_index = reader.GetOrdinal("obj_length");
            int need_count_index = reader.GetOrdinal("need_count");
            int goto_ui_index = reader.GetOrdinal("goto_ui");
            int id1_index = reader.GetOrdinal("id1");
            int num1_index = reader.GetOrdinal("num1");
            int id2_index = reader.GetOrdinal("id2");
            int num2_index = reader.GetOrdinal("num2");
            int id3_index = reader.GetOrdinal("id3");
            int num3_index = reader.GetOrdinal("num3");
            int id4_index = reader.GetOrdinal("id4");
            int num4_index = reader.GetOrdinal("num4");
            int gets_index = reader.GetOrdinal("gets");
            int pre_task_index = reader.GetOrdinal("pre_task");
            int follow_task_index = reader.GetOrdinal("follow_task");
            while(reader.Read())
            {
                // Same per-column reads as readData; the constructor argument order must stay in
                // step with both places.
                int id_ = reader.GetInt32(id_index);
                int sort_id_ = reader.GetInt32(sort_id_index);
                int name_ = reader.GetInt32(name_index);
                int platform_type_ = reader.GetInt32(platform_type_index);
                int des_ = reader.GetInt32(des_index);
                string icon_ = reader.GetString(icon_index);
                int task_type_ = reader.GetInt32(task_type_index);
                int open_level_ = reader.GetInt32(open_level_index);
                string open_time_ = reader.GetString(open_time_index);
                string close_time_ = reader.GetString(close_time_index);
                int obj_type_ = reader.GetInt32(obj_type_index);
                int done_num_ = reader.GetInt32(done_num_index);
                int obj_num_ = reader.GetInt32(obj_num_index);
                int cases1_ = reader.GetInt32(cases1_index);
                int cases2_ = reader.GetInt32(cases2_index);
                int cases3_ = reader.GetInt32(cases3_index);
                int cases4_ = reader.GetInt32(cases4_index);
                int cases_type_ = reader.GetInt32(cases_type_index);
                int get_num_ = reader.GetInt32(get_num_index);
                int obj_length_ = reader.GetInt32(obj_length_index);
                int need_count_ = reader.GetInt32(need_count_index);
                int goto_ui_ = reader.GetInt32(goto_ui_index);
                int id1_ = reader.GetInt32(id1_index);
                int num1_ = reader.GetInt32(num1_index);
                int id2_ = reader.GetInt32(id2_index);
                int num2_ = reader.GetInt32(num2_index);
                int id3_ = reader.GetInt32(id3_index);
                int num3_ = reader.GetInt32(num3_index);
                int id4_ = reader.GetInt32(id4_index);
                int num4_ = reader.GetInt32(num4_index);
                int gets_ = reader.GetInt32(gets_index);
                string pre_task_ = reader.GetString(pre_task_index);
                string follow_task_ = reader.GetString(follow_task_index);
                operation_activity_info_data data = new operation_activity_info_data(id_,sort_id_,name_,platform_type_,des_,icon_,task_type_,open_level_,open_time_,close_time_,obj_type_,done_num_,obj_num_,cases1_,cases2_,cases3_,cases4_,cases_type_,get_num_,obj_length_,need_count_,goto_ui_,id1_,num1_,id2_,num2_,id3_,num3_,id4_,num4_,gets_,pre_task_,follow_task_);
                // Unlike readData, there is no ContainsKey check here, because both collections
                // were just cleared.
                dataMap.Add(id_, data);
                dataList.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        
        /// <summary>
        /// Empties both collections, after which GetDataCount returns 0 and every in-memory query
        /// returns null.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }
        
        /// <summary>
        /// Copies up to count items, starting at the 1-based position star and stopping early at
        /// the end of the list. For example, with 10 items, star 3 and count 4 give the items at
        /// indexes 2 to 5; with 4 items and the same arguments, only indexes 2 and 3 come back. A
        /// count of 0 or less gives an empty list, and a null list stays null.
        /// </summary>
        private static List<operation_activity_info_data> GetListByIndex(List<operation_activity_info_data> list, int star, int count)
        {
            if(list == null) return null;
            List<operation_activity_info_data> rtnList = new List<operation_activity_info_data>();
            int i = 0;
            // Converts the 1-based start position to a list index.
            int j = star - 1;
            while(i < count)
            {
                // The bound is checked at each step, so a page running past the end returns what
                // was collected so far.
                if(list.Count <= j) return rtnList;
                rtnList.Add(list[j]);
                i ++;
                j ++;
            }
            return rtnList;
        }
        
        /// <summary>
        /// The field the comparers read. It is static, so it holds whichever field the latest
        /// ordered in-memory query looked up, and it is shared by every caller.
        /// </summary>
        private static FieldInfo sortField = null;
                
        /// <summary>
        /// Compares two rows by sortField for ascending order. String fields use string.CompareTo;
        /// float and int fields convert the first value and compare it with the second value as a
        /// boxed object. Any other field type, or a null sortField, returns 1 without comparing.
        /// </summary>
        private static int AscSort(operation_activity_info_data one, operation_activity_info_data two)
        {
			if(sortField == null) return 1;
			object temp = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				// string.CompareTo uses the current culture, so the order of text values can vary
				// with the culture setting.
				return temp.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(temp).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(temp).CompareTo(sortField.GetValue(two));
			}
			return 1;
        }
        
        /// <summary>
        /// Sorts in descending order. It uses the same per-type comparison as AscSort and flips the
        /// sign of any nonzero result: comparing 3 with 7 gives -1 from CompareTo and 1 here, so 7
        /// sorts first. A field of any other type leaves result at 0, so those rows compare as
        /// equal.
        /// </summary>
        private static int DescSort(operation_activity_info_data one, operation_activity_info_data two)
        {
            if(sortField == null) return 1;
			object temp = sortField.GetValue(one);
            int result = 0;
			if(sortField.FieldType == typeof(string))
			{
				result = temp.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(temp).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(temp).CompareTo(sortField.GetValue(two));
			}
			// Normalises the result to -1, 0 or 1 while reversing it, since CompareTo may return
			// any negative or positive number.
			if(result > 0) return -1;
            else if(result < 0) return 1;
            else return 0;
        }
        
        /// <summary>
        /// Applies one comparison operator to an int field value and the parsed query value. It
        /// accepts "=", "&gt;", "&gt;=", "&lt;" and "&lt;=", plus both "&lt;&gt;" and "!=" for
        /// inequality. Any other operator string, such as "==", returns false and so fails the row.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
		{
			bool result = false;
			if("=" == op)
			{
				result = value == parvalue;
			}
			else if(">" == op)
			{
				result = value > parvalue;
			}
			else if(">=" == op)
			{
				result = value >= parvalue;
			}
			else if("<" == op)
			{
				result = value < parvalue;
			}
			else if("<=" == op)
			{
				result = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				result = value != parvalue;
			}
			return result;
		}
		
		/// <summary>
		/// Supports the same operators as IntJudge, for floats. Equality holds when the absolute
		/// difference is below float.Epsilon, and inequality when it is above.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if("=" == op)
			{
				result = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if(">" == op)
			{
				result = value > parvalue;
			}
			else if(">=" == op)
			{
				result = value >= parvalue;
			}
			else if("<" == op)
			{
				result = value < parvalue;
			}
			else if("<=" == op)
			{
				result = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				result = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return result;
		}
		
		/// <summary>
		/// Strings support only "=" and "&lt;&gt;" or "!=". An ordering operator such as "&gt;"
		/// returns false, so a range condition on icon, open_time, close_time, pre_task or
		/// follow_task matches no row.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool result = false;
			if("=" == op)
			{
				// == on strings compares contents case-sensitively, so "Abc" and "abc" differ.
				result = value == parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				result = value != parvalue;
			}
			return result;
		}
        
        /// <summary>
        /// Holds one table row. The field names match the column names used by the readers and the
        /// query chains, and AscSort and DescSort find fields by these names through reflection.
        /// </summary>
        public class operation_activity_info_data {
            public int id;
            public int sort_id;
            public int name;
            public int platform_type;
            public int des;
            public string icon;
            public int task_type;
            public int open_level;
            public string open_time;
            public string close_time;
            public int obj_type;
            public int done_num;
            public int obj_num;
            public int cases1;
            public int cases2;
            public int cases3;
            public int cases4;
            public int cases_type;
            public int get_num;
            public int obj_length;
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
            public string pre_task;
            public string follow_task;
            /// <summary>
            /// Leaves every int field at 0 and every string field null.
            /// </summary>
            public operation_activity_info_data () {
            }
            
            /// <summary>
            /// Parameters follow the order the readers pass column values in, and that order must
            /// be kept in all three places when a column is added.
            /// </summary>
            public operation_activity_info_data (int id, int sort_id, int name, int platform_type, int des, string icon, int task_type, int open_level, string open_time, string close_time, int obj_type, int done_num, int obj_num, int cases1, int cases2, int cases3, int cases4, int cases_type, int get_num, int obj_length, int need_count, int goto_ui, int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4, int gets, string pre_task, string follow_task) {
                this.id = id;
                this.sort_id = sort_id;
                this.name = name;
                this.platform_type = platform_type;
                this.des = des;
                this.icon = icon;
                this.task_type = task_type;
                this.open_level = open_level;
                this.open_time = open_time;
                this.close_time = close_time;
                this.obj_type = obj_type;
                this.done_num = done_num;
                this.obj_num = obj_num;
                this.cases1 = cases1;
                this.cases2 = cases2;
                this.cases3 = cases3;
                this.cases4 = cases4;
                this.cases_type = cases_type;
                this.get_num = get_num;
                this.obj_length = obj_length;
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
                this.pre_task = pre_task;
                this.follow_task = follow_task;
            }
        }
    }
}
