/*
 * Keeps an in-memory copy of the guild_info SQLite table as guild_info_data rows and answers
 * lookups and filtered queries against it. LoadAllData clears two static collections, then reads
 * the full table through DataBaseMgr's staticDBA. It indexes each row by guild_lv in dataMap and
 * keeps read order in dataList. The filter methods scan dataList with parallel col/op/value arrays
 * joined by AND, so they return null until data has been loaded. Sorting on one column runs in
 * memory by reflection through the static sortField, while sorting on several columns goes to the
 * database and readData merges those rows back into the cache. Paged overloads cut a result with a
 * 1-based start index.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Mono.Data.Sqlite;

using System.Reflection;

using ZensaRix.Util;

namespace ZensaRix.Db
{


    /// <summary>
    /// All state lives in static members, so dataMap and dataList are one cache shared by every
    /// caller. LoadAllData, UnLoadAllData and the readData merge all change the same collections
    /// that GetDataById and the query methods read.
    /// </summary>
    public class guild_info
    {
        /// <summary>
        /// One row of the guild_info table, with every column held as an int. guild_lv is also the
        /// key under which the row is stored in dataMap. The fields are public so that
        /// Type.GetField can find them by name when the single-column ordered query picks its sort
        /// field.
        /// </summary>
        public class guild_info_data
        {
                                                /// <summary>
                                /// /行会等级
                                /// </summary>
                public int guild_lv;
                                                                /// <summary>
                                /// /新建行会需要玩家等级
                                /// </summary>
                public int create_lv;
                                                                /// <summary>
                                /// /建立行会物品
                                /// </summary>
                public int item_id;
                                                                /// <summary>
                                /// /需要扣取的物品数量
                                /// </summary>
                public int create_use;
                                                                /// <summary>
                                /// /加入行会需要玩家等级
                                /// </summary>
                public int join_lv;
                                                                /// <summary>
                                /// /升级到下一级需要的行会经验
                                /// </summary>
                public int guild_exp;
                                                                /// <summary>
                                /// /允许行会会长的人数上限
                                /// </summary>
                public int president;
                                                                /// <summary>
                                /// /允许行会副会长的人数上限
                                /// </summary>
                public int vp;
                                                                /// <summary>
                                /// /允许行会会员的人数上限
                                /// </summary>
                public int total_num;
                                                                /// <summary>
                                /// /允许设置的捐献项目数量
                                /// </summary>
                public int donate_num;
                                                                /// <summary>
                                /// /捐献项目1的名称文本ID
                                /// </summary>
                public int donate_name1;
                                                                /// <summary>
                                /// /捐献项目1的图标
                                /// </summary>
                public int donate_item1;
                                                                /// <summary>
                                /// /捐献项目1的消耗数量
                                /// </summary>
                public int donate_use1;
                                                                /// <summary>
                                /// /捐献项目1的行会经验获取（除以10）
                                /// </summary>
                public int donate_get1;
                                                                /// <summary>
                                /// /捐献项目2的名称文本ID
                                /// </summary>
                public int donate_name2;
                                                                /// <summary>
                                /// /捐献项目2的图标
                                /// </summary>
                public int donate_item2;
                                                                /// <summary>
                                /// /捐献项目2的消耗数量
                                /// </summary>
                public int donate_use2;
                                                                /// <summary>
                                /// /捐献项目2的行会经验获取（除以10）
                                /// </summary>
                public int donate_get2;
                                                                /// <summary>
                                /// /捐献项目3的名称文本ID
                                /// </summary>
                public int donate_name3;
                                                                /// <summary>
                                /// /捐献项目3的图标
                                /// </summary>
                public int donate_item3;
                                                                /// <summary>
                                /// /捐献项目3的消耗数量
                                /// </summary>
                public int donate_use3;
                                                                /// <summary>
                                /// /捐献项目3的行会经验获取（除以10）
                                /// </summary>
                public int donate_get3;


                                /// <summary>
                                /// Leaves every field at 0. The loaders in this class always use
                                /// the full constructor below instead.
                                /// </summary>
                                public guild_info_data()
                {
                }

                /// <summary>
                /// Takes one argument per column, in field declaration order. Every parameter is an
                /// int, so two swapped arguments at a call site still compile. The argument order
                /// in readData and LoadAllData must therefore match this list exactly.
                /// </summary>
                public guild_info_data(int guild_lv,int create_lv,int item_id,int create_use,int join_lv,int guild_exp,int president,int vp,int total_num,int donate_num,int donate_name1,int donate_item1,int donate_use1,int donate_get1,int donate_name2,int donate_item2,int donate_use2,int donate_get2,int donate_name3,int donate_item3,int donate_use3,int donate_get3)
                {
                                        // Each parameter is copied unchanged into the field of the
                                        // same name. No range is checked, so zero or negative
                                        // values from the table are stored as read.
                                        this.guild_lv = guild_lv;
                                        this.create_lv = create_lv;
                                        this.item_id = item_id;
                                        this.create_use = create_use;
                                        this.join_lv = join_lv;
                                        this.guild_exp = guild_exp;
                                        this.president = president;
                                        this.vp = vp;
                                        this.total_num = total_num;
                                        this.donate_num = donate_num;
                                        this.donate_name1 = donate_name1;
                                        this.donate_item1 = donate_item1;
                                        this.donate_use1 = donate_use1;
                                        this.donate_get1 = donate_get1;
                                        this.donate_name2 = donate_name2;
                                        this.donate_item2 = donate_item2;
                                        this.donate_use2 = donate_use2;
                                        this.donate_get2 = donate_get2;
                                        this.donate_name3 = donate_name3;
                                        this.donate_item3 = donate_item3;
                                        this.donate_use3 = donate_use3;
                                        this.donate_get3 = donate_get3;
                }
        }
                /// <summary>
                /// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the
                /// multi-column ordered query.
                /// </summary>
                private const string tableName = "guild_info";
                /// <summary>
                /// Static field chosen by the single-column ordered query and read by AscSort and
                /// DescSort while List.Sort runs. It must be assigned before each Sort call,
                /// because the comparators take no other hint about which field to compare. It
                /// becomes null when the order column does not name a public field of
                /// guild_info_data.
                /// </summary>
                private static FieldInfo sortField = null;

        /// <summary>
        /// Instances carry no data; every member that the queries use is static.
        /// </summary>
        public guild_info()
        {
        }


                /// <summary>
                /// 以id为key的数据列表，便于按id查询
                /// </summary>
                public static SortedList<int, guild_info_data> dataMap = new SortedList<int, guild_info_data>();

                /// <summary>
                /// 数据列表，存储所有的数据，可按顺序检索数据
                /// </summary>
                public static List<guild_info_data> dataList = new List<guild_info_data>();

        /// <summary>
        /// Number of rows currently cached. It is 0 before LoadAllData and after UnLoadAllData.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

                /// <summary>
                /// Counts matching rows by building the full filtered list and taking its length.
                /// The cost is therefore a complete GetDataByQuery scan plus the list allocation.
                /// </summary>
                public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            List<guild_info_data> list = GetDataByQuery(col, op, value);
            // A null list comes from an empty cache and counts as zero matches instead of raising
            // an error.
            if (null == list)
            {
                return 0;
            }
            // Here an empty list, meaning rows are cached but none match, also gives 0.
            return list.Count;
        }

        // 根据id值返回数据
        // 根据返回值是否为null判断查询有没有数据
        public static guild_info_data GetDataById(int id)
        {
            // The key is guild_lv, the value dataMap is built on. ContainsKey is checked first
            // because the SortedList indexer throws KeyNotFoundException for a missing key, and
            // callers test for null instead.
            if(!dataMap.ContainsKey(id))
            {
                return null;
            }
            // Returns the cached object itself, not a copy. A caller that changes its fields
            // changes what every later lookup and query sees.
            return dataMap[id];
        }


        /// <summary>
        /// Turns the reader from a SelectWhere query into a list and merges each row into the
        /// static cache. A row whose guild_lv is new is added to dataMap and dataList. A row whose
        /// guild_lv is already cached is replaced in the result by the cached instance. The
        /// returned list and the cache therefore share objects, and cached values take precedence
        /// over values just read.
        /// </summary>
        private static List<guild_info_data> readData(SqliteDataReader reader)
        {
            // Result list in the order the reader returns rows, which keeps the ordering the query
            // produced.
            List<guild_info_data> queryList = new List<guild_info_data>();
                                                                                                                                        // Column positions are resolved by name once, before
                                                                                                                                        // the loop. Each row is then read by index, so the
                                                                                                                                        // physical column order of the table does not
                                                                                                                                        // matter.
                                                                                                                                        int guild_lv_Ordinal = reader.GetOrdinal("guild_lv");
                                                                                                                                                                                    int create_lv_Ordinal = reader.GetOrdinal("create_lv");
                                                                                                                                                                                    int item_id_Ordinal = reader.GetOrdinal("item_id");
                                                                                                                                                                                    int create_use_Ordinal = reader.GetOrdinal("create_use");
                                                                                                                                                                                    int join_lv_Ordinal = reader.GetOrdinal("join_lv");
                                                                                                                                                                                    int guild_exp_Ordinal = reader.GetOrdinal("guild_exp");
                                                                                                                                                                                    int president_Ordinal = reader.GetOrdinal("president");
                                                                                                                                                                                    int vp_Ordinal = reader.GetOrdinal("vp");
                                                                                                                                                                                    int total_num_Ordinal = reader.GetOrdinal("total_num");
                                                                                                                                                                                    int donate_num_Ordinal = reader.GetOrdinal("donate_num");
                                                                                                                                                                                    int donate_name1_Ordinal = reader.GetOrdinal("donate_name1");
                                                                                                                                                                                    int donate_item1_Ordinal = reader.GetOrdinal("donate_item1");
                                                                                                                                                                                    int donate_use1_Ordinal = reader.GetOrdinal("donate_use1");
                                                                                                                                                                                    int donate_get1_Ordinal = reader.GetOrdinal("donate_get1");
                                                                                                                                                                                    int donate_name2_Ordinal = reader.GetOrdinal("donate_name2");
                                                                                                                                                                                    int donate_item2_Ordinal = reader.GetOrdinal("donate_item2");
                                                                                                                                                                                    int donate_use2_Ordinal = reader.GetOrdinal("donate_use2");
                                                                                                                                                                                    int donate_get2_Ordinal = reader.GetOrdinal("donate_get2");
                                                                                                                                                                                    int donate_name3_Ordinal = reader.GetOrdinal("donate_name3");
                                                                                                                                                                                    int donate_item3_Ordinal = reader.GetOrdinal("donate_item3");
                                                                                                                                                                                    int donate_use3_Ordinal = reader.GetOrdinal("donate_use3");
                                                                                                                                                                                    int donate_get3_Ordinal = reader.GetOrdinal("donate_get3");
                                                            // Read moves to the next row and returns false after
                                                            // the last one. An empty result skips the loop and
                                                            // yields an empty list.
                                                            while (reader.Read())
            {
                                                                // Every column is read with GetInt32 to match the
                                                                // int fields of guild_info_data.
                                                                int guild_lv = reader.GetInt32(guild_lv_Ordinal);
                                                                                                                int create_lv = reader.GetInt32(create_lv_Ordinal);
                                                                                                                int item_id = reader.GetInt32(item_id_Ordinal);
                                                                                                                int create_use = reader.GetInt32(create_use_Ordinal);
                                                                                                                int join_lv = reader.GetInt32(join_lv_Ordinal);
                                                                                                                int guild_exp = reader.GetInt32(guild_exp_Ordinal);
                                                                                                                int president = reader.GetInt32(president_Ordinal);
                                                                                                                int vp = reader.GetInt32(vp_Ordinal);
                                                                                                                int total_num = reader.GetInt32(total_num_Ordinal);
                                                                                                                int donate_num = reader.GetInt32(donate_num_Ordinal);
                                                                                                                int donate_name1 = reader.GetInt32(donate_name1_Ordinal);
                                                                                                                int donate_item1 = reader.GetInt32(donate_item1_Ordinal);
                                                                                                                int donate_use1 = reader.GetInt32(donate_use1_Ordinal);
                                                                                                                int donate_get1 = reader.GetInt32(donate_get1_Ordinal);
                                                                                                                int donate_name2 = reader.GetInt32(donate_name2_Ordinal);
                                                                                                                int donate_item2 = reader.GetInt32(donate_item2_Ordinal);
                                                                                                                int donate_use2 = reader.GetInt32(donate_use2_Ordinal);
                                                                                                                int donate_get2 = reader.GetInt32(donate_get2_Ordinal);
                                                                                                                int donate_name3 = reader.GetInt32(donate_name3_Ordinal);
                                                                                                                int donate_item3 = reader.GetInt32(donate_item3_Ordinal);
                                                                                                                int donate_use3 = reader.GetInt32(donate_use3_Ordinal);
                                                                                                                int donate_get3 = reader.GetInt32(donate_get3_Ordinal);
                                                                                                                                // The row object is built from this row's values
                                                                                                                                // before the cache is consulted.
                                                                                                                                guild_info_data t = new guild_info_data(guild_lv,create_lv,item_id,create_use,join_lv,guild_exp,president,vp,total_num,donate_num,donate_name1,donate_item1,donate_use1,donate_get1,donate_name2,donate_item2,donate_use2,donate_get2,donate_name3,donate_item3,donate_use3,donate_get3);
                                                // Example: if the cache already holds guild_lv 3 and
                                                // this row has guild_lv 3, t switches to the cached
                                                // object and the values just read are not kept. If
                                                // guild_lv 7 is not cached, the new object is stored
                                                // under key 7.
                                                if(!dataMap.ContainsKey(guild_lv))
                {
                    dataMap.Add(guild_lv, t);
                }
                else
                {
                    // Reusing the cached instance keeps one object per guild_lv across the cache
                    // and every query result.
                    t = dataMap[guild_lv];
                }
                // Contains compares by reference here, because guild_info_data does not override
                // Equals. A reused cached instance is found and not added twice. A newly created
                // one is appended after the rows loaded by LoadAllData, so later scans also see
                // it.
                if(!dataList.Contains(t))
                {
                    dataList.Add(t);
                }
                // Every row read lands in the result, whether it is new or reused.
                queryList.Add(t);
            }

            // staticDBA is closed only after the loop has consumed the whole reader.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return queryList;
        }


                /// <summary>
                /// Returns the first cached row, in dataList order, that passes every condition.
                /// col[j] names the field, op[j] the comparison and value[j] the operand. op and
                /// value need at least as many entries as col, because they are indexed by the same
                /// j. An empty col array matches the first row. Returns null both when the cache is
                /// empty and when no row matches.
                /// </summary>
                public static guild_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            // With no cached rows there is nothing to scan, so the method returns before any
            // operand is parsed.
            if(null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // Operands arrive as strings and are converted once per call instead of once per row.
            float[] fvalue = new float[value.Length];
            int[] ivalue = new int[value.Length];
            for (int u = 0, j = value.Length; u < j; u++)
            {
                                float.TryParse(value[u], out fvalue[u]);
                // int.TryParse sets its out value to 0 when parsing fails. A non-numeric operand
                // such as "abc", or a decimal such as "2.5", is therefore compared as 0. For
                // example, col "guild_lv", op ">" and value "2.5" match every level above 0.
                int.TryParse(value[u], out ivalue[u]);
            }
            // flag carries the AND of the conditions tested so far for the current row.
            bool flag = true;
            // Rows are tested in dataList order: the LoadAllData rows first, then any rows that
            // readData appended.
            for (int i = 0, l = dataList.Count; i < l; i++ )
            {
                                // Reset for each row, so one row's failure does not carry over to
                                // the next.
                                flag = true;
                for (int j = 0; j < col.Length; j++ )
                {
                    // Column names are compared exactly, letter case included. A name that matches
                    // no branch leaves flag unchanged, so that condition is ignored instead of
                    // failing the row.
                    string item = col[j];
                                                                                                                                                                            if("guild_lv" == item)
                    {
                        // Every column of this table is an int, so each branch compares its field
                        // with IntJudge against the parsed int operand.
                        flag &= IntJudge(dataList[i].guild_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("create_lv" == item)
                    {
                        flag &= IntJudge(dataList[i].create_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("item_id" == item)
                    {
                        flag &= IntJudge(dataList[i].item_id, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("create_use" == item)
                    {
                        flag &= IntJudge(dataList[i].create_use, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("join_lv" == item)
                    {
                        flag &= IntJudge(dataList[i].join_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("guild_exp" == item)
                    {
                        flag &= IntJudge(dataList[i].guild_exp, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("president" == item)
                    {
                        flag &= IntJudge(dataList[i].president, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("vp" == item)
                    {
                        flag &= IntJudge(dataList[i].vp, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("total_num" == item)
                    {
                        flag &= IntJudge(dataList[i].total_num, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_num" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_num, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get3, op[j], ivalue[j]);
                    }
                                        // Stops checking this row at its first failed condition,
                                        // since the AND cannot become true again once flag is
                                        // false.
                                        if(!flag)
                    {
                        break;
                    }
                }
                // The inner loop ends either with all conditions passed or with an early break;
                // only the first case returns the row.
                if(flag)
                {
                    return dataList[i];
                }
            }
            // Reached when the cache has rows but none satisfies every condition.
            return null;
        }

                /// <summary>
                /// Same filter as GetFirstDataByQuery, but collects every matching row. Returns
                /// null for an empty cache and an empty list when rows are cached but none match,
                /// so callers must handle both. The list is new, but its elements are the cached
                /// instances.
                /// </summary>
                public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if(null == dataList || 0 >= dataList.Count)
            {
                return null;
            }
            // Operand parsing follows the same rule as in GetFirstDataByQuery: an operand that
            // cannot be parsed becomes 0.
            float[] fvalue = new float[value.Length];
            int[] ivalue = new int[value.Length];
            for (int u = 0, j = value.Length; u < j; u++)
            {
                                float.TryParse(value[u], out fvalue[u]);
                int.TryParse(value[u], out ivalue[u]);
            }
            // A fresh list per call, so callers may sort or trim it without reordering dataList.
            List<guild_info_data> list = new List<guild_info_data>();
            bool flag = true;
            for (int i = 0, l = dataList.Count; i < l; i++ )
            {
                                // flag starts true for each row, so with no conditions every
                                // cached row is collected.
                                flag = true;
                for (int j = 0; j < col.Length; j++ )
                {
                    string item = col[j];
                                                                                                                                                                            // Example: col {"join_lv","total_num"}, op
                                                                                                                                                                            // {">=","<"} and value {"10","50"} keep rows with
                                                                                                                                                                            // join_lv at least 10 and total_num under 50. A row
                                                                                                                                                                            // with join_lv 12 and total_num 50 passes the first
                                                                                                                                                                            // test and fails the second.
                                                                                                                                                                            if("guild_lv" == item)
                    {
                        flag &= IntJudge(dataList[i].guild_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("create_lv" == item)
                    {
                        flag &= IntJudge(dataList[i].create_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("item_id" == item)
                    {
                        flag &= IntJudge(dataList[i].item_id, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("create_use" == item)
                    {
                        flag &= IntJudge(dataList[i].create_use, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("join_lv" == item)
                    {
                        flag &= IntJudge(dataList[i].join_lv, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("guild_exp" == item)
                    {
                        flag &= IntJudge(dataList[i].guild_exp, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("president" == item)
                    {
                        flag &= IntJudge(dataList[i].president, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("vp" == item)
                    {
                        flag &= IntJudge(dataList[i].vp, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("total_num" == item)
                    {
                        flag &= IntJudge(dataList[i].total_num, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_num" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_num, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get1" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get1, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get2" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get2, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_name3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_name3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_item3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_item3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_use3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_use3, op[j], ivalue[j]);
                    }
                    else
                                                                                                                if("donate_get3" == item)
                    {
                        flag &= IntJudge(dataList[i].donate_get3, op[j], ivalue[j]);
                    }
                                        // The first failed condition ends the checks for this row.
                                        if(!flag)
                    {
                        break;
                    }
                }
                // A row is added only if no condition failed, and added rows keep their dataList
                // order.
                if(flag)
                {
                    list.Add(dataList[i]);
                }
            }
            // Empty when nothing matched; never null at this point.
            return list;
        }

                        /// <summary>
                        /// Ordered query. With more than one order column, filtering and sorting go
                        /// to the database through SelectWhere, and readData merges the rows into
                        /// the cache. With one order column, the cached rows are filtered in memory
                        /// and sorted by reflection. orderItem must hold at least one entry,
                        /// because the single-column path reads orderItem[0].
                        /// </summary>
                        public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
                                                                       string[] orderOp)
        {
            // Example: orderItem {"guild_lv"} stays in memory, while {"join_lv","guild_lv"} goes
            // to the database. Only the database branch returns rows when the cache is empty.
            if (1 < orderItem.Length)
            {
                // Selects all columns so that readData finds every column it looks up by name.
                SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
            // An empty cache makes this path return null without sorting.
            List<guild_info_data> list = GetDataByQuery(col, op, value);
            if (null == list)
            {
                return null;
            }
            // Only the first entries of orderItem and orderOp are read on this path.
            string item = orderItem[0];
            string oper = orderOp[0];
            // GetField finds a public instance field by exact, case-sensitive name. A misspelt or
            // differently cased column yields null.
            sortField = typeof(guild_info_data).GetField(item);
            // The direction is upper-cased before the test, so "asc" and "Asc" sort ascending. Any
            // other text, such as "DESC" or "up", sorts descending.
            if("ASC" == oper.ToUpper())
            {
                // List.Sort is not stable, so rows with equal values in the sort field may come
                // back in any relative order.
                list.Sort(AscSort);
            }
            else
            {
                list.Sort(DescSort);
            }

            // The sorted list is a new list; dataList keeps its own order.
            return list;
        }
        
                /// <summary>
                /// Filters in memory, then takes a page of count rows starting at the 1-based
                /// position start. The null result of an empty cache stays null through
                /// GetListByIndex.
                /// </summary>
                public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            List<guild_info_data> list = GetDataByQuery(col, op, value);
            return GetListByIndex(list, start, count);
        }
        
                        /// <summary>
                        /// Sorts first and pages second, so page boundaries follow the sorted
                        /// order. With several order columns, the rows come from the database path
                        /// before paging.
                        /// </summary>
                        public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
                                                                       string[] orderOp, int start, int count)
        {
            List<guild_info_data> list = GetDataByQuery(col, op, value, orderItem, orderOp);
            return GetListByIndex(list, start, count);
        }

        
        public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string,string> items)
        {
			// Passes col, op and value straight to the in-memory filter overload.
			return GetDataByQuery(col,op,value);
        }
                        public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
                                                                       string[] orderOp, Dictionary<string,string> items)
        {
			// Passes the filter and order arrays to the ordered overload, with the same single- or
			// multi-column split.
			return GetDataByQuery(col,op,value,orderItem,orderOp);
        }
                public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string,string> items)
        {
			// Passes the filter and the 1-based page bounds to the paged overload.
			return GetDataByQuery(col,op,value,start,count);
        }
                        public static List<guild_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
                                                                       string[] orderOp, int start, int count, Dictionary<string,string> items)
        {
			// Passes the filter, order arrays and page bounds to the ordered paged overload.
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
        }
        
                // 读取整个表中的数据
        public static void LoadAllData()
        {
            // 先剔除之前有的数据
            UnLoadAllData();

            //从数据库读取数据文件
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
                                                                                                                                                                        // Positions are resolved from the ReadFullTable
                                                                                                                                                                        // result. Each name must be a column of the table
                                                                                                                                                                        // for the row reads below.
                                                                                                                                                                        int guild_lv_Ordinal = reader.GetOrdinal("guild_lv");                                                                                                                                                                     int create_lv_Ordinal = reader.GetOrdinal("create_lv");                                                                                                                                                                     int item_id_Ordinal = reader.GetOrdinal("item_id");                                                                                                                                                                     int create_use_Ordinal = reader.GetOrdinal("create_use");                                                                                                                                                                     int join_lv_Ordinal = reader.GetOrdinal("join_lv");                                                                                                                                                                     int guild_exp_Ordinal = reader.GetOrdinal("guild_exp");                                                                                                                                                                     int president_Ordinal = reader.GetOrdinal("president");                                                                                                                                                                     int vp_Ordinal = reader.GetOrdinal("vp");                                                                                                                                                                     int total_num_Ordinal = reader.GetOrdinal("total_num");                                                                                                                                                                     int donate_num_Ordinal = reader.GetOrdinal("donate_num");                                                                                                                                                                     int donate_name1_Ordinal = reader.GetOrdinal("donate_name1");                                                                                                                                                                     int donate_item1_Ordinal = reader.GetOrdinal("donate_item1");                                                                                                                                                                     int donate_use1_Ordinal = reader.GetOrdinal("donate_use1");                                                                                                                                                                     int donate_get1_Ordinal = reader.GetOrdinal("donate_get1");                                                                                                                                                                     int donate_name2_Ordinal = reader.GetOrdinal("donate_name2");                                                                                                                                                                     int donate_item2_Ordinal = reader.GetOrdinal("donate_item2");                                                                                                                                                                     int donate_use2_Ordinal = reader.GetOrdinal("donate_use2");                                                                                                                                                                     int donate_get2_Ordinal = reader.GetOrdinal("donate_get2");                                                                                                                                                                     int donate_name3_Ordinal = reader.GetOrdinal("donate_name3");                                                                                                                                                                     int donate_item3_Ordinal = reader.GetOrdinal("donate_item3");                                                                                                                                                                     int donate_use3_Ordinal = reader.GetOrdinal("donate_use3");                                                                                                                                                                     int donate_get3_Ordinal = reader.GetOrdinal("donate_get3");                                                            //逐条读取数据
            // UnLoadAllData has already emptied both collections, so every row read here goes into
            // dataMap and dataList together.
            while (reader.Read())
            {
                                                                // Reads all columns of the row as ints and builds
                                                                // one guild_info_data, the same way readData does.
                                                                int guild_lv = reader.GetInt32(guild_lv_Ordinal);                                                                                                int create_lv = reader.GetInt32(create_lv_Ordinal);                                                                                                int item_id = reader.GetInt32(item_id_Ordinal);                                                                                                int create_use = reader.GetInt32(create_use_Ordinal);                                                                                                int join_lv = reader.GetInt32(join_lv_Ordinal);                                                                                                int guild_exp = reader.GetInt32(guild_exp_Ordinal);                                                                                                int president = reader.GetInt32(president_Ordinal);                                                                                                int vp = reader.GetInt32(vp_Ordinal);                                                                                                int total_num = reader.GetInt32(total_num_Ordinal);                                                                                                int donate_num = reader.GetInt32(donate_num_Ordinal);                                                                                                int donate_name1 = reader.GetInt32(donate_name1_Ordinal);                                                                                                int donate_item1 = reader.GetInt32(donate_item1_Ordinal);                                                                                                int donate_use1 = reader.GetInt32(donate_use1_Ordinal);                                                                                                int donate_get1 = reader.GetInt32(donate_get1_Ordinal);                                                                                                int donate_name2 = reader.GetInt32(donate_name2_Ordinal);                                                                                                int donate_item2 = reader.GetInt32(donate_item2_Ordinal);                                                                                                int donate_use2 = reader.GetInt32(donate_use2_Ordinal);                                                                                                int donate_get2 = reader.GetInt32(donate_get2_Ordinal);                                                                                                int donate_name3 = reader.GetInt32(donate_name3_Ordinal);                                                                                                int donate_item3 = reader.GetInt32(donate_item3_Ordinal);                                                                                                int donate_use3 = reader.GetInt32(donate_use3_Ordinal);                                                                                                int donate_get3 = reader.GetInt32(donate_get3_Ordinal);                                                                                                guild_info_data t = new guild_info_data(guild_lv,create_lv,item_id,create_use,join_lv,guild_exp,president,vp,total_num,donate_num,donate_name1,donate_item1,donate_use1,donate_get1,donate_name2,donate_item2,donate_use2,donate_get2,donate_name3,donate_item3,donate_use3,donate_get3);
                // SortedList.Add throws ArgumentException on a second row with the same guild_lv.
                // The load then stops with the rows read so far left in dataMap and dataList.
                // dataMap keeps its keys sorted, so it enumerates by level, while dataList keeps
                // the reader's row order.
                dataMap.Add(guild_lv, t);
                // The same object goes into both collections, so a change made through one is seen
                // through the other.
                dataList.Add(t);
            }
            // The connection is closed after the loop, as in readData.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        // 剔除表中数据
        public static void UnLoadAllData()
        {
            // Clears both collections together so that lookups never find a row in one and not the
            // other. Afterwards GetDataCount returns 0, GetDataById returns null, and the filter
            // methods return null.
            dataMap.Clear();
            dataList.Clear();
        }

        // 从列表中取一部分数据并返回
        private static List<guild_info_data> GetListByIndex(List<guild_info_data> list, int star, int count)
        {
            // Passes on the null that an empty cache produces in GetDataByQuery.
            if (null == list)
            {
                return null;
            }
            // The page is a new list holding references to the same row objects.
            List<guild_info_data> queryList = new List<guild_info_data>();
            // star is 1-based, so j begins at star - 1. Example: on a 5-row list, star 3 with
            // count 2 yields indices 2 and 3; star 4 with count 10 yields indices 3 and 4, then
            // reaches the end. A count of 0 or less gives an empty list. star must be at least 1,
            // since index -1 would throw ArgumentOutOfRangeException.
            for (int i = 0, j = star - 1 ; i < count; i++, j++)
            {
                // Running past the end returns the rows gathered so far instead of throwing.
                if(list.Count <= j)
                {
                    return queryList;
                }
                queryList.Add(list[j]);
            }
            return queryList;
        }

        // 升序排列
        private static int AscSort(guild_info_data one, guild_info_data two)
        {
            // Comparison for List.Sort based on the field held in sortField. A negative result
            // puts one before two, so the list comes out in ascending order of that field.
            if(null == sortField)
            {
                return 1;
            }
            // Only one's value is converted. two's value is passed boxed to CompareTo, which
            // accepts a boxed value of the same type.
            object val = sortField.GetValue(one);
            // The branch follows the declared type of the field; every field of guild_info_data is
            // an int, so the int branch is the one taken.
            if(sortField.FieldType == typeof(string))
            {
                return val.ToString().CompareTo(sortField.GetValue(two));
            }
            else if(sortField.FieldType == typeof(float))
            {
                return Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
            }
            else if(sortField.FieldType == typeof(int))
            {
                // Example: sorting by guild_lv with one at 3 and two at 5 gives a negative result,
                // so level 3 is placed before level 5.
                return Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }

        // 降序排列
        private static int DescSort(guild_info_data one, guild_info_data two)
        {
            // Uses the same sortField as AscSort and must likewise be used only after sortField
            // has been assigned.
            if (null == sortField)
            {
                return 1;
            }
            // val stays 0 when the field type is none of string, float or int, so such pairs
            // compare as equal.
            int val = 0;
            // Reads one's value the same way AscSort does, so only the sign handling below
            // differs.
            object obj = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                val = obj.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                val = Convert.ToSingle(obj).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                val = Convert.ToInt32(obj).CompareTo(sortField.GetValue(two));
            }
            // Inverts the ascending result so that larger values come first. Example: one at 3 and
            // two at 5 gives val below 0, which returns 1, so level 5 goes before level 3.
            if(0 < val)
            {
                return -1;
            }
            if(0 > val)
            {
                return 1;
            }
            // Equal values return 0 and keep no guaranteed relative order.
            return 0;
        }

        // int类型的判断
        private static bool IntJudge(int value, string op, int parvalue)
        {
            // Starts false, so an operator that matches no branch rejects the value. For example,
            // "==" or "LIKE" makes every row fail that condition.
            bool flag = false;
            // Operators are compared as exact strings; surrounding spaces such as " = " also fall
            // through to false.
            if ("=" == op)
            {
                flag = value == parvalue;
            }
            else if (">" == op)
            {
                flag = value > parvalue;
            }
            else if (">=" == op)
            {
                flag = value >= parvalue;
            }
            else if ("<" == op)
            {
                flag = value < parvalue;
            }
            else if ("<=" == op)
            {
                flag = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                // Both spellings of not-equal are accepted.
                flag = value != parvalue;
            }
            // The result is ANDed into the caller's flag, so a single false excludes the row.
            return flag;
        }

        // float类型的判断
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            // Float comparison using the same operator set as IntJudge.
            bool flag = false;
            if ("=" == op)
            {
                // float.Epsilon is the smallest positive float, so an absolute difference below it
                // can only be 0. This test is therefore exact equality, and any two values that
                // differ at all count as unequal.
                flag = Math.Abs(value - parvalue) < float.Epsilon;
            }
            else if (">" == op)
            {
                flag = value > parvalue;
            }
            else if (">=" == op)
            {
                flag = value >= parvalue;
            }
            else if ("<" == op)
            {
                flag = value < parvalue;
            }
            else if ("<=" == op)
            {
                flag = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                // Likewise, any nonzero difference counts as not equal, and an unknown operator
                // still returns false.
                flag = Math.Abs(value - parvalue) > float.Epsilon;
            }
            return flag;
        }

        // string类型的判断
        private static bool StringJudge(string value, string op, string parvalue)
        {
            // Strings support only equality and inequality. An ordering operator such as ">"
            // returns false.
            bool flag = false;
            if ("=" == op)
            {
                // == on strings compares contents ordinally, so letter case matters.
                flag = value == parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                flag = value != parvalue;
            }
            // Returns false for any operator other than "=", "<>" or "!=".
            return flag;
        }
	}
}
