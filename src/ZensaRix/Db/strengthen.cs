/*
 * Caches the strengthen table in memory and serves id lookups and filtered, ordered or paged
 * queries from that cache. LoadAllData must run first: it empties dataMap and dataList, reads
 * every row through DataBaseMgr's staticDBA, and stores each row object in both collections.
 * Filters walk dataList and AND together the conditions given as parallel col, op and value
 * arrays. A single order column is sorted in memory through the static sortField. Several order
 * columns send the query to the database, and readData folds the returned rows back into the
 * cache.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ZensaRix.Util;
using Mono.Data.Sqlite;
using UnityEngine;

namespace ZensaRix.Db
{
    public class strengthen
    {
        private const string tableName = "strengthen";
        /// <summary>
        /// SortedList keyed by id, so its keys stay in ascending order; Add throws
        /// ArgumentException on an id it already holds.
        /// </summary>
        public static SortedList<int, strengthen_data> dataMap = new SortedList<int, strengthen_data>();
        /// <summary>
        /// Same objects as dataMap, kept in reader order; the filter methods iterate this list, so
        /// its order fixes which row counts as first and the order of unsorted results.
        /// </summary>
        public static List<strengthen_data> dataList = new List<strengthen_data>();
        /// <summary>
        /// Shared between the single-column ordered query and the two comparers; the query assigns
        /// it right before list.Sort, and the comparers read it during the sort.
        /// </summary>
        private static FieldInfo sortField = null;
        

        /// <summary>
        /// Reflects only what has been loaded; 0 before LoadAllData or after UnLoadAllData.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// Counts filter matches, mapping the null returned for an empty cache to 0.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<strengthen_data> list = GetDataByQuery(col, op, value);
            if (null == list)
            {
                return 0;
            }
            else
            {
                return list.Count;
            }
        }
        
        /// <summary>
        /// Returns the cached object for id, or null if that id is not loaded; the object is shared
        /// with the cache rather than copied here.
        /// </summary>
        public static strengthen_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id))
            {
               return null;
            }
            else
            {
                return dataMap[id];
            }
        }
        
        /// <summary>
        /// Merges the rows it reads into the cache; an id already in dataMap keeps its old map
        /// entry, and dataList does not gain a new instance because Contains is given the cached
        /// object.
        /// </summary>
        private static List<strengthen_data> readData(SqliteDataReader reader)
        {
            List<strengthen_data> result = new List<strengthen_data>();
            // Ordinals are resolved once by column name so the per-row reads below avoid name
            // lookups.
            Int32 id_Index= reader.GetOrdinal("id");
            Int32 streng_tye_Index= reader.GetOrdinal("streng_tye");
            Int32 tye_name_Index= reader.GetOrdinal("tye_name");
            Int32 function_Index= reader.GetOrdinal("function");
            Int32 function_icon_Index= reader.GetOrdinal("function_icon");
            Int32 function_name_Index= reader.GetOrdinal("function_name");
            Int32 function_explain_Index= reader.GetOrdinal("function_explain");


            while (reader.Read())
            {
                int id = reader.GetInt32(id_Index);
                int streng_tye = reader.GetInt32(streng_tye_Index);
                int tye_name = reader.GetInt32(tye_name_Index);
                int function = reader.GetInt32(function_Index);
                string function_icon = reader.GetString(function_icon_Index);
                int function_name = reader.GetInt32(function_name_Index);
                int function_explain = reader.GetInt32(function_explain_Index);

                strengthen_data one = new strengthen_data(id,streng_tye,tye_name,function,function_icon,function_name,function_explain);

                if (!dataMap.ContainsKey(id))
                {
                   dataMap.Add(id, one);
                }
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                // The caller gets the freshly built object even when dataMap already held an entry
                // for this id, so the returned instance and the cached one can differ.
                result.Add(one);
            }
            // Close on the shared staticDBA follows the last Read, before the merged rows are
            // returned.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;;
        }
        
        /// <summary>
        /// Walks dataList and returns the first row meeting all conditions, or null if there is
        /// none or the cache is empty; an empty col array matches the first cached row.
        /// </summary>
        public static strengthen_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || dataList.Count <= 0)
            {
                return null;
            }
            
            //预先将物品的value做处理，防止每次循环的时候重新转换，节约算法时间
			float[] tempalue = new float[value.Length];
			int[] tempintvalue = new int[value.Length];
			for (int i = 0, len = value.Length; i < len; i++)
			{
				float.TryParse(value[i], out tempalue[i]);
				// int.TryParse writes 0 when parsing fails, so a value such as "x" turns into a
				// comparison against 0 for int columns.
				int.TryParse(value[i], out tempintvalue[i]);
			}
			//进行查询
			bool judge = true;
            for (int i = 0, len = dataList.Count; i < len; i++)
            {
                // Each row starts as a match and every condition can only clear judge; a column
                // name not handled below leaves it as it was.
                judge = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string colstring = col[j];

									            if ("id" == colstring)//无,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].id, op[j], tempintvalue [j]);
					}
									            if ("streng_tye" == colstring)//强化类型,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].streng_tye, op[j], tempintvalue [j]);
					}
									            if ("tye_name" == colstring)//类型名称,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].tye_name, op[j], tempintvalue [j]);
					}
									            if ("function" == colstring)//功能,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function, op[j], tempintvalue [j]);
					}
									            if ("function_icon" == colstring)//功能图标,数据库中此字段为;;
					{
						// function_icon is the only string column and is matched against the
						// unparsed text value[j], with only = and <> or != recognised.
						judge = judge && StringJudge (dataList[i].function_icon, op[j], value[j]);
					}
									            if ("function_name" == colstring)//功能名称,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function_name, op[j], tempintvalue [j]);
					}
									            if ("function_explain" == colstring)//功能解释,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function_explain, op[j], tempintvalue [j]);
					}
					


                    // Skips the remaining conditions once one has failed for this row.
                    if (!judge)
                    {
                        break;
                    }
                }
                if (judge)
                {
                    return dataList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns all cached rows that meet every condition, in dataList order: null for an empty
        /// cache, an empty list when rows exist but none match. Conditions pair up by index, so
        /// col[j] goes with op[j] and value[j].
        /// </summary>
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if (null == dataList || dataList.Count <= 0)
            {
                return null;
            }

            //预先将物品的value做处理，防止每次循环的时候重新转换，节约算法时间
            float[] tempalue = new float[value.Length];
            int[] tempintvalue = new int[value.Length];
            for (int i = 0, len = value.Length; i < len; i++)
            {
                float.TryParse(value[i], out tempalue[i]);
                int.TryParse(value[i], out tempintvalue[i]);
            }
            //进行查询
            List<strengthen_data> searchList = new List<strengthen_data>();
            bool judge = true;
            for (int i = 0, len = dataList.Count; i < len; i++)
            {
                // Example: col {"streng_tye"}, op {">="} and value {"2"} keep rows whose
                // streng_tye is 2 or more; adding "function", "<>", "5" also drops rows whose
                // function is 5.
                judge = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string colstring = col[j];
									            if ("id" == colstring)//无,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].id, op[j], tempintvalue [j]);
					}
									            if ("streng_tye" == colstring)//强化类型,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].streng_tye, op[j], tempintvalue [j]);
					}
									            if ("tye_name" == colstring)//类型名称,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].tye_name, op[j], tempintvalue [j]);
					}
									            if ("function" == colstring)//功能,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function, op[j], tempintvalue [j]);
					}
									            if ("function_icon" == colstring)//功能图标,数据库中此字段为;;
					{
						judge = judge && StringJudge (dataList[i].function_icon, op[j], value[j]);
					}
									            if ("function_name" == colstring)//功能名称,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function_name, op[j], tempintvalue [j]);
					}
									            if ("function_explain" == colstring)//功能解释,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].function_explain, op[j], tempintvalue [j]);
					}


                    if (!judge)
                    {
                        break;
                    }
                }
                if (judge)
                {
                    searchList.Add(dataList[i]);
                }
            }
            return searchList;
        }

        /// <summary>
        /// Several order columns hand filtering and ordering to SelectWhere on the database, with
        /// the result merged into the cache by readData. One order column filters the cache and
        /// sorts the list in place using orderItem[0] and orderOp[0], so both arrays must have at
        /// least one entry.
        /// </summary>
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if (orderItem.Length > 1)
            {
                SqliteDataReader read = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);

                return readData(read);
            }
            else
            {
                List<strengthen_data> list = GetDataByQuery(col, op, value);
                if (null == list)
                {
                    return null;
                }
                string orderItemOne = orderItem[0];
                string orderOpOne = orderOp[0];
                // Resolves the order column by exact public field name, for example
                // "function_name"; an unknown name gives null, and the comparers then answer 1 for
                // every pair.
                sortField = typeof(strengthen_data).GetField(orderItemOne);
                // The comparison is case-insensitive through ToUpper, and anything that is not ASC
                // sorts descending.
                if ("ASC" == orderOpOne.ToUpper())
                {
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
        /// Filter, then a page of count rows whose first item is at the 1-based position start.
        /// </summary>
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }

        /// <summary>
        /// Orders first, then pages; with more than one order column the page comes from the
        /// database result.
        /// </summary>
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value);
        }
        
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        
        public static List<strengthen_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }


        /// <summary>
        /// Row object for the strengthen table; its fields match the columns read by ordinal, with
        /// function_icon the only string field.
        /// </summary>
        public class strengthen_data
        {
            //无;;
            public int id;
            //强化类型;;
            public int streng_tye;
            //类型名称;;
            public int tye_name;
            //功能;;
            public int function;
            //功能图标;;
            public string function_icon;
            //功能名称;;
            public int function_name;
            //功能解释;;
            public int function_explain;
        

            public strengthen_data()
            {
            }

            public strengthen_data(int id, int streng_tye, int tye_name, int function, string function_icon, int function_name, int function_explain)
            {
                this.id = id;
                this.streng_tye = streng_tye;
                this.tye_name = tye_name;
                this.function = function;
                this.function_icon = function_icon;
                this.function_name = function_name;
                this.function_explain = function_explain;
            }

        }

        /// <summary>
        /// Rebuilds the cache from the full table. Clearing first is required because dataMap.Add
        /// throws ArgumentException on an existing key, which would otherwise happen on the first
        /// row of a reload; a duplicate id within the table raises the same exception.
        /// </summary>
        public static void LoadAllData()
        {
            //卸载掉原来的数据
            UnLoadAllData();

            SqliteDataReader read = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            Int32 id_Index= read.GetOrdinal("id");
            Int32 streng_tye_Index= read.GetOrdinal("streng_tye");
            Int32 tye_name_Index= read.GetOrdinal("tye_name");
            Int32 function_Index= read.GetOrdinal("function");
            Int32 function_icon_Index= read.GetOrdinal("function_icon");
            Int32 function_name_Index= read.GetOrdinal("function_name");
            Int32 function_explain_Index= read.GetOrdinal("function_explain");

            while (read.Read())
            {
                int id = read.GetInt32(id_Index);
                int streng_tye = read.GetInt32(streng_tye_Index);
                int tye_name = read.GetInt32(tye_name_Index);
                int function = read.GetInt32(function_Index);
                // The typed getters expect a non-null value of the matching type in each column of
                // every row.
                string function_icon = read.GetString(function_icon_Index);
                int function_name = read.GetInt32(function_name_Index);
                int function_explain = read.GetInt32(function_explain_Index);

                strengthen_data one = new strengthen_data(id,streng_tye,tye_name,function,function_icon,function_name,function_explain);

                dataMap.Add(id, one);
                dataList.Add(one);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clears both collections in one step, so the map and the list never disagree about which
        /// rows are loaded.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }

		#region internalMethod


		/// <summary>
		/// Takes up to count items, the first at 1-based position star. Example: with 4 items, star
		/// 1 and count 2 give indexes 0 and 1, while star 3 and count 5 give indexes 2 and 3 and
		/// then return once the index reaches list.Count. A null input returns null.
		/// </summary>
		private static List<strengthen_data> GetListByIndex(List<strengthen_data> list, int star, int count)
        {
            if (null == list)
            {
                return null;
            }
            List<strengthen_data> result = new List<strengthen_data>();
            int currentCount = 0;
            int currentIndex = star - 1;
            while (currentCount < count)
            {
                if (list.Count <= currentIndex)
                {
                    return result;
                }
                result.Add(list[currentIndex]);
                currentCount++;
                currentIndex++;
            }
			return result;
        }
        
        /// <summary>
        /// Orders ascending by the field in sortField. The first value is converted to the field's
        /// type and compared with the second, boxed value through CompareTo(object); for ints 8 and
        /// 2 that gives a positive result, so 2 sorts first. Any other field type returns 1.
        /// </summary>
        private static int AscSort(strengthen_data one, strengthen_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            object colOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                return colOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                float colOneF = Convert.ToSingle(colOne);
                return colOneF.CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                int colOneF = Convert.ToInt32(colOne);
                return colOneF.CompareTo(sortField.GetValue(two));
            }
            else
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Inverts the ascending comparison by mapping positive to -1 and negative to 1: for ints 8
        /// and 2 the comparison is positive, -1 is returned, and 8 comes first. Unsupported field
        /// types keep result at 0 and are treated as equal.
        /// </summary>
        private static int DescSort(strengthen_data one, strengthen_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            int result = 0;
            object colOne = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                result = colOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                float colOneF = Convert.ToSingle(colOne);
                result = colOneF.CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                int colOneF = Convert.ToInt32(colOne);
                result = colOneF.CompareTo(sortField.GetValue(two));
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
        /// Evaluates value op parvalue for =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; and !=; an
        /// unrecognised or null op returns false and makes the row fail.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool judge = false;
            if ("=" == op)
            {
                judge = value == parvalue;
            }
            else if (">" == op)
            {
                judge = value > parvalue;
            }
            else if (">=" == op)
            {
                judge = value >= parvalue;
            }
            else if ("<" == op)
            {
                judge = value < parvalue;
            }
            else if ("<=" == op)
            {
                judge = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                judge = value != parvalue;
            }
            return judge;
        }
        
        /// <summary>
        /// Equality here compares the difference with float.Epsilon, the smallest positive float,
        /// so = holds only for a zero difference, and &lt;&gt; or != for any other.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool judge = false;
            if ("=" == op)
            {
                judge = Math.Abs(value - parvalue) < float.Epsilon;
            }
            else if (">" == op)
            {
                judge = value > parvalue;
            }
            else if (">=" == op)
            {
                judge = value >= parvalue;
            }
            else if ("<" == op)
            {
                judge = value < parvalue;
            }
            else if ("<=" == op)
            {
                judge = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                judge = Math.Abs(value - parvalue) > float.Epsilon;
            }
            return judge;
        }
        
        /// <summary>
        /// Ordinal, case-sensitive string equality; any operator besides =, &lt;&gt; and != returns
        /// false.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool judge = false;
            if ("=" == op)
            {
                judge = value == parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                judge = value != parvalue;
            }
            return judge;
        }

		#endregion
    }
}
