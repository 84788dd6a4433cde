/*
 * Keeps two SQLite tables, giftbag_info and google_achievements, as in-memory caches and answers
 * filtered, sorted and paged queries over them. Each class holds a static SortedList keyed by id
 * and a static List in load order; LoadAllData fills both from DataBaseMgr's staticDBA and then
 * closes it. The filter methods scan only dataList, so no query returns rows until LoadAllData has
 * run. Filters are parallel arrays of column name, operator and value, combined with AND. Sorting
 * by one column happens in memory through a reflected field kept in a static the comparators
 * share, while sorting by several columns goes back to the database and merges unseen rows into
 * the caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using ZensaRix.Util;

namespace ZensaRix.Db
{
    /// <summary>
    /// Cache and query helpers for rows of the giftbag_info table; every member is static, so all
    /// callers share one copy of the loaded data.
    /// </summary>
    public class giftbag_info
    {
        /// <summary>
        /// One row of giftbag_info. The public field names equal the column names, which the
        /// single-column sort relies on when it looks a field up by name through reflection.
        /// </summary>
        public class giftbag_info_data
        {
            public int id;
            public int gift_type;
            public int sub_type;
            /// <summary>
            /// open_time and close_time stay as the raw strings read from the table, so filters on
            /// them can only test equality or inequality, never ordering.
            /// </summary>
            public string open_time;
            public string close_time;
            /// <summary>
            /// The four pairs id1/num1 through id4/num4 are plain integers and each is filtered
            /// through IntJudge like any other int column.
            /// </summary>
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
            /// Leaves every int at 0 and both strings null.
            /// </summary>
            public giftbag_info_data()
            {
            }
            public giftbag_info_data(int id,int gift_type,int sub_type,string open_time,string close_time,int id1,int num1,int id2,int num2,int id3,int num3,int id4,int num4,int gets)
            {
                this.id = id;
                this.gift_type = gift_type;
                this.sub_type = sub_type;
                this.open_time = open_time;
                this.close_time = close_time;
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
        private const string tableName = "giftbag_info";
        /// <summary>
        /// Lookup by id, kept in ascending id order; it holds the same objects as dataList.
        /// </summary>
        public static SortedList<int, giftbag_info_data> dataMap = new SortedList<int, giftbag_info_data>();
        /// <summary>
        /// Rows in the order they were read, which is the order every filter scans, so it decides
        /// the order of unsorted results and which row GetFirstDataByQuery picks.
        /// </summary>
        public static List<giftbag_info_data> dataList = new List<giftbag_info_data>();
        /// <summary>
        /// Set by the single-column sort overload just before List.Sort and read by AscSort and
        /// DescSort; being static, it is shared by every sort on this class.
        /// </summary>
        private static FieldInfo sortField;

        public static int GetDataCount()
        {
            return dataList.Count;
        }
        /// <summary>
        /// Maps the null that GetDataByQuery returns for an empty cache to 0, so an unloaded table
        /// and a filter with no matches both count as 0.
        /// </summary>
        public static int GetDataCount(string[] col,string[] op,string[] value)
        {
            List<giftbag_info_data> prt = GetDataByQuery(col, op, value);
            if (null == prt) return 0;
            return prt.Count;
        }
        /// <summary>
        /// Returns null instead of throwing when the id was never loaded.
        /// </summary>
        public static giftbag_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id)) return null;
            return dataMap[id];
        }
        /// <summary>
        /// Turns a database result into row objects. Column ordinals are resolved once before the
        /// loop, so every listed column must exist in the result set or GetOrdinal fails before any
        /// row is read.
        /// </summary>
        private static List<giftbag_info_data> readData(SqliteDataReader reader)
        {
            List<giftbag_info_data> ls = new List<giftbag_info_data>();
            int columIndex = 0;

            columIndex = reader.GetOrdinal("id");
            int col1 = reader.GetOrdinal("gift_type");
            int col2 = reader.GetOrdinal("sub_type");
            int col3 = reader.GetOrdinal("open_time");
            int col4 = reader.GetOrdinal("close_time");
            int col5 = reader.GetOrdinal("id1");
            int col6 = reader.GetOrdinal("num1");
            int col7 = reader.GetOrdinal("id2");
            int col8 = reader.GetOrdinal("num2");
            int col9 = reader.GetOrdinal("id3");
            int col10 = reader.GetOrdinal("num3");
            int col11 = reader.GetOrdinal("id4");
            int col12 = reader.GetOrdinal("num4");
            int col13 = reader.GetOrdinal("gets");
            while (reader.Read())
            {
                int id = reader.GetInt32(columIndex);
                int gift_type = reader.GetInt32(col1);
                int sub_type = reader.GetInt32(col2);
                string open_time = reader.GetString(col3);
                string close_time = reader.GetString(col4);
                int id1 = reader.GetInt32(col5);
                int num1 = reader.GetInt32(col6);
                int id2 = reader.GetInt32(col7);
                int num2 = reader.GetInt32(col8);
                int id3 = reader.GetInt32(col9);
                int num3 = reader.GetInt32(col10);
                int id4 = reader.GetInt32(col11);
                int num4 = reader.GetInt32(col12);
                int gets = reader.GetInt32(col13);
                giftbag_info_data subData = new giftbag_info_data(id,gift_type,sub_type,open_time,close_time,id1,num1,id2,num2,id3,num3,id4,num4,gets);
                // An id that is already cached keeps its earlier object; the new one is not
                // written into dataMap.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, subData);
                }
                // List.Contains uses reference equality for this class, so the cached object is
                // appended to dataList only once even when its id arrives again.
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                // The returned list gets the freshly built object even for an already cached id,
                // so it can differ by reference from what dataMap and dataList hold.
                ls.Add(subData);
            }
            // The shared staticDBA connection is closed once every row has been read, the same
            // final step as LoadAllData.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return ls;
        }

        /// <summary>
        /// Returns the first row in dataList order that passes every filter, or null when the cache
        /// is empty or nothing matches. col, op and value are read by the same index, so op and
        /// value must be at least as long as col.
        /// </summary>
        public static giftbag_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null==dataList || 0>=dataList.Count) return null;
            // Values are parsed once up front so the row loop compares integers directly.
            // int.TryParse leaves 0 on failure, so a value such as "abc" against an int column is
            // compared with 0; gift_type > "abc" then matches every positive gift_type.
            float[] valueFloat = new float[value.Length];
            int[] valueInt = new int[value.Length];
            for (int i2 = 0, len2 = value.Length; i2 < len2;i2++ )
            {
                float.TryParse(value[i2], out valueFloat[i2]);
                int.TryParse(value[i2], out valueInt[i2]);
            }
            bool bFind = true;
            for (int i = 0, len = dataList.Count; i < len;i++ )
            {
                // An empty col array leaves bFind true, so the first cached row is returned.
                bFind = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string sItem =  col[j];
                    // Column names match exactly and case-sensitively; a name that matches no
                    // branch leaves bFind unchanged, so that filter has no effect on the result.
                    if ("id" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id, op[j], valueInt[j]);
                    }
                    else if ("gift_type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].gift_type, op[j], valueInt[j]);
                    }
                    else if ("sub_type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].sub_type, op[j], valueInt[j]);
                    }
                    else if ("open_time" == sItem)
                    {
                        // String columns are compared with the raw value text, not its parsed
                        // number.
                        bFind = bFind && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if ("close_time" == sItem)
                    {
                        bFind = bFind && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if ("id1" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id1, op[j], valueInt[j]);
                    }
                    else if ("num1" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num1, op[j], valueInt[j]);
                    }
                    else if ("id2" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id2, op[j], valueInt[j]);
                    }
                    else if ("num2" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num2, op[j], valueInt[j]);
                    }
                    else if ("id3" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id3, op[j], valueInt[j]);
                    }
                    else if ("num3" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num3, op[j], valueInt[j]);
                    }
                    else if ("id4" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id4, op[j], valueInt[j]);
                    }
                    else if ("num4" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num4, op[j], valueInt[j]);
                    }
                    else if ("gets" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].gets, op[j], valueInt[j]);
                    }
                    // Stops testing this row as soon as one filter fails, since the filters are
                    // joined by AND.
                    if (!bFind) break;
                }
                if (bFind) return dataList[i];
            }
            return null;
        }
        /// <summary>
        /// Same filter as GetFirstDataByQuery but collects every match. It returns null for an
        /// empty cache and an empty list when rows are loaded but none match. For example, col
        /// {"gift_type","id"}, op {"=","&gt;"}, value {"2","10"} returns each row with gift_type 2
        /// and id above 10, in dataList order.
        /// </summary>
        public static List<giftbag_info_data> GetDataByQuery(string[] col,string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count) return null;
            float[] valueFloat = new float[value.Length];
            int[] valueInt = new int[value.Length];
            for (int i2 = 0, len2 = value.Length; i2 < len2;i2++ )
            {
                float.TryParse(value[i2], out valueFloat[i2]);
                int.TryParse(value[i2], out valueInt[i2]);
            }
            List<giftbag_info_data> ls = new List<giftbag_info_data>();
            bool bFind=true;
            for (int i = 0 ,len= dataList.Count; i < len;i++ )
            {
                bFind = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string sItem =  col[j];
                    if ("id" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id, op[j], valueInt[j]);
                    }
                    else if ("gift_type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].gift_type, op[j], valueInt[j]);
                    }
                    else if ("sub_type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].sub_type, op[j], valueInt[j]);
                    }
                    else if ("open_time" == sItem)
                    {
                        bFind = bFind && StringJudge(dataList[i].open_time, op[j], value[j]);
                    }
                    else if ("close_time" == sItem)
                    {
                        bFind = bFind && StringJudge(dataList[i].close_time, op[j], value[j]);
                    }
                    else if ("id1" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id1, op[j], valueInt[j]);
                    }
                    else if ("num1" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num1, op[j], valueInt[j]);
                    }
                    else if ("id2" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id2, op[j], valueInt[j]);
                    }
                    else if ("num2" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num2, op[j], valueInt[j]);
                    }
                    else if ("id3" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id3, op[j], valueInt[j]);
                    }
                    else if ("num3" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num3, op[j], valueInt[j]);
                    }
                    else if ("id4" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id4, op[j], valueInt[j]);
                    }
                    else if ("num4" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num4, op[j], valueInt[j]);
                    }
                    else if ("gets" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].gets, op[j], valueInt[j]);
                    }
                    if (!bFind) break;
                }
                if (bFind) ls.Add(dataList[i]);
            }
            return ls; 
        }
        /// <summary>
        /// The number of order columns decides where sorting happens: two or more send the whole
        /// query to SQLite through SelectWhere, and exactly one filters the cache and sorts in
        /// memory. orderItem and orderOp need at least one entry, since the single-column path
        /// reads index 0.
        /// </summary>
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader;
            if (orderItem.Length>1)
            {
                // Rows read here pass through readData, which also adds ids not yet cached to
                // dataMap and dataList.
                reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
            else
            {
                List<giftbag_info_data> pt = GetDataByQuery(col, op, value);
                // Passes the null for an unloaded cache on instead of sorting it.
                if (null == pt) return null;
                string sortField = orderItem[0];
                string sortOp = orderOp[0];
                // Looks the column up as a public field of giftbag_info_data; a name with no such
                // field gives null, and both comparators then answer 1 for every pair.
                giftbag_info.sortField = typeof(giftbag_info_data).GetField(sortField);
                // Only ASC in any letter case sorts ascending, so "asc" or "Asc" ascend while
                // "DESC" or any other text descends.
                if ("ASC" == sortOp.ToUpper())
                {
                    pt.Sort(AscSort);
                }
                else
                {
                    pt.Sort(DescSort);
                }
                return pt;
            }
        }
        /// <summary>
        /// Pages the unsorted result. start is 1-based and count is the most rows to take, so start
        /// 3 and count 2 over ten matches give the third and fourth.
        /// </summary>
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Pages after sorting, so start and count count positions in the sorted order.
        /// </summary>
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value,start, count);
        }
        public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>
        /// 一次性加载所有数据
        /// </summary>
        public static void LoadAllData()
        {
            // Clears both caches first so a reload replaces the old rows instead of adding
            // duplicate ids.
            UnLoadAllData();
            // Every row of the table is read and, unlike in readData, added without a check, so
            // the table must not hold the same id twice; otherwise SortedList.Add throws partway
            // and leaves the caches partly filled.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int columIndex = 0;
            columIndex = reader.GetOrdinal("id");
            int col1 = reader.GetOrdinal("gift_type");
            int col2 = reader.GetOrdinal("sub_type");
            int col3 = reader.GetOrdinal("open_time");
            int col4 = reader.GetOrdinal("close_time");
            int col5 = reader.GetOrdinal("id1");
            int col6 = reader.GetOrdinal("num1");
            int col7 = reader.GetOrdinal("id2");
            int col8 = reader.GetOrdinal("num2");
            int col9 = reader.GetOrdinal("id3");
            int col10 = reader.GetOrdinal("num3");
            int col11 = reader.GetOrdinal("id4");
            int col12 = reader.GetOrdinal("num4");
            int col13 = reader.GetOrdinal("gets");
            while (reader.Read())
            {
                int id = reader.GetInt32(columIndex);
                int gift_type = reader.GetInt32(col1);
                int sub_type = reader.GetInt32(col2);
                string open_time = reader.GetString(col3);
                string close_time = reader.GetString(col4);
                int id1 = reader.GetInt32(col5);
                int num1 = reader.GetInt32(col6);
                int id2 = reader.GetInt32(col7);
                int num2 = reader.GetInt32(col8);
                int id3 = reader.GetInt32(col9);
                int num3 = reader.GetInt32(col10);
                int id4 = reader.GetInt32(col11);
                int num4 = reader.GetInt32(col12);
                int gets = reader.GetInt32(col13);
                giftbag_info_data subData = new giftbag_info_data(id, gift_type, sub_type, open_time, close_time, id1, num1, id2, num2, id3, num3, id4, num4, gets);

                // dataMap orders by id while dataList keeps reader order; both end up holding the
                // same objects.
                dataMap.Add(id, subData);
                dataList.Add(subData);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// 释放数据
        /// </summary>
        public static void UnLoadAllData()
        {
            // After this, queries return null or 0 until LoadAllData runs again.
            dataMap.Clear();
            dataList.Clear();
        }

        //辅助函数
        //根据索引，提取列表中元素，组成新列表
        private static List<giftbag_info_data> GetListByIndex(List<giftbag_info_data> list, int star, int count)
        {
            // A null input, as produced for an unloaded cache, is returned unchanged.
            if (null == list) return null;
            List<giftbag_info_data> ptnew = new List<giftbag_info_data>();
            int found = 0;
            // start is expected to be 1 or more and is turned into a 0-based index here.
            int index = star-1;//sql从1开始，c#从0开始
            while (found < count)
            {
                // Ends early when the list runs out, so start 9 and count 5 over ten rows give
                // only rows 9 and 10, and a start past the end gives an empty list.
                if (list.Count <= index) return ptnew;
                ptnew.Add(list[index]);
                found++;
                index++;
            }
            return ptnew;
        }

        //升序
        private static int AscSort(giftbag_info_data one, giftbag_info_data two)
        {
            // Comparator for List.Sort that reads the static sortField from both rows. String
            // fields use the culture-sensitive string CompareTo, and int or float fields compare
            // the converted first value with the boxed second; a field of any other type makes
            // every pair answer 1.
            if (null == sortField) return 1;
            object oSubParOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                return oSubParOne.ToString().CompareTo(sortField.GetValue(two));
            }
            if (sortField.FieldType == typeof(float))
            {
                return Convert.ToSingle(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            if (sortField.FieldType == typeof(int))
            {
                return Convert.ToInt32(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }

        //降序
        private static int DescSort(giftbag_info_data one, giftbag_info_data two)
        {
            // Runs the same comparison as AscSort and flips its sign. For num values 5 and 3,
            // CompareTo gives 1 and this returns -1, so 5 is placed first. A field of another type
            // leaves result at 0, so those rows compare as equal.
            if (null == sortField) return 1;
            int result = 0;
            object oSubParOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                result = oSubParOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                result = Convert.ToSingle(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                result = Convert.ToInt32(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            if (result > 0)
            {
                return -1;
            }
            else if (result < 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Applies one SQL-style operator to an int column. The accepted operators are =, &gt;,
        /// &gt;=, &lt;, &lt;= and both &lt;&gt; and != for inequality; any other text, such as ==,
        /// yields false and so rejects the row.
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
        /// Two floats count as equal only when their difference is below float.Epsilon, the
        /// smallest positive float, so only identical values are equal.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool result = false;
            if ("=" == op)
            {
                result = (Math.Abs(value-parvalue) < float.Epsilon);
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
                result = (Math.Abs(value-parvalue) > float.Epsilon);
            }
            return result;
        }

        /// <summary>
        /// Supports only equality and inequality, compared ordinally with the string operators;
        /// ordering operators return false, so open_time &gt; anything matches no row.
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

    /// <summary>
    /// Same caching and query scheme as giftbag_info, applied to the five-column
    /// google_achievements table, with its own static caches and sort field.
    /// </summary>
    public class google_achievements
    {
        /// <summary>
        /// One google_achievements row; the public field names equal the column names so the
        /// reflective single-column sort can find them.
        /// </summary>
        public class google_achievements_data
        {
            public int id;
            public int type;
            public int num;
            /// <summary>
            /// achieve_id is the only string column, so filters on it test equality or inequality
            /// only and sorting on it uses string comparison.
            /// </summary>
            public string achieve_id;
            public int score;
            public google_achievements_data()
            {
            }
            public google_achievements_data(int id,int type,int num,string achieve_id,int score)
            {
                this.id = id;
                this.type = type;
                this.num = num;
                this.achieve_id = achieve_id;
                this.score = score;
            }
        }
        private const string tableName = "google_achievements";
        /// <summary>
        /// Rows by id in ascending order, sharing objects with dataList.
        /// </summary>
        public static SortedList<int, google_achievements_data> dataMap = new SortedList<int, google_achievements_data>();
        /// <summary>
        /// Rows in read order; every filter scans this list, so it fixes the order of unsorted
        /// results.
        /// </summary>
        public static List<google_achievements_data> dataList = new List<google_achievements_data>();
        /// <summary>
        /// Written by the single-column sort overload and read by both comparators during
        /// List.Sort.
        /// </summary>
        private static FieldInfo sortField;

        public static int GetDataCount()
        {
            return dataList.Count;
        }
        /// <summary>
        /// Returns 0 both when nothing is loaded and when no row matches.
        /// </summary>
        public static int GetDataCount(string[] col,string[] op,string[] value)
        {
            List<google_achievements_data> prt = GetDataByQuery(col, op, value);
            if (null == prt) return 0;
            return prt.Count;
        }
        /// <summary>
        /// Returns null for an id absent from the cache.
        /// </summary>
        public static google_achievements_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id)) return null;
            return dataMap[id];
        }
        /// <summary>
        /// Builds row objects from a database result, adding each unseen id to both caches while
        /// returning every row read, repeated ids included.
        /// </summary>
        private static List<google_achievements_data> readData(SqliteDataReader reader)
        {
            List<google_achievements_data> ls = new List<google_achievements_data>();
            int columIndex = 0;

            columIndex = reader.GetOrdinal("id");
            int col1 = reader.GetOrdinal("type");
            int col2 = reader.GetOrdinal("num");
            int col3 = reader.GetOrdinal("achieve_id");
            int col4 = reader.GetOrdinal("score");
            while (reader.Read())
            {
                int id = reader.GetInt32(columIndex);
                int type = reader.GetInt32(col1);
                int num = reader.GetInt32(col2);
                string achieve_id = reader.GetString(col3);
                int score = reader.GetInt32(col4);
                google_achievements_data subData = new google_achievements_data(id,type,num,achieve_id,score);
                // An id already cached keeps its earlier object in dataMap and dataList.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, subData);
                }
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                ls.Add(subData);
            }
            // Closes the shared connection once the reader is exhausted.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return ls;
        }

        /// <summary>
        /// Linear scan of dataList that returns the earliest row passing all filters. For example,
        /// col {"type","score"}, op {"=","&gt;="}, value {"2","10"} returns the first row of type 2
        /// with score 10 or more, or null if there is none.
        /// </summary>
        public static google_achievements_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null==dataList || 0>=dataList.Count) return null;
            // IntJudge sees only the parsed ints; text that is not an integer, such as "2.5",
            // parses to 0.
            float[] valueFloat = new float[value.Length];
            int[] valueInt = new int[value.Length];
            for (int i2 = 0, len2 = value.Length; i2 < len2;i2++ )
            {
                float.TryParse(value[i2], out valueFloat[i2]);
                int.TryParse(value[i2], out valueInt[i2]);
            }
            bool bFind = true;
            for (int i = 0, len = dataList.Count; i < len;i++ )
            {
                bFind = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string sItem =  col[j];
                    // An unknown column name falls through every branch and leaves bFind as it
                    // was.
                    if ("id" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id, op[j], valueInt[j]);
                    }
                    else if ("type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].type, op[j], valueInt[j]);
                    }
                    else if ("num" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num, op[j], valueInt[j]);
                    }
                    else if ("achieve_id" == sItem)
                    {
                        // achieve_id is compared with the unparsed value text.
                        bFind = bFind && StringJudge(dataList[i].achieve_id, op[j], value[j]);
                    }
                    else if ("score" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].score, op[j], valueInt[j]);
                    }
                    if (!bFind) break;
                }
                if (bFind) return dataList[i];
            }
            return null;
        }
        /// <summary>
        /// Collects all rows passing the AND of every filter; null when the cache is empty,
        /// otherwise a new list that may be empty.
        /// </summary>
        public static List<google_achievements_data> GetDataByQuery(string[] col,string[] op, string[] value)
        {
            if (null == dataList || 0 >= dataList.Count) return null;
            float[] valueFloat = new float[value.Length];
            int[] valueInt = new int[value.Length];
            for (int i2 = 0, len2 = value.Length; i2 < len2;i2++ )
            {
                float.TryParse(value[i2], out valueFloat[i2]);
                int.TryParse(value[i2], out valueInt[i2]);
            }
            List<google_achievements_data> ls = new List<google_achievements_data>();
            bool bFind=true;
            for (int i = 0 ,len= dataList.Count; i < len;i++ )
            {
                bFind = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string sItem =  col[j];
                    if ("id" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].id, op[j], valueInt[j]);
                    }
                    else if ("type" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].type, op[j], valueInt[j]);
                    }
                    else if ("num" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].num, op[j], valueInt[j]);
                    }
                    else if ("achieve_id" == sItem)
                    {
                        bFind = bFind && StringJudge(dataList[i].achieve_id, op[j], value[j]);
                    }
                    else if ("score" == sItem)
                    {
                        bFind = bFind && IntJudge(dataList[i].score, op[j], valueInt[j]);
                    }
                    if (!bFind) break;
                }
                if (bFind) ls.Add(dataList[i]);
            }
            return ls; 
        }
        /// <summary>
        /// With two or more order columns the query runs in SQLite through SelectWhere; with one,
        /// the cached rows are filtered here and sorted by reflection. Empty order arrays fail at
        /// orderItem[0].
        /// </summary>
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader;
            if (orderItem.Length>1)
            {
                reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
            else
            {
                List<google_achievements_data> pt = GetDataByQuery(col, op, value);
                if (null == pt) return null;
                string sortField = orderItem[0];
                string sortOp = orderOp[0];
                // Sets the static sortField read by AscSort and DescSort; the local of the same
                // name holds only the column name text.
                google_achievements.sortField = typeof(google_achievements_data).GetField(sortField);
                // Ascending only for ASC in any case, such as "asc"; any other text sorts
                // descending.
                if ("ASC" == sortOp.ToUpper())
                {
                    pt.Sort(AscSort);
                }
                else
                {
                    pt.Sort(DescSort);
                }
                return pt;
            }
        }
        /// <summary>
        /// 1-based paging over the unsorted matches, e.g. start 1 and count 3 give the first three.
        /// </summary>
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        /// <summary>
        /// Paging happens after the sort, so the window is taken from the ordered list.
        /// </summary>
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value,start, count);
        }
        public static List<google_achievements_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>
        /// 一次性加载所有数据
        /// </summary>
        public static void LoadAllData()
        {
            // Rebuilds both caches from an empty state using the full table.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int columIndex = 0;
            columIndex = reader.GetOrdinal("id");
            int col1 = reader.GetOrdinal("type");
            int col2 = reader.GetOrdinal("num");
            int col3 = reader.GetOrdinal("achieve_id");
            int col4 = reader.GetOrdinal("score");
            while (reader.Read())
            {
                int id = reader.GetInt32(columIndex);
                int type = reader.GetInt32(col1);
                int num = reader.GetInt32(col2);
                string achieve_id = reader.GetString(col3);
                int score = reader.GetInt32(col4);
                google_achievements_data subData = new google_achievements_data(id,type,num,achieve_id,score);

                // A repeated id in the table makes SortedList.Add throw and stops the load midway.
                dataMap.Add(id, subData);
                dataList.Add(subData);
            }
            // Releases the shared connection after the last row is cached.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// 释放数据
        /// </summary>
        public static void UnLoadAllData()
        {
            // Queries return null or 0 after this until the next load.
            dataMap.Clear();
            dataList.Clear();
        }

        //辅助函数
        //根据索引，提取列表中元素，组成新列表
        private static List<google_achievements_data> GetListByIndex(List<google_achievements_data> list, int star, int count)
        {
            // Null from an unloaded cache passes straight through.
            if (null == list) return null;
            List<google_achievements_data> ptnew = new List<google_achievements_data>();
            int found = 0;
            // Converts the 1-based start into a list index; start must be 1 or more.
            int index = star-1;//sql从1开始，c#从0开始
            while (found < count)
            {
                // Returns what was gathered once the list runs out, so a window past the end is
                // cut short or empty.
                if (list.Count <= index) return ptnew;
                ptnew.Add(list[index]);
                found++;
                index++;
            }
            return ptnew;
        }

        //升序
        private static int AscSort(google_achievements_data one, google_achievements_data two)
        {
            // Reads sortField from both rows: strings use string CompareTo, ints and floats
            // compare the converted first value with the boxed second. No field, or a field of
            // another type, answers 1.
            if (null == sortField) return 1;
            object oSubParOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                return oSubParOne.ToString().CompareTo(sortField.GetValue(two));
            }
            if (sortField.FieldType == typeof(float))
            {
                return Convert.ToSingle(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            if (sortField.FieldType == typeof(int))
            {
                return Convert.ToInt32(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }

        //降序
        private static int DescSort(google_achievements_data one, google_achievements_data two)
        {
            // Mirror of AscSort with the sign flipped, e.g. scores 10 and 20 give -1 from
            // CompareTo and 1 here, so 20 comes first. Any other field type compares as equal.
            if (null == sortField) return 1;
            int result = 0;
            object oSubParOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                result = oSubParOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                result = Convert.ToSingle(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                result = Convert.ToInt32(oSubParOne).CompareTo(sortField.GetValue(two));
            }
            if (result > 0)
            {
                return -1;
            }
            else if (result < 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Evaluates one operator on an int: =, &gt;, &gt;=, &lt;, &lt;=, or &lt;&gt; and != for
        /// inequality. Any other operator text yields false, which rejects the row.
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
        /// Equality means a difference below float.Epsilon, so only identical floats are equal, and
        /// inequality holds for any other pair.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool result = false;
            if ("=" == op)
            {
                result = (Math.Abs(value-parvalue) < float.Epsilon);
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
                result = (Math.Abs(value-parvalue) > float.Epsilon);
            }
            return result;
        }

        /// <summary>
        /// Only equality and inequality are recognised, compared ordinally; every other operator
        /// returns false and filters the row out.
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
