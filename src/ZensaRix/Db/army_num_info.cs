/*
 * Keeps an in-memory copy of the SQLite table army_num_info and answers lookups and filtered
 * queries against it. LoadAllData clears two static collections, reads every row through
 * DataBaseMgr's staticDBA, and stores each row in both of them: dataMap keyed by army_num, and
 * dataList in read order. Filtering checks one column/operator/value condition per entry of col
 * against each cached row with IntJudge and ANDs the results. Ordering on one key sorts the
 * filtered list by reflection through the shared sortField. Ordering on several keys goes to the
 * database instead, and readData merges the returned rows into the cache; the paging overloads
 * then cut either result using a 1-based start.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZensaRix.Db
{
	public class army_num_info
	{
		/// <summary>
		/// One instance per table row, each field holding one integer column; the full constructor
		/// takes the columns in the same order readData and LoadAllData read them.
		/// </summary>
		public class army_num_info_data
		{
			public int army_num;
			public int army_card_num;
			public int gold;
			public int magician_cost;
			public int gold_1;
			public int archer_cost;
			public int gold_2;
			public army_num_info_data(){}
			public army_num_info_data(int army_num,int army_card_num,int gold,int magician_cost,int gold_1,int archer_cost,int gold_2)
			{
				this.army_num = army_num;
				this.army_card_num = army_card_num;
				this.gold = gold;
				this.magician_cost = magician_cost;
				this.gold_1 = gold_1;
				this.archer_cost = archer_cost;
				this.gold_2 = gold_2;
			}
		}
		/// <summary>
		/// Passed to ReadFullTable by LoadAllData and to SelectWhere by the multi-key ordered
		/// query.
		/// </summary>
		private static string tableName = "army_num_info";

		/// <summary>
		/// Keyed by army_num, so army_num must be unique in the table: LoadAllData's Add throws on
		/// a repeated key, while readData keeps the first object stored for that key. GetDataById
		/// reads only this map.
		/// </summary>
		public static SortedList<int,army_num_info_data> dataMap = new SortedList<int,army_num_info_data>();

		/// <summary>
		/// Holds the same objects as dataMap but in the order rows were read; every in-memory query
		/// scans this list, so its order decides which row GetFirstDataByQuery returns and the
		/// order of unsorted results.
		/// </summary>
		public static List<army_num_info_data> dataList = new List<army_num_info_data>();

		/// <summary>
		/// Counts cached rows, so it is 0 before LoadAllData or after UnLoadAllData.
		/// </summary>
		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// An empty cache makes GetDataByQuery return null, which is reported here as 0 matches.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<army_num_info_data> queryResult = GetDataByQuery(col, op, value);
			if(null == queryResult)
			{
				return 0;
			}
			return queryResult.Count;
		}

		/// <summary>
		/// Returns null for an unknown army_num instead of letting the SortedList indexer throw.
		/// </summary>
		public static army_num_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Builds rows from a reader produced by SelectWhere; column positions are looked up once
		/// by name, so the column order of the select does not matter.
		/// </summary>
		private static List<army_num_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			List<army_num_info_data> queryResult = new List<army_num_info_data>();
			int army_numIndex = reader.GetOrdinal("army_num");
			int army_card_numIndex = reader.GetOrdinal("army_card_num");
			int goldIndex = reader.GetOrdinal("gold");
			int magician_costIndex = reader.GetOrdinal("magician_cost");
			int gold_1Index = reader.GetOrdinal("gold_1");
			int archer_costIndex = reader.GetOrdinal("archer_cost");
			int gold_2Index = reader.GetOrdinal("gold_2");
			while(reader.Read())
			{
				int army_num = reader.GetInt32(army_numIndex);
				int army_card_num = reader.GetInt32(army_card_numIndex);
				int gold = reader.GetInt32(goldIndex);
				int magician_cost = reader.GetInt32(magician_costIndex);
				int gold_1 = reader.GetInt32(gold_1Index);
				int archer_cost = reader.GetInt32(archer_costIndex);
				int gold_2 = reader.GetInt32(gold_2Index);
				// The returned list gets this freshly built object, while the cache keeps whatever
				// object was first stored for the same army_num, so for an already cached key the
				// caller receives an equal-valued object that is not the cached instance.
				army_num_info_data data = new army_num_info_data(army_num, army_card_num, gold, magician_cost, gold_1, archer_cost, gold_2);
				if(!dataMap.ContainsKey(army_num))
				{
					dataMap.Add(army_num, data);
				}
				// Contains compares with the data class's default equality (references), so the
				// check uses the object cached under this army_num, not the one just built.
				if(!dataList.Contains(dataMap[army_num]))
				{
					dataList.Add(dataMap[army_num]);
				}
				queryResult.Add(data);
			}
			// Closes the shared connection once the reader has been drained.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return queryResult;
		}

		/// <summary>
		/// Uses the same filter as GetDataByQuery but stops at the first match in dataList order;
		/// returns null when nothing matches or the cache is empty.
		/// </summary>
		public static army_num_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			// Each value string is parsed once before the scan; a string int.TryParse rejects,
			// such as "1.5" or "abc", leaves 0 in iValue, so its condition compares against 0. op
			// and value need an entry for every entry of col, since all are indexed by colIndex.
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
				// Each row starts as a match. A name in col that matches no field leaves the flag
				// unchanged, so an unknown column is ignored and an empty col lets every row
				// through.
				conditionFlag = true;
				for(int colIndex = 0; colIndex < col.Length; colIndex++)
				{
					string singleCol = col[colIndex];
					if("army_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].army_num, op[colIndex], iValue[colIndex]);
					}
					else if("army_card_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].army_card_num, op[colIndex], iValue[colIndex]);
					}
					else if("gold" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold, op[colIndex], iValue[colIndex]);
					}
					else if("magician_cost" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].magician_cost, op[colIndex], iValue[colIndex]);
					}
					else if("gold_1" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold_1, op[colIndex], iValue[colIndex]);
					}
					else if("archer_cost" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].archer_cost, op[colIndex], iValue[colIndex]);
					}
					else if("gold_2" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold_2, op[colIndex], iValue[colIndex]);
					}
					// Once one condition fails the AND cannot recover, so the remaining columns
					// are skipped.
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
		/// Returns null, not an empty list, when the cache is empty; otherwise a new, possibly
		/// empty, list of the cached objects meeting every condition. Example: col
		/// {"gold","army_card_num"}, op {"&gt;=","="}, value {"100","3"} keeps rows with gold at
		/// least 100 and army_card_num equal to 3.
		/// </summary>
		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
			List<army_num_info_data> queryResult = new List<army_num_info_data>();
			bool conditionFlag = true;
			for(int index = 0, len = dataList.Count; index < len; index++)
			{
				conditionFlag = true;
				for(int colIndex = 0; colIndex < col.Length; colIndex++)
				{
					string singleCol = col[colIndex];
					if("army_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].army_num, op[colIndex], iValue[colIndex]);
					}
					else if("army_card_num" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].army_card_num, op[colIndex], iValue[colIndex]);
					}
					else if("gold" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold, op[colIndex], iValue[colIndex]);
					}
					else if("magician_cost" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].magician_cost, op[colIndex], iValue[colIndex]);
					}
					else if("gold_1" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold_1, op[colIndex], iValue[colIndex]);
					}
					else if("archer_cost" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].archer_cost, op[colIndex], iValue[colIndex]);
					}
					else if("gold_2" == singleCol)
					{
						conditionFlag = conditionFlag && IntJudge(dataList[index].gold_2, op[colIndex], iValue[colIndex]);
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
		/// With more than one order key, both filtering and ordering are done by the database
		/// through SelectWhere; this path works even when the cache is empty. With one key, the
		/// in-memory filter result is sorted instead, which needs orderItem and orderOp to hold at
		/// least one entry.
		/// </summary>
		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if(orderItem.Length > 1)
			{
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName ,new string[]{ "*" },col,op,value,orderItem,orderOp);
				return readData(reader);
			}
			List<army_num_info_data> queryResult = GetDataByQuery(col, op, value);
			if(null == queryResult)
			{
				return null;
			}
			string orderItemStr = orderItem[0];
			string orderOpStr = orderOp[0];
			// sortField is static and read by AscSort and DescSort, so it must be set before Sort
			// runs; a name that is not a public field of army_num_info_data yields null, and the
			// comparers then return 1 for every pair.
			sortField = typeof(army_num_info_data).GetField(orderItemStr);
			// The direction test ignores case, so "asc" also sorts ascending; any other string,
			// not only "DESC", sorts descending.
			if("ASC" == orderOpStr.ToUpper())
			{
				queryResult.Sort(new Comparison<army_num_info_data>(AscSort));
			}
			else
			{
				queryResult.Sort(new Comparison<army_num_info_data>(DescSort));
			}
			return queryResult;
		}

		/// <summary>
		/// start is 1-based: start 1 with count 10 returns the first ten matches in dataList order.
		/// </summary>
		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			List<army_num_info_data> queryResult = GetDataByQuery(col, op, value);
			return GetListByIndex(queryResult, start, count);
		}

		/// <summary>
		/// Sorting happens before paging, so the page is cut from the ordered list.
		/// </summary>
		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			List<army_num_info_data> queryResult = GetDataByQuery(col, op, value, orderItem, orderOp);
			return GetListByIndex(queryResult, start, count);
		}

		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears first, so repeated calls do not duplicate rows; afterwards dataMap and dataList
		/// hold exactly the same objects.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int army_numIndex = reader.GetOrdinal("army_num");
			int army_card_numIndex = reader.GetOrdinal("army_card_num");
			int goldIndex = reader.GetOrdinal("gold");
			int magician_costIndex = reader.GetOrdinal("magician_cost");
			int gold_1Index = reader.GetOrdinal("gold_1");
			int archer_costIndex = reader.GetOrdinal("archer_cost");
			int gold_2Index = reader.GetOrdinal("gold_2");
			while(reader.Read())
			{
				int army_num = reader.GetInt32(army_numIndex);
				int army_card_num = reader.GetInt32(army_card_numIndex);
				int gold = reader.GetInt32(goldIndex);
				int magician_cost = reader.GetInt32(magician_costIndex);
				int gold_1 = reader.GetInt32(gold_1Index);
				int archer_cost = reader.GetInt32(archer_costIndex);
				int gold_2 = reader.GetInt32(gold_2Index);
				army_num_info_data data = new army_num_info_data(army_num, army_card_num, gold, magician_cost, gold_1, archer_cost, gold_2);
				dataMap.Add(army_num, data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Copies up to count items starting at the 1-based position star, stopping early at the
		/// end of the list; a null list stays null. Example: a list of 5 with star 4 and count 3
		/// yields the items at indexes 3 and 4. A count of 0 or less gives an empty list; star must
		/// be at least 1, because 0 would read index -1.
		/// </summary>
		private static List<army_num_info_data> GetListByIndex(List<army_num_info_data> list, int star, int count)
		{
			if(null == list)
			{
				return null;
			}
			List<army_num_info_data> queryResult = new List<army_num_info_data>();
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

		private static FieldInfo sortField;

		/// <summary>
		/// Every field of the data class is int, so the int branch is the one taken; it returns the
		/// natural ascending comparison of one against two.
		/// </summary>
		private static int AscSort(army_num_info_data one, army_num_info_data two)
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
		/// Computes the same comparison as AscSort and reverses its sign. Example: gold 50 against
		/// gold 80 compares as negative, so DescSort returns 1 and the row with 80 is placed first.
		/// </summary>
		private static int DescSort(army_num_info_data one, army_num_info_data two)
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
		/// Supports =, &gt;, &gt;=, &lt;, &lt;= and both &lt;&gt; and != for inequality; any other
		/// operator string yields false, which fails the row.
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
		/// float.Epsilon is the smallest positive float, so the = and &lt;&gt; tests amount to
		/// exact equality and inequality.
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
		/// Only equality and inequality are recognised; any ordering operator yields false. String
		/// == compares content, case-sensitively.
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
