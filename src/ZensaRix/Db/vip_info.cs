/*
 * Keeps the rows of the SQLite table vip_info in memory and answers id lookups and filtered
 * queries against that copy. LoadAllData reads every row through DataBaseMgr's static accessor
 * into two shared static collections, a SortedList keyed by id and a List in read order, which
 * hold the same row objects; UnLoadAllData empties both. The query methods walk the List and AND
 * together per-column conditions given as parallel col, op and value arrays. They can then sort by
 * one field through reflection and take a 1-based page. Queries read the cache, so LoadAllData
 * must run first; a multi-field ordering instead goes to the database and merges its rows into the
 * cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq.Expressions;
using ZensaRix.Util;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// All state is static, so there is one cache shared by every caller. dataMap (declared next)
	/// keys rows by id in ascending id order, and dataList holds the same instances in the order
	/// they were read.
	/// </summary>
	public class vip_info
	{
		//可以以id为索引的dictionary类型
		public static SortedList<int, vip_info_data> dataMap = new SortedList<int, vip_info_data>();

		/// <summary>
		/// Filtered queries scan this list from index 0. Its order therefore decides which row
		/// GetFirstDataByQuery returns and the order of unsorted GetDataByQuery results.
		/// </summary>
		public static List<vip_info_data> dataList = new List<vip_info_data>();

		/// <summary>
		/// One row of vip_info. Every column is held as an int, including the name, description and
		/// icon columns. Instances in the cache are handed out to callers as they are, so writing
		/// to a field changes the cached row.
		/// </summary>
		public class vip_info_data
		{
			/// <summary>
			/// id
			/// </summary>
			public int id;

			/// <summary>
			/// vip等级
			/// </summary>
			public int vip;

			/// <summary>
			/// 增加钻石数
			/// </summary>
			public int gem_num;

			/// <summary>
			/// vip描述
			/// </summary>
			public int des;

			/// <summary>
			/// 增加点券次数
			/// </summary>
			public int ticket_num;

			/// <summary>
			/// 增加精力购买上限
			/// </summary>
			public int poewr_count;

			/// <summary>
			/// 增加金币购买次数上限
			/// </summary>
			public int gold_count;

			/// <summary>
			/// 增加精英副本刷新次数上限
			/// </summary>
			public int elite_count;

			/// <summary>
			/// 增加竞技场挑战次数上限
			/// </summary>
			public int arena_count;

			/// <summary>
			/// 增加矿石挑战次数上限
			/// </summary>
			public int mine_num;

			/// <summary>
			/// 增加矿石保护次数上限
			/// </summary>
			public int mine_hold;

			/// <summary>
			/// 增加好友数上限
			/// </summary>
			public int friend_num;

			/// <summary>
			/// 培养单抽暴击几率
			/// </summary>
			public int str_crit1;

			/// <summary>
			/// 培养十连暴击几率
			/// </summary>
			public int str_crit2;

			/// <summary>
			/// 增加守护塔占领次数上限
			/// </summary>
			public int guard_tower;

			/// <summary>
			/// 增加mop上限
			/// </summary>
			public int quick_gem;

			/// <summary>
			/// 减少竞技场清算cd
			/// </summary>
			public int arena_cd;

			/// <summary>
			/// 增加一键扫荡数量
			/// </summary>
			public int quick_more;

			/// <summary>
			/// Boss挑战加次数
			/// </summary>
			public int Boss_Attack;

			/// <summary>
			/// Boss战鼓舞加次数
			/// </summary>
			public int Boss_Inspire;

			/// <summary>
			/// Boss战复活加次数
			/// </summary>
			public int Boss_relive;

			/// <summary>
			/// 守护塔扫荡几率
			/// </summary>
			public int guard_quick;

			/// <summary>
			/// 商店刷新出中等物品的几率
			/// </summary>
			public int shop_mid;

			/// <summary>
			/// 商店刷新出高等物品几率
			/// </summary>
			public int shop_adv;

			/// <summary>
			/// 抽卡刷新出灵魂卡几率
			/// </summary>
			public int gacha_soul;

			/// <summary>
			/// 守护塔战败掉落几率
			/// </summary>
			public int guard_loot;

			/// <summary>
			/// 免费抽取转盘加的次数
			/// </summary>
			public int roulette_free;

			/// <summary>
			/// 礼包名称
			/// </summary>
			public int gift_name;

			/// <summary>
			/// 礼包描述
			/// </summary>
			public int gift_des;

			/// <summary>
			/// 礼包图标
			/// </summary>
			public int gift_icon;

			/// <summary>
			/// 礼包货币类型
			/// </summary>
			public int gift_currency;

			/// <summary>
			/// 礼包价格
			/// </summary>
			public int gift_price;

			/// <summary>
			/// 获得物品1
			/// </summary>
			public int item1;

			/// <summary>
			/// 获得物品1数量
			/// </summary>
			public int num1;

			/// <summary>
			/// 获得物品2
			/// </summary>
			public int item2;

			/// <summary>
			/// 获得物品2数量
			/// </summary>
			public int num2;

			/// <summary>
			/// 获得物品3
			/// </summary>
			public int item3;

			/// <summary>
			/// 获得物品3数量
			/// </summary>
			public int num3;

			/// <summary>
			/// 获得物品4
			/// </summary>
			public int item4;

			/// <summary>
			/// 获得物品4数量
			/// </summary>
			public int num4;

			/// <summary>
			/// 获得物品5
			/// </summary>
			public int item5;

			/// <summary>
			/// 获得物品5数量
			/// </summary>
			public int num5;

			/// <summary>
			/// 获得物品6
			/// </summary>
			public int item6;

			/// <summary>
			/// 获得物品6数量
			/// </summary>
			public int num6;

			/// <summary>
			/// 获得物品7
			/// </summary>
			public int item7;

			/// <summary>
			/// 获得物品7数量
			/// </summary>
			public int num7;

			/// <summary>
			/// 获得物品8
			/// </summary>
			public int item8;

			/// <summary>
			/// 获得物品8数量
			/// </summary>
			public int num8;

			/// <summary>
			/// 获得物品9
			/// </summary>
			public int item9;

			/// <summary>
			/// 获得物品9数量
			/// </summary>
			public int num9;

			/// <summary>
			/// 获得物品10
			/// </summary>
			public int item10;

			/// <summary>
			/// 获得物品10数量
			/// </summary>
			public int num10;

			/// <summary>
			/// Leaves every field at 0.
			/// </summary>
			public vip_info_data() {}

			/// <summary>
			/// Assigns each argument to the field of the same name. All parameters are int and
			/// passed by position, so the calls in readData and LoadAllData must list values in
			/// exactly this order; a swapped pair still compiles and stores values in the wrong
			/// fields.
			/// </summary>
			public vip_info_data(int id, int vip, int gem_num, int des, int ticket_num, int poewr_count, int gold_count, int elite_count, int arena_count, int mine_num, int mine_hold, int friend_num, int str_crit1, int str_crit2, int guard_tower, int quick_gem, int arena_cd, int quick_more, int Boss_Attack, int Boss_Inspire, int Boss_relive, int guard_quick, int shop_mid, int shop_adv, int gacha_soul, int guard_loot, int roulette_free, int gift_name, int gift_des, int gift_icon, int gift_currency, int gift_price, int item1, int num1, int item2, int num2, int item3, int num3, int item4, int num4, int item5, int num5, int item6, int num6, int item7, int num7, int item8, int num8, int item9, int num9, int item10, int num10)
			{
				this.id = id;
				this.vip = vip;
				this.gem_num = gem_num;
				this.des = des;
				this.ticket_num = ticket_num;
				this.poewr_count = poewr_count;
				this.gold_count = gold_count;
				this.elite_count = elite_count;
				this.arena_count = arena_count;
				this.mine_num = mine_num;
				this.mine_hold = mine_hold;
				this.friend_num = friend_num;
				this.str_crit1 = str_crit1;
				this.str_crit2 = str_crit2;
				this.guard_tower = guard_tower;
				this.quick_gem = quick_gem;
				this.arena_cd = arena_cd;
				this.quick_more = quick_more;
				this.Boss_Attack = Boss_Attack;
				this.Boss_Inspire = Boss_Inspire;
				this.Boss_relive = Boss_relive;
				this.guard_quick = guard_quick;
				this.shop_mid = shop_mid;
				this.shop_adv = shop_adv;
				this.gacha_soul = gacha_soul;
				this.guard_loot = guard_loot;
				this.roulette_free = roulette_free;
				this.gift_name = gift_name;
				this.gift_des = gift_des;
				this.gift_icon = gift_icon;
				this.gift_currency = gift_currency;
				this.gift_price = gift_price;
				this.item1 = item1;
				this.num1 = num1;
				this.item2 = item2;
				this.num2 = num2;
				this.item3 = item3;
				this.num3 = num3;
				this.item4 = item4;
				this.num4 = num4;
				this.item5 = item5;
				this.num5 = num5;
				this.item6 = item6;
				this.num6 = num6;
				this.item7 = item7;
				this.num7 = num7;
				this.item8 = item8;
				this.num8 = num8;
				this.item9 = item9;
				this.num9 = num9;
				this.item10 = item10;
				this.num10 = num10;
			}

		}

		/// <summary>
		/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the
		/// database-ordered query.
		/// </summary>
		private const string tableName = "vip_info";
		/// <summary>
		/// Field chosen by name for the in-memory sort. It is shared static state: the ordered
		/// GetDataByQuery sets it just before List.Sort, and AscSort and DescSort read it during
		/// the sort, so the assignment must stay ahead of the Sort call.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Number of cached rows; 0 before LoadAllData or after UnLoadAllData.
		/// </summary>
		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// Counts matches of the in-memory filter. Both "nothing loaded" (the filter returns null)
		/// and "no row matched" (an empty list) give 0, so the two cases look the same here.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<vip_info_data> result = GetDataByQuery(col, op, value);
			if(null == result)
			{
				return 0;
			}
			return result.Count;
		}

		/// <summary>
		/// Looks the id up in the sorted cache and returns the cached instance, or null when that
		/// id was never loaded or the cache was cleared.
		/// </summary>
		public static vip_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}

		//进行将游标所指向的所有数据变成List类型的数据
		private static List<vip_info_data> readData(SqliteDataReader reader)
		{
			// Rows from this reader, returned to the caller. Unlike LoadAllData, this does not
			// clear the cache first; it merges the rows it reads into dataMap and dataList.
			List<vip_info_data> rowList = new List<vip_info_data>();

			// Column positions are resolved by name once, before the loop, so the table's physical
			// column order does not matter, but every name listed here must be present in the
			// reader's result set.
			int idOrdinal = reader.GetOrdinal("id");
			int vipOrdinal = reader.GetOrdinal("vip");
			int gem_numOrdinal = reader.GetOrdinal("gem_num");
			int desOrdinal = reader.GetOrdinal("des");
			int ticket_numOrdinal = reader.GetOrdinal("ticket_num");
			int poewr_countOrdinal = reader.GetOrdinal("poewr_count");
			int gold_countOrdinal = reader.GetOrdinal("gold_count");
			int elite_countOrdinal = reader.GetOrdinal("elite_count");
			int arena_countOrdinal = reader.GetOrdinal("arena_count");
			int mine_numOrdinal = reader.GetOrdinal("mine_num");
			int mine_holdOrdinal = reader.GetOrdinal("mine_hold");
			int friend_numOrdinal = reader.GetOrdinal("friend_num");
			int str_crit1Ordinal = reader.GetOrdinal("str_crit1");
			int str_crit2Ordinal = reader.GetOrdinal("str_crit2");
			int guard_towerOrdinal = reader.GetOrdinal("guard_tower");
			int quick_gemOrdinal = reader.GetOrdinal("quick_gem");
			int arena_cdOrdinal = reader.GetOrdinal("arena_cd");
			int quick_moreOrdinal = reader.GetOrdinal("quick_more");
			int Boss_AttackOrdinal = reader.GetOrdinal("Boss_Attack");
			int Boss_InspireOrdinal = reader.GetOrdinal("Boss_Inspire");
			int Boss_reliveOrdinal = reader.GetOrdinal("Boss_relive");
			int guard_quickOrdinal = reader.GetOrdinal("guard_quick");
			int shop_midOrdinal = reader.GetOrdinal("shop_mid");
			int shop_advOrdinal = reader.GetOrdinal("shop_adv");
			int gacha_soulOrdinal = reader.GetOrdinal("gacha_soul");
			int guard_lootOrdinal = reader.GetOrdinal("guard_loot");
			int roulette_freeOrdinal = reader.GetOrdinal("roulette_free");
			int gift_nameOrdinal = reader.GetOrdinal("gift_name");
			int gift_desOrdinal = reader.GetOrdinal("gift_des");
			int gift_iconOrdinal = reader.GetOrdinal("gift_icon");
			int gift_currencyOrdinal = reader.GetOrdinal("gift_currency");
			int gift_priceOrdinal = reader.GetOrdinal("gift_price");
			int item1Ordinal = reader.GetOrdinal("item1");
			int num1Ordinal = reader.GetOrdinal("num1");
			int item2Ordinal = reader.GetOrdinal("item2");
			int num2Ordinal = reader.GetOrdinal("num2");
			int item3Ordinal = reader.GetOrdinal("item3");
			int num3Ordinal = reader.GetOrdinal("num3");
			int item4Ordinal = reader.GetOrdinal("item4");
			int num4Ordinal = reader.GetOrdinal("num4");
			int item5Ordinal = reader.GetOrdinal("item5");
			int num5Ordinal = reader.GetOrdinal("num5");
			int item6Ordinal = reader.GetOrdinal("item6");
			int num6Ordinal = reader.GetOrdinal("num6");
			int item7Ordinal = reader.GetOrdinal("item7");
			int num7Ordinal = reader.GetOrdinal("num7");
			int item8Ordinal = reader.GetOrdinal("item8");
			int num8Ordinal = reader.GetOrdinal("num8");
			int item9Ordinal = reader.GetOrdinal("item9");
			int num9Ordinal = reader.GetOrdinal("num9");
			int item10Ordinal = reader.GetOrdinal("item10");
			int num10Ordinal = reader.GetOrdinal("num10");

			// Each Read advances to the next row; GetInt32 then reads each column at its cached
			// position.
			while(reader.Read())
			{
				int id = reader.GetInt32(idOrdinal);
				int vip = reader.GetInt32(vipOrdinal);
				int gem_num = reader.GetInt32(gem_numOrdinal);
				int des = reader.GetInt32(desOrdinal);
				int ticket_num = reader.GetInt32(ticket_numOrdinal);
				int poewr_count = reader.GetInt32(poewr_countOrdinal);
				int gold_count = reader.GetInt32(gold_countOrdinal);
				int elite_count = reader.GetInt32(elite_countOrdinal);
				int arena_count = reader.GetInt32(arena_countOrdinal);
				int mine_num = reader.GetInt32(mine_numOrdinal);
				int mine_hold = reader.GetInt32(mine_holdOrdinal);
				int friend_num = reader.GetInt32(friend_numOrdinal);
				int str_crit1 = reader.GetInt32(str_crit1Ordinal);
				int str_crit2 = reader.GetInt32(str_crit2Ordinal);
				int guard_tower = reader.GetInt32(guard_towerOrdinal);
				int quick_gem = reader.GetInt32(quick_gemOrdinal);
				int arena_cd = reader.GetInt32(arena_cdOrdinal);
				int quick_more = reader.GetInt32(quick_moreOrdinal);
				int Boss_Attack = reader.GetInt32(Boss_AttackOrdinal);
				int Boss_Inspire = reader.GetInt32(Boss_InspireOrdinal);
				int Boss_relive = reader.GetInt32(Boss_reliveOrdinal);
				int guard_quick = reader.GetInt32(guard_quickOrdinal);
				int shop_mid = reader.GetInt32(shop_midOrdinal);
				int shop_adv = reader.GetInt32(shop_advOrdinal);
				int gacha_soul = reader.GetInt32(gacha_soulOrdinal);
				int guard_loot = reader.GetInt32(guard_lootOrdinal);
				int roulette_free = reader.GetInt32(roulette_freeOrdinal);
				int gift_name = reader.GetInt32(gift_nameOrdinal);
				int gift_des = reader.GetInt32(gift_desOrdinal);
				int gift_icon = reader.GetInt32(gift_iconOrdinal);
				int gift_currency = reader.GetInt32(gift_currencyOrdinal);
				int gift_price = reader.GetInt32(gift_priceOrdinal);
				int item1 = reader.GetInt32(item1Ordinal);
				int num1 = reader.GetInt32(num1Ordinal);
				int item2 = reader.GetInt32(item2Ordinal);
				int num2 = reader.GetInt32(num2Ordinal);
				int item3 = reader.GetInt32(item3Ordinal);
				int num3 = reader.GetInt32(num3Ordinal);
				int item4 = reader.GetInt32(item4Ordinal);
				int num4 = reader.GetInt32(num4Ordinal);
				int item5 = reader.GetInt32(item5Ordinal);
				int num5 = reader.GetInt32(num5Ordinal);
				int item6 = reader.GetInt32(item6Ordinal);
				int num6 = reader.GetInt32(num6Ordinal);
				int item7 = reader.GetInt32(item7Ordinal);
				int num7 = reader.GetInt32(num7Ordinal);
				int item8 = reader.GetInt32(item8Ordinal);
				int num8 = reader.GetInt32(num8Ordinal);
				int item9 = reader.GetInt32(item9Ordinal);
				int num9 = reader.GetInt32(num9Ordinal);
				int item10 = reader.GetInt32(item10Ordinal);
				int num10 = reader.GetInt32(num10Ordinal);


				// Arguments follow the constructor's parameter order exactly.
				vip_info_data data = new vip_info_data(id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, mine_num, mine_hold, friend_num, str_crit1, str_crit2, guard_tower, quick_gem, arena_cd, quick_more, Boss_Attack, Boss_Inspire, Boss_relive, guard_quick, shop_mid, shop_adv, gacha_soul, guard_loot, roulette_free, gift_name, gift_des, gift_icon, gift_currency, gift_price, item1, num1, item2, num2, item3, num3, item4, num4, item5, num5, item6, num6, item7, num7, item8, num8, item9, num9, item10, num10);
				// The first row seen for an id stays in the cache: if dataMap already has that id,
				// from LoadAllData or an earlier query, the freshly read row does not replace it.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}

				// This check compares object references, not column values, so it uses the row
				// cached under this id rather than the one created just above.
				if(!dataList.Contains(dataMap[id]))
				{
					dataList.Add(dataMap[id]);
				}
				// rowList gets the new instance even when the id was already cached, so returned
				// objects may be distinct from those in dataMap and dataList. The list keeps the
				// reader's order, which for the ordered query is the database's sort order.
				rowList.Add(data);
			}

			// Called only after the reader has been read to the end, so the accessor is closed
			// before the rows are returned.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return rowList;
		}

		/// <summary>
		/// Same filter as the plain GetDataByQuery, but it stops at the first match in dataList
		/// order and returns that cached instance. It returns null when the cache is empty or
		/// nothing matches. op and value need at least as many entries as col, since entry j of all
		/// three arrays forms one condition.
		/// </summary>
		public static vip_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}

			// Each value string is parsed up front, and TryParse leaves 0 on failure. For example
			// "12" gives 12 and 12f, while "1.5" gives 1.5f but an int of 0, so a condition like
			// vip >= "1.5" is tested as vip >= 0. Only the int array feeds the comparisons below.
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];

			for(int i = 0, len = value.Length; i < len; i++)
			{
				float.TryParse(value[i], out floatValue[i]);
				int.TryParse(value[i], out intValue[i]);
			}

			bool result = true;
			// With an empty col array the inner loop never runs, result stays true, and the first
			// row in dataList is returned.
			for(int i = 0, len = dataList.Count; i < len; i++)
			{
				result = true;
				for(int j = 0; j < col.Length; j++)
				{
					string colString = col[j];
					// A column name is matched exactly, including case ("Boss_Attack", not
					// "boss_attack"). A name that matches no branch leaves result unchanged, so
					// that condition is skipped rather than failing the row.
					if("id" == colString)
					{ 
						result = result && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if("vip" == colString)
					{ 
						result = result && IntJudge(dataList[i].vip, op[j], intValue[j]);
					}
					else if("gem_num" == colString)
					{ 
						result = result && IntJudge(dataList[i].gem_num, op[j], intValue[j]);
					}
					else if("des" == colString)
					{ 
						result = result && IntJudge(dataList[i].des, op[j], intValue[j]);
					}
					else if("ticket_num" == colString)
					{ 
						result = result && IntJudge(dataList[i].ticket_num, op[j], intValue[j]);
					}
					else if("poewr_count" == colString)
					{ 
						result = result && IntJudge(dataList[i].poewr_count, op[j], intValue[j]);
					}
					else if("gold_count" == colString)
					{ 
						result = result && IntJudge(dataList[i].gold_count, op[j], intValue[j]);
					}
					else if("elite_count" == colString)
					{ 
						result = result && IntJudge(dataList[i].elite_count, op[j], intValue[j]);
					}
					else if("arena_count" == colString)
					{ 
						result = result && IntJudge(dataList[i].arena_count, op[j], intValue[j]);
					}
					else if("mine_num" == colString)
					{ 
						result = result && IntJudge(dataList[i].mine_num, op[j], intValue[j]);
					}
					else if("mine_hold" == colString)
					{ 
						result = result && IntJudge(dataList[i].mine_hold, op[j], intValue[j]);
					}
					else if("friend_num" == colString)
					{ 
						result = result && IntJudge(dataList[i].friend_num, op[j], intValue[j]);
					}
					else if("str_crit1" == colString)
					{ 
						result = result && IntJudge(dataList[i].str_crit1, op[j], intValue[j]);
					}
					else if("str_crit2" == colString)
					{ 
						result = result && IntJudge(dataList[i].str_crit2, op[j], intValue[j]);
					}
					else if("guard_tower" == colString)
					{ 
						result = result && IntJudge(dataList[i].guard_tower, op[j], intValue[j]);
					}
					else if("quick_gem" == colString)
					{ 
						result = result && IntJudge(dataList[i].quick_gem, op[j], intValue[j]);
					}
					else if("arena_cd" == colString)
					{ 
						result = result && IntJudge(dataList[i].arena_cd, op[j], intValue[j]);
					}
					else if("quick_more" == colString)
					{ 
						result = result && IntJudge(dataList[i].quick_more, op[j], intValue[j]);
					}
					else if("Boss_Attack" == colString)
					{ 
						result = result && IntJudge(dataList[i].Boss_Attack, op[j], intValue[j]);
					}
					else if("Boss_Inspire" == colString)
					{ 
						result = result && IntJudge(dataList[i].Boss_Inspire, op[j], intValue[j]);
					}
					else if("Boss_relive" == colString)
					{ 
						result = result && IntJudge(dataList[i].Boss_relive, op[j], intValue[j]);
					}
					else if("guard_quick" == colString)
					{ 
						result = result && IntJudge(dataList[i].guard_quick, op[j], intValue[j]);
					}
					else if("shop_mid" == colString)
					{ 
						result = result && IntJudge(dataList[i].shop_mid, op[j], intValue[j]);
					}
					else if("shop_adv" == colString)
					{ 
						result = result && IntJudge(dataList[i].shop_adv, op[j], intValue[j]);
					}
					else if("gacha_soul" == colString)
					{ 
						result = result && IntJudge(dataList[i].gacha_soul, op[j], intValue[j]);
					}
					else if("guard_loot" == colString)
					{ 
						result = result && IntJudge(dataList[i].guard_loot, op[j], intValue[j]);
					}
					else if("roulette_free" == colString)
					{ 
						result = result && IntJudge(dataList[i].roulette_free, op[j], intValue[j]);
					}
					else if("gift_name" == colString)
					{ 
						result = result && IntJudge(dataList[i].gift_name, op[j], intValue[j]);
					}
					else if("gift_des" == colString)
					{ 
						result = result && IntJudge(dataList[i].gift_des, op[j], intValue[j]);
					}
					else if("gift_icon" == colString)
					{ 
						result = result && IntJudge(dataList[i].gift_icon, op[j], intValue[j]);
					}
					else if("gift_currency" == colString)
					{ 
						result = result && IntJudge(dataList[i].gift_currency, op[j], intValue[j]);
					}
					else if("gift_price" == colString)
					{ 
						result = result && IntJudge(dataList[i].gift_price, op[j], intValue[j]);
					}
					else if("item1" == colString)
					{ 
						result = result && IntJudge(dataList[i].item1, op[j], intValue[j]);
					}
					else if("num1" == colString)
					{ 
						result = result && IntJudge(dataList[i].num1, op[j], intValue[j]);
					}
					else if("item2" == colString)
					{ 
						result = result && IntJudge(dataList[i].item2, op[j], intValue[j]);
					}
					else if("num2" == colString)
					{ 
						result = result && IntJudge(dataList[i].num2, op[j], intValue[j]);
					}
					else if("item3" == colString)
					{ 
						result = result && IntJudge(dataList[i].item3, op[j], intValue[j]);
					}
					else if("num3" == colString)
					{ 
						result = result && IntJudge(dataList[i].num3, op[j], intValue[j]);
					}
					else if("item4" == colString)
					{ 
						result = result && IntJudge(dataList[i].item4, op[j], intValue[j]);
					}
					else if("num4" == colString)
					{ 
						result = result && IntJudge(dataList[i].num4, op[j], intValue[j]);
					}
					else if("item5" == colString)
					{ 
						result = result && IntJudge(dataList[i].item5, op[j], intValue[j]);
					}
					else if("num5" == colString)
					{ 
						result = result && IntJudge(dataList[i].num5, op[j], intValue[j]);
					}
					else if("item6" == colString)
					{ 
						result = result && IntJudge(dataList[i].item6, op[j], intValue[j]);
					}
					else if("num6" == colString)
					{ 
						result = result && IntJudge(dataList[i].num6, op[j], intValue[j]);
					}
					else if("item7" == colString)
					{ 
						result = result && IntJudge(dataList[i].item7, op[j], intValue[j]);
					}
					else if("num7" == colString)
					{ 
						result = result && IntJudge(dataList[i].num7, op[j], intValue[j]);
					}
					else if("item8" == colString)
					{ 
						result = result && IntJudge(dataList[i].item8, op[j], intValue[j]);
					}
					else if("num8" == colString)
					{ 
						result = result && IntJudge(dataList[i].num8, op[j], intValue[j]);
					}
					else if("item9" == colString)
					{ 
						result = result && IntJudge(dataList[i].item9, op[j], intValue[j]);
					}
					else if("num9" == colString)
					{ 
						result = result && IntJudge(dataList[i].num9, op[j], intValue[j]);
					}
					else if("item10" == colString)
					{ 
						result = result && IntJudge(dataList[i].item10, op[j], intValue[j]);
					}
					else if("num10" == colString)
					{ 
						result = result && IntJudge(dataList[i].num10, op[j], intValue[j]);
					}

					// Conditions are combined with AND, so the first false one ends the checks for
					// this row.
					if(!result)
					{
						break;
					}
				}
				if(result)
				{
					// Returns the cached object itself, not a copy.
					return dataList[i];
				}
			}
			return null;
		}

		//col，列字段名称，op，比较方式如:= !=  >=   <=   也可以是 "="  "!="  ">"  "<"  ">=" "<=",value: 比较值，可以为字符或者数字
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// null means the cache is empty, because LoadAllData has not run or UnLoadAllData was
			// called. Once rows are loaded, a query with no matches returns an empty list instead.
			if(null == dataList || 0 >= dataList.Count)
			{
				return null;
			}

			//为了效率，所以将string类型转化到int和float类型
			float[] floatValue = new float[value.Length];
			int[] intValue = new int[value.Length];
			// Same parsing as in GetFirstDataByQuery: a value that is not a whole number is
			// compared as 0.
			for(int i = 0, len = value.Length; i < len; i++)
			{
				float.TryParse(value[i], out floatValue[i]);
				int.TryParse(value[i], out intValue[i]);
			}

			List<vip_info_data> result = new List<vip_info_data>();
			bool b = true;
			// Every cached row is checked, so results keep dataList order (the order rows were
			// read), not id order.
			for(int i = 0, len = dataList.Count; i < len; i++)
			{
				b = true;
				for(int j = 0; j < col.Length; j++)
				{
					string colString = col[j];
					// Example: col {"vip", "gold_count"}, op {">=", ">"}, value {"3", "0"} keeps
					// rows whose vip is at least 3 and whose gold_count is above 0. An
					// unrecognised column name adds no condition.
					if("id" == colString)
					{ 
						b = b && IntJudge(dataList[i].id, op[j], intValue[j]);
					}
					else if("vip" == colString)
					{ 
						b = b && IntJudge(dataList[i].vip, op[j], intValue[j]);
					}
					else if("gem_num" == colString)
					{ 
						b = b && IntJudge(dataList[i].gem_num, op[j], intValue[j]);
					}
					else if("des" == colString)
					{ 
						b = b && IntJudge(dataList[i].des, op[j], intValue[j]);
					}
					else if("ticket_num" == colString)
					{ 
						b = b && IntJudge(dataList[i].ticket_num, op[j], intValue[j]);
					}
					else if("poewr_count" == colString)
					{ 
						b = b && IntJudge(dataList[i].poewr_count, op[j], intValue[j]);
					}
					else if("gold_count" == colString)
					{ 
						b = b && IntJudge(dataList[i].gold_count, op[j], intValue[j]);
					}
					else if("elite_count" == colString)
					{ 
						b = b && IntJudge(dataList[i].elite_count, op[j], intValue[j]);
					}
					else if("arena_count" == colString)
					{ 
						b = b && IntJudge(dataList[i].arena_count, op[j], intValue[j]);
					}
					else if("mine_num" == colString)
					{ 
						b = b && IntJudge(dataList[i].mine_num, op[j], intValue[j]);
					}
					else if("mine_hold" == colString)
					{ 
						b = b && IntJudge(dataList[i].mine_hold, op[j], intValue[j]);
					}
					else if("friend_num" == colString)
					{ 
						b = b && IntJudge(dataList[i].friend_num, op[j], intValue[j]);
					}
					else if("str_crit1" == colString)
					{ 
						b = b && IntJudge(dataList[i].str_crit1, op[j], intValue[j]);
					}
					else if("str_crit2" == colString)
					{ 
						b = b && IntJudge(dataList[i].str_crit2, op[j], intValue[j]);
					}
					else if("guard_tower" == colString)
					{ 
						b = b && IntJudge(dataList[i].guard_tower, op[j], intValue[j]);
					}
					else if("quick_gem" == colString)
					{ 
						b = b && IntJudge(dataList[i].quick_gem, op[j], intValue[j]);
					}
					else if("arena_cd" == colString)
					{ 
						b = b && IntJudge(dataList[i].arena_cd, op[j], intValue[j]);
					}
					else if("quick_more" == colString)
					{ 
						b = b && IntJudge(dataList[i].quick_more, op[j], intValue[j]);
					}
					else if("Boss_Attack" == colString)
					{ 
						b = b && IntJudge(dataList[i].Boss_Attack, op[j], intValue[j]);
					}
					else if("Boss_Inspire" == colString)
					{ 
						b = b && IntJudge(dataList[i].Boss_Inspire, op[j], intValue[j]);
					}
					else if("Boss_relive" == colString)
					{ 
						b = b && IntJudge(dataList[i].Boss_relive, op[j], intValue[j]);
					}
					else if("guard_quick" == colString)
					{ 
						b = b && IntJudge(dataList[i].guard_quick, op[j], intValue[j]);
					}
					else if("shop_mid" == colString)
					{ 
						b = b && IntJudge(dataList[i].shop_mid, op[j], intValue[j]);
					}
					else if("shop_adv" == colString)
					{ 
						b = b && IntJudge(dataList[i].shop_adv, op[j], intValue[j]);
					}
					else if("gacha_soul" == colString)
					{ 
						b = b && IntJudge(dataList[i].gacha_soul, op[j], intValue[j]);
					}
					else if("guard_loot" == colString)
					{ 
						b = b && IntJudge(dataList[i].guard_loot, op[j], intValue[j]);
					}
					else if("roulette_free" == colString)
					{ 
						b = b && IntJudge(dataList[i].roulette_free, op[j], intValue[j]);
					}
					else if("gift_name" == colString)
					{ 
						b = b && IntJudge(dataList[i].gift_name, op[j], intValue[j]);
					}
					else if("gift_des" == colString)
					{ 
						b = b && IntJudge(dataList[i].gift_des, op[j], intValue[j]);
					}
					else if("gift_icon" == colString)
					{ 
						b = b && IntJudge(dataList[i].gift_icon, op[j], intValue[j]);
					}
					else if("gift_currency" == colString)
					{ 
						b = b && IntJudge(dataList[i].gift_currency, op[j], intValue[j]);
					}
					else if("gift_price" == colString)
					{ 
						b = b && IntJudge(dataList[i].gift_price, op[j], intValue[j]);
					}
					else if("item1" == colString)
					{ 
						b = b && IntJudge(dataList[i].item1, op[j], intValue[j]);
					}
					else if("num1" == colString)
					{ 
						b = b && IntJudge(dataList[i].num1, op[j], intValue[j]);
					}
					else if("item2" == colString)
					{ 
						b = b && IntJudge(dataList[i].item2, op[j], intValue[j]);
					}
					else if("num2" == colString)
					{ 
						b = b && IntJudge(dataList[i].num2, op[j], intValue[j]);
					}
					else if("item3" == colString)
					{ 
						b = b && IntJudge(dataList[i].item3, op[j], intValue[j]);
					}
					else if("num3" == colString)
					{ 
						b = b && IntJudge(dataList[i].num3, op[j], intValue[j]);
					}
					else if("item4" == colString)
					{ 
						b = b && IntJudge(dataList[i].item4, op[j], intValue[j]);
					}
					else if("num4" == colString)
					{ 
						b = b && IntJudge(dataList[i].num4, op[j], intValue[j]);
					}
					else if("item5" == colString)
					{ 
						b = b && IntJudge(dataList[i].item5, op[j], intValue[j]);
					}
					else if("num5" == colString)
					{ 
						b = b && IntJudge(dataList[i].num5, op[j], intValue[j]);
					}
					else if("item6" == colString)
					{ 
						b = b && IntJudge(dataList[i].item6, op[j], intValue[j]);
					}
					else if("num6" == colString)
					{ 
						b = b && IntJudge(dataList[i].num6, op[j], intValue[j]);
					}
					else if("item7" == colString)
					{ 
						b = b && IntJudge(dataList[i].item7, op[j], intValue[j]);
					}
					else if("num7" == colString)
					{ 
						b = b && IntJudge(dataList[i].num7, op[j], intValue[j]);
					}
					else if("item8" == colString)
					{ 
						b = b && IntJudge(dataList[i].item8, op[j], intValue[j]);
					}
					else if("num8" == colString)
					{ 
						b = b && IntJudge(dataList[i].num8, op[j], intValue[j]);
					}
					else if("item9" == colString)
					{ 
						b = b && IntJudge(dataList[i].item9, op[j], intValue[j]);
					}
					else if("num9" == colString)
					{ 
						b = b && IntJudge(dataList[i].num9, op[j], intValue[j]);
					}
					else if("item10" == colString)
					{ 
						b = b && IntJudge(dataList[i].item10, op[j], intValue[j]);
					}
					else if("num10" == colString)
					{ 
						b = b && IntJudge(dataList[i].num10, op[j], intValue[j]);
					}

					// Stops at the first failed condition for this row; the remaining columns are
					// not compared.
					if(!b)
					{
						break;
					}
				}
				if(b)
				{
					// Adds the cached instance, so the returned list shares its objects with
					// dataMap and dataList.
					result.Add(dataList[i]);
				}
			}
			return result;
		}

		//col，列字段名称，op，比较方式如:= !=  >=   <=   也可以是 "="  "!="  ">"  "<"  ">=" "<=",value: 比较值，可以为字符或者数字
		//orderType为 ASC 或 DESC
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// With more than one order field, both filtering and ordering go to the database via
			// SelectWhere, and the rows go through readData, which also merges them into the
			// cache. With one field, filtering and sorting happen in memory on the cache.
			// orderItem and orderOp need at least one entry, since the in-memory path reads index
			// 0.
			if(orderItem.Length > 1)
			{
				// All columns are selected so that every ordinal readData looks up is present.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*" }, col, op, value, orderItem, orderOp);
				return readData(reader);
			}
			else
			{
				// This path sorts the list returned by the plain query. That query returns null
				// when nothing is loaded, and that null is returned unsorted.
				List<vip_info_data> result = GetDataByQuery(col, op, value);
				// An empty but non-null list continues through the sort and comes back empty.
				if(null == result) return null;

				string orderField = orderItem[0];
				string orderType = orderOp[0];
				// Looks up a public instance field by exact, case-sensitive name, such as "vip" or
				// "gift_price". Type.GetField returns null when no such field exists.
				sortField = typeof(vip_info_data).GetField(orderField);
				// The direction is upper-cased, so "asc" and "Asc" sort ascending; any other text,
				// not only "DESC", sorts descending.
				if("ASC" == orderType.ToUpper())
				{
					// List.Sort is not stable, so rows with equal sort values may come back in any
					// relative order.
					result.Sort(AscSort);
				}
				else
				{
					result.Sort(DescSort);
				}
				return result;
			}
		}

		//col，列字段名称，op，比较方式如:= !=  >=   <=   也可以是 "="  "!="  ">"  "<"  ">=" "<=",value: 比较值，可以为字符或者数字
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// Filters first, then takes count rows starting at 1-based position start. A null from
			// an empty cache passes through as null.
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		//orderType排序类型，值为 ASC 或者 DESC，需要增加排序规则的话，请更改数据字典中，ByQuery类型中的data和orderitem
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Sorting happens before paging, in memory or in the database as the ordered overload
			// chooses, so start and count index the sorted order.
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		//dictionary保存的是表字段名和view文件字段名的对应关系
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			// Forwards col, op and value to the three-array filtering overload and returns its
			// result.
			return GetDataByQuery(col, op, value);
		}

		/// <summary>
		/// Forwards to the ordered overload with the same filter and order arrays.
		/// </summary>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		/// <summary>
		/// Forwards to the paged overload with the same filter, start and count.
		/// </summary>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		/// <summary>
		/// Forwards to the ordered, paged overload with the same arguments.
		/// </summary>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		//下面2个函数使用来读取此表和释放数据的
		public static void LoadAllData()
		{
			// Clears the cache first, so a reload does not collide in dataMap.Add with ids kept
			// from the previous load.
			UnLoadAllData();

			// Reads the whole table in one pass, with no filter.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			// Column positions are resolved by name once before the loop, as in readData.
			int idOrdinal = reader.GetOrdinal("id");
			int vipOrdinal = reader.GetOrdinal("vip");
			int gem_numOrdinal = reader.GetOrdinal("gem_num");
			int desOrdinal = reader.GetOrdinal("des");
			int ticket_numOrdinal = reader.GetOrdinal("ticket_num");
			int poewr_countOrdinal = reader.GetOrdinal("poewr_count");
			int gold_countOrdinal = reader.GetOrdinal("gold_count");
			int elite_countOrdinal = reader.GetOrdinal("elite_count");
			int arena_countOrdinal = reader.GetOrdinal("arena_count");
			int mine_numOrdinal = reader.GetOrdinal("mine_num");
			int mine_holdOrdinal = reader.GetOrdinal("mine_hold");
			int friend_numOrdinal = reader.GetOrdinal("friend_num");
			int str_crit1Ordinal = reader.GetOrdinal("str_crit1");
			int str_crit2Ordinal = reader.GetOrdinal("str_crit2");
			int guard_towerOrdinal = reader.GetOrdinal("guard_tower");
			int quick_gemOrdinal = reader.GetOrdinal("quick_gem");
			int arena_cdOrdinal = reader.GetOrdinal("arena_cd");
			int quick_moreOrdinal = reader.GetOrdinal("quick_more");
			int Boss_AttackOrdinal = reader.GetOrdinal("Boss_Attack");
			int Boss_InspireOrdinal = reader.GetOrdinal("Boss_Inspire");
			int Boss_reliveOrdinal = reader.GetOrdinal("Boss_relive");
			int guard_quickOrdinal = reader.GetOrdinal("guard_quick");
			int shop_midOrdinal = reader.GetOrdinal("shop_mid");
			int shop_advOrdinal = reader.GetOrdinal("shop_adv");
			int gacha_soulOrdinal = reader.GetOrdinal("gacha_soul");
			int guard_lootOrdinal = reader.GetOrdinal("guard_loot");
			int roulette_freeOrdinal = reader.GetOrdinal("roulette_free");
			int gift_nameOrdinal = reader.GetOrdinal("gift_name");
			int gift_desOrdinal = reader.GetOrdinal("gift_des");
			int gift_iconOrdinal = reader.GetOrdinal("gift_icon");
			int gift_currencyOrdinal = reader.GetOrdinal("gift_currency");
			int gift_priceOrdinal = reader.GetOrdinal("gift_price");
			int item1Ordinal = reader.GetOrdinal("item1");
			int num1Ordinal = reader.GetOrdinal("num1");
			int item2Ordinal = reader.GetOrdinal("item2");
			int num2Ordinal = reader.GetOrdinal("num2");
			int item3Ordinal = reader.GetOrdinal("item3");
			int num3Ordinal = reader.GetOrdinal("num3");
			int item4Ordinal = reader.GetOrdinal("item4");
			int num4Ordinal = reader.GetOrdinal("num4");
			int item5Ordinal = reader.GetOrdinal("item5");
			int num5Ordinal = reader.GetOrdinal("num5");
			int item6Ordinal = reader.GetOrdinal("item6");
			int num6Ordinal = reader.GetOrdinal("num6");
			int item7Ordinal = reader.GetOrdinal("item7");
			int num7Ordinal = reader.GetOrdinal("num7");
			int item8Ordinal = reader.GetOrdinal("item8");
			int num8Ordinal = reader.GetOrdinal("num8");
			int item9Ordinal = reader.GetOrdinal("item9");
			int num9Ordinal = reader.GetOrdinal("num9");
			int item10Ordinal = reader.GetOrdinal("item10");
			int num10Ordinal = reader.GetOrdinal("num10");

			while(reader.Read())
			{
				int id = reader.GetInt32(idOrdinal);
				int vip = reader.GetInt32(vipOrdinal);
				int gem_num = reader.GetInt32(gem_numOrdinal);
				int des = reader.GetInt32(desOrdinal);
				int ticket_num = reader.GetInt32(ticket_numOrdinal);
				int poewr_count = reader.GetInt32(poewr_countOrdinal);
				int gold_count = reader.GetInt32(gold_countOrdinal);
				int elite_count = reader.GetInt32(elite_countOrdinal);
				int arena_count = reader.GetInt32(arena_countOrdinal);
				int mine_num = reader.GetInt32(mine_numOrdinal);
				int mine_hold = reader.GetInt32(mine_holdOrdinal);
				int friend_num = reader.GetInt32(friend_numOrdinal);
				int str_crit1 = reader.GetInt32(str_crit1Ordinal);
				int str_crit2 = reader.GetInt32(str_crit2Ordinal);
				int guard_tower = reader.GetInt32(guard_towerOrdinal);
				int quick_gem = reader.GetInt32(quick_gemOrdinal);
				int arena_cd = reader.GetInt32(arena_cdOrdinal);
				int quick_more = reader.GetInt32(quick_moreOrdinal);
				int Boss_Attack = reader.GetInt32(Boss_AttackOrdinal);
				int Boss_Inspire = reader.GetInt32(Boss_InspireOrdinal);
				int Boss_relive = reader.GetInt32(Boss_reliveOrdinal);
				int guard_quick = reader.GetInt32(guard_quickOrdinal);
				int shop_mid = reader.GetInt32(shop_midOrdinal);
				int shop_adv = reader.GetInt32(shop_advOrdinal);
				int gacha_soul = reader.GetInt32(gacha_soulOrdinal);
				int guard_loot = reader.GetInt32(guard_lootOrdinal);
				int roulette_free = reader.GetInt32(roulette_freeOrdinal);
				int gift_name = reader.GetInt32(gift_nameOrdinal);
				int gift_des = reader.GetInt32(gift_desOrdinal);
				int gift_icon = reader.GetInt32(gift_iconOrdinal);
				int gift_currency = reader.GetInt32(gift_currencyOrdinal);
				int gift_price = reader.GetInt32(gift_priceOrdinal);
				int item1 = reader.GetInt32(item1Ordinal);
				int num1 = reader.GetInt32(num1Ordinal);
				int item2 = reader.GetInt32(item2Ordinal);
				int num2 = reader.GetInt32(num2Ordinal);
				int item3 = reader.GetInt32(item3Ordinal);
				int num3 = reader.GetInt32(num3Ordinal);
				int item4 = reader.GetInt32(item4Ordinal);
				int num4 = reader.GetInt32(num4Ordinal);
				int item5 = reader.GetInt32(item5Ordinal);
				int num5 = reader.GetInt32(num5Ordinal);
				int item6 = reader.GetInt32(item6Ordinal);
				int num6 = reader.GetInt32(num6Ordinal);
				int item7 = reader.GetInt32(item7Ordinal);
				int num7 = reader.GetInt32(num7Ordinal);
				int item8 = reader.GetInt32(item8Ordinal);
				int num8 = reader.GetInt32(num8Ordinal);
				int item9 = reader.GetInt32(item9Ordinal);
				int num9 = reader.GetInt32(num9Ordinal);
				int item10 = reader.GetInt32(item10Ordinal);
				int num10 = reader.GetInt32(num10Ordinal);


				vip_info_data data = new vip_info_data(id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, mine_num, mine_hold, friend_num, str_crit1, str_crit2, guard_tower, quick_gem, arena_cd, quick_more, Boss_Attack, Boss_Inspire, Boss_relive, guard_quick, shop_mid, shop_adv, gacha_soul, guard_loot, roulette_free, gift_name, gift_des, gift_icon, gift_currency, gift_price, item1, num1, item2, num2, item3, num3, item4, num4, item5, num5, item6, num6, item7, num7, item8, num8, item9, num9, item10, num10);
				// SortedList.Add throws ArgumentException on an id already present. A table with
				// duplicate ids therefore stops the load at the second occurrence, leaving the
				// rows read before it in the cache.
				dataMap.Add(id, data);
				// dataList receives the same instance as dataMap, in read order.
				dataList.Add(data);

			}
			// Reached only after every row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// Empties both collections. Afterwards GetDataCount returns 0, GetDataById returns null
		/// and the in-memory queries return null until LoadAllData runs again.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Copies up to count consecutive entries beginning at the 1-based position star. Example:
		/// for five rows, star 2 and count 3 yield indexes 1, 2 and 3. Star 4 and count 3 yield
		/// only indexes 3 and 4, because the list ends. A count of 0 or less gives an empty list.
		/// </summary>
		private static List<vip_info_data> GetListByIndex(List<vip_info_data> list, int star, int count)
		{
			if(null == list)
			{
				return null;
			}

			List<vip_info_data> result = new List<vip_info_data>();
			int index = 0;

			// Converts the 1-based position to a 0-based index, so star must be at least 1 for the
			// first read to be in range.
			int realIndex = star - 1;
			while(index < count)
			{
				// Running past the end ends the page early rather than failing.
				if(list.Count <= realIndex)
				{
					return result;
				}
				result.Add(list[realIndex]);
				index++;
				realIndex++;
			}
			return result;
		}

		/// <summary>
		/// Ascending comparator for List.Sort over the field in sortField. Every field of
		/// vip_info_data is an int, so with this class the int branch is taken. Example with field
		/// vip: comparing 2 with 7 gives a negative value, so the row with 2 sorts first.
		/// </summary>
		private static int AscSort(vip_info_data one, vip_info_data two)
		{
			// With no field found, every pair compares as 1.
			if(null == sortField)
			{
				return 1;
			}
			object v = sortField.GetValue(one);

			if(sortField.FieldType == typeof(string))
			{
				return v.ToString().CompareTo(sortField.GetValue(two));
			} 
			else if(sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(v).CompareTo(sortField.GetValue(two));
			} 
			else if(sortField.FieldType == typeof(int))
			{
				// Convert unboxes the first row's value, and Int32.CompareTo(object) compares it
				// with the other row's boxed int.
				return Convert.ToInt32(v).CompareTo(sortField.GetValue(two));
			} 
			return 1;
		}


		/// <summary>
		/// Descending comparator: it makes the same comparison as AscSort and reverses the sign.
		/// Example with field vip: comparing 7 with 2 gives a positive i, returned as -1, so the
		/// row with 7 sorts first.
		/// </summary>
		private static int DescSort(vip_info_data one, vip_info_data two)
		{
			if(null == sortField)
			{
				return 1;
			}

			// Stays 0 for a field type with no branch, which makes such pairs compare equal.
			int i = 0;

			object v = sortField.GetValue(one);

			if(sortField.FieldType == typeof(string))
			{
				i = v.ToString().CompareTo(sortField.GetValue(two));
			} 
			else if(sortField.FieldType == typeof(float))
			{
				i = Convert.ToSingle(v).CompareTo(sortField.GetValue(two));
			} 
			else if(sortField.FieldType == typeof(int))
			{
				i = Convert.ToInt32(v).CompareTo(sortField.GetValue(two));
			} 

			// Only the sign is flipped; equal values still return 0.
			if(i > 0)
			{
				return -1;
			}
			else if(i < 0)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Compares a row value with the parsed query value, using op as the operator. Recognised
		/// operators are =, &gt;, &gt;=, &lt;, &lt;=, and both &lt;&gt; and != for inequality.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue)
		{
			// Starts false, so an unrecognised operator such as "==" fails the condition and
			// excludes the row.
			bool result = false;
			if("=" == op)
			{
				result = value == parvalue;
			}
			else if(">" == op)
			{
				result = value > parvalue;
			}
			else if(">=" == op)
			{
				result = value >= parvalue;
			}
			else if("<" == op)
			{
				result = value < parvalue;
			}
			else if("<=" == op)
			{
				result = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				result = value != parvalue;
			}

			return result;
		}

		/// <summary>
		/// Float counterpart of IntJudge with the same operator set.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue)
		{
			bool result = false;
			if("=" == op)
			{
				// float.Epsilon is the smallest positive float, so this holds only when the
				// difference is exactly zero. Values such as 0.1f and 0.1000001f count as not
				// equal here.
				result = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if(">" == op)
			{
				result = value > parvalue;
			}
			else if(">=" == op)
			{
				result = value >= parvalue;
			}
			else if("<" == op)
			{
				result = value < parvalue;
			}
			else if("<=" == op)
			{
				result = value <= parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				// True for any difference larger than float.Epsilon.
				result = Math.Abs(value - parvalue) > float.Epsilon;
			}

			return result;
		}

		/// <summary>
		/// String counterpart that supports only equality and inequality; ordering operators such
		/// as &gt; return false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue)
		{
			bool result = false;
			if("=" == op)
			{
				// == on strings compares contents ordinally and is case-sensitive.
				result = value == parvalue;
			}
			else if("<>" == op || "!=" == op)
			{
				result = value != parvalue;
			}

			return result;
		}
	}
}
