/*
 * Keeps the gacha_info table in memory and serves filtered, sorted and paged lookups from it.
 * LoadAllData empties the static dataMap and dataList, then reads rows through DataBaseMgr's
 * static accessor, creating one gacha_info_data per row. GetDataByQuery and GetFirstDataByQuery
 * test dataList against parallel col, op and value arrays; every column is an int compared through
 * IntJudge. Ordered overloads sort by one field found by reflection and held in sortField, and
 * paged overloads cut the result with GetListByIndex. An ordered query with several order columns
 * goes to the database through readData instead, which adds rows not yet cached.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZensaRix.Db
{
	public class gacha_info
	{
		/// <summary>
		/// Name used for ReadFullTable and SelectWhere; the column names read below must exist in
		/// this table.
		/// </summary>
		private const String tableName = "gacha_info";
		
		/// <summary>
		/// Id-keyed cache sorted by id, holding the same objects as dataList; callers of
		/// GetDataById and the queries share these instances.
		/// </summary>
		public static SortedList<int, gacha_info_data> dataMap = new SortedList<int, gacha_info_data>();
		/// <summary>
		/// Rows in table read order; all in-memory queries scan this list, so their results follow
		/// this order unless sorted.
		/// </summary>
		public static List<gacha_info_data> dataList = new List<gacha_info_data>();
		
		/// <summary>
		/// One gacha_info row, every field an int; the loaders always use the full constructor.
		/// </summary>
		public class gacha_info_data
		{
			
			/// <summary>
			/// ID
			/// </summary>
			public int id;
			
			/// <summary>
			/// 抽卡次数
			/// </summary>
			public int gacha_cnt;
			
			/// <summary>
			/// 信用符
			/// </summary>
			public int gacha_credit;
			
			/// <summary>
			/// 限时抽卡开始
			/// </summary>
			public int gacha_special_time_start;
			
			/// <summary>
			/// 限时抽卡结束
			/// </summary>
			public int gacha_special_time_end;
			
			/// <summary>
			/// 价格
			/// </summary>
			public int gacha_price;
			
			/// <summary>
			/// 时间间隔（秒）
			/// </summary>
			public int time_span;
			
			/// <summary>
			/// 免费类型
			/// </summary>
			public int free_type;
			
			/// <summary>
			/// 货币类型
			/// </summary>
			public int gacha_currency;
			
			/// <summary>
			/// 物品ID
			/// </summary>
			public int gacha_item;
			
			/// <summary>
			/// 物品数量
			/// </summary>
			public int gacha_num;
			
			public gacha_info_data()
			{
			}

			public gacha_info_data(int id, int gacha_cnt, int gacha_credit, int gacha_special_time_start, int gacha_special_time_end, int gacha_price, int time_span, int free_type, int gacha_currency, int gacha_item, int gacha_num)
			{
				this.id = id;
				this.gacha_cnt = gacha_cnt;
				this.gacha_credit = gacha_credit;
				this.gacha_special_time_start = gacha_special_time_start;
				this.gacha_special_time_end = gacha_special_time_end;
				this.gacha_price = gacha_price;
				this.time_span = time_span;
				this.free_type = free_type;
				this.gacha_currency = gacha_currency;
				this.gacha_item = gacha_item;
				this.gacha_num = gacha_num;
			}
		}

		/// <summary>
		/// Number of cached rows; 0 until LoadAllData runs.
		/// </summary>
		public static int GetDataCount()
		{
		  return dataList.Count;
		}
		
		/// <summary>
		/// Converts the null that GetDataByQuery gives for an empty cache into a count of 0.
		/// </summary>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			List<gacha_info_data> list = GetDataByQuery(col, op, value);
			if (null == list)
			{
				return 0;
			}
			return list.Count;
		}
		
		/// <summary>
		/// Reads only the cache; an unknown or unloaded id returns null.
		/// </summary>
		public static gacha_info_data GetDataById(int id)
		{
		  if (!dataMap.ContainsKey(id))
		  {
		   return null;
		  }
		  return dataMap[id];
		}
		
		/// <summary>
		/// Drains a SelectWhere reader into new objects, returned in reader order, while adding ids
		/// not yet cached to dataMap and dataList. Ids already cached keep their old objects there,
		/// so the returned list may hold different instances for them.
		/// </summary>
		private static List<gacha_info_data> readData(SqliteDataReader reader)
		{
			List<gacha_info_data> list = new List<gacha_info_data>();
			// Ordinals are looked up by name once; a missing column fails before any row is read.
			int id = reader.GetOrdinal("id");
			int gacha_cnt = reader.GetOrdinal("gacha_cnt");
			int gacha_credit = reader.GetOrdinal("gacha_credit");
			int gacha_special_time_start = reader.GetOrdinal("gacha_special_time_start");
			int gacha_special_time_end = reader.GetOrdinal("gacha_special_time_end");
			int gacha_price = reader.GetOrdinal("gacha_price");
			int time_span = reader.GetOrdinal("time_span");
			int free_type = reader.GetOrdinal("free_type");
			int gacha_currency = reader.GetOrdinal("gacha_currency");
			int gacha_item = reader.GetOrdinal("gacha_item");
			int gacha_num = reader.GetOrdinal("gacha_num");
			while (reader.Read())
			{
				int id_value = reader.GetInt32(id);
				int gacha_cnt_value = reader.GetInt32(gacha_cnt);
				int gacha_credit_value = reader.GetInt32(gacha_credit);
				int gacha_special_time_start_value = reader.GetInt32(gacha_special_time_start);
				int gacha_special_time_end_value = reader.GetInt32(gacha_special_time_end);
				int gacha_price_value = reader.GetInt32(gacha_price);
				int time_span_value = reader.GetInt32(time_span);
				int free_type_value = reader.GetInt32(free_type);
				int gacha_currency_value = reader.GetInt32(gacha_currency);
				int gacha_item_value = reader.GetInt32(gacha_item);
				int gacha_num_value = reader.GetInt32(gacha_num);
				gacha_info_data data = new gacha_info_data(id_value, gacha_cnt_value, gacha_credit_value, gacha_special_time_start_value, gacha_special_time_end_value, gacha_price_value, time_span_value, free_type_value, gacha_currency_value, gacha_item_value, gacha_num_value);
				
				// An id already in the cache is left as it is; the new object is still added to
				// the returned list.
				if (!dataMap.ContainsKey(id_value))
				{
					dataMap.Add(id_value, data);
				}
				// This is a reference check, so it uses the object cached under this id rather
				// than the newly created one, and a row read again is not appended a second time.
				if (!dataList.Contains(dataMap[id_value]))
				{
					dataList.Add(dataMap[id_value]);
				}
				list.Add(data);
			}
			// The shared static accessor is closed only after the reader has been fully read.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return list;
		}

		/// <summary>
		/// Gives the first row in dataList order for which every condition holds, or null for an
		/// empty cache or no match. col, op and value are indexed together, so op and value must be
		/// at least as long as col.
		/// </summary>
		public static gacha_info_data GetFirstDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			
			// Each value is parsed before the scan; a failed parse leaves 0, so free_type = "1.5"
			// is tested as free_type = 0.
			float[] convertNumValue = new float[value.Length];
			int[] convertIntValue = new int[value.Length];
			for (int p = 0, length = value.Length; p < length; p++)
			{
				float.TryParse(value[p], out convertNumValue[p]);
				int.TryParse(value[p], out convertIntValue[p]);
			}
			
			// needBreak tracks whether the current row still matches; a failing condition stops
			// the inner loop for that row.
			bool needBreak = true;
			for (int i = 0, count = dataList.Count; i < count; i++)
			{
				needBreak = true;
				// An empty col array means no test runs, and the first cached row is returned.
				for (int j = 0; j < col.Length; j++)
				{
					// Names other than the columns below leave needBreak unchanged, so such a
					// condition does not filter anything.
					if ("id" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].id, op[j], convertIntValue[j]);
					}
					else if ("gacha_cnt" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_cnt, op[j], convertIntValue[j]);
					}
					else if ("gacha_credit" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_credit, op[j], convertIntValue[j]);
					}
					else if ("gacha_special_time_start" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_special_time_start, op[j], convertIntValue[j]);
					}
					else if ("gacha_special_time_end" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_special_time_end, op[j], convertIntValue[j]);
					}
					else if ("gacha_price" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_price, op[j], convertIntValue[j]);
					}
					else if ("time_span" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].time_span, op[j], convertIntValue[j]);
					}
					else if ("free_type" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].free_type, op[j], convertIntValue[j]);
					}
					else if ("gacha_currency" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_currency, op[j], convertIntValue[j]);
					}
					else if ("gacha_item" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_item, op[j], convertIntValue[j]);
					}
					else if ("gacha_num" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].gacha_num, op[j], convertIntValue[j]);
					}
					if (!needBreak)
					{
						break;
					}
				}
				if (needBreak)
				{
					return dataList[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns every row that meets all conditions, in dataList order. It returns null for an
		/// empty cache but an empty list when nothing matches, so callers need to handle both.
		/// Unknown columns are ignored, and values that fail to parse are treated as 0, as in
		/// GetFirstDataByQuery.
		/// </summary>
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			
			float[] convertNumValue = new float[value.Length];
			int[] convertIntValue = new int[value.Length];
			for (int p = 0, length = value.Length; p < length; p++)
			{
				float.TryParse(value[p], out convertNumValue[p]);
				int.TryParse(value[p], out convertIntValue[p]);
			}
			List<gacha_info_data> list = new List<gacha_info_data>();
			bool needAdd = true;
			
			for (int i = 0, count = dataList.Count; i < count; i++)
			{
				needAdd = true;
				for (int j = 0; j < col.Length; j++)
				{
					if ("id" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].id, op[j], convertIntValue[j]);
					}
					else if ("gacha_cnt" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_cnt, op[j], convertIntValue[j]);
					}
					else if ("gacha_credit" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_credit, op[j], convertIntValue[j]);
					}
					else if ("gacha_special_time_start" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_special_time_start, op[j], convertIntValue[j]);
					}
					else if ("gacha_special_time_end" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_special_time_end, op[j], convertIntValue[j]);
					}
					else if ("gacha_price" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_price, op[j], convertIntValue[j]);
					}
					else if ("time_span" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].time_span, op[j], convertIntValue[j]);
					}
					else if ("free_type" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].free_type, op[j], convertIntValue[j]);
					}
					else if ("gacha_currency" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_currency, op[j], convertIntValue[j]);
					}
					else if ("gacha_item" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_item, op[j], convertIntValue[j]);
					}
					else if ("gacha_num" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].gacha_num, op[j], convertIntValue[j]);
					}
					if (!needAdd)
					{
						break;
					}
				}
				if (needAdd)
				{
					list.Add(dataList[i]);
				}
			}
			return list;
		}
		
		/// <summary>
		/// A single order column is sorted in memory using orderItem[0] and orderOp[0], so both
		/// arrays need at least one entry. Two or more order columns send the query to the
		/// database, and readData also caches any new rows.
		/// </summary>
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			List<gacha_info_data> temp = GetDataByQuery(col, op, value);
			// An empty cache ends the query here, before sortField is changed.
			if (null == temp) return null;
			String item = orderItem[0];
			String oper = orderOp[0];
			// Sets the static field that AscSort and DescSort read, so it must happen before Sort.
			// GetField matches only a public field with the exact, case-sensitive name, such as
			// gacha_price.
			sortField = typeof(gacha_info_data).GetField(item);
			// ASC in any letter case gives ascending order; any other string gives descending
			// order.
			if ("ASC" == oper.ToUpper())
			{
				// List.Sort does not keep the order of equal keys, so rows with the same
				// gacha_price may swap.
				temp.Sort(AscSort);
			}
			else
			{
				temp.Sort(DescSort);
			}
			return temp;
		}
		
		/// <summary>
		/// Pages the filtered rows with a 1-based start position.
		/// </summary>
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		/// <summary>
		/// items is ignored; this overload and the three after it call the matching overload
		/// without it.
		/// </summary>
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value);
		}
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}
		public static List<gacha_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Reloads the whole table. Both collections are emptied first, so after a failed read the
		/// cache holds only the rows read so far.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id = reader.GetOrdinal("id");
			int gacha_cnt = reader.GetOrdinal("gacha_cnt");
			int gacha_credit = reader.GetOrdinal("gacha_credit");
			int gacha_special_time_start = reader.GetOrdinal("gacha_special_time_start");
			int gacha_special_time_end = reader.GetOrdinal("gacha_special_time_end");
			int gacha_price = reader.GetOrdinal("gacha_price");
			int time_span = reader.GetOrdinal("time_span");
			int free_type = reader.GetOrdinal("free_type");
			int gacha_currency = reader.GetOrdinal("gacha_currency");
			int gacha_item = reader.GetOrdinal("gacha_item");
			int gacha_num = reader.GetOrdinal("gacha_num");
			while (reader.Read())
			{
				int id_value = reader.GetInt32(id);
				int gacha_cnt_value = reader.GetInt32(gacha_cnt);
				int gacha_credit_value = reader.GetInt32(gacha_credit);
				int gacha_special_time_start_value = reader.GetInt32(gacha_special_time_start);
				int gacha_special_time_end_value = reader.GetInt32(gacha_special_time_end);
				int gacha_price_value = reader.GetInt32(gacha_price);
				int time_span_value = reader.GetInt32(time_span);
				int free_type_value = reader.GetInt32(free_type);
				int gacha_currency_value = reader.GetInt32(gacha_currency);
				int gacha_item_value = reader.GetInt32(gacha_item);
				int gacha_num_value = reader.GetInt32(gacha_num);
				gacha_info_data data = new gacha_info_data(id_value, gacha_cnt_value, gacha_credit_value, gacha_special_time_start_value, gacha_special_time_end_value, gacha_price_value, time_span_value, free_type_value, gacha_currency_value, gacha_item_value, gacha_num_value);
				// SortedList.Add throws if an id repeats, so a full load requires unique ids.
				dataMap.Add(id_value, data);
				dataList.Add(data);
			}
			// Closes the shared accessor once every row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
		
		/// <summary>
		/// Copies up to count items beginning at the 1-based position star. For example, star 1 and
		/// count 3 on a 2-item list return both items, and star 5 on that list returns an empty
		/// list. star below 1 would read a negative index.
		/// </summary>
		static private List<gacha_info_data> GetListByIndex(List<gacha_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}
			
			List<gacha_info_data> result = new List<gacha_info_data>();
			int size = 0;
			int index = star - 1;
			while (size < count)
			{
				if (list.Count <= index)
				{
					return result;
				}
				result.Add(list[index]);
				size ++;
				index ++;
			}
			return result;
		}

		/// <summary>
		/// Sort field left by the most recent single-column ordered query and reused by both
		/// comparers.
		/// </summary>
		static private FieldInfo sortField = null;
		/// <summary>
		/// Compares two rows by the reflected value of sortField, smaller first. A null sortField,
		/// or a field type other than string, float or int, makes it return 1.
		/// </summary>
		static private int AscSort(gacha_info_data one, gacha_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}

			object one_temp = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType)
			{
				return one_temp.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				return Convert.ToSingle(one_temp).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				// The other row's value stays boxed, and int.CompareTo(object) unboxes it.
				return Convert.ToInt32(one_temp).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		/// <summary>
		/// Inverts the AscSort comparison so larger values sort first: gacha_price 200 against 100
		/// gives 1 ascending and -1 here.
		/// </summary>
		static private int DescSort(gacha_info_data one, gacha_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			int temp = 0;
			
			object one_temp = sortField.GetValue(one);
			if (typeof(string) == sortField.FieldType)
			{
				temp = one_temp.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (typeof(float) == sortField.FieldType)
			{
				temp = Convert.ToSingle(one_temp).CompareTo(sortField.GetValue(two));
			}
			else if (typeof(int) == sortField.FieldType)
			{
				temp = Convert.ToInt32(one_temp).CompareTo(sortField.GetValue(two));
			}

			if (temp > 0)
			{
				return -1;
			}
			else if (temp < 0)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Applies an SQL-style operator to two ints; &lt;&gt; and != both test inequality, and any
		/// unrecognised operator returns false, so the row does not match.
		/// </summary>
		static private bool IntJudge(int value, string op, int parvalue)
		{
			bool needBreak = false;
			if ("=" == op)
			{
				needBreak = value == parvalue;
			}
			else if (">" == op)
			{
				needBreak = value > parvalue;
			}
			else if (">=" == op)
			{
				needBreak = value >= parvalue;
			}
			else if ("<" == op)
			{
				needBreak = value < parvalue;
			}
			else if ("<=" == op)
			{
				needBreak = value <= parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				needBreak = value != parvalue;
			}
			return needBreak;
		}
		static private bool FloatJudge(float value, string op, float parvalue)
		{
			bool needBreak = false;
			if ("=" == op)
			{
				needBreak = System.Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if (">" == op)
			{
				needBreak = value > parvalue;
			}
			else if (">=" == op)
			{
				needBreak = value >= parvalue;
			}
			else if ("<" == op)
			{
				needBreak = value < parvalue;
			}
			else if ("<=" == op)
			{
				needBreak = value <= parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				needBreak = System.Math.Abs(value - parvalue) > float.Epsilon;
			}
			return needBreak;
		}
		
		static private bool StringJudge(string value, string op, string parvalue)
		{
			bool needBreak = false;
			if ("=" == op)
			{
				needBreak = value == parvalue;
			}
			else if ("<>" == op || "!=" == op)
			{
				needBreak = value != parvalue;
			}
			return needBreak;
		}
	}
}
