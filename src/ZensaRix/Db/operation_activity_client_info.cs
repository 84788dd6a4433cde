/*
 * Caches the rows of the operation_activity_client_info SQLite table in memory and answers filter,
 * sort and paging queries over them. LoadAllData clears the cache, then reads the full table
 * through DataBaseMgr's staticDBA into two shared static collections: dataMap, keyed by id, and
 * dataList, in read order. The query methods scan dataList and match each row against parallel
 * arrays of column names, operators and value strings. Ordering by one key sorts the filtered list
 * by reflection through the static sortField. Ordering by several keys goes back to the database
 * and merges the returned rows into the cache. LoadAllData must run before the in-memory queries,
 * because they return null while the cache is empty.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
    public class operation_activity_client_info
    {
        /// <summary>
        /// Lookup by id, filled by LoadAllData and readData. As a SortedList it enumerates in
        /// ascending id order, while dataList keeps the order in which rows were read.
        /// </summary>
        public static SortedList<int, operation_activity_client_info_data> dataMap =
            new SortedList<int, operation_activity_client_info_data>();
        /// <summary>
        /// Same row objects as dataMap, in read order. Every in-memory query scans this list, so
        /// GetFirstDataByQuery returns the earliest-read row that matches.
        /// </summary>
        public static List<operation_activity_client_info_data> dataList =
            new List<operation_activity_client_info_data>();
        /// <summary>
        /// Table name passed to both ReadFullTable and SelectWhere, so the database paths always
        /// read the same table that the cache mirrors.
        /// </summary>
        private const string tableName = "operation_activity_client_info";
        /// <summary>
        /// Shared between GetDataByQuery and the two comparers: it is set just before each Sort and
        /// read by AscSort and DescSort. It stays set after the sort returns.
        /// </summary>
        private static FieldInfo sortField = null;

        /// <summary>
        /// One row of the table. The field names double as the column names that the query methods
        /// match by string and that GetField looks up for ordering. Renaming a field therefore
        /// changes which name a filter or an order item accepts. The fields must stay public for
        /// GetField(string) to find them.
        /// </summary>
        public class operation_activity_client_info_data
        {
            //变量
            public int id;
            public int sort_id;
            public int platform_type;
            public int act_type;
            public int open_level;
            public int vip;
            public int name;
            public string icon;
            public string pic;
            public int des;
            public int explan;
            public int tips;
            public int action;
            public int gift_name1;
            public int gift_name2;
            public int gift_name3;
            public int gift_name4;
            public int gift_des1;
            public int gift_des2;
            public int gift_des3;
            public int gift_des4;
            public int get_num;
            public int gets;
            public int goto_ui;
            public int home_show;
            //构造函数
            public operation_activity_client_info_data() {}
            /// <summary>
            /// The parameter order must match the argument order used in readData and LoadAllData.
            /// Both pass values positionally, so swapping two int parameters would silently move
            /// data between fields.
            /// </summary>
            public operation_activity_client_info_data(int id, int sort_id, int platform_type, int act_type, int open_level, int vip, int name, string icon, string pic, int des, int explan, int tips, int action, int gift_name1, int gift_name2, int gift_name3, int gift_name4, int gift_des1, int gift_des2, int gift_des3, int gift_des4, int get_num, int gets, int goto_ui, int home_show)
            {
                this.id = id;
                this.sort_id = sort_id;
                this.platform_type = platform_type;
                this.act_type = act_type;
                this.open_level = open_level;
                this.vip = vip;
                this.name = name;
                this.icon = icon;
                this.pic = pic;
                this.des = des;
                this.explan = explan;
                this.tips = tips;
                this.action = action;
                this.gift_name1 = gift_name1;
                this.gift_name2 = gift_name2;
                this.gift_name3 = gift_name3;
                this.gift_name4 = gift_name4;
                this.gift_des1 = gift_des1;
                this.gift_des2 = gift_des2;
                this.gift_des3 = gift_des3;
                this.gift_des4 = gift_des4;
                this.get_num = get_num;
                this.gets = gets;
                this.goto_ui = goto_ui;
                this.home_show = home_show;
            }
        }
        /// <summary>
        /// Counts every cached row, ignoring any filter; it is 0 before LoadAllData.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// A null result means the cache is empty, so that case is reported as 0 instead of being
        /// dereferenced.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<operation_activity_client_info_data> list = GetDataByQuery (col, op, value);
			if (list == null) {
				return 0;
			}
            return list.Count;
        }
        /// <summary>
        /// Returns null when the id was never loaded or the cache has been cleared, rather than
        /// letting the SortedList indexer throw.
        /// </summary>
        public static operation_activity_client_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                return null;
            }
            return dataMap[id];
        }
        /// <summary>
        /// Turns a reader from a database query into data objects for the caller and also merges
        /// each row into the shared cache.
        /// </summary>
        private static List<operation_activity_client_info_data> readData(SqliteDataReader reader)
        {
            List<operation_activity_client_info_data> result = new List<operation_activity_client_info_data>();
            // Column ordinals are resolved once, before the loop, so each row is read by position.
            // A missing column makes GetOrdinal fail before any row is read.
            int index_id = reader.GetOrdinal("id");
            int index_sort_id = reader.GetOrdinal("sort_id");
            int index_platform_type = reader.GetOrdinal("platform_type");
            int index_act_type = reader.GetOrdinal("act_type");
            int index_open_level = reader.GetOrdinal("open_level");
            int index_vip = reader.GetOrdinal("vip");
            int index_name = reader.GetOrdinal("name");
            int index_icon = reader.GetOrdinal("icon");
            int index_pic = reader.GetOrdinal("pic");
            int index_des = reader.GetOrdinal("des");
            int index_explan = reader.GetOrdinal("explan");
            int index_tips = reader.GetOrdinal("tips");
            int index_action = reader.GetOrdinal("action");
            int index_gift_name1 = reader.GetOrdinal("gift_name1");
            int index_gift_name2 = reader.GetOrdinal("gift_name2");
            int index_gift_name3 = reader.GetOrdinal("gift_name3");
            int index_gift_name4 = reader.GetOrdinal("gift_name4");
            int index_gift_des1 = reader.GetOrdinal("gift_des1");
            int index_gift_des2 = reader.GetOrdinal("gift_des2");
            int index_gift_des3 = reader.GetOrdinal("gift_des3");
            int index_gift_des4 = reader.GetOrdinal("gift_des4");
            int index_get_num = reader.GetOrdinal("get_num");
            int index_gets = reader.GetOrdinal("gets");
            int index_goto_ui = reader.GetOrdinal("goto_ui");
            int index_home_show = reader.GetOrdinal("home_show");
            while (reader.Read())
            {
                int _id = reader.GetInt32(index_id);
                int _sort_id = reader.GetInt32(index_sort_id);
                int _platform_type = reader.GetInt32(index_platform_type);
                int _act_type = reader.GetInt32(index_act_type);
                int _open_level = reader.GetInt32(index_open_level);
                int _vip = reader.GetInt32(index_vip);
                int _name = reader.GetInt32(index_name);
                string _icon = reader.GetString(index_icon);
                string _pic = reader.GetString(index_pic);
                int _des = reader.GetInt32(index_des);
                int _explan = reader.GetInt32(index_explan);
                int _tips = reader.GetInt32(index_tips);
                int _action = reader.GetInt32(index_action);
                int _gift_name1 = reader.GetInt32(index_gift_name1);
                int _gift_name2 = reader.GetInt32(index_gift_name2);
                int _gift_name3 = reader.GetInt32(index_gift_name3);
                int _gift_name4 = reader.GetInt32(index_gift_name4);
                int _gift_des1 = reader.GetInt32(index_gift_des1);
                int _gift_des2 = reader.GetInt32(index_gift_des2);
                int _gift_des3 = reader.GetInt32(index_gift_des3);
                int _gift_des4 = reader.GetInt32(index_gift_des4);
                int _get_num = reader.GetInt32(index_get_num);
                int _gets = reader.GetInt32(index_gets);
                int _goto_ui = reader.GetInt32(index_goto_ui);
                int _home_show = reader.GetInt32(index_home_show);
                operation_activity_client_info_data data = new operation_activity_client_info_data(_id, _sort_id, _platform_type, _act_type, _open_level, _vip, _name, _icon, _pic, _des, _explan, _tips, _action, _gift_name1, _gift_name2, _gift_name3, _gift_name4, _gift_des1, _gift_des2, _gift_des3, _gift_des4, _get_num, _gets, _goto_ui, _home_show);
                // If the id is already cached, the existing cached object is kept. The returned
                // result list still gets the freshly built object, so the caller may hold an
                // object that is not the one in dataMap.
                if(!dataMap.ContainsKey(_id))
                {
                    dataMap.Add(_id, data);
                }
                // Contains compares by reference here. It adds the map's object only when the list
                // lacks it, so a row already loaded is not listed twice.
                if (!dataList.Contains(dataMap[_id]))
                {
                    dataList.Add(dataMap[_id]);
                }
                result.Add(data);
            }
            // Closes staticDBA once every row is read, so callers must not read further from the
            // same reader after this returns.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;
        }
        /// <summary>
        /// Applies the same matching rules as the list form of GetDataByQuery but stops at the
        /// first match. With an empty col array, every condition loop is skipped and the first
        /// cached row is returned.
        /// </summary>
        public static operation_activity_client_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // value, op and col are indexed by the same k, so op and value must be at least as
            // long as col.
            float[] a = new float[value.Length];
            int[] b = new int[value.Length];
            int i,j;
            for (i = 0, j = value.Length; i < j; i++)
            {
                // Each value string is parsed up front, once per condition rather than once per
                // row. A string that does not parse leaves 0 in b, so "id" "=" "abc" compares ids
                // against 0.
                float.TryParse(value[i], out a[i]);
                int.TryParse(value[i], out b[i]);
            }
            bool bl;
            // temp is the shared dataList itself, not a copy. Loading or unloading while this loop
            // runs changes what is scanned.
            List<operation_activity_client_info_data> temp = dataList;
            for (int m = 0,n = temp.Count; m < n; m++)
            {
                bl = true;
                for (int k = 0; k < col.Length; k++)
                {
                    string c = col[k];
                    // Each column name selects the field and comparer to use. A name that matches
                    // no branch leaves bl unchanged, so that condition is ignored rather than
                    // failing the row.
                    if ("id" == c)
                    {
                        bl = bl && IntJudge(temp[m].id, op[k], b[k]);
                    }
                    else if ("sort_id" == c)
                    {
                        bl = bl && IntJudge(temp[m].sort_id, op[k], b[k]);
                    }
                    else if ("platform_type" == c)
                    {
                        bl = bl && IntJudge(temp[m].platform_type, op[k], b[k]);
                    }
                    else if ("act_type" == c)
                    {
                        bl = bl && IntJudge(temp[m].act_type, op[k], b[k]);
                    }
                    else if ("open_level" == c)
                    {
                        bl = bl && IntJudge(temp[m].open_level, op[k], b[k]);
                    }
                    else if ("vip" == c)
                    {
                        bl = bl && IntJudge(temp[m].vip, op[k], b[k]);
                    }
                    else if ("name" == c)
                    {
                        bl = bl && IntJudge(temp[m].name, op[k], b[k]);
                    }
                    else if ("icon" == c)
                    {
                        // String columns are compared to the raw value text, not to the parsed
                        // number. Only "=", "<>" and "!=" can succeed.
                        bl = bl && StringJudge(temp[m].icon, op[k], value[k]);
                    }
                    else if ("pic" == c)
                    {
                        bl = bl && StringJudge(temp[m].pic, op[k], value[k]);
                    }
                    else if ("des" == c)
                    {
                        bl = bl && IntJudge(temp[m].des, op[k], b[k]);
                    }
                    else if ("explan" == c)
                    {
                        bl = bl && IntJudge(temp[m].explan, op[k], b[k]);
                    }
                    else if ("tips" == c)
                    {
                        bl = bl && IntJudge(temp[m].tips, op[k], b[k]);
                    }
                    else if ("action" == c)
                    {
                        bl = bl && IntJudge(temp[m].action, op[k], b[k]);
                    }
                    else if ("gift_name1" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_name1, op[k], b[k]);
                    }
                    else if ("gift_name2" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_name2, op[k], b[k]);
                    }
                    else if ("gift_name3" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_name3, op[k], b[k]);
                    }
                    else if ("gift_name4" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_name4, op[k], b[k]);
                    }
                    else if ("gift_des1" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_des1, op[k], b[k]);
                    }
                    else if ("gift_des2" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_des2, op[k], b[k]);
                    }
                    else if ("gift_des3" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_des3, op[k], b[k]);
                    }
                    else if ("gift_des4" == c)
                    {
                        bl = bl && IntJudge(temp[m].gift_des4, op[k], b[k]);
                    }
                    else if ("get_num" == c)
                    {
                        bl = bl && IntJudge(temp[m].get_num, op[k], b[k]);
                    }
                    else if ("gets" == c)
                    {
                        bl = bl && IntJudge(temp[m].gets, op[k], b[k]);
                    }
                    else if ("goto_ui" == c)
                    {
                        bl = bl && IntJudge(temp[m].goto_ui, op[k], b[k]);
                    }
                    else if ("home_show" == c)
                    {
                        bl = bl && IntJudge(temp[m].home_show, op[k], b[k]);
                    }
                    // Conditions are ANDed, so the first failing condition ends the checks for
                    // this row.
                    if (!bl)
                    {
                        break;
                    }
                }
                if (bl)
                {
                    return temp[m];
                }
            }
            return null;

        }
        /// <summary>
        /// Returns null, not an empty list, when nothing is cached. Otherwise it returns a new list
        /// of every cached row that meets all conditions, in dataList order. Example: col {"vip",
        /// "open_level"}, op {"&gt;=", "&lt;"}, value {"2", "30"} keeps rows whose vip is at least
        /// 2 and whose open_level is below 30.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
			float[] a = new float[value.Length];
			int[] b = new int[value.Length];
			int i,j;
			for (i = 0, j = value.Length; i < j; i++)
			{
			    float.TryParse(value[i], out a[i]);
			    int.TryParse(value[i], out b[i]);
			}
            // A fresh list, so callers can sort or trim the result without reordering the shared
            // dataList.
            List<operation_activity_client_info_data> temp = new List<operation_activity_client_info_data>();
            bool bl = true;
            for (int m = 0,n = dataList.Count; m < n; m++)
            {
                bl = true;
                for (int k = 0; k < col.Length; k++)
                {
					string c = col[k];
					if ("id" == c)
					{
						bl = bl && IntJudge(dataList[m].id, op[k], b[k]);
					}
					else if ("sort_id" == c)
					{
						bl = bl && IntJudge(dataList[m].sort_id, op[k], b[k]);
					}
					else if ("platform_type" == c)
					{
						bl = bl && IntJudge(dataList[m].platform_type, op[k], b[k]);
					}
					else if ("act_type" == c)
					{
						bl = bl && IntJudge(dataList[m].act_type, op[k], b[k]);
					}
					else if ("open_level" == c)
					{
						bl = bl && IntJudge(dataList[m].open_level, op[k], b[k]);
					}
					else if ("vip" == c)
					{
						bl = bl && IntJudge(dataList[m].vip, op[k], b[k]);
					}
					else if ("name" == c)
					{
						bl = bl && IntJudge(dataList[m].name, op[k], b[k]);
					}
					else if ("icon" == c)
					{
						bl = bl && StringJudge(dataList[m].icon, op[k], value[k]);
					}
					else if ("pic" == c)
					{
						bl = bl && StringJudge(dataList[m].pic, op[k], value[k]);
					}
					else if ("des" == c)
					{
						bl = bl && IntJudge(dataList[m].des, op[k], b[k]);
					}
					else if ("explan" == c)
					{
						bl = bl && IntJudge(dataList[m].explan, op[k], b[k]);
					}
					else if ("tips" == c)
					{
						bl = bl && IntJudge(dataList[m].tips, op[k], b[k]);
					}
					else if ("action" == c)
					{
						bl = bl && IntJudge(dataList[m].action, op[k], b[k]);
					}
					else if ("gift_name1" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_name1, op[k], b[k]);
					}
					else if ("gift_name2" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_name2, op[k], b[k]);
					}
					else if ("gift_name3" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_name3, op[k], b[k]);
					}
					else if ("gift_name4" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_name4, op[k], b[k]);
					}
					else if ("gift_des1" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_des1, op[k], b[k]);
					}
					else if ("gift_des2" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_des2, op[k], b[k]);
					}
					else if ("gift_des3" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_des3, op[k], b[k]);
					}
					else if ("gift_des4" == c)
					{
						bl = bl && IntJudge(dataList[m].gift_des4, op[k], b[k]);
					}
					else if ("get_num" == c)
					{
						bl = bl && IntJudge(dataList[m].get_num, op[k], b[k]);
					}
					else if ("gets" == c)
					{
						bl = bl && IntJudge(dataList[m].gets, op[k], b[k]);
					}
					else if ("goto_ui" == c)
					{
						bl = bl && IntJudge(dataList[m].goto_ui, op[k], b[k]);
					}
					else if ("home_show" == c)
					{
						bl = bl && IntJudge(dataList[m].home_show, op[k], b[k]);
					}
                    // Stops checking a row at the first false condition. Rows with no conditions
                    // at all keep bl true and are included.
                    if (!bl)
                    {
                        break;
                    }
                }
                if (bl)
                {
                    temp.Add(dataList[m]);
                }
            }
            return temp;
        }
        /// <summary>
        /// With more than one order item, filtering and ordering are both left to SelectWhere on
        /// the database, and readData also caches the rows. With exactly one order item, the cached
        /// rows are filtered and then sorted here.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if (orderItem.Length > 1)
            {
                SqliteDataReader reader;
                reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
                // The database path bypasses the empty-cache check, so it can return rows even
                // before LoadAllData has run.
                return readData(reader);
            }
            List<operation_activity_client_info_data> temp = GetDataByQuery(col, op, value);
            if (null == temp)
            {
                return null;
            }
            // Only the first order item and direction are used on the in-memory path.
            string col1 = orderItem[0];
            string op1 = orderOp[0];
            // GetField finds only public fields by exact, case-sensitive name. If no field has
            // that name, sortField is null and the comparers below do not order by any field.
            sortField = typeof(operation_activity_client_info_data).GetField(col1);

            // The direction check is case-insensitive. Any direction other than ASC, including a
            // misspelled one, sorts descending. List.Sort is not stable, so rows with equal keys
            // may change their relative order.
            if ("ASC" == op1.ToUpper())
            {
                temp.Sort(AscSort);
            }
            else
            {
                temp.Sort(DescSort);
            }
            return temp;
        }
        /// <summary>
        /// start is 1-based: start 1 with count 10 returns the first ten matches of the unordered
        /// filter.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Paging is applied after ordering, so start and count select positions in the sorted
        /// result.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        /// <summary>
        /// Forwards to the plain filter and returns its result unchanged.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            List<operation_activity_client_info_data> result;
            result = GetDataByQuery(col, op, value);
            return result;
        }
        /// <summary>
        /// Forwards to the ordered query.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        /// <summary>
        /// Forwards to the paged query.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        /// <summary>
        /// Forwards to the ordered and paged query.
        /// </summary>
        public static List<operation_activity_client_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        /// <summary>
        /// Clearing first means a reload replaces the cache instead of appending to it.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader;
            // Unlike readData, this builds the cache directly from the full table.
            reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int index_id = reader.GetOrdinal("id");
            int index_sort_id = reader.GetOrdinal("sort_id");
            int index_platform_type = reader.GetOrdinal("platform_type");
            int index_act_type = reader.GetOrdinal("act_type");
            int index_open_level = reader.GetOrdinal("open_level");
            int index_vip = reader.GetOrdinal("vip");
            int index_name = reader.GetOrdinal("name");
            int index_icon = reader.GetOrdinal("icon");
            int index_pic = reader.GetOrdinal("pic");
            int index_des = reader.GetOrdinal("des");
            int index_explan = reader.GetOrdinal("explan");
            int index_tips = reader.GetOrdinal("tips");
            int index_action = reader.GetOrdinal("action");
            int index_gift_name1 = reader.GetOrdinal("gift_name1");
            int index_gift_name2 = reader.GetOrdinal("gift_name2");
            int index_gift_name3 = reader.GetOrdinal("gift_name3");
            int index_gift_name4 = reader.GetOrdinal("gift_name4");
            int index_gift_des1 = reader.GetOrdinal("gift_des1");
            int index_gift_des2 = reader.GetOrdinal("gift_des2");
            int index_gift_des3 = reader.GetOrdinal("gift_des3");
            int index_gift_des4 = reader.GetOrdinal("gift_des4");
            int index_get_num = reader.GetOrdinal("get_num");
            int index_gets = reader.GetOrdinal("gets");
            int index_goto_ui = reader.GetOrdinal("goto_ui");
            int index_home_show = reader.GetOrdinal("home_show");

            while (reader.Read())
            {
                int _id = reader.GetInt32(index_id);
                int _sort_id = reader.GetInt32(index_sort_id);
                int _platform_type = reader.GetInt32(index_platform_type);
                int _act_type = reader.GetInt32(index_act_type);
                int _open_level = reader.GetInt32(index_open_level);
                int _vip = reader.GetInt32(index_vip);
                int _name = reader.GetInt32(index_name);
                string _icon = reader.GetString(index_icon);
                string _pic = reader.GetString(index_pic);
                int _des = reader.GetInt32(index_des);
                int _explan = reader.GetInt32(index_explan);
                int _tips = reader.GetInt32(index_tips);
                int _action = reader.GetInt32(index_action);
                int _gift_name1 = reader.GetInt32(index_gift_name1);
                int _gift_name2 = reader.GetInt32(index_gift_name2);
                int _gift_name3 = reader.GetInt32(index_gift_name3);
                int _gift_name4 = reader.GetInt32(index_gift_name4);
                int _gift_des1 = reader.GetInt32(index_gift_des1);
                int _gift_des2 = reader.GetInt32(index_gift_des2);
                int _gift_des3 = reader.GetInt32(index_gift_des3);
                int _gift_des4 = reader.GetInt32(index_gift_des4);
                int _get_num = reader.GetInt32(index_get_num);
                int _gets = reader.GetInt32(index_gets);
                int _goto_ui = reader.GetInt32(index_goto_ui);
                int _home_show = reader.GetInt32(index_home_show);

                operation_activity_client_info_data data = new operation_activity_client_info_data(_id, _sort_id, _platform_type, _act_type, _open_level, _vip, _name, _icon, _pic, _des, _explan, _tips, _action, _gift_name1, _gift_name2, _gift_name3, _gift_name4, _gift_des1, _gift_des2, _gift_des3, _gift_des4, _get_num, _gets, _goto_ui, _home_show);
                // SortedList.Add throws on a key already present, so a duplicate id in the table
                // stops the load partway. readData instead skips duplicates.
                dataMap.Add(_id, data);
                dataList.Add(data);
            }
            // staticDBA is closed after the full read, as in readData.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// Empties both collections together so that dataMap and dataList always describe the same
        /// set of rows.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }
        /// <summary>
        /// Copies up to count items starting at the 1-based position star. Example: a list of 5
        /// items, star 4, count 3 copies indices 3 and 4, then hits the end of the list and returns
        /// those two.
        /// </summary>
        private static List<operation_activity_client_info_data> GetListByIndex(List<operation_activity_client_info_data> list, int star, int count)
        {
            if (null == list)
            {
                return null;
            }
            List<operation_activity_client_info_data> temp = new List<operation_activity_client_info_data>();
            // j walks the source list from star - 1 while i counts how many items have been taken.
            for (int i = 0, j = star - 1; i < count; i++, j++)
            {
                if (list.Count <= j)
                {
                    return temp;
                }
                temp.Add(list[j]);
            }
            return temp;
        }
        /// <summary>
        /// Compares the sortField value of one with that of two for ascending order, choosing the
        /// conversion from the field's declared type.
        /// </summary>
        private static int AscSort(operation_activity_client_info_data one, operation_activity_client_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            Object a = sortField.GetValue(one);
            if ((sortField.FieldType == typeof(string)))
            {
                // CompareTo on string uses culture-sensitive ordering, not ordinal ordering.
                return a.ToString().CompareTo(sortField.GetValue(two));
            }
            if ((sortField.FieldType == typeof(float)))
            {
                return Convert.ToSingle(a).CompareTo(sortField.GetValue(two));
            }
            if ((sortField.FieldType == typeof(int)))
            {
                // The int is compared with the boxed value of the other row. Example: sort_id 3
                // against 5 gives a negative result, so 3 sorts first.
                return Convert.ToInt32(a).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }
        /// <summary>
        /// Computes the same comparison as AscSort and then flips its sign. Example: sort_id 5
        /// against 3 compares as positive, which becomes -1, so 5 sorts first.
        /// </summary>
        private static int DescSort(operation_activity_client_info_data one, operation_activity_client_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            int ret = 0;
            Object obj = sortField.GetValue(one);
            if ((sortField.FieldType == typeof(string)))
            {
                ret = obj.ToString().CompareTo(sortField.GetValue(two));
            }
            else if ((sortField.FieldType == typeof(float)))
            {
                ret = Convert.ToSingle(obj).CompareTo(sortField.GetValue(two));
            }
            else if ((sortField.FieldType == typeof(int)))
            {
                ret = Convert.ToInt32(obj).CompareTo(sortField.GetValue(two));
            }
            // Only the sign is kept, so the result is exactly -1, 0 or 1.
            if (ret > 0) { return -1; }
            else if (ret < 0) { return 1; }
            return 0;
        }
        /// <summary>
        /// Accepts "=", "&gt;", "&gt;=", "&lt;", "&lt;=" and both "&lt;&gt;" and "!=" for
        /// inequality. Any other operator leaves bl false, so the row fails. Example: value 10, op
        /// "&gt;=", parvalue 10 gives true.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool bl = false;
            if ("=" == op)
            {
                bl = (value == parvalue);
            }
            else if (">" == op)
            {
                bl = (value > parvalue);
            }
            else if (">=" == op)
            {
                bl = (value >= parvalue);
            }
            else if ("<" == op)
            {
                bl = (value < parvalue);
            }
            else if ("<=" == op)
            {
                bl = (value <= parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                bl = (value != parvalue);
            }
            return bl;
        }
        /// <summary>
        /// Equality counts as matching only when the difference is below float.Epsilon, the
        /// smallest positive float. In practice that means the two values are identical.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool bl = false;
            if ("=" == op)
            {
                bl = (Math.Abs(value - parvalue) < float.Epsilon);
            }
            else if (">" == op)
            {
                bl = (value > parvalue);
            }
            else if (">=" == op)
            {
                bl = (value >= parvalue);
            }
            else if ("<" == op)
            {
                bl = (value < parvalue);
            }
            else if ("<=" == op)
            {
                bl = (value <= parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                bl = (Math.Abs(value - parvalue) > float.Epsilon);
            }
            return bl;
        }
        /// <summary>
        /// Supports only equality and inequality. Ordering operators such as "&gt;" always give
        /// false for string columns, which excludes every row.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool bl = false;
            if ("=" == op)
            {
                bl = (value == parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                bl = (value != parvalue);
            }
            return bl;
        }
    }
}
