/*
 * Keeps an in-memory copy of the platform_info table and answers lookups and filtered, sorted or
 * paged queries from it. LoadAllData fills the shared static dataMap and dataList from a full
 * table read. Every read method works on those two collections, so LoadAllData must run first;
 * until then the queries return null and the counts return zero. Filters arrive as three parallel
 * arrays of column, operator and value, and all conditions must hold for a row to match. Ordering
 * on more than one column is handed to the database through readData, which also adds rows the
 * cache has not seen.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	public partial class platform_info
	{
		/// <summary>
		/// Table name passed to ReadFullTable when loading and to SelectWhere for multi-column
		/// ordering.
		/// </summary>
		const string tableName = "platform_info";
		
		/// <summary>
		/// Rows keyed by id. GetDataById reads it, and readData checks it so the cache keeps one
		/// object per id.
		/// </summary>
		public static SortedList<int, platform_info_data> dataMap = new SortedList<int, platform_info_data>();
		/// <summary>
		/// The same row objects in the order they were read; every filter method scans this list,
		/// so results follow load order rather than id order.
		/// </summary>
		public static List<platform_info_data> dataList = new List<platform_info_data>();
		
		public class platform_info_data
		{
			public int id;
			public int platform_id;
			public string channel_name;
			public int pay_type;
			public int act_type;
			public platform_info_data() { }
			
			public platform_info_data (int id, int platform_id, string channel_name, int pay_type, int act_type)
			{ 
				this.id = id;
				this.platform_id = platform_id;
				this.channel_name = channel_name;
				this.pay_type = pay_type;
				this.act_type = act_type;
			}
		}
		
		///<summary>
		/// 返回表中的所有数据个数
		///</summary>
		public static int GetDataCount ()
		{
		    return dataList.Count;
		}
		
		/// <summary>
		/// An unloaded cache and a filter that matches nothing both count as 0, because the null
		/// from GetDataByQuery is mapped to 0 here.
		/// </summary>
		public static int GetDataCount (string[] col, string[] op, string[] value)
		{
		    List<platform_info_data> valueList = GetDataByQuery(col, op, value);
		    if (null == valueList)
		        return 0;
		
		    return valueList.Count;
		}
		
		///<summary>
		/// 通过ID获取表中的一条数据.
		///</summary>
		public static platform_info_data GetDataById (int id)
		{
		    if (!dataMap.ContainsKey(id)) return null;
		    return dataMap[id];
		}
		
		/// <summary>
		/// Builds a new object for each row the reader returns and returns them all, and merges any
		/// id the cache lacks into dataMap and dataList.
		/// </summary>
		static List<platform_info_data> readData (SqliteDataReader reader)
		{
		    List<platform_info_data> valueList = new List<platform_info_data>();
		    int index_id = reader.GetOrdinal("id");
		    int index_platform_id = reader.GetOrdinal("platform_id");
		    int index_channel_name = reader.GetOrdinal("channel_name");
		    int index_pay_type = reader.GetOrdinal("pay_type");
		    int index_act_type = reader.GetOrdinal("act_type");
		    while (reader.Read())
		    {
		        int id_tmp = reader.GetInt32(index_id);
		        int platform_id_tmp = reader.GetInt32(index_platform_id);
		        string channel_name_tmp = reader.GetString(index_channel_name);
		        int pay_type_tmp = reader.GetInt32(index_pay_type);
		        int act_type_tmp = reader.GetInt32(index_act_type);
		
		        platform_info_data item = new platform_info_data(id_tmp, platform_id_tmp, channel_name_tmp, pay_type_tmp, act_type_tmp);
		
		        // Only the first object seen for an id enters dataMap; a later row with that id
		        // leaves the cached object unchanged.
		        if (!dataMap.ContainsKey(id_tmp))
		            dataMap.Add(id_tmp, item);
		        // Contains compares references and each item here is new, so this check uses the
		        // cached item; dataList does not gain rows whose id is already cached.
		        if (!dataList.Contains(dataMap[id_tmp]))
		            dataList.Add(dataMap[id_tmp]);
		
		        // The returned list holds the object built from this read even when the cache kept
		        // an older one, so callers see the values the database just returned.
		        valueList.Add(item);
		    }
		
		    // Closes the shared connection once the reader is drained.
		    DataBaseMgr.GetInstance().staticDBA.Close();
		    return valueList;
		}
		
		/// <summary>
		/// Returns the first row in dataList order that meets every condition, or null. col, op and
		/// value are read by the same index, so op and value need at least col.Length entries. With
		/// an empty col every row passes and the first row is returned. Example: col
		/// {"platform_id", "pay_type"}, op {"=", "&gt;"}, value {"3", "0"} gives the first row
		/// whose platform_id is 3 and whose pay_type is above 0.
		/// </summary>
		public static platform_info_data GetFirstDataByQuery (string[] col, string[] op, string[] value)
		{
		    if (null == dataList || 0 >= dataList.Count)
		        return null;
		
		    float[] dValue = new float[value.Length];
		    int[] iValue = new int[value.Length];
		
		    for (int i = 0, count = value.Length; i < count; ++i)
		    {
		        // A value that does not parse leaves 0 in its slot, so "abc" against an int column
		        // compares with 0; channel_name compares the raw string instead.
		        float.TryParse(value[i], out dValue[i]);
		        int.TryParse(value[i], out iValue[i]);
		    }
		
		    bool hasValue = true;
		    for (int j = 0, count = dataList.Count; j < count; ++j)
		    {
		        hasValue = true;
		        for (int i = 0; i < col.Length; ++i)
		        {
		            // Names that match no column reach the continue below and leave the result
		            // unchanged.
		            if ("id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].id, op[i], iValue[i]);
		            else if ("platform_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].platform_id, op[i], iValue[i]);
		           else if ("channel_name" == col[i])
		               hasValue = hasValue && StringJudge(dataList[j].channel_name, op[i], value[i]);
		            else if ("pay_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pay_type, op[i], iValue[i]);
		            else if ("act_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].act_type, op[i], iValue[i]);
		            else continue;
		
		            // Stops at the first failed condition, since no later condition can make the
		            // row match.
		            if (!hasValue)
		                break;
		        }
		        if (hasValue)
		            return dataList[j];
		    }
		    return null;
		}
		
		/// <summary>
		/// Returns every row that meets all conditions, in dataList order. An empty cache gives
		/// null, while a loaded cache with no match gives an empty list.
		/// </summary>
		public static List<platform_info_data> GetDataByQuery (string[] col, string[] op, string[] value)
		{
		    if (null == dataList || 0 >= dataList.Count)
		        return null;
		
		    float[] dValue = new float[value.Length];
		    int[] iValue = new int[value.Length];
		
		    for (int i = 0, count = value.Length; i < count; ++i)
		    {
		        float.TryParse(value[i], out dValue[i]);
		        int.TryParse(value[i], out iValue[i]);
		    }
		
		    List<platform_info_data> valueList = new List<platform_info_data>(); 
		    bool hasValue = true;
		    for (int j = 0, count = dataList.Count; j < count; ++j)
		    {
		        hasValue = true;
		        for (int i = 0; i < col.Length; ++i)
		        {
		            if ("id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].id, op[i], iValue[i]);
		            else if ("platform_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].platform_id, op[i], iValue[i]);
		           else if ("channel_name" == col[i])
		               hasValue = hasValue && StringJudge(dataList[j].channel_name, op[i], value[i]);
		            else if ("pay_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pay_type, op[i], iValue[i]);
		            else if ("act_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].act_type, op[i], iValue[i]);
		            else continue;
		
		            if (!hasValue)
		                break;
		        }
		        if (hasValue)
		            valueList.Add(dataList[j]);
		    }
		    return valueList;
		}
		
		/// <summary>
		/// With more than one order column, the database does the filtering and sorting. With one,
		/// the cached matches are sorted in memory. orderOp is read at the same positions as
		/// orderItem.
		/// </summary>
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
		    if (orderItem.Length > 1)
		    {
		        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
		        return readData(reader);
		    }
		
		    List<platform_info_data> valueList = GetDataByQuery(col, op, value);
		    if (null == valueList)
		        return null;
		
		    string strOrderItem = orderItem[0];
		    string strOrderOp = orderOp[0];
		
		    // Stores the field in the shared sortField that AscSort and DescSort read. A name that
		    // is not a public field of platform_info_data yields null, and the comparers then
		    // return 1 for every pair.
		    sortField = typeof(platform_info_data).GetField(strOrderItem);
		
		    // "asc" in any letter case sorts ascending; every other value sorts descending.
		    if ("ASC" == strOrderOp.ToUpper())
		        valueList.Sort(AscSort);
		    else
		        valueList.Sort(DescSort);
		
		    return valueList;
		}
		
		/// <summary>
		/// Pages the filtered rows. start counts from 1, so start 3 with count 2 returns the third
		/// and fourth matches.
		/// </summary>
		public static List<platform_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count)
		{
		    List<platform_info_data> valueList = GetDataByQuery(col, op, value);
		    return GetListByIndex(valueList, start, count);
		}
		
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
		    List<platform_info_data> valueList = GetDataByQuery(col, op, value, orderItem, orderOp);
		    return GetListByIndex(valueList, start, count);
		}
		
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value);
		}
		
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, start, count);
		}
		
		public static List<platform_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		///<summary>
		/// 把所有数据加载入缓存.
		///</summary>
		public static void LoadAllData ()
		{
		    // Clearing first lets a reload start fresh, since dataMap.Add throws on a key it
		    // already holds.
		    UnLoadAllData();
		
		    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		    int index_id = reader.GetOrdinal("id");
		    int index_platform_id = reader.GetOrdinal("platform_id");
		    int index_channel_name = reader.GetOrdinal("channel_name");
		    int index_pay_type = reader.GetOrdinal("pay_type");
		    int index_act_type = reader.GetOrdinal("act_type");
		    while (reader.Read())
		    {
		        int id_tmp = reader.GetInt32(index_id);
		        int platform_id_tmp = reader.GetInt32(index_platform_id);
		        string channel_name_tmp = reader.GetString(index_channel_name);
		        int pay_type_tmp = reader.GetInt32(index_pay_type);
		        int act_type_tmp = reader.GetInt32(index_act_type);
		
		        platform_info_data item = new platform_info_data(id_tmp, platform_id_tmp, channel_name_tmp, pay_type_tmp, act_type_tmp);
		
		        // Ids must be unique in the table. A repeated id makes SortedList.Add throw, which
		        // stops the load with only the earlier rows cached.
		        dataMap.Add(id_tmp, item);
		        dataList.Add(item);
		    }
		
		    DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		///<summary>
		/// 卸载掉所有缓存.
		///</summary>
		public static void UnLoadAllData ()
		{
		    dataMap.Clear();
		    dataList.Clear();
		}
	}
}
