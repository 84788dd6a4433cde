/*
 * Keeps the card_color_quality table in memory as a SortedList keyed by id plus a List in row
 * order, and filters, orders and pages that copy. LoadAllData clears and refills both collections,
 * and the cache queries return null until it runs. Conditions arrive as parallel col/op/value
 * arrays that are ANDed per row; id, quality, H, S, V and A are compared as ints and
 * gameobject_name as a string. Ordering by one column sorts the cached matches through a static
 * reflected field, while ordering by several queries the database and merges those rows into the
 * cache.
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
	/// The class has only static members, so one loaded copy of the table serves every caller.
	/// </summary>
	public class card_color_quality
	{
		private const string tableName = "card_color_quality";
		/// <summary>
		/// Written only by the single-column ordered query right before Sort, and read by the
		/// comparators during that Sort.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Keyed by id; a repeated id in the table aborts LoadAllData when SortedList.Add throws.
		/// </summary>
		public static SortedList<int, card_color_quality_data> dataMap = new SortedList<int, card_color_quality_data>();
		/// <summary>
		/// Every filter scans this list in order, so unsorted results follow the order in which the
		/// table was read.
		/// </summary>
		public static List<card_color_quality_data> dataList = new List<card_color_quality_data>();

		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// Returns 0 both for an unloaded cache and for a filter that matches nothing.
		/// </summary>
		public static int GetDataCount(
			string[] col, string[] op, string[] value)
		{
			List<card_color_quality_data> list = GetDataByQuery(col, op, value);
			
			if (null == list)
			{
				return 0;
			}
			
			return list.Count;
		}
		
		public static card_color_quality_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id)) return null;
			return dataMap[id];
		}

		/// <summary>
		/// Reads a SelectWhere result. New ids go into dataMap and dataList, known ids keep their
		/// cached object, and the returned list holds the newly built objects in reader order.
		/// </summary>
		private static List<card_color_quality_data> readData(SqliteDataReader reader)
 {
     List<card_color_quality_data> ll = new List<card_color_quality_data>();
     System.Int32 id_idx = reader.GetOrdinal("id");
     System.Int32 quality_idx = reader.GetOrdinal("quality");
     System.Int32 gameobject_name_idx = reader.GetOrdinal("gameobject_name");
     System.Int32 H_idx = reader.GetOrdinal("H");
     System.Int32 S_idx = reader.GetOrdinal("S");
     System.Int32 V_idx = reader.GetOrdinal("V");
     System.Int32 A_idx = reader.GetOrdinal("A");

     while (reader.Read())
     {

         System.Int32 tvar_id = reader.GetInt32(id_idx);
         System.Int32 tvar_quality = reader.GetInt32(quality_idx);
         System.String tvar_gameobject_name = reader.GetString(gameobject_name_idx);
         System.Int32 tvar_H = reader.GetInt32(H_idx);
         System.Int32 tvar_S = reader.GetInt32(S_idx);
         System.Int32 tvar_V = reader.GetInt32(V_idx);
         System.Int32 tvar_A = reader.GetInt32(A_idx);

         card_color_quality_data data = new card_color_quality_data(tvar_id, tvar_quality, tvar_gameobject_name, tvar_H, tvar_S, tvar_V, tvar_A);

         if (!dataMap.ContainsKey(tvar_id))
         {
             dataMap.Add(tvar_id, data);
         }

         if (!dataList.Contains(dataMap[tvar_id]))
         {
             dataList.Add(dataMap[tvar_id]);
         }

         ll.Add(data);
     }

     // Closes the shared accessor, not the reader, after the final row.
     DataBaseMgr.GetInstance().staticDBA.Close();

     return ll;
 }

		/// <summary>
		/// Returns the first match in load order. For example, col {"quality"}, op {"&gt;"} and
		/// value {"2"} return the first loaded row whose quality is 3 or more.
		/// </summary>
		public static card_color_quality_data GetFirstDataByQuery(
			string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}


			float[] fv = new float[value.Length];
			int[] cv = new int[value.Length];
			// A value that fails to parse becomes 0, so "abc" with "=" on quality matches rows
			// whose quality is 0.
			for (int i = 0; i < value.Length; i++)
			{
				float.TryParse(value[i], out fv[i]);
				int.TryParse(value[i], out cv[i]);
			}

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
					else if ("quality" == cs)
					{
						hited &= IntJudge(dataList[i].quality, op[opi], cv[opi]);
					}
					else if ("gameobject_name" == cs)
					{
						// gameobject_name is compared with the raw value string rather than the
						// parsed numbers, so "01" and "1" do not match each other.
						hited &= StringJudge(dataList[i].gameobject_name, op[opi], value[opi]);
					}
					else if ("H" == cs)
					{
						hited &= IntJudge(dataList[i].H, op[opi], cv[opi]);
					}
					else if ("S" == cs)
					{
						hited &= IntJudge(dataList[i].S, op[opi], cv[opi]);
					}
					else if ("V" == cs)
					{
						hited &= IntJudge(dataList[i].V, op[opi], cv[opi]);
					}
					else if ("A" == cs)
					{
						hited &= IntJudge(dataList[i].A, op[opi], cv[opi]);
					}
					

					// Leaves the condition loop at the first failure, so a row's remaining
					// conditions are not checked.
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
		/// Collects every matching cached row. It returns null when the cache is empty and an empty
		/// list when nothing matches.
		/// </summary>
		public static List<card_color_quality_data> GetDataByQuery(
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

			List<card_color_quality_data> resultList = new List<card_color_quality_data>();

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
					else if ("quality" == cs)
					{
						hited &= IntJudge(dataList[i].quality, op[opi], cv[opi]);
					}
					else if ("gameobject_name" == cs)
					{
						hited &= StringJudge(dataList[i].gameobject_name, op[opi], value[opi]);
					}
					else if ("H" == cs)
					{
						hited &= IntJudge(dataList[i].H, op[opi], cv[opi]);
					}
					else if ("S" == cs)
					{
						hited &= IntJudge(dataList[i].S, op[opi], cv[opi]);
					}
					else if ("V" == cs)
					{
						hited &= IntJudge(dataList[i].V, op[opi], cv[opi]);
					}
					else if ("A" == cs)
					{
						hited &= IntJudge(dataList[i].A, op[opi], cv[opi]);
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
		/// Two or more order columns send the whole query through SelectWhere, while a single
		/// column filters the cache and sorts it with AscSort or DescSort. Empty order arrays make
		/// the [0] index throw.
		/// </summary>
		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp)
		{
			if (orderItem.Length > 1)
			{
			    SqliteDataReader ret = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}
					, col, op, value, orderItem, orderOp);
				return readData(ret);
			}

			List<card_color_quality_data> values = GetDataByQuery(col, op, value);
			if (null == values)
			{
				return null;
			}
			string orderStr = orderItem[0];
			string order = orderOp[0];

			// A name that is not a public field of card_color_quality_data gives null, and both
			// comparators then return 1 for every pair.
			sortField = typeof(card_color_quality_data).GetField(orderStr);

			// Any casing of "asc" sorts ascending, and every other string sorts descending.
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

		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			int start, int count)
		{
			List<card_color_quality_data> values = GetDataByQuery(col, op, value);

			return GetListByIndex(values, start, count);
		}

		/// <summary>
		/// Sorts first and then pages, so start counts 1-based positions in the sorted order.
		/// </summary>
		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			int start, int count)
		{
			List<card_color_quality_data> values = GetDataByQuery(col, op, value, orderItem, orderOp);

			return GetListByIndex(values, start, count);
		}

		/// <summary>
		/// The items argument is ignored here and in the three overloads below.
		/// </summary>
		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			int start, int count,
			Dictionary<string, string> items)
		{

			return GetDataByQuery(col, op, value, start, count);
		}

		public static List<card_color_quality_data> GetDataByQuery(
			string[] col, string[] op, string[] value,
			string[] orderItem, string[] orderOp,
			int start, int count,
			Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Clearing first makes repeated calls a full reload. Rows are added to both collections in
		/// reader order.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
     
     System.Int32 id_idx = reader.GetOrdinal("id");
     System.Int32 quality_idx = reader.GetOrdinal("quality");
     System.Int32 gameobject_name_idx = reader.GetOrdinal("gameobject_name");
     System.Int32 H_idx = reader.GetOrdinal("H");
     System.Int32 S_idx = reader.GetOrdinal("S");
     System.Int32 V_idx = reader.GetOrdinal("V");
     System.Int32 A_idx = reader.GetOrdinal("A");

     while (reader.Read())
     {

         System.Int32 tvar_id = reader.GetInt32(id_idx);
         System.Int32 tvar_quality = reader.GetInt32(quality_idx);
         System.String tvar_gameobject_name = reader.GetString(gameobject_name_idx);
         System.Int32 tvar_H = reader.GetInt32(H_idx);
         System.Int32 tvar_S = reader.GetInt32(S_idx);
         System.Int32 tvar_V = reader.GetInt32(V_idx);
         System.Int32 tvar_A = reader.GetInt32(A_idx);

         card_color_quality_data data = new card_color_quality_data(tvar_id, tvar_quality, tvar_gameobject_name, tvar_H, tvar_S, tvar_V, tvar_A);
         dataMap.Add(tvar_id, data);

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
		/// Pager with a 1-based start. For example, with three items, star 2 and count 5, it takes
		/// indices 1 and 2 and returns two items when the list ends.
		/// </summary>
		private static List<card_color_quality_data> GetListByIndex(
			List<card_color_quality_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}

			List<card_color_quality_data> l = new List<card_color_quality_data>();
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
		/// card_color_quality_data has only int and string fields, so only those branches run; a
		/// row is less when its field value compares lower.
		/// </summary>
		private static int AscSort(card_color_quality_data one, card_color_quality_data two)
		{
			if (null == sortField) return 1;
			var obj = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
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
		/// Returns the opposite of the ascending result clamped to -1, 0 or 1; for example, quality
		/// 2 against 5 gives a raw -1, which becomes 1, so 5 sorts first.
		/// </summary>
		private static int DescSort(card_color_quality_data one, card_color_quality_data two)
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
		/// Tests one int condition; an unrecognized operator string returns false, so every row
		/// fails that condition.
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
		/// "&lt;&gt;" and "!=" are true when the difference exceeds float.Epsilon, which means any
		/// nonzero difference.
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
		/// Uses == and != on strings, which compare ordinally; a null gameobject_name equals only a
		/// null parameter.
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
		/// Plain row with a public field for each column; fields keep their defaults when the
		/// parameterless constructor is used.
		/// </summary>
		public class card_color_quality_data{
         public System.Int32 id;
         public System.Int32 quality;
         public System.String gameobject_name;
         public System.Int32 H;
         public System.Int32 S;
         public System.Int32 V;
         public System.Int32 A;
  public card_color_quality_data(){}
       public card_color_quality_data( System.Int32 id,  System.Int32 quality,  System.String gameobject_name,  System.Int32 H,  System.Int32 S,  System.Int32 V,  System.Int32 A)
       {
         this.id = id;
         this.quality = quality;
         this.gameobject_name = gameobject_name;
         this.H = H;
         this.S = S;
         this.V = V;
         this.A = A;
       }
      }
	}
}
