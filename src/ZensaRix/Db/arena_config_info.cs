/*
 * Caches the rows of the SQLite table arena_config_info in memory and answers id lookups and
 * filtered queries over that cache. LoadAllData clears and refills both the id-keyed SortedList
 * and the row-order list from a full table read. Most queries scan dataList, so they return null
 * until that load has run. A filter is three parallel arrays of column name, operator and value,
 * ANDed per row through IntJudge. A single sort key is applied in memory through a reflected field
 * held in the shared sortField; several keys are sent to the database and read back through
 * readData, which also adds unseen ids to the cache.
 */
using UnityEngine;
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// Every member is static, so the two collections and sortField are shared by every caller, and
	/// a load or unload changes what all later queries see.
	/// </summary>
	public class arena_config_info
	{
		 /// <summary>
		 /// The same table name feeds both the full-table read in LoadAllData and the SelectWhere
		 /// call used for multi-key ordering.
		 /// </summary>
		 private const string tableName = "arena_config_info";

		/// <summary>
		/// One row of the table. Every column is held as an int and read with GetInt32 by both
		/// loaders.
		/// </summary>
		public class arena_config_info_data
		{
			public int id;

			public int BattleNum;

			public int GiveNumTime;

			public int CoolDown;

			public int ResetCost;

			public int BuyNumCost;

			public int BuyNumGrow;

			public int BuyNumTime;

			public int BuyNumReal;

			public int RefreshShopCost;

			public int RefreshShopGrow;

			public int RefreshShopTime;

			public int BattleListNum;

			public int RankListNum;

			public int arena_atk_form;

			public int arena_def_form;
			/// <summary>
			/// Leaves every field at 0.
			/// </summary>
			public arena_config_info_data(){}
			/// <summary>
			/// Both loaders pass the sixteen values in this exact order. All of them are ints, so a
			/// swapped pair would still compile and silently store values in the wrong fields.
			/// </summary>
			public arena_config_info_data(int id, int BattleNum, int GiveNumTime, int CoolDown, int ResetCost, int BuyNumCost, int BuyNumGrow, int BuyNumTime, int BuyNumReal, int RefreshShopCost, int RefreshShopGrow, int RefreshShopTime, int BattleListNum, int RankListNum, int arena_atk_form, int arena_def_form)
			{
				this.id = id;
				this.BattleNum = BattleNum;
				this.GiveNumTime = GiveNumTime;
				this.CoolDown = CoolDown;
				this.ResetCost = ResetCost;
				this.BuyNumCost = BuyNumCost;
				this.BuyNumGrow = BuyNumGrow;
				this.BuyNumTime = BuyNumTime;
				this.BuyNumReal = BuyNumReal;
				this.RefreshShopCost = RefreshShopCost;
				this.RefreshShopGrow = RefreshShopGrow;
				this.RefreshShopTime = RefreshShopTime;
				this.BattleListNum = BattleListNum;
				this.RankListNum = RankListNum;
				this.arena_atk_form = arena_atk_form;
				this.arena_def_form = arena_def_form;
			}
		}

		/// <summary>
		///  根据Id索引的数据
		/// </summary>
		public static SortedList<int,arena_config_info_data> dataMap = new SortedList<int,arena_config_info_data>();
		/// <summary>
		///  存储所有数据的列表
		/// </summary>
		public static List<arena_config_info_data> dataList = new List<arena_config_info_data>();

		/// <summary>
		/// Counts cached rows only, so it is 0 before LoadAllData or after UnLoadAllData.
		/// </summary>
		public static int GetDataCount()
		{
			return dataList.Count;
		}
		/// <summary>
		/// The filter returns null when the cache is empty, and that null maps to 0 here. A result
		/// of 0 therefore means either no match or nothing loaded.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<arena_config_info_data> _list = GetDataByQuery(col, op, value);
			if(null == _list)
			{
				return 0;
			}
			return _list.Count;
		}
		/// <summary>
		/// The ContainsKey check makes a missing id return null instead of the KeyNotFoundException
		/// the SortedList indexer would throw.
		/// </summary>
		public static arena_config_info_data GetDataById(int id)
		{
			if(false == dataMap.ContainsKey(id))
			{
				return null;
			}else
			{
				return dataMap[id];
			}
		}

		/// <summary>
		/// Builds objects from a query reader and also merges them into the cache. The returned
		/// list holds every row read, in reader order.
		/// </summary>
		private static List<arena_config_info_data> readData(SqliteDataReader reader)
		{
			List<arena_config_info_data> list = new List<arena_config_info_data>();
			
			// Ordinals are resolved once before the loop so each row reads by index. If a column
			// is absent from the result, GetOrdinal fails before any row is read.
			int colIndex_id = reader.GetOrdinal("id");
			int colIndex_BattleNum = reader.GetOrdinal("BattleNum");
			int colIndex_GiveNumTime = reader.GetOrdinal("GiveNumTime");
			int colIndex_CoolDown = reader.GetOrdinal("CoolDown");
			int colIndex_ResetCost = reader.GetOrdinal("ResetCost");
			int colIndex_BuyNumCost = reader.GetOrdinal("BuyNumCost");
			int colIndex_BuyNumGrow = reader.GetOrdinal("BuyNumGrow");
			int colIndex_BuyNumTime = reader.GetOrdinal("BuyNumTime");
			int colIndex_BuyNumReal = reader.GetOrdinal("BuyNumReal");
			int colIndex_RefreshShopCost = reader.GetOrdinal("RefreshShopCost");
			int colIndex_RefreshShopGrow = reader.GetOrdinal("RefreshShopGrow");
			int colIndex_RefreshShopTime = reader.GetOrdinal("RefreshShopTime");
			int colIndex_BattleListNum = reader.GetOrdinal("BattleListNum");
			int colIndex_RankListNum = reader.GetOrdinal("RankListNum");
			int colIndex_arena_atk_form = reader.GetOrdinal("arena_atk_form");
			int colIndex_arena_def_form = reader.GetOrdinal("arena_def_form");

			while(reader.Read())
			{
				int _id = reader.GetInt32(colIndex_id);
				int _BattleNum = reader.GetInt32(colIndex_BattleNum);
				int _GiveNumTime = reader.GetInt32(colIndex_GiveNumTime);
				int _CoolDown = reader.GetInt32(colIndex_CoolDown);
				int _ResetCost = reader.GetInt32(colIndex_ResetCost);
				int _BuyNumCost = reader.GetInt32(colIndex_BuyNumCost);
				int _BuyNumGrow = reader.GetInt32(colIndex_BuyNumGrow);
				int _BuyNumTime = reader.GetInt32(colIndex_BuyNumTime);
				int _BuyNumReal = reader.GetInt32(colIndex_BuyNumReal);
				int _RefreshShopCost = reader.GetInt32(colIndex_RefreshShopCost);
				int _RefreshShopGrow = reader.GetInt32(colIndex_RefreshShopGrow);
				int _RefreshShopTime = reader.GetInt32(colIndex_RefreshShopTime);
				int _BattleListNum = reader.GetInt32(colIndex_BattleListNum);
				int _RankListNum = reader.GetInt32(colIndex_RankListNum);
				int _arena_atk_form = reader.GetInt32(colIndex_arena_atk_form);
				int _arena_def_form = reader.GetInt32(colIndex_arena_def_form);

				arena_config_info_data data = new arena_config_info_data(_id, _BattleNum, _GiveNumTime, _CoolDown, _ResetCost, _BuyNumCost, _BuyNumGrow, _BuyNumTime, _BuyNumReal, _RefreshShopCost, _RefreshShopGrow, _RefreshShopTime, _BattleListNum, _RankListNum, _arena_atk_form, _arena_def_form);

				// The first object cached for an id is kept. A later row with the same id does not
				// replace it, although the newer object is still put in the returned list.
				if(false == dataMap.ContainsKey(_id))
				{
					dataMap.Add(_id, data);
				}
				// The class has no Equals override, so Contains compares references. dataMap[_id]
				// is the cached instance, so this adds it to dataList only if that exact object is
				// not already there.
				if(false == dataList.Contains(dataMap[_id]))
				{
					dataList.Add(dataMap[_id]);
				}
				list.Add(data);
			}

			// Closes the shared database accessor once the reader is drained; callers receive the
			// built list, never the reader.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return list;
		}
		/// <summary>
		/// Uses the same filter as GetDataByQuery but returns the first matching row in dataList
		/// order, which is load order. It returns null both for an empty cache and for no match.
		/// </summary>
		public static arena_config_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			// Values are parsed up front. Text that is not an integer leaves intVal at 0, so a
			// value of "abc" is compared as 0.
			float []floatVal = new float[value.Length];
			int []intVal = new int[value.Length];
			for(int index = 0, len = value.Length; index < len; index++)
			{
				float.TryParse(value[index], out floatVal[index]);
				int.TryParse(value[index], out intVal[index]);
			}
			
			bool isSelect = true;
			for(int index = 0, len = dataList.Count; index < len; index++)
			{
				isSelect = true;
				// Conditions are ANDed. A name that matches no column changes nothing, so that
				// condition is ignored, and an empty col array lets every row match. op and value
				// are indexed by i, so they must be at least as long as col.
				for(int i = 0; i < col.Length; i++)
				{
					string arg = col[i];
					if( "id" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].id,op[i],intVal[i]);
					}
					else if( "BattleNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BattleNum,op[i],intVal[i]);
					}
					else if( "GiveNumTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].GiveNumTime,op[i],intVal[i]);
					}
					else if( "CoolDown" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].CoolDown,op[i],intVal[i]);
					}
					else if( "ResetCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].ResetCost,op[i],intVal[i]);
					}
					else if( "BuyNumCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumCost,op[i],intVal[i]);
					}
					else if( "BuyNumGrow" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumGrow,op[i],intVal[i]);
					}
					else if( "BuyNumTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumTime,op[i],intVal[i]);
					}
					else if( "BuyNumReal" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumReal,op[i],intVal[i]);
					}
					else if( "RefreshShopCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopCost,op[i],intVal[i]);
					}
					else if( "RefreshShopGrow" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopGrow,op[i],intVal[i]);
					}
					else if( "RefreshShopTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopTime,op[i],intVal[i]);
					}
					else if( "BattleListNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BattleListNum,op[i],intVal[i]);
					}
					else if( "RankListNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RankListNum,op[i],intVal[i]);
					}
					else if( "arena_atk_form" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].arena_atk_form,op[i],intVal[i]);
					}
					else if( "arena_def_form" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].arena_def_form,op[i],intVal[i]);
					}
					// Stops checking the remaining conditions as soon as the row has failed one.
					if(false == isSelect)
					{
						break;
					}
				}
				if(isSelect)
				{
					return dataList[index];
				}
			}
			return null;
		}
		/// <summary>
		/// Example: col {"CoolDown","id"}, op {"&gt;=","&lt;&gt;"}, value {"10","3"} keeps rows
		/// whose CoolDown is at least 10 and whose id is not 3, in dataList order. It returns null
		/// for an empty cache and an empty list when nothing matches.
		/// </summary>
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			float []floatVal = new float[value.Length];
			int []intVal = new int[value.Length];
			for(int index = 0, len = value.Length; index < len; index++)
			{
				float.TryParse(value[index], out floatVal[index]);
				int.TryParse(value[index], out intVal[index]);
			}
			
			List<arena_config_info_data> queryList = new List<arena_config_info_data>();
			bool isSelect = true;
			for(int index = 0, len = dataList.Count; index < len; index++)
			{
				isSelect = true;
				for(int i = 0; i < col.Length; i++)
				{
					string arg = col[i];
					if( "id" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].id,op[i],intVal[i]);
					}
					else if( "BattleNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BattleNum,op[i],intVal[i]);
					}
					else if( "GiveNumTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].GiveNumTime,op[i],intVal[i]);
					}
					else if( "CoolDown" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].CoolDown,op[i],intVal[i]);
					}
					else if( "ResetCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].ResetCost,op[i],intVal[i]);
					}
					else if( "BuyNumCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumCost,op[i],intVal[i]);
					}
					else if( "BuyNumGrow" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumGrow,op[i],intVal[i]);
					}
					else if( "BuyNumTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumTime,op[i],intVal[i]);
					}
					else if( "BuyNumReal" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BuyNumReal,op[i],intVal[i]);
					}
					else if( "RefreshShopCost" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopCost,op[i],intVal[i]);
					}
					else if( "RefreshShopGrow" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopGrow,op[i],intVal[i]);
					}
					else if( "RefreshShopTime" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RefreshShopTime,op[i],intVal[i]);
					}
					else if( "BattleListNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].BattleListNum,op[i],intVal[i]);
					}
					else if( "RankListNum" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].RankListNum,op[i],intVal[i]);
					}
					else if( "arena_atk_form" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].arena_atk_form,op[i],intVal[i]);
					}
					else if( "arena_def_form" == arg )
					{
						isSelect = isSelect && IntJudge(dataList[index].arena_def_form,op[i],intVal[i]);
					}
					if(false == isSelect)
					{
						break;
					}
				}
				if(isSelect)
				{
					queryList.Add(dataList[index]);
				}
			}
			return queryList;
		}
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader;
			// With more than one order key, the database does the filtering and ordering through
			// SelectWhere. The rows come back through readData, which also caches ids not yet
			// loaded. With exactly one key, the in-memory result is sorted instead.
			if(orderItem.Length > 1)
			{
				reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			else
			{
				List<arena_config_info_data> list = GetDataByQuery(col, op, value);
				if (null == list) return null;
				// Only the first key and direction are used. Because orderItem[0] is read, this
				// branch needs at least one entry.
				string orderItemStr = orderItem[0];
				string orderOpStr = orderOp[0];
				// GetField matches a public field by its exact case-sensitive name, such as
				// "CoolDown". With no match, sortField is null and both comparers return 1 for
				// every pair. sortField must be assigned before Sort because the comparers read
				// it.
				sortField = typeof(arena_config_info_data).GetField(orderItemStr);
				// Any direction other than "ASC" in any letter case, including "desc" or an empty
				// string, sorts descending.
				if("ASC" == orderOpStr.ToUpper())
				{
					list.Sort(AscSort);
				}else
				{
					list.Sort(DescSort);
				}
				return list;
			}
		}
		
		/// <summary>
		/// Pages the unordered filter result; start counts from 1.
		/// </summary>
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}
		/// <summary>
		/// Pages after ordering, so the slice is taken from the sorted or database-ordered list.
		/// </summary>
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}
		public static List<arena_config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}
		/// <summary>
		/// Clearing first lets a reload call dataMap.Add without clashing with the previous load. A
		/// duplicate id within the table still makes SortedList.Add throw and leaves the cache
		/// partly filled. Unlike readData, each row goes into both collections unchecked, so
		/// dataList follows the reader's row order.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int colIndex_id = reader.GetOrdinal("id");
			int colIndex_BattleNum = reader.GetOrdinal("BattleNum");
			int colIndex_GiveNumTime = reader.GetOrdinal("GiveNumTime");
			int colIndex_CoolDown = reader.GetOrdinal("CoolDown");
			int colIndex_ResetCost = reader.GetOrdinal("ResetCost");
			int colIndex_BuyNumCost = reader.GetOrdinal("BuyNumCost");
			int colIndex_BuyNumGrow = reader.GetOrdinal("BuyNumGrow");
			int colIndex_BuyNumTime = reader.GetOrdinal("BuyNumTime");
			int colIndex_BuyNumReal = reader.GetOrdinal("BuyNumReal");
			int colIndex_RefreshShopCost = reader.GetOrdinal("RefreshShopCost");
			int colIndex_RefreshShopGrow = reader.GetOrdinal("RefreshShopGrow");
			int colIndex_RefreshShopTime = reader.GetOrdinal("RefreshShopTime");
			int colIndex_BattleListNum = reader.GetOrdinal("BattleListNum");
			int colIndex_RankListNum = reader.GetOrdinal("RankListNum");
			int colIndex_arena_atk_form = reader.GetOrdinal("arena_atk_form");
			int colIndex_arena_def_form = reader.GetOrdinal("arena_def_form");

			while(reader.Read())
			{
				int _id = reader.GetInt32(colIndex_id);
				int _BattleNum = reader.GetInt32(colIndex_BattleNum);
				int _GiveNumTime = reader.GetInt32(colIndex_GiveNumTime);
				int _CoolDown = reader.GetInt32(colIndex_CoolDown);
				int _ResetCost = reader.GetInt32(colIndex_ResetCost);
				int _BuyNumCost = reader.GetInt32(colIndex_BuyNumCost);
				int _BuyNumGrow = reader.GetInt32(colIndex_BuyNumGrow);
				int _BuyNumTime = reader.GetInt32(colIndex_BuyNumTime);
				int _BuyNumReal = reader.GetInt32(colIndex_BuyNumReal);
				int _RefreshShopCost = reader.GetInt32(colIndex_RefreshShopCost);
				int _RefreshShopGrow = reader.GetInt32(colIndex_RefreshShopGrow);
				int _RefreshShopTime = reader.GetInt32(colIndex_RefreshShopTime);
				int _BattleListNum = reader.GetInt32(colIndex_BattleListNum);
				int _RankListNum = reader.GetInt32(colIndex_RankListNum);
				int _arena_atk_form = reader.GetInt32(colIndex_arena_atk_form);
				int _arena_def_form = reader.GetInt32(colIndex_arena_def_form);

				arena_config_info_data data = new arena_config_info_data(_id, _BattleNum, _GiveNumTime, _CoolDown, _ResetCost, _BuyNumCost, _BuyNumGrow, _BuyNumTime, _BuyNumReal, _RefreshShopCost, _RefreshShopGrow, _RefreshShopTime, _BattleListNum, _RankListNum, _arena_atk_form, _arena_def_form);

				dataMap.Add(_id, data);
				dataList.Add(data);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		/// <summary>
		/// After this, the filters return null, GetDataById returns null and GetDataCount() returns
		/// 0 until the next load.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// star is 1-based. For a list of 5, star 2 with count 3 copies indexes 1, 2 and 3. Star 4
		/// with count 3 copies indexes 3 and 4, reaches the end and returns 2 items. A count of 0
		/// or less gives an empty list, and a null input gives null.
		/// </summary>
		private static List<arena_config_info_data> GetListByIndex(List<arena_config_info_data> list, int star, int count)
		{
			if(null == list)
			{
				return null;
			}
			List<arena_config_info_data> targetList = new List<arena_config_info_data>();
			int index = 0;
			int num = star - 1;
			while(index < count)
			{
				if (list.Count <= num) 
				{
					return targetList;
				}
				targetList.Add(list[num]);
				index++;
				num++;
			}
			return targetList;
		}

		/// <summary>
		/// Holds the field the two comparers read. It stays set from the last single-key ordered
		/// query.
		/// </summary>
		private static FieldInfo sortField;
		/// <summary>
		/// Compares the reflected field of one against the boxed field of two through the
		/// CompareTo(object) overload of the field's type. For example, 5 against 8 is negative, so
		/// 5 sorts first. Every data field is an int, so the int branch is the one reached; other
		/// types return 1.
		/// </summary>
		private static int AscSort(arena_config_info_data one, arena_config_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			object val = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				return val.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				return Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		/// <summary>
		/// Runs the same comparison with its sign inverted. For example, 5 against 8 returns 1, so
		/// 8 sorts first. Equal values return 0, as does a field type outside the three branches,
		/// because compare stays 0.
		/// </summary>
		private static int DescSort(arena_config_info_data one, arena_config_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			int compare = 0;
			object val = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				compare = val.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				compare = Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				compare = Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			if (compare > 0)
			{
				return -1;
			}
			else if (compare < 0)
			{
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// The operator string must match exactly as written, and "&lt;&gt;" and "!=" both mean not
		/// equal. Any other operator, such as "==" or "LIKE", returns false, so the row fails the
		/// filter.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			bool reval = false;
			if("=" == op)
			{
				reval = value == parvalue;
			}else if(">" == op)
			{
				reval = value > parvalue;
			}else if(">=" == op)
			{
				reval = value >= parvalue;
			}else if("<" == op)
			{
				reval = value < parvalue;
			}else if("<=" == op)
			{
				reval = value <= parvalue;
			}else if("<>" == op || "!=" == op)
			{
				reval = value != parvalue;
			}
			return reval;
		}
		
		/// <summary>
		/// Equality requires a difference below float.Epsilon, the smallest positive float. Only
		/// identical values pass "=", and "&lt;&gt;" passes any nonzero difference. The operator
		/// set is the same as in IntJudge.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool reval = false;
			if("=" == op)
			{
				reval = Math.Abs(value - parvalue) < float.Epsilon;
			}else if(">" == op)
			{
				reval = value > parvalue;
			}else if(">=" == op)
			{
				reval = value >= parvalue;
			}else if("<" == op)
			{
				reval = value < parvalue;
			}else if("<=" == op)
			{
				reval = value <= parvalue;
			}else if("<>" == op || "!=" == op)
			{
				reval = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return reval;
		}
		
		/// <summary>
		/// Supports only equality and inequality, using string ==. Ordering operators fall through
		/// and return false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool reval = false;
			if("=" == op)
			{
				reval = value == parvalue;
			}else if("<>" == op || "!=" == op)
			{
				reval = value != parvalue;
			}
			return reval;
		}
	}
}
