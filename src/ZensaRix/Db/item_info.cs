/*
 * Caches the rows of the item_info SQLite table in memory and answers filtered, sorted and paged
 * lookups over that cache. LoadAllData clears both static collections and refills them from a full
 * table read, so it has to run first; until then the in-memory filters find an empty cache and
 * return null. Filtering walks dataList row by row and keeps a row only when every (column,
 * operator, value) triple holds, checked through IntJudge or StringJudge. A single sort column is
 * sorted in memory through a shared reflected field, while several sort columns are sent to the
 * database and the rows are merged into the cache by readData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Db;
using System.Reflection;
using ZensaRix.Util;
using UnityEngine;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// Static-only holder: all state lives in the static dataMap, dataList and sortField, so every
	/// caller in the process shares one cache.
	/// </summary>
	public class item_info
	{
		/// <summary>
		/// One row of the table; field names match the column names exactly, because readData,
		/// LoadAllData, the query filters and the reflection-based sort all look them up by these
		/// strings.
		/// </summary>
		public class item_info_data
		{
			/// <summary>
			/// Row key: dataMap is indexed by this value and GetDataById looks rows up by it.
			/// </summary>
			public int id;
			public int name;
			public int des;
			/// <summary>
			/// The only string column; queries on it go through StringJudge, which supports only
			/// equality and inequality.
			/// </summary>
			public string icon;
			public int type;
			public int sub_type;
			public int quality;
			public int use_level;
			public int use_item;
			public int use_num;
			public int max;
			public int stackable;
			public int buy_type;
			public int buy_num;
			public int sell_type;
			public int sell_num;
			public int reward;
			public int batch;
			public int space;
			public int item1;
			public int num1;
			public int item2;
			public int num2;
			public int item3;
			public int num3;
			public int item4;
			public int num4;
			public int loot_info;
			public int detail_type;
			public int available;
			/// <summary>
			/// Leaves every int at 0 and icon at null.
			/// </summary>
			public item_info_data()
			{
			}

			/// <summary>
			/// Parameters follow the column order used by readData and LoadAllData; both pass them
			/// positionally, so a reordering here must be mirrored in both call sites.
			/// </summary>
			public item_info_data(
			int id,
			int name,
			int des,
			string icon,
			int type,
			int sub_type,
			int quality,
			int use_level,
			int use_item,
			int use_num,
			int max,
			int stackable,
			int buy_type,
			int buy_num,
			int sell_type,
			int sell_num,
			int reward,
			int batch,
			int space,
			int item1,
			int num1,
			int item2,
			int num2,
			int item3,
			int num3,
			int item4,
			int num4,
			int loot_info,
			int detail_type,
			int available			)
			{
				this.id = id;
				this.name = name;
				this.des = des;
				this.icon = icon;
				this.type = type;
				this.sub_type = sub_type;
				this.quality = quality;
				this.use_level = use_level;
				this.use_item = use_item;
				this.use_num = use_num;
				this.max = max;
				this.stackable = stackable;
				this.buy_type = buy_type;
				this.buy_num = buy_num;
				this.sell_type = sell_type;
				this.sell_num = sell_num;
				this.reward = reward;
				this.batch = batch;
				this.space = space;
				this.item1 = item1;
				this.num1 = num1;
				this.item2 = item2;
				this.num2 = num2;
				this.item3 = item3;
				this.num3 = num3;
				this.item4 = item4;
				this.num4 = num4;
				this.loot_info = loot_info;
				this.detail_type = detail_type;
				this.available = available;
			}
		}

		/// <summary>
		/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the
		/// database-ordered query.
		/// </summary>
		private const string tableName = "item_info";
		
		/// <summary>
		/// Cache keyed by id; SortedList keeps keys in ascending order and throws on Add with an
		/// existing key, which LoadAllData relies on not happening.
		/// </summary>
		public static SortedList<int, item_info_data> dataMap = new SortedList<int, item_info_data>();

		/// <summary>
		/// Same rows as dataMap but in the order the database returned them; all in-memory filters
		/// scan this list, so its order decides which row GetFirstDataByQuery finds and the
		/// unsorted order of query results.
		/// </summary>
		public static List<item_info_data> dataList = new List<item_info_data>();
		
		/// <summary>
		/// Field to sort on, set by the ordered GetDataByQuery right before List.Sort and read by
		/// AscSort and DescSort, so it holds whatever column the latest in-memory sort chose.
		/// </summary>
		static FieldInfo sortField;
		
		/// <summary>
		/// Counts the cached rows; 0 until LoadAllData has run.
		/// </summary>
		public static int GetDataCount()
		{
			return dataList.Count;
		}
	
		/// <summary>
		/// Counts matching rows by running the full in-memory filter; an empty cache makes
		/// GetDataByQuery return null, which is reported here as 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<item_info_data> datas = GetDataByQuery(col, op, value);
			if(datas == null)
			{
			    return 0;
			}
			return datas.Count;	
		}

		/// <summary>
		/// Returns null for an unknown id or an empty cache rather than throwing, as the indexer
		/// would.
		/// </summary>
		public static item_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id))
			{
			    return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Turns the rows of an already executed reader into new instances, for the
		/// database-ordered query; it returns every row in reader order but adds to the cache only
		/// ids not yet present.
		/// </summary>
		private static List<item_info_data> readData(SqliteDataReader reader)
		{
			List<item_info_data> vs = new List<item_info_data>();
			
			// Column positions are resolved once before the loop, so the per-row reads work by
			// index; a column missing from the result set makes GetOrdinal fail before any row is
			// read.
			int column_id = reader.GetOrdinal("id");
			int column_name = reader.GetOrdinal("name");
			int column_des = reader.GetOrdinal("des");
			int column_icon = reader.GetOrdinal("icon");
			int column_type = reader.GetOrdinal("type");
			int column_sub_type = reader.GetOrdinal("sub_type");
			int column_quality = reader.GetOrdinal("quality");
			int column_use_level = reader.GetOrdinal("use_level");
			int column_use_item = reader.GetOrdinal("use_item");
			int column_use_num = reader.GetOrdinal("use_num");
			int column_max = reader.GetOrdinal("max");
			int column_stackable = reader.GetOrdinal("stackable");
			int column_buy_type = reader.GetOrdinal("buy_type");
			int column_buy_num = reader.GetOrdinal("buy_num");
			int column_sell_type = reader.GetOrdinal("sell_type");
			int column_sell_num = reader.GetOrdinal("sell_num");
			int column_reward = reader.GetOrdinal("reward");
			int column_batch = reader.GetOrdinal("batch");
			int column_space = reader.GetOrdinal("space");
			int column_item1 = reader.GetOrdinal("item1");
			int column_num1 = reader.GetOrdinal("num1");
			int column_item2 = reader.GetOrdinal("item2");
			int column_num2 = reader.GetOrdinal("num2");
			int column_item3 = reader.GetOrdinal("item3");
			int column_num3 = reader.GetOrdinal("num3");
			int column_item4 = reader.GetOrdinal("item4");
			int column_num4 = reader.GetOrdinal("num4");
			int column_loot_info = reader.GetOrdinal("loot_info");
			int column_detail_type = reader.GetOrdinal("detail_type");
			int column_available = reader.GetOrdinal("available");
			
			while (reader.Read())
			{
				int id = reader.GetInt32(column_id);
				int name = reader.GetInt32(column_name);
				int des = reader.GetInt32(column_des);
				// GetString is used only for icon; all other columns are read as 32-bit integers,
				// so the table must store them as integers.
				string icon = reader.GetString(column_icon);
				int type = reader.GetInt32(column_type);
				int sub_type = reader.GetInt32(column_sub_type);
				int quality = reader.GetInt32(column_quality);
				int use_level = reader.GetInt32(column_use_level);
				int use_item = reader.GetInt32(column_use_item);
				int use_num = reader.GetInt32(column_use_num);
				int max = reader.GetInt32(column_max);
				int stackable = reader.GetInt32(column_stackable);
				int buy_type = reader.GetInt32(column_buy_type);
				int buy_num = reader.GetInt32(column_buy_num);
				int sell_type = reader.GetInt32(column_sell_type);
				int sell_num = reader.GetInt32(column_sell_num);
				int reward = reader.GetInt32(column_reward);
				int batch = reader.GetInt32(column_batch);
				int space = reader.GetInt32(column_space);
				int item1 = reader.GetInt32(column_item1);
				int num1 = reader.GetInt32(column_num1);
				int item2 = reader.GetInt32(column_item2);
				int num2 = reader.GetInt32(column_num2);
				int item3 = reader.GetInt32(column_item3);
				int num3 = reader.GetInt32(column_num3);
				int item4 = reader.GetInt32(column_item4);
				int num4 = reader.GetInt32(column_num4);
				int loot_info = reader.GetInt32(column_loot_info);
				int detail_type = reader.GetInt32(column_detail_type);
				int available = reader.GetInt32(column_available);
				
				item_info_data instance = new item_info_data(id,name,des,icon,type,sub_type,quality,use_level,use_item,use_num,max,stackable,buy_type,buy_num,sell_type,sell_num,reward,batch,space,item1,num1,item2,num2,item3,num3,item4,num4,loot_info,detail_type,available);
				// An id already cached keeps its old instance; the fresh one is not written back,
				// so the cache can differ from what this call returns.
				if(!dataMap.ContainsKey(id))
				{
				    dataMap.Add(id, instance);
				}
				// The class does not override Equals, so this compares references; it checks the
				// instance cached under this id, not the one created just above.
				if(!dataList.Contains(dataMap[id]))
				{
				    dataList.Add(dataMap[id]);
				}
				// The returned list holds the instances built here, in database order, even when
				// the cache kept an older instance for the same id.
				vs.Add(instance);
			}
			
			// Closes the shared database access object once the reader is drained; the next
			// database call goes through the same object.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return vs;
		}

		/// <summary>
		/// Same matching as GetDataByQuery, but stops at the first row of dataList that passes
		/// every condition; null means either an empty cache or no match.
		/// </summary>
		public static item_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
		    if(dataList == null || dataList.Count <= 0)
		    {
		        return null;
		    }
		    
		    // Every value is parsed up front; a value that is not an integer leaves 0 in ivalue,
		    // so a condition like ("quality", "=", "abc") compares against 0 rather than failing.
		    float[] fvalue = new float[value.Length];
		    int[] ivalue = new int[value.Length];
		    
		    // col, op and value are read by the same index j, so op and value need at least as
		    // many entries as col or the loop below throws.
		    for(int i = 0, count = value.Length; i < count; i++)
		    {
		        float.TryParse(value[i], out fvalue[i]);
		        int.TryParse(value[i], out ivalue[i]);
		    }
		    
		    bool isFit = true;
		    
		    for(int i = 0, count = dataList.Count; i < count; i++)
		    {
		        // A row starts as a match and each condition can only clear the flag; a column
		        // name matched by none of the branches leaves it unchanged and so restricts
		        // nothing, and an empty col array lets the first cached row match.
		        isFit = true;
		        for(int j = 0; j < col.Length; j++)
		        {
		            string colStr = col[j];
		            if("id" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].id, op[j], ivalue[j]);
		                
		            }
		            else if("name" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].name, op[j], ivalue[j]);
		                
		            }
		            else if("des" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].des, op[j], ivalue[j]);
		                
		            }
		            else if("icon" == colStr)
		            {
		                // icon is compared as text with the raw value string, not the parsed
		                // number.
		                isFit = isFit && StringJudge(dataList[i].icon, op[j], value[j]);
		                
		            }
		            else if("type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].type, op[j], ivalue[j]);
		                
		            }
		            else if("sub_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sub_type, op[j], ivalue[j]);
		                
		            }
		            else if("quality" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].quality, op[j], ivalue[j]);
		                
		            }
		            else if("use_level" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_level, op[j], ivalue[j]);
		                
		            }
		            else if("use_item" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_item, op[j], ivalue[j]);
		                
		            }
		            else if("use_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_num, op[j], ivalue[j]);
		                
		            }
		            else if("max" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].max, op[j], ivalue[j]);
		                
		            }
		            else if("stackable" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].stackable, op[j], ivalue[j]);
		                
		            }
		            else if("buy_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].buy_type, op[j], ivalue[j]);
		                
		            }
		            else if("buy_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].buy_num, op[j], ivalue[j]);
		                
		            }
		            else if("sell_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sell_type, op[j], ivalue[j]);
		                
		            }
		            else if("sell_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sell_num, op[j], ivalue[j]);
		                
		            }
		            else if("reward" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].reward, op[j], ivalue[j]);
		                
		            }
		            else if("batch" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].batch, op[j], ivalue[j]);
		                
		            }
		            else if("space" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].space, op[j], ivalue[j]);
		                
		            }
		            else if("item1" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item1, op[j], ivalue[j]);
		                
		            }
		            else if("num1" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num1, op[j], ivalue[j]);
		                
		            }
		            else if("item2" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item2, op[j], ivalue[j]);
		                
		            }
		            else if("num2" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num2, op[j], ivalue[j]);
		                
		            }
		            else if("item3" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item3, op[j], ivalue[j]);
		                
		            }
		            else if("num3" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num3, op[j], ivalue[j]);
		                
		            }
		            else if("item4" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item4, op[j], ivalue[j]);
		                
		            }
		            else if("num4" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num4, op[j], ivalue[j]);
		                
		            }
		            else if("loot_info" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].loot_info, op[j], ivalue[j]);
		                
		            }
		            else if("detail_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].detail_type, op[j], ivalue[j]);
		                
		            }
		            else if("available" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].available, op[j], ivalue[j]);
		                
		            }
		            // Skips the remaining conditions for this row as soon as one fails.
		            if(!isFit)
		            {
		                break;
		            }
		        }
		        if(isFit)
		        {
		            return dataList[i];
		        }
		    }
		    
		    return null;
		}

		/// <summary>
		/// Filters the whole cache and returns every matching row in dataList order; returns an
		/// empty list when nothing matches, but null when the cache itself is empty.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
		    if(dataList == null || dataList.Count <= 0)
		    {
		        return null;
		    }
		    
		    // Values are parsed the same way as in GetFirstDataByQuery: text that is not an
		    // integer turns into 0 for the int comparisons.
		    float[] fvalue = new float[value.Length];
		    int[] ivalue = new int[value.Length];
		    
		    for(int i = 0, count = value.Length; i < count; i++)
		    {
		        float.TryParse(value[i], out fvalue[i]);
		        int.TryParse(value[i], out ivalue[i]);
		    }
		    
		    List<item_info_data> tempdatas = new List<item_info_data>();
		    bool isFit = true;
		    
		    for(int i = 0, count = dataList.Count; i < count; i++)
		    {
		        isFit = true;
		        for(int j = 0; j < col.Length; j++)
		        {
		            string colStr = col[j];
		            if("id" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].id, op[j], ivalue[j]);
		                
		            }
		            else if("name" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].name, op[j], ivalue[j]);
		                
		            }
		            else if("des" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].des, op[j], ivalue[j]);
		                
		            }
		            else if("icon" == colStr)
		            {
		                isFit = isFit && StringJudge(dataList[i].icon, op[j], value[j]);
		                
		            }
		            else if("type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].type, op[j], ivalue[j]);
		                
		            }
		            else if("sub_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sub_type, op[j], ivalue[j]);
		                
		            }
		            else if("quality" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].quality, op[j], ivalue[j]);
		                
		            }
		            else if("use_level" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_level, op[j], ivalue[j]);
		                
		            }
		            else if("use_item" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_item, op[j], ivalue[j]);
		                
		            }
		            else if("use_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].use_num, op[j], ivalue[j]);
		                
		            }
		            else if("max" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].max, op[j], ivalue[j]);
		                
		            }
		            else if("stackable" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].stackable, op[j], ivalue[j]);
		                
		            }
		            else if("buy_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].buy_type, op[j], ivalue[j]);
		                
		            }
		            else if("buy_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].buy_num, op[j], ivalue[j]);
		                
		            }
		            else if("sell_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sell_type, op[j], ivalue[j]);
		                
		            }
		            else if("sell_num" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].sell_num, op[j], ivalue[j]);
		                
		            }
		            else if("reward" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].reward, op[j], ivalue[j]);
		                
		            }
		            else if("batch" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].batch, op[j], ivalue[j]);
		                
		            }
		            else if("space" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].space, op[j], ivalue[j]);
		                
		            }
		            else if("item1" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item1, op[j], ivalue[j]);
		                
		            }
		            else if("num1" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num1, op[j], ivalue[j]);
		                
		            }
		            else if("item2" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item2, op[j], ivalue[j]);
		                
		            }
		            else if("num2" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num2, op[j], ivalue[j]);
		                
		            }
		            else if("item3" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item3, op[j], ivalue[j]);
		                
		            }
		            else if("num3" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num3, op[j], ivalue[j]);
		                
		            }
		            else if("item4" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].item4, op[j], ivalue[j]);
		                
		            }
		            else if("num4" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].num4, op[j], ivalue[j]);
		                
		            }
		            else if("loot_info" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].loot_info, op[j], ivalue[j]);
		                
		            }
		            else if("detail_type" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].detail_type, op[j], ivalue[j]);
		                
		            }
		            else if("available" == colStr)
		            {
		                isFit = isFit && IntJudge(dataList[i].available, op[j], ivalue[j]);
		                
		            }
		            if(!isFit)
		            {
		                break;
		            }
		        }
		        // Rows are added as the cached instances themselves, so changing a returned row
		        // changes the cache.
		        if(isFit)
		        {
		            tempdatas.Add(dataList[i]);
		        }
		    }
		    
		    return tempdatas;
		}

		/// <summary>
		/// With two or more sort columns the query is run in the database and read back through
		/// readData; with one it filters the cache and sorts in memory. orderItem must have at
		/// least one entry, since orderItem[0] is read on the in-memory path.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
		    SqliteDataReader reader;
			if(orderItem.Length > 1)
			{
				// This path reads the database directly, so it works even before LoadAllData, and
				// readData then adds any new ids to the cache.
				reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			List<item_info_data> tempdatas = GetDataByQuery(col, op, value);
			if(tempdatas == null)
			{
			    return null;
			}
			
			string column = orderItem[0];
			string order = orderOp[0];
			// GetField finds a public field by exact, case-sensitive name, such as "quality"; a
			// name that matches no field leaves sortField null, and both comparators then return 1
			// for every pair.
			sortField = typeof(item_info_data).GetField(column);
			// Only "ASC" in any letter case sorts ascending; any other text, including "DESC" or
			// an empty string, sorts descending.
			if("ASC" == order.ToUpper())
			{
			    tempdatas.Sort(AscSort);
			}
			else
			{
			    tempdatas.Sort(DescSort);
			}
			
			return tempdatas;
		}

        //分页
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
		    // Paging is applied after filtering: start is 1-based, so start 11 with count 10
		    // returns matches 11 to 20.
		    return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
		    // Sorts first and then takes the page, so a page holds the requested slice of the
		    // sorted result.
		    return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			// Passes on only the filter arrays; the dictionary is not forwarded.
			return GetDataByQuery(col, op, value);
		}

		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			// Passes on the filter and order arrays; the dictionary is not forwarded.
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			// Passes on the filter and paging arguments; the dictionary is not forwarded.
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			// Passes on every argument except the dictionary.
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		// 加载数据
		public static void LoadAllData()
		{
			// Clearing first makes a reload replace the cache instead of adding to it; without it,
			// dataMap.Add would throw on the first id already loaded.
			UnLoadAllData();

			// Reads every row of the table; the rows are added to both collections in the order
			// the reader returns them.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
			int column_id = reader.GetOrdinal("id");
			int column_name = reader.GetOrdinal("name");
			int column_des = reader.GetOrdinal("des");
			int column_icon = reader.GetOrdinal("icon");
			int column_type = reader.GetOrdinal("type");
			int column_sub_type = reader.GetOrdinal("sub_type");
			int column_quality = reader.GetOrdinal("quality");
			int column_use_level = reader.GetOrdinal("use_level");
			int column_use_item = reader.GetOrdinal("use_item");
			int column_use_num = reader.GetOrdinal("use_num");
			int column_max = reader.GetOrdinal("max");
			int column_stackable = reader.GetOrdinal("stackable");
			int column_buy_type = reader.GetOrdinal("buy_type");
			int column_buy_num = reader.GetOrdinal("buy_num");
			int column_sell_type = reader.GetOrdinal("sell_type");
			int column_sell_num = reader.GetOrdinal("sell_num");
			int column_reward = reader.GetOrdinal("reward");
			int column_batch = reader.GetOrdinal("batch");
			int column_space = reader.GetOrdinal("space");
			int column_item1 = reader.GetOrdinal("item1");
			int column_num1 = reader.GetOrdinal("num1");
			int column_item2 = reader.GetOrdinal("item2");
			int column_num2 = reader.GetOrdinal("num2");
			int column_item3 = reader.GetOrdinal("item3");
			int column_num3 = reader.GetOrdinal("num3");
			int column_item4 = reader.GetOrdinal("item4");
			int column_num4 = reader.GetOrdinal("num4");
			int column_loot_info = reader.GetOrdinal("loot_info");
			int column_detail_type = reader.GetOrdinal("detail_type");
			int column_available = reader.GetOrdinal("available");
			
			while (reader.Read())
			{
				int id = reader.GetInt32(column_id);
				int name = reader.GetInt32(column_name);
				int des = reader.GetInt32(column_des);
				string icon = reader.GetString(column_icon);
				int type = reader.GetInt32(column_type);
				int sub_type = reader.GetInt32(column_sub_type);
				int quality = reader.GetInt32(column_quality);
				int use_level = reader.GetInt32(column_use_level);
				int use_item = reader.GetInt32(column_use_item);
				int use_num = reader.GetInt32(column_use_num);
				int max = reader.GetInt32(column_max);
				int stackable = reader.GetInt32(column_stackable);
				int buy_type = reader.GetInt32(column_buy_type);
				int buy_num = reader.GetInt32(column_buy_num);
				int sell_type = reader.GetInt32(column_sell_type);
				int sell_num = reader.GetInt32(column_sell_num);
				int reward = reader.GetInt32(column_reward);
				int batch = reader.GetInt32(column_batch);
				int space = reader.GetInt32(column_space);
				int item1 = reader.GetInt32(column_item1);
				int num1 = reader.GetInt32(column_num1);
				int item2 = reader.GetInt32(column_item2);
				int num2 = reader.GetInt32(column_num2);
				int item3 = reader.GetInt32(column_item3);
				int num3 = reader.GetInt32(column_num3);
				int item4 = reader.GetInt32(column_item4);
				int num4 = reader.GetInt32(column_num4);
				int loot_info = reader.GetInt32(column_loot_info);
				int detail_type = reader.GetInt32(column_detail_type);
				int available = reader.GetInt32(column_available);
				
				item_info_data instance = new item_info_data(id,name,des,icon,type,sub_type,quality,use_level,use_item,use_num,max,stackable,buy_type,buy_num,sell_type,sell_num,reward,batch,space,item1,num1,item2,num2,item3,num3,item4,num4,loot_info,detail_type,available);
				// Add throws ArgumentException if the table holds the same id twice, which stops
				// the load with the rows read so far left in the cache.
				dataMap.Add(id, instance);
				dataList.Add(instance);
			}
			
			// Closes the shared connection only after the loop; an exception above leaves it open.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		//卸载数据
		public static void UnLoadAllData()
		{
			// Both collections are cleared together so that dataMap and dataList always hold the
			// same rows.
			dataMap.Clear();
			dataList.Clear();
		}

		//分页查询
		private static List<item_info_data> GetListByIndex(List<item_info_data> list, int star, int count)
		{
		    if(list == null)
		    {
		        return null;
		    }
			List<item_info_data> tempList = new List<item_info_data>();
			int index = 0;
			// Converts the 1-based start to a list index: star 1 maps to index 0. A star of 0 or
			// below gives a negative index, which throws on the first read.
			int startIndex = star - 1;
			
			// A count of 0 or less returns an empty list without reading anything.
			while(index < count)
			{
				// Running past the end ends the page early: on a 15-row list, star 11 and count 10
				// return the 5 rows at indices 10 to 14.
				if(list.Count <= startIndex)
				{
					return tempList;
				}
				
				tempList.Add(list[startIndex]);
				index++;
				startIndex++;
			}

			return tempList;
		}

		//查询排序
		private static int AscSort(item_info_data one, item_info_data two)
		{
		    if(sortField == null)
		    {
		        return 1;
		    }
		    object oneValue = sortField.GetValue(one);
	        if(sortField.FieldType == typeof(string))
	        {
	            // For icon this is a culture-aware string comparison of the two values.
	            return oneValue.ToString().CompareTo(sortField.GetValue(two));
	        }
	        else if(sortField.FieldType == typeof(float))
	        {
	            return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
	        }
	        else if(sortField.FieldType == typeof(int))
	        {
	            // Compares the unboxed int from the first row with the boxed int from the second,
	            // for example quality 3 against 5 gives a negative result and puts 3 first.
	            return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
	        }

	        // Any field type other than string, float or int ends here with 1.
	        return 1;
		}

		//查询排序
		private static int DescSort(item_info_data one, item_info_data two)
		{
		    if(sortField == null)
		    {
		        return 1;
		    }
		    // Stays 0 for a field type none of the branches handles, so such rows compare as
		    // equal.
		    int value=0;
	        object oneValue = sortField.GetValue(one);
	        if(sortField.FieldType == typeof(string))
	        {
	            value = oneValue.ToString().CompareTo(sortField.GetValue(two));
	        }
	        else if(sortField.FieldType == typeof(float))
	        {
	            value = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
	        }
	        else if(sortField.FieldType == typeof(int))
	        {
	            value = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
	        }
	        
	        // Flipping the sign reverses the order: quality 3 against 5 gives a negative value,
	        // which becomes 1, so 5 comes before 3.
	        if(value > 0)
	        {
	            return -1;
	        }
	        else if(value < 0)
	        {
	            return 1;
	        }
	        
	        return 0;
		}
		
		//查询int条件判断
		private static bool IntJudge(int value, string op, int parvalue)
		{
		    bool result = false;
		    if("=" == op)
		    {
		        result = (value == parvalue);
		    }
		    else if(">" == op)
		    {
		        result = (value > parvalue);
		    }
		    else if(">=" == op)
		    {
		        result = (value >= parvalue);
		    }
		    else if("<" == op)
		    {
		        result = (value < parvalue);
		    }
		    else if("<=" == op)
		    {
		        result = (value <= parvalue);
		    }
		    else if("<>" == op || "!=" == op)
		    {
		        // Both "<>" and "!=" mean not equal.
		        result = (value != parvalue);
		    }
		    return result;
		}
		
		//查询float条件判断
		private static bool FloatJudge(float value, string op, float parvalue)
		{
		    bool result = false;
		    if("=" == op)
		    {
		        // float.Epsilon is the smallest positive float, so a difference below it is only
		        // possible when the values are equal; this is an exact equality test.
		        result = (Math.Abs(value - parvalue) < float.Epsilon);
		    }
		    else if(">" == op)
		    {
		        result = (value > parvalue);
		    }
		    else if(">=" == op)
		    {
		        result = (value >= parvalue);
		    }
		    else if("<" == op)
		    {
		        result = (value < parvalue);
		    }
		    else if("<=" == op)
		    {
		        result = (value <= parvalue);
		    }
		    else if("<>" == op || "!=" == op)
		    {
		        // True for any nonzero difference between the values.
		        result = (Math.Abs(value - parvalue) > float.Epsilon);
		    }
		    return result;
		}
		
		//查询string条件判断
		private static bool StringJudge(string value, string op, string parvalue)
		{
		    bool result = false;
		    if("=" == op)
		    {
		        // The == operator on strings compares content with ordinal, case-sensitive rules.
		        result = (value == parvalue);
		    }
		    else if("<>" == op || "!=" == op)
		    {
		        result = (value != parvalue);
		    }
		    return result;
		}
	}
}
