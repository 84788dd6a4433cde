/*
 * Mirrors two SQLite tables into static in-memory caches and answers filtered, ordered and paged
 * queries over them. Each class keeps a SortedList keyed by its first int column and a List in
 * read order. LoadAllData fills both, and the in-memory queries return null until it has run. A
 * query is given as parallel arrays of column names, operators and values, and every condition
 * must hold for a row to match. Ordering by one column sorts the cached matches through
 * reflection, while more than one ordering key sends the query to the database through
 * DataBaseMgr's staticDBA and merges the rows read into the cache.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace ZensaRix.Db
{

    /// <summary>
    /// Query helpers for the highest_rank_reward_info table. All state lives in static fields, so
    /// every caller shares the same cache and the constructor has nothing to set up.
    /// </summary>
    public class highest_rank_reward_info
    {
        /// <summary>
        /// One table row. Fields are public because the ordering helpers look them up by name
        /// through reflection, so an ordering column must match a field name exactly.
        /// </summary>
        public class highest_rank_reward_info_data
        {
            public int id;
            public int rank_upper;
            public int rank_lower;
            public int coefficient;
            public highest_rank_reward_info_data()  {
            }
            public highest_rank_reward_info_data(int id, int rank_upper, int rank_lower, int coefficient) {
                this.id = id;
                this.rank_upper = rank_upper;
                this.rank_lower = rank_lower;
                this.coefficient = coefficient;
            }
        }
        /// <summary>
        /// Table name passed to DataBaseMgr for full-table reads and for multi-key ordered selects.
        /// </summary>
        private const string tableName = "highest_rank_reward_info";
        public highest_rank_reward_info()  {
        }


        /// <summary>
        /// Rows keyed by id. The queries scan dataList, not this map, so results come back in read
        /// order rather than in key order.
        /// </summary>
        public static SortedList<int,highest_rank_reward_info_data> dataMap = new SortedList<int,highest_rank_reward_info_data>();
        /// <summary>
        /// Rows in read order. The in-memory queries scan this list, and they return null when it
        /// is empty.
        /// </summary>
        public static List<highest_rank_reward_info_data> dataList = new List<highest_rank_reward_info_data>();
        /// <summary>
        /// Counts cached rows only, without touching the database, so it is 0 until LoadAllData has
        /// run.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }
        /// <summary>
        /// Runs the in-memory filter and counts the matches. The null returned for an empty cache
        /// becomes 0, so callers need no null check.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<highest_rank_reward_info_data> result = GetDataByQuery(col, op, value);
            if (result == null)
                return 0;
            return result.Count;
        }
        /// <summary>
        /// Checks the key first, so an id that was never loaded yields null rather than the
        /// KeyNotFoundException the indexer would throw.
        /// </summary>
        public static highest_rank_reward_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id)) return null;
            return dataMap[id];
        }
        /// <summary>
        /// Turns reader rows into objects, merges them into the static caches and returns them in
        /// reader order. Column ordinals are resolved once before the loop so each row reads by
        /// index. The connection is closed after the last row, so the reader cannot be used
        /// afterward.
        /// </summary>
        private static List<highest_rank_reward_info_data> readData(SqliteDataReader reader)
        {
            List<highest_rank_reward_info_data> ret = new List<highest_rank_reward_info_data>();
            int idCol = reader.GetOrdinal("id");
            int rankUpperCol = reader.GetOrdinal("rank_upper");
            int rankLowerCol = reader.GetOrdinal("rank_lower");
            int coefficientCol = reader.GetOrdinal("coefficient");
            while (reader.Read())
            {
                int id = reader.GetInt32(idCol);
                int rank_upper = reader.GetInt32(rankUpperCol);
                int rank_lower = reader.GetInt32(rankLowerCol);
                int coefficient = reader.GetInt32(coefficientCol);
                highest_rank_reward_info_data temp = new highest_rank_reward_info_data(id, rank_upper, rank_lower, coefficient);
                // readData can run while rows are already cached, so it checks for duplicates
                // before adding. dataList.Contains uses reference equality, so the check looks
                // for the object cached under this id rather than the freshly built one.
                if (!dataMap.ContainsKey(id)) dataMap.Add(id, temp);
                if (!dataList.Contains(dataMap[id])) dataList.Add(dataMap[id]);
                // The returned list gets the object just built even when the cache already held
                // one under this id, so for such rows callers get a different instance from the
                // one GetDataById returns.
                ret.Add(temp);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return ret;
        }

        /// <summary>
        /// Uses the same filter as GetDataByQuery but returns the first matching row in dataList
        /// order. Null is returned both when the cache is empty and when no row matches.
        /// </summary>
        public static highest_rank_reward_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (dataList == null || 0 >= dataList.Count) return null;
            float[] fValue = new float[value.Length];
            int[] iValue = new int[value.Length];
            // Each value is parsed as an int up front so the row loop compares numbers. Text that
            // does not parse leaves 0, so value "abc" with op "=" on id tests for id 0.
            for (int i = 0, max = value.Length; i < max; i++)
            {
                float.TryParse(value[i], out fValue[i]);
                int.TryParse(value[i], out iValue[i]);
            }
            bool enable = true;
            for (int i = 0, max = dataList.Count; i < max; i++)
            {
                enable = true;
                // Conditions are ANDed. A column name not handled below adds no condition, so an
                // empty col array makes the first row match.
                for (int n = 0; n < col.Length; n++)
                {
                    string item = col[n];
                    if ("id" == item)
                        enable = enable && IntJudge(dataList[i].id, op[n], iValue[n]);
                    else if ("rank_upper" == item)
                        enable = enable && IntJudge(dataList[i].rank_upper, op[n], iValue[n]);
                    else if ("rank_lower" == item)
                        enable = enable && IntJudge(dataList[i].rank_lower, op[n], iValue[n]);
                    else if ("coefficient" == item)
                        enable = enable && IntJudge(dataList[i].coefficient, op[n], iValue[n]);
                    // Stops at the first failed condition; enable stays false, so the row is
                    // skipped.
                    if (!enable)
                        break;
                }
                if (enable)
                    return dataList[i];
            }
            return null;
        }
        /// <summary>
        /// Returns every cached row that meets all conditions, in dataList order. col, op and value
        /// are read at the same index, so op and value need at least as many entries as col. Null
        /// means nothing is loaded, while an empty list means rows are loaded but none matched.
        /// Example: col {"rank_upper","rank_lower"}, op {"&lt;=","&gt;="}, value {"10","10"} keeps
        /// rows with rank_upper at most 10 and rank_lower at least 10.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if (dataList == null || 0 >= dataList.Count) return null;
            float[] fValue = new float[value.Length];
            int[] iValue = new int[value.Length];
            for (int i = 0, max = value.Length; i < max; i++)
            {
                float.TryParse(value[i], out fValue[i]);
                int.TryParse(value[i], out iValue[i]);
            }
            List<highest_rank_reward_info_data> ret = new List<highest_rank_reward_info_data>();
            bool enable = true;
            for (int i = 0, max = dataList.Count; i < max; i++)
            {
                enable = true;
                for (int n = 0; n < col.Length; n++)
                {
                    string item = col[n];
                    if ("id" == item)
                        enable = enable && IntJudge(dataList[i].id, op[n], iValue[n]);
                    else if ("rank_upper" == item)
                        enable = enable && IntJudge(dataList[i].rank_upper, op[n], iValue[n]);
                    else if ("rank_lower" == item)
                        enable = enable && IntJudge(dataList[i].rank_lower, op[n], iValue[n]);
                    else if ("coefficient" == item)
                        enable = enable && IntJudge(dataList[i].coefficient, op[n], iValue[n]);
                    if (!enable)
                        break;
                }
                if (enable)
                    ret.Add(dataList[i]);
            }
            return ret;
        }
        /// <summary>
        /// Filters and orders in one of two ways. With more than one ordering key, SelectWhere runs
        /// the query in the database, and readData also merges the rows it reads into the cache.
        /// With exactly one key, the cached rows are filtered and sorted in memory.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col,string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // The database path works without LoadAllData having run, unlike the single-key path.
            if (orderItem.Length > 1)
            {
                SqliteDataReader temp = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp);
                return readData(temp);
            }
            // Single-key path: GetDataByQuery returns null when nothing is loaded, and that null is
            // returned unsorted.
            List<highest_rank_reward_info_data> result = GetDataByQuery(col, op, value);
            if (null == result) return null;
            string orderitem = orderItem[0];
            string orderop = orderOp[0];
            // sortField is static and is read by AscSort and DescSort, so it must be set before
            // Sort runs. A name that is not a public instance field of the row type gives null,
            // and the comparers then return 1 for every pair.
            sortField = typeof(highest_rank_reward_info_data).GetField(orderitem);
            // Direction is matched case-insensitively, so "asc" sorts ascending. Any other text,
            // including "DESC", sorts descending.
            if ("ASC" == orderop.ToUpper())
                result.Sort(AscSort);
            else
                result.Sort(DescSort);
            return result;
        }

        /// <summary>
        /// Filters in memory, then returns count rows starting at the 1-based position start.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col,string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Paging is applied to the ordered result, so the page is cut after sorting.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the plain filter.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col,string[] op, string[] value, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the ordered query.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the paged filter.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col,string[] op, string[] value, int start, int count, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the ordered, paged query.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        /// <summary>
        /// Clears both caches and refills them from a full table read, so calling it again reloads
        /// the table. Reader order sets dataList order. SortedList.Add throws ArgumentException on
        /// a repeated key, so the table's ids must be unique for the load to finish.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int idCol = reader.GetOrdinal("id");
            int rankUpperCol = reader.GetOrdinal("rank_upper");
            int rankLowerCol = reader.GetOrdinal("rank_lower");
            int coefficientCol = reader.GetOrdinal("coefficient");
            while (reader.Read())
            {
                int id = reader.GetInt32(idCol);
                int rank_upper = reader.GetInt32(rankUpperCol);
                int rank_lower = reader.GetInt32(rankLowerCol);
                int coefficient = reader.GetInt32(coefficientCol);
                highest_rank_reward_info_data temp = new highest_rank_reward_info_data(id, rank_upper, rank_lower, coefficient);
                dataMap.Add(id, temp);
                dataList.Add(temp);
            }
            // Releases the connection only after the last row has been read.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// Empties both caches. Afterward the in-memory queries return null and GetDataCount
        /// returns 0 until the next load.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }
        /// <summary>
        /// Copies a page out of list, with star counted from 1, so the first index copied is star -
        /// 1. Example: with 5 rows, star 2 and count 3 copy indexes 1, 2 and 3. Star 4 and count 3
        /// copy indexes 3 and 4, then return early at the end of the list. A null list stays null.
        /// </summary>
        private static List<highest_rank_reward_info_data> GetListByIndex(List<highest_rank_reward_info_data> list, int star, int count)
        {
            if (list == null) return null;
            List<highest_rank_reward_info_data> ret = new List<highest_rank_reward_info_data>();
            int idx = 0;
            int tIdx = star - 1;
            while (idx < count)
            {
                if (list.Count <= tIdx) {
                    return ret;
                }
                ret.Add(list[tIdx]);
                ++idx;
                ++tIdx;
            }
            return ret;
        }
        /// <summary>
        /// Field chosen by the single-key ordering path. It is shared by every call and keeps
        /// whichever field was set last.
        /// </summary>
        private static System.Reflection.FieldInfo sortField;
        /// <summary>
        /// Compares the ordering field of two rows for an ascending sort. The first value is
        /// converted to the field's type and compared against the second as a boxed object, which
        /// works because both values come from the same field. Field types other than string, float
        /// and int give 1.
        /// </summary>
        private static int AscSort(highest_rank_reward_info_data one, highest_rank_reward_info_data two)
        {
            if (sortField == null) return 1;
            var oneVlaue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
                return oneVlaue.ToString().CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(float))
                return Convert.ToSingle(oneVlaue).CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(int))
                return Convert.ToInt32(oneVlaue).CompareTo(sortField.GetValue(two));
            return 1;
        }
        /// <summary>
        /// Computes the same comparison as AscSort, then flips its sign so larger values come
        /// first. Example: rank_upper 5 against 3 compares as 1, which is returned as -1, placing 5
        /// before 3.
        /// </summary>
        private static int DescSort(highest_rank_reward_info_data one, highest_rank_reward_info_data two)
        {
            if (sortField == null) return 1;
            int num = 0;
            var oneVlaue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
                num = oneVlaue.ToString().CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(float))
                num = Convert.ToSingle(oneVlaue).CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(int))
                num = Convert.ToInt32(oneVlaue).CompareTo(sortField.GetValue(two));
            if (num > 0)
                return -1;
            else if (num < 0)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Applies one operator to an int column; "&lt;&gt;" and "!=" both mean not equal. Any
        /// other operator text returns false, so an unknown operator excludes every row.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = value == parvalue;
            } else if (">" == op) {
                enable = value > parvalue;
            } else if (">=" == op) {
                enable = value >= parvalue;
            } else if ("<" == op) {
                enable = value < parvalue;
            } else if ("<=" == op) {
                enable = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = value != parvalue;
            }
            return enable;
        }
        /// <summary>
        /// Float form of the comparison. Equality requires a difference below float.Epsilon, so the
        /// values must be exactly equal, and not-equal requires a difference above it.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = Math.Abs(value-parvalue)<float.Epsilon;
            } else if (">" == op) {
                enable = value > parvalue;
            } else if (">=" == op) {
                enable = value >= parvalue;
            } else if ("<" == op) {
                enable = value < parvalue;
            } else if ("<=" == op) {
                enable = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = Math.Abs(value-parvalue)>float.Epsilon;
            }
            return enable;
        }
        /// <summary>
        /// Only equality and inequality are supported, both by ordinal string equality. Ordering
        /// operators return false.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = value == parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = value != parvalue;
            }
            return enable;
        }
    }
    /// <summary>
    /// Query helpers for the id_info table, built like highest_rank_reward_info but keyed by
    /// id_start and with two string columns.
    /// </summary>
    public class id_info
    {
        /// <summary>
        /// One row: two range bounds, an item_type and two text columns. orderItem is resolved
        /// against these field names by reflection, so it must spell them exactly as declared.
        /// </summary>
        public class id_info_data
        {
            public int id_start;
            public int id_end;
            public int item_type;
            public string table_name;
            public string filed_name;
            public id_info_data()  {
            }
            public id_info_data(int id_start, int id_end, int item_type, string table_name, string filed_name) {
                this.id_start = id_start;
                this.id_end = id_end;
                this.item_type = item_type;
                this.table_name = table_name;
                this.filed_name = filed_name;
            }
        }
        private const string tableName = "id_info";
        public id_info()  {
        }


        /// <summary>
        /// Keyed by id_start, so GetDataById expects an id_start value, and two rows sharing an
        /// id_start cannot both be cached.
        /// </summary>
        public static SortedList<int,id_info_data> dataMap = new SortedList<int,id_info_data>();
        /// <summary>
        /// Rows in read order. The in-memory queries scan this list and return null when it is
        /// empty.
        /// </summary>
        public static List<id_info_data> dataList = new List<id_info_data>();
        /// <summary>
        /// Counts cached rows only, without touching the database.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }
        /// <summary>
        /// Counts in-memory matches, returning 0 when nothing is loaded.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<id_info_data> result = GetDataByQuery(col, op, value);
            if (result == null)
                return 0;
            return result.Count;
        }
        /// <summary>
        /// Matches id_start exactly. An id lying between a row's id_start and id_end but not equal
        /// to its id_start returns null.
        /// </summary>
        public static id_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id)) return null;
            return dataMap[id];
        }
        /// <summary>
        /// Works as the other readData does: it resolves ordinals once, merges rows into the caches
        /// keyed by id_start, returns the freshly built objects and closes the connection. The two
        /// text columns are read with GetString.
        /// </summary>
        private static List<id_info_data> readData(SqliteDataReader reader)
        {
            List<id_info_data> ret = new List<id_info_data>();
            int id_startCol = reader.GetOrdinal("id_start");
            int id_endCol = reader.GetOrdinal("id_end");
            int item_typeCol = reader.GetOrdinal("item_type");
            int table_nameCol = reader.GetOrdinal("table_name");
            int filed_nameCol = reader.GetOrdinal("filed_name");
            while (reader.Read())
            {
                int id_start = reader.GetInt32(id_startCol);
                int id_end = reader.GetInt32(id_endCol);
                int item_type = reader.GetInt32(item_typeCol);
                string table_name = reader.GetString(table_nameCol);
                string filed_name = reader.GetString(filed_nameCol);
                id_info_data temp = new id_info_data(id_start, id_end, item_type, table_name, filed_name);
                // As in the other table, the dataList.Contains check looks for the object cached
                // under this id_start, so rows read again are not appended again.
                if (!dataMap.ContainsKey(id_start)) dataMap.Add(id_start, temp);
                if (!dataList.Contains(dataMap[id_start])) dataList.Add(dataMap[id_start]);
                ret.Add(temp);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return ret;
        }

        /// <summary>
        /// Returns the first match in dataList order, with the same AND rules as GetDataByQuery.
        /// </summary>
        public static id_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (dataList == null || 0 >= dataList.Count) return null;
            float[] fValue = new float[value.Length];
            int[] iValue = new int[value.Length];
            // The parsed ints serve the numeric columns only. The string columns below compare
            // against the raw value text instead.
            for (int i = 0, max = value.Length; i < max; i++)
            {
                float.TryParse(value[i], out fValue[i]);
                int.TryParse(value[i], out iValue[i]);
            }
            bool enable = true;
            for (int i = 0, max = dataList.Count; i < max; i++)
            {
                enable = true;
                for (int n = 0; n < col.Length; n++)
                {
                    string item = col[n];
                    // table_name and filed_name match only when value[n] is exactly the stored
                    // text, with no trimming or case folding.
                    if ("id_start" == item)
                        enable = enable && IntJudge(dataList[i].id_start, op[n], iValue[n]);
                    else if ("id_end" == item)
                        enable = enable && IntJudge(dataList[i].id_end, op[n], iValue[n]);
                    else if ("item_type" == item)
                        enable = enable && IntJudge(dataList[i].item_type, op[n], iValue[n]);
                    else if ("table_name" == item)
                        enable = enable && StringJudge(dataList[i].table_name, op[n], value[n]);
                    else if ("filed_name" == item)
                        enable = enable && StringJudge(dataList[i].filed_name, op[n], value[n]);
                    if (!enable)
                        break;
                }
                if (enable)
                    return dataList[i];
            }
            return null;
        }
        /// <summary>
        /// Returns all cached rows meeting every condition, in read order, or null when nothing is
        /// loaded. Example: col {"id_start","id_end"}, op {"&lt;=","&gt;="}, value {"1500","1500"}
        /// returns rows with id_start at most 1500 and id_end at least 1500.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if (dataList == null || 0 >= dataList.Count) return null;
            float[] fValue = new float[value.Length];
            int[] iValue = new int[value.Length];
            for (int i = 0, max = value.Length; i < max; i++)
            {
                float.TryParse(value[i], out fValue[i]);
                int.TryParse(value[i], out iValue[i]);
            }
            List<id_info_data> ret = new List<id_info_data>();
            bool enable = true;
            for (int i = 0, max = dataList.Count; i < max; i++)
            {
                enable = true;
                for (int n = 0; n < col.Length; n++)
                {
                    string item = col[n];
                    if ("id_start" == item)
                        enable = enable && IntJudge(dataList[i].id_start, op[n], iValue[n]);
                    else if ("id_end" == item)
                        enable = enable && IntJudge(dataList[i].id_end, op[n], iValue[n]);
                    else if ("item_type" == item)
                        enable = enable && IntJudge(dataList[i].item_type, op[n], iValue[n]);
                    else if ("table_name" == item)
                        enable = enable && StringJudge(dataList[i].table_name, op[n], value[n]);
                    else if ("filed_name" == item)
                        enable = enable && StringJudge(dataList[i].filed_name, op[n], value[n]);
                    if (!enable)
                        break;
                }
                if (enable)
                    ret.Add(dataList[i]);
            }
            return ret;
        }
        /// <summary>
        /// Takes the same two paths as the other table: the database for more than one ordering
        /// key, or in-memory filtering and sorting for one.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col,string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if (orderItem.Length > 1)
            {
                SqliteDataReader temp = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp);
                return readData(temp);
            }
            List<id_info_data> result = GetDataByQuery(col, op, value);
            if (null == result) return null;
            string orderitem = orderItem[0];
            string orderop = orderOp[0];
            // Must run before Sort because the comparers read the static sortField. For the string
            // fields, AscSort uses string.CompareTo, which compares by the current culture.
            sortField = typeof(id_info_data).GetField(orderitem);
            // Any direction other than "ASC", in any case, sorts descending.
            if ("ASC" == orderop.ToUpper())
                result.Sort(AscSort);
            else
                result.Sort(DescSort);
            return result;
        }

        /// <summary>
        /// Filters in memory, then takes count rows starting at the 1-based position start.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col,string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Cuts the page after ordering.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the plain filter.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col,string[] op, string[] value, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the ordered query.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the paged filter.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col,string[] op, string[] value, int start, int count, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        /// <summary>
        /// The items dictionary is not read; the call forwards to the ordered, paged query.
        /// </summary>
        public static List<id_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        /// <summary>
        /// Clears and refills both caches from a full read. SortedList.Add throws on a repeated
        /// id_start, so that column must be unique for the load to finish.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int id_startCol = reader.GetOrdinal("id_start");
            int id_endCol = reader.GetOrdinal("id_end");
            int item_typeCol = reader.GetOrdinal("item_type");
            int table_nameCol = reader.GetOrdinal("table_name");
            int filed_nameCol = reader.GetOrdinal("filed_name");
            while (reader.Read())
            {
                int id_start = reader.GetInt32(id_startCol);
                int id_end = reader.GetInt32(id_endCol);
                int item_type = reader.GetInt32(item_typeCol);
                string table_name = reader.GetString(table_nameCol);
                string filed_name = reader.GetString(filed_nameCol);
                id_info_data temp = new id_info_data(id_start, id_end, item_type, table_name, filed_name);
                dataMap.Add(id_start, temp);
                dataList.Add(temp);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// Empties both caches, so the in-memory queries return null until the next load.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }
        /// <summary>
        /// Same 1-based paging as the other table. For example, star 1 and count 2 copy indexes 0
        /// and 1, and copying stops early at the end of the list.
        /// </summary>
        private static List<id_info_data> GetListByIndex(List<id_info_data> list, int star, int count)
        {
            if (list == null) return null;
            List<id_info_data> ret = new List<id_info_data>();
            int idx = 0;
            int tIdx = star - 1;
            while (idx < count)
            {
                if (list.Count <= tIdx) {
                    return ret;
                }
                ret.Add(list[tIdx]);
                ++idx;
                ++tIdx;
            }
            return ret;
        }
        /// <summary>
        /// Field chosen by the single-key ordering path and shared by all calls.
        /// </summary>
        private static System.Reflection.FieldInfo sortField;
        /// <summary>
        /// Compares the ordering field of two rows for an ascending sort. Field types other than
        /// string, float and int give 1.
        /// </summary>
        private static int AscSort(id_info_data one, id_info_data two)
        {
            if (sortField == null) return 1;
            var oneVlaue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
                return oneVlaue.ToString().CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(float))
                return Convert.ToSingle(oneVlaue).CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(int))
                return Convert.ToInt32(oneVlaue).CompareTo(sortField.GetValue(two));
            return 1;
        }
        /// <summary>
        /// Inverts the AscSort result so that larger values sort first; equal values give 0.
        /// </summary>
        private static int DescSort(id_info_data one, id_info_data two)
        {
            if (sortField == null) return 1;
            int num = 0;
            var oneVlaue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
                num = oneVlaue.ToString().CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(float))
                num = Convert.ToSingle(oneVlaue).CompareTo(sortField.GetValue(two));
            else if (sortField.FieldType == typeof(int))
                num = Convert.ToInt32(oneVlaue).CompareTo(sortField.GetValue(two));
            if (num > 0)
                return -1;
            else if (num < 0)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Applies one operator to an int column. Unknown operator text returns false.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = value == parvalue;
            } else if (">" == op) {
                enable = value > parvalue;
            } else if (">=" == op) {
                enable = value >= parvalue;
            } else if ("<" == op) {
                enable = value < parvalue;
            } else if ("<=" == op) {
                enable = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = value != parvalue;
            }
            return enable;
        }
        /// <summary>
        /// Float form of the comparison, using float.Epsilon as the equality threshold.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = Math.Abs(value-parvalue)<float.Epsilon;
            } else if (">" == op) {
                enable = value > parvalue;
            } else if (">=" == op) {
                enable = value >= parvalue;
            } else if ("<" == op) {
                enable = value < parvalue;
            } else if ("<=" == op) {
                enable = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = Math.Abs(value-parvalue)>float.Epsilon;
            }
            return enable;
        }
        /// <summary>
        /// Compares strings with ordinal equality for "=", and with inequality for "&lt;&gt;" and
        /// "!=". Any other operator returns false.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool enable = false;
            if ("=" == op) {
                enable = value == parvalue;
            } else if ("<>" == op || "!=" == op) {
                enable = value != parvalue;
            }
            return enable;
        }
    }
}
