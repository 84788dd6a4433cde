/*
 * Keeps an in-memory copy of one SQLite table, reading its twelve integer columns into
 * mine_config_info_data rows and answering lookups and filtered queries from that copy.
 * LoadAllData must run first: it clears the static dataMap (rows by id) and dataList (rows in read
 * order), fills both from a full table read, and then closes the shared connection. Queries pass
 * parallel arrays of column names, operators and values, and a row must satisfy every condition,
 * each tested through IntJudge. Sorting by one key is done in memory through a reflected field
 * held in sortField. Sorting by two or more keys goes back to the database through readData, which
 * also merges the returned rows into the cache.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace ZensaRix.Db
{
	/// <summary>
	/// Has only static members, so one cached table is shared by every caller in the process.
	/// </summary>
	public class mine_config_info
	{
		/// <summary>
		/// Table name passed to both ReadFullTable and SelectWhere.
		/// </summary>
		private const string tableName = "mine_config_info"; 
		/// <summary>
		/// Rows keyed by id; SortedList keeps its keys in ascending order and throws from Add on a
		/// repeated key.
		/// </summary>
		public static SortedList<int, mine_config_info_data> dataMap = new SortedList<int, mine_config_info_data>();
		/// <summary>
		/// Same row instances in the order the reader returned them; the query methods scan this
		/// list, so unsorted results keep that order.
		/// </summary>
		public static List<mine_config_info_data> dataList = new List<mine_config_info_data>();
		/// <summary>
		/// Set by the single-key sort overload just before list.Sort and read by AscSort and
		/// DescSort, so it must be assigned before either comparator runs.
		/// </summary>
		private static FieldInfo sortField = null;
		//---------------------------------------Get 相关方法-----------------------------------------
	
		/// <summary>
		/// 获取全部数据行数
		/// </summary>
		/// <returns>数据总行数</returns>
		public static int GetDataCount()
		{
			// Zero before LoadAllData or after UnLoadAllData.
			return dataList.Count;
		}
	
		/// <summary>
		/// 获取条件查询结果总行数
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <returns>查询结果函数</returns>
		public static int GetDataCount( string[] col , string[] op , string[] value)
		{
			// GetDataByQuery returns null when the cache is empty; that case is folded into 0
			// here, the same count as a query that matches nothing.
			List<mine_config_info_data> list = GetDataByQuery(col , op , value);
			if(null == list)
			{
				return 0;
			}
			return list.Count;
		}
	
		/// <summary>
		/// 获取ID匹配的单行数据
		/// </summary>
		/// <param name="id">数据标识</param>
		/// <returns>数据类型</returns>
		public static mine_config_info_data GetDataById(int id)
		{
            // A missing id gives null rather than the KeyNotFoundException the indexer would
            // throw.
            if (!dataMap.ContainsKey(id))
            {
                return null;
            }
			return dataMap[id];
		}
	
	
		/// <summary>
		/// 加载表格的全部数据
		/// </summary>
		private static List<mine_config_info_data> readData(SqliteDataReader reader)
		{
			// Builds fresh row objects from a reader produced by SelectWhere; the returned list
			// holds these new objects, while the cache keeps whatever instance it already had for
			// the same id.
			List<mine_config_info_data> list = new List<mine_config_info_data>();
			// Ordinals are looked up once by column name so the loop reads by position; a missing
			// column fails here, before any row is read.
			int id_ordinal = reader.GetOrdinal("id");
			int player_num_ordinal = reader.GetOrdinal("player_num");
			int gold_get_ratio_ordinal = reader.GetOrdinal("gold_get_ratio");
			int diamond_get_ratio_ordinal = reader.GetOrdinal("diamond_get_ratio");
			int get_protection_time_ordinal = reader.GetOrdinal("get_protection_time");
			int get_number_caps_ordinal = reader.GetOrdinal("get_number_caps");
			int get_number_wait_time_ordinal = reader.GetOrdinal("get_number_wait_time");
			int cost_diamond_ordinal = reader.GetOrdinal("cost_diamond");
			int cost_diamond_up_ordinal = reader.GetOrdinal("cost_diamond_up");
			int cost_diamond_num_ordinal = reader.GetOrdinal("cost_diamond_num");
			int mine_atk_from_ordinal = reader.GetOrdinal("mine_atk_from");
			int mine_def_form_ordinal = reader.GetOrdinal("mine_def_form");
			while (reader.Read())
			{
				int id = reader.GetInt32(id_ordinal);
				int player_num = reader.GetInt32(player_num_ordinal);
				int gold_get_ratio = reader.GetInt32(gold_get_ratio_ordinal);
				int diamond_get_ratio = reader.GetInt32(diamond_get_ratio_ordinal);
				int get_protection_time = reader.GetInt32(get_protection_time_ordinal);
				int get_number_caps = reader.GetInt32(get_number_caps_ordinal);
				int get_number_wait_time = reader.GetInt32(get_number_wait_time_ordinal);
				int cost_diamond = reader.GetInt32(cost_diamond_ordinal);
				int cost_diamond_up = reader.GetInt32(cost_diamond_up_ordinal);
				int cost_diamond_num = reader.GetInt32(cost_diamond_num_ordinal);
				int mine_atk_from = reader.GetInt32(mine_atk_from_ordinal);
				int mine_def_form = reader.GetInt32(mine_def_form_ordinal);
				mine_config_info_data value = new mine_config_info_data(id,player_num,gold_get_ratio,diamond_get_ratio,get_protection_time,get_number_caps,get_number_wait_time,cost_diamond,cost_diamond_up,cost_diamond_num,mine_atk_from,mine_def_form);
				// An id not yet cached is added, so a database-sorted query can also grow the
				// cache; an instance already cached is kept, not replaced.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id , value);
				}
				
				// Contains compares by reference, and each row is a new object. So this checks the
				// instance cached under this id, which also skips a duplicate row.
				if(!dataList.Contains(dataMap[id]))
				{
					dataList.Add(dataMap[id]);
				}
				// Every row read goes into the result in database order, whether or not it was new
				// to the cache.
				list.Add(value);
			}
			// The shared connection is closed once the rows are read, as LoadAllData does.
			DataBaseMgr.GetInstance ().staticDBA.Close ();
			return list;
		}
	
		/// <summary>
		/// 查询第一条匹配记录的数据
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <returns>查询结果单元</returns>
		public static mine_config_info_data GetFirstDataByQuery( string[] col , string[] op , string[] value )
		{
			// An empty or unloaded cache gives null without parsing or searching.
			if(null == dataList || dataList.Count <= 0)
			{
				return null;
			}
			// Each value string is parsed once up front; a failed int parse leaves 0, so "abc" or
			// "2.5" is compared as 0.
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int j = 0, len = value.Length; j < len; j++)
			{
				float.TryParse(value[j],out floatValues[j]);
				int.TryParse(value[j],out intValues[j]);
			}
			bool allMatch = true;
			// Rows are tested in dataList order and the first full match is returned, so among
			// several matches the earliest-read row wins.
			for (int i = 0, len = dataList.Count; i < len; i++)
			{
				allMatch = true;
				// Conditions are combined with AND, and col, op and value share the index k, so op
				// and value need at least as many entries as col. Example: col
				// {"player_num","cost_diamond"}, op {">=","<"}, value {"2","100"} returns the
				// first row with player_num at least 2 and cost_diamond under 100.
				for (int k = 0; k < col.Length; k++)
				{
					string colName = col[k];
					// A column name that matches none of these branches leaves allMatch as it was,
					// so that condition is ignored; with an empty col every row matches.
					if("id" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].id , op[k] , intValues[k]);
					}
					else if("player_num" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].player_num , op[k] , intValues[k]);
					}
					else if("gold_get_ratio" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].gold_get_ratio , op[k] , intValues[k]);
					}
					else if("diamond_get_ratio" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].diamond_get_ratio , op[k] , intValues[k]);
					}
					else if("get_protection_time" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_protection_time , op[k] , intValues[k]);
					}
					else if("get_number_caps" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_number_caps , op[k] , intValues[k]);
					}
					else if("get_number_wait_time" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_number_wait_time , op[k] , intValues[k]);
					}
					else if("cost_diamond" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond , op[k] , intValues[k]);
					}
					else if("cost_diamond_up" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond_up , op[k] , intValues[k]);
					}
					else if("cost_diamond_num" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond_num , op[k] , intValues[k]);
					}
					else if("mine_atk_from" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].mine_atk_from , op[k] , intValues[k]);
					}
					else if("mine_def_form" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].mine_def_form , op[k] , intValues[k]);
					}
					// Stops testing this row at its first failed condition.
					if(!allMatch)
					{
						break;
					}
				}
				if(allMatch)
				{
					return dataList[i];
				}
			}
			// No row met all conditions.
			return null;
		}
	
		/// <summary>
		/// 查询匹配的数据集
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value )
		{
			// Null here means the cache is empty, which differs from an empty list (loaded but
			// nothing matched); GetDataCount and the sorting overload check for it.
			if(null == dataList || dataList.Count <= 0)
			{
				return null;
			}
			float[] floatValues = new float[value.Length];
			int[] intValues = new int[value.Length];
			for (int j = 0, len = value.Length; j < len; j++)
			{
				float.TryParse(value[j],out floatValues[j]);
				int.TryParse(value[j],out intValues[j]);
			}
			List<mine_config_info_data> list = new List<mine_config_info_data>();
			bool allMatch = true;
			// Same AND matching as GetFirstDataByQuery, but every matching row is collected, in
			// dataList order.
			for (int i = 0, len = dataList.Count; i < len; i++)
			{
				allMatch = true;
				for (int k = 0; k < col.Length; k++)
				{
					string colName = col[k];
					if("id" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].id , op[k] , intValues[k]);
					}
					else if("player_num" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].player_num , op[k] , intValues[k]);
					}
					else if("gold_get_ratio" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].gold_get_ratio , op[k] , intValues[k]);
					}
					else if("diamond_get_ratio" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].diamond_get_ratio , op[k] , intValues[k]);
					}
					else if("get_protection_time" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_protection_time , op[k] , intValues[k]);
					}
					else if("get_number_caps" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_number_caps , op[k] , intValues[k]);
					}
					else if("get_number_wait_time" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].get_number_wait_time , op[k] , intValues[k]);
					}
					else if("cost_diamond" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond , op[k] , intValues[k]);
					}
					else if("cost_diamond_up" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond_up , op[k] , intValues[k]);
					}
					else if("cost_diamond_num" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].cost_diamond_num , op[k] , intValues[k]);
					}
					else if("mine_atk_from" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].mine_atk_from , op[k] , intValues[k]);
					}
					else if("mine_def_form" == colName)
					{
						allMatch = allMatch && IntJudge(dataList[i].mine_def_form , op[k] , intValues[k]);
					}
					if(!allMatch)
					{
						break;
					}
				}
				if(allMatch)
				{
					list.Add(dataList[i]);
				}
			}
			return list;
		}
	
		/// <summary>
		/// 查询匹配的数据集并排序
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="orderItem"> 排序条件 ,如果在2个以上则是数据库排序，否则会对局部数据进行排序</param>
		/// <param name="orderOp">排序规则</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp )
		{
			// With two or more sort keys, filtering and ordering are both done by SelectWhere on
			// the database and rows are built by readData, so this path skips the in-memory
			// filter. Otherwise orderItem and orderOp need at least one entry, since index 0 of
			// each is read below.
			if(orderItem.Length > 1)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere( tableName, new string[]{"*"}, col,op,value, orderItem, orderOp );
				return readData(reader);
			}
			List<mine_config_info_data> list = GetDataByQuery (col, op, value);
			if (null == list)
			{
				return null;
			}
			string sortTitle = orderItem[0];
			string sortOp = orderOp[0];
			// GetField finds only a public field with exactly this name, for example
			// "cost_diamond"; a name with no such field leaves sortField null.
			sortField = typeof(mine_config_info_data).GetField(sortTitle);
			// The order text is upper-cased, so "asc" and "Asc" sort ascending; any other text,
			// including "DESC" or "", sorts descending.
			if("ASC" == sortOp.ToUpper())
			{
				list.Sort(AscSort);
			}
			else
			{
				list.Sort(DescSort);
			}
			return list;
		}
		
		/// <summary>
		/// 查询匹配的数据集
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="start">查询起始的下标</param>
		/// <param name="count">数据数量</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , int start , int count)
		{
			// start is 1-based in GetListByIndex, so start 1 with count 10 gives the first ten
			// matches.
			return GetListByIndex(GetDataByQuery (col, op, value),start,count);
		}
	
		/// <summary>
		/// 查询匹配的数据集并排序
		/// </summary>
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="orderItem">排序条件 ,如果在2个以上则是数据库排序，否则会对局部数据进行排序</param>
		/// <param name="orderOp">排序规则</param>
		/// <param name="start">查询起始的下标</param>
		/// <param name="count">数据数量</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count)
		{
			// Paging is applied after sorting, so pages follow the sort order.
			return GetListByIndex(GetDataByQuery (col, op, value , orderItem , orderOp),start,count);
		}
	
		
		/// <summary>
		/// 查询匹配的数据集(跨表查询中使用)
		/// </summary>
		/// (跨表查询中使用) 
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="items">其他表格的数据集合,如 RefDataChose.</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , Dictionary<string,string> items)
		{
			// 去掉对其他表格的引用 
			return GetDataByQuery( col ,  op ,  value );
		}
		
		/// <summary>
		/// 查询匹配的数据集(跨表查询中使用)
		/// </summary>
		///(跨表查询中使用) 
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="orderItem">排序条件  ,如果在2个以上则是数据库排序，否则会对局部数据进行排序</param>
		/// <param name="orderOp">排序规则</param>
		/// <param name="items">其他表格的数据集合,如 RefDataChose.</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp, Dictionary<string,string> items)
		{
			// 去掉对其他表格的引用 
			return GetDataByQuery( col ,  op ,  value ,  orderItem ,  orderOp );
		}
		
		/// <summary>
		/// 查询匹配的数据集(跨表查询中使用)
		/// </summary>
		///(跨表查询中使用) 
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		///  <param name="start">查询起始的下标</param>
		/// <param name="count">数据数量</param>
		/// <param name="items">其他表格的数据集合,如 RefDataChose.</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , int start , int count , Dictionary<string,string> items)
		{
			// 去掉对其他表格的引用 
			return GetDataByQuery( col ,  op ,  value ,  start , count );
		}
		
		/// <summary>
		/// 查询匹配的数据集并排序(跨表查询中使用)
		/// </summary>
		///(跨表查询中使用) 
		/// <param name="col">字段</param>
		/// <param name="op">条件</param>
		/// <param name="value">目标值</param>
		/// <param name="orderItem">排序条件 ,如果在2个以上则是数据库排序，否则会对局部数据进行排序</param>
		/// <param name="orderOp">排序规则</param>
		///  <param name="start">查询起始的下标</param>
		/// <param name="count">数据数量</param>
		/// <param name="items">其他表格的数据集合,如 RefDataChose.</param>
		/// <returns>查询列表</returns>
		public static List<mine_config_info_data> GetDataByQuery( string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count , Dictionary<string,string> items)
		{
			// 去掉对其他表格的引用 
			return GetDataByQuery( col ,  op ,  value , orderItem , orderOp ,  start , count );
		}
		//---------------------------------------------------------------------------------------
	
		/// <summary>
		/// 加载本表全部数据
		/// </summary>
		public static void  LoadAllData()
		{
			// Clearing first makes a reload replace the cache instead of appending to it.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_ordinal = reader.GetOrdinal("id");
			int player_num_ordinal = reader.GetOrdinal("player_num");
			int gold_get_ratio_ordinal = reader.GetOrdinal("gold_get_ratio");
			int diamond_get_ratio_ordinal = reader.GetOrdinal("diamond_get_ratio");
			int get_protection_time_ordinal = reader.GetOrdinal("get_protection_time");
			int get_number_caps_ordinal = reader.GetOrdinal("get_number_caps");
			int get_number_wait_time_ordinal = reader.GetOrdinal("get_number_wait_time");
			int cost_diamond_ordinal = reader.GetOrdinal("cost_diamond");
			int cost_diamond_up_ordinal = reader.GetOrdinal("cost_diamond_up");
			int cost_diamond_num_ordinal = reader.GetOrdinal("cost_diamond_num");
			int mine_atk_from_ordinal = reader.GetOrdinal("mine_atk_from");
			int mine_def_form_ordinal = reader.GetOrdinal("mine_def_form");
			while (reader.Read ())
			{
				int id = reader.GetInt32(id_ordinal);
				int player_num = reader.GetInt32(player_num_ordinal);
				int gold_get_ratio = reader.GetInt32(gold_get_ratio_ordinal);
				int diamond_get_ratio = reader.GetInt32(diamond_get_ratio_ordinal);
				int get_protection_time = reader.GetInt32(get_protection_time_ordinal);
				int get_number_caps = reader.GetInt32(get_number_caps_ordinal);
				int get_number_wait_time = reader.GetInt32(get_number_wait_time_ordinal);
				int cost_diamond = reader.GetInt32(cost_diamond_ordinal);
				int cost_diamond_up = reader.GetInt32(cost_diamond_up_ordinal);
				int cost_diamond_num = reader.GetInt32(cost_diamond_num_ordinal);
				int mine_atk_from = reader.GetInt32(mine_atk_from_ordinal);
				int mine_def_form = reader.GetInt32(mine_def_form_ordinal);
				mine_config_info_data value = new mine_config_info_data(id,player_num,gold_get_ratio,diamond_get_ratio,get_protection_time,get_number_caps,get_number_wait_time,cost_diamond,cost_diamond_up,cost_diamond_num,mine_atk_from,mine_def_form);
				// SortedList.Add throws an ArgumentException on a repeated id, so ids in the table
				// must be unique for the load to finish.
				dataMap.Add(id, value);
				// Both collections hold the same instance, so a change made to a row through one
				// is seen through the other.
				dataList.Add(value);
			}
			// Closed only after every row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close ();
		}
		
		/// <summary>
		/// 释放资源
		/// </summary>
		public static void UnLoadAllData()
		{
			// After clearing, GetDataCount gives 0 and the query methods return null until
			// LoadAllData runs again.
			dataMap.Clear();
			dataList.Clear();
		}
		
		
		
		//-------------------------------------私有方法--------------------------------------	
		
		/// <summary>
		/// 对给定的集合使用索引取数据
		/// </summary>
		/// <returns>The list by index.</returns>
		/// <param name="list">数据集合.</param>
		/// <param name="star">起始下标.</param>
		/// <param name="count">取得数据的数量.</param>
		private static List<mine_config_info_data> GetListByIndex(List<mine_config_info_data> list , int star , int count)
		{
			// A null list from an empty cache is passed through as null.
			if(null == list)
			{
				return null;
			}
			List<mine_config_info_data> finList = new List<mine_config_info_data>();
			// star is 1-based, so eq starts at star-1. Example: on a five-row list, star 3 with
			// count 2 takes indices 2 and 3, while star 5 with count 3 takes only index 4.
			for (int i = 0, eq = star-1; i < count; eq++, i++)
			{
				// Running past the end returns what was collected so far instead of throwing.
				if(list.Count <= eq)
				{
					return finList;
				}
				finList.Add(list[eq]);
			}
			return finList;
		}
		
		/// <summary>
		/// 升序比较函数
		/// </summary>
		/// <param name="one">数据一.</param>
		/// <param name="two">数据二.</param>
		/// <returns>-1 , 0 , 1</returns>
		private static int AscSort(mine_config_info_data one , mine_config_info_data two)
		{
			// With no sort field, every comparison reports the first item as greater.
			if(null == sortField)
			{
				return 1;
			}
			object value = sortField.GetValue(one);
			// Chosen by the field's declared type; every field of the row class is int, so the int
			// branch is the one taken for this table.
			if(sortField.FieldType == typeof(string))
			{
				return value.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				// The second value is passed boxed, and int.CompareTo(object) accepts a boxed int;
				// for rows holding 3 and 7 the result is negative, so 3 sorts first.
				return Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
	
		/// <summary>
		/// 降序比较函数
		/// </summary>
		/// <param name="one">数据一.</param>
		/// <param name="two">数据二.</param>
		/// <returns>-1 , 0 , 1</returns>
		private static int DescSort(mine_config_info_data one , mine_config_info_data two)
		{
			if(null == sortField)
			{
				return 1;
			}
			int result = 0;
			object value = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				result = value.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(value).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(value).CompareTo(sortField.GetValue(two));
			}
			// Only the sign of the ascending result is flipped: for 3 and 7 the result is
			// negative, so this returns 1 and 7 sorts before 3.
			if(result > 0)
			{
				return -1;
			}
			else if(result < 0)
			{
				return 1;
			}
			return 0;
		}
	
		/// <summary>
		/// 整形比较
		/// </summary>
		/// <param name="value">数据值.</param>
		/// <param name="op">操作符.</param>
		/// <param name="parvalue">查询值.</param>
		private static bool IntJudge(int value , string op , int parvalue)
		{
			// An operator outside the list leaves isMatch false, so a condition using, say, "=="
			// never matches any row.
			bool isMatch = false;
			if("=" == op)
			{
				isMatch = value == parvalue;
			}
			else if(">" == op)
			{
				isMatch = value > parvalue;
			}
			else if(">=" == op)
			{
				isMatch = value >= parvalue;
			}
			else if("<" == op)
			{
				isMatch = value < parvalue;
			}
			else if("<=" == op)
			{
				isMatch = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				// "<>" and "!=" are both accepted as not-equal.
				isMatch = !(value == parvalue);
			}
			return isMatch;
		}
	
		/// <summary>
		/// 浮点型比较
		/// </summary>
		/// <param name="value">数据值.</param>
		/// <param name="op">操作符.</param>
		/// <param name="parvalue">查询值.</param>
		private static bool FloatJudge(float value , string op , float parvalue)
		{
			bool isMatch = false;
			if("=" == op)
			{
				// Equality holds only when the difference is below float.Epsilon, the smallest
				// positive float, so it acts almost as exact equality.
				isMatch = Math.Abs(value-parvalue) < float.Epsilon;
			}
			else if(">" == op)
			{
				isMatch = value > parvalue;
			}
			else if(">=" == op)
			{
				isMatch = value >= parvalue;
			}
			else if("<" == op)
			{
				isMatch = value < parvalue;
			}
			else if("<=" == op)
			{
				isMatch = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				isMatch =  Math.Abs(value-parvalue) > float.Epsilon;
			}
			return isMatch;
		}
	
		/// <summary>
		/// 字符串比较
		/// </summary>
		/// <param name="value">数据值.</param>
		/// <param name="op">操作符.</param>
		/// <param name="parvalue">查询值.</param>
		private static bool StringJudge(string value , string op , string parvalue)
		{
			bool isMatch = false;
			// Strings support only equal and not-equal; any other operator returns false.
			if("=" == op)
			{  
				isMatch = value == parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				isMatch = value != parvalue;
			}
			return isMatch;
		}
			
			
			/// <summary>
			/// Row type for one table record; its public int field names match the column names,
			/// which lets the single-key sort find a field from the column name given in orderItem.
			/// </summary>
			public class mine_config_info_data
			{
			public int id;
			public int player_num;
			public int gold_get_ratio;
			public int diamond_get_ratio;
			public int get_protection_time;
			public int get_number_caps;
			public int get_number_wait_time;
			public int cost_diamond;
			public int cost_diamond_up;
			public int cost_diamond_num;
			public int mine_atk_from;
			public int mine_def_form;
			
		/// <summary>
		/// Leaves every field at 0.
		/// </summary>
		public mine_config_info_data()
		{
		}
			
			/// <summary>
			/// Parameters follow the order used by readData and LoadAllData; all are positional
			/// ints, so reordering them would swap values between columns with no compile error.
			/// </summary>
			public mine_config_info_data(int id , int player_num , int gold_get_ratio , int diamond_get_ratio , int get_protection_time , int get_number_caps , int get_number_wait_time , int cost_diamond , int cost_diamond_up , int cost_diamond_num , int mine_atk_from , int mine_def_form)
			{
				this.id = id;
				this.player_num = player_num;
				this.gold_get_ratio = gold_get_ratio;
				this.diamond_get_ratio = diamond_get_ratio;
				this.get_protection_time = get_protection_time;
				this.get_number_caps = get_number_caps;
				this.get_number_wait_time = get_number_wait_time;
				this.cost_diamond = cost_diamond;
				this.cost_diamond_up = cost_diamond_up;
				this.cost_diamond_num = cost_diamond_num;
				this.mine_atk_from = mine_atk_from;
				this.mine_def_form = mine_def_form;
			}		}
	}
}
