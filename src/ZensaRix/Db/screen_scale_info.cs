/*
 * Keeps the screen_scale_info table of a SQLite database in memory as rows of id, width, height
 * and a float factor, and answers filtered, sorted and paged queries against that copy.
 * LoadAllData fills dataMap (by id) and dataList (read order) and must run first, since the
 * in-memory queries return null while nothing is cached. Conditions come as parallel col/op/value
 * arrays that must all hold. Ordering by one key is done in memory through the shared sortField,
 * and ordering by several keys is done by the database. Paging uses a 1-based start.
 */
namespace ZensaRix.Db
{
	public class screen_scale_info
	{
		private const string tableName = "screen_scale_info";
		/// <summary>
		/// Holds the field named by the single order key, assigned just before Sort and read by
		/// both comparers during it.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
		/// <summary>
		/// One table row. id is the key, width and height are integers, and factor is the only
		/// float column.
		/// </summary>
		public class screen_scale_info_data
		{
			public int id;
			public int width;
			public int height;
			public float factor;
			public screen_scale_info_data()
			{
			}
			public screen_scale_info_data(int id, int width, int height, float factor)
			{
				this.id = id;
				this.width = width;
				this.height = height;
				this.factor = factor;
			}
		}
		/// <summary>
		/// Cache keyed by id in ascending id order. It shares its instances with dataList.
		/// </summary>
		public static System.Collections.Generic.SortedList<int, screen_scale_info.screen_scale_info_data> dataMap = new System.Collections.Generic.SortedList<int, screen_scale_info.screen_scale_info_data>();
		/// <summary>
		/// Rows in read order, which is the order every in-memory query scans and returns.
		/// </summary>
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> dataList = new System.Collections.Generic.List<screen_scale_info.screen_scale_info_data>();
		public static int GetDataCount()
		{
			return screen_scale_info.dataList.Count;
		}
		/// <summary>
		/// Counts the rows the in-memory filter accepts, giving 0 when the cache is empty and the
		/// filter returns null.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> dataByQuery = screen_scale_info.GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return 0;
			}
			return dataByQuery.Count;
		}
		/// <summary>
		/// Returns null when the id is not cached, which includes before the first load.
		/// </summary>
		public static screen_scale_info.screen_scale_info_data GetDataById(int id)
		{
			if (!screen_scale_info.dataMap.ContainsKey(id))
			{
				return null;
			}
			return screen_scale_info.dataMap[id];
		}
		/// <summary>
		/// Reads rows from a database query and adds any id not yet cached to dataMap, then adds
		/// the cached instance to dataList unless that same object is already present (reference
		/// equality). The caller receives the freshly built objects, which for ids already cached
		/// are separate from the instances in the cache.
		/// </summary>
		private static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> list = new System.Collections.Generic.List<screen_scale_info.screen_scale_info_data>();
			// Ordinals are resolved by column name once, before the row loop.
			int ordinal = reader.GetOrdinal("id");
			int ordinal2 = reader.GetOrdinal("width");
			int ordinal3 = reader.GetOrdinal("height");
			int ordinal4 = reader.GetOrdinal("factor");
			while (reader.Read())
			{
				int @int = reader.GetInt32(ordinal);
				int int2 = reader.GetInt32(ordinal2);
				int int3 = reader.GetInt32(ordinal3);
				float @float = reader.GetFloat(ordinal4);
				screen_scale_info.screen_scale_info_data screen_scale_info_data = new screen_scale_info.screen_scale_info_data(@int, int2, int3, @float);
				if (!screen_scale_info.dataMap.ContainsKey(@int))
				{
					screen_scale_info.dataMap.Add(@int, screen_scale_info_data);
				}
				if (!screen_scale_info.dataList.Contains(screen_scale_info.dataMap[@int]))
				{
					screen_scale_info.dataList.Add(screen_scale_info.dataMap[@int]);
				}
				list.Add(screen_scale_info_data);
			}
			// Closes the shared database access when reading ends, so the reader cannot be used
			// after this call.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		/// <summary>
		/// Applies the same conditions as GetDataByQuery but returns only the first passing row in
		/// dataList order. It returns null when nothing is cached or nothing matches.
		/// </summary>
		public static screen_scale_info.screen_scale_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if (screen_scale_info.dataList == null || 0 >= screen_scale_info.dataList.Count)
			{
				return null;
			}
			// Each value is parsed both as a float and as an int, and TryParse leaves 0 on
			// failure. For example, "1.5" becomes 1.5 for factor but 0 for width, height or id, so
			// a decimal compared with an integer column is compared as 0.
			float[] array = new float[value.Length];
			int[] array2 = new int[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out array[i]);
				int.TryParse(value[i], out array2[i]);
			}
			bool flag = true;
			for (int i = 0; i < screen_scale_info.dataList.Count; i++)
			{
				flag = true;
				for (int j = 0; j < col.Length; j++)
				{
					// Each index j pairs col[j] with op[j] and value[j], so op and value need at
					// least as many entries as col. An unrecognised column name leaves flag as it
					// was and so accepts every row. An empty col array accepts all rows.
					string text = col[j];
					if ("id" == text)
					{
						flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].id, op[j], array2[j]));
					}
					else
					{
						if ("width" == text)
						{
							flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].width, op[j], array2[j]));
						}
						else
						{
							if ("height" == text)
							{
								flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].height, op[j], array2[j]));
							}
							else
							{
								if ("factor" == text)
								{
									// factor is compared through FloatJudge using the float parse
									// of the value.
									flag = (flag && screen_scale_info.FloatJudge(screen_scale_info.dataList[i].factor, op[j], array[j]));
								}
							}
						}
					}
					// The first failed condition skips the remaining checks for this row.
					if (!flag)
					{
						break;
					}
				}
				if (flag)
				{
					return screen_scale_info.dataList[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Returns all cached rows that meet every condition, in dataList order. The result is null
		/// when the cache is empty, but an empty list when it is loaded and nothing matches.
		/// Callers that page or count carry that null through.
		/// </summary>
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if (screen_scale_info.dataList == null || 0 >= screen_scale_info.dataList.Count)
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
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> list = new System.Collections.Generic.List<screen_scale_info.screen_scale_info_data>();
			bool flag = true;
			for (int i = 0; i < screen_scale_info.dataList.Count; i++)
			{
				flag = true;
				for (int j = 0; j < col.Length; j++)
				{
					string text = col[j];
					if ("id" == text)
					{
						flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].id, op[j], array2[j]));
					}
					else
					{
						if ("width" == text)
						{
							flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].width, op[j], array2[j]));
						}
						else
						{
							if ("height" == text)
							{
								flag = (flag && screen_scale_info.IntJudge(screen_scale_info.dataList[i].height, op[j], array2[j]));
							}
							else
							{
								if ("factor" == text)
								{
									flag = (flag && screen_scale_info.FloatJudge(screen_scale_info.dataList[i].factor, op[j], array[j]));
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
					list.Add(screen_scale_info.dataList[i]);
				}
			}
			return list;
		}
		/// <summary>
		/// With two or more order keys, the database evaluates the conditions and the ordering
		/// through SelectWhere, and readData merges the result into the cache. With fewer keys, the
		/// in-memory filter runs and the result is sorted here. orderItem[0] and orderOp[0] are
		/// then read without a length check, so both arrays need an entry.
		/// </summary>
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(screen_scale_info.tableName, new string[]
				{
					"*"
				}, col, op, value, orderItem, orderOp);
				return screen_scale_info.readData(reader);
			}
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> dataByQuery = screen_scale_info.GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return null;
			}
			string text = orderItem[0];
			string text2 = orderOp[0];
			// GetField matches only a public field with this exact name. For an unknown name it
			// returns null, and both comparers then answer 1 for every pair.
			screen_scale_info.sortField = typeof(screen_scale_info.screen_scale_info_data).GetField(text);
			// The direction is compared with "ASC" after upper-casing. Anything else, such as
			// "desc" or an empty string, sorts descending.
			if ("ASC" == text2.ToUpper())
			{
				dataByQuery.Sort(new System.Comparison<screen_scale_info.screen_scale_info_data>(screen_scale_info.AscSort));
			}
			else
			{
				dataByQuery.Sort(new System.Comparison<screen_scale_info.screen_scale_info_data>(screen_scale_info.DescSort));
			}
			return dataByQuery;
		}
		/// <summary>
		/// Slices the unordered filter result. For example, start 1 and count 2 return the first
		/// two matches.
		/// </summary>
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> dataByQuery = screen_scale_info.GetDataByQuery(col, op, value);
			return screen_scale_info.GetListByIndex(dataByQuery, start, count);
		}
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> dataByQuery = screen_scale_info.GetDataByQuery(col, op, value, orderItem, orderOp);
			return screen_scale_info.GetListByIndex(dataByQuery, start, count);
		}
		/// <summary>
		/// These four dictionary overloads forward to the matching overload without the dictionary;
		/// items goes nowhere.
		/// </summary>
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, System.Collections.Generic.Dictionary<string, string> items)
		{
			return screen_scale_info.GetDataByQuery(col, op, value);
		}
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, System.Collections.Generic.Dictionary<string, string> items)
		{
			return screen_scale_info.GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return screen_scale_info.GetDataByQuery(col, op, value, start, count);
		}
		public static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
		{
			return screen_scale_info.GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		/// <summary>
		/// Clears and refills the cache from a full table read, so reloading does not run into keys
		/// already in dataMap. A duplicate id inside the table still makes SortedList.Add throw.
		/// Each row's one instance is stored in both collections.
		/// </summary>
		public static void LoadAllData()
		{
			screen_scale_info.UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(screen_scale_info.tableName);
			int ordinal = sqliteDataReader.GetOrdinal("id");
			int ordinal2 = sqliteDataReader.GetOrdinal("width");
			int ordinal3 = sqliteDataReader.GetOrdinal("height");
			int ordinal4 = sqliteDataReader.GetOrdinal("factor");
			while (sqliteDataReader.Read())
			{
				int @int = sqliteDataReader.GetInt32(ordinal);
				int int2 = sqliteDataReader.GetInt32(ordinal2);
				int int3 = sqliteDataReader.GetInt32(ordinal3);
				float @float = sqliteDataReader.GetFloat(ordinal4);
				screen_scale_info.screen_scale_info_data value = new screen_scale_info.screen_scale_info_data(@int, int2, int3, @float);
				screen_scale_info.dataMap.Add(@int, value);
				screen_scale_info.dataList.Add(value);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		public static void UnLoadAllData()
		{
			screen_scale_info.dataMap.Clear();
			screen_scale_info.dataList.Clear();
		}
		/// <summary>
		/// Returns at most count items from 1-based position star onward and stops at the end of
		/// the list. For example, star 2 and count 10 on a three-item list give the items at
		/// indices 1 and 2. A non-positive count gives an empty list, and a null list is returned
		/// as null.
		/// </summary>
		private static System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> GetListByIndex(System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> list, int star, int count)
		{
			if (list == null)
			{
				return null;
			}
			System.Collections.Generic.List<screen_scale_info.screen_scale_info_data> list2 = new System.Collections.Generic.List<screen_scale_info.screen_scale_info_data>();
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
		/// Compares the boxed sortField values of the two rows with the field type's
		/// CompareTo(object): ordinary float order for factor and integer order for id, width and
		/// height. A null sortField, or a type other than string, float or int, gives 1.
		/// </summary>
		private static int AscSort(screen_scale_info.screen_scale_info_data one, screen_scale_info.screen_scale_info_data two)
		{
			if (screen_scale_info.sortField == null)
			{
				return 1;
			}
			object value = screen_scale_info.sortField.GetValue(one);
			if (screen_scale_info.sortField.FieldType == typeof(string))
			{
				return value.ToString().CompareTo(screen_scale_info.sortField.GetValue(two));
			}
			if (screen_scale_info.sortField.FieldType == typeof(float))
			{
				return System.Convert.ToSingle(value).CompareTo(screen_scale_info.sortField.GetValue(two));
			}
			if (screen_scale_info.sortField.FieldType == typeof(int))
			{
				return System.Convert.ToInt32(value).CompareTo(screen_scale_info.sortField.GetValue(two));
			}
			return 1;
		}
		/// <summary>
		/// Reverses the AscSort result so larger values come first. For example, width 1920 against
		/// width 1280 gives -1 here, which puts 1920 earlier. For a field type not listed, num
		/// remains 0 and the rows count as equal.
		/// </summary>
		private static int DescSort(screen_scale_info.screen_scale_info_data one, screen_scale_info.screen_scale_info_data two)
		{
			if (screen_scale_info.sortField == null)
			{
				return 1;
			}
			int num = 0;
			object value = screen_scale_info.sortField.GetValue(one);
			if (screen_scale_info.sortField.FieldType == typeof(string))
			{
				num = value.ToString().CompareTo(screen_scale_info.sortField.GetValue(two));
			}
			else
			{
				if (screen_scale_info.sortField.FieldType == typeof(float))
				{
					num = System.Convert.ToSingle(value).CompareTo(screen_scale_info.sortField.GetValue(two));
				}
				else
				{
					if (screen_scale_info.sortField.FieldType == typeof(int))
					{
						num = System.Convert.ToInt32(value).CompareTo(screen_scale_info.sortField.GetValue(two));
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
		/// Applies the comparison named by op. "&lt;&gt;" and "!=" are both inequality, and an
		/// unknown operator returns false, which rejects every row for that condition.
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
		/// <summary>
		/// Float counterpart of IntJudge, used only for the factor column.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				// Float values are spaced at least float.Epsilon apart, so this holds only when
				// the two floats are exactly equal. For example, 0.75 matches a query of "0.75",
				// but 0.7500001 does not.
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
									// Holds whenever the two floats differ at all, which mirrors
									// the exact-equality test above.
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
		/// Supports only "=" and "&lt;&gt;"/"!=" with ordinal string comparison. Any other operator
		/// returns false.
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
