/*
 * Keeps an in-memory copy of the ini_form_info SQLite table and answers filtered, sorted and paged
 * queries against it. LoadAllData clears both caches, reads the whole table, and fills dataMap
 * (keyed by id) and dataList (in read order); most query methods then scan dataList without
 * touching the database. A filter is three parallel arrays of column names, operators and values,
 * all ANDed, with values compared as integers. A query that orders by more than one column is sent
 * to the database instead, and readData merges the returned rows into the caches. Both read paths
 * close the shared staticDBA connection when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using ZensaRix.Util;


using System.Reflection;
namespace ZensaRix.Db
{
public class ini_form_info
{
	private const string tableName = "ini_form_info";

/// <summary>
/// One table row. The fields carry the column names, so AscSort and DescSort can look a field up by
/// the orderItem name; renaming a field changes which names can sort.
/// </summary>
public class ini_form_info_data
{
	public int id ;
	public int level_id ;
	public int hero_id ;
	public int card_id ;
	public int suits ;
	public int num ;
	public int level ;
	public int quality ;
	public int grade ;
	public int star ;
	public int show_type ;
	public int status ;
	public int wave ;
	public int skill_order ;
	public int pos_x ;
	public int pos_z ;
	public int team_type ;
	public ini_form_info_data()
	{
	}
	/// <summary>
	/// The argument order matches the column order that readData and LoadAllData pass in.
	/// </summary>
	public ini_form_info_data(int id,int level_id,int hero_id,int card_id,int suits,int num,int level,int quality,int grade,int star,int show_type,int status,int wave,int skill_order,int pos_x,int pos_z,int team_type)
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
		this.team_type = team_type;
	}
}
	/// <summary>
	/// Maps id to row. LoadAllData adds with SortedList.Add, which throws if the table repeats an
	/// id; readData checks the key first and keeps the earlier object.
	/// </summary>
	public static SortedList<int, ini_form_info_data> dataMap = new SortedList<int, ini_form_info_data>();
	/// <summary>
	/// Holds the same objects as dataMap, in the order the table was read. Every in-memory query
	/// scans this list, so its results keep this order.
	/// </summary>
	public static List<ini_form_info_data> dataList = new List<ini_form_info_data>();
	/// <summary>
	/// Returns 0 until LoadAllData has run.
	/// </summary>
	public static int GetDataCount()
	{
		return dataList.Count;
	}
	/// <summary>
	/// Returns 0 rather than null when the cache is empty, because GetDataByQuery returns null in
	/// that case.
	/// </summary>
	public static int GetDataCount(string[] col, string[] op, string[] value)
	{
		List<ini_form_info_data> query_list = GetDataByQuery(col, op, value);
		if (null == query_list)
		{
			return 0;
		}
		return query_list.Count;
	}
	/// <summary>
	/// Returns null for an id that is not cached, including before LoadAllData.
	/// </summary>
	public static ini_form_info_data GetDataById(int id)
	{
		if(!dataMap.ContainsKey(id))
		{
			return null;
		}
		return dataMap[id];
	}
	/// <summary>
	/// Turns every row of a reader over this table into a row object, adds new ids to the caches,
	/// and returns all rows read. The reader must come from staticDBA, because the connection is
	/// closed once the reader is drained.
	/// </summary>
	private static List<ini_form_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
	{
		List<ini_form_info_data> list = new List<ini_form_info_data>();
		// Ordinals are looked up once, before the loop; a missing column fails here before any row
		// is read.
		int idIndex = reader.GetOrdinal("id");
		int level_idIndex = reader.GetOrdinal("level_id");
		int hero_idIndex = reader.GetOrdinal("hero_id");
		int card_idIndex = reader.GetOrdinal("card_id");
		int suitsIndex = reader.GetOrdinal("suits");
		int numIndex = reader.GetOrdinal("num");
		int levelIndex = reader.GetOrdinal("level");
		int qualityIndex = reader.GetOrdinal("quality");
		int gradeIndex = reader.GetOrdinal("grade");
		int starIndex = reader.GetOrdinal("star");
		int show_typeIndex = reader.GetOrdinal("show_type");
		int statusIndex = reader.GetOrdinal("status");
		int waveIndex = reader.GetOrdinal("wave");
		int skill_orderIndex = reader.GetOrdinal("skill_order");
		int pos_xIndex = reader.GetOrdinal("pos_x");
		int pos_zIndex = reader.GetOrdinal("pos_z");
		int team_typeIndex = reader.GetOrdinal("team_type");
		while(reader.Read())
		{
		// Each column is read with GetInt32, so every column must hold an integer value.
		int id = reader.GetInt32(idIndex);
		int level_id = reader.GetInt32(level_idIndex);
		int hero_id = reader.GetInt32(hero_idIndex);
		int card_id = reader.GetInt32(card_idIndex);
		int suits = reader.GetInt32(suitsIndex);
		int num = reader.GetInt32(numIndex);
		int level = reader.GetInt32(levelIndex);
		int quality = reader.GetInt32(qualityIndex);
		int grade = reader.GetInt32(gradeIndex);
		int star = reader.GetInt32(starIndex);
		int show_type = reader.GetInt32(show_typeIndex);
		int status = reader.GetInt32(statusIndex);
		int wave = reader.GetInt32(waveIndex);
		int skill_order = reader.GetInt32(skill_orderIndex);
		int pos_x = reader.GetInt32(pos_xIndex);
		int pos_z = reader.GetInt32(pos_zIndex);
		int team_type = reader.GetInt32(team_typeIndex);
			ini_form_info_data obj = new ini_form_info_data(id, level_id, hero_id, card_id, suits, num, level, quality, grade, star, show_type, status, wave, skill_order, pos_x, pos_z, team_type);
			// A row whose id is already cached keeps the earlier object in dataMap and dataList;
			// the new object still goes into the returned list.
			if(!dataMap.ContainsKey(id))
			{
				dataMap.Add(id, obj);
			}
			// Contains compares references, so the check uses the object cached under this id,
			// not the newly built one.
			if(!dataList.Contains(dataMap[id]))
			{
				dataList.Add(dataMap[id]);
			}
			list.Add(obj);
		}
		// Closing here means the caller gets a finished list and does not close the connection
		// itself.
		DataBaseMgr.GetInstance().staticDBA.Close();
		return list;
	}

	/// <summary>
	/// Uses the same filter as GetDataByQuery but stops at the first match in dataList order.
	/// Returns null on no match or an empty cache, and with an empty col array it returns the first
	/// cached row.
	/// </summary>
	public static ini_form_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
		{
			return null;
		}
		// int.TryParse sets its out value to 0 on failure, so a value like "abc" or "2.5" becomes
		// 0; with "=" it then matches rows whose column holds 0. The float array is filled, but
		// every column here is compared with IntJudge.
		float[] parFloatValue = new float[value.Length];
		int[] parIntValue = new int[value.Length];
		for(int i = 0, n = value.Length; i < n; i++)
		{
			float.TryParse(value[i], out parFloatValue[i]);
			int.TryParse(value[i], out parIntValue[i]);
		}
		bool check = true;
		for (int j = 0, n = dataList.Count; j < n; j++)
		{
			// Reset for each row. A column name that none of the branches match leaves check
			// unchanged, so it adds no condition.
			check = true;
			// col, op and value are read with the same index k, so op and value need at least as
			// many entries as col.
			for(int k = 0; k < col.Length; k++)
			{
				string column = col[k];
				if("id" == column)
				{
					check = check && IntJudge(dataList[j].id, op[k], parIntValue[k]);
				}
				else if("level_id" == column)
				{
					check = check && IntJudge(dataList[j].level_id, op[k], parIntValue[k]);
				}
				else if("hero_id" == column)
				{
					check = check && IntJudge(dataList[j].hero_id, op[k], parIntValue[k]);
				}
				else if("card_id" == column)
				{
					check = check && IntJudge(dataList[j].card_id, op[k], parIntValue[k]);
				}
				else if("suits" == column)
				{
					check = check && IntJudge(dataList[j].suits, op[k], parIntValue[k]);
				}
				else if("num" == column)
				{
					check = check && IntJudge(dataList[j].num, op[k], parIntValue[k]);
				}
				else if("level" == column)
				{
					check = check && IntJudge(dataList[j].level, op[k], parIntValue[k]);
				}
				else if("quality" == column)
				{
					check = check && IntJudge(dataList[j].quality, op[k], parIntValue[k]);
				}
				else if("grade" == column)
				{
					check = check && IntJudge(dataList[j].grade, op[k], parIntValue[k]);
				}
				else if("star" == column)
				{
					check = check && IntJudge(dataList[j].star, op[k], parIntValue[k]);
				}
				else if("show_type" == column)
				{
					check = check && IntJudge(dataList[j].show_type, op[k], parIntValue[k]);
				}
				else if("status" == column)
				{
					check = check && IntJudge(dataList[j].status, op[k], parIntValue[k]);
				}
				else if("wave" == column)
				{
					check = check && IntJudge(dataList[j].wave, op[k], parIntValue[k]);
				}
				else if("skill_order" == column)
				{
					check = check && IntJudge(dataList[j].skill_order, op[k], parIntValue[k]);
				}
				else if("pos_x" == column)
				{
					check = check && IntJudge(dataList[j].pos_x, op[k], parIntValue[k]);
				}
				else if("pos_z" == column)
				{
					check = check && IntJudge(dataList[j].pos_z, op[k], parIntValue[k]);
				}
				else if("team_type" == column)
				{
					check = check && IntJudge(dataList[j].team_type, op[k], parIntValue[k]);
				}
				// Stops at the first failed condition, because the remaining ones cannot turn the
				// AND back to true.
				if (false == check)
				{
					break;
				}
			}
			if (check)
			{
				return dataList[j];
			}
		}
		return null;
	}
	/// <summary>
	/// Core in-memory filter used by every other query overload. Returns null on an empty cache and
	/// an empty list when nothing matches.
	/// </summary>
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
		{
			return null;
		}
		float[] parFloatValue = new float[value.Length];
		int[] parIntValue = new int[value.Length];
		for(int i = 0, n = value.Length; i < n; i++)
		{
			float.TryParse(value[i], out parFloatValue[i]);
			int.TryParse(value[i], out parIntValue[i]);
		}
		// The list is new, but its elements are the cached objects, so changing a returned row
		// changes the cache.
		List<ini_form_info_data> dataList1 = new List<ini_form_info_data>();
		bool check = true;
		for (int j = 0, n = dataList.Count; j < n; j++)
		{
			check = true;
			for(int k = 0; k < col.Length; k++)
			{
				string column = col[k];
				if("id" == column)
				{
					check = check && IntJudge(dataList[j].id, op[k], parIntValue[k]);
				}
				else if("level_id" == column)
				{
					check = check && IntJudge(dataList[j].level_id, op[k], parIntValue[k]);
				}
				else if("hero_id" == column)
				{
					check = check && IntJudge(dataList[j].hero_id, op[k], parIntValue[k]);
				}
				else if("card_id" == column)
				{
					check = check && IntJudge(dataList[j].card_id, op[k], parIntValue[k]);
				}
				else if("suits" == column)
				{
					check = check && IntJudge(dataList[j].suits, op[k], parIntValue[k]);
				}
				else if("num" == column)
				{
					check = check && IntJudge(dataList[j].num, op[k], parIntValue[k]);
				}
				else if("level" == column)
				{
					check = check && IntJudge(dataList[j].level, op[k], parIntValue[k]);
				}
				else if("quality" == column)
				{
					check = check && IntJudge(dataList[j].quality, op[k], parIntValue[k]);
				}
				else if("grade" == column)
				{
					check = check && IntJudge(dataList[j].grade, op[k], parIntValue[k]);
				}
				else if("star" == column)
				{
					check = check && IntJudge(dataList[j].star, op[k], parIntValue[k]);
				}
				else if("show_type" == column)
				{
					check = check && IntJudge(dataList[j].show_type, op[k], parIntValue[k]);
				}
				else if("status" == column)
				{
					check = check && IntJudge(dataList[j].status, op[k], parIntValue[k]);
				}
				else if("wave" == column)
				{
					check = check && IntJudge(dataList[j].wave, op[k], parIntValue[k]);
				}
				else if("skill_order" == column)
				{
					check = check && IntJudge(dataList[j].skill_order, op[k], parIntValue[k]);
				}
				else if("pos_x" == column)
				{
					check = check && IntJudge(dataList[j].pos_x, op[k], parIntValue[k]);
				}
				else if("pos_z" == column)
				{
					check = check && IntJudge(dataList[j].pos_z, op[k], parIntValue[k]);
				}
				else if("team_type" == column)
				{
					check = check && IntJudge(dataList[j].team_type, op[k], parIntValue[k]);
				}
				if (false == check)
				{
					break;
				}
			}
			if (check)
			{
				dataList1.Add(dataList[j]);
			}
		}
		return dataList1;
	}
	/// <summary>
	/// Filters, then orders.
	/// </summary>
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		// With more than one order column, filtering and ordering are done by SelectWhere in the
		// database. The rows pass through readData, so they also enter the caches, and this path
		// works even before LoadAllData.
		if (1 < orderItem.Length)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		List<ini_form_info_data> list = GetDataByQuery(col, op, value);
		if (null == list)
		{
			return null;
		}
		// Only the first order column and direction are used on the in-memory path.
		string column = orderItem[0];
		string desc = orderOp[0];
 		// The comparers read this static field, so it must be set before Sort runs. GetField
 		// returns null for a name that is not a public field, and both comparers then return 1.
 		sortField = typeof(ini_form_info_data).GetField(column);
		// Any direction other than "ASC" in any letter case, such as "desc" or "", sorts
		// descending.
		if ("ASC" == desc.ToUpper())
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
	/// start is 1-based; see GetListByIndex.
	/// </summary>
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		return GetListByIndex(GetDataByQuery(col, op, value), start, count);
	}
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
	}
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value);
	}
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp);
	}
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, start, count);
	}
	public static List<ini_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
	}
	/// <summary>
	/// Clears first so that calling it again reloads the table instead of adding a second copy.
	/// </summary>
	public static void LoadAllData()
	{
		UnLoadAllData();
		Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		int idIndex = reader.GetOrdinal("id");
		int level_idIndex = reader.GetOrdinal("level_id");
		int hero_idIndex = reader.GetOrdinal("hero_id");
		int card_idIndex = reader.GetOrdinal("card_id");
		int suitsIndex = reader.GetOrdinal("suits");
		int numIndex = reader.GetOrdinal("num");
		int levelIndex = reader.GetOrdinal("level");
		int qualityIndex = reader.GetOrdinal("quality");
		int gradeIndex = reader.GetOrdinal("grade");
		int starIndex = reader.GetOrdinal("star");
		int show_typeIndex = reader.GetOrdinal("show_type");
		int statusIndex = reader.GetOrdinal("status");
		int waveIndex = reader.GetOrdinal("wave");
		int skill_orderIndex = reader.GetOrdinal("skill_order");
		int pos_xIndex = reader.GetOrdinal("pos_x");
		int pos_zIndex = reader.GetOrdinal("pos_z");
		int team_typeIndex = reader.GetOrdinal("team_type");
		while(reader.Read())
		{
		int id = reader.GetInt32(idIndex);
		int level_id = reader.GetInt32(level_idIndex);
		int hero_id = reader.GetInt32(hero_idIndex);
		int card_id = reader.GetInt32(card_idIndex);
		int suits = reader.GetInt32(suitsIndex);
		int num = reader.GetInt32(numIndex);
		int level = reader.GetInt32(levelIndex);
		int quality = reader.GetInt32(qualityIndex);
		int grade = reader.GetInt32(gradeIndex);
		int star = reader.GetInt32(starIndex);
		int show_type = reader.GetInt32(show_typeIndex);
		int status = reader.GetInt32(statusIndex);
		int wave = reader.GetInt32(waveIndex);
		int skill_order = reader.GetInt32(skill_orderIndex);
		int pos_x = reader.GetInt32(pos_xIndex);
		int pos_z = reader.GetInt32(pos_zIndex);
		int team_type = reader.GetInt32(team_typeIndex);
			ini_form_info_data obj = new ini_form_info_data(id, level_id, hero_id, card_id, suits, num, level, quality, grade, star, show_type, status, wave, skill_order, pos_x, pos_z, team_type);
			// Add throws if an id repeats, so the table's ids must be unique.
			dataMap.Add(id, obj);
			dataList.Add(obj);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}
	public static void UnLoadAllData()
	{
		dataMap.Clear();
		dataList.Clear();
	}
	/// <summary>
	/// Copies up to count items, starting at the 1-based position star. For example, with 5 items,
	/// star 3 and count 2, the copy takes indexes 2 and 3; with star 5 and count 3, only index 4
	/// exists, so it returns one item.
	/// </summary>
	private static List<ini_form_info_data> GetListByIndex(List<ini_form_info_data> list, int star, int count)
	{
		if (null == list)
		{
			return null;
		}
		List<ini_form_info_data> list1 = new List<ini_form_info_data>();
		int num = 0;
		int index = star - 1;
		while (num < count)
		{
			// Ends early, with fewer than count items, when the source runs out.
			if (list.Count <= index)
			{
				return list1;
			}
			list1.Add(list[index]);
			num++;
			index++;
		}
		return list1;
	}

	/// <summary>
	/// The field the comparers read, set by the ordering GetDataByQuery just before each in-memory
	/// Sort.
	/// </summary>
	private static FieldInfo sortField = null;

	/// <summary>
	/// Reads the sort field from both rows through reflection. The first row's value is converted
	/// to the field's type and compared with the second row's boxed value through
	/// CompareTo(object). A field type other than string, float or int returns 1.
	/// </summary>
	private static int AscSort(ini_form_info_data one, ini_form_info_data two)
	{
		if (null == sortField)
		{
			return 1;
		}
		object obj1 = sortField.GetValue(one);
		if(sortField.FieldType == typeof(string))
		{

			return obj1.ToString().CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(float))
		{
			return Convert.ToSingle(obj1).CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(int))
		{
			// The int fields compare numerically: 3 against 7 gives a negative result, so 3 sorts
			// first.
			return Convert.ToInt32(obj1).CompareTo(sortField.GetValue(two));
		}
		return 1;
	}

	/// <summary>
	/// Makes the same comparison as AscSort, then flips the sign: 7 against 3 gives a positive
	/// result, which returns -1, so 7 sorts first.
	/// </summary>
	private static int DescSort(ini_form_info_data one, ini_form_info_data two)
	{
		if (null == sortField)
		{
			return 1;
		}
		int result = 0;
		object obj1 = sortField.GetValue(one);
		if (sortField.FieldType == typeof(string))
		{
			result = obj1.ToString().CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(float))
		{
			result = Convert.ToSingle(obj1).CompareTo(sortField.GetValue(two));
		}
		else if (sortField.FieldType == typeof(int))
		{
			result = Convert.ToInt32(obj1).CompareTo(sortField.GetValue(two));
		}
		if (0 < result)
		{
			return -1;
		}
		else if (0 > result)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Supports =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; and !=. Any other operator, such as "==",
	/// returns false, so that condition matches no row.
	/// </summary>
	private static bool IntJudge(int value, string op, int parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = value == parvalue;
		}
		else if (">" == op)
		{
			result = value > parvalue;
		}
		else if (">=" == op)
		{
			result = value >= parvalue;
		}
		else if ("<" == op)
		{
			result = value < parvalue;
		}
		else if ("<=" == op)
		{
			result = value <= parvalue;
		}
		else if ("<>" == op || "!=" == op)
		{
			result = value != parvalue;
		}
		return result;
	}

	/// <summary>
	/// Works like IntJudge for floats. float.Epsilon is the smallest positive float, so "=" holds
	/// only when the two values are equal.
	/// </summary>
	private static bool FloatJudge(float value, string op, float parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = Math.Abs(value - parvalue) < float.Epsilon;
		}
		else if (">" == op)
		{
			result = value > parvalue;
		}
		else if (">=" == op)
		{
			result = value >= parvalue;
		}
		else if ("<" == op)
		{
			result = value < parvalue;
		}
		else if ("<=" == op)
		{
			result = value <= parvalue;
		}
		else if ("<>" == op || "!=" == op)
		{
			result = Math.Abs(value - parvalue) > float.Epsilon;
		}
		return result;
	}

	/// <summary>
	/// Supports only equality and inequality; any other operator returns false.
	/// </summary>
	private static bool StringJudge(string value, string op, string parvalue)
	{
		bool result = false;
		if ("=" == op)
		{
			result = value == parvalue;
		}
		else if ("<>" == op || "!=" == op)
		{
			result = value != parvalue;
		}
		return result;
	}
}
}
