/*
 * Caches the SQLite table bag_info in memory, keyed by id, and serves lookups and filtered, sorted
 * or paged queries over that cache. LoadAllData fills dataMap and dataList from a full read
 * through DataBaseMgr's staticDBA. GetDataById then reads the map, and the query methods scan the
 * list, ANDing one IntJudge condition per entry of col. A single order key is sorted in memory
 * through the static sortField. Several keys are sent to the database by SelectWhere, and readData
 * merges the returned rows into the cache; GetListByIndex then pages results from a 1-based start.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZensaRix.Db
{
	public class bag_info
	{
		/// <summary>
		/// Row holder with one int field per column; because it keeps default reference equality,
		/// dataList.Contains in readData compares object identity.
		/// </summary>
		public class bag_info_data
		{
			public int id;
			public int bag_type;
			public int bag_name;
			public int pkg_limit;
			public int diamond;
			public int add_num;
			public bag_info_data(){}
			public bag_info_data(int id,int bag_type,int bag_name,int pkg_limit,int diamond,int add_num)
			{
				this.id = id;
				this.bag_type = bag_type;
				this.bag_name = bag_name;
				this.pkg_limit = pkg_limit;
				this.diamond = diamond;
				this.add_num = add_num;
			}
		}
		/// <summary>
		/// Table name used by both the full load and the multi-key database query.
		/// </summary>
		private static string tableName = "bag_info";

		/// <summary>
		/// Sorted by id; ids must be unique for LoadAllData, whose Add throws on a repeated key.
		/// </summary>
		public static SortedList<int,bag_info_data> dataMap = new SortedList<int,bag_info_data>();

		/// <summary>
		/// Load-order list of the same objects as dataMap; its order fixes which row
		/// GetFirstDataByQuery finds first.
		/// </summary>
		public static List<bag_info_data> dataList = new List<bag_info_data>();

		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// Reports 0 when the cache is empty, because the filter then returns null.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<bag_info_data> queryResult = GetDataByQuery(col, op, value);
			if(null == queryResult)
			{
				return 0;
			}
			return queryResult.Count;
		}

		/// <summary>
		/// Returns null for an unknown id.
		/// </summary>
		public static bag_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Reads rows from a SelectWhere reader, resolving each column's position by name before
		/// the loop.
		/// </summary>
		private static List<bag_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			List<bag_info_data> queryResult = new List<bag_info_data>();
			int idIndex = reader.GetOrdinal("id");
			int bag_typeIndex = reader.GetOrdinal("bag_type");
			int bag_nameIndex = reader.GetOrdinal("bag_name");
			int pkg_limitIndex = reader.GetOrdinal("pkg_limit");
			int diamondIndex = reader.GetOrdinal("diamond");
			int add_numIndex = reader.GetOrdinal("add_num");
			while(reader.Read())
			{
				int id = reader.GetInt32(idIndex);
				int bag_type = reader.GetInt32(bag_typeIndex);
				int bag_name = reader.GetInt32(bag_nameIndex);
				int pkg_limit = reader.GetInt32(pkg_limitIndex);
				int diamond = reader.GetInt32(diamondIndex);
				int add_num = reader.GetInt32(add_numIndex);
				bag_info_data data = new bag_info_data(id, bag_type, bag_name, pkg_limit, diamond, add_num);
				// Only a new id is cached. For an id already present, the earlier object stays in
				// dataMap and dataList, while queryResult still receives the newly built one.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				if(!dataList.Contains(dataMap[id]))
				{
					dataList.Add(dataMap[id]);
				}
				queryResult.Add(data);
			}
			// Closes the shared staticDBA after the last row is read.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return queryResult;
		}

		/// <summary>
		/// Returns the first matching row in dataList order, or null for no match or an empty
		/// cache.
		/// </summary>
		public static bag_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			// A value string that is not an integer becomes 0 in iValue. op and value need an
			// entry for every entry of col.
			float[] fValue = new float[value.Length];
			int[] iValue = new int[value.Length];
			for(int index = 0, len = value.Length; index < len; index++)
			{
				float.TryParse(value[index],out fValue[index]);
				int.TryParse(value[index],out iValue[index]);
			}
			bool conditionFlag = true;
			for(int index = 0, len = dataList.Count; index < len; index++)
			{
				// Conditions are ANDed; a col entry naming no field is skipped, so an empty col
				// matches the first cached row.
				conditionFlag = true;
				for(int colIndex = 0; colIndex < col.Length; colIndex++)
				{
					string singleCol = col[colIndex];
					if("id" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].id, op[colIndex], iValue[colIndex]);
					}
					else if("bag_type" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].bag_type, op[colIndex], iValue[colIndex]);
					}
					else if("bag_name" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].bag_name, op[colIndex], iValue[colIndex]);
					}
					else if("pkg_limit" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].pkg_limit, op[colIndex], iValue[colIndex]);
					}
					else if("diamond" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].diamond, op[colIndex], iValue[colIndex]);
					}
					else if("add_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].add_num, op[colIndex], iValue[colIndex]);
					}
					if(!conditionFlag)
					{
						break;
					}
				}
				if(conditionFlag)
				{
					return dataList[index];
				}
			}
			return null;
		}

		/// <summary>
		/// Example: col {"bag_type"}, op {"="}, value {"2"} returns every cached row whose bag_type
		/// is 2. A loaded cache with no match gives an empty list, while an empty cache gives null.
		/// </summary>
		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			float[] fValue = new float[value.Length];
			int[] iValue = new int[value.Length];
			for(int index = 0, len = value.Length; index < len; index++)
			{
				float.TryParse(value[index],out fValue[index]);
				int.TryParse(value[index],out iValue[index]);
			}
			List<bag_info_data> queryResult = new List<bag_info_data>();
			bool conditionFlag = true;
			for(int index = 0, len = dataList.Count; index < len; index++)
			{
				conditionFlag = true;
				for(int colIndex = 0; colIndex < col.Length; colIndex++)
				{
					string singleCol = col[colIndex];
					if("id" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].id, op[colIndex], iValue[colIndex]);
					}
					else if("bag_type" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].bag_type, op[colIndex], iValue[colIndex]);
					}
					else if("bag_name" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].bag_name, op[colIndex], iValue[colIndex]);
					}
					else if("pkg_limit" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].pkg_limit, op[colIndex], iValue[colIndex]);
					}
					else if("diamond" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].diamond, op[colIndex], iValue[colIndex]);
					}
					else if("add_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].add_num, op[colIndex], iValue[colIndex]);
					}
					if(!conditionFlag)
					{
						break;
					}
				}
				if(conditionFlag)
				{
					queryResult.Add(dataList[index]);
				}
			}
			return queryResult;
		}

		/// <summary>
		/// Several order keys go to the database through SelectWhere and bypass the cache check;
		/// one key sorts the in-memory result, so orderItem and orderOp must not be empty.
		/// </summary>
		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if(orderItem.Length > 1)
			{
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName ,new string[]{ "*" },col,op,value,orderItem,orderOp);
				return readData(reader);
			}
			List<bag_info_data> queryResult = GetDataByQuery(col, op, value);
			if(null == queryResult)
			{
				return null;
			}
			string orderItemStr = orderItem[0];
			string orderOpStr = orderOp[0];
			// Sets the static sortField that AscSort and DescSort read during Sort; a name with no
			// matching public field makes both comparers return 1 for every pair.
			sortField = typeof(bag_info_data).GetField(orderItemStr);
			// The direction test ignores case; any text other than asc sorts descending.
			if("ASC" == orderOpStr.ToUpper())
			{
				queryResult.Sort(new Comparison<bag_info_data>(AscSort));
			}
			else
			{
				queryResult.Sort(new Comparison<bag_info_data>(DescSort));
			}
			return queryResult;
		}

		/// <summary>
		/// start counts from 1, so start 1 begins at the first match.
		/// </summary>
		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			List<bag_info_data> queryResult = GetDataByQuery(col, op, value);
			return GetListByIndex(queryResult, start, count);
		}

		/// <summary>
		/// Pages are taken after sorting, from the ordered list.
		/// </summary>
		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			List<bag_info_data> queryResult = GetDataByQuery(col, op, value, orderItem, orderOp);
			return GetListByIndex(queryResult, start, count);
		}

		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears the cache before reading, so reloading replaces the rows instead of adding to
		/// them.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int idIndex = reader.GetOrdinal("id");
			int bag_typeIndex = reader.GetOrdinal("bag_type");
			int bag_nameIndex = reader.GetOrdinal("bag_name");
			int pkg_limitIndex = reader.GetOrdinal("pkg_limit");
			int diamondIndex = reader.GetOrdinal("diamond");
			int add_numIndex = reader.GetOrdinal("add_num");
			while(reader.Read())
			{
				int id = reader.GetInt32(idIndex);
				int bag_type = reader.GetInt32(bag_typeIndex);
				int bag_name = reader.GetInt32(bag_nameIndex);
				int pkg_limit = reader.GetInt32(pkg_limitIndex);
				int diamond = reader.GetInt32(diamondIndex);
				int add_num = reader.GetInt32(add_numIndex);
				bag_info_data data = new bag_info_data(id, bag_type, bag_name, pkg_limit, diamond, add_num);
				dataMap.Add(id, data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// After this, the in-memory queries return null until LoadAllData runs again.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Example: a list of 4 with star 2 and count 10 yields indexes 1 to 3, returning as soon
		/// as the list runs out.
		/// </summary>
		private static List<bag_info_data> GetListByIndex(List<bag_info_data> list, int star, int count)
		{
			if(null == list)
			{
				return null;
			}
			List<bag_info_data> queryResult = new List<bag_info_data>();
			int addCount = 0;
			int addIndex = star - 1;
			while(addCount < count)
			{
				if(list.Count <= addIndex)
				{
					return queryResult;
				}
				queryResult.Add(list[addIndex]);
				addCount++;
				addIndex++;
			}
			return queryResult;
		}

		/// <summary>
		/// Holds the field chosen by the latest single-key ordered query.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// All bag_info_data fields are int, so the int branch gives the ascending comparison.
		/// </summary>
		private static int AscSort(bag_info_data one, bag_info_data two)
		{
			if(null == sortField)
			{
				return 1;
			}
			object oneValue = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				return oneValue.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}

		/// <summary>
		/// Reverses AscSort's result. Example: pkg_limit 30 against 20 compares as positive, so
		/// this returns -1 and 30 sorts first.
		/// </summary>
		private static int DescSort(bag_info_data one, bag_info_data two)
		{
			if(null == sortField)
			{
				return 1;
			}
			int result = 0;
			object oneValue = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				result = oneValue.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			if(result > 0)
			{
				return -1;
			}
			if(result < 0)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Maps the operator text to an int comparison; &lt;&gt; and != both mean not equal, and an
		/// unrecognised operator gives false.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool resultFlag = false;
			if("=" == op)
			{
				resultFlag = (value == parvalue);
			}
			else if(">" == op)
			{
				resultFlag = (value > parvalue);
			}
			else if(">=" == op)
			{
				resultFlag = (value >= parvalue);
			}
			else if("<" == op)
			{
				resultFlag = (value < parvalue);
			}
			else if("<=" == op)
			{
				resultFlag = (value <= parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				resultFlag = (value != parvalue);
			}
			return resultFlag;
		}

		/// <summary>
		/// Comparing the difference with float.Epsilon, the smallest positive float, makes = and
		/// &lt;&gt; effectively exact tests.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool resultFlag = false;
			if("=" == op)
			{
				resultFlag = (Math.Abs(value - parvalue) < float.Epsilon);
			}
			else if(">" == op)
			{
				resultFlag = (value > parvalue);
			}
			else if(">=" == op)
			{
				resultFlag = (value >= parvalue);
			}
			else if("<" == op)
			{
				resultFlag = (value < parvalue);
			}
			else if("<=" == op)
			{
				resultFlag = (value <= parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				resultFlag = (Math.Abs(value - parvalue) > float.Epsilon);
			}
			return resultFlag;
		}

		/// <summary>
		/// Handles only = and the two inequality spellings, comparing string content
		/// case-sensitively; other operators yield false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool resultFlag = false;
			if("=" == op)
			{
				resultFlag = (value == parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				resultFlag = (value != parvalue);
			}
			return resultFlag;
		}

	}
}
