/*
 * Caches the pve_form_info table in memory and serves id lookups, filtered counts, and filtered,
 * sorted or paged row lists from it. LoadAllData clears and refills the static dataMap and
 * dataList from a full table read and must run before any query, because the filter methods return
 * null on an empty cache. A filter is three parallel arrays (column names, operators, values)
 * whose conditions must all hold. Sorting on a single column happens in memory through the shared
 * sortField. Sorting on several columns is sent to the database, and readData merges the rows it
 * returns into the cache.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	public partial class pve_form_info
	{
		/// <summary>
		/// Name given to ReadFullTable in LoadAllData and to SelectWhere for multi-column ordering.
		/// </summary>
		const string tableName = "pve_form_info";
		
		/// <summary>
		/// Rows keyed by id and kept in id order. GetDataById reads from it, and readData uses it
		/// to decide whether a row is already cached.
		/// </summary>
		public static SortedList<int, pve_form_info_data> dataMap = new SortedList<int, pve_form_info_data>();
		/// <summary>
		/// The cached row objects in read order, shared with dataMap. Every filter method walks
		/// this list, so results come back in load order, with rows merged by readData at the end.
		/// </summary>
		public static List<pve_form_info_data> dataList = new List<pve_form_info_data>();
		
		/// <summary>
		/// One table row with one int field per column. The public field names match the column
		/// names, and single-column sorting finds a field by that name through reflection.
		/// </summary>
		public class pve_form_info_data
		{
			public int id;
			public int level_id;
			public int hero_id;
			public int card_id;
			public int suits;
			public int num;
			public int level;
			public int quality;
			public int grade;
			public int star;
			public int show_type;
			public int status;
			public int wave;
			public int skill_order;
			public int pos_x;
			public int pos_z;
			public pve_form_info_data() { }
			
			public pve_form_info_data (int id, int level_id, int hero_id, int card_id, int suits, int num, int level, int quality, int grade, int star, int show_type, int status, int wave, int skill_order, int pos_x, int pos_z)
			{ 
				this.id = id;
				this.level_id = level_id;
				this.hero_id = hero_id;
				this.card_id = card_id;
				this.suits = suits;
				this.num = num;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.show_type = show_type;
				this.status = status;
				this.wave = wave;
				this.skill_order = skill_order;
				this.pos_x = pos_x;
				this.pos_z = pos_z;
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
		/// Counts rows that meet every condition. The null that GetDataByQuery returns for an empty
		/// cache is mapped to 0 here, the same as a filter with no matches.
		/// </summary>
		public static int GetDataCount (string[] col, string[] op, string[] value)
		{
		    List<pve_form_info_data> valueList = GetDataByQuery(col, op, value);
		    if (null == valueList)
		        return 0;
		
		    return valueList.Count;
		}
		
		///<summary>
		/// 通过ID获取表中的一条数据.
		///</summary>
		public static pve_form_info_data GetDataById (int id)
		{
		    // Looks the id up in dataMap; a missing id returns null.
		    if (!dataMap.ContainsKey(id)) return null;
		    return dataMap[id];
		}
		
		/// <summary>
		/// Reads every remaining row from the reader into new objects and returns them. It also
		/// adds to the cache any row whose id is not cached yet, then closes the shared connection.
		/// </summary>
		static List<pve_form_info_data> readData (SqliteDataReader reader)
		{
		    List<pve_form_info_data> valueList = new List<pve_form_info_data>();
		    int index_id = reader.GetOrdinal("id");
		    int index_level_id = reader.GetOrdinal("level_id");
		    int index_hero_id = reader.GetOrdinal("hero_id");
		    int index_card_id = reader.GetOrdinal("card_id");
		    int index_suits = reader.GetOrdinal("suits");
		    int index_num = reader.GetOrdinal("num");
		    int index_level = reader.GetOrdinal("level");
		    int index_quality = reader.GetOrdinal("quality");
		    int index_grade = reader.GetOrdinal("grade");
		    int index_star = reader.GetOrdinal("star");
		    int index_show_type = reader.GetOrdinal("show_type");
		    int index_status = reader.GetOrdinal("status");
		    int index_wave = reader.GetOrdinal("wave");
		    int index_skill_order = reader.GetOrdinal("skill_order");
		    int index_pos_x = reader.GetOrdinal("pos_x");
		    int index_pos_z = reader.GetOrdinal("pos_z");
		    while (reader.Read())
		    {
		        int id_tmp = reader.GetInt32(index_id);
		        int level_id_tmp = reader.GetInt32(index_level_id);
		        int hero_id_tmp = reader.GetInt32(index_hero_id);
		        int card_id_tmp = reader.GetInt32(index_card_id);
		        int suits_tmp = reader.GetInt32(index_suits);
		        int num_tmp = reader.GetInt32(index_num);
		        int level_tmp = reader.GetInt32(index_level);
		        int quality_tmp = reader.GetInt32(index_quality);
		        int grade_tmp = reader.GetInt32(index_grade);
		        int star_tmp = reader.GetInt32(index_star);
		        int show_type_tmp = reader.GetInt32(index_show_type);
		        int status_tmp = reader.GetInt32(index_status);
		        int wave_tmp = reader.GetInt32(index_wave);
		        int skill_order_tmp = reader.GetInt32(index_skill_order);
		        int pos_x_tmp = reader.GetInt32(index_pos_x);
		        int pos_z_tmp = reader.GetInt32(index_pos_z);
		
		        pve_form_info_data item = new pve_form_info_data(id_tmp, level_id_tmp, hero_id_tmp, card_id_tmp, suits_tmp, num_tmp, level_tmp, quality_tmp, grade_tmp, star_tmp, show_type_tmp, status_tmp, wave_tmp, skill_order_tmp, pos_x_tmp, pos_z_tmp);
		
		        // If dataMap already has this id, the cached object stays and the new one is not
		        // added to the cache.
		        if (!dataMap.ContainsKey(id_tmp))
		            dataMap.Add(id_tmp, item);
		        // Contains compares references and each item here is new, so this check uses the
		        // cached item; dataList does not gain rows whose id is already cached.
		        if (!dataList.Contains(dataMap[id_tmp]))
		            dataList.Add(dataMap[id_tmp]);
		
		        // The caller gets the freshly read object for every row, including rows whose id
		        // was already cached with older values.
		        valueList.Add(item);
		    }
		
		    // The reader has been read to its end before the connection is closed.
		    DataBaseMgr.GetInstance().staticDBA.Close();
		    return valueList;
		}
		
		/// <summary>
		/// Returns the first row in dataList order that passes every condition, or null. op and
		/// value are indexed alongside col, so each needs at least col.Length entries, and an empty
		/// col lets the first row pass. Example: col {"level_id", "wave"}, op {"=", "&lt;="}, value
		/// {"7", "2"} returns the first cached row with level_id 7 and wave at most 2.
		/// </summary>
		public static pve_form_info_data GetFirstDataByQuery (string[] col, string[] op, string[] value)
		{
		    if (null == dataList || 0 >= dataList.Count)
		        return null;
		
		    float[] dValue = new float[value.Length];
		    int[] iValue = new int[value.Length];
		
		    for (int i = 0, count = value.Length; i < count; ++i)
		    {
		        // Each value is parsed once, before the scan. A failed int parse leaves 0, so "x"
		        // or "1.5" compares as 0 against an int column.
		        float.TryParse(value[i], out dValue[i]);
		        int.TryParse(value[i], out iValue[i]);
		    }
		
		    bool hasValue = true;
		    for (int j = 0, count = dataList.Count; j < count; ++j)
		    {
		        hasValue = true;
		        for (int i = 0; i < col.Length; ++i)
		        {
		            // Every column of this row type is int, so each condition goes through
		            // IntJudge with the parsed value.
		            if ("id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].id, op[i], iValue[i]);
		            else if ("level_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].level_id, op[i], iValue[i]);
		            else if ("hero_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].hero_id, op[i], iValue[i]);
		            else if ("card_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].card_id, op[i], iValue[i]);
		            else if ("suits" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].suits, op[i], iValue[i]);
		            else if ("num" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].num, op[i], iValue[i]);
		            else if ("level" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].level, op[i], iValue[i]);
		            else if ("quality" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].quality, op[i], iValue[i]);
		            else if ("grade" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].grade, op[i], iValue[i]);
		            else if ("star" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].star, op[i], iValue[i]);
		            else if ("show_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].show_type, op[i], iValue[i]);
		            else if ("status" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].status, op[i], iValue[i]);
		            else if ("wave" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].wave, op[i], iValue[i]);
		            else if ("skill_order" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].skill_order, op[i], iValue[i]);
		            else if ("pos_x" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pos_x, op[i], iValue[i]);
		            else if ("pos_z" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pos_z, op[i], iValue[i]);
		            else continue;
		
		            // A failed condition ends the checks for this row, since no later condition
		            // can make it match.
		            if (!hasValue)
		                break;
		        }
		        // Still true when every column name was unknown, because those names only continue
		        // and never set hasValue to false.
		        if (hasValue)
		            return dataList[j];
		    }
		    return null;
		}
		
		/// <summary>
		/// Collects every row that passes all conditions, in dataList order. It returns null only
		/// when the cache is empty; a loaded cache with no match gives an empty list.
		/// </summary>
		public static List<pve_form_info_data> GetDataByQuery (string[] col, string[] op, string[] value)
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
		
		    // A fresh list is built for each call, so callers may change it without touching
		    // dataList.
		    List<pve_form_info_data> valueList = new List<pve_form_info_data>(); 
		    bool hasValue = true;
		    for (int j = 0, count = dataList.Count; j < count; ++j)
		    {
		        hasValue = true;
		        for (int i = 0; i < col.Length; ++i)
		        {
		            if ("id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].id, op[i], iValue[i]);
		            else if ("level_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].level_id, op[i], iValue[i]);
		            else if ("hero_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].hero_id, op[i], iValue[i]);
		            else if ("card_id" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].card_id, op[i], iValue[i]);
		            else if ("suits" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].suits, op[i], iValue[i]);
		            else if ("num" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].num, op[i], iValue[i]);
		            else if ("level" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].level, op[i], iValue[i]);
		            else if ("quality" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].quality, op[i], iValue[i]);
		            else if ("grade" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].grade, op[i], iValue[i]);
		            else if ("star" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].star, op[i], iValue[i]);
		            else if ("show_type" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].show_type, op[i], iValue[i]);
		            else if ("status" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].status, op[i], iValue[i]);
		            else if ("wave" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].wave, op[i], iValue[i]);
		            else if ("skill_order" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].skill_order, op[i], iValue[i]);
		            else if ("pos_x" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pos_x, op[i], iValue[i]);
		            else if ("pos_z" == col[i])
		                hasValue = hasValue && IntJudge(dataList[j].pos_z, op[i], iValue[i]);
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
		/// Picks the ordering path from the number of order columns. More than one sends the full
		/// query to the database. One filters the cache, then sorts by that field using orderOp[0].
		/// </summary>
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
		    if (orderItem.Length > 1)
		    {
		        // The database applies both the filter and the ordering. readData returns its rows
		        // as new objects and caches any id not seen before.
		        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
		        return readData(reader);
		    }
		
		    List<pve_form_info_data> valueList = GetDataByQuery(col, op, value);
		    if (null == valueList)
		        return null;
		
		    // Only the first order column and direction are used on this path.
		    string strOrderItem = orderItem[0];
		    string strOrderOp = orderOp[0];
		
		    // Sets the shared sortField read by AscSort and DescSort. If the name is not a public
		    // field, GetField returns null and each comparison returns 1.
		    sortField = typeof(pve_form_info_data).GetField(strOrderItem);
		
		    // The direction check ignores case, so "asc" and "Asc" both sort ascending; every
		    // other string, including "DESC", sorts descending.
		    if ("ASC" == strOrderOp.ToUpper())
		        valueList.Sort(AscSort);
		    else
		        valueList.Sort(DescSort);
		
		    return valueList;
		}
		
		/// <summary>
		/// Filters first, then keeps a window of count matches beginning at the 1-based position
		/// start. Example: 10 matches with start 9 and count 5 return only the ninth and tenth.
		/// </summary>
		public static List<pve_form_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count)
		{
		    List<pve_form_info_data> valueList = GetDataByQuery(col, op, value);
		    return GetListByIndex(valueList, start, count);
		}
		
		/// <summary>
		/// Sorting happens before paging, so the window is taken from the ordered list.
		/// </summary>
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
		    List<pve_form_info_data> valueList = GetDataByQuery(col, op, value, orderItem, orderOp);
		    return GetListByIndex(valueList, start, count);
		}
		
		/// <summary>
		/// Passes col, op and value on to the three-argument query.
		/// </summary>
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value);
		}
		
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, start, count);
		}
		
		public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
		    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		
		///<summary>
		/// 把所有数据加载入缓存.
		///</summary>
		public static void LoadAllData ()
		{
		    // Emptying both collections first lets LoadAllData run again without dataMap.Add
		    // meeting keys it already holds.
		    UnLoadAllData();
		
		    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		    int index_id = reader.GetOrdinal("id");
		    int index_level_id = reader.GetOrdinal("level_id");
		    int index_hero_id = reader.GetOrdinal("hero_id");
		    int index_card_id = reader.GetOrdinal("card_id");
		    int index_suits = reader.GetOrdinal("suits");
		    int index_num = reader.GetOrdinal("num");
		    int index_level = reader.GetOrdinal("level");
		    int index_quality = reader.GetOrdinal("quality");
		    int index_grade = reader.GetOrdinal("grade");
		    int index_star = reader.GetOrdinal("star");
		    int index_show_type = reader.GetOrdinal("show_type");
		    int index_status = reader.GetOrdinal("status");
		    int index_wave = reader.GetOrdinal("wave");
		    int index_skill_order = reader.GetOrdinal("skill_order");
		    int index_pos_x = reader.GetOrdinal("pos_x");
		    int index_pos_z = reader.GetOrdinal("pos_z");
		    while (reader.Read())
		    {
		        int id_tmp = reader.GetInt32(index_id);
		        int level_id_tmp = reader.GetInt32(index_level_id);
		        int hero_id_tmp = reader.GetInt32(index_hero_id);
		        int card_id_tmp = reader.GetInt32(index_card_id);
		        int suits_tmp = reader.GetInt32(index_suits);
		        int num_tmp = reader.GetInt32(index_num);
		        int level_tmp = reader.GetInt32(index_level);
		        int quality_tmp = reader.GetInt32(index_quality);
		        int grade_tmp = reader.GetInt32(index_grade);
		        int star_tmp = reader.GetInt32(index_star);
		        int show_type_tmp = reader.GetInt32(index_show_type);
		        int status_tmp = reader.GetInt32(index_status);
		        int wave_tmp = reader.GetInt32(index_wave);
		        int skill_order_tmp = reader.GetInt32(index_skill_order);
		        int pos_x_tmp = reader.GetInt32(index_pos_x);
		        int pos_z_tmp = reader.GetInt32(index_pos_z);
		
		        pve_form_info_data item = new pve_form_info_data(id_tmp, level_id_tmp, hero_id_tmp, card_id_tmp, suits_tmp, num_tmp, level_tmp, quality_tmp, grade_tmp, star_tmp, show_type_tmp, status_tmp, wave_tmp, skill_order_tmp, pos_x_tmp, pos_z_tmp);
		
		        // A duplicate id in the table makes SortedList.Add throw, which ends the load with
		        // only the earlier rows cached.
		        dataMap.Add(id_tmp, item);
		        dataList.Add(item);
		    }
		
		    // The table read is complete when the shared connection is closed.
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
