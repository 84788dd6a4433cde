/*
 * Keeps an in-memory copy of the activity_info table and answers lookups and filtered queries
 * against it. LoadAllData reads the whole table through the shared DataBaseMgr connection into
 * dataMap (keyed by id) and dataList (read order). Most query methods then filter dataList without
 * touching the database, and return null while it is empty. Only the ordered query with more than
 * one sort column goes back to the database, and readData merges any newly seen ids into both
 * caches. Single-column sorting and paging are done afterwards in memory, and the sort column
 * reaches the comparers through the shared sortField.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace ZensaRix.Db
{
	//activity_info
	//活动信息表
	public class activity_info
	{
	    /// <summary>
	    /// Table name passed to ReadFullTable and SelectWhere; it must match the table whose
	    /// columns readData and LoadAllData read by name.
	    /// </summary>
	    private const string tableName="activity_info";
	    /// <summary>
	    /// Cache keyed by id, kept in ascending id order by SortedList; it holds at most one object
	    /// per id, and that object is the same instance stored in dataList.
	    /// </summary>
	    public static SortedList<System.Int32, activity_info_data> dataMap = new SortedList<System.Int32, activity_info_data>();
	    /// <summary>
	    /// The same cached objects in the order they were read; every in-memory query scans this
	    /// list, so query results keep this order unless sorted.
	    /// </summary>
	    public static List<activity_info_data> dataList = new List<activity_info_data>();
	    /// <summary>
	    /// Set by the ordered query just before List.Sort; AscSort and DescSort read it instead of
	    /// taking a parameter, so it must be assigned before each sort.
	    /// </summary>
	    private static FieldInfo sortField = null;
	    /// <summary>
	    /// Number of cached rows, which is 0 before LoadAllData has run.
	    /// </summary>
	    public static int GetDataCount()
		{
			return dataList.Count;
		}
		/// <summary>
		/// Counts matches of the in-memory filter; GetDataByQuery returns null when nothing is
		/// cached, and this maps that case to 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<activity_info_data> myData = GetDataByQuery(col, op, value);
			if (null == myData) { return 0; }
			else { return myData.Count; }
		}
		/// <summary>
		/// Returns null for an id that is not cached, including every id before LoadAllData has
		/// run.
		/// </summary>
		public static activity_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}
		/// <summary>
		/// Turns the rows of a query reader into objects and merges them into the cache. The
		/// returned list holds one new object per row, so for an id that was already cached the
		/// returned object is a separate instance, not the one held in dataMap and dataList.
		/// </summary>
		private static List<activity_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
	    {
	        List<activity_info_data> resultList = new List<activity_info_data>();
            // Ordinals are looked up once by column name, so only the column names matter, not
            // their order in the table.
            int id_col = reader.GetOrdinal("id");
            int act_type_col = reader.GetOrdinal("act_type");
            int name_col = reader.GetOrdinal("name");
            int icon_col = reader.GetOrdinal("icon");
            int pic1_col = reader.GetOrdinal("pic1");
            int des_title_col = reader.GetOrdinal("des_title");
            int des_col = reader.GetOrdinal("des");
            int reward1_col = reader.GetOrdinal("reward1");
            int reward2_col = reader.GetOrdinal("reward2");
            int reward3_col = reader.GetOrdinal("reward3");
            int reward4_col = reader.GetOrdinal("reward4");
            int reward5_col = reader.GetOrdinal("reward5");
            int time_type_col = reader.GetOrdinal("time_type");
            int time_start_col = reader.GetOrdinal("time_start");
            int time_close_col = reader.GetOrdinal("time_close");

	        while(reader.Read())
	        {
                System.Int32 id = reader.GetInt32(id_col);
                System.Int32 act_type = reader.GetInt32(act_type_col);
                System.Int32 name = reader.GetInt32(name_col);
                string icon = reader.GetString(icon_col);
                string pic1 = reader.GetString(pic1_col);
                System.Int32 des_title = reader.GetInt32(des_title_col);
                System.Int32 des = reader.GetInt32(des_col);
                System.Int32 reward1 = reader.GetInt32(reward1_col);
                System.Int32 reward2 = reader.GetInt32(reward2_col);
                System.Int32 reward3 = reader.GetInt32(reward3_col);
                System.Int32 reward4 = reader.GetInt32(reward4_col);
                System.Int32 reward5 = reader.GetInt32(reward5_col);
                System.Int32 time_type = reader.GetInt32(time_type_col);
                string time_start = reader.GetString(time_start_col);
                string time_close = reader.GetString(time_close_col);

                // Arguments follow the constructor's parameter order; adding a column means
                // changing the field, the ordinal lookups, the reads here and in LoadAllData, and
                // the constructor together.
                activity_info_data data = new activity_info_data(id, act_type, name, icon, pic1, des_title, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close);

                if (!dataMap.ContainsKey(id))
    			{
                    dataMap.Add(id,data);
    			}
                // Only a row whose object was just added to dataMap is appended, so dataList keeps
                // one entry per id after repeated queries.
                if (ReferenceEquals(dataMap[id], data))
                {
                    dataList.Add(data);
    			}
                // Every row read goes into the result, whether or not it was new to the cache.
                resultList.Add(data);
	        }   
            // The shared connection is closed only after the loop has consumed every row.
            DataBaseMgr.GetInstance().staticDBA.Close();

	        return resultList;
	    }
		/// <summary>
		/// Returns the first cached row, in dataList order, that meets every condition, or null if
		/// none does or nothing is loaded. col, op and value are parallel arrays: condition j
		/// compares column col[j] with value[j] using operator op[j], and all conditions are ANDed.
		/// </summary>
		public static activity_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{  
			if (null == dataList || 0 >= dataList.Count) { return null; }

			float[] floatPar = new float[value.Length];
			// Each value is parsed up front; a string that does not parse as an int leaves 0 in
			// intPar, so ">" with "abc" compares against 0.
			int[] intPar = new int[value.Length];
			for (int i = 0, max = value.Length; i < max; i++)
			{
				float.TryParse(value[i], out floatPar[i]);
				int.TryParse(value[i], out intPar[i]);
			}

			bool isChoose = true;
			// Rows are scanned in order, and the first full match ends the search.
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				isChoose = true;
				// A column name not listed below leaves isChoose unchanged, so a condition on an
				// unknown column matches every row; with an empty col the first cached row is
				// returned.
				for (int j = 0; j < col.Length; j++)
				{
					string columns = col[j];
                    // Integer columns compare against the parsed int and string columns against
                    // the raw value string; for example ("reward1", ">=", "10") keeps rows whose
                    // reward1 is 10 or more.
                    if ("id" == columns)isChoose = isChoose && IntJudge(dataList[i].id, op[j], intPar[j]);
                    else if ("act_type" == columns)isChoose = isChoose && IntJudge(dataList[i].act_type, op[j], intPar[j]);
                    else if ("name" == columns) isChoose = isChoose && IntJudge(dataList[i].name, op[j], intPar[j]);
                    else if ("icon" == columns)isChoose = isChoose && StringJudge(dataList[i].icon, op[j], value[j]);
                    else if ("pic1" == columns)isChoose = isChoose && StringJudge(dataList[i].pic1, op[j], value[j]);
                    else if ("des_title" == columns) isChoose = isChoose && IntJudge(dataList[i].des_title, op[j], intPar[j]);
                    else if ("des" == columns) isChoose = isChoose && IntJudge(dataList[i].des, op[j], intPar[j]);
                    else if ("reward1" == columns) isChoose = isChoose && IntJudge(dataList[i].reward1, op[j], intPar[j]);
                    else if ("reward2" == columns) isChoose = isChoose && IntJudge(dataList[i].reward2, op[j], intPar[j]);
                    else if ("reward3" == columns) isChoose = isChoose && IntJudge(dataList[i].reward3, op[j], intPar[j]);
                    else if ("reward4" == columns) isChoose = isChoose && IntJudge(dataList[i].reward4, op[j], intPar[j]);
                    else if ("reward5" == columns) isChoose = isChoose && IntJudge(dataList[i].reward5, op[j], intPar[j]);
                    else if ("time_type" == columns) isChoose = isChoose && IntJudge(dataList[i].time_type, op[j], intPar[j]);
                    else if ("time_start" == columns)isChoose = isChoose && StringJudge(dataList[i].time_start, op[j], value[j]);
                    else if ("time_close" == columns)isChoose = isChoose && StringJudge(dataList[i].time_close, op[j], value[j]);
				
					// Skips the remaining conditions once one fails, since the row can no longer
					// match.
					if (!isChoose)
					{
						break;
					}
				}
				if (isChoose)
				{
					return dataList[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Uses the same filtering as GetFirstDataByQuery but collects every matching row in
		/// dataList order. Returns null, not an empty list, when the cache is empty, and an empty
		/// list when rows are loaded but none match; with an empty col every cached row matches.
		/// </summary>
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count) { return null; }

			float[] floatPar = new float[value.Length];
			int[] intPar = new int[value.Length];
			for (int i = 0, max = value.Length; i < max; i++)
			{
				float.TryParse(value[i], out floatPar[i]);
				int.TryParse(value[i], out intPar[i]);
			}

            List<activity_info_data> myData = new List<activity_info_data>();
			
			bool isChoose = true;
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				isChoose = true;
				for (int j = 0; j < col.Length; j++)
				{
					string columns = col[j];
					if ("id" == columns)isChoose = isChoose && IntJudge(dataList[i].id, op[j], intPar[j]);
					else if ("act_type" == columns)isChoose = isChoose && IntJudge(dataList[i].act_type, op[j], intPar[j]);
					else if ("name" == columns) isChoose = isChoose && IntJudge(dataList[i].name, op[j], intPar[j]);
					else if ("icon" == columns)isChoose = isChoose && StringJudge(dataList[i].icon, op[j], value[j]);
					else if ("pic1" == columns)isChoose = isChoose && StringJudge(dataList[i].pic1, op[j], value[j]);
					else if ("des_title" == columns) isChoose = isChoose && IntJudge(dataList[i].des_title, op[j], intPar[j]);
					else if ("des" == columns) isChoose = isChoose && IntJudge(dataList[i].des, op[j], intPar[j]);
					else if ("reward1" == columns) isChoose = isChoose && IntJudge(dataList[i].reward1, op[j], intPar[j]);
					else if ("reward2" == columns) isChoose = isChoose && IntJudge(dataList[i].reward2, op[j], intPar[j]);
					else if ("reward3" == columns) isChoose = isChoose && IntJudge(dataList[i].reward3, op[j], intPar[j]);
					else if ("reward4" == columns) isChoose = isChoose && IntJudge(dataList[i].reward4, op[j], intPar[j]);
					else if ("reward5" == columns) isChoose = isChoose && IntJudge(dataList[i].reward5, op[j], intPar[j]);
					else if ("time_type" == columns) isChoose = isChoose && IntJudge(dataList[i].time_type, op[j], intPar[j]);
					else if ("time_start" == columns)isChoose = isChoose && StringJudge(dataList[i].time_start, op[j], value[j]);
					else if ("time_close" == columns)isChoose = isChoose && StringJudge(dataList[i].time_close, op[j], value[j]);
				
					if (!isChoose)
					{
						break;
					}
				}
				// Unlike GetFirstDataByQuery, a match is collected and the scan continues through
				// the whole list.
				if (isChoose)
				{
					myData.Add(dataList[i]);
				}
			}

			return myData;
		}
		/// <summary>
		/// Filters and orders rows. With more than one sort column, the whole query, conditions and
		/// order included, is sent to the database through SelectWhere; otherwise the cache is
		/// filtered and sorted on orderItem[0] alone.
		/// </summary>
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				// This path reads from the database rather than the cache, so it can return rows
				// even when nothing is loaded, and readData adds any unseen ids to the cache.
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col, op, value, orderItem, orderOp);
                return readData(reader);
			}
			else
			{
                // Null here means the cache is empty and is passed on unchanged.
                List<activity_info_data> myData = GetDataByQuery(col, op, value);
				if (null == myData) { return null; }
				// Only the first sort column and direction are used here, so orderItem and orderOp
				// need at least one entry on this path.
				string orderCol = orderItem[0];
				string oper = orderOp[0];
                // Looks up a public instance field of the data class by its exact name, such as
                // "reward2"; a name with no such field leaves sortField null, and both comparers
                // then return 1 for every pair.
                sortField = typeof(activity_info_data).GetField(orderCol);
				// The direction is matched without regard to case, so "asc" sorts ascending; any
				// other string, not only "DESC", sorts descending.
				if ("ASC" == oper.ToUpper())
				{ 
					myData.Sort(AscSort); 
				}
				else
				{
					myData.Sort(DescSort);
				}
				return myData;
			}
		}
		/// <summary>
		/// Pages the unsorted in-memory result; start is 1-based, as GetListByIndex expects.
		/// </summary>
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count)
		{			
		    return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}
		/// <summary>
		/// Filters, orders, then takes count rows starting at the 1-based position start.
		/// </summary>
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
        	return  GetListByIndex(GetDataByQuery(col, op, value,orderItem, orderOp), start, count);
		}
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, start, count);
		}
		public static List<activity_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		/// <summary>
		/// Replaces the cache with the full table, in the order the reader returns the rows.
		/// </summary>
		public static void LoadAllData()
		{
			// Emptying both collections first keeps dataMap and dataList in step and stops
			// SortedList.Add from throwing on ids left from an earlier load.
			UnLoadAllData();        
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
            int id_col = reader.GetOrdinal("id");
            int act_type_col = reader.GetOrdinal("act_type");
            int name_col = reader.GetOrdinal("name");
            int icon_col = reader.GetOrdinal("icon");
            int pic1_col = reader.GetOrdinal("pic1");
            int des_title_col = reader.GetOrdinal("des_title");
            int des_col = reader.GetOrdinal("des");
            int reward1_col = reader.GetOrdinal("reward1");
            int reward2_col = reader.GetOrdinal("reward2");
            int reward3_col = reader.GetOrdinal("reward3");
            int reward4_col = reader.GetOrdinal("reward4");
            int reward5_col = reader.GetOrdinal("reward5");
            int time_type_col = reader.GetOrdinal("time_type");
            int time_start_col = reader.GetOrdinal("time_start");
            int time_close_col = reader.GetOrdinal("time_close");

	        while(reader.Read())
	        {
                System.Int32 id = reader.GetInt32(id_col);
                System.Int32 act_type = reader.GetInt32(act_type_col);
                System.Int32 name = reader.GetInt32(name_col);
                string icon = reader.GetString(icon_col);
                string pic1 = reader.GetString(pic1_col);
                System.Int32 des_title = reader.GetInt32(des_title_col);
                System.Int32 des = reader.GetInt32(des_col);
                System.Int32 reward1 = reader.GetInt32(reward1_col);
                System.Int32 reward2 = reader.GetInt32(reward2_col);
                System.Int32 reward3 = reader.GetInt32(reward3_col);
                System.Int32 reward4 = reader.GetInt32(reward4_col);
                System.Int32 reward5 = reader.GetInt32(reward5_col);
                System.Int32 time_type = reader.GetInt32(time_type_col);
                string time_start = reader.GetString(time_start_col);
                string time_close = reader.GetString(time_close_col);

                activity_info_data data = new activity_info_data(id, act_type, name, icon, pic1, des_title, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close);
				
                // SortedList.Add throws on a repeated key, so a table with two rows of the same id
                // stops the load at the second one; the rows read before it stay cached.
                dataMap.Add(id,data);
                dataList.Add(data);
	        }   
			DataBaseMgr.GetInstance().staticDBA.Close();
	    }
		/// <summary>
		/// Empties both caches together; afterwards in-memory lookups return null, empty results or
		/// 0 until LoadAllData runs again.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
		#region 快捷方法
		/// <summary>
		/// Copies up to count items starting at the 1-based position star. For example, with a
		/// 4-item list, star 3 and count 5 give the items at indices 2 and 3, stopping when the
		/// list runs out. A count of 0 or less gives an empty list, and a null list gives null.
		/// </summary>
		private static List<activity_info_data> GetListByIndex(List<activity_info_data> list,int star,int count)
		{
			if (null == list) { return null; }
			List<activity_info_data> myData = new List<activity_info_data>();
			int counter = 0;
			// Converts the 1-based start into a list index, so star must be at least 1.
			int star_index = star - 1;
			while (counter < count)
			{
				if (list.Count <= star_index) { return myData; }

				myData.Add(list[star_index]);
				counter++;
				star_index++;
			}
			return myData;
		}
		/// <summary>
		/// Comparison for an ascending List.Sort on the field held in sortField. Strings use
		/// String.CompareTo, which is culture-sensitive, while ints and floats compare numerically.
		/// The second value is passed as a boxed object, which the typed CompareTo accepts when it
		/// holds the same type.
		/// </summary>
		private static int AscSort(activity_info_data one, activity_info_data two)
		{
            if (null == sortField) { return 1; }
			object oneVal = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string)) { return oneVal.ToString().CompareTo(sortField.GetValue(two)); }
            else if (sortField.FieldType == typeof(float)) { return Convert.ToSingle(oneVal).CompareTo(sortField.GetValue(two)); }
            else if (sortField.FieldType == typeof(int)) { return Convert.ToInt32(oneVal).CompareTo(sortField.GetValue(two)); }

			// Field types other than string, float and int return 1 for every pair.
			return 1;
		}
		/// <summary>
		/// Descending counterpart of AscSort: the same comparison with its sign reversed, and 1 for
		/// every pair when sortField is null.
		/// </summary>
		private static int DescSort(activity_info_data one, activity_info_data two)
		{
            if (null == sortField) { return 1; }
			int result = 0;
			object oneVal = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string)) { result = oneVal.ToString().CompareTo(sortField.GetValue(two)); }
            else if (sortField.FieldType == typeof(float)) { result = Convert.ToSingle(oneVal).CompareTo(sortField.GetValue(two)); }
            else if (sortField.FieldType == typeof(int)) { result = Convert.ToInt32(oneVal).CompareTo(sortField.GetValue(two)); }

			// Reverses the sign and clamps it to -1, 0 or 1; for example, reward1 values 5 and 9
			// compare as -1, which becomes 1, so 9 sorts before 5.
			if (result > 0) { return -1; }
			else if (result < 0) { return 1; }
			return 0;
		}
		/// <summary>
		/// Applies one comparison operator to an int column. Any op other than =, &gt;, &gt;=,
		/// &lt;, &lt;=, &lt;&gt; or != returns false, so a row fails a condition that has an
		/// unrecognized operator.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool isChoose = false;
			if ("=" == op)
			{
				isChoose = (value == parvalue);
			}
			else if (">" == op)
			{
				isChoose = (value > parvalue);
			}
			else if (">=" == op)
			{
				isChoose = (value >= parvalue);
			}
			else if ("<" == op)
			{
				isChoose = (value < parvalue);
			}
			else if ("<=" == op)
			{
				isChoose = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				isChoose = (value != parvalue);
			}
			return isChoose;
		}
		/// <summary>
		/// Float counterpart of IntJudge, with the same operator set and the same false result for
		/// an unknown op.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool isChoose = false;
			if ("=" == op)
			{
				// float.Epsilon is the smallest positive float, so this holds only when the
				// difference is exactly zero.
				isChoose = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if (">" == op)
			{
				isChoose = (value > parvalue);
			}
			else if (">=" == op)
			{
				isChoose = (value >= parvalue);
			}
			else if ("<" == op)
			{
				isChoose = (value < parvalue);
			}
			else if ("<=" == op)
			{
				isChoose = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				isChoose = (Math.Abs(value - parvalue) > float.Epsilon);
			}
			return isChoose;
		}
		/// <summary>
		/// Strings support only equality and inequality, compared ordinally and case-sensitively.
		/// Ordering operators such as "&gt;" return false, so a condition using them matches no
		/// row.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool isChoose = false;
			if ("=" == op)
			{
				isChoose = (value == parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				isChoose = (value != parvalue);
			} 
			return isChoose;
		}
		#endregion 快捷方法
		/// <summary>
		/// One row of the table, with a public field per column. The query code matches these
		/// fields by hard-coded column names, and sorting finds them by reflection using the exact
		/// field name, so renaming a field changes which names work in orderItem.
		/// </summary>
		public class activity_info_data
		{										 
		    public System.Int32 id ;                /*  活动ID  */ 
		    public System.Int32 act_type ;          /*  活动类型ID 1寻宝 2交易会 3膜拜 4答题 5周末经验 6周末物资   */ 
		    public System.Int32 name ;              /*  活动名字  */ 
		    public string icon ;                    /*  活动图标  */ 
		    public string pic1 ;                    /*  活动图片  */ 
		    public System.Int32 des_title ;         /*  简要描述标题  */ 
		    public System.Int32 des ;               /*  简要描述  */ 
		    public System.Int32 reward1 ;           /*  活动奖励1图标  */ 
		    public System.Int32 reward2 ;           /*  活动奖励2图标  */ 
		    public System.Int32 reward3 ;           /*  活动奖励3图标  */ 
		    public System.Int32 reward4 ;           /*  活动奖励4图标  */ 
		    public System.Int32 reward5 ;           /*  活动奖励5图标  */ 
		    public System.Int32 time_type ;         /*  开放时间类型  */ 
		    public string time_start ;              /*  开始时间  */ 
		    public string time_close ;              /*  关闭/结束时间  */ 


            public activity_info_data() { } 
            /// <summary>
            /// Parameters are in table column order, the same order in which readData and
            /// LoadAllData pass them.
            /// </summary>
            public activity_info_data( System.Int32 id , System.Int32 act_type , System.Int32 name , string icon , string pic1 , System.Int32 des_title , System.Int32 des , System.Int32 reward1 , System.Int32 reward2 , System.Int32 reward3 , System.Int32 reward4 , System.Int32 reward5 , System.Int32 time_type , string time_start , string time_close ) 
            { 
                this.id = id ; 
                this.act_type = act_type ; 
                this.name = name ; 
                this.icon = icon ; 
                this.pic1 = pic1 ; 
                this.des_title = des_title ; 
                this.des = des ; 
                this.reward1 = reward1 ; 
                this.reward2 = reward2 ; 
                this.reward3 = reward3 ; 
                this.reward4 = reward4 ; 
                this.reward5 = reward5 ; 
                this.time_type = time_type ; 
                this.time_start = time_start ; 
                this.time_close = time_close ; 

            } 
		}	
	}
}
