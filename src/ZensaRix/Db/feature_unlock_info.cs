/*
 * Keeps the feature_unlock_info table in memory and answers filtered, sorted and paged queries on
 * it. LoadAllData clears the static dataMap and dataList, then reads every row through
 * DataBaseMgr's static accessor, building one feature_unlock_info_data per row and storing it in
 * both collections. The GetDataByQuery family filters dataList in memory with parallel col, op and
 * value arrays. It can also sort through the shared sortField by reflection and page the result
 * with GetListByIndex. Only an ordered query with more than one order column goes back to the
 * database, and readData then merges those rows into the cache. In-memory queries find nothing
 * until LoadAllData has filled the cache.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZensaRix.Db
{
	public class feature_unlock_info
	{
		/// <summary>
		/// Table name passed to ReadFullTable and SelectWhere; it must match the SQLite table whose
		/// column names readData and LoadAllData look up.
		/// </summary>
		private const String tableName = "feature_unlock_info";
		
		/// <summary>
		/// Cache keyed by id and kept sorted by id. It holds the same objects as dataList, so
		/// GetDataById and the list queries hand out shared instances, and a change to a public
		/// field through one of them is seen by every caller.
		/// </summary>
		public static SortedList<int, feature_unlock_info_data> dataMap = new SortedList<int, feature_unlock_info_data>();
		/// <summary>
		/// Rows in the order they were read from the table; every in-memory filter walks this list,
		/// so unsorted query results keep this order.
		/// </summary>
		public static List<feature_unlock_info_data> dataList = new List<feature_unlock_info_data>();
		
		/// <summary>
		/// One table row. readData and LoadAllData fill every field through the full constructor;
		/// the parameterless constructor leaves the ints at 0 and pic null.
		/// </summary>
		public class feature_unlock_info_data
		{
			
			/// <summary>
			/// ID
			/// </summary>
			public int id;
			
			/// <summary>
			/// （App/luasc/C_Feature.Id）
			/// </summary>
			public int unlock_type;
			
			/// <summary>
			/// 触发等级
			/// </summary>
			public int unlock_level;
			
			/// <summary>
			///  解锁提示消息
			/// </summary>
			public int msg;
			
			/// <summary>
			/// 升级提示消息
			/// </summary>
			public int msg_levelup;
			
			/// <summary>
			/// 新手引导触发文案
			/// </summary>
			public int tutorial_msg;
			
			/// <summary>
			/// VIP条件类型
			/// </summary>
			public int vip_type;
			
			/// <summary>
			/// VIP触发等级
			/// </summary>
			public int vip_level;
			
			/// <summary>
			/// GO按钮等级/按钮数组
			/// </summary>
			public int need_go;
			
			/// <summary>
			/// 图像定位前置功能开放等级
			/// </summary>
			public int guide_unlock_level;
			
			/// <summary>
			/// 图像定位当前高亮待点击的点
			/// </summary>
			public int guide_step;
			
			/// <summary>
			/// 功能开放解锁界面用的图片
			/// </summary>
			public string pic;
			
			public feature_unlock_info_data()
			{
			}

			public feature_unlock_info_data(int id, int unlock_type, int unlock_level, int msg, int msg_levelup, int tutorial_msg, int vip_type, int vip_level, int need_go, int guide_unlock_level, int guide_step, string pic)
			{
				this.id = id;
				this.unlock_type = unlock_type;
				this.unlock_level = unlock_level;
				this.msg = msg;
				this.msg_levelup = msg_levelup;
				this.tutorial_msg = tutorial_msg;
				this.vip_type = vip_type;
				this.vip_level = vip_level;
				this.need_go = need_go;
				this.guide_unlock_level = guide_unlock_level;
				this.guide_step = guide_step;
				this.pic = pic;
			}
		}

		/// <summary>
		/// Counts cached rows only, so it is 0 before LoadAllData and after UnLoadAllData.
		/// </summary>
		public static int GetDataCount()
		{
		  return dataList.Count;
		}
		
		/// <summary>
		/// GetDataByQuery returns null for an empty cache; this turns that null into 0, so callers
		/// always get a number.
		/// </summary>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			List<feature_unlock_info_data> list = GetDataByQuery(col, op, value);
			if (null == list)
			{
				return 0;
			}
			return list.Count;
		}
		
		/// <summary>
		/// Looks in the cache only, never the database; an id that is missing or not loaded yet
		/// gives null rather than an exception.
		/// </summary>
		public static feature_unlock_info_data GetDataById(int id)
		{
		  if (!dataMap.ContainsKey(id))
		  {
		   return null;
		  }
		  return dataMap[id];
		}
		
		/// <summary>
		/// Reads every row from a reader made by SelectWhere and adds ids not yet cached to dataMap
		/// and dataList. It returns the freshly built objects in reader order, so for ids that were
		/// already cached the returned object is not the cached instance.
		/// </summary>
		private static List<feature_unlock_info_data> readData(SqliteDataReader reader)
		{
			List<feature_unlock_info_data> list = new List<feature_unlock_info_data>();
			// Ordinals are resolved once by column name before the loop; a column missing from the
			// result set fails here, before any row is read.
			int id = reader.GetOrdinal("id");
			int unlock_type = reader.GetOrdinal("unlock_type");
			int unlock_level = reader.GetOrdinal("unlock_level");
			int msg = reader.GetOrdinal("msg");
			int msg_levelup = reader.GetOrdinal("msg_levelup");
			int tutorial_msg = reader.GetOrdinal("tutorial_msg");
			int vip_type = reader.GetOrdinal("vip_type");
			int vip_level = reader.GetOrdinal("vip_level");
			int need_go = reader.GetOrdinal("need_go");
			int guide_unlock_level = reader.GetOrdinal("guide_unlock_level");
			int guide_step = reader.GetOrdinal("guide_step");
			int pic = reader.GetOrdinal("pic");
			while (reader.Read())
			{
				int id_value = reader.GetInt32(id);
				int unlock_type_value = reader.GetInt32(unlock_type);
				int unlock_level_value = reader.GetInt32(unlock_level);
				int msg_value = reader.GetInt32(msg);
				int msg_levelup_value = reader.GetInt32(msg_levelup);
				int tutorial_msg_value = reader.GetInt32(tutorial_msg);
				int vip_type_value = reader.GetInt32(vip_type);
				int vip_level_value = reader.GetInt32(vip_level);
				int need_go_value = reader.GetInt32(need_go);
				int guide_unlock_level_value = reader.GetInt32(guide_unlock_level);
				int guide_step_value = reader.GetInt32(guide_step);
				String pic_value = reader.GetString(pic);
				feature_unlock_info_data data = new feature_unlock_info_data(id_value, unlock_type_value, unlock_level_value, msg_value, msg_levelup_value, tutorial_msg_value, vip_type_value, vip_level_value, need_go_value, guide_unlock_level_value, guide_step_value, pic_value);
				
				// A row whose id is already cached keeps the earlier object in dataMap; the new
				// object only goes into the returned list.
				if (!dataMap.ContainsKey(id_value))
				{
					dataMap.Add(id_value, data);
				}
				// Contains compares references here, and data was just created, so this check
				// uses the object cached under this id. A row read twice lands in dataList once.
				if (!dataList.Contains(dataMap[id_value]))
				{
					dataList.Add(dataMap[id_value]);
				}
				list.Add(data);
			}
			// Closes the shared static accessor once the last row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return list;
		}

		/// <summary>
		/// Returns the first row in dataList order that meets every condition, or null when the
		/// cache is empty or nothing matches. col, op and value are read at the same index, so op
		/// and value need at least as many entries as col.
		/// </summary>
		public static feature_unlock_info_data GetFirstDataByQuery(String[] col, String[] op, String[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			
			// Values are parsed once before the scan; one that is not an integer leaves 0, so id =
			// "abc" is tested as id = 0.
			float[] convertNumValue = new float[value.Length];
			int[] convertIntValue = new int[value.Length];
			for (int p = 0, length = value.Length; p < length; p++)
			{
				float.TryParse(value[p], out convertNumValue[p]);
				int.TryParse(value[p], out convertIntValue[p]);
			}
			
			// needBreak stays true while the row still matches; conditions are joined with AND,
			// and the inner loop stops at the first one that fails.
			bool needBreak = true;
			for (int i = 0, count = dataList.Count; i < count; i++)
			{
				needBreak = true;
				// With an empty col array no test runs, so the first cached row is returned.
				for (int j = 0; j < col.Length; j++)
				{
					// A column name not listed below leaves needBreak unchanged, so that condition
					// is skipped rather than rejecting the row.
					if ("id" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].id, op[j], convertIntValue[j]);
					}
					else if ("unlock_type" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].unlock_type, op[j], convertIntValue[j]);
					}
					else if ("unlock_level" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].unlock_level, op[j], convertIntValue[j]);
					}
					else if ("msg" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].msg, op[j], convertIntValue[j]);
					}
					else if ("msg_levelup" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].msg_levelup, op[j], convertIntValue[j]);
					}
					else if ("tutorial_msg" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].tutorial_msg, op[j], convertIntValue[j]);
					}
					else if ("vip_type" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].vip_type, op[j], convertIntValue[j]);
					}
					else if ("vip_level" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].vip_level, op[j], convertIntValue[j]);
					}
					else if ("need_go" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].need_go, op[j], convertIntValue[j]);
					}
					else if ("guide_unlock_level" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].guide_unlock_level, op[j], convertIntValue[j]);
					}
					else if ("guide_step" == col[j])
					{
						needBreak = needBreak && IntJudge(dataList[i].guide_step, op[j], convertIntValue[j]);
					}
					else if ("pic" == col[j])
					{
						// pic is compared with the raw string from value, not the parsed number,
						// and only with =, <> or !=.
						needBreak = needBreak && StringJudge(dataList[i].pic, op[j], value[j]);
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
		/// Collects every matching row in dataList order. A null return means the cache itself was
		/// empty, while no match gives an empty list, so callers must handle both. Conditions work
		/// as in GetFirstDataByQuery: unknown columns are ignored, and values that fail to parse
		/// count as 0.
		/// </summary>
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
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
			List<feature_unlock_info_data> list = new List<feature_unlock_info_data>();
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
					else if ("unlock_type" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].unlock_type, op[j], convertIntValue[j]);
					}
					else if ("unlock_level" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].unlock_level, op[j], convertIntValue[j]);
					}
					else if ("msg" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].msg, op[j], convertIntValue[j]);
					}
					else if ("msg_levelup" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].msg_levelup, op[j], convertIntValue[j]);
					}
					else if ("tutorial_msg" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].tutorial_msg, op[j], convertIntValue[j]);
					}
					else if ("vip_type" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].vip_type, op[j], convertIntValue[j]);
					}
					else if ("vip_level" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].vip_level, op[j], convertIntValue[j]);
					}
					else if ("need_go" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].need_go, op[j], convertIntValue[j]);
					}
					else if ("guide_unlock_level" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].guide_unlock_level, op[j], convertIntValue[j]);
					}
					else if ("guide_step" == col[j])
					{
						needAdd = needAdd && IntJudge(dataList[i].guide_step, op[j], convertIntValue[j]);
					}
					else if ("pic" == col[j])
					{
						needAdd = needAdd && StringJudge(dataList[i].pic, op[j], value[j]);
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
		/// With one order column, the filtered rows are sorted in memory by orderItem[0], so
		/// orderItem and orderOp need at least one entry. With two or more order columns the whole
		/// query is sent to the database, and the result comes from readData, which also caches
		/// rows not yet loaded.
		/// </summary>
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			if (orderItem.Length > 1)
			{
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			
			List<feature_unlock_info_data> temp = GetDataByQuery(col, op, value);
			if (null == temp)
			{
				return null;
			}
			String item = orderItem[0];
			String oper = orderOp[0];
			// sortField is static state read by AscSort and DescSort, so it must be set before
			// Sort runs. GetField matches public fields by exact, case-sensitive name, such as
			// unlock_level.
			sortField = typeof(feature_unlock_info_data).GetField(item);
			// Only ASC in any letter case sorts ascending; every other value, including an empty
			// string, sorts descending.
			if ("ASC" == oper.ToUpper())
			{
				// List.Sort is not stable, so rows with equal keys may come back in any order.
				temp.Sort(AscSort);
			}
			else
			{
				temp.Sort(DescSort);
			}
			return temp;
		}
		
		/// <summary>
		/// Pages the in-memory filter result; start counts from 1, as in GetListByIndex.
		/// </summary>
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		/// <summary>
		/// The items dictionary is never read; this overload and the three below forward to the
		/// matching overload without it.
		/// </summary>
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value);
		}
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count, Dictionary<String,String> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Rebuilds the cache from the whole table. Both collections are cleared first, so a read
		/// that fails partway leaves only the rows read before the failure.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id = reader.GetOrdinal("id");
			int unlock_type = reader.GetOrdinal("unlock_type");
			int unlock_level = reader.GetOrdinal("unlock_level");
			int msg = reader.GetOrdinal("msg");
			int msg_levelup = reader.GetOrdinal("msg_levelup");
			int tutorial_msg = reader.GetOrdinal("tutorial_msg");
			int vip_type = reader.GetOrdinal("vip_type");
			int vip_level = reader.GetOrdinal("vip_level");
			int need_go = reader.GetOrdinal("need_go");
			int guide_unlock_level = reader.GetOrdinal("guide_unlock_level");
			int guide_step = reader.GetOrdinal("guide_step");
			int pic = reader.GetOrdinal("pic");
			while (reader.Read())
			{
				int id_value = reader.GetInt32(id);
				int unlock_type_value = reader.GetInt32(unlock_type);
				int unlock_level_value = reader.GetInt32(unlock_level);
				int msg_value = reader.GetInt32(msg);
				int msg_levelup_value = reader.GetInt32(msg_levelup);
				int tutorial_msg_value = reader.GetInt32(tutorial_msg);
				int vip_type_value = reader.GetInt32(vip_type);
				int vip_level_value = reader.GetInt32(vip_level);
				int need_go_value = reader.GetInt32(need_go);
				int guide_unlock_level_value = reader.GetInt32(guide_unlock_level);
				int guide_step_value = reader.GetInt32(guide_step);
				String pic_value = reader.GetString(pic);
				feature_unlock_info_data data = new feature_unlock_info_data(id_value, unlock_type_value, unlock_level_value, msg_value, msg_levelup_value, tutorial_msg_value, vip_type_value, vip_level_value, need_go_value, guide_unlock_level_value, guide_step_value, pic_value);
				// SortedList.Add throws on a duplicate key, so the table's ids must be unique for
				// a full load; readData skips duplicates instead.
				dataMap.Add(id_value, data);
				dataList.Add(data);
			}
			// Closes the shared accessor after the last row, as readData does.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Empties both collections together so dataMap and dataList stay in step.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
		
		/// <summary>
		/// Returns up to count items starting at the 1-based position star. For example, star 3 and
		/// count 2 on a 10-item list give indexes 2 and 3, and star 10 with count 5 gives only
		/// index 9. A star past the end, or a count of 0 or less, gives an empty list. star must be
		/// at least 1, since 0 would index -1.
		/// </summary>
		static private List<feature_unlock_info_data> GetListByIndex(List<feature_unlock_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}
			
			List<feature_unlock_info_data> result = new List<feature_unlock_info_data>();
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
		/// Field chosen by the most recent single-column ordered query; it keeps that value between
		/// calls until the next such query sets it.
		/// </summary>
		static private FieldInfo sortField = null;
		/// <summary>
		/// Orders two rows by the value of sortField, boxed through reflection. With no field
		/// chosen, or a field type other than string, float or int, it returns 1 for every pair.
		/// </summary>
		static private int AscSort(feature_unlock_info_data one, feature_unlock_info_data two)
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
				// int.CompareTo(object) accepts the other row's boxed int directly, so only the
				// first value needs converting.
				return Convert.ToInt32(one_temp).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		/// <summary>
		/// Makes the same comparison as AscSort and flips its sign so larger values come first:
		/// unlock_level 5 against 3 gives 1 there and -1 here.
		/// </summary>
		static private int DescSort(feature_unlock_info_data one, feature_unlock_info_data two)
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
		/// Tests value against parvalue with an SQL-style operator; &lt;&gt; and != both mean not
		/// equal, and an unknown operator such as == returns false, which rejects the row.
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
		
		/// <summary>
		/// Strings support only equality and inequality; any other operator, such as &gt;, returns
		/// false.
		/// </summary>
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
