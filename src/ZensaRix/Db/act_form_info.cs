/*
 * Keeps an in-memory cache of the act_form_info table's rows and answers lookups and filtered,
 * sorted or paged queries against it. LoadAllData fills two shared static collections, dataMap
 * keyed by id and dataList in read order, and nearly every query scans dataList, so it must run
 * before queries return rows. Conditions come as parallel arrays of column name, operator and
 * value, and each condition is checked by IntJudge. An ordered query with more than one sort key
 * instead goes to the database, and readData merges the rows it reads back into the cache. A
 * single sort key is handled in memory by reflection through the shared sortField.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Reflection;
using System.Linq;

namespace ZensaRix.Db
{
	public class act_form_info
	{
		/// <summary>
		/// One table row. The same instance is shared by dataMap, dataList and every list a query
		/// returns, so changing a field through one reference changes it in all of them.
		/// </summary>
		public class act_form_info_data
		{

			public int id;	//序号
			public int level_id;	//关卡ID
			public int hero_id;	//英雄ID
			public int card_id;	//卡牌ID
			public int suits;	//花色
			public int num;	//点数
			public int level;	//等级
			public int quality;	//品质
			public int grade;	//进阶
			public int star;	//星级
			public int show_type;	//显示类型
			public int status;	//状态
			public int wave;	//出场波次
			public int skill_order;	//技能释放顺序
			public int pos_x;	//坐标X
			public int pos_z;	//坐标Z

			public act_form_info_data ()
			{
			}
			/// <summary>
			/// The argument order matches the column order used in readData and LoadAllData, where
			/// every column is read with GetInt32.
			/// </summary>
			public act_form_info_data (int id,int level_id,int hero_id,int card_id,int suits,int num,int level,int quality,int grade,int star,int show_type,int status,int wave,int skill_order,int pos_x,int pos_z)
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
		/// <summary>
		/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere for queries with
		/// more than one sort key.
		/// </summary>
		private const string tableName = "act_form_info";
		/// <summary>
		/// Keyed by id, so each id appears here at most once. GetDataById reads only from this map.
		/// </summary>
		public static SortedList<int, act_form_info_data> dataMap = new SortedList<int, act_form_info_data> ();
		/// <summary>
		/// Rows in the order they were read. The filtered queries and the first-match query scan
		/// this list, so their results follow this order.
		/// </summary>
		public static List<act_form_info_data> dataList = new List<act_form_info_data> ();
		public static int GetDataCount ()
		{
			// Counts only cached rows, so it is 0 until LoadAllData has run.
			return dataList.Count;
		}

		public static int GetDataCount(string[] col,string[] op,string[] value)
		{
			var result = GetDataByQuery (col, op, value);
			// GetDataByQuery returns null when the cache is empty, and that case is reported as 0.
			return result == null ? 0 : result.Count;
		}

		/// <summary>
		/// 通过Key查找数据，如果没有查找到数据则返回空
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="id">序号</param>
		public static act_form_info_data GetDataById (int id)
		{
			// The key is checked first so an unknown id returns null instead of throwing from the
			// indexer.
			if (!dataMap.ContainsKey (id)) {
				return null;
			}
			return dataMap [id];
		}


		private static List<act_form_info_data> readData(SqliteDataReader reader)
		{
			List<act_form_info_data> list = new List<act_form_info_data> ();
			// Column positions are looked up once by name before the loop, and each row is then
			// read by position.
			int ord_id = reader.GetOrdinal ("id");
			int ord_level_id = reader.GetOrdinal ("level_id");
			int ord_hero_id = reader.GetOrdinal ("hero_id");
			int ord_card_id = reader.GetOrdinal ("card_id");
			int ord_suits = reader.GetOrdinal ("suits");
			int ord_num = reader.GetOrdinal ("num");
			int ord_level = reader.GetOrdinal ("level");
			int ord_quality = reader.GetOrdinal ("quality");
			int ord_grade = reader.GetOrdinal ("grade");
			int ord_star = reader.GetOrdinal ("star");
			int ord_show_type = reader.GetOrdinal ("show_type");
			int ord_status = reader.GetOrdinal ("status");
			int ord_wave = reader.GetOrdinal ("wave");
			int ord_skill_order = reader.GetOrdinal ("skill_order");
			int ord_pos_x = reader.GetOrdinal ("pos_x");
			int ord_pos_z = reader.GetOrdinal ("pos_z");

			while (reader.Read()) {
				int id = reader.GetInt32 (ord_id);
				int level_id = reader.GetInt32 (ord_level_id);
				int hero_id = reader.GetInt32 (ord_hero_id);
				int card_id = reader.GetInt32 (ord_card_id);
				int suits = reader.GetInt32 (ord_suits);
				int num = reader.GetInt32 (ord_num);
				int level = reader.GetInt32 (ord_level);
				int quality = reader.GetInt32 (ord_quality);
				int grade = reader.GetInt32 (ord_grade);
				int star = reader.GetInt32 (ord_star);
				int show_type = reader.GetInt32 (ord_show_type);
				int status = reader.GetInt32 (ord_status);
				int wave = reader.GetInt32 (ord_wave);
				int skill_order = reader.GetInt32 (ord_skill_order);
				int pos_x = reader.GetInt32 (ord_pos_x);
				int pos_z = reader.GetInt32 (ord_pos_z);

				act_form_info_data d = new act_form_info_data (id,level_id,hero_id,card_id,suits,num,level,quality,grade,star,show_type,status,wave,skill_order,pos_x,pos_z);
				// Rows fetched by a query may already be cached from LoadAllData or an earlier
				// query. The checks keep one entry per id in dataMap and avoid adding a row with the
				// same id to dataList twice. The returned list still holds every row the reader
				// produced.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id , d);
				}
				if (!dataList.Contains(dataMap[id]))
				{
					dataList.Add (d);
				}
				list.Add (d);
			}
			// The shared database connection is closed once the reader is used up, so every query
			// that goes to the database ends by closing it.
			DataBaseMgr.GetInstance().staticDBA.Close ();
			return list;
		}

		/// <summary>
		/// 通过查询条件获取第一条数据，如果没有查找到数据则返回空
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		public static act_form_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value)
		{
			// An empty cache gives null before any condition is looked at, the same result as
			// finding no match.
			if (dataList == null || 0 >= dataList.Count) {
				return null;
			}

			// A value that does not parse leaves 0 in intVal. For example, col "level", op "=",
			// value "abc" is checked as level = 0.
			float[] floatVal = new float[value.Length];
			int[] intVal  = new int[value.Length];
			for (int i = 0, il = value.Length; i < il; ++i)
			{
				float.TryParse (value[i], out floatVal[i]);
				int.TryParse (value[i], out intVal[i]);
			}
			
			bool add = true;
			// Rows are scanned in dataList order, and the first row that meets every condition is
			// returned at once.
			for (int i = 0, il = dataList.Count; i < il; ++i)
			{
				add = true;
				
				// The conditions are joined with AND. col, op and value are read at the same index
				// j, so op and value must be at least as long as col.
				for (int j = 0; j < col.Length; ++j)
				{
					string c = col[j];

					// A name that matches none of these branches leaves add as it was, so that
					// condition filters out no rows.
					if ("id" == c) {
						add = add && IntJudge(dataList[i].id,op[j],intVal[j]);
					} else if ("level_id" == c) {
						add = add && IntJudge(dataList[i].level_id,op[j],intVal[j]);
					} else if ("hero_id" == c) {
						add = add && IntJudge(dataList[i].hero_id,op[j],intVal[j]);
					} else if ("card_id" == c) {
						add = add && IntJudge(dataList[i].card_id,op[j],intVal[j]);
					} else if ("suits" == c) {
						add = add && IntJudge(dataList[i].suits,op[j],intVal[j]);
					} else if ("num" == c) {
						add = add && IntJudge(dataList[i].num,op[j],intVal[j]);
					} else if ("level" == c) {
						add = add && IntJudge(dataList[i].level,op[j],intVal[j]);
					} else if ("quality" == c) {
						add = add && IntJudge(dataList[i].quality,op[j],intVal[j]);
					} else if ("grade" == c) {
						add = add && IntJudge(dataList[i].grade,op[j],intVal[j]);
					} else if ("star" == c) {
						add = add && IntJudge(dataList[i].star,op[j],intVal[j]);
					} else if ("show_type" == c) {
						add = add && IntJudge(dataList[i].show_type,op[j],intVal[j]);
					} else if ("status" == c) {
						add = add && IntJudge(dataList[i].status,op[j],intVal[j]);
					} else if ("wave" == c) {
						add = add && IntJudge(dataList[i].wave,op[j],intVal[j]);
					} else if ("skill_order" == c) {
						add = add && IntJudge(dataList[i].skill_order,op[j],intVal[j]);
					} else if ("pos_x" == c) {
						add = add && IntJudge(dataList[i].pos_x,op[j],intVal[j]);
					} else if ("pos_z" == c) {
						add = add && IntJudge(dataList[i].pos_z,op[j],intVal[j]);
					}
					
					// The first failed condition ends the checks for this row.
					if (false == add)
					{
						break;
					}
				}
				
				if (true == add)
				{
					return dataList[i];
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value)
		{
			// With an empty cache the result is null, not an empty list. Callers that count or
			// page the result handle null.
			if (dataList == null || 0 >= dataList.Count) {
				return null;
			}

			float[] floatVal = new float[value.Length];
			int[] intVal  = new int[value.Length];
			for (int i = 0, il = value.Length; i < il; ++i)
			{
				float.TryParse (value[i], out floatVal[i]);
				int.TryParse (value[i], out intVal[i]);
			}
			
			// A new list is built each call, but it holds the same row objects as the cache.
			List<act_form_info_data> result = new List<act_form_info_data> ();
			bool add = true;
			for (int i = 0, il = dataList.Count; i < il; ++i)
			{
                add = true;
			
				for (int j = 0; j < col.Length; ++j)
				{
					string c = col[j];
					
					if ("id" == c) {
						add = add && IntJudge (dataList [i].id, op [j], intVal [j]);
					} else if ("level_id" == c) {
						add = add && IntJudge (dataList [i].level_id, op [j], intVal [j]);
					} else if ("hero_id" == c) {
						add = add && IntJudge (dataList [i].hero_id, op [j], intVal [j]);
					} else if ("card_id" == c) {
						add = add && IntJudge (dataList [i].card_id, op [j], intVal [j]);
					} else if ("suits" == c) {
						add = add && IntJudge (dataList [i].suits, op [j], intVal [j]);
					} else if ("num" == c) {
						add = add && IntJudge (dataList [i].num, op [j], intVal [j]);
					} else if ("level" == c) {
						add = add && IntJudge (dataList [i].level, op [j], intVal [j]);
					} else if ("quality" == c) {
						add = add && IntJudge (dataList [i].quality, op [j], intVal [j]);
					} else if ("grade" == c) {
						add = add && IntJudge (dataList [i].grade, op [j], intVal [j]);
					} else if ("star" == c) {
						add = add && IntJudge (dataList [i].star, op [j], intVal [j]);
					} else if ("show_type" == c) {
						add = add && IntJudge (dataList [i].show_type, op [j], intVal [j]);
					} else if ("status" == c) {
						add = add && IntJudge (dataList [i].status, op [j], intVal [j]);
					} else if ("wave" == c) {
						add = add && IntJudge (dataList [i].wave, op [j], intVal [j]);
					} else if ("skill_order" == c) {
						add = add && IntJudge (dataList [i].skill_order, op [j], intVal [j]);
					} else if ("pos_x" == c) {
						add = add && IntJudge (dataList [i].pos_x, op [j], intVal [j]);
					} else if ("pos_z" == c) {
						add = add && IntJudge (dataList [i].pos_z, op [j], intVal [j]);
					}
					
					if (false == add)
					{
						break;
					}
				}
				
				if (true == add)
				{
					result.Add(dataList[i]);
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="orderItem">排序列名</param>
		/// <param name="orderOp">排序方式ASC/DESC</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			// With two or more sort keys, filtering and ordering are done by the database through
			// SelectWhere, and readData also adds any new ids to the cache. With one key, the
			// cache is filtered and sorted here.
			if (orderItem.Length > 1)
			{
				SqliteDataReader sqldr = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
				return readData(sqldr);
			}
			else
			{
				List<act_form_info_data> result = GetDataByQuery(col,op,value);
				if (result == null)
				{
					return null;
				}
				
				string orderField = orderItem[0];
				string orderType = orderOp[0];
				// GetField finds only public instance fields by exact name. If none matches,
				// sortField is null and both comparers return a fixed value instead of comparing.
				sortField = typeof(act_form_info_data).GetField(orderField);
				// The check ignores case, so "asc" also sorts ascending. Any other text, including
				// an empty string, sorts descending.
				if ("ASC" == orderType.ToUpper())
				{
					result.Sort(AscSort);
				}
				else
				{
					result.Sort(DescSort);
				}
				
				return result;
			}
		}

		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="start">开始索引</param>
		/// <param name="count">数量</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			// Paging is done after filtering. See GetListByIndex for how start is counted.
			List<act_form_info_data> list = GetDataByQuery(col,op,value);
			return GetListByIndex (list,start,count);
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="orderItem">排序列名</param>
		/// <param name="orderOp">排序方式ASC/DESC</param>
		/// <param name="start">开始索引</param>
		/// <param name="count">数量</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count)
		{
			// Filtering and ordering happen first, so the page is taken from the ordered result.
			List<act_form_info_data> list = GetDataByQuery(col,op,value,orderItem,orderOp);
			return GetListByIndex (list,start,count);
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="items">连接表名</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string,string> items)
		{
			// Gives the same rows as the three-array overload for the same col, op and value.
			return GetDataByQuery (col, op, value);
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="orderItem">排序列名</param>
		/// <param name="orderOp">排序方式ASC/DESC</param>
		/// <param name="items">连接表名</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string,string> items)
		{
			// Gives the same rows as the five-array overload.
			return GetDataByQuery (col, op, value, orderItem, orderOp);
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="start">开始索引</param>
		/// <param name="count">数量</param>
		/// <param name="items">连接表名</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string,string> items)
		{
			// Gives the same rows as the paged overload without items.
			return GetDataByQuery (col, op, value, start, count);
		}
		
		/// <summary>
		/// 通过查询条件获取数据
		/// </summary>
		/// <returns>返回查找到的数据</returns>
		/// <param name="col">列名</param>
		/// <param name="op">运算符</param>
		/// <param name="value">值</param>
		/// <param name="orderItem">排序列名</param>
		/// <param name="orderOp">排序方式ASC/DESC</param>
		/// <param name="start">开始索引</param>
		/// <param name="count">数量</param>
		/// <param name="items">连接表名</param>
		public static List<act_form_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string,string> items)
		{
			// Gives the same rows as the ordered and paged overload without items.
			return GetDataByQuery (col, op, value, orderItem, orderOp,start, count);
		}
		
		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// The cache is cleared first because dataMap.Add throws on a key that is already
			// present, so calling LoadAllData twice would fail without this step.
			UnLoadAllData ();
			// Every row of the table is read. A second row with the same id would make dataMap.Add
			// throw partway through the load.
			SqliteDataReader sqldr = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
			int ord_id = sqldr.GetOrdinal ("id");
			int ord_level_id = sqldr.GetOrdinal ("level_id");
			int ord_hero_id = sqldr.GetOrdinal ("hero_id");
			int ord_card_id = sqldr.GetOrdinal ("card_id");
			int ord_suits = sqldr.GetOrdinal ("suits");
			int ord_num = sqldr.GetOrdinal ("num");
			int ord_level = sqldr.GetOrdinal ("level");
			int ord_quality = sqldr.GetOrdinal ("quality");
			int ord_grade = sqldr.GetOrdinal ("grade");
			int ord_star = sqldr.GetOrdinal ("star");
			int ord_show_type = sqldr.GetOrdinal ("show_type");
			int ord_status = sqldr.GetOrdinal ("status");
			int ord_wave = sqldr.GetOrdinal ("wave");
			int ord_skill_order = sqldr.GetOrdinal ("skill_order");
			int ord_pos_x = sqldr.GetOrdinal ("pos_x");
			int ord_pos_z = sqldr.GetOrdinal ("pos_z");

			while (sqldr.Read()) {
				int id = sqldr.GetInt32 (ord_id);
				int level_id = sqldr.GetInt32 (ord_level_id);
				int hero_id = sqldr.GetInt32 (ord_hero_id);
				int card_id = sqldr.GetInt32 (ord_card_id);
				int suits = sqldr.GetInt32 (ord_suits);
				int num = sqldr.GetInt32 (ord_num);
				int level = sqldr.GetInt32 (ord_level);
				int quality = sqldr.GetInt32 (ord_quality);
				int grade = sqldr.GetInt32 (ord_grade);
				int star = sqldr.GetInt32 (ord_star);
				int show_type = sqldr.GetInt32 (ord_show_type);
				int status = sqldr.GetInt32 (ord_status);
				int wave = sqldr.GetInt32 (ord_wave);
				int skill_order = sqldr.GetInt32 (ord_skill_order);
				int pos_x = sqldr.GetInt32 (ord_pos_x);
				int pos_z = sqldr.GetInt32 (ord_pos_z);

				act_form_info_data d = new act_form_info_data (id,level_id,hero_id,card_id,suits,num,level,quality,grade,star,show_type,status,wave,skill_order,pos_x,pos_z);
				dataMap.Add (id, d);
				// Rows are added to both collections in the same order, so dataList keeps the
				// table's read order.
				dataList.Add (d);
			}
			// The connection is closed after the full read, as readData does after a query.
			DataBaseMgr.GetInstance().staticDBA.Close ();
		}
		
		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// Both collections are cleared together so dataMap and dataList stay in step. Queries
			// on the scanned list then return null.
			dataMap.Clear ();
			dataList.Clear ();
		}
		
		
		/// <summary>
		/// start is counted from 1. For example, start 3 and count 2 on a list of 5 rows take
		/// indices 2 and 3, which are the third and fourth rows.
		/// </summary>
		private static List<act_form_info_data> GetListByIndex(List<act_form_info_data> list, int star,int count)
		{
			if (list == null)
			{
				return null;
			}
			
			List<act_form_info_data> result = new List<act_form_info_data> ();
			// il holds the list index and i counts how many rows have been taken, so the loop
			// stops after count rows.
			for (int i = 0, il = star - 1; i < count; ++i,++il)
			{
				// If the page runs past the end, the rows gathered so far are returned. Starting
				// beyond the end gives an empty list.
				if (list.Count <= il) 
				{
					return result;
				}
				result.Add(list[il]);
			}
			return result;
		}
		
		/// <summary>
		/// Shared state between the ordered GetDataByQuery and the two comparers. It must be set
		/// just before Sort, because the comparers read it on every call.
		/// </summary>
		private static FieldInfo sortField;
		
		/// <summary>
		/// Compares the chosen field of two rows, smallest first. Every field of the data class is
		/// an int, so in practice the int branch is the one taken.
		/// </summary>
		private static int AscSort(act_form_info_data one ,act_form_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			var val = sortField.GetValue(one);
			
			if (typeof(string) == sortField.FieldType)
			{
				return val.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				return Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				// CompareTo here receives the second row's value as an object, which is a boxed
				// int for these fields.
				return Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			else 
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Uses the same comparisons as AscSort and then turns the sign around, so larger values
		/// come first. Equal values give 0.
		/// </summary>
		private static int DescSort(act_form_info_data one ,act_form_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			int result = 0;
			var val = sortField.GetValue(one);
			
			if (typeof(string) == sortField.FieldType)
			{
				result = val.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				result = Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				result = Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			
			// For example, 5 against 3 gives 1 from CompareTo and is returned as -1, so 5 is
			// placed before 3.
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
		/// Handles =, &gt;, &gt;=, &lt;, &lt;= and both &lt;&gt; and != as "not equal". Any other
		/// operator text gives false, so a condition with an unknown operator removes every row.
		/// </summary>
		private static bool IntJudge(int value,string op,int parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = value.Equals(parvalue);
			} else if (">" == op)
			{
				result = value > parvalue;
			} else if (">=" == op)
			{
				result = value >= parvalue;
			} else if ("<" == op)
			{
				result = value < parvalue;
			} else if ("<=" == op)
			{
				result = value <= parvalue;
			} else if ("<>" == op || "!=" == op)
			{
				result = !value.Equals(parvalue);
			}
			return result;
		}
		
		/// <summary>
		/// Same operators as IntJudge. Equality and inequality are decided by comparing the
		/// absolute difference with float.Epsilon.
		/// </summary>
		private static bool FloatJudge(float value,string op,float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = Math.Abs(value - parvalue) < float.Epsilon;
			} else if (">" == op)
			{
				result = value > parvalue;
			} else if (">=" == op)
			{
				result = value >= parvalue;
			} else if ("<" == op)
			{
				result = value < parvalue;
			} else if ("<=" == op)
			{
				result = value <= parvalue;
			} else if ("<>" == op || "!=" == op)
			{
				result = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return result;
		}
		
		/// <summary>
		/// Only equality and the two "not equal" spellings are handled. Every other operator gives
		/// false.
		/// </summary>
		private static bool StringJudge(string value,string op,string parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = value == parvalue;
			}  else if ("<>" == op || "!=" == op)
			{
				result = value != parvalue;
			}
			return result;
		}
	}
}
