/*
 * Caches the guide_info table, whose rows pair an id with a next_id, and serves id lookups and
 * filtered, sorted or paged queries over that cache. LoadAllData must run first: it empties
 * dataMap and dataList and refills both with the same row objects from a full-table read. The
 * query overloads filter dataList with IntJudge, optionally sort through the static sortField, and
 * slice with GetListByIndex. Two or more order items route the query through SQL instead, and
 * readData caches any rows not already held.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;


namespace ZensaRix.Db
{
	//数据类
	public class guide_info
	{
		/// <summary>
		/// 数据类结构
		/// </summary>
	  	public class guide_info_data
		{
			/// <summary>
			/// The in-memory filter recognises only "id" and "next_id", matching these field names;
			/// the reflection sort also looks fields up by these names.
			/// </summary>
			public int	id;	
			public int	next_id;	
			
	  		/// <summary>
			/// 数据构造函数
			/// </summary>
			public guide_info_data()
			{
			}
	  		
			public guide_info_data(int id, int next_id)
			{
				this.id = id;
				this.next_id = next_id;
			}
	  	}
		
		/// <summary>
		/// Table name used by both ReadFullTable and SelectWhere.
		/// </summary>
		private const string tableName = "guide_info";
	  	
	  	/// <summary>
		/// 数据类的数据容器
		/// </summary>
		public static SortedList<int, guide_info_data> dataMap = new SortedList<int, guide_info_data>();
	  	/// <summary>
	  	/// Same row objects as dataMap, kept in read order; the query scans walk this list.
	  	/// </summary>
	  	public static List<guide_info_data> dataList = new List<guide_info_data>();

	  	/// <summary>
		/// 取出所有数据的条数
		/// </summary>
		/// <returns>
		/// 数据条数
		/// </returns>
		public static int GetDataCount()
		{
			return dataList.Count;
		}
		
		/// <summary>
		/// An empty cache yields null from the filter, which is reported as 0.
		/// </summary>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			List<guide_info_data> list = GetDataByQuery(col, op, value);
			if(null == list) return 0;
			return list.Count;
		}
		
		/// <summary>
		/// 根据ID查询数据
		/// </summary>
		/// <param name="id">id索引</param>
		/// <returns>
		/// 数据类的引用
		/// </returns>
		public static guide_info_data GetDataById(int id)
		{
			// null means the id is absent or the cache has not been loaded.
			if(false == dataMap.ContainsKey(id))
			{
				return null;
			}
	
			return dataMap[id];
		}

		/// <summary>
		/// Reads every row of a SQL result into a fresh list and adds only ids not yet cached to
		/// dataMap and dataList, then calls Close on staticDBA.
		/// </summary>
		private static List<guide_info_data> readData(SqliteDataReader reader)
		{
			List<guide_info_data> list = new List<guide_info_data>();
			int __id = reader.GetOrdinal("id");
			int __next_id = reader.GetOrdinal("next_id");
            while (reader.Read())
            {
				
				int _id = reader.GetInt32(__id);
				int _next_id = reader.GetInt32(__next_id);
                
                guide_info_data data = new guide_info_data(_id, _next_id);
		        //建立主键索引
		        if(false == dataMap.ContainsKey(_id)) 
		        {
		        	dataMap.Add(_id, data);
		        }

		        // Using the cached object for this id keeps dataList holding the same instance as
		        // dataMap when the id was already loaded.
		        if(false == dataList.Contains(dataMap[_id])) 
		        {
		       	 	dataList.Add(dataMap[_id]);
		        }
		        
		        list.Add(data);
            }
            
		    DataBaseMgr.GetInstance().staticDBA.Close();

			return list;
		}

		/// <summary>
		/// First row in dataList order that passes every condition, or null when none does or the
		/// cache is empty.
		/// </summary>
		public static guide_info_data GetFirstDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			// Values that fail int.TryParse become 0, so a non-numeric value is compared as 0;
			// value must be at least as long as col.
			float[] float_pars = new float[value.Length];
			int[] int_pars = new int[value.Length];
			for(int p=0, P=value.Length; p<P; ++p)
			{
				float.TryParse(value[p], out float_pars[p]);
				int.TryParse(value[p], out int_pars[p]);
			}
			
			bool success = true;
			for(int i=0, IL = dataList.Count; i<IL; ++i)
			{
				success = true;
				// An empty col array matches every row, and col names other than "id" and
				// "next_id" are skipped without affecting the match.
				for(int j=0; j<col.Length; ++j)
				{
					String s = col[j];
		    		if("id" == s)
		    		{
						success = success && IntJudge(dataList[i].id, op[j], int_pars[j]);
		    		}
		    		else if("next_id" == s)
		    		{
						success = success && IntJudge(dataList[i].next_id, op[j], int_pars[j]);
		    		}
					if(false == success) break;
				}
				
				if(success)
				{
					return dataList[i];
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns null for an empty cache but an empty list when rows exist and none match.
		/// Example: col {"next_id"}, op {"="}, value {"0"} returns every row whose next_id is 0.
		/// </summary>
		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			float[] float_pars = new float[value.Length];
			int[] int_pars = new int[value.Length];
			for(int p=0, P=value.Length; p<P; ++p)
			{
				float.TryParse(value[p], out float_pars[p]);
				int.TryParse(value[p], out int_pars[p]);
			}
			
			List<guide_info_data> resultList = new List<guide_info_data>();
			bool success = true;
			for(int i=0, IL = dataList.Count; i<IL; ++i)
			{
				success = true;
				for(int j=0; j<col.Length; ++j)
				{
					String s = col[j];
		    		if("id" == s)
		    		{
						success = success && IntJudge(dataList[i].id, op[j], int_pars[j]);
		    		}
		    		else if("next_id" == s)
		    		{
						success = success && IntJudge(dataList[i].next_id, op[j], int_pars[j]);
		    		}
					if(false == success) break;
				}
				
				if(success)
				{
					resultList.Add(dataList[i]);
				}
			}

			return resultList;
		}

		/// <summary>
		/// At least two order items push filtering and ordering to the database; otherwise only
		/// orderItem[0] and orderOp[0] are applied, in memory.
		/// </summary>
		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			if(2 <= orderItem.Length)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			List<guide_info_data> result = GetDataByQuery(col, op, value);
			if (null == result) return null;

			String orderby = orderItem[0];
			String orderType = orderOp[0];
      		// Written just before Sort because the comparers read this shared static field; an
      		// unknown name leaves it null.
      		sortField = typeof (guide_info_data).GetField(orderby);
      		if("ASC" == orderType.ToUpper())
      		{
      			result.Sort(AscSort);
      		}
			else
			{
				result.Sort(DescSort);
			}
      		
			return result;
		}

		/// <summary>
		/// start counts from 1, so start 1 with count 5 returns the first five matches.
		/// </summary>
		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		/// <summary>
		/// items is ignored and the call forwards unchanged.
		/// </summary>
		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, Dictionary<String,String> items)
		{
            return GetDataByQuery(col, op, value);
		}

		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<guide_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		/// <summary>
		/// 加载表所有数据
		/// </summary>
		public static void LoadAllData()
		{
		    //从数据表中读数据
		    UnLoadAllData();

		    // A full reload: the cache was cleared just before, and every row read is added, so a
		    // repeated id throws in SortedList.Add.
		    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		    
		    int __id = reader.GetOrdinal("id");
			int __next_id = reader.GetOrdinal("next_id");
            while (reader.Read())
            {
				int _id = reader.GetInt32(__id);
				int _next_id = reader.GetInt32(__next_id);
                
        		guide_info_data data = new guide_info_data(_id, _next_id);

        		//建立主键索引
        		dataMap.Add(_id, data);
        		
       	 		// Both containers hold the same instance for each row.
       	 		dataList.Add(data);
            }
            
		    DataBaseMgr.GetInstance().staticDBA.Close();
			
		}

		/// <summary>
		/// 释放所有数据
		/// </summary>
	    public static void UnLoadAllData()
	    {
			//释放原有数据
			dataMap.Clear ();
	        // Clearing both keeps the id lookup and the scans consistent.
	        dataList.Clear ();
	    }
	    
		
		/// <summary>
		/// Returns at most count items from 1-based position star onward, fewer when the list ends
		/// first, and null for a null list.
		/// </summary>
		private static List<guide_info_data> GetListByIndex(List<guide_info_data> list, int star, int count)
		{
			if (null == list) return null;
			
			List<guide_info_data> result = new List<guide_info_data>();
			
			int cnt = 0;
			int beginIdx = star-1;
			while (cnt < count)
			{
				if(list.Count <= beginIdx) return result;
				result.Add(list[beginIdx]);
				++cnt;
				++beginIdx;
			}
			
			return result;
		}
		
		/// <summary>
		/// Set by the in-memory ordered query and read by AscSort and DescSort during the following
		/// Sort call.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
		/// <summary>
		/// 数据比较升序
		/// </summary>
      	private static int AscSort(guide_info_data one, guide_info_data two)
      	{
      		// Without a sort field every comparison returns 1; for the int fields here the values
      		// are compared numerically.
      		if(null == sortField) return 1;
      		
      		Object oneValue = sortField.GetValue(one);
      		//string
      		if(sortField.FieldType == typeof(string))
      		{
      			return oneValue.ToString().CompareTo(sortField.GetValue(two));
      		}
      		//float
      		else if(sortField.FieldType == typeof(float))
      		{
      			return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
      		}
      		//int
      		else if(sortField.FieldType == typeof(int))
      		{
      			return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
      		}
      		
      		return 1;
      	}

      	/// <summary>
      	/// Negates the ascending result, so next_id values 2 and 7 come out as 7 then 2.
      	/// </summary>
      	private static int DescSort(guide_info_data one, guide_info_data two)
      	{
      		if(null == sortField) return 1;

      		int result = 0;
      		Object oneValue = sortField.GetValue(one);
      		//string
      		if(sortField.FieldType == typeof(string))
      		{
      			result = oneValue.ToString().CompareTo(sortField.GetValue(two));
      		}
      		//float
      		else if(sortField.FieldType == typeof(float))
      		{
      			result = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
      		}
      		//int
      		else if(sortField.FieldType == typeof(int))
      		{
      			result = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
      		}

			if(result > 0) return -1;
			else if(result < 0) return 1;
			return 0;
      	}
		
		
      	
		/// <summary>
		/// Unknown operators give false, so a condition with one never matches.
		/// </summary>
		private static bool IntJudge(int value, String op, int parvalue)
		{
			bool success = false;
			if("=" == op)
			{
				success = value == parvalue;
			}
			else if(">" == op)
			{
				success = value > parvalue;
			}
			else if(">=" == op)
			{
				success = value >= parvalue;
			}
			else if("<" == op)
			{
				success = value < parvalue;
			}
			else if("<=" == op)
			{
				success = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				success = value != parvalue;
			}
			return success;
		}
		
		/// <summary>
		/// "=" requires the difference to be below float.Epsilon, effectively exact equality.
		/// </summary>
		private static bool FloatJudge(float value, String op, float parvalue)
		{
			bool success = false;
			if("=" == op)
			{
				success = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if(">" == op)
			{
				success = value > parvalue;
			}
			else if(">=" == op)
			{
				success = value >= parvalue;
			}
			else if("<" == op)
			{
				success = value < parvalue;
			}
			else if("<=" == op)
			{
				success = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				success = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return success;
		}
		
		/// <summary>
		/// Only "=", "&lt;&gt;" and "!=" can succeed; strings are compared ordinally and
		/// case-sensitively.
		/// </summary>
		private static bool StringJudge(String value, String op, String parvalue)
		{
			bool success = false;
			if("=" == op)
			{
				success = value == parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				success = value != parvalue;
			}
			return success;
		}
	}
	        
}
