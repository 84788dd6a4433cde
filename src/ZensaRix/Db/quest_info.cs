/*
 * Caches the rows of the quest_info SQLite table in memory and answers filtered, sorted and paged
 * queries over them. LoadAllData clears the two static collections, reads the whole table through
 * DataBaseMgr's staticDBA and fills dataMap by id and dataList in read order. Most lookups then
 * scan only those collections, so it must run first or they return null or nothing. Filters come
 * as three parallel arrays of column name, operator and value text, combined with AND through
 * IntJudge and StringJudge. Ordering on one column is done in memory by reflection through the
 * shared sortField, while ordering on several columns goes back to the database and merges the
 * rows it reads into the cache.
 */
namespace ZensaRix.Db
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Mono.Data.Sqlite;

    /// <summary>
    /// Holds no instance state; every member that does work is static, so the cached rows are
    /// shared by all callers.
    /// </summary>
    public class quest_info
    {
        /// <summary>
        /// Table name passed both to the full-table read in LoadAllData and to the SQL select used
        /// for multi-column ordering.
        /// </summary>
        private const string tableName = "quest_info";
        /// <summary>
        /// Field chosen by name for the current in-memory sort; GetDataByQuery sets it just before
        /// calling Sort, and AscSort and DescSort read it, since a Comparison delegate takes no
        /// extra arguments.
        /// </summary>
        private static FieldInfo sortField;

        /// <summary>
        /// Nothing is set up here; the static members work without any instance.
        /// </summary>
        public quest_info()
        {
        }

        /// <summary>
        /// Id-keyed index of the cached rows; SortedList keeps keys in ascending order and its Add
        /// throws on a key already present, so ids must be unique within what LoadAllData reads.
        /// </summary>
        public static SortedList<int, quest_info_data> dataMap = new SortedList<int, quest_info_data>();

        /// <summary>
        /// Cached rows in the order they were read, holding the same objects as dataMap; every
        /// query scans this list, so its order decides which row GetFirstDataByQuery returns and
        /// the order of unsorted results.
        /// </summary>
        public static List<quest_info_data> dataList = new List<quest_info_data>();

        /// <summary>
        /// Counts the cached rows, which is zero until LoadAllData has run.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// Counts rows matching the filter; the null that GetDataByQuery returns for an empty cache
        /// becomes 0 here, so an empty cache and a filter with no matches both give 0.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<quest_info_data> list = GetDataByQuery(col, op, value);
            if (list == null)
            {
                return 0;
            }
            return list.Count;
        }

        /// <summary>
        /// Looks the id up in dataMap; an unknown id, or any id before LoadAllData, gives null
        /// rather than the exception the indexer alone would throw.
        /// </summary>
        public static quest_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id))
            {
                return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Turns the rows of a query result into new data objects and returns them in the reader's
        /// order, which on the multi-column path is the order the SQL produced. As a side effect it
        /// merges every row into the cache: an id not yet cached is added to dataMap and appended
        /// to dataList, while an id already cached keeps its existing object there, so for such ids
        /// the returned object is distinct from the cached one.
        /// </summary>
        private static List<quest_info_data> readData(SqliteDataReader reader)
        {
            var result = new List<quest_info_data>();
		// Column positions are looked up once by name before the loop; GetOrdinal fails if the
		// result lacks any of these columns, so a query feeding this method must select all of
		// them.
		int ordinalid = reader.GetOrdinal("id");
		int ordinalsort_id = reader.GetOrdinal("sort_id");
		int ordinaltask_name = reader.GetOrdinal("task_name");
		int ordinaltask_obj = reader.GetOrdinal("task_obj");
		int ordinaltask_icon = reader.GetOrdinal("task_icon");
		int ordinalpre_task = reader.GetOrdinal("pre_task");
		int ordinalfollow_task = reader.GetOrdinal("follow_task");
		int ordinaltask_type = reader.GetOrdinal("task_type");
		int ordinalopen_level = reader.GetOrdinal("open_level");
		int ordinalopen_time = reader.GetOrdinal("open_time");
		int ordinalclose_time = reader.GetOrdinal("close_time");
		int ordinalobj_type = reader.GetOrdinal("obj_type");
		int ordinaldone_num = reader.GetOrdinal("done_num");
		int ordinalobj_length = reader.GetOrdinal("obj_length");
		int ordinalobj_num = reader.GetOrdinal("obj_num");
		int ordinalneed_count = reader.GetOrdinal("need_count");
		int ordinalgoto_ui = reader.GetOrdinal("goto_ui");
		int ordinalid1 = reader.GetOrdinal("id1");
		int ordinalnum1 = reader.GetOrdinal("num1");
		int ordinalid2 = reader.GetOrdinal("id2");
		int ordinalnum2 = reader.GetOrdinal("num2");
		int ordinalid3 = reader.GetOrdinal("id3");
		int ordinalnum3 = reader.GetOrdinal("num3");
		int ordinalid4 = reader.GetOrdinal("id4");
		int ordinalnum4 = reader.GetOrdinal("num4");
		int ordinalgets = reader.GetOrdinal("gets");
		int ordinaltask_desc = reader.GetOrdinal("task_desc");
		int ordinalicon = reader.GetOrdinal("icon");
            // Each row's values are read by typed getters in the constructor's parameter order;
            // text columns use GetString and the rest GetInt32, and this split has to agree with
            // the field types in quest_info_data.
            while(reader.Read())
            {
                int _id = reader.GetInt32(ordinalid);
			int _sort_id = reader.GetInt32(ordinalsort_id);
			int _task_name = reader.GetInt32(ordinaltask_name);
			int _task_obj = reader.GetInt32(ordinaltask_obj);
			string _task_icon = reader.GetString(ordinaltask_icon);
			string _pre_task = reader.GetString(ordinalpre_task);
			string _follow_task = reader.GetString(ordinalfollow_task);
			int _task_type = reader.GetInt32(ordinaltask_type);
			int _open_level = reader.GetInt32(ordinalopen_level);
			string _open_time = reader.GetString(ordinalopen_time);
			string _close_time = reader.GetString(ordinalclose_time);
			int _obj_type = reader.GetInt32(ordinalobj_type);
			int _done_num = reader.GetInt32(ordinaldone_num);
			int _obj_length = reader.GetInt32(ordinalobj_length);
			int _obj_num = reader.GetInt32(ordinalobj_num);
			int _need_count = reader.GetInt32(ordinalneed_count);
			int _goto_ui = reader.GetInt32(ordinalgoto_ui);
			int _id1 = reader.GetInt32(ordinalid1);
			int _num1 = reader.GetInt32(ordinalnum1);
			int _id2 = reader.GetInt32(ordinalid2);
			int _num2 = reader.GetInt32(ordinalnum2);
			int _id3 = reader.GetInt32(ordinalid3);
			int _num3 = reader.GetInt32(ordinalnum3);
			int _id4 = reader.GetInt32(ordinalid4);
			int _num4 = reader.GetInt32(ordinalnum4);
			int _gets = reader.GetInt32(ordinalgets);
			int _task_desc = reader.GetInt32(ordinaltask_desc);
			string _icon = reader.GetString(ordinalicon);
                // Arguments follow the constructor's parameter order exactly; as most of them are
                // int, a swapped pair of same-typed arguments would still compile and put values
                // in the wrong fields.
                quest_info_data tmpData = new quest_info_data(_id, _sort_id, _task_name, _task_obj, _task_icon, _pre_task, _follow_task, _task_type, _open_level, _open_time, _close_time, _obj_type, _done_num, _obj_length, _obj_num, _need_count, _goto_ui, _id1, _num1, _id2, _num2, _id3, _num3, _id4, _num4, _gets, _task_desc, _icon);
                // Only the first object seen for an id enters dataMap, so the cache keeps whatever
                // LoadAllData or an earlier read stored.
                if(!dataMap.ContainsKey(_id))
                {
                    dataMap.Add(_id, tmpData);
                }
                // Contains compares references, and tmpData is always a new object, so this check
                // uses the object dataMap keeps for this id. Rows read again after LoadAllData are
                // therefore not appended to dataList a second time.
                if(!dataList.Contains(dataMap[_id]))
                {
                    dataList.Add(dataMap[_id]);
                }
                // The caller receives the object just built, not the cached one, even when the id
                // was already cached.
                result.Add(tmpData);
            }
           // Runs after the reader has been read to the end, so every row is taken before
           // staticDBA is closed.
           DataBaseMgr.GetInstance().staticDBA.Close();
           return result;
        }

        /// <summary>
        /// Returns the first cached row, in dataList order, that passes every filter, or null both
        /// when the cache is empty and when nothing matches. col, op and value are read at the same
        /// index j, so op and value need at least as many entries as col. An empty col passes every
        /// row and returns dataList[0].
        /// </summary>
        public static quest_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if(null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // Each value is parsed once up front rather than per row; a value that is not an
            // integer leaves 0 in valuei, since TryParse sets its output to 0 on failure, so a
            // filter such as id = "abc" compares against 0.
            float[] valuef = new float[value.Length];
            int[] valuei = new int[value.Length];
            for(int i=0; i<value.Length; i++)
            {
                float.TryParse(value[i], out valuef[i]);
                int.TryParse(value[i], out valuei[i]);
            }

            // ismatch is reset for each row and ANDed across the filters; a column name that no
            // branch below recognises leaves it unchanged, so that filter passes every row.
            bool ismatch = true;
            for(int i=0; i<dataList.Count; i++)
            {
                ismatch = true;
                for(int j=0; j<col.Length; j++)
                {
                    string cstr = col[j];
                
                    // Names are compared exactly and case-sensitively, so "ID" is not "id";
                    // integer columns use the parsed valuei, text columns the raw value string.
                    if("id" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id, op[j], valuei[j]);
                    }
                    else if("sort_id" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].sort_id, op[j], valuei[j]);
                    }
                    else if("task_name" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_name, op[j], valuei[j]);
                    }
                    else if("task_obj" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_obj, op[j], valuei[j]);
                    }
                    else if("task_icon" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].task_icon, op[j], value[j]);
                    }
                    else if("pre_task" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].pre_task, op[j], value[j]);
                    }
                    else if("follow_task" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].follow_task, op[j], value[j]);
                    }
                    else if("task_type" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_type, op[j], valuei[j]);
                    }
                    else if("open_level" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].open_level, op[j], valuei[j]);
                    }
                    else if("open_time" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if("close_time" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if("obj_type" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_type, op[j], valuei[j]);
                    }
                    else if("done_num" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].done_num, op[j], valuei[j]);
                    }
                    else if("obj_length" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_length, op[j], valuei[j]);
                    }
                    else if("obj_num" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_num, op[j], valuei[j]);
                    }
                    else if("need_count" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].need_count, op[j], valuei[j]);
                    }
                    else if("goto_ui" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].goto_ui, op[j], valuei[j]);
                    }
                    else if("id1" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id1, op[j], valuei[j]);
                    }
                    else if("num1" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num1, op[j], valuei[j]);
                    }
                    else if("id2" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id2, op[j], valuei[j]);
                    }
                    else if("num2" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num2, op[j], valuei[j]);
                    }
                    else if("id3" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id3, op[j], valuei[j]);
                    }
                    else if("num3" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num3, op[j], valuei[j]);
                    }
                    else if("id4" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id4, op[j], valuei[j]);
                    }
                    else if("num4" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num4, op[j], valuei[j]);
                    }
                    else if("gets" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].gets, op[j], valuei[j]);
                    }
                    else if("task_desc" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_desc, op[j], valuei[j]);
                    }
                    else if("icon" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].icon, op[j], value[j]);
                    }
                    // Stops checking further filters for this row at the first one it fails.
                    if(false == ismatch)
                    {
                         break;
                    }
                }
                // True here only when the row passed every filter, so the scan ends at the first
                // such row.
                if(ismatch)
                {
                    return dataList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same filtering as GetFirstDataByQuery, but collects every matching row in dataList
        /// order. Returns null when the cache is empty and an empty list when it holds rows but
        /// none match; GetDataCount and the ordered overload check for that null. The list is new
        /// on each call, but its entries are the cached objects themselves, so changing one changes
        /// what later queries see.
        /// </summary>
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if(null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            float[] valuef = new float[value.Length];
            int[] valuei = new int[value.Length];
            for(int i=0; i<value.Length; i++)
            {
                float.TryParse(value[i], out valuef[i]);
                int.TryParse(value[i], out valuei[i]);
            }
            // A fresh list per call, so sorting or paging it later leaves dataList in its read
            // order.
            List<quest_info_data> list = new List<quest_info_data>();
            bool ismatch = true;
            for(int i=0; i<dataList.Count; i++)
            {
                ismatch = true;
                // Filters are ANDed; an unrecognised column name is ignored, while an operator
                // that IntJudge or StringJudge does not know fails the row.
                for(int j=0; j<col.Length; j++)
                {
                    string cstr = col[j];
                
                    if("id" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id, op[j], valuei[j]);
                    }
                    else if("sort_id" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].sort_id, op[j], valuei[j]);
                    }
                    else if("task_name" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_name, op[j], valuei[j]);
                    }
                    else if("task_obj" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_obj, op[j], valuei[j]);
                    }
                    else if("task_icon" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].task_icon, op[j], value[j]);
                    }
                    else if("pre_task" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].pre_task, op[j], value[j]);
                    }
                    else if("follow_task" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].follow_task, op[j], value[j]);
                    }
                    else if("task_type" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_type, op[j], valuei[j]);
                    }
                    else if("open_level" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].open_level, op[j], valuei[j]);
                    }
                    else if("open_time" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if("close_time" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if("obj_type" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_type, op[j], valuei[j]);
                    }
                    else if("done_num" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].done_num, op[j], valuei[j]);
                    }
                    else if("obj_length" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_length, op[j], valuei[j]);
                    }
                    else if("obj_num" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].obj_num, op[j], valuei[j]);
                    }
                    else if("need_count" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].need_count, op[j], valuei[j]);
                    }
                    else if("goto_ui" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].goto_ui, op[j], valuei[j]);
                    }
                    else if("id1" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id1, op[j], valuei[j]);
                    }
                    else if("num1" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num1, op[j], valuei[j]);
                    }
                    else if("id2" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id2, op[j], valuei[j]);
                    }
                    else if("num2" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num2, op[j], valuei[j]);
                    }
                    else if("id3" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id3, op[j], valuei[j]);
                    }
                    else if("num3" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num3, op[j], valuei[j]);
                    }
                    else if("id4" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].id4, op[j], valuei[j]);
                    }
                    else if("num4" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].num4, op[j], valuei[j]);
                    }
                    else if("gets" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].gets, op[j], valuei[j]);
                    }
                    else if("task_desc" == cstr)
                    {
                        ismatch = ismatch && IntJudge(dataList[i].task_desc, op[j], valuei[j]);
                    }
                    else if("icon" == cstr)
                    {
                        ismatch = ismatch && StringJudge(dataList[i].icon, op[j], value[j]);
                    }
                    if(false == ismatch)
                    {
                         break;
                    }
                }
                if(ismatch)
                {
                    list.Add(dataList[i]);
                }
            }
            // Holds the matches in the order they sit in dataList.
            return list;
        }

        /// <summary>
        /// With two or more sort columns, filtering and ordering go to the database and the rows
        /// come back through readData, which also merges them into the cache; with one, the cached
        /// rows are filtered and sorted in memory. orderItem and orderOp are parallel, and an empty
        /// orderItem reaches orderItem[0] and throws once the cache holds rows.
        /// </summary>
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if(orderItem.Length > 1)
            {
                // Selects all columns, which readData needs, and passes the filter and order
                // arrays unchanged for staticDBA to turn into SQL.
                SqliteDataReader execReader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp);
                return readData(execReader);
            }
            else
            {
                // This returns null when the cache is empty, and that null is returned unsorted.
                List<quest_info_data> list = GetDataByQuery(col, op, value);
                if (null == list) return null;
                // Only the first entries of orderItem and orderOp are used on this path.
                string orderItemStr = orderItem[0];
                string orderOpStr = orderOp[0];
                // GetField finds only a public field whose name matches exactly, so order names
                // must match quest_info_data's field names; a name with no such field leaves
                // sortField null.
                sortField = typeof(quest_info_data).GetField(orderItemStr);
                // ToUpper makes "asc" and "Asc" ascending too; any other text, including "DESC" or
                // an empty string, gives descending order.
                if("ASC" == orderOpStr.ToUpper())
                {
                    // List.Sort is not stable, so rows with equal values in the sort field may
                    // come out in any order relative to each other.
                    list.Sort(AscSort);
                }
                else
                {
                    list.Sort(DescSort);
                }
                return list;
            }
        }

        /// <summary>
        /// Filters the cache, then keeps count rows starting at the 1-based position start, in
        /// dataList order; a null from an empty cache passes through as null.
        /// </summary>
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            List<quest_info_data> list = GetDataByQuery(col, op, value);
            return GetListByIndex(list, start, count);
        }

        /// <summary>
        /// Orders first, by either ordering path, and then takes the page, so start counts
        /// positions in the sorted result.
        /// </summary>
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }

        /// <summary>
        /// The items dictionary is not read; this and the next three overloads forward to the
        /// matching overload without it.
        /// </summary>
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        public static List<quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }

        /// <summary>
        /// Rebuilds the cache from the full table: old contents are cleared first, each row becomes
        /// one object stored in both dataMap and dataList, and staticDBA is closed at the end.
        /// Calling it again replaces every cached object, so objects callers still hold are no
        /// longer the ones GetDataById returns.
        /// </summary>
        public static void LoadAllData()
        {
            // Clearing first lets dataMap.Add below run without key checks; without it a second
            // load would throw on the first id already present.
            UnLoadAllData();
            SqliteDataReader execReader = null;
            execReader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            // Same column lookups as readData; the two must be kept in step with each other and
            // with quest_info_data whenever a column is added or renamed.
            int ordinalid = execReader.GetOrdinal("id");
		int ordinalsort_id = execReader.GetOrdinal("sort_id");
		int ordinaltask_name = execReader.GetOrdinal("task_name");
		int ordinaltask_obj = execReader.GetOrdinal("task_obj");
		int ordinaltask_icon = execReader.GetOrdinal("task_icon");
		int ordinalpre_task = execReader.GetOrdinal("pre_task");
		int ordinalfollow_task = execReader.GetOrdinal("follow_task");
		int ordinaltask_type = execReader.GetOrdinal("task_type");
		int ordinalopen_level = execReader.GetOrdinal("open_level");
		int ordinalopen_time = execReader.GetOrdinal("open_time");
		int ordinalclose_time = execReader.GetOrdinal("close_time");
		int ordinalobj_type = execReader.GetOrdinal("obj_type");
		int ordinaldone_num = execReader.GetOrdinal("done_num");
		int ordinalobj_length = execReader.GetOrdinal("obj_length");
		int ordinalobj_num = execReader.GetOrdinal("obj_num");
		int ordinalneed_count = execReader.GetOrdinal("need_count");
		int ordinalgoto_ui = execReader.GetOrdinal("goto_ui");
		int ordinalid1 = execReader.GetOrdinal("id1");
		int ordinalnum1 = execReader.GetOrdinal("num1");
		int ordinalid2 = execReader.GetOrdinal("id2");
		int ordinalnum2 = execReader.GetOrdinal("num2");
		int ordinalid3 = execReader.GetOrdinal("id3");
		int ordinalnum3 = execReader.GetOrdinal("num3");
		int ordinalid4 = execReader.GetOrdinal("id4");
		int ordinalnum4 = execReader.GetOrdinal("num4");
		int ordinalgets = execReader.GetOrdinal("gets");
		int ordinaltask_desc = execReader.GetOrdinal("task_desc");
		int ordinalicon = execReader.GetOrdinal("icon");
            while(execReader.Read())
            {
                int _id = execReader.GetInt32(ordinalid);
			int _sort_id = execReader.GetInt32(ordinalsort_id);
			int _task_name = execReader.GetInt32(ordinaltask_name);
			int _task_obj = execReader.GetInt32(ordinaltask_obj);
			string _task_icon = execReader.GetString(ordinaltask_icon);
			string _pre_task = execReader.GetString(ordinalpre_task);
			string _follow_task = execReader.GetString(ordinalfollow_task);
			int _task_type = execReader.GetInt32(ordinaltask_type);
			int _open_level = execReader.GetInt32(ordinalopen_level);
			string _open_time = execReader.GetString(ordinalopen_time);
			string _close_time = execReader.GetString(ordinalclose_time);
			int _obj_type = execReader.GetInt32(ordinalobj_type);
			int _done_num = execReader.GetInt32(ordinaldone_num);
			int _obj_length = execReader.GetInt32(ordinalobj_length);
			int _obj_num = execReader.GetInt32(ordinalobj_num);
			int _need_count = execReader.GetInt32(ordinalneed_count);
			int _goto_ui = execReader.GetInt32(ordinalgoto_ui);
			int _id1 = execReader.GetInt32(ordinalid1);
			int _num1 = execReader.GetInt32(ordinalnum1);
			int _id2 = execReader.GetInt32(ordinalid2);
			int _num2 = execReader.GetInt32(ordinalnum2);
			int _id3 = execReader.GetInt32(ordinalid3);
			int _num3 = execReader.GetInt32(ordinalnum3);
			int _id4 = execReader.GetInt32(ordinalid4);
			int _num4 = execReader.GetInt32(ordinalnum4);
			int _gets = execReader.GetInt32(ordinalgets);
			int _task_desc = execReader.GetInt32(ordinaltask_desc);
			string _icon = execReader.GetString(ordinalicon);
                quest_info_data tmpData = new quest_info_data(_id, _sort_id, _task_name, _task_obj, _task_icon, _pre_task, _follow_task, _task_type, _open_level, _open_time, _close_time, _obj_type, _done_num, _obj_length, _obj_num, _need_count, _goto_ui, _id1, _num1, _id2, _num2, _id3, _num3, _id4, _num4, _gets, _task_desc, _icon);
                // Unlike readData, Add is used here without a ContainsKey check, so two table rows
                // sharing an id make this throw ArgumentException.
                dataMap.Add(_id, tmpData);
                dataList.Add(tmpData);
            }

            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Empties both collections together so dataMap and dataList stay in agreement; afterwards
        /// lookups return null and counts 0 until LoadAllData runs again.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }

        /// <summary>
        /// Returns up to count items beginning at the 1-based position star. For a list of 5 with
        /// star 4 and count 3, star becomes index 3, items 3 and 4 are added and the loop returns
        /// at index 5, giving 2 items. A count of 0 or less gives an empty list, and a null list
        /// passes through as null.
        /// </summary>
        private static List<quest_info_data> GetListByIndex(List<quest_info_data> list, int star, int count)
        {
            if(null == list)
            {
                return null;
            }
            List<quest_info_data> listByIndex = new List<quest_info_data>();
            int index = 0;
            // Converts from 1-based to a 0-based index, so star must be at least 1; star 0 would
            // become -1, and list[-1] throws.
            star = star - 1;
            while(index < count)
            {
                // Stops once the index passes the end, so a page running past the list is cut
                // short rather than failing.
                if(list.Count <= star)
                {
                    return listByIndex;
                }
                listByIndex.Add(list[star]);
                index++;
                star++;
            }
            return listByIndex;
        }

        /// <summary>
        /// Ascending comparison of one and two on the field held in sortField, using that field
        /// type's own CompareTo: culture-aware order for text, numeric order for numbers. For
        /// sort_id 3 against 5 the result is negative, so 3 sorts first.
        /// </summary>
        private static int AscSort(quest_info_data one, quest_info_data two)
        {
            // sortField is null when the order name matched no public field of quest_info_data.
            if(null == sortField)
            {
                return 1;
            }
            object value = sortField.GetValue(one);
            // The boxed value from two goes to the CompareTo(object) overload of the first value's
            // type, which works because both values come from the same field and so share its
            // type.
            if(typeof(string) == sortField.FieldType)
            {
                return value.ToString().CompareTo(sortField.GetValue(two));
            }
            else if(typeof(float) == sortField.FieldType)
            {
                return Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
            }
            else if(typeof(int) == sortField.FieldType)
            {
                return Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
            }
            // Fields of any type other than string, float or int fall through to 1.
            return 1;
        }

        /// <summary>
        /// Runs the same comparison as AscSort and flips its sign. For sort_id 3 against 5 the raw
        /// comparison is negative, so this returns 1 and 5 sorts before 3.
        /// </summary>
        private static int DescSort(quest_info_data one, quest_info_data two)
        {
            if(null == sortField)
            {
                return 1;
            }
            int ret = 0;
            object value = sortField.GetValue(one);
            if(typeof(string) == sortField.FieldType)
            {
                ret = value.ToString().CompareTo(sortField.GetValue(two));
            }
            else if(typeof(float) == sortField.FieldType)
            {
                ret = Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
            }
            else if(typeof(int) == sortField.FieldType)
            {
                ret = Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
            }

            // Only the sign of ret is used, so CompareTo results of any magnitude map to -1, 1 or
            // 0.
            if(ret > 0)
            {
                return -1;
            }
            else if(ret < 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Applies one filter to an int column: value is the row's field and parvalue the parsed
        /// query value. "&lt;&gt;" and "!=" both mean not equal, and any other operator, including
        /// one with spaces around it, returns false and so excludes the row.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool ismatch = false;
            if("=" == op)
            {
                ismatch = value == parvalue;
            }
            else if(">" == op)
            {
                ismatch = value > parvalue;
            }
            else if(">=" == op)
            {
                ismatch = value >= parvalue;
            }
            else if("<" == op)
            {
                ismatch = value < parvalue;
            }
            else if("<=" == op)
            {
                ismatch = value <= parvalue;
            }
            else if("<>" == op || "!=" == op)
            {
                ismatch = value != parvalue;
            }
            return ismatch;
        }

        /// <summary>
        /// Float counterpart of IntJudge with the same operators; since float.Epsilon is the
        /// smallest positive float, the "=" test holds only when the difference is exactly zero.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool ismatch = false;
            if("=" == op)
            {
                ismatch = Math.Abs(value-parvalue)<float.Epsilon;
            }
            else if(">" == op)
            {
                ismatch = value > parvalue;
            }
            else if(">=" == op)
            {
                ismatch = value >= parvalue;
            }
            else if("<" == op)
            {
                ismatch = value < parvalue;
            }
            else if("<=" == op)
            {
                ismatch = value <= parvalue;
            }
            else if("<>" == op || "!=" == op)
            {
                ismatch = Math.Abs(value-parvalue)>float.Epsilon;
            }
            return ismatch;
        }

        /// <summary>
        /// Text filter supporting only equality and inequality, compared ordinally by ==; an
        /// ordering operator such as "&gt;" returns false for every row, so a query using one on a
        /// text column matches nothing.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool ismatch = false;
            if("=" == op)
            {
                ismatch = value == parvalue;
            }
            else if("<>" == op || "!=" == op)
            {
                ismatch = value != parvalue;
            }
            return ismatch;
        }
    
        /// <summary>
        /// One row of the quest_info table as public mutable fields. Their names are also the
        /// column names the filters recognise and the names GetField looks up for sorting, and
        /// their types decide which reader getter and which Judge method apply.
        /// </summary>
        public class quest_info_data
        {
            public int id;
		public int sort_id;
		public int task_name;
		public int task_obj;
		public string task_icon;
		public string pre_task;
		public string follow_task;
		public int task_type;
		public int open_level;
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
		public int task_desc;
		public string icon;
		
            /// <summary>
            /// Leaves every field at its default: 0 for the ints and null for the strings.
            /// </summary>
            public quest_info_data()
            {
            }
           
            /// <summary>
            /// Copies each argument into the field of the same name; LoadAllData and readData pass
            /// their values in this parameter order.
            /// </summary>
            public quest_info_data(int id, int sort_id, int task_name, int task_obj, string task_icon, string pre_task, string follow_task, int task_type, int open_level, string open_time, string close_time, int obj_type, int done_num, int obj_length, int obj_num, int need_count, int goto_ui, int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4, int gets, int task_desc, string icon)        
            {
                this.id = id;
                this.sort_id = sort_id;
                this.task_name = task_name;
                this.task_obj = task_obj;
                this.task_icon = task_icon;
                this.pre_task = pre_task;
                this.follow_task = follow_task;
                this.task_type = task_type;
                this.open_level = open_level;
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
                this.task_desc = task_desc;
                this.icon = icon;
            }
        }
    }
}
