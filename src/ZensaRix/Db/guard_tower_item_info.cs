/*
 * Keeps an in-memory copy of the guard_tower_item_info table and answers id lookups and filtered,
 * sorted or paged queries against it. LoadAllData clears both static containers and refills them
 * from a full-table read, so in-memory queries only find rows after it has run. Queries take
 * parallel col/op/value arrays, test each cached row with IntJudge or StringJudge, and may then
 * sort through the shared static sortField with AscSort or DescSort and cut a page with
 * GetListByIndex. An order list of two or more items instead sends the query to the database
 * through SelectWhere and merges the rows read into the cache.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;


namespace ZensaRix.Db
{
	//数据类
	public class guard_tower_item_info
	{
		/// <summary>
		/// 数据类结构
		/// </summary>
	  	public class guard_tower_item_info_data
		{
			/// <summary>
			/// Row fields carry the column names exactly; the query code matches col entries
			/// against these names and the in-memory sort finds a field by name through reflection,
			/// so renaming a field changes both.
			/// </summary>
			public int	id;	
			public int	trader_id;	
			public int	name;	
			public int	explain;	
			public string icon;
			public int	hp_restore_tower;	
			public int	ph_atk_hero;	
			public int	hp_restore_army;	
			
	  		/// <summary>
			/// 数据构造函数
			/// </summary>
			public guard_tower_item_info_data()
			{
			}
	  		
			public guard_tower_item_info_data(int id, int trader_id, int name, int explain, string icon, int hp_restore_tower, int ph_atk_hero, int hp_restore_army)
			{
				this.id = id;
				this.trader_id = trader_id;
				this.name = name;
				this.explain = explain;
				this.icon = icon;
				this.hp_restore_tower = hp_restore_tower;
				this.ph_atk_hero = ph_atk_hero;
				this.hp_restore_army = hp_restore_army;
			}
	  	}
		
		/// <summary>
		/// Passed to ReadFullTable for loading and to SelectWhere for database-side ordered
		/// queries.
		/// </summary>
		private const string tableName = "guard_tower_item_info";
	  	
	  	/// <summary>
		/// 数据类的数据容器
		/// </summary>
		public static SortedList<int, guard_tower_item_info_data> dataMap = new SortedList<int, guard_tower_item_info_data>();
	  	/// <summary>
	  	/// Holds the same objects as dataMap in the order they were read; every in-memory query
	  	/// scans this list, so unsorted results come back in that order.
	  	/// </summary>
	  	public static List<guard_tower_item_info_data> dataList = new List<guard_tower_item_info_data>();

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
		/// Runs the full filter just to count it; the null that GetDataByQuery returns for an empty
		/// cache counts as 0.
		/// </summary>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			List<guard_tower_item_info_data> list = GetDataByQuery(col, op, value);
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
		public static guard_tower_item_info_data GetDataById(int id)
		{
			// Returns null both for an unknown id and when LoadAllData has not run yet.
			if(false == dataMap.ContainsKey(id))
			{
				return null;
			}
	
			return dataMap[id];
		}

		/// <summary>
		/// Drains a reader from a SQL query into a new list and adds each row to the cache only if
		/// its id is not there yet. It calls Close on the shared staticDBA once every row has been
		/// read.
		/// </summary>
		private static List<guard_tower_item_info_data> readData(SqliteDataReader reader)
		{
			List<guard_tower_item_info_data> list = new List<guard_tower_item_info_data>();
			// Column ordinals are resolved once by name so each row is read by index inside the
			// loop.
			int __id = reader.GetOrdinal("id");
			int __trader_id = reader.GetOrdinal("trader_id");
			int __name = reader.GetOrdinal("name");
			int __explain = reader.GetOrdinal("explain");
			int __icon = reader.GetOrdinal("icon");
			int __hp_restore_tower = reader.GetOrdinal("hp_restore_tower");
			int __ph_atk_hero = reader.GetOrdinal("ph_atk_hero");
			int __hp_restore_army = reader.GetOrdinal("hp_restore_army");
            while (reader.Read())
            {
				
				int _id = reader.GetInt32(__id);
				int _trader_id = reader.GetInt32(__trader_id);
				int _name = reader.GetInt32(__name);
				int _explain = reader.GetInt32(__explain);
				string _icon = reader.GetString(__icon);
				int _hp_restore_tower = reader.GetInt32(__hp_restore_tower);
				int _ph_atk_hero = reader.GetInt32(__ph_atk_hero);
				int _hp_restore_army = reader.GetInt32(__hp_restore_army);
                
                guard_tower_item_info_data data = new guard_tower_item_info_data(_id, _trader_id, _name, _explain, _icon, _hp_restore_tower, _ph_atk_hero, _hp_restore_army);
		        //建立主键索引
		        if(false == dataMap.ContainsKey(_id)) 
		        {
		        	dataMap.Add(_id, data);
		        }

		        // Looking up dataMap[_id] instead of using data means an id already cached keeps
		        // its original object, and dataList stays in step with dataMap.
		        if(false == dataList.Contains(dataMap[_id])) 
		        {
		       	 	dataList.Add(dataMap[_id]);
		        }
		        
		        // The returned list gets the newly built object even when the cache kept an older
		        // one for this id.
		        list.Add(data);
            }
            
		    DataBaseMgr.GetInstance().staticDBA.Close();

			return list;
		}

		/// <summary>
		/// Applies the same filter as GetDataByQuery but stops at the first match in dataList
		/// order; it returns null when nothing matches or the cache is empty.
		/// </summary>
		public static guard_tower_item_info_data GetFirstDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			// Each value is parsed once up front; one that does not parse leaves 0 in its slot, so
			// value "abc" with op "=" matches rows whose field is 0. col, op and value are indexed
			// together and must have matching lengths.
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
				// Conditions are ANDed; a col name that matches no field leaves success unchanged
				// and is ignored, and an empty col array makes the first row match.
				for(int j=0; j<col.Length; ++j)
				{
					String s = col[j];
		    		if("id" == s)
		    		{
						success = success && IntJudge(dataList[i].id, op[j], int_pars[j]);
		    		}
		    		else if("trader_id" == s)
		    		{
						success = success && IntJudge(dataList[i].trader_id, op[j], int_pars[j]);
		    		}
		    		else if("name" == s)
		    		{
						success = success && IntJudge(dataList[i].name, op[j], int_pars[j]);
		    		}
		    		else if("explain" == s)
		    		{
						success = success && IntJudge(dataList[i].explain, op[j], int_pars[j]);
		    		}
		    		else if("icon" == s)
		    		{
						// icon is compared with the raw string rather than a parsed number, and
						// only "=", "<>" and "!=" can succeed for it.
						success = success && StringJudge(dataList[i].icon, op[j], value[j]);
		    		}
		    		else if("hp_restore_tower" == s)
		    		{
						success = success && IntJudge(dataList[i].hp_restore_tower, op[j], int_pars[j]);
		    		}
		    		else if("ph_atk_hero" == s)
		    		{
						success = success && IntJudge(dataList[i].ph_atk_hero, op[j], int_pars[j]);
		    		}
		    		else if("hp_restore_army" == s)
		    		{
						success = success && IntJudge(dataList[i].hp_restore_army, op[j], int_pars[j]);
		    		}
					// Stops checking a row at its first failed condition.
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
		/// Returns null rather than an empty list when the cache is empty, otherwise a new list of
		/// every matching row, which may be empty. Example: col {"trader_id"}, op {"&gt;="}, value
		/// {"3"} keeps rows whose trader_id is 3 or more.
		/// </summary>
		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count) return null;
			float[] float_pars = new float[value.Length];
			int[] int_pars = new int[value.Length];
			for(int p=0, P=value.Length; p<P; ++p)
			{
				float.TryParse(value[p], out float_pars[p]);
				int.TryParse(value[p], out int_pars[p]);
			}
			
			List<guard_tower_item_info_data> resultList = new List<guard_tower_item_info_data>();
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
		    		else if("trader_id" == s)
		    		{
						success = success && IntJudge(dataList[i].trader_id, op[j], int_pars[j]);
		    		}
		    		else if("name" == s)
		    		{
						success = success && IntJudge(dataList[i].name, op[j], int_pars[j]);
		    		}
		    		else if("explain" == s)
		    		{
						success = success && IntJudge(dataList[i].explain, op[j], int_pars[j]);
		    		}
		    		else if("icon" == s)
		    		{
						success = success && StringJudge(dataList[i].icon, op[j], value[j]);
		    		}
		    		else if("hp_restore_tower" == s)
		    		{
						success = success && IntJudge(dataList[i].hp_restore_tower, op[j], int_pars[j]);
		    		}
		    		else if("ph_atk_hero" == s)
		    		{
						success = success && IntJudge(dataList[i].ph_atk_hero, op[j], int_pars[j]);
		    		}
		    		else if("hp_restore_army" == s)
		    		{
						success = success && IntJudge(dataList[i].hp_restore_army, op[j], int_pars[j]);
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
		/// With two or more order items the whole query, filter and order included, is handed to
		/// SelectWhere and read back through readData. With fewer, the cache is filtered and sorted
		/// by orderItem[0] and orderOp[0] only, so both arrays need at least one entry.
		/// </summary>
		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			if(2 <= orderItem.Length)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			List<guard_tower_item_info_data> result = GetDataByQuery(col, op, value);
			if (null == result) return null;

			String orderby = orderItem[0];
			String orderType = orderOp[0];
      		// sortField is static and shared with AscSort and DescSort, so it is set right before
      		// Sort. A name that matches no public field gives null, and both comparers then return
      		// 1 for every pair.
      		sortField = typeof (guard_tower_item_info_data).GetField(orderby);
      		// The check ignores case, so "asc" and "Asc" sort ascending; any other orderOp sorts
      		// descending.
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
		/// start is 1-based: start 3 with count 2 on ten matches returns the third and fourth.
		/// </summary>
		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		/// <summary>
		/// The items dictionary is never read; each overload taking it forwards to the overload
		/// with the same other arguments.
		/// </summary>
		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, Dictionary<String,String> items)
		{
            return GetDataByQuery(col, op, value);
		}

		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<guard_tower_item_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count, Dictionary<String,String> items)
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

		    // Unlike readData, every row is added unconditionally, so a duplicate id in the table
		    // makes SortedList.Add throw, leaving only the rows read so far in the cache.
		    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		    
		    int __id = reader.GetOrdinal("id");
			int __trader_id = reader.GetOrdinal("trader_id");
			int __name = reader.GetOrdinal("name");
			int __explain = reader.GetOrdinal("explain");
			int __icon = reader.GetOrdinal("icon");
			int __hp_restore_tower = reader.GetOrdinal("hp_restore_tower");
			int __ph_atk_hero = reader.GetOrdinal("ph_atk_hero");
			int __hp_restore_army = reader.GetOrdinal("hp_restore_army");
            while (reader.Read())
            {
				int _id = reader.GetInt32(__id);
				int _trader_id = reader.GetInt32(__trader_id);
				int _name = reader.GetInt32(__name);
				int _explain = reader.GetInt32(__explain);
				string _icon = reader.GetString(__icon);
				int _hp_restore_tower = reader.GetInt32(__hp_restore_tower);
				int _ph_atk_hero = reader.GetInt32(__ph_atk_hero);
				int _hp_restore_army = reader.GetInt32(__hp_restore_army);
                
        		guard_tower_item_info_data data = new guard_tower_item_info_data(_id, _trader_id, _name, _explain, _icon, _hp_restore_tower, _ph_atk_hero, _hp_restore_army);

        		//建立主键索引
        		dataMap.Add(_id, data);
        		
       	 		// dataList gets the same object as dataMap, so the id lookup and the query scans
       	 		// return shared instances.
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
	        // Both containers are emptied together so GetDataById and the query scans agree on an
	        // empty cache.
	        dataList.Clear ();
	    }
	    
		
		/// <summary>
		/// Copies up to count items starting at the 1-based position star and stops early at the
		/// end of the list. A count of 0 or less gives an empty list, and a null input gives null.
		/// </summary>
		private static List<guard_tower_item_info_data> GetListByIndex(List<guard_tower_item_info_data> list, int star, int count)
		{
			if (null == list) return null;
			
			List<guard_tower_item_info_data> result = new List<guard_tower_item_info_data>();
			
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
		/// Field chosen by the last in-memory ordered query; it is written there and read by the
		/// comparers while Sort runs.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
		/// <summary>
		/// 数据比较升序
		/// </summary>
      	private static int AscSort(guard_tower_item_info_data one, guard_tower_item_info_data two)
      	{
      		// Reads the chosen field of both rows through reflection and calls the typed CompareTo
      		// of one's value on two's boxed value; field types other than string, float or int
      		// compare as 1.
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
      	/// Computes the ascending comparison and flips its sign. For int values 3 and 5 the
      	/// ascending result is negative, so this returns 1 and the 5 row sorts first. Equal values,
      	/// or an unsupported field type, give 0.
      	/// </summary>
      	private static int DescSort(guard_tower_item_info_data one, guard_tower_item_info_data two)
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
		/// Recognises "=", "&gt;", "&gt;=", "&lt;", "&lt;=", "&lt;&gt;" and "!="; any other
		/// operator string gives false, so such a condition never matches.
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
		/// Equality holds only when the difference is below float.Epsilon, the smallest positive
		/// float, which in practice means exactly equal values; "&lt;&gt;" and "!=" use the
		/// opposite test.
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
		/// Only equality and inequality are defined for strings, compared ordinally and
		/// case-sensitively; ordering operators return false.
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
