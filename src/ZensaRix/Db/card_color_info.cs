/*
 * Caches every row of the card_color_info table in memory and answers filtered, sorted and paged
 * lookups from that cache. LoadAllData must run first: it clears and refills two static
 * collections, a SortedList keyed by id and a List kept in row order, and the cache queries return
 * null until it has run. Query overloads take conditions as parallel col/op/value arrays, AND them
 * per row through the Judge helpers, then pass the results to the reflection-based comparators or
 * to the 1-based pager. Only the overload with more than one order column goes back to the
 * database, and it merges the rows it reads into the same cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using ZensaRix.Util;

namespace ZensaRix.Db
{
	/// <summary>
	/// Every member is static, so all callers share one cache and one sort field.
	/// </summary>
	public class card_color_info
	{
		private const string tableName = "card_color_info";
		/// <summary>
		/// Holds the column of the most recent single-column ordered query; it is assigned just
		/// before List.Sort and read by AscSort and DescSort.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Id index; SortedList.Add throws on a duplicate key, so LoadAllData fails on a table with
		/// repeated ids, while readData skips ids already present.
		/// </summary>
		public static SortedList<int, card_color_info_data> dataMap = new SortedList<int, card_color_info_data>();
		/// <summary>
		/// Rows in the order they were read; queries scan it front to back, so GetFirstDataByQuery
		/// returns the earliest loaded match.
		/// </summary>
		public static List<card_color_info_data> dataList = new List<card_color_info_data>();

		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// The null that GetDataByQuery returns for an empty cache becomes 0 here, so 0 does not
		/// tell an unloaded cache from a filter with no match.
		/// </summary>
		public static int GetDataCount(
			string[] col, string[] op, string[] value)
		{
			List<card_color_info_data> list = GetDataByQuery(col, op, value);
			
			if (null == list)
			{
				return 0;
			}
			
			return list.Count;
		}
		
		/// <summary>
		/// Returns null rather than throwing when the id is absent, including before LoadAllData
		/// has run.
		/// </summary>
		public static card_color_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id)) return null;
			return dataMap[id];
		}

		/// <summary>
		/// Builds objects from a SelectWhere reader and merges them into the cache. An id already
		/// in dataMap keeps its cached object, but the returned list holds the freshly built
		/// objects, so a caller can receive an instance other than the one GetDataById gives for
		/// the same id.
		/// </summary>
		private static List<card_color_info_data> readData(SqliteDataReader reader)
 {
     List<card_color_info_data> ll = new List<card_color_info_data>();
     // Ordinals are resolved once before the loop; a missing column name makes GetOrdinal throw
     // before any row is read.
     System.Int32 id_idx = reader.GetOrdinal("id");
     System.Int32 color_idx = reader.GetOrdinal("color");
     System.Int32 r1_idx = reader.GetOrdinal("r1");
     System.Int32 g1_idx = reader.GetOrdinal("g1");
     System.Int32 b1_idx = reader.GetOrdinal("b1");
     System.Int32 r2_idx = reader.GetOrdinal("r2");
     System.Int32 g2_idx = reader.GetOrdinal("g2");
     System.Int32 b2_idx = reader.GetOrdinal("b2");
     System.Int32 r3_idx = reader.GetOrdinal("r3");
     System.Int32 g3_idx = reader.GetOrdinal("g3");
     System.Int32 b3_idx = reader.GetOrdinal("b3");
     System.Int32 r4_idx = reader.GetOrdinal("r4");
     System.Int32 g4_idx = reader.GetOrdinal("g4");
     System.Int32 b4_idx = reader.GetOrdinal("b4");

     while (reader.Read())
     {

         System.Int32 tvar_id = reader.GetInt32(id_idx);
         System.String tvar_color = reader.GetString(color_idx);
         System.Int32 tvar_r1 = reader.GetInt32(r1_idx);
         System.Int32 tvar_g1 = reader.GetInt32(g1_idx);
         System.Int32 tvar_b1 = reader.GetInt32(b1_idx);
         System.Int32 tvar_r2 = reader.GetInt32(r2_idx);
         System.Int32 tvar_g2 = reader.GetInt32(g2_idx);
         System.Int32 tvar_b2 = reader.GetInt32(b2_idx);
         System.Int32 tvar_r3 = reader.GetInt32(r3_idx);
         System.Int32 tvar_g3 = reader.GetInt32(g3_idx);
         System.Int32 tvar_b3 = reader.GetInt32(b3_idx);
         System.Int32 tvar_r4 = reader.GetInt32(r4_idx);
         System.Int32 tvar_g4 = reader.GetInt32(g4_idx);
         System.Int32 tvar_b4 = reader.GetInt32(b4_idx);

         card_color_info_data data = new card_color_info_data(tvar_id, tvar_color, tvar_r1, tvar_g1, tvar_b1, tvar_r2, tvar_g2, tvar_b2, tvar_r3, tvar_g3, tvar_b3, tvar_r4, tvar_g4, tvar_b4);

         if (!dataMap.ContainsKey(tvar_id))
         {
             dataMap.Add(tvar_id, data);
         }

         // dataList receives the map's instance for this id, not necessarily data, so the list and
         // the map keep referring to the same objects.
         if (!dataList.Contains(dataMap[tvar_id]))
         {
             dataList.Add(dataMap[tvar_id]);
         }

         ll.Add(data);
     }

     // Called on the shared accessor only after the loop has read the last row.
     DataBaseMgr.GetInstance().staticDBA.Close();

     return ll;
 }

		/// <summary>
		/// Returns the first cached row, in load order, for which every condition holds, or null
		/// when none does or the cache is empty. Condition k is col[k] op[k] value[k], so op and
		/// value need at least col.Length entries or the indexing throws.
		/// </summary>
		public static card_color_info_data GetFirstDataByQuery(
			string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}


			// TryParse leaves 0 on failure, so a non-numeric value compared with an int column
			// acts as 0; for example "x" with "=" on r1 matches rows whose r1 is 0. The float
			// copies are not read here.
			float[] fv = new float[value.Length];
			int[] cv = new int[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out fv[i]);
				int.TryParse(value[i], out cv[i]);
			}

			bool hited = true;
			// The count is taken once and dataList is indexed directly, so the list must not
			// change during the scan.
			for (int i = 0, icount = dataList.Count; i < icount; i++)
			{
				hited = true;
				// An empty col array leaves hited true, so the first row matches.
				for (int opi = 0; opi < col.Length; opi++)
				{
					// Column names are matched with case-sensitive ordinal equality; a name that
					// matches no branch adds no condition, and the row still passes on that term.
					string cs = col[opi];
					if ("id" == cs)
					{
						hited &= IntJudge(dataList[i].id, op[opi], cv[opi]);
					}
					else if ("color" == cs)
					{
						hited &= StringJudge(dataList[i].color, op[opi], value[opi]);
					}
					else if ("r1" == cs)
					{
						hited &= IntJudge(dataList[i].r1, op[opi], cv[opi]);
					}
					else if ("g1" == cs)
					{
						hited &= IntJudge(dataList[i].g1, op[opi], cv[opi]);
					}
					else if ("b1" == cs)
					{
						hited &= IntJudge(dataList[i].b1, op[opi], cv[opi]);
					}
					else if ("r2" == cs)
					{
						hited &= IntJudge(dataList[i].r2, op[opi], cv[opi]);
					}
					else if ("g2" == cs)
					{
						hited &= IntJudge(dataList[i].g2, op[opi], cv[opi]);
					}
					else if ("b2" == cs)
					{
						hited &= IntJudge(dataList[i].b2, op[opi], cv[opi]);
					}
					else if ("r3" == cs)
					{
						hited &= IntJudge(dataList[i].r3, op[opi], cv[opi]);
					}
					else if ("g3" == cs)
					{
						hited &= IntJudge(dataList[i].g3, op[opi], cv[opi]);
					}
					else if ("b3" == cs)
					{
						hited &= IntJudge(dataList[i].b3, op[opi], cv[opi]);
					}
					else if ("r4" == cs)
					{
						hited &= IntJudge(dataList[i].r4, op[opi], cv[opi]);
					}
					else if ("g4" == cs)
					{
						hited &= IntJudge(dataList[i].g4, op[opi], cv[opi]);
					}
					else if ("b4" == cs)
					{
						hited &= IntJudge(dataList[i].b4, op[opi], cv[opi]);
					}
					

					// Stops testing this row at the first failed condition, so later conditions
					// are not evaluated.
					if (!hited) break;
				}

				if (hited)
				{
					return dataList[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Uses the same filter as GetFirstDataByQuery but collects every match. It returns null
		/// when the cache is empty and an empty list when rows exist but none match.
		/// </summary>
		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}


			float[] fv = new float[value.Length];
			int[] cv = new int[value.Length];
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out fv[i]);
				int.TryParse(value[i], out cv[i]);
			}

			// The results are the cached objects themselves, so changing a field on one changes
			// what every later lookup sees.
			List<card_color_info_data> resultList = new List<card_color_info_data>();

			bool hited = true;
			for (int i = 0, icount = dataList.Count; i < icount; i++)
			{
				hited = true;
				for (int opi = 0; opi < col.Length; opi++)
				{
					string cs = col[opi];
					if ("id" == cs)
					{
						hited &= IntJudge(dataList[i].id, op[opi], cv[opi]);
					}
					else if ("color" == cs)
					{
						hited &= StringJudge(dataList[i].color, op[opi], value[opi]);
					}
					else if ("r1" == cs)
					{
						hited &= IntJudge(dataList[i].r1, op[opi], cv[opi]);
					}
					else if ("g1" == cs)
					{
						hited &= IntJudge(dataList[i].g1, op[opi], cv[opi]);
					}
					else if ("b1" == cs)
					{
						hited &= IntJudge(dataList[i].b1, op[opi], cv[opi]);
					}
					else if ("r2" == cs)
					{
						hited &= IntJudge(dataList[i].r2, op[opi], cv[opi]);
					}
					else if ("g2" == cs)
					{
						hited &= IntJudge(dataList[i].g2, op[opi], cv[opi]);
					}
					else if ("b2" == cs)
					{
						hited &= IntJudge(dataList[i].b2, op[opi], cv[opi]);
					}
					else if ("r3" == cs)
					{
						hited &= IntJudge(dataList[i].r3, op[opi], cv[opi]);
					}
					else if ("g3" == cs)
					{
						hited &= IntJudge(dataList[i].g3, op[opi], cv[opi]);
					}
					else if ("b3" == cs)
					{
						hited &= IntJudge(dataList[i].b3, op[opi], cv[opi]);
					}
					else if ("r4" == cs)
					{
						hited &= IntJudge(dataList[i].r4, op[opi], cv[opi]);
					}
					else if ("g4" == cs)
					{
						hited &= IntJudge(dataList[i].g4, op[opi], cv[opi]);
					}
					else if ("b4" == cs)
					{
						hited &= IntJudge(dataList[i].b4, op[opi], cv[opi]);
					}
					

					if (!hited) break;
				}

				if (hited)
				{
					resultList.Add(dataList[i]);
				}
			}
			return resultList;
		}

		/// <summary>
		/// With more than one order column, the filter and the ordering both go to the database
		/// through SelectWhere and readData, which also adds unseen ids to the cache. With one
		/// column, the cache is filtered and sorted by reflection, and an empty orderItem or
		/// orderOp makes the [0] index throw.
		/// </summary>
		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
			    SqliteDataReader ret = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}
					, col, op, value, orderItem, orderOp);
				return readData(ret);
			}

			List<card_color_info_data> values = GetDataByQuery(col, op, value);
			if (null == values)
			{
				return null;
			}
			string orderStr = orderItem[0];
			string order = orderOp[0];

			// GetField finds a public field by exact name; an unknown name gives null, and both
			// comparators then return 1 for every pair, so the result has no meaningful order.
			sortField = typeof(card_color_info_data).GetField(orderStr);

			// ToUpper makes "asc" and "Asc" ascending; any other string, including "DESC" or a
			// typo, sorts descending.
			if ("ASC" == order.ToUpper())
			{
				values.Sort(AscSort);
			}
			else
			{
				values.Sort(DescSort);
			}

			return values;
		}

		/// <summary>
		/// Pages the unsorted filter result; start is 1-based, so start 1 with count 10 returns at
		/// most the first ten matches.
		/// </summary>
		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			int start, int count)
		{
			List<card_color_info_data> values = GetDataByQuery(col, op, value);

			return GetListByIndex(values, start, count);
		}

		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			int start, int count)
		{
			List<card_color_info_data> values = GetDataByQuery(col, op, value, orderItem, orderOp);

			return GetListByIndex(values, start, count);
		}

		/// <summary>
		/// The items dictionary is never read; this overload and the three below forward to the
		/// matching overload without it.
		/// </summary>
		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			int start, int count,
			Dictionary<string, string> items)
		{

			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<card_color_info_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			int start, int count,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clears the cache and then reads the full table, so a second call reloads rather than
		/// duplicates. A repeated id makes dataMap.Add throw partway, which leaves the rows before
		/// it loaded.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
     
     System.Int32 id_idx = reader.GetOrdinal("id");
     System.Int32 color_idx = reader.GetOrdinal("color");
     System.Int32 r1_idx = reader.GetOrdinal("r1");
     System.Int32 g1_idx = reader.GetOrdinal("g1");
     System.Int32 b1_idx = reader.GetOrdinal("b1");
     System.Int32 r2_idx = reader.GetOrdinal("r2");
     System.Int32 g2_idx = reader.GetOrdinal("g2");
     System.Int32 b2_idx = reader.GetOrdinal("b2");
     System.Int32 r3_idx = reader.GetOrdinal("r3");
     System.Int32 g3_idx = reader.GetOrdinal("g3");
     System.Int32 b3_idx = reader.GetOrdinal("b3");
     System.Int32 r4_idx = reader.GetOrdinal("r4");
     System.Int32 g4_idx = reader.GetOrdinal("g4");
     System.Int32 b4_idx = reader.GetOrdinal("b4");

     while (reader.Read())
     {

         System.Int32 tvar_id = reader.GetInt32(id_idx);
         System.String tvar_color = reader.GetString(color_idx);
         System.Int32 tvar_r1 = reader.GetInt32(r1_idx);
         System.Int32 tvar_g1 = reader.GetInt32(g1_idx);
         System.Int32 tvar_b1 = reader.GetInt32(b1_idx);
         System.Int32 tvar_r2 = reader.GetInt32(r2_idx);
         System.Int32 tvar_g2 = reader.GetInt32(g2_idx);
         System.Int32 tvar_b2 = reader.GetInt32(b2_idx);
         System.Int32 tvar_r3 = reader.GetInt32(r3_idx);
         System.Int32 tvar_g3 = reader.GetInt32(g3_idx);
         System.Int32 tvar_b3 = reader.GetInt32(b3_idx);
         System.Int32 tvar_r4 = reader.GetInt32(r4_idx);
         System.Int32 tvar_g4 = reader.GetInt32(g4_idx);
         System.Int32 tvar_b4 = reader.GetInt32(b4_idx);

         card_color_info_data data = new card_color_info_data(tvar_id, tvar_color, tvar_r1, tvar_g1, tvar_b1, tvar_r2, tvar_g2, tvar_b2, tvar_r3, tvar_g3, tvar_b3, tvar_r4, tvar_g4, tvar_b4);
         dataMap.Add(tvar_id, data);

         dataList.Add(data);
     }

     // Reached only when the loop finishes; if GetOrdinal or a row read throws, Close is skipped.
     DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
		
		/// <summary>
		/// Copies up to count items from the 1-based position star. For example, with five items,
		/// star 4 and count 3, it takes indices 3 and 4 and then stops at the end. A count of 0 or
		/// less yields an empty list, and a star below 1 makes j negative, so list[j] throws.
		/// </summary>
		private static List<card_color_info_data> GetListByIndex(
			List<card_color_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}

			List<card_color_info_data> l = new List<card_color_info_data>();
			int i = 0;
			int j = star-1;

			while (i < count)
			{
				if (list.Count <= j)
				{
					return l;
				}

				l.Add(list[j]);
				i++;
				j++;
			}

			return l;
		}

		/// <summary>
		/// Comparison used by List.Sort on sortField. card_color_info_data has only int and string
		/// fields, so only those branches apply; the second row's value is passed boxed to
		/// CompareTo, which accepts it because both values share the field's type.
		/// </summary>
		private static int AscSort(card_color_info_data one, card_color_info_data two)
		{
			if (null == sortField) return 1;
			var obj = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				// string.CompareTo is culture-sensitive rather than ordinal.
				return obj.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(obj).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(obj).CompareTo(sortField.GetValue(two));
			}

			return 1;
		}

		/// <summary>
		/// Mirrors AscSort with the sign flipped, so larger values come first: a raw result of 7
		/// becomes -1, -3 becomes 1, and 0 stays 0.
		/// </summary>
		private static int DescSort(card_color_info_data one, card_color_info_data two)
		{
			if (null == sortField)return 1; int result = 0;
			var obj = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				result = obj.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				result = Convert.ToSingle(obj).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				result = Convert.ToInt32(obj).CompareTo(sortField.GetValue(two));
			}
			if (result > 0)
				return -1;
			else if (result < 0)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Tests one integer condition. The operators =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; and !=
		/// are recognized, and any other string yields false, which fails the row. For example,
		/// value 5 with "&gt;=" against 5 gives true.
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
		/// Float form of IntJudge. "=" is true only when the difference is below float.Epsilon, the
		/// smallest positive float, so only exact equality matches.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if ("=" == op)
			{
				result = System.Math.Abs(value - parvalue) < float.Epsilon;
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
				result = System.Math.Abs(value - parvalue) > float.Epsilon;
			}

			return result;
		}

		/// <summary>
		/// Strings support only equality and inequality; an ordering operator such as "&gt;" yields
		/// false, so no row passes that condition.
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

		/// <summary>
		/// Row holder with one public field per column; the parameterless constructor leaves the
		/// ints at 0 and color null.
		/// </summary>
		public class card_color_info_data{
         public System.Int32 id;
         public System.String color;
         public System.Int32 r1;
         public System.Int32 g1;
         public System.Int32 b1;
         public System.Int32 r2;
         public System.Int32 g2;
         public System.Int32 b2;
         public System.Int32 r3;
         public System.Int32 g3;
         public System.Int32 b3;
         public System.Int32 r4;
         public System.Int32 g4;
         public System.Int32 b4;
  public card_color_info_data(){}
       public card_color_info_data(
         System.Int32 id, 
         System.String color, 
         System.Int32 r1, 
         System.Int32 g1, 
         System.Int32 b1, 
         System.Int32 r2, 
         System.Int32 g2, 
         System.Int32 b2, 
         System.Int32 r3, 
         System.Int32 g3, 
         System.Int32 b3, 
         System.Int32 r4, 
         System.Int32 g4, 
         System.Int32 b4)
       {
         this.id = id;
         this.color = color;
         this.r1 = r1;
         this.g1 = g1;
         this.b1 = b1;
         this.r2 = r2;
         this.g2 = g2;
         this.b2 = b2;
         this.r3 = r3;
         this.g3 = g3;
         this.b3 = b3;
         this.r4 = r4;
         this.g4 = g4;
         this.b4 = b4;
       }
      }
	}
}
