/*
 * Keeps an in-memory copy of the role_level_info SQLite table, where each row holds a level with
 * its lvup_exp and lvup_gold values. LoadAllData clears the two static collections, reads the full
 * table through DataBaseMgr, indexes each row by level and appends it to a list in read order.
 * Lookups by id read the map, while the GetDataByQuery family filters the list in memory with
 * parallel column, operator and value arrays. Those queries then optionally sort by one field
 * through reflection and page the result with a 1-based start. Only the multi-column ordering path
 * goes back to the database, and rows it reads are merged into the same cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Db
{
	public class role_level_info
	{
		private const string tableName = "role_level_info";

		/// <summary>
		/// Keyed by level, so it holds at most one row per level and enumerates in ascending level
		/// order.
		/// </summary>
		public static SortedList<int, role_level_info.role_level_info_data> dataMap = new SortedList<int, role_level_info_data>();

		/// <summary>
		/// Holds the same objects as dataMap but in the order rows were read. All in-memory queries
		/// scan this list.
		/// </summary>
		public static List<role_level_info.role_level_info_data> dataList = new List<role_level_info.role_level_info_data>();

		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// Counts the rows matching the filter, or 0 when nothing is loaded, because the query
		/// returns null rather than an empty list in that case.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<role_level_info.role_level_info_data> dataByQuery = GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return 0;
			}
			return dataByQuery.Count;
		}

		public static role_level_info.role_level_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Turns a reader from a database query into new data objects and adds each level not yet
		/// cached to both collections. If a level is already cached, the cache keeps its existing
		/// object, yet the returned list still gets the freshly read one. The connection is closed
		/// once the reader is drained.
		/// </summary>
		private static List<role_level_info.role_level_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			List<role_level_info.role_level_info_data> list = new List<role_level_info.role_level_info_data>();
			int ordinal = reader.GetOrdinal("level");
			int ordinal2 = reader.GetOrdinal("lvup_exp");
			int ordinal3 = reader.GetOrdinal("lvup_gold");
			while (reader.Read())
			{
				int @int = reader.GetInt32(ordinal);
				int int2 = reader.GetInt32(ordinal2);
				int int3 = reader.GetInt32(ordinal3);
				role_level_info.role_level_info_data role_level_info_data = new role_level_info.role_level_info_data(@int, int2, int3);
				if (!dataMap.ContainsKey(@int))
				{
					dataMap.Add(@int, role_level_info_data);
				}
				// The Contains check is by reference against the map's object, so an object
				// already in the list is never appended twice.
				if (!dataList.Contains(dataMap[@int]))
				{
					dataList.Add(dataMap[@int]);
				}
				list.Add(role_level_info_data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}

		/// <summary>
		/// Returns the first row in dataList order that passes every condition. It returns null
		/// when the cache is empty or no row matches.
		/// </summary>
		public static role_level_info.role_level_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if (dataList == null || 0 >= dataList.Count)
			{
				return null;
			}
			float[] array = new float[value.Length];
			int[] array2 = new int[value.Length];
			// Each value is parsed with TryParse, so a string that does not parse leaves 0 in its
			// slot. For example, "abc" compared with "=" matches level 0.
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out array[i]);
				int.TryParse(value[i], out array2[i]);
			}
			bool flag = true;
			for (int j = 0; j < dataList.Count; j++)
			{
				flag = true;
				// A column name matching none of the three fields leaves flag unchanged, so that
				// condition is ignored rather than failing the row.
				for (int k = 0; k < col.Length; k++)
				{
					string text = col[k];
					if ("level" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].level, op[k], array2[k]));
					}
					else if ("lvup_exp" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].lvup_exp, op[k], array2[k]));
					}
					else if ("lvup_gold" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].lvup_gold, op[k], array2[k]));
					}
					if (!flag)
					{
						break;
					}
				}
				if (flag)
				{
					return dataList[j];
				}
			}
			return null;
		}

		/// <summary>
		/// Conditions are ANDed, and col, op and value are read by the same index k, so op and
		/// value need at least as many entries as col. With no conditions, every cached row is
		/// returned.
		/// </summary>
		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if (dataList == null || 0 >= dataList.Count)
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
			List<role_level_info.role_level_info_data> list = new List<role_level_info_data>();
			bool flag = true;
			for (int j = 0; j < dataList.Count; j++)
			{
				flag = true;
				for (int k = 0; k < col.Length; k++)
				{
					string text = col[k];
					if ("level" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].level, op[k], array2[k]));
					}
					else if ("lvup_exp" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].lvup_exp, op[k], array2[k]));
					}
					else if ("lvup_gold" == text)
					{
						flag = (flag && role_level_info.IntJudge(dataList[j].lvup_gold, op[k], array2[k]));
					}
					if (!flag)
					{
						break;
					}
				}
				if (flag)
				{
					list.Add(dataList[j]);
				}
			}
			return list;
		}

		/// <summary>
		/// When more than one order column is given, filtering and ordering are done by the
		/// database instead of the cache. Otherwise only orderItem[0] and orderOp[0] are used.
		/// </summary>
		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				SqliteDataReader data = DataBaseMgr.GetInstance().staticDBA.SelectWhere("role_level_info", new string[]
				{
					"*"
				}, col, op, value, orderItem, orderOp);
				return role_level_info.readData(data);
			}
			List<role_level_info.role_level_info_data> dataByQuery = GetDataByQuery(col, op, value);
			if (dataByQuery == null)
			{
				return null;
			}
			string text = orderItem[0];
			string a = orderOp[0];
			// GetField returns null for a name that is not a public field of the data class. In
			// that case both comparers always return 1, so the resulting order is not defined by
			// any field.
			role_level_info.sortField = typeof(role_level_info.role_level_info_data).GetField(text);
			// Any direction other than ASC, in any letter case, sorts descending.
			if ("ASC" == a.ToUpper())
			{
				dataByQuery.Sort(new Comparison<role_level_info.role_level_info_data>(role_level_info.AscSort));
			}
			else
			{
				dataByQuery.Sort(new Comparison<role_level_info.role_level_info_data>(role_level_info.DescSort));
			}
			return dataByQuery;
		}

		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			return role_level_info.GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			return role_level_info.GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		/// <summary>
		/// The items dictionary is not consulted; the call forwards to the overload without it. The
		/// three overloads below do the same.
		/// </summary>
		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			return role_level_info.GetDataByQuery(col, op, value, start, count);
		}

		public static List<role_level_info.role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return role_level_info.GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clearing first lets SortedList.Add run without duplicate-key errors from an earlier
		/// load. A level repeated within the table itself would still make Add throw.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable("role_level_info");
			int ordinal = sqliteDataReader.GetOrdinal("level");
			int ordinal2 = sqliteDataReader.GetOrdinal("lvup_exp");
			int ordinal3 = sqliteDataReader.GetOrdinal("lvup_gold");
			while (sqliteDataReader.Read())
			{
				int @int = sqliteDataReader.GetInt32(ordinal);
				int int2 = sqliteDataReader.GetInt32(ordinal2);
				int int3 = sqliteDataReader.GetInt32(ordinal3);
				role_level_info.role_level_info_data value = new role_level_info.role_level_info_data(@int, int2, int3);
				dataMap.Add(@int, value);
				dataList.Add(value);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// The start index is 1-based. For example, with star 3 and count 2 on a five-row list,
		/// indexes 2 and 3 are returned. Running past the end simply yields fewer rows, and a null
		/// input passes through as null.
		/// </summary>
		private static List<role_level_info.role_level_info_data> GetListByIndex(List<role_level_info.role_level_info_data> list, int star, int count)
		{
			if (list == null)
			{
				return null;
			}
			List<role_level_info.role_level_info_data> list2 = new List<role_level_info.role_level_info_data>();
			int num = 0;
			int i = star - 1;
			while (num < count)
			{
				if (list.Count <= i)
				{
					break;
				}
				list2.Add(list[i]);
				num++;
				i++;
			}
			return list2;
		}

		/// <summary>
		/// Shared between the sort call and the comparers below. It must be set just before
		/// List.Sort because the comparers cannot take it as an argument.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Compares the reflected field of the two rows through CompareTo(object), which receives
		/// the second value boxed. A string, float or int field therefore compares as its own type.
		/// Any other field type returns 1.
		/// </summary>
		private static int AscSort(role_level_info.role_level_info_data one, role_level_info.role_level_info_data two)
		{
			if (role_level_info.sortField == null)
			{
				return 1;
			}
			object value = role_level_info.sortField.GetValue(one);
			if (role_level_info.sortField.FieldType == typeof(string))
			{
				return value.ToString().CompareTo(role_level_info.sortField.GetValue(two));
			}
			if (role_level_info.sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(value).CompareTo(role_level_info.sortField.GetValue(two));
			}
			if (role_level_info.sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(value).CompareTo(role_level_info.sortField.GetValue(two));
			}
			return 1;
		}

		/// <summary>
		/// Computes the same comparison as AscSort and then flips its sign. For example, an int
		/// comparison of 5 with 3 gives 1, which becomes -1, so the 5 sorts first.
		/// </summary>
		private static int DescSort(role_level_info.role_level_info_data one, role_level_info.role_level_info_data two)
		{
			if (role_level_info.sortField == null)
			{
				return 1;
			}
			int num = 0;
			object value = role_level_info.sortField.GetValue(one);
			if (role_level_info.sortField.FieldType == typeof(string))
			{
				num = value.ToString().CompareTo(role_level_info.sortField.GetValue(two));
			}
			else if (role_level_info.sortField.FieldType == typeof(float))
			{
				num = Convert.ToSingle(value).CompareTo(role_level_info.sortField.GetValue(two));
			}
			else if (role_level_info.sortField.FieldType == typeof(int))
			{
				num = Convert.ToInt32(value).CompareTo(role_level_info.sortField.GetValue(two));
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
		/// Any operator string other than the six listed yields false, so a misspelled operator
		/// filters out every row.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else if (">" == op)
			{
				result = (value > parvalue);
			}
			else if (">=" == op)
			{
				result = (value >= parvalue);
			}
			else if ("<" == op)
			{
				result = (value < parvalue);
			}
			else if ("<=" == op)
			{
				result = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				result = (value != parvalue);
			}
			return result;
		}

		/// <summary>
		/// Equality and inequality here use an absolute-difference threshold instead of the == and
		/// != operators.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (Math.Abs(value - parvalue) < 1.401298E-45f);
			}
			else if (">" == op)
			{
				result = (value > parvalue);
			}
			else if (">=" == op)
			{
				result = (value >= parvalue);
			}
			else if ("<" == op)
			{
				result = (value < parvalue);
			}
			else if ("<=" == op)
			{
				result = (value <= parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				result = (Math.Abs(value - parvalue) > 1.401298E-45f);
			}
			return result;
		}

		/// <summary>
		/// Only equality and inequality are supported for strings; every ordering operator returns
		/// false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = (value == parvalue);
			}
			else if ("<>" == op || "!=" == op)
			{
				result = (value != parvalue);
			}
			return result;
		}

		/// <summary>
		/// One row of the table. The three field names double as the column names that the query
		/// and sort methods match against.
		/// </summary>
		public class role_level_info_data
		{
			public int level;

			public int lvup_exp;

			public int lvup_gold;

			/// <summary>
			/// A parameterless constructor that leaves all three fields at 0.
			/// </summary>
			public role_level_info_data()
			{
			}

			public role_level_info_data(int level, int lvup_exp, int lvup_gold)
			{
				this.level = level;
				this.lvup_exp = lvup_exp;
				this.lvup_gold = lvup_gold;
			}
		}
	}
}
