/*
 * Loads the skill_active_level_info SQLite table into memory and answers id lookups and filtered
 * queries from that cache. LoadAllData must run first, because it clears and refills the shared
 * static dataMap (keyed by id) and dataList (read order). Every query reads only those
 * collections, except the multi-column-sort path, which goes to the database and merges new rows
 * back into the cache. Each filter condition is tested with IntJudge. Single-column sorting sets
 * the static sortField and then hands AscSort or DescSort to List.Sort, and paging wraps any
 * result with GetListByIndex.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;  
using System.Data;  
using System.Collections;  
using System.Collections.Generic;
using System.Xml.XPath;
using System.Reflection;

namespace ZensaRix.Db{
//技能激活升到等级需求表<br>
//id:主键
//skill_id:技能Id
//skill_lv:到达等级
//skill_up:需求消耗技能点<br>
public class skill_active_level_info{
	public skill_active_level_info(){}
	private const string tableName="skill_active_level_info";
	/// <summary>
	/// Kept sorted by id, so GetDataById is a binary-search lookup; it holds the same row objects
	/// as dataList.
	/// </summary>
	public static SortedList<int,skill_active_level_info_data> dataMap=new SortedList<int,skill_active_level_info_data>();
	/// <summary>
	/// Rows in the order the reader returned them; all in-memory queries scan this list, so their
	/// results follow this order unless sorted.
	/// </summary>
	public static List<skill_active_level_info_data> dataList=new List<skill_active_level_info_data>();

	public class skill_active_level_info_data{	
		public int id;
		public int skill_id;
		public int skill_lv;
		public int skill_up;

		public skill_active_level_info_data(){}

		public skill_active_level_info_data(int id,int skill_id,int skill_lv,int skill_up){
			this.id=id;
			this.skill_id=skill_id;
			this.skill_lv=skill_lv;
			this.skill_up=skill_up;
		}
	}

	public static int GetDataCount()
	{
		return dataList.Count;
	}

	/// <summary>
	/// The null that the filter returns for an empty cache is reported as 0.
	/// </summary>
	public static int GetDataCount(string[] col,string[] op,string[] value)
	{
		List<skill_active_level_info_data> result = GetDataByQuery(col, op, value);
		if (result == null)
		{
			return 0;
		}
		return result.Count ;
	}

	/// <summary>
	/// 根据id获取数据
	/// id;
	/// </summary>
	public static skill_active_level_info_data GetDataById(int id)
	{
		// An unknown id gives null rather than the exception the indexer would throw, and so does
		// every id before LoadAllData has run.
		if (!dataMap.ContainsKey(id))
		{
			
			return null;
		}

		return dataMap[id];
	}

	/// <summary>
	/// Builds fresh row objects from a reader and merges them into the cache. An id not yet in
	/// dataMap is added to both collections, while an id already cached keeps its old object. The
	/// returned list always holds the new objects, so for a cached id it contains an equal but
	/// separate instance.
	/// </summary>
	private static List<skill_active_level_info_data> readData(SqliteDataReader reader)
	{
		List<skill_active_level_info_data> list = new List<skill_active_level_info_data>();
		//id
		int idIndex=reader.GetOrdinal("id");
		//skill_id
		int skill_idIndex=reader.GetOrdinal("skill_id");
		//skill_lv
		int skill_lvIndex=reader.GetOrdinal("skill_lv");
		//skill_up
		int skill_upIndex=reader.GetOrdinal("skill_up");

		while (reader.Read())
		{
			//id
			int id=reader.GetInt32(idIndex);
			//skill_id
			
			int skill_id=reader.GetInt32(skill_idIndex);
			//skill_lv
			
			int skill_lv=reader.GetInt32(skill_lvIndex);
			//skill_up
			
			int skill_up=reader.GetInt32(skill_upIndex);


			skill_active_level_info_data data = new skill_active_level_info_data(id,skill_id,skill_lv,skill_up);
			if (!dataMap.ContainsKey(id))
			{
			  dataMap.Add(id,data);
			}
			// The row type does not override Equals, so Contains compares references and checks
			// whether the cached instance for this id is already listed.
			if (!dataList.Contains(dataMap[id]))
			{
			   dataList.Add(dataMap[id]);
			}
			list.Add(data);

		}
		DataBaseMgr.GetInstance().staticDBA.Close();
		return list;
	}

	/// <summary>
	/// Returns the first row, in dataList order, that passes every condition, or null when none
	/// does or the cache is empty.
	/// </summary>
	public static skill_active_level_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	{
		if (dataList == null || 0 >= dataList.Count)
		{
			return null;
		}
		//预先转换
		
		float[] floatValue = new float[value.Length];
		// Each value is parsed once before the scan. A string that is not an integer leaves 0, so
		// "abc" with "=" matches rows whose column is 0.
		int[] intValue = new int[value.Length];
		for (int i = 0,count = value.Length;i < count;++i)
		{
			float.TryParse(value [i], out floatValue [i]);
			int.TryParse(value [i], out intValue [i]);
		}
		bool result = true;
		for (int i = 0,l1 = dataList.Count; i < l1; ++i)
		{
			result = true;
		

			// Conditions are joined with AND, where col[j], op[j] and value[j] form one test, and
			// the loop stops at the first failure. A column name that matches no branch leaves
			// result unchanged and filters nothing. For example, col {"skill_id","skill_lv"}, op
			// {"=",">="} and value {"5","3"} keep rows with skill_id 5 and skill_lv of at least 3.
			for (int j = 0,l2 = col.Length; j < l2; ++j)
			{
				string colj = col [j];
                                          
				if("id" == colj)
				{
					result = result && IntJudge(dataList[i].id, op [j], intValue [j]);
				}
				else if("skill_id" == colj)
				{
					result = result && IntJudge(dataList[i].skill_id, op [j], intValue [j]);
				}
				else if("skill_lv" == colj)
				{
					result = result && IntJudge(dataList[i].skill_lv, op [j], intValue [j]);
				}
				else if("skill_up" == colj)
				{
					result = result && IntJudge(dataList[i].skill_up, op [j], intValue [j]);
				}
				if (!result)
				{
					break;
				}
			}

			if (result)
			{
				return dataList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Collects every match in dataList order. It gives null for an empty cache but an empty list
	/// when rows exist and none match.
	/// </summary>
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		if (dataList == null || 0 >= dataList.Count)
		{
			return null;
		}

		//预先转换
		
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		for (int i = 0,count = value.Length;i < count;++i)
		{
			float.TryParse(value [i], out floatValue [i]);
			int.TryParse(value [i], out intValue [i]);
		}
		List<skill_active_level_info_data> list = new List<skill_active_level_info_data>();
		bool result = true;
		for (int i = 0,len = dataList.Count; i < len; ++i)
		{
			result = true;
		

			for (int j = 0,l2 = col.Length; j < l2; ++j)
			{
				string colj = col [j];
        
				if("id" == colj)
				{
					result = result && IntJudge(dataList[i].id, op [j], intValue [j]);
				}
				else if("skill_id" == colj)
				{
					result = result && IntJudge(dataList[i].skill_id, op [j], intValue [j]);
				}
				else if("skill_lv" == colj)
				{
					result = result && IntJudge(dataList[i].skill_lv, op [j], intValue [j]);
				}
				else if("skill_up" == colj)
				{
					result = result && IntJudge(dataList[i].skill_up, op [j], intValue [j]);
				}

				if (!result)
				{
					break;
				}
			}
			if (result)
			{
				list.Add(dataList[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// 根据条件进行查询
	/// col:列名
	/// op:运算符
	/// value:结果值
	/// </summary>
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
	{
		// With more than one sort column, the query goes to the database through SelectWhere and
		// is read back by readData, which also caches unseen rows. With one column, the cache is
		// filtered and then sorted in memory by orderItem[0] and orderOp[0] only.
		if (orderItem.Length > 1)
		{   
			SqliteDataReader reader=DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
			return readData(reader);
		}
		List<skill_active_level_info_data> result = GetDataByQuery(col, op, value);
		if (result == null)
		{
			return null;
		}
		string sortColumn = orderItem[0];
		string sortValue = orderOp [0];
		// sortField is shared static state read by AscSort and DescSort, so it has to be set
		// before Sort runs. A name that is not a public field of the row type yields null. Any
		// orderOp other than ASC, in any letter case, sorts descending.
		sortField = typeof(skill_active_level_info_data).GetField(sortColumn);
		if ("ASC" == sortValue.ToUpper())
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
	/// 根据条件进行查询
	/// col:列名
	/// op:运算符
	/// value:结果值
	/// 查询结果区间[start,start+count)
	/// </summary>
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
	{
		// start counts from 1, because GetListByIndex subtracts one before indexing.
		return GetListByIndex(GetDataByQuery(col,op,value),start,count);
	}

	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count)
	{
		// Paging is applied after sorting, so start refers to positions in the sorted result.
		return GetListByIndex (GetDataByQuery (col,op,value,orderItem,orderOp),start,count);

	}

	/// <summary>
	/// The items dictionary is not read; these overloads forward to the matching query without it.
	/// </summary>
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string, string> items)
	{
		return GetDataByQuery(col,op,value);
	}
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string, string> items)
	{
		return GetDataByQuery (col,op,value,orderItem,orderOp);
	}
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string, string> items)
	{
		return GetDataByQuery (col,op,value,start,count);
	}
	public static List<skill_active_level_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string, string> items)
	{
		return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
	}
	public static void LoadAllData()
	{
		// The cache is cleared first because dataMap.Add throws on an existing key, so reloading
		// without clearing would fail on the first row; a duplicate id inside the table still
		// throws.
		UnLoadAllData ();
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
        
		//id
		int idIndex=reader.GetOrdinal("id");
		//skill_id
		int skill_idIndex=reader.GetOrdinal("skill_id");
		//skill_lv
		int skill_lvIndex=reader.GetOrdinal("skill_lv");
		//skill_up
		int skill_upIndex=reader.GetOrdinal("skill_up");

		while (reader.Read())
		{
			//id
			int id=reader.GetInt32(idIndex);
			//skill_id
			
			int skill_id=reader.GetInt32(skill_idIndex);
			//skill_lv
			
			int skill_lv=reader.GetInt32(skill_lvIndex);
			//skill_up
			
			int skill_up=reader.GetInt32(skill_upIndex);


			skill_active_level_info_data data = new skill_active_level_info_data(id,skill_id,skill_lv,skill_up);
			dataMap.Add(id,data);
			dataList.Add(data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}


	public static void UnLoadAllData()
	{
		dataMap.Clear ();
		dataList.Clear ();
	}

	/// <summary>
	/// Copies count rows starting at the 1-based position star and stops early at the end of the
	/// list. With star 3 and count 2, a 10-row list gives indices 2 and 3, but a 3-row list gives
	/// only index 2.
	/// </summary>
	private static List<skill_active_level_info_data> GetListByIndex(List<skill_active_level_info_data> list,int star,int count)
	{
		if (list == null)
		{
			return null;
		}
		List<skill_active_level_info_data> target = new List<skill_active_level_info_data>();
		int i = 0;
		int j = star-1;
		while (i < count)
		{
			if (list.Count <= j)
			{
				return target;
			}
			target.Add(list[j]);
			i++;
			j++;
		}
		return target;
	}
	private static FieldInfo sortField;
	/// <summary>
	/// Compares two rows by the value of sortField; Int32.CompareTo(object) accepts the other row's
	/// boxed value because both come from the same field. When sortField is null or of another
	/// type, every pair compares as 1, so the order does not follow any value.
	/// </summary>
	private static int AscSort(skill_active_level_info_data one,skill_active_level_info_data two)
	{       
		if (sortField == null)
		{
			return 1;
		}
		object valueOne = sortField.GetValue (one);
		if (sortField.FieldType == typeof(string))
		{
			return valueOne.ToString ().CompareTo (sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(float))
		{
			return Convert.ToSingle (valueOne).CompareTo (sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(int))
		{
			return Convert.ToInt32 (valueOne).CompareTo (sortField.GetValue(two));

		}
		return 1;
	}
	/// <summary>
	/// Flips the sign of the AscSort comparison so larger values come first. For example, skill_lv
	/// 2 against 5 gives -1, which is returned as 1, putting 5 ahead.
	/// </summary>
	private static int DescSort(skill_active_level_info_data one,skill_active_level_info_data two)
	{       
		if (sortField == null)
		{
			return 1;
		}
		int result = 0;
		object valueOne = sortField.GetValue (one);
		if (sortField.FieldType == typeof(string))
		{
			result = valueOne.ToString ().CompareTo (sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(float))
		{
			result = Convert.ToSingle (valueOne).CompareTo (sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(int))
		{
			result = Convert.ToInt32 (valueOne).CompareTo (sortField.GetValue(two));
			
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
	/// Applies the SQL-style operator; "&lt;&gt;" and "!=" both mean not equal, and any other
	/// string returns false, so an unknown op rejects the row.
	/// </summary>
	private static bool  IntJudge(int value,string op,int parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = value == parvalue;
			return result;
		}
		if (">" == op)
		{
			result = value > parvalue;
			return result;
		}
		if (">=" == op)
		{
			result = value >= parvalue;
			return result;
		}
		if ("<" == op)
		{
			result = value < parvalue;
			return result;
		}
		if ("<=" == op)
		{
			result = value <= parvalue;
			return result;
		}
		if ("<>" == op || "!=" == op)
		{
			result = value != parvalue;
			return result;
		}
		return result;
	}
	/// <summary>
	/// Equality here tests the difference against float.Epsilon, the smallest positive float, which
	/// amounts to exact equality.
	/// </summary>
	private static bool FloatJudge(float value,string op,float parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = Math.Abs(value - parvalue) < float.Epsilon;
			return result;
		}
		if (">" == op)
		{
			result = value > parvalue;
			return result;
		}
		if (">=" == op)
		{
			result = value >= parvalue;
			return result;
		}
		if ("<" == op)
		{
			result = value < parvalue;
			return result;
		}
		if ("<=" == op)
		{
			result = value <= parvalue;
			return result;
		}
		if ("<>" == op || "!=" == op)
		{
			result = Math.Abs(value - parvalue) > float.Epsilon;
			return result;
		}
		return result;
	}
	/// <summary>
	/// Only equality and inequality exist for strings; ordering operators return false.
	/// </summary>
	private static bool StringJudge(string value,string op,string parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = value == parvalue;
			return result;
		}
		if ("<>" == op || "!=" == op)
		{
			result = value != parvalue;
			return result;
		}
		return result;
		
	}
}
}
