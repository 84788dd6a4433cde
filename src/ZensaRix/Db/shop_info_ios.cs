/*
 * Keeps the rows of the shop_info_ios SQLite table in a static in-memory cache and answers id
 * lookups, counts and filtered queries against it. LoadAllData clears the cache, reads the whole
 * table through DataBaseMgr's staticDBA, and fills dataMap (keyed by id, kept in id order) and
 * dataList (in the order rows were read). The in-memory query methods scan dataList, so they
 * return null until a load has put at least one row there. Conditions arrive as parallel arrays of
 * column names, operators and values that must all hold, and each is checked by IntJudge or
 * StringJudge according to the column's type. Ordering by several columns goes back to SQLite
 * through SelectWhere and readData, which also merges the returned rows into the cache. Ordering
 * by one column is done in memory by reflection through the shared sortField, and paging takes a
 * one-based start position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System.Reflection;
using System.Text;

namespace ZensaRix.Db
{
	/// <summary>
	/// Used only through its static members: every field and method apart from the nested row type
	/// is static, so all callers share one cache and one sortField.
	/// </summary>
	public class shop_info_ios
	{
	    /// <summary>
	    /// Table name handed to ReadFullTable in LoadAllData and to SelectWhere when a query orders
	    /// by more than one column.
	    /// </summary>
	    private const string tableName = "shop_info_ios";
	
	    /// <summary>
	    /// 排序的域名
	    /// </summary>
	    static FieldInfo sortField = null;
	
		/// <summary>
		/// Sets nothing, because the class keeps no per-instance state.
		/// </summary>
		public shop_info_ios()
		{
		}

		/// <summary>
		/// Plain holder for one table row, with one public field per column. Query dispatch and
		/// reflection-based sorting look these fields up by their exact names, so renaming a field
		/// also changes which column names and order items work.
		/// </summary>
		public class shop_info_ios_data {
	
			/// <summary>
			/// Key for dataMap. LoadAllData needs it to be unique across the table, and readData
			/// uses it to decide whether a row is already cached.
			/// </summary>
			public int id;
			public int type;
            /// <summary>
            /// product_id, app_goods_version and s_icon are the only string fields. Queries compare
            /// them with StringJudge, which supports only equality and inequality.
            /// </summary>
            public string product_id;
			public int app_id;
	        public string app_goods_version;
	        public int tab;
	        public int name;
	        public string s_icon;
	        public int description;
	        public int num;
	        public int price;
	        public int money;
	        public int currency;
	        public int give_num;
	        public int first_num;
	        public int first_description;
	        public int purchased;
	        public int available;
			public int gold;
			public int diamond;
			public int goods_id;
	        public int gametag_pay;
			public int gametag_firstfree;
	        public int gametag_free;
	        public int activity_id;
	        public int get_num;
	
			/// <summary>
			/// Leaves every int field at 0 and every string field null.
			/// </summary>
			public shop_info_ios_data(){
			}
	
			/// <summary>
			/// Parameter order matches the column order used by the two row readers, which pass all
			/// 26 values positionally. Inserting or moving a parameter means updating both calls in
			/// the same way, or values silently land in the wrong fields.
			/// </summary>
			public shop_info_ios_data(
				int id,
				int type,
				string product_id,
				int app_id,
				string app_goods_version,
				int tab,
				int name,
				string s_icon,
				int description,
				int num,
				int price,
				int money,
				int currency,
				int give_num,
				int first_num,
				int first_description,
				int purchased,
				int available,
				int gold,
				int diamond,
				int goods_id,
				int gametag_pay,
				int gametag_firstfree,
				int gametag_free,
				int activity_id,
				int get_num){
					this.id = id;
					this.type = type;
	                this.product_id = product_id;
					this.app_id = app_id;
					this.app_goods_version = app_goods_version;
					this.tab = tab;
					this.name = name;
					this.s_icon = s_icon;
					this.description = description;
					this.num = num;
					this.price = price;
					this.money = money;
					this.currency = currency;
					this.give_num = give_num;
					this.first_num = first_num;
					this.first_description = first_description;
					this.purchased = purchased;
					this.available = available;
					this.gold = gold;
					this.diamond = diamond;
					this.goods_id = goods_id;
					this.gametag_pay = gametag_pay;
					this.gametag_firstfree = gametag_firstfree;
					this.gametag_free = gametag_free;
					this.activity_id = activity_id;
					this.get_num = get_num;
			}
		}
	
	    /// <summary>
	    /// 数据字典
	    /// </summary>
	    public static SortedList<int, shop_info_ios_data> dataMap = new SortedList<int, shop_info_ios_data>();
	    /// <summary>
	    /// 数据列表
	    /// </summary>
	    public static List<shop_info_ios_data> dataList = new List<shop_info_ios_data>();
	
	    /// <summary>
	    /// 动态库 获取表的总数据量
	    /// </summary>
	    public static int GetDataCount()
	    {
	                    // Counts cached rows only. It is 0 before LoadAllData and never reads the
	                    // database.
	                    return dataList.Count;
	    }
	
	
	    /// <summary>
	    /// 动态库 查询总数据量
	    /// </summary>
	    public static int GetDataCount(string[] col, string[] op, string[] value)
	    {
	        // GetDataByQuery returns null when the cache is empty, and that is turned into 0
	        // below. An empty list, meaning nothing matched, also ends up as 0.
	        List<shop_info_ios_data> list = GetDataByQuery(col,op,value);
	        if (null == list)
	        {
	            return 0;
	        }
	        return list.Count;
	    }
	
	    /// <summary>
	    /// 动态库 通过id获取数据
	    /// </summary>
	    /// <param name="id">Identifier.</param>
	    public static shop_info_ios_data GetDataById(int id)
	    {
	                    // Checking ContainsKey first makes an unknown id return null, where the
	                    // SortedList indexer alone would throw KeyNotFoundException.
	                    if (!dataMap.ContainsKey(id)) return null;
	                    return dataMap[id];
	    }
	
	    /// <summary>
	    /// 动态库 读取列表数据库
	    /// </summary>
	    /// <param name="reader">Reader.</param>
	    static List<shop_info_ios_data> readData(SqliteDataReader reader)
	    {
	        // Converts every remaining row of reader into a shop_info_ios_data and returns them in
	        // reader order. Rows are merged into the static cache without replacing entries
	        // already present, and staticDBA is closed once all rows are read.
	        List<shop_info_ios_data> list = new List<shop_info_ios_data>();
	                    // Column positions are looked up once by name before the loop, so each row
	                    // is read by index. The query result must contain every one of these 26
	                    // columns.
	                    int id_Index = reader.GetOrdinal("id");
	                    int type_Index = reader.GetOrdinal("type");
	                    int product_id_Index = reader.GetOrdinal("product_id");
	                    int app_id_Index = reader.GetOrdinal("app_id");
	                    int app_goods_version_Index = reader.GetOrdinal("app_goods_version");
	                    int tab_Index = reader.GetOrdinal("tab");
	                    int name_Index = reader.GetOrdinal("name");
	                    int s_icon_Index = reader.GetOrdinal("s_icon");
	                    int description_Index = reader.GetOrdinal("description");
	                    int num_Index = reader.GetOrdinal("num");
	                    int price_Index = reader.GetOrdinal("price");
	                    int money_Index = reader.GetOrdinal("money");
	                    int currency_Index = reader.GetOrdinal("currency");
	                    int give_num_Index = reader.GetOrdinal("give_num");
	                    int first_num_Index = reader.GetOrdinal("first_num");
	                    int first_description_Index = reader.GetOrdinal("first_description");
	                    int purchased_Index = reader.GetOrdinal("purchased");
	                    int available_Index = reader.GetOrdinal("available");
	                    int gold_Index = reader.GetOrdinal("gold");
	                    int diamond_Index = reader.GetOrdinal("diamond");
	                    int goods_id_Index = reader.GetOrdinal("goods_id");
	                    int gametag_pay_Index = reader.GetOrdinal("gametag_pay");
	                    int gametag_firstfree_Index = reader.GetOrdinal("gametag_firstfree");
	                    int gametag_free_Index = reader.GetOrdinal("gametag_free");
	                    int activity_id_Index = reader.GetOrdinal("activity_id");
	                    int get_num_Index = reader.GetOrdinal("get_num");
	
	                    while (reader.Read())
	                    {
	                                    // Each column is read with the getter that matches its
	                                    // field type. product_id, app_goods_version and s_icon are
	                                    // read as text and all other columns as 32-bit integers.
	                                    int id = reader.GetInt32(id_Index);
	                                    int type = reader.GetInt32(type_Index);
	                                    string product_id = reader.GetString(product_id_Index);
	                                    int app_id = reader.GetInt32(app_id_Index);
	                                    string app_goods_version = reader.GetString(app_goods_version_Index);
	                                    int tab = reader.GetInt32(tab_Index);
	                                    int name = reader.GetInt32(name_Index);
	                                    string s_icon = reader.GetString(s_icon_Index);
	                                    int description = reader.GetInt32(description_Index);
	                                    int num = reader.GetInt32(num_Index);
	                                    int price = reader.GetInt32(price_Index);
	                                    int money = reader.GetInt32(money_Index);
	                                    int currency = reader.GetInt32(currency_Index);
	                                    int give_num = reader.GetInt32(give_num_Index);
	                                    int first_num = reader.GetInt32(first_num_Index);
	                                    int first_description = reader.GetInt32(first_description_Index);
	                                    int purchased = reader.GetInt32(purchased_Index);
	                                    int available = reader.GetInt32(available_Index);
										int gold = reader.GetInt32 (gold_Index);
										int diamond = reader.GetInt32 (diamond_Index);
										int goods_id = reader.GetInt32 (goods_id_Index);
	                                    int gametag_pay = reader.GetInt32(gametag_pay_Index);
										int gametag_firstfree = reader.GetInt32 (gametag_firstfree_Index);
	                                    int gametag_free = reader.GetInt32(gametag_free_Index);
	                                    int activity_id = reader.GetInt32(activity_id_Index);
	                                    int get_num = reader.GetInt32(get_num_Index);

						        // Built from the row just read. It goes into the returned list
						        // even when the cache keeps an older object for the same id.
						        shop_info_ios_data data = new shop_info_ios_data(id,type,product_id,app_id,app_goods_version,tab,name,s_icon,description,num,price,money,currency,give_num,first_num,first_description,purchased,available,gold,diamond,goods_id,gametag_pay,gametag_firstfree,gametag_free,activity_id,get_num);
						        // The first object cached for an id wins. A later query that
						        // returns the same id with changed values does not update dataMap
						        // or dataList.
						        if(!dataMap.ContainsKey(id))
							        dataMap.Add(id,data);
						        // Contains compares by reference because the class does not
						        // override Equals, so this check uses the object cached under
						        // this id rather than the freshly built row.
						        if(!dataList.Contains(dataMap[id]))
							        dataList.Add(dataMap[id]);
						        // The caller gets the freshly read object. For an id already
						        // cached this is a different instance from the one GetDataById
						        // returns, so changing one does not affect the other.
						        list.Add (data);
	                    }
						// Runs after the loop has consumed every row, so all rows are in memory
						// before the connection is closed.
						DataBaseMgr.GetInstance().staticDBA.Close();
	        return list;
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取第一个数据
	    /// </summary>
	    /// <returns>The data by query.</returns>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    public static shop_info_ios_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	    {
	        // Returns the first row of dataList that meets every condition, where col[i], op[i]
	        // and value[i] together form condition i. Scanning follows load order, not id order.
	        // Null comes back both when the cache is empty and when no row matches.
	        if (null == dataList || 0 >= dataList.Count)
	            return null;
	        
	        float[] parvalue = new float[value.Length];
	        int[] parintvalue = new int[value.Length];
	        for (int i = 0,max = value.Length; i < max; i++)
	        {
	            // Each value is parsed once up front rather than once per row. A failed
	            // int.TryParse leaves 0, so "1.5" or "abc" given for an int column acts as 0. For
	            // example, price > "1.5" selects every price above 0.
	            float.TryParse(value[i], out parvalue[i]);
	            int.TryParse(value[i], out parintvalue[i]);
	        }
	        
	        bool isQuery = true;
	        for (int index = 0,max = dataList.Count; index < max ; index++)
	        {
	            // Reset for each row, so one row's failure does not carry over to the next row.
	            isQuery = true;
	            for (int i = 0; i < col.Length; i++)
	            {
	                string cl = col[i];
	                // Column names must match exactly and are case-sensitive. A name that appears
	                // nowhere in this chain leaves isQuery unchanged, so that condition filters
	                // nothing.
	                if ("id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].id,op[i],parintvalue[i]);
	                }
	                else if ("type" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].type,op[i],parintvalue[i]);
	                }
	                else  if ("product_id" == cl)
	                {
	                        // String columns compare against the raw value[i], not a parsed
	                        // number, so "007" and "7" count as different.
	                        isQuery = isQuery && StringJudge(dataList[index].product_id,op[i],value[i]);
	                }
	                else if ("app_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].app_id,op[i],parintvalue[i]);
	                }
	                else  if ("app_goods_version" == cl)
	                {
	                        isQuery = isQuery && StringJudge(dataList[index].app_goods_version,op[i],value[i]);
	                }
	                else if ("tab" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].tab,op[i],parintvalue[i]);
	                }
	                else if ("name" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].name,op[i],parintvalue[i]);
	                }
	                else  if ("s_icon" == cl)
	                {
	                        isQuery = isQuery && StringJudge(dataList[index].s_icon,op[i],value[i]);
	                }
	                else if ("description" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].description,op[i],parintvalue[i]);
	                }
	                else if ("num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].num,op[i],parintvalue[i]);
	                }
	                else if ("price" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].price,op[i],parintvalue[i]);
	                }
	                else if ("money" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].money,op[i],parintvalue[i]);
	                }
	                else if ("currency" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].currency,op[i],parintvalue[i]);
	                }
	                else if ("give_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].give_num,op[i],parintvalue[i]);
	                }
	                else if ("first_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].first_num,op[i],parintvalue[i]);
	                }
	                else if ("first_description" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].first_description,op[i],parintvalue[i]);
	                }
	                else if ("purchased" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].purchased,op[i],parintvalue[i]);
	                }
	                else if ("available" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].available,op[i],parintvalue[i]);
	                }
	                else if ("gold" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gold,op[i],parintvalue[i]);
	                }
	                else if ("diamond" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].diamond,op[i],parintvalue[i]);
	                }
	                else if ("goods_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].goods_id,op[i],parintvalue[i]);
	                }
	                else if ("gametag_pay" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_pay,op[i],parintvalue[i]);
	                }
	                else if ("gametag_firstfree" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_firstfree,op[i],parintvalue[i]);
	                }
	                else if ("gametag_free" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_free,op[i],parintvalue[i]);
	                }
	                else if ("activity_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].activity_id,op[i],parintvalue[i]);
	                }
	                else if ("get_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].get_num,op[i],parintvalue[i]);
	                }

	                // Stops checking further conditions once one has failed, since the row can no
	                // longer match.
	                if(!isQuery) break;
	            }
	            
	            // With an empty col array the inner loop never runs and isQuery stays true, so the
	            // first cached row is returned.
	            if (isQuery) 
	            {
	                return dataList[index];
	            }
	        }
	        return null;
	    }

	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <returns>The data by query.</returns>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value)
	    {
	        // Applies the same conditions as GetFirstDataByQuery but collects every matching row,
	        // in dataList order. The result is null for an empty cache and an empty list when
	        // nothing matches. GetDataCount and GetListByIndex carry that difference through to
	        // their callers.
	        if (null == dataList || 0 >= dataList.Count)
	            return null;
	        
	        float[] parvalue = new float[value.Length];
	        int[] parintvalue = new int[value.Length];
	        for (int i = 0,max = value.Length; i < max; i++)
	        {
	            // Same parsing as above: a failed int.TryParse gives 0 for int comparisons, while
	            // string columns use value[i] unchanged.
	            float.TryParse(value[i], out parvalue[i]);
	            int.TryParse(value[i], out parintvalue[i]);
	        }
	        
	        // A new list is built on every call, so callers may sort or trim it without touching
	        // dataList. The row objects inside are still the cached ones.
	        List<shop_info_ios_data> list = new List<shop_info_ios_data>();
	        bool isQuery = true;
	        for (int index = 0,max = dataList.Count; index < max ; index++)
	        {
	            isQuery = true;
	            for (int i = 0; i < col.Length; i++)
	            {
	                string cl = col[i];
	                // Same exact, case-sensitive column dispatch as in GetFirstDataByQuery. An
	                // unlisted name leaves the row's result unchanged.
	                if ("id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].id,op[i],parintvalue[i]);
	                }
	                else if ("type" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].type,op[i],parintvalue[i]);
	                }
	                else  if ("product_id" == cl)
	                {
	                        isQuery = isQuery && StringJudge(dataList[index].product_id,op[i],value[i]);
	                }
	                else if ("app_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].app_id,op[i],parintvalue[i]);
	                }
	                else  if ("app_goods_version" == cl)
	                {
	                        isQuery = isQuery && StringJudge(dataList[index].app_goods_version,op[i],value[i]);
	                }
	                else if ("tab" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].tab,op[i],parintvalue[i]);
	                }
	                else if ("name" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].name,op[i],parintvalue[i]);
	                }
	                else  if ("s_icon" == cl)
	                {
	                        isQuery = isQuery && StringJudge(dataList[index].s_icon,op[i],value[i]);
	                }
	                else if ("description" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].description,op[i],parintvalue[i]);
	                }
	                else if ("num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].num,op[i],parintvalue[i]);
	                }
	                else if ("price" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].price,op[i],parintvalue[i]);
	                }
	                else if ("money" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].money,op[i],parintvalue[i]);
	                }
	                else if ("currency" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].currency,op[i],parintvalue[i]);
	                }
	                else if ("give_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].give_num,op[i],parintvalue[i]);
	                }
	                else if ("first_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].first_num,op[i],parintvalue[i]);
	                }
	                else if ("first_description" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].first_description,op[i],parintvalue[i]);
	                }
	                else if ("purchased" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].purchased,op[i],parintvalue[i]);
	                }
	                else if ("available" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].available,op[i],parintvalue[i]);
	                }
	                else if ("gold" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gold,op[i],parintvalue[i]);
	                }
	                else if ("diamond" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].diamond,op[i],parintvalue[i]);
	                }
	                else if ("goods_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].goods_id,op[i],parintvalue[i]);
	                }
	                else if ("gametag_pay" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_pay,op[i],parintvalue[i]);
	                }
	                else if ("gametag_firstfree" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_firstfree,op[i],parintvalue[i]);
	                }
	                else if ("gametag_free" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].gametag_free,op[i],parintvalue[i]);
	                }
	                else if ("activity_id" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].activity_id,op[i],parintvalue[i]);
	                }
	                else if ("get_num" == cl)
	                {
	                    isQuery = isQuery && IntJudge(dataList[index].get_num,op[i],parintvalue[i]);
	                }

	                // The first failed condition ends the checks for this row.
	                if(!isQuery) break;
	            }
	            
	            if (isQuery) 
	            {
	                // With no conditions at all, every cached row is added, in load order.
	                list.Add(dataList[index]);
	            }
	        }
	        return list;
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <returns>The data by query.</returns>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	    {
	        // With two or more order columns, SelectWhere runs the conditions and the ordering in
	        // SQLite, and readData also merges the result into the cache. With one order column
	        // the filtering is done on the cache, and only orderItem[0] and orderOp[0] are used.
	        if (1 < orderItem.Length)
	        {
	            // All columns are selected, which readData needs because it looks up all 26
	            // columns by name.
	            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere( tableName,new string[]{ "*" } , col, op, value,orderItem,orderOp);
		        return readData(reader);
	        }
	        else
	        {
	            List<shop_info_ios_data> list = GetDataByQuery(col,op,value);
	            // Null here means the cache was empty, and it is passed straight back without
	            // sorting.
	            if (null == list)
	            {
	                return null;
	            }
	            string item = orderItem[0];
	            string _op = orderOp[0];
	            // Stored in the static sortField before Sort runs, because AscSort and DescSort
	            // read the field from there. GetField matches the public field name exactly, so
	            // item must be spelled as a member such as "price". Each single-column sort
	            // replaces the previous value.
	            sortField = typeof(shop_info_ios_data).GetField(item);
	            // The comparison ignores case, so "asc" or "Asc" sorts ascending. Any other value,
	            // including "DESC" or an empty string, sorts descending.
	            if ("ASC" == _op.ToUpper())
	            {
	                // List.Sort is not a stable sort, so rows with equal values in the sort field
	                // may come back in any relative order.
	                list.Sort(AscSort);
	            }
	            else
	            {
	                list.Sort(DescSort);
	            }
	            return list;
	        }
	    }
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	    {
	        // Filters the whole cache first, then keeps only the requested window.
	        List<shop_info_ios_data> list = GetDataByQuery(col,op,value);
	        
	        // start is one-based: start 1 with count 10 returns the first ten matches.
	        return GetListByIndex(list, start, count);
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    /// <param name="orderItem">Order item.</param>
	    /// <param name="orderOp">Order op.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	    {
	        // Sorting happens before paging, so the window is taken from the ordered result.
	        List<shop_info_ios_data> list = GetDataByQuery(col,op,value,orderItem,orderOp);
	        
	        return GetListByIndex(list, start, count);
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <returns>The data by query.</returns>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    /// <param name="items">Items.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
	    {
	        // Forwards only col, op and value to the three-array overload.
	        return GetDataByQuery(col,op,value);
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    /// <param name="orderItem">Order item.</param>
	    /// <param name="orderOp">Order op.</param>
	    /// <param name="items">Items.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	    {
	        // Forwards the conditions and ordering to the five-array overload.
	        return GetDataByQuery(col,op,value,orderItem,orderOp);
	    }
	
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <returns>The data by query.</returns>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    /// <param name="items">Items.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
	    {
	        // Forwards the conditions and paging to the overload taking start and count.
	        return GetDataByQuery(col,op,value, start, count);
	    }
	
	    /// <summary>
	    /// 动态库 通过条件查询获取数据
	    /// </summary>
	    /// <param name="col">Col.</param>
	    /// <param name="op">Op.</param>
	    /// <param name="value">Value.</param>
	    /// <param name="orderItem">Order item.</param>
	    /// <param name="orderOp">Order op.</param>
	    /// <param name="items">Items.</param>
	    public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
	    {
	        // Forwards the conditions, ordering and paging to the overload that sorts and then
	        // pages.
	        return GetDataByQuery(col,op,value,orderItem,orderOp, start, count);
	    }
	
	
	    /// <summary>
	    /// 动态库 拖出数据
	    /// </summary>
	    public static void LoadAllData()
	    {
	                    // Clears both collections first, so a reload does not hit keys from an
	                    // earlier load when adding rows to dataMap.
	                    UnLoadAllData();
	                    // Reads the whole table with no filter. Every row becomes part of the
	                    // cache.
	                    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
	                    // Column positions are resolved once, in the same order as in readData,
	                    // before any row is read.
	                    int id_Index = reader.GetOrdinal("id");
	                    int type_Index = reader.GetOrdinal("type");
	                    int product_id_Index = reader.GetOrdinal("product_id");
	                    int app_id_Index = reader.GetOrdinal("app_id");
	                    int app_goods_version_Index = reader.GetOrdinal("app_goods_version");
	                    int tab_Index = reader.GetOrdinal("tab");
	                    int name_Index = reader.GetOrdinal("name");
	                    int s_icon_Index = reader.GetOrdinal("s_icon");
	                    int description_Index = reader.GetOrdinal("description");
	                    int num_Index = reader.GetOrdinal("num");
	                    int price_Index = reader.GetOrdinal("price");
	                    int money_Index = reader.GetOrdinal("money");
	                    int currency_Index = reader.GetOrdinal("currency");
	                    int give_num_Index = reader.GetOrdinal("give_num");
	                    int first_num_Index = reader.GetOrdinal("first_num");
	                    int first_description_Index = reader.GetOrdinal("first_description");
	                    int purchased_Index = reader.GetOrdinal("purchased");
	                    int available_Index = reader.GetOrdinal("available");
	                    int gold_Index = reader.GetOrdinal("gold");
	                    int diamond_Index = reader.GetOrdinal("diamond");
	                    int goods_id_Index = reader.GetOrdinal("goods_id");
	                    int gametag_pay_Index = reader.GetOrdinal("gametag_pay");
	                    int gametag_firstfree_Index = reader.GetOrdinal("gametag_firstfree");
	                    int gametag_free_Index = reader.GetOrdinal("gametag_free");
	                    int activity_id_Index = reader.GetOrdinal("activity_id");
	                    int get_num_Index = reader.GetOrdinal("get_num");
	
	                    while (reader.Read())
	                    {
	                                    int id = reader.GetInt32(id_Index);
	                                    int type = reader.GetInt32(type_Index);
	                                    string product_id = reader.GetString(product_id_Index);
	                                    int app_id = reader.GetInt32(app_id_Index);
	                                    string app_goods_version = reader.GetString(app_goods_version_Index);
	                                    int tab = reader.GetInt32(tab_Index);
	                                    int name = reader.GetInt32(name_Index);
	                                    string s_icon = reader.GetString(s_icon_Index);
	                                    int description = reader.GetInt32(description_Index);
	                                    int num = reader.GetInt32(num_Index);
	                                    int price = reader.GetInt32(price_Index);
	                                    int money = reader.GetInt32(money_Index);
	                                    int currency = reader.GetInt32(currency_Index);
	                                    int give_num = reader.GetInt32(give_num_Index);
	                                    int first_num = reader.GetInt32(first_num_Index);
	                                    int first_description = reader.GetInt32(first_description_Index);
	                                    int purchased = reader.GetInt32(purchased_Index);
	                                    int available = reader.GetInt32(available_Index);
										int gold = reader.GetInt32 (gold_Index);
										int diamond = reader.GetInt32 (diamond_Index);
										int goods_id = reader.GetInt32 (goods_id_Index);
	                                    int gametag_pay = reader.GetInt32(gametag_pay_Index);
										int gametag_firstfree = reader.GetInt32 (gametag_firstfree_Index);
	                                    int gametag_free = reader.GetInt32(gametag_free_Index);
	                                    int activity_id = reader.GetInt32(activity_id_Index);
	                                    int get_num = reader.GetInt32(get_num_Index);

						        // Arguments follow the constructor's column order, the same as in
						        // readData.
						        shop_info_ios_data data = new shop_info_ios_data(id,type,product_id,app_id,app_goods_version,tab,name,s_icon,description,num,price,money,currency,give_num,first_num,first_description,purchased,available,gold,diamond,goods_id,gametag_pay,gametag_firstfree,gametag_free,activity_id,get_num);
						        // SortedList.Add throws ArgumentException when an id is already
						        // present, so the table's ids must be unique for a load to finish.
						        dataMap.Add(id,data);
						        // dataList keeps rows in the order SQLite returned them, while
						        // dataMap keeps them sorted by id. The two can differ in order,
						        // but after a load they hold the same objects.
						        dataList.Add(data);
	                    }
				// Closed after every row has been copied into the cache.
				DataBaseMgr.GetInstance().staticDBA.Close();
	    }
	
	    /// <summary>
	    /// 删除所有数据
	    /// </summary>
	    public static void UnLoadAllData()
	    {
	        // Both collections are cleared together, which keeps dataMap and dataList holding the
	        // same rows.
	        dataMap.Clear();
	        dataList.Clear();
	    }
	
	    /// <summary>
	    /// 从列表中截取数据
	    /// </summary>
	    /// <param name="list">List.</param>
	    /// <param name="star">Start.</param>
	    /// <param name="count">Count.</param>
	    private static List<shop_info_ios_data> GetListByIndex(List<shop_info_ios_data> list, int star, int count)
	    {
	        // Passes a null result through, so an empty cache still shows up as null after paging.
	        if (null == list)
	        {
	            return null;
	        }
	        List<shop_info_ios_data> l = new List<shop_info_ios_data>();
	        // star is a one-based position converted to a zero-based index. For example, with 5
	        // rows, star 4 and count 3 read indexes 3 and 4, then stop at the end of the list.
	        for (int index = 0, starIndex = star - 1; index < count; index++ , starIndex++)
	        {
	            // Returns early with however many rows fit, so a window that runs past the end
	            // gives a shorter list and a window that starts past it gives an empty one.
	            if (list.Count <= starIndex)
	            {
	                return l;
	            }
	            l.Add(list[starIndex]);
	        }
	        return l;
	    }
	
	    #region
	
	    /// <summary>
	    /// 默认排序方法(升序)
	    /// </summary>
	    /// <param name="one"></param>
	    /// <param name="two"></param>
	    private static int AscSort(shop_info_ios_data one, shop_info_ios_data two)
	    {
	        // Compares the value of sortField in both rows for an ascending sort. Both values are
	        // read by reflection on every comparison.
	        if (null == sortField)
	            return 1;
	        object _value = sortField.GetValue(one);
	        // Picks the comparison by the field's declared type. shop_info_ios_data declares only
	        // int and string fields, so in practice one of those two branches runs.
	        if (sortField.FieldType == typeof(string))
	        {
	            // Uses string.CompareTo, which compares by the current culture rather than
	            // ordinal, so the order of mixed-case or accented text follows culture rules.
	            return 1 * _value.ToString().CompareTo(sortField.GetValue(two));
	        }
	        else if (sortField.FieldType == typeof(float))
	        {
	            return 1 * Convert.ToSingle(_value).CompareTo(sortField.GetValue(two));
	        }
	        else if (sortField.FieldType == typeof(int))
	        {
	            // The other row's value stays boxed, and Int32.CompareTo accepts a boxed int. For
	            // price 30 against 60 the result is negative, so 30 sorts first.
	            return 1 * Convert.ToInt32(_value).CompareTo(sortField.GetValue(two));
	        }
	        return 1;
	    }
	
	
	    /// <summary>
	    /// 默认排序方法(降序)
	    /// </summary>
	    /// <param name="one"></param>
	    /// <param name="two"></param>
	    private static int DescSort(shop_info_ios_data one, shop_info_ios_data two)
	    {
	        if (null == sortField)
	            return 1;
	
	        // Starts at 0 so that a field type matched by none of the branches below makes the two
	        // rows compare as equal.
	        int i = 0;
	        // Computes the same ascending comparison as AscSort, then flips its sign below.
	        object _value = sortField.GetValue(one);
	        if (sortField.FieldType == typeof(string))
	        {
	            i = 1 * _value.ToString().CompareTo(sortField.GetValue(two));
	        }
	        else if (sortField.FieldType == typeof(float))
	        {
	            i = 1 * Convert.ToSingle(_value).CompareTo(sortField.GetValue(two));
	        }
	        else if (sortField.FieldType == typeof(int))
	        {
	            i = 1 * Convert.ToInt32(_value).CompareTo(sortField.GetValue(two));
	        }
	        // Reverses the sign: for price 30 against 60 the comparison gives a negative i, this
	        // returns 1, and 60 sorts ahead of 30.
	        if(i > 0) return -1;
	        if(i < 0) return 1;
	        return 0;
	    }
	
	    /// <summary>
	    /// 整形判断
	    /// </summary>
	    /// <returns><c>true</c>, if judge was inted, <c>false</c> otherwise.</returns>
	    /// <param name="value">Value.</param>
	    /// <param name="op">Op.</param>
	    static bool IntJudge(int value, string op,int parvalue)
	    {
	        // An operator not listed below leaves result false, so a misspelled operator makes no
	        // row match. "<>" and "!=" both mean not equal.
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
	        else if (("<>" == op) || ("!=" == op))
	        {
	            result = value != parvalue;
	        }
	        return result;
	    }
	
	    /// <summary>
	    /// 浮点判断
	    /// </summary>
	    /// <returns><c>true</c>, if judge was inted, <c>false</c> otherwise.</returns>
	    /// <param name="value">Value.</param>
	    /// <param name="op">Op.</param>
	    static bool FloatJudge(float value, string op, float parvalue)
	    {
	        bool result = false;
	        if ("=" == op)
	        {
	            // float.Epsilon is the smallest positive float, so this only holds when the two
	            // values are exactly equal.
	            result = Math.Abs(value - parvalue) < float.Epsilon;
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
	        else if (("<>" == op) || ("!=" == op))
	        {
	            // Only exactly equal values fail this test, because float.Epsilon is the smallest
	            // positive float.
	            result = Math.Abs(value - parvalue) > float.Epsilon;
	        }
	        return result;
	    }
	
	    /// <summary>
	    /// 字符判断
	    /// </summary>
	    /// <returns><c>true</c>, if judge was stringed, <c>false</c> otherwise.</returns>
	    /// <param name="value">Value.</param>
	    /// <param name="op">Op.</param>
	    static bool StringJudge(string value, string op, string parvalue)
	    {
	        // C# string equality is ordinal and case-sensitive. Any operator other than "=", "<>"
	        // or "!=" leaves result false, so ">" on a string column matches no row.
	        bool result = false;
	        if ("=" == op)
	        {
	            result = value == parvalue;
	        }
	        else if (("<>" == op) || ("!=" == op))
	        {
	            result = value != parvalue;
	        }
	        return result;
	    }
	    #endregion
	}
}
