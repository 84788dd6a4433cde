/*
 * Holds the roulette_config_info table in memory and answers filtered, sorted and paged queries
 * against it. LoadAllData clears and then fills two shared static caches from the table through
 * the DataBaseMgr instance's staticDBA: dataMap keyed by id, and dataList in read order. The query
 * methods filter dataList in memory by ANDing per-column conditions given as the parallel arrays
 * col, op and value, so they find nothing until a load has run. Ordering by one field happens in
 * memory through reflection and the shared sortField. Ordering by more than one field goes back to
 * SQLite and merges the returned rows into the caches.
 */
using System;
using System.Reflection;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Db;

namespace ZensaRix.Db
{
    /// <summary>
    /// Static-only holder: every member is static, so all callers share one cache of the table and
    /// one sortField.
    /// </summary>
    public class roulette_config_info
    {
        /// <summary>
        /// One row of roulette_config_info, with one public field per column; the query code
        /// reaches these fields by name and by reflection.
        /// </summary>
        public class roulette_config_info_data
        {
            /// <summary>
            /// Key of dataMap; LoadAllData expects each id to appear only once in the table.
            /// </summary>
            public int id;
            public int roulette_id;
            public int roulette_type;
            public int currency;
            public int price;
            public int ten_price;
            public int free_count;
            public int refresh_currency;
            public int refresh_price;
            public int refresh_free;
            public int point;
            /// <summary>
            /// The three *_time fields are kept as raw strings from the table and can only be
            /// compared for equality or inequality in queries.
            /// </summary>
            public string open_time;
            public string close_time;
            public string clear_time;
            /// <summary>
            /// The four limit_item/limit_num pairs are stored exactly as read, each from the column
            /// of the same name.
            /// </summary>
            public int limit_item1;
            public int limit_num1;
            public int limit_item2;
            public int limit_num2;
            public int limit_item3;
            public int limit_num3;
            public int limit_item4;
            public int limit_num4;
            /// <summary>
            /// Leaves every int at 0 and every string at null; the loaders in this class use the
            /// full constructor instead.
            /// </summary>
            public roulette_config_info_data()
            {
            }
            /// <summary>
            /// Copies each argument into the field of the same name; readData and LoadAllData pass
            /// the column values in this exact order, so a new column must be added in all three
            /// places.
            /// </summary>
            public roulette_config_info_data(int id, int roulette_id, int roulette_type, int currency, int price, int ten_price, int free_count, int refresh_currency, int refresh_price, int refresh_free, int point, string open_time, string close_time, string clear_time, int limit_item1, int limit_num1, int limit_item2, int limit_num2, int limit_item3, int limit_num3, int limit_item4, int limit_num4)
            {
                this.id = id;
                this.roulette_id = roulette_id;
                this.roulette_type = roulette_type;
                this.currency = currency;
                this.price = price;
                this.ten_price = ten_price;
                this.free_count = free_count;
                this.refresh_currency = refresh_currency;
                this.refresh_price = refresh_price;
                this.refresh_free = refresh_free;
                this.point = point;
                this.open_time = open_time;
                this.close_time = close_time;
                this.clear_time = clear_time;
                this.limit_item1 = limit_item1;
                this.limit_num1 = limit_num1;
                this.limit_item2 = limit_item2;
                this.limit_num2 = limit_num2;
                this.limit_item3 = limit_item3;
                this.limit_num3 = limit_num3;
                this.limit_item4 = limit_item4;
                this.limit_num4 = limit_num4;
            }
        }
        /// <summary>
        /// SortedList keeps rows ordered by id, while dataList keeps them in the order they were
        /// read; after LoadAllData both hold the same row objects.
        /// </summary>
        public static SortedList<int, roulette_config_info_data> dataMap = new SortedList<int, roulette_config_info_data>(); 
        public static List<roulette_config_info_data> dataList = new List<roulette_config_info_data>(); 
        /// <summary>
        /// Table name passed to ReadFullTable and SelectWhere.
        /// </summary>
        private const string tableName = "roulette_config_info";
        public static int GetDataCount() 
        { 
            // Counts only what is cached, so it is 0 before LoadAllData or after UnLoadAllData.
            return dataList.Count; 
        }
        /// <summary>
        /// Runs the in-memory filter and counts the matches; the null that GetDataByQuery returns
        /// for an empty cache becomes 0 here.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<roulette_config_info_data> rets = GetDataByQuery(col, op, value);
            if (null == rets)
            {
                return 0;
            }
            return rets.Count;
        }
        public static roulette_config_info_data GetDataById(int id)
        {
            // Looks the id up in the cache only; an id missing from the cache yields null, not a
            // database read.
            if (!dataMap.ContainsKey(id))
            {
                return null;
            }
            return dataMap[id];
        }
        /// <summary>
        /// Turns the rows of a SQL result into row objects, and adds any row whose id is not yet
        /// cached to both caches. Rows whose id is already cached are still returned, but as the
        /// freshly read object while the cache keeps its older one. staticDBA is closed once every
        /// row has been read.
        /// </summary>
        private static List<roulette_config_info_data> readData(SqliteDataReader reader)
        {
            List<roulette_config_info_data> rets = new List<roulette_config_info_data>();
            // Column positions are looked up once by name before the loop, so the SELECT must
            // include every one of these columns or GetOrdinal fails.
            int idIdx = reader.GetOrdinal("id");
            int roulette_idIdx = reader.GetOrdinal("roulette_id");
            int roulette_typeIdx = reader.GetOrdinal("roulette_type");
            int currencyIdx = reader.GetOrdinal("currency");
            int priceIdx = reader.GetOrdinal("price");
            int ten_priceIdx = reader.GetOrdinal("ten_price");
            int free_countIdx = reader.GetOrdinal("free_count");
            int refresh_currencyIdx = reader.GetOrdinal("refresh_currency");
            int refresh_priceIdx = reader.GetOrdinal("refresh_price");
            int refresh_freeIdx = reader.GetOrdinal("refresh_free");
            int pointIdx = reader.GetOrdinal("point");
            int open_timeIdx = reader.GetOrdinal("open_time");
            int close_timeIdx = reader.GetOrdinal("close_time");
            int clear_timeIdx = reader.GetOrdinal("clear_time");
            int limit_item1Idx = reader.GetOrdinal("limit_item1");
            int limit_num1Idx = reader.GetOrdinal("limit_num1");
            int limit_item2Idx = reader.GetOrdinal("limit_item2");
            int limit_num2Idx = reader.GetOrdinal("limit_num2");
            int limit_item3Idx = reader.GetOrdinal("limit_item3");
            int limit_num3Idx = reader.GetOrdinal("limit_num3");
            int limit_item4Idx = reader.GetOrdinal("limit_item4");
            int limit_num4Idx = reader.GetOrdinal("limit_num4");
            while (reader.Read())
            {
                int id = reader.GetInt32(idIdx);
                int roulette_id = reader.GetInt32(roulette_idIdx);
                int roulette_type = reader.GetInt32(roulette_typeIdx);
                int currency = reader.GetInt32(currencyIdx);
                int price = reader.GetInt32(priceIdx);
                int ten_price = reader.GetInt32(ten_priceIdx);
                int free_count = reader.GetInt32(free_countIdx);
                int refresh_currency = reader.GetInt32(refresh_currencyIdx);
                int refresh_price = reader.GetInt32(refresh_priceIdx);
                int refresh_free = reader.GetInt32(refresh_freeIdx);
                int point = reader.GetInt32(pointIdx);
                string open_time = reader.GetString(open_timeIdx);
                string close_time = reader.GetString(close_timeIdx);
                string clear_time = reader.GetString(clear_timeIdx);
                int limit_item1 = reader.GetInt32(limit_item1Idx);
                int limit_num1 = reader.GetInt32(limit_num1Idx);
                int limit_item2 = reader.GetInt32(limit_item2Idx);
                int limit_num2 = reader.GetInt32(limit_num2Idx);
                int limit_item3 = reader.GetInt32(limit_item3Idx);
                int limit_num3 = reader.GetInt32(limit_num3Idx);
                int limit_item4 = reader.GetInt32(limit_item4Idx);
                int limit_num4 = reader.GetInt32(limit_num4Idx);
                roulette_config_info_data data = new roulette_config_info_data(id, roulette_id, roulette_type, currency, price, ten_price, free_count, refresh_currency, refresh_price, refresh_free, point, open_time, close_time, clear_time, limit_item1, limit_num1, limit_item2, limit_num2, limit_item3, limit_num3, limit_item4, limit_num4);
                // The cache keeps its first copy of each id, and dataList gets that same cached
                // object, so the two caches stay in step.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                rets.Add(data);
            }
            // Closes the shared connection after reading, so the reader cannot be used after this
            // method returns.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return rets;
        }
        /// <summary>
        /// Returns the first row in dataList order that meets every condition, or null when nothing
        /// matches or the cache is empty. col, op and value are parallel: condition j tests column
        /// col[j] with operator op[j] against value[j], so op and value must be at least as long as
        /// col.
        /// </summary>
        public static roulette_config_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // Each value is parsed up front into an int form and a float form. When int.TryParse
            // fails it leaves 0 behind, so "1.5" or "abc" is compared as 0: {"price"}, {">"},
            // {"abc"} matches every row whose price is above 0.
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, length = value.Length; i < length; i++)
            {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            // Conditions are ANDed; an empty col array leaves result true, so the first cached row
            // is returned.
            bool result = true;
            for (int i = 0, length = dataList.Count; i < length; i++)
            {
                result = true;
                // A column name that matches none of the branches leaves result unchanged, so that
                // condition is true for every row.
                for (int j = 0; j < col.Length; j++)
                {
                    string key = col[j];
                    if ("id" == key)
                    {
                        result &= IntJudge(dataList[i].id, op[j], intValue[j]);
                    }
                    else if ("roulette_id" == key)
                    {
                        result &= IntJudge(dataList[i].roulette_id, op[j], intValue[j]);
                    }
                    else if ("roulette_type" == key)
                    {
                        result &= IntJudge(dataList[i].roulette_type, op[j], intValue[j]);
                    }
                    else if ("currency" == key)
                    {
                        result &= IntJudge(dataList[i].currency, op[j], intValue[j]);
                    }
                    else if ("price" == key)
                    {
                        result &= IntJudge(dataList[i].price, op[j], intValue[j]);
                    }
                    else if ("ten_price" == key)
                    {
                        result &= IntJudge(dataList[i].ten_price, op[j], intValue[j]);
                    }
                    else if ("free_count" == key)
                    {
                        result &= IntJudge(dataList[i].free_count, op[j], intValue[j]);
                    }
                    else if ("refresh_currency" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_currency, op[j], intValue[j]);
                    }
                    else if ("refresh_price" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_price, op[j], intValue[j]);
                    }
                    else if ("refresh_free" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_free, op[j], intValue[j]);
                    }
                    else if ("point" == key)
                    {
                        result &= IntJudge(dataList[i].point, op[j], intValue[j]);
                    }
                    else if ("open_time" == key)
                    {
                        // String columns are compared with the raw value[j], not the parsed
                        // numbers.
                        result &= StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if ("close_time" == key)
                    {
                        result &= StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if ("clear_time" == key)
                    {
                        result &= StringJudge(dataList[i].clear_time, op[j], value[j]);
                    }
                    else if ("limit_item1" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item1, op[j], intValue[j]);
                    }
                    else if ("limit_num1" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num1, op[j], intValue[j]);
                    }
                    else if ("limit_item2" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item2, op[j], intValue[j]);
                    }
                    else if ("limit_num2" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num2, op[j], intValue[j]);
                    }
                    else if ("limit_item3" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item3, op[j], intValue[j]);
                    }
                    else if ("limit_num3" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num3, op[j], intValue[j]);
                    }
                    else if ("limit_item4" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item4, op[j], intValue[j]);
                    }
                    else if ("limit_num4" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num4, op[j], intValue[j]);
                    }
                    // Stops checking the current row as soon as one condition fails.
                    if (false == result)
                    {
                        break;
                    }
                }
                if (result)
                {
                    return dataList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Same matching as GetFirstDataByQuery, but collects every matching row in dataList order.
        /// It returns null when the cache is empty and an empty list when the cache has rows but
        /// none match, and callers such as GetDataCount rely on that difference.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // Same parsing as in GetFirstDataByQuery: a value that is not a whole number is
            // compared as 0 against int columns.
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, length = value.Length; i < length; i++)
            {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            List<roulette_config_info_data> rets = new List<roulette_config_info_data>();
            bool result = true;
            for (int i = 0, length = dataList.Count; i < length; i++)
            {
                result = true;
                // All conditions must hold; an unrecognised column name counts as passed, and an
                // unrecognised operator fails the row (see IntJudge and StringJudge).
                for (int j = 0; j < col.Length; j++)
                {
                    string key = col[j];
                    if ("id" == key)
                    {
                        result &= IntJudge(dataList[i].id, op[j], intValue[j]);
                    }
                    else if ("roulette_id" == key)
                    {
                        result &= IntJudge(dataList[i].roulette_id, op[j], intValue[j]);
                    }
                    else if ("roulette_type" == key)
                    {
                        result &= IntJudge(dataList[i].roulette_type, op[j], intValue[j]);
                    }
                    else if ("currency" == key)
                    {
                        result &= IntJudge(dataList[i].currency, op[j], intValue[j]);
                    }
                    else if ("price" == key)
                    {
                        result &= IntJudge(dataList[i].price, op[j], intValue[j]);
                    }
                    else if ("ten_price" == key)
                    {
                        result &= IntJudge(dataList[i].ten_price, op[j], intValue[j]);
                    }
                    else if ("free_count" == key)
                    {
                        result &= IntJudge(dataList[i].free_count, op[j], intValue[j]);
                    }
                    else if ("refresh_currency" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_currency, op[j], intValue[j]);
                    }
                    else if ("refresh_price" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_price, op[j], intValue[j]);
                    }
                    else if ("refresh_free" == key)
                    {
                        result &= IntJudge(dataList[i].refresh_free, op[j], intValue[j]);
                    }
                    else if ("point" == key)
                    {
                        result &= IntJudge(dataList[i].point, op[j], intValue[j]);
                    }
                    else if ("open_time" == key)
                    {
                        result &= StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if ("close_time" == key)
                    {
                        result &= StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if ("clear_time" == key)
                    {
                        result &= StringJudge(dataList[i].clear_time, op[j], value[j]);
                    }
                    else if ("limit_item1" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item1, op[j], intValue[j]);
                    }
                    else if ("limit_num1" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num1, op[j], intValue[j]);
                    }
                    else if ("limit_item2" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item2, op[j], intValue[j]);
                    }
                    else if ("limit_num2" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num2, op[j], intValue[j]);
                    }
                    else if ("limit_item3" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item3, op[j], intValue[j]);
                    }
                    else if ("limit_num3" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num3, op[j], intValue[j]);
                    }
                    else if ("limit_item4" == key)
                    {
                        result &= IntJudge(dataList[i].limit_item4, op[j], intValue[j]);
                    }
                    else if ("limit_num4" == key)
                    {
                        result &= IntJudge(dataList[i].limit_num4, op[j], intValue[j]);
                    }
                    // Skips the remaining conditions once the row has failed one.
                    if (false == result)
                    {
                        break;
                    }
                }
                if (result)
                {
                    rets.Add(dataList[i]);
                }
            }
            return rets;
        }
        /// <summary>
        /// With two or more order fields, filtering and ordering are sent to SQLite through
        /// SelectWhere, and the rows go through readData, which also adds new ids to the caches.
        /// With exactly one order field, the cached rows are filtered in memory and then sorted by
        /// that field. Only orderItem[0] and orderOp[0] are read in that branch.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if (orderItem.Length > 1)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
            else
            {
                // A null here means the cache is empty, and it is passed back without sorting.
                List<roulette_config_info_data> rets = GetDataByQuery(col, op, value);
                if (null == rets)
                {
                    return null;
                }
                string item = orderItem[0];
                string itemOp = orderOp[0];
                // GetField finds a public field whose name matches exactly, so the order name must
                // be spelled like the field, e.g. "price". A name with no match gives null, and
                // the comparers then return 1 for every pair.
                sortField = typeof(roulette_config_info_data).GetField(item);
                // The direction test ignores case, so "asc" and "Asc" sort ascending; any other
                // text, including "DESC", sorts descending.
                if ("ASC" == itemOp.ToUpper())
                {
                    // sortField is static and shared, so it must be set just before Sort, as the
                    // line above does; AscSort and DescSort read it on every comparison.
                    rets.Sort(AscSort);
                }
                else
                {
                    rets.Sort(DescSort);
                }
                return rets;
            }
        }
        /// <summary>
        /// Filters in memory, then takes count rows starting at the 1-based position start; see
        /// GetListByIndex for the window rules.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Filters and orders as the five-array overload does, then cuts the same 1-based window
        /// from the ordered result.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        /// <summary>
        /// Passes col, op and value to the three-array overload and returns its result.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        /// <summary>
        /// Passes the filter and order arrays to the five-array overload and returns its result.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        /// <summary>
        /// Passes the filter and the start and count values to the paged overload and returns its
        /// result.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        /// <summary>
        /// Passes the filter, order and paging values to the ordered, paged overload and returns
        /// its result.
        /// </summary>
        public static List<roulette_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        /// <summary>
        /// Replaces both caches with the full table. Clearing comes first so a reload does not hit
        /// duplicate keys from the previous load. Unlike readData, each row goes into both caches
        /// with no duplicate check, so a table holding the same id twice makes SortedList.Add throw
        /// ArgumentException partway through the load.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            // The reader comes from the shared staticDBA, which is closed once all rows are read.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int idIdx = reader.GetOrdinal("id");
            int roulette_idIdx = reader.GetOrdinal("roulette_id");
            int roulette_typeIdx = reader.GetOrdinal("roulette_type");
            int currencyIdx = reader.GetOrdinal("currency");
            int priceIdx = reader.GetOrdinal("price");
            int ten_priceIdx = reader.GetOrdinal("ten_price");
            int free_countIdx = reader.GetOrdinal("free_count");
            int refresh_currencyIdx = reader.GetOrdinal("refresh_currency");
            int refresh_priceIdx = reader.GetOrdinal("refresh_price");
            int refresh_freeIdx = reader.GetOrdinal("refresh_free");
            int pointIdx = reader.GetOrdinal("point");
            int open_timeIdx = reader.GetOrdinal("open_time");
            int close_timeIdx = reader.GetOrdinal("close_time");
            int clear_timeIdx = reader.GetOrdinal("clear_time");
            int limit_item1Idx = reader.GetOrdinal("limit_item1");
            int limit_num1Idx = reader.GetOrdinal("limit_num1");
            int limit_item2Idx = reader.GetOrdinal("limit_item2");
            int limit_num2Idx = reader.GetOrdinal("limit_num2");
            int limit_item3Idx = reader.GetOrdinal("limit_item3");
            int limit_num3Idx = reader.GetOrdinal("limit_num3");
            int limit_item4Idx = reader.GetOrdinal("limit_item4");
            int limit_num4Idx = reader.GetOrdinal("limit_num4");
            while (reader.Read())
            {
                int id = reader.GetInt32(idIdx);
                int roulette_id = reader.GetInt32(roulette_idIdx);
                int roulette_type = reader.GetInt32(roulette_typeIdx);
                int currency = reader.GetInt32(currencyIdx);
                int price = reader.GetInt32(priceIdx);
                int ten_price = reader.GetInt32(ten_priceIdx);
                int free_count = reader.GetInt32(free_countIdx);
                int refresh_currency = reader.GetInt32(refresh_currencyIdx);
                int refresh_price = reader.GetInt32(refresh_priceIdx);
                int refresh_free = reader.GetInt32(refresh_freeIdx);
                int point = reader.GetInt32(pointIdx);
                string open_time = reader.GetString(open_timeIdx);
                string close_time = reader.GetString(close_timeIdx);
                string clear_time = reader.GetString(clear_timeIdx);
                int limit_item1 = reader.GetInt32(limit_item1Idx);
                int limit_num1 = reader.GetInt32(limit_num1Idx);
                int limit_item2 = reader.GetInt32(limit_item2Idx);
                int limit_num2 = reader.GetInt32(limit_num2Idx);
                int limit_item3 = reader.GetInt32(limit_item3Idx);
                int limit_num3 = reader.GetInt32(limit_num3Idx);
                int limit_item4 = reader.GetInt32(limit_item4Idx);
                int limit_num4 = reader.GetInt32(limit_num4Idx);
                roulette_config_info_data data = new roulette_config_info_data(id, roulette_id, roulette_type, currency, price, ten_price, free_count, refresh_currency, refresh_price, refresh_free, point, open_time, close_time, clear_time, limit_item1, limit_num1, limit_item2, limit_num2, limit_item3, limit_num3, limit_item4, limit_num4);
                dataMap.Add(id, data);
                dataList.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        public static void UnLoadAllData()
        {
            // Both caches are emptied together; the query methods then return null and the counts
            // return 0 until the next load.
            dataMap.Clear();
            dataList.Clear();
        }
        /// <summary>
        /// Copies up to count rows starting at the 1-based position star; e.g. star 2, count 3 on a
        /// 4-row list copies indexes 1, 2 and 3. It stops early when the list runs out, so star 4,
        /// count 5 on the same list copies only index 3, and a count of 0 or less copies nothing. A
        /// null list passes through as null.
        /// </summary>
        private static List<roulette_config_info_data> GetListByIndex(List<roulette_config_info_data> list, int star, int count)
        {
            if (null == list)
            {
                return null;
            }
            List<roulette_config_info_data> rets = new List<roulette_config_info_data>();
            int i = 0; 
            int index = star - 1;
            while (i < count)
            {
                if (list.Count <= index)
                {
                    return rets;
                }
                rets.Add(list[index]);
                ++i; 
                ++index; 
            }
            return rets;
        }
        /// <summary>
        /// Field chosen by the five-array GetDataByQuery; it is shared static state read by AscSort
        /// and DescSort.
        /// </summary>
        static FieldInfo sortField = null;
        /// <summary>
        /// Comparison for List.Sort in ascending order. String fields compare with
        /// string.CompareTo, and int and float fields are converted and compared with the boxed
        /// value from the second row. For any other field type, or when sortField is null, it
        /// returns 1.
        /// </summary>
        private static int AscSort(roulette_config_info_data one, roulette_config_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            var oneValue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                // string.CompareTo(object) accepts the boxed value of the second row directly,
                // since both rows hold the same field type.
                return oneValue.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }
        /// <summary>
        /// Flips the sign of the ascending comparison to sort high to low; e.g. prices 5 and 9
        /// compare as -1, which becomes 1, so 9 sorts first. For unsupported field types result
        /// stays 0, so every such pair counts as equal here, whereas AscSort returns 1 for them.
        /// </summary>
        private static int DescSort(roulette_config_info_data one, roulette_config_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            int result = 0;
            var oneValue = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                result = oneValue.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                result = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                result = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
            }
            if (result > 0)
            {
                return -1;
            }
            else if (result < 0)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Compares an int column against the parsed query value. It supports =, &gt;, &gt;=, &lt;,
        /// &lt;=, and both &lt;&gt; and != for inequality. Any other operator, including "==" or
        /// lowercase text, yields false and so fails the row.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool result = false;
            if ("=" == op)
            {
                result = (value == parvalue);
            }
            else if (">" == op)
            {
                result = (value > parvalue);
            }
            else if (">=" == op)
            {
                result = (value >= parvalue);
            }
            else if ("<" == op)
            {
                result = (value < parvalue);
            }
            else if ("<=" == op)
            {
                result = (value <= parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                result = (value != parvalue);
            }
            return result;
        }
        /// <summary>
        /// Float form of IntJudge, where equality means the values differ by less than
        /// float.Epsilon.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool result = false;
            if ("=" == op)
            {
                result = (Math.Abs(value - parvalue) < float.Epsilon);
            }
            else if (">" == op)
            {
                result = (value > parvalue);
            }
            else if (">=" == op)
            {
                result = (value >= parvalue);
            }
            else if ("<" == op)
            {
                result = (value < parvalue);
            }
            else if ("<=" == op)
            {
                result = (value <= parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                result = (Math.Abs(value - parvalue) > float.Epsilon);
            }
            return result;
        }
        /// <summary>
        /// Only equality and inequality are supported for strings, so an operator such as &gt; or
        /// LIKE fails every row. The == operator on strings is an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool result = false;
            if ("=" == op)
            {
                result = (value == parvalue);
            }
            else if ("<>" == op || "!=" == op)
            {
                result = (value != parvalue);
            }
            return result;
        }
    }
}
