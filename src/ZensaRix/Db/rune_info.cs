/*
 * Keeps the rune_info table of a SQLite database in memory and answers filtered, sorted and paged
 * queries against that copy. LoadAllData reads every row into dataMap (keyed by id) and dataList
 * (read order), and it must run before the in-memory queries, which return null while the cache is
 * empty. A query takes parallel col/op/value arrays whose conditions are all AND-ed. Ordering by
 * one key sorts the cached result through reflection on the shared sortField. Ordering by several
 * keys goes back to the database and merges any new rows into the cache. The paging overloads take
 * a 1-based start index.
 */
namespace ZensaRix.Db
{
	public class rune_info
	{
		private const string tableName = "rune_info";
		/// <summary>
		/// The rune_info_data field picked by name for the current single-key sort. It is set just
		/// before each Sort call and read by AscSort and DescSort, so its value only matters during
		/// that call.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
		/// <summary>
		/// One table row: id is the key, icon is the only text column, and every other column is
		/// read as a 32-bit integer.
		/// </summary>
		public class rune_info_data
		{
			public int id;
			public int suits;
			public int name;
			public string icon;
			public int des;
			public int loot_info;
			public rune_info_data()
			{
			}
			public rune_info_data(int id, int suits, int name, string icon, int des, int loot_info)
			{
				this.id = id;
				this.suits = suits;
				this.name = name;
				this.icon = icon;
				this.des = des;
				this.loot_info = loot_info;
			}
		}
		/// <summary>
		/// Cache keyed by id, which SortedList keeps in ascending id order. It holds the same
		/// instances as dataList.
		/// </summary>
		public static System.Collections.Generic.SortedList<int, rune_info.rune_info_data> dataMap = new System.Collections.Generic.SortedList<int, rune_info.rune_info_data>();
		/// <summary>
		/// The same rows in the order they were read. Every in-memory query scans and returns rows
		/// in this order.
		/// </summary>
		public static System.Collections.Generic.List<rune_info.rune_info_data> dataList = new System.Collections.Generic.List<rune_info.rune_info_data>();
		public static int GetDataCount()
		{
			return rune_info.dataList.Count;
		}
		/// <summary>
		/// Counts the matches of the in-memory filter. An empty cache yields null there, which
		/// becomes 0 here.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			System.Collections.Generic.List<rune_info.rune_info_data> dataByQuery = rune_info.GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return 0;
			}
			return dataByQuery.Count;
		}
		/// <summary>
		/// Returns null for an id that is not cached, including when nothing has been loaded yet.
		/// </summary>
		public static rune_info.rune_info_data GetDataById(int id)
		{
			if (!rune_info.dataMap.ContainsKey(id))
			{
				return null;
			}
			return rune_info.dataMap[id];
		}
		/// <summary>
		/// Turns a query reader into a list and merges its rows into the cache. If a row's id is
		/// already in dataMap, the cached instance stays. dataList gets the cached instance only if
		/// that exact object is not already in it; the type has no Equals override, so this is
		/// reference equality. The returned list holds the newly built objects, so for an id that
		/// was already cached the caller gets a different instance from the one GetDataById
		/// returns.
		/// </summary>
		private static System.Collections.Generic.List<rune_info.rune_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			System.Collections.Generic.List<rune_info.rune_info_data> list = new System.Collections.Generic.List<rune_info.rune_info_data>();
			// Column positions are looked up by name once, so the loop does not depend on the
			// column order the query returns.
			int ordinal = reader.GetOrdinal("id");
			int ordinal2 = reader.GetOrdinal("suits");
			int ordinal3 = reader.GetOrdinal("name");
			int ordinal4 = reader.GetOrdinal("icon");
			int ordinal5 = reader.GetOrdinal("des");
			int ordinal6 = reader.GetOrdinal("loot_info");
			while (reader.Read())
			{
				int @int = reader.GetInt32(ordinal);
				int int2 = reader.GetInt32(ordinal2);
				int int3 = reader.GetInt32(ordinal3);
				string @string = reader.GetString(ordinal4);
				int int4 = reader.GetInt32(ordinal5);
				int int5 = reader.GetInt32(ordinal6);
				rune_info.rune_info_data rune_info_data = new rune_info.rune_info_data(@int, int2, int3, @string, int4, int5);
				if (!rune_info.dataMap.ContainsKey(@int))
				{
					rune_info.dataMap.Add(@int, rune_info_data);
				}
				if (!rune_info.dataList.Contains(rune_info.dataMap[@int]))
				{
					rune_info.dataList.Add(rune_info.dataMap[@int]);
				}
				list.Add(rune_info_data);
			}
			// Closes the shared database access after reading, so each call expects a fresh reader
			// from staticDBA.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		/// <summary>
		/// Runs the same filter as GetDataByQuery but returns the first row in dataList order that
		/// passes every condition. It returns null when the cache is empty or when no row matches.
		/// </summary>
		public static rune_info.rune_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if (rune_info.dataList == null || 0 >= rune_info.dataList.Count)
			{
				return null;
			}
			// The value strings are parsed once before the scan. TryParse leaves 0 when parsing
			// fails, so a non-numeric value such as "abc" compared with an integer column acts as
			// 0.
			float[] array = new float[value.Length];
			int[] array2 = new int[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out array[i]);
				int.TryParse(value[i], out array2[i]);
			}
			bool flag = true;
			for (int i = 0; i < rune_info.dataList.Count; i++)
			{
				flag = true;
				for (int j = 0; j < col.Length; j++)
				{
					// col[j], op[j] and value[j] form one condition, so op and value need at least
					// col.Length entries. A column name not handled below leaves flag unchanged
					// and so matches every row. An empty col array matches all rows.
					string text = col[j];
					if ("id" == text)
					{
						flag = (flag && rune_info.IntJudge(rune_info.dataList[i].id, op[j], array2[j]));
					}
					else
					{
						if ("suits" == text)
						{
							flag = (flag && rune_info.IntJudge(rune_info.dataList[i].suits, op[j], array2[j]));
						}
						else
						{
							if ("name" == text)
							{
								flag = (flag && rune_info.IntJudge(rune_info.dataList[i].name, op[j], array2[j]));
							}
							else
							{
								if ("icon" == text)
								{
									// icon is compared as text against the raw value string, so
									// only "=", "<>" and "!=" can succeed here.
									flag = (flag && rune_info.StringJudge(rune_info.dataList[i].icon, op[j], value[j]));
								}
								else
								{
									if ("des" == text)
									{
										flag = (flag && rune_info.IntJudge(rune_info.dataList[i].des, op[j], array2[j]));
									}
									else
									{
										if ("loot_info" == text)
										{
											flag = (flag && rune_info.IntJudge(rune_info.dataList[i].loot_info, op[j], array2[j]));
										}
									}
								}
							}
						}
					}
					// Once one condition fails, the remaining conditions for this row are skipped.
					if (!flag)
					{
						break;
					}
				}
				if (flag)
				{
					return rune_info.dataList[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Returns every cached row that passes all conditions, in dataList order. The result is
		/// null when the cache is empty, but an empty list when the cache is loaded and nothing
		/// matches. GetDataCount and GetListByIndex both pass that null through.
		/// </summary>
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if (rune_info.dataList == null || 0 >= rune_info.dataList.Count)
			{
				return null;
			}
			float[] array = new float[value.Length];
			int[] array2 = new int[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out array[i]);
				int.TryParse(value[i], out array2[i]);
			}
			System.Collections.Generic.List<rune_info.rune_info_data> list = new System.Collections.Generic.List<rune_info.rune_info_data>();
			bool flag = true;
			for (int i = 0; i < rune_info.dataList.Count; i++)
			{
				flag = true;
				for (int j = 0; j < col.Length; j++)
				{
					string text = col[j];
					if ("id" == text)
					{
						flag = (flag && rune_info.IntJudge(rune_info.dataList[i].id, op[j], array2[j]));
					}
					else
					{
						if ("suits" == text)
						{
							flag = (flag && rune_info.IntJudge(rune_info.dataList[i].suits, op[j], array2[j]));
						}
						else
						{
							if ("name" == text)
							{
								flag = (flag && rune_info.IntJudge(rune_info.dataList[i].name, op[j], array2[j]));
							}
							else
							{
								if ("icon" == text)
								{
									flag = (flag && rune_info.StringJudge(rune_info.dataList[i].icon, op[j], value[j]));
								}
								else
								{
									if ("des" == text)
									{
										flag = (flag && rune_info.IntJudge(rune_info.dataList[i].des, op[j], array2[j]));
									}
									else
									{
										if ("loot_info" == text)
										{
											flag = (flag && rune_info.IntJudge(rune_info.dataList[i].loot_info, op[j], array2[j]));
										}
									}
								}
							}
						}
					}
					if (!flag)
					{
						break;
					}
				}
				if (flag)
				{
					list.Add(rune_info.dataList[i]);
				}
			}
			return list;
		}
		/// <summary>
		/// With two or more order keys, the whole query, ordering included, is sent to the database
		/// through SelectWhere and read back by readData, which also adds unseen rows to the cache.
		/// With fewer keys, the in-memory filter runs and its result is sorted here. In that case
		/// orderItem and orderOp must each hold an entry, because index 0 is read without a check.
		/// </summary>
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(rune_info.tableName, new string[]
				{
					"*"
				}, col, op, value, orderItem, orderOp);
				return rune_info.readData(reader);
			}
			System.Collections.Generic.List<rune_info.rune_info_data> dataByQuery = rune_info.GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return null;
			}
			string text = orderItem[0];
			string text2 = orderOp[0];
			// GetField finds only a public field with exactly this name. An unknown name gives
			// null, both comparers then return 1 for every pair, and no field decides the order.
			rune_info.sortField = typeof(rune_info.rune_info_data).GetField(text);
			// The direction is matched against "ASC" ignoring case. Any other text, including
			// "DESC" or a misspelling, sorts descending.
			if ("ASC" == text2.ToUpper())
			{
				dataByQuery.Sort(new System.Comparison<rune_info.rune_info_data>(rune_info.AscSort));
			}
			else
			{
				dataByQuery.Sort(new System.Comparison<rune_info.rune_info_data>(rune_info.DescSort));
			}
			return dataByQuery;
		}
		/// <summary>
		/// Pages the unordered in-memory result. For example, start 3 and count 2 on five matches
		/// return the third and fourth.
		/// </summary>
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			System.Collections.Generic.List<rune_info.rune_info_data> dataByQuery = rune_info.GetDataByQuery(col, op, value);
			return rune_info.GetListByIndex(dataByQuery, start, count);
		}
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			System.Collections.Generic.List<rune_info.rune_info_data> dataByQuery = rune_info.GetDataByQuery(col, op, value, orderItem, orderOp);
			return rune_info.GetListByIndex(dataByQuery, start, count);
		}
		/// <summary>
		/// This overload and the three dictionary overloads after it forward to their counterparts
		/// without the dictionary; items is not passed on.
		/// </summary>
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, System.Collections.Generic.Dictionary<string, string> items)
		{
			return rune_info.GetDataByQuery(col, op, value);
		}
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, System.Collections.Generic.Dictionary<string, string> items)
		{
			return rune_info.GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return rune_info.GetDataByQuery(col, op, value, start, count);
		}
		public static System.Collections.Generic.List<rune_info.rune_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return rune_info.GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		/// <summary>
		/// Rebuilds the cache from a full read of the table. Clearing first keeps SortedList.Add
		/// from throwing on ids left from an earlier load. A repeated id within the table itself
		/// still throws there. Each row's single instance goes into both dataMap and dataList.
		/// </summary>
		public static void LoadAllData()
		{
			rune_info.UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(rune_info.tableName);
			int ordinal = sqliteDataReader.GetOrdinal("id");
			int ordinal2 = sqliteDataReader.GetOrdinal("suits");
			int ordinal3 = sqliteDataReader.GetOrdinal("name");
			int ordinal4 = sqliteDataReader.GetOrdinal("icon");
			int ordinal5 = sqliteDataReader.GetOrdinal("des");
			int ordinal6 = sqliteDataReader.GetOrdinal("loot_info");
			while (sqliteDataReader.Read())
			{
				int @int = sqliteDataReader.GetInt32(ordinal);
				int int2 = sqliteDataReader.GetInt32(ordinal2);
				int int3 = sqliteDataReader.GetInt32(ordinal3);
				string @string = sqliteDataReader.GetString(ordinal4);
				int int4 = sqliteDataReader.GetInt32(ordinal5);
				int int5 = sqliteDataReader.GetInt32(ordinal6);
				rune_info.rune_info_data value = new rune_info.rune_info_data(@int, int2, int3, @string, int4, int5);
				rune_info.dataMap.Add(@int, value);
				rune_info.dataList.Add(value);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		public static void UnLoadAllData()
		{
			rune_info.dataMap.Clear();
			rune_info.dataList.Clear();
		}
		/// <summary>
		/// Copies up to count items starting at 1-based position star, and stops early when the
		/// list runs out. For example, star 4 and count 3 on a five-item list give the items at
		/// indices 3 and 4. A count of 0 or less gives an empty list, and a null list stays null.
		/// </summary>
		private static System.Collections.Generic.List<rune_info.rune_info_data> GetListByIndex(System.Collections.Generic.List<rune_info.rune_info_data> list, int star, int count)
		{
			if (list == null)
			{
				return null;
			}
			System.Collections.Generic.List<rune_info.rune_info_data> list2 = new System.Collections.Generic.List<rune_info.rune_info_data>();
			int i = 0;
			int num = star - 1;
			while (i < count)
			{
				if (list.Count <= num)
				{
					return list2;
				}
				list2.Add(list[num]);
				i++;
				num++;
			}
			return list2;
		}
		/// <summary>
		/// Boxes the sortField value of one and compares it with two's value through that type's
		/// CompareTo(object). String fields therefore order by culture-sensitive string comparison
		/// and int fields numerically. A missing field, or a field of any other type, returns 1.
		/// </summary>
		private static int AscSort(rune_info.rune_info_data one, rune_info.rune_info_data two)
		{
			if (rune_info.sortField == null)
			{
				return 1;
			}
			object value = rune_info.sortField.GetValue(one);
			if (rune_info.sortField.FieldType == typeof(string))
			{
				return value.ToString().CompareTo(rune_info.sortField.GetValue(two));
			}
			if (rune_info.sortField.FieldType == typeof(float))
			{
				return System.Convert.ToSingle(value).CompareTo(rune_info.sortField.GetValue(two));
			}
			if (rune_info.sortField.FieldType == typeof(int))
			{
				return System.Convert.ToInt32(value).CompareTo(rune_info.sortField.GetValue(two));
			}
			return 1;
		}
		/// <summary>
		/// Computes the same comparison as AscSort and flips its sign, so larger values come first.
		/// For example, id 7 against id 3 gives 1 in AscSort and -1 here. For a field type not
		/// listed, num stays 0 and the pair counts as equal, unlike the 1 that AscSort returns.
		/// </summary>
		private static int DescSort(rune_info.rune_info_data one, rune_info.rune_info_data two)
		{
			if (rune_info.sortField == null)
			{
				return 1;
			}
			int num = 0;
			object value = rune_info.sortField.GetValue(one);
			if (rune_info.sortField.FieldType == typeof(string))
			{
				num = value.ToString().CompareTo(rune_info.sortField.GetValue(two));
			}
			else
			{
				if (rune_info.sortField.FieldType == typeof(float))
				{
					num = System.Convert.ToSingle(value).CompareTo(rune_info.sortField.GetValue(two));
				}
				else
				{
					if (rune_info.sortField.FieldType == typeof(int))
					{
						num = System.Convert.ToInt32(value).CompareTo(rune_info.sortField.GetValue(two));
					}
				}
			}
			if (num > 0)
			{
				return -1;
			}
			if (num < 0)
			{
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Evaluates value op parvalue for the listed operators, where "&lt;&gt;" and "!=" both
		/// mean not equal. Any other operator string returns false, so that condition rejects every
		/// row.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else
			{
				if (">" == op)
				{
					result = (value > parvalue);
				}
				else
				{
					if (">=" == op)
					{
						result = (value >= parvalue);
					}
					else
					{
						if ("<" == op)
						{
							result = (value < parvalue);
						}
						else
						{
							if ("<=" == op)
							{
								result = (value <= parvalue);
							}
							else
							{
								if ("<>" == op || "!=" == op)
								{
									result = (value != parvalue);
								}
							}
						}
					}
				}
			}
			return result;
		}
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (System.Math.Abs(value - parvalue) < float.Epsilon);
			}
			else
			{
				if (">" == op)
				{
					result = (value > parvalue);
				}
				else
				{
					if (">=" == op)
					{
						result = (value >= parvalue);
					}
					else
					{
						if ("<" == op)
						{
							result = (value < parvalue);
						}
						else
						{
							if ("<=" == op)
							{
								result = (value <= parvalue);
							}
							else
							{
								if ("<>" == op || "!=" == op)
								{
									result = (System.Math.Abs(value - parvalue) > float.Epsilon);
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Strings support only equality and inequality, using ordinal ==. An ordering operator
		/// such as "&gt;" returns false for every row.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else
			{
				if ("<>" == op || "!=" == op)
				{
					result = (value != parvalue);
				}
			}
			return result;
		}
	}
}
