/*
 * Keeps the rows of the skill_config_info SQLite table in memory, where each row holds an id, five
 * skill columns and crit_hit, all read as integers. LoadAllData clears and refills the static
 * dataMap and dataList, and the lookups, counts and filters work on those collections alone. The
 * exception is the query with several sort columns, which asks the database and folds new rows
 * into the cache through readData. Filters test each condition with IntJudge. Single-column sorts
 * pass the field chosen by reflection through the static sortField to AscSort or DescSort, and
 * GetListByIndex slices results into pages.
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
//技能条表<br>
//id:主键
//skill1:释放技能1
//skill2:释放技能2
//skill3:释放技能3
//skill4:释放技能4
//skill5:释放技能5
//crit_hit:命中暴击概率<br>
public class skill_config_info{
	public skill_config_info(){}
	private const string tableName="skill_config_info";
	/// <summary>
	/// Id-keyed view of the cache, sorted by key; it shares its row objects with dataList.
	/// </summary>
	public static SortedList<int,skill_config_info_data> dataMap=new SortedList<int,skill_config_info_data>();
	/// <summary>
	/// Load-order view of the cache; every in-memory filter walks it from the start, so unsorted
	/// results keep this order.
	/// </summary>
	public static List<skill_config_info_data> dataList=new List<skill_config_info_data>();

	public class skill_config_info_data{	
		public int id;
		public int skill1;
		public int skill2;
		public int skill3;
		public int skill4;
		public int skill5;
		public int crit_hit;

		public skill_config_info_data(){}

		public skill_config_info_data(int id,int skill1,int skill2,int skill3,int skill4,int skill5,int crit_hit){
			this.id=id;
			this.skill1=skill1;
			this.skill2=skill2;
			this.skill3=skill3;
			this.skill4=skill4;
			this.skill5=skill5;
			this.crit_hit=crit_hit;
		}
	}

	public static int GetDataCount()
	{
		return dataList.Count;
	}

	/// <summary>
	/// Reports 0 both when nothing matches and when the cache is empty, because the null from the
	/// filter is folded into 0.
	/// </summary>
	public static int GetDataCount(string[] col,string[] op,string[] value)
	{
		List<skill_config_info_data> result = GetDataByQuery(col, op, value);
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
	public static skill_config_info_data GetDataById(int id)
	{
		// Checking first turns a missing id into null instead of an exception from the indexer;
		// before LoadAllData every id is missing.
		if (!dataMap.ContainsKey(id))
		{
			
			return null;
		}

		return dataMap[id];
	}

	/// <summary>
	/// Reads rows produced by a database query into new objects and adds each unseen id to both
	/// cache collections, leaving already cached ids untouched. The returned list gets the new
	/// object even for a cached id, so it can differ by reference from what GetDataById returns.
	/// </summary>
	private static List<skill_config_info_data> readData(SqliteDataReader reader)
	{
		List<skill_config_info_data> list = new List<skill_config_info_data>();
		//id
		int idIndex=reader.GetOrdinal("id");
		//skill1
		int skill1Index=reader.GetOrdinal("skill1");
		//skill2
		int skill2Index=reader.GetOrdinal("skill2");
		//skill3
		int skill3Index=reader.GetOrdinal("skill3");
		//skill4
		int skill4Index=reader.GetOrdinal("skill4");
		//skill5
		int skill5Index=reader.GetOrdinal("skill5");
		//crit_hit
		int crit_hitIndex=reader.GetOrdinal("crit_hit");

		while (reader.Read())
		{
			//id
			int id=reader.GetInt32(idIndex);
			//skill1
			
			int skill1=reader.GetInt32(skill1Index);
			//skill2
			
			int skill2=reader.GetInt32(skill2Index);
			//skill3
			
			int skill3=reader.GetInt32(skill3Index);
			//skill4
			
			int skill4=reader.GetInt32(skill4Index);
			//skill5
			
			int skill5=reader.GetInt32(skill5Index);
			//crit_hit
			
			int crit_hit=reader.GetInt32(crit_hitIndex);


			skill_config_info_data data = new skill_config_info_data(id,skill1,skill2,skill3,skill4,skill5,crit_hit);
			if (!dataMap.ContainsKey(id))
			{
			  dataMap.Add(id,data);
			}
			// Reference comparison, since the row type keeps the default Equals; it stops the
			// cached instance from being listed twice.
			if (!dataList.Contains(dataMap[id]))
			{
			   dataList.Add(dataMap[id]);
			}
			list.Add(data);

		}
		// Close is reached only after Read has returned false for the last row.
		DataBaseMgr.GetInstance().staticDBA.Close();
		return list;
	}

	/// <summary>
	/// Scans dataList in order and returns the first row meeting all conditions; null means no
	/// match or an empty cache.
	/// </summary>
	public static skill_config_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	{
		if (dataList == null || 0 >= dataList.Count)
		{
			return null;
		}
		//预先转换
		
		float[] floatValue = new float[value.Length];
		// Values are parsed to int once per call. A failed parse stores 0, so value "x" with op
		// "<" matches only rows whose column is negative.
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
		

			// Each index j pairs col[j], op[j] and value[j] into one test, and all tests must
			// pass. An unrecognised column name leaves result as it was, so it acts as no
			// condition. col {"skill1","crit_hit"}, op {"=","<"} and value {"7","50"} keep rows
			// whose skill1 is 7 and crit_hit is below 50.
			for (int j = 0,l2 = col.Length; j < l2; ++j)
			{
				string colj = col [j];
                                          
				if("id" == colj)
				{
					result = result && IntJudge(dataList[i].id, op [j], intValue [j]);
				}
				else if("skill1" == colj)
				{
					result = result && IntJudge(dataList[i].skill1, op [j], intValue [j]);
				}
				else if("skill2" == colj)
				{
					result = result && IntJudge(dataList[i].skill2, op [j], intValue [j]);
				}
				else if("skill3" == colj)
				{
					result = result && IntJudge(dataList[i].skill3, op [j], intValue [j]);
				}
				else if("skill4" == colj)
				{
					result = result && IntJudge(dataList[i].skill4, op [j], intValue [j]);
				}
				else if("skill5" == colj)
				{
					result = result && IntJudge(dataList[i].skill5, op [j], intValue [j]);
				}
				else if("crit_hit" == colj)
				{
					result = result && IntJudge(dataList[i].crit_hit, op [j], intValue [j]);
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
	/// Returns every passing row in dataList order. The result is null only for an empty cache, and
	/// an empty list when rows exist but none pass.
	/// </summary>
	public static List<skill_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
		List<skill_config_info_data> list = new List<skill_config_info_data>();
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
				else if("skill1" == colj)
				{
					result = result && IntJudge(dataList[i].skill1, op [j], intValue [j]);
				}
				else if("skill2" == colj)
				{
					result = result && IntJudge(dataList[i].skill2, op [j], intValue [j]);
				}
				else if("skill3" == colj)
				{
					result = result && IntJudge(dataList[i].skill3, op [j], intValue [j]);
				}
				else if("skill4" == colj)
				{
					result = result && IntJudge(dataList[i].skill4, op [j], intValue [j]);
				}
				else if("skill5" == colj)
				{
					result = result && IntJudge(dataList[i].skill5, op [j], intValue [j]);
				}
				else if("crit_hit" == colj)
				{
					result = result && IntJudge(dataList[i].crit_hit, op [j], intValue [j]);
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
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
	{
		// Two or more sort columns send the whole query to the database via SelectWhere, which
		// also merges unseen rows into the cache through readData. A single column filters the
		// cache and sorts it here using only orderItem[0] and orderOp[0].
		if (orderItem.Length > 1)
		{   
			SqliteDataReader reader=DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
			return readData(reader);
		}
		List<skill_config_info_data> result = GetDataByQuery(col, op, value);
		if (result == null)
		{
			return null;
		}
		string sortColumn = orderItem[0];
		string sortValue = orderOp [0];
		// AscSort and DescSort read this static field, so it must be assigned before Sort. A
		// column name with no matching public field leaves it null. orderOp is compared in upper
		// case, so "asc" also sorts ascending, and any other value sorts descending.
		sortField = typeof(skill_config_info_data).GetField(sortColumn);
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
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
	{
		// start is 1-based; start 1 with count 10 gives the first ten matches.
		return GetListByIndex(GetDataByQuery(col,op,value),start,count);
	}

	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count)
	{
		// The slice is taken from the already sorted list, so pages follow the requested order.
		return GetListByIndex (GetDataByQuery (col,op,value,orderItem,orderOp),start,count);

	}

	/// <summary>
	/// The extra items argument is unused by these forwarding overloads.
	/// </summary>
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string, string> items)
	{
		return GetDataByQuery(col,op,value);
	}
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string, string> items)
	{
		return GetDataByQuery (col,op,value,orderItem,orderOp);
	}
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string, string> items)
	{
		return GetDataByQuery (col,op,value,start,count);
	}
	public static List<skill_config_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string, string> items)
	{
		return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
	}
	public static void LoadAllData()
	{
		// Clearing before reading matters because dataMap.Add throws on a key that is already
		// present; two rows with the same id in the table still throw.
		UnLoadAllData ();
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
        
		//id
		int idIndex=reader.GetOrdinal("id");
		//skill1
		int skill1Index=reader.GetOrdinal("skill1");
		//skill2
		int skill2Index=reader.GetOrdinal("skill2");
		//skill3
		int skill3Index=reader.GetOrdinal("skill3");
		//skill4
		int skill4Index=reader.GetOrdinal("skill4");
		//skill5
		int skill5Index=reader.GetOrdinal("skill5");
		//crit_hit
		int crit_hitIndex=reader.GetOrdinal("crit_hit");

		while (reader.Read())
		{
			//id
			int id=reader.GetInt32(idIndex);
			//skill1
			
			int skill1=reader.GetInt32(skill1Index);
			//skill2
			
			int skill2=reader.GetInt32(skill2Index);
			//skill3
			
			int skill3=reader.GetInt32(skill3Index);
			//skill4
			
			int skill4=reader.GetInt32(skill4Index);
			//skill5
			
			int skill5=reader.GetInt32(skill5Index);
			//crit_hit
			
			int crit_hit=reader.GetInt32(crit_hitIndex);


			skill_config_info_data data = new skill_config_info_data(id,skill1,skill2,skill3,skill4,skill5,crit_hit);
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
	/// Returns up to count rows beginning at the 1-based position star and stops quietly at the end
	/// of the list. For a 4-row list with star 2 and count 5, indices 1, 2 and 3 are returned; a
	/// null list stays null.
	/// </summary>
	private static List<skill_config_info_data> GetListByIndex(List<skill_config_info_data> list,int star,int count)
	{
		if (list == null)
		{
			return null;
		}
		List<skill_config_info_data> target = new List<skill_config_info_data>();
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
	/// Orders two rows by the field in sortField, comparing the first row's value with the boxed
	/// value of the second. With sortField null or of an unlisted type, every call returns 1, so
	/// the sort does not follow any value.
	/// </summary>
	private static int AscSort(skill_config_info_data one,skill_config_info_data two)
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
	/// Inverts AscSort's result to put larger values first. For example, skill3 10 against 4
	/// compares as 1, which is returned as -1, so the row with 10 comes first.
	/// </summary>
	private static int DescSort(skill_config_info_data one,skill_config_info_data two)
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
	/// Evaluates one comparison between a row value and a parsed query value. "&lt;&gt;" and "!="
	/// are synonyms, and an unrecognised operator yields false, which fails the row.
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
	/// Ordering operators compare directly, while equality and inequality test the difference
	/// against float.Epsilon, the smallest positive float, so only identical values count as equal.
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
	/// Strings support only "=", "&lt;&gt;" and "!="; every other operator returns false.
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
