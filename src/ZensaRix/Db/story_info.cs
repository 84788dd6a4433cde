/*
 * Keeps an in-memory copy of the story_info table and answers lookups against it. LoadAllData
 * clears dataMap and dataList, reads the whole table through DataBaseMgr's staticDBA and fills
 * both collections, so the query methods find nothing until it has run. Id lookups go through
 * dataMap, a SortedList keyed by id, while filter queries scan dataList row by row, testing each
 * row against parallel column, operator and value arrays joined by AND. With one order column the
 * sort happens in memory through the shared sortField; with more than one the query goes to the
 * database and the returned rows are merged into the cache.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using ZensaRix.Util;
using Mono.Data.Sqlite;
using UnityEngine;

namespace ZensaRix.Db
{
    public class story_info
    {
        private const string tableName = "story_info";
        /// <summary>
        /// Keyed by row id; SortedList keeps the keys in ascending order, and its Add throws
        /// ArgumentException when the id is already present.
        /// </summary>
        public static SortedList<int, story_info_data> dataMap = new SortedList<int, story_info_data>();
        /// <summary>
        /// Holds the same objects as dataMap, in the order the reader produced them; every filter
        /// query scans this list, so its order decides which row GetFirstDataByQuery returns.
        /// </summary>
        public static List<story_info_data> dataList = new List<story_info_data>();
        /// <summary>
        /// Assigned by the single-column ordered query just before list.Sort; AscSort and DescSort
        /// read it instead of taking it as an argument, so it must be set before the sort runs.
        /// </summary>
        private static FieldInfo sortField = null;
        

        /// <summary>
        /// Counts cached rows only, so it is 0 until LoadAllData has run.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// Runs the in-memory filter and counts the matches; the null that GetDataByQuery returns
        /// for an empty cache becomes 0 here.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<story_info_data> list = GetDataByQuery(col, op, value);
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
        /// Returns the cached instance, or null for an id that was never loaded; callers share that
        /// object with the cache, so changing its fields changes the cached row.
        /// </summary>
        public static story_info_data GetDataById(int id)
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
        /// Reads rows from a query result and merges them into the cache without replacing entries;
        /// a row whose id is already in dataMap keeps the old object in the map and is not added
        /// to dataList as a new instance, since Contains is given the cached object.
        /// </summary>
        private static List<story_info_data> readData(SqliteDataReader reader)
        {
            List<story_info_data> result = new List<story_info_data>();
            // Column positions are looked up by name once, before the loop, and each row is then
            // read by ordinal.
            Int32 id_Index= reader.GetOrdinal("id");
            Int32 session_id_Index= reader.GetOrdinal("session_id");
            Int32 session_type_Index= reader.GetOrdinal("session_type");
            Int32 avatar_Index= reader.GetOrdinal("avatar");
            Int32 role_id_Index= reader.GetOrdinal("role_id");
            Int32 avatar_position_Index= reader.GetOrdinal("avatar_position");
            Int32 info_describe_Index= reader.GetOrdinal("info_describe");
            Int32 leading_actor_Index= reader.GetOrdinal("leading_actor");


            while (reader.Read())
            {
                int id = reader.GetInt32(id_Index);
                int session_id = reader.GetInt32(session_id_Index);
                int session_type = reader.GetInt32(session_type_Index);
                string avatar = reader.GetString(avatar_Index);
                int role_id = reader.GetInt32(role_id_Index);
                int avatar_position = reader.GetInt32(avatar_position_Index);
                int info_describe = reader.GetInt32(info_describe_Index);
                int leading_actor = reader.GetInt32(leading_actor_Index);

                story_info_data one = new story_info_data(id,session_id,session_type,avatar,role_id,avatar_position,info_describe,leading_actor);

                if (!dataMap.ContainsKey(id))
                {
                   dataMap.Add(id, one);
                }
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                // result receives the newly built object, so for an id that was already cached the
                // caller holds a different instance from the one kept in dataMap and dataList.
                result.Add(one);
            }
            // Close is called on the shared staticDBA once the reader has returned its last row.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;;
        }
        
        /// <summary>
        /// Returns the first row in dataList order that passes every condition, or null when
        /// nothing matches or the cache is empty. With an empty col array no condition runs, judge
        /// stays true, and the first cached row is returned.
        /// </summary>
        public static story_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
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
				// A value that does not parse as an int leaves 0 in its slot; for "abc"
				// tempintvalue holds 0, and the int comparison then tests the column against 0.
				int.TryParse(value[i], out tempintvalue[i]);
			}
			//进行查询
			bool judge = true;
            for (int i = 0, len = dataList.Count; i < len; i++)
            {
                // judge restarts at true for each row, so the conditions are ANDed; a column name
                // that matches none of the branches below leaves judge unchanged and has no effect
                // on the row.
                judge = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string colstring = col[j];

									            if ("id" == colstring)//id,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].id, op[j], tempintvalue [j]);
					}
									            if ("session_id" == colstring)//会话ID,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].session_id, op[j], tempintvalue [j]);
					}
									            if ("session_type" == colstring)//会话类型,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].session_type, op[j], tempintvalue [j]);
					}
									            if ("avatar" == colstring)//剧情图片,数据库中此字段为;;
					{
						// The string column is compared with the raw text in value, not the parsed
						// number, and StringJudge handles only equality and inequality.
						judge = judge && StringJudge (dataList[i].avatar, op[j], value[j]);
					}
									            if ("role_id" == colstring)//角色ID,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].role_id, op[j], tempintvalue [j]);
					}
									            if ("avatar_position" == colstring)//角色站立位置,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].avatar_position, op[j], tempintvalue [j]);
					}
									            if ("info_describe" == colstring)//描述,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].info_describe, op[j], tempintvalue [j]);
					}
									            if ("leading_actor" == colstring)//主角位置,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].leading_actor, op[j], tempintvalue [j]);
					}
					


                    // Stops checking a row at its first failed condition, since the later columns
                    // cannot make it pass.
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
        /// Collects every cached row that passes all conditions, in dataList order. It returns null
        /// when the cache is empty but an empty list when the cache has rows and none match. col,
        /// op and value are read with the same index j, so op and value need at least as many
        /// entries as col.
        /// </summary>
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
            List<story_info_data> searchList = new List<story_info_data>();
            bool judge = true;
            for (int i = 0, len = dataList.Count; i < len; i++)
            {
                // Example: col {"session_id","role_id"}, op {"=",">"} and value {"3","10"} keep
                // only rows whose session_id is 3 and whose role_id is above 10.
                judge = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string colstring = col[j];
									            if ("id" == colstring)//id,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].id, op[j], tempintvalue [j]);
					}
									            if ("session_id" == colstring)//会话ID,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].session_id, op[j], tempintvalue [j]);
					}
									            if ("session_type" == colstring)//会话类型,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].session_type, op[j], tempintvalue [j]);
					}
									            if ("avatar" == colstring)//剧情图片,数据库中此字段为;;
					{
						judge = judge && StringJudge (dataList[i].avatar, op[j], value[j]);
					}
									            if ("role_id" == colstring)//角色ID,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].role_id, op[j], tempintvalue [j]);
					}
									            if ("avatar_position" == colstring)//角色站立位置,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].avatar_position, op[j], tempintvalue [j]);
					}
									            if ("info_describe" == colstring)//描述,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].info_describe, op[j], tempintvalue [j]);
					}
									            if ("leading_actor" == colstring)//主角位置,数据库中此字段为;;
					{
						judge = judge && IntJudge (dataList[i].leading_actor, op[j], tempintvalue [j]);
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
        /// The number of order columns decides where ordering happens. With more than one, the
        /// filter and ordering go to the database through SelectWhere and readData merges the rows
        /// into the cache. With exactly one, the cache is filtered and sorted in memory. That
        /// branch reads orderItem[0] and orderOp[0], so both arrays need at least one entry.
        /// </summary>
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            if (orderItem.Length > 1)
            {
                SqliteDataReader read = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);

                return readData(read);
            }
            else
            {
                List<story_info_data> list = GetDataByQuery(col, op, value);
                if (null == list)
                {
                    return null;
                }
                string orderItemOne = orderItem[0];
                string orderOpOne = orderOp[0];
                // GetField looks up a public field by its exact name, such as "role_id"; for a
                // name with no such field it returns null, and both comparers then return 1 for
                // every pair.
                sortField = typeof(story_info_data).GetField(orderItemOne);
                // Any direction other than ASC, in any letter case, sorts descending: "asc" sorts
                // ascending, while "DESC" or an empty string sorts descending.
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
        /// Filters the cache, then takes a page of count rows beginning at the 1-based position
        /// start.
        /// </summary>
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }

        /// <summary>
        /// Same paging, applied after ordering; with several order columns the page is cut from the
        /// rows the database returned.
        /// </summary>
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value);
        }
        
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        
        public static List<story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<String, String> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }


        /// <summary>
        /// One cached story_info row; the fields mirror the columns read in readData and
        /// LoadAllData, and avatar is the only string among them.
        /// </summary>
        public class story_info_data
        {
            //id;;
            public int id;
            //会话ID;;
            public int session_id;
            //会话类型;;
            public int session_type;
            //剧情图片;;
            public string avatar;
            //角色ID;;
            public int role_id;
            //角色站立位置;;
            public int avatar_position;
            //描述;;
            public int info_describe;
            //主角位置;;
            public int leading_actor;
        

            public story_info_data()
            {
            }

            public story_info_data(int id, int session_id, int session_type, string avatar, int role_id, int avatar_position, int info_describe, int leading_actor)
            {
                this.id = id;
                this.session_id = session_id;
                this.session_type = session_type;
                this.avatar = avatar;
                this.role_id = role_id;
                this.avatar_position = avatar_position;
                this.info_describe = info_describe;
                this.leading_actor = leading_actor;
            }

        }

        /// <summary>
        /// Replaces the whole cache with the current table contents. The unload comes first because
        /// dataMap.Add throws ArgumentException for a key already present, so a reload without it
        /// would fail on the first row; the same exception arises if the table holds two rows with
        /// one id.
        /// </summary>
        public static void LoadAllData()
        {
            //卸载掉原来的数据
            UnLoadAllData();

            SqliteDataReader read = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            Int32 id_Index= read.GetOrdinal("id");
            Int32 session_id_Index= read.GetOrdinal("session_id");
            Int32 session_type_Index= read.GetOrdinal("session_type");
            Int32 avatar_Index= read.GetOrdinal("avatar");
            Int32 role_id_Index= read.GetOrdinal("role_id");
            Int32 avatar_position_Index= read.GetOrdinal("avatar_position");
            Int32 info_describe_Index= read.GetOrdinal("info_describe");
            Int32 leading_actor_Index= read.GetOrdinal("leading_actor");

            while (read.Read())
            {
                int id = read.GetInt32(id_Index);
                int session_id = read.GetInt32(session_id_Index);
                int session_type = read.GetInt32(session_type_Index);
                // GetInt32 and GetString expect each column to hold a non-null value of the
                // matching type in every row.
                string avatar = read.GetString(avatar_Index);
                int role_id = read.GetInt32(role_id_Index);
                int avatar_position = read.GetInt32(avatar_position_Index);
                int info_describe = read.GetInt32(info_describe_Index);
                int leading_actor = read.GetInt32(leading_actor_Index);

                story_info_data one = new story_info_data(id,session_id,session_type,avatar,role_id,avatar_position,info_describe,leading_actor);

                dataMap.Add(id, one);
                dataList.Add(one);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clears both collections together, so dataMap and dataList go on holding the same set of
        /// rows.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
            dataList.Clear();
        }

		#region internalMethod


		/// <summary>
		/// Copies up to count items beginning at the 1-based position star. Example: on a list of
		/// 5, star 2 and count 3 give indexes 1, 2 and 3, while star 4 and count 3 give only
		/// indexes 3 and 4, because the loop returns early once the index reaches list.Count. A
		/// null list is passed through as null.
		/// </summary>
		private static List<story_info_data> GetListByIndex(List<story_info_data> list, int star, int count)
        {
            if (null == list)
            {
                return null;
            }
            List<story_info_data> result = new List<story_info_data>();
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
        /// Ascending comparer on sortField, with values read through reflection. For an int field
        /// the first value is converted and compared with the boxed second value through
        /// CompareTo(object), so 3 against 7 gives a negative result and 3 sorts first. Field types
        /// other than string, float and int return 1.
        /// </summary>
        private static int AscSort(story_info_data one, story_info_data two)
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
        /// Runs the same comparison as AscSort and flips its sign: for ints 3 and 7 the comparison
        /// is negative, the method returns 1, and 7 is placed before 3. A field type other than
        /// string, float or int leaves result at 0, so such pairs count as equal.
        /// </summary>
        private static int DescSort(story_info_data one, story_info_data two)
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
        /// Applies one operator to two ints; =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; and != are
        /// recognised, and any other string, null included, yields false, so that condition fails
        /// the row.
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
        /// Float counterpart of IntJudge. float.Epsilon is the smallest positive float, so a
        /// difference below it can only be zero: = means exact equality, and &lt;&gt; or != hold
        /// for any nonzero difference.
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
        /// Uses C# string equality, which is ordinal and case-sensitive; relational operators such
        /// as &gt; are not handled and return false.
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
