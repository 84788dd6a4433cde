/*
 * Holds an in-memory copy of the building_level_info table and answers lookups against it.
 * LoadAllData clears and refills two static collections: dataMap, keyed by id, and dataList, in
 * read order, with the same object for each id in both. Filtering queries scan dataList with
 * parallel col, op and value arrays whose conditions are joined by AND, and they return null while
 * dataList is empty. Ordering on one column sorts the filtered list in memory through the shared
 * sortField; ordering on several columns goes to the database through readData, which also adds
 * unseen rows to the cache. Paging overloads cut the finished result afterwards.
 */
namespace ZensaRix.Db {
		using System.Collections.Generic;
		using System.Reflection;
		using Mono.Data.Sqlite;
		using System;

		public class building_level_info {
				private const string tableName = "building_level_info";
                /// <summary>
                /// Sorted by id, ascending. GetDataById reads only this map, so rows that readData
                /// merges in can be found there as soon as they are added.
                /// </summary>
                public static SortedList<int, building_level_info_data> dataMap = new SortedList<int, building_level_info_data>();
                /// <summary>
                /// Cached rows in the order they were read. Every scanning query walks this list,
                /// so matches come back in load order, not sorted by id.
                /// </summary>
                public static List<building_level_info_data> dataList = new List<building_level_info_data>();

                /// <summary>
                /// Set by the single-column ordered GetDataByQuery just before sorting, and read by
                /// AscSort and DescSort. Because it is static, every call on this class shares it,
                /// and it keeps the last column chosen.
                /// </summary>
                private static FieldInfo sortField = null;

                /// <summary>
                /// One row of the table, with one public field per column. The field names equal
                /// the column names, which lets GetField find the sort column from the order text.
                /// </summary>
                public class building_level_info_data{
                                                            public int id ;
                public int level ;
                public int kind ;
                public string update_avatar ;
                public int attack ;
                public int health ;
                public int defense ;
                public int lvup_gold ;
                public int lvup_exp ;
                public int lvup_limitation ;
                
                                                     /// <summary>
                                                     /// Leaves all fields at their defaults: 0 for the
                                                     /// numbers and null for update_avatar.
                                                     /// </summary>
                                                     public building_level_info_data() {
                }



				/// <summary>
				/// The argument order matches the order in which readData and LoadAllData read the
				/// columns.
				/// </summary>
				public building_level_info_data(int id,int level,int kind,string update_avatar,int attack,int health,int defense,int lvup_gold,int lvup_exp,int lvup_limitation)
				{
                                                            this.id=id ;
                this.level=level ;
                this.kind=kind ;
                this.update_avatar=update_avatar ;
                this.attack=attack ;
                this.health=health ;
                this.defense=defense ;
                this.lvup_gold=lvup_gold ;
                this.lvup_exp=lvup_exp ;
                this.lvup_limitation=lvup_limitation ;
                
                }
			}
                /// <summary>
                /// Counts cached rows, including any that readData has added, without touching the
                /// database.
                /// </summary>
                public static int GetDataCount() {
            return dataList.Count;
        }
        
        /// <summary>
        /// Gives 0 both when nothing matches and when the cache is empty, because GetDataByQuery
        /// returns null in the second case.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value) {
            List<building_level_info_data> resultList = GetDataByQuery(col, op, value);
            if (null == resultList) {
                return 0;
            }
            return resultList.Count;
        }
        
        /// <summary>
        /// An id that is not cached gives null rather than throwing, as dataMap's indexer would for
        /// a missing key.
        /// </summary>
        public static building_level_info_data GetDataById(int id) {
            if (!dataMap.ContainsKey(id)) {
                return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Reads rows from a query result and merges them into the cache as well as returning them.
        /// A row whose id is already cached is returned in the list but does not replace the cached
        /// object. Because Contains compares references, dataList is checked for the cached
        /// object, so repeated queries do not grow it.
        /// </summary>
        private static List<building_level_info_data> readData(SqliteDataReader reader) {
            List<building_level_info_data> list = new List<building_level_info_data>();
                    // Each column's position is looked up once by name, so the loop below does not
                    // depend on the column order in the result set.
                    int id = reader.GetOrdinal("id");
                     int level = reader.GetOrdinal("level");
                     int kind = reader.GetOrdinal("kind");
                     int update_avatar = reader.GetOrdinal("update_avatar");
                     int attack = reader.GetOrdinal("attack");
                     int health = reader.GetOrdinal("health");
                     int defense = reader.GetOrdinal("defense");
                     int lvup_gold = reader.GetOrdinal("lvup_gold");
                     int lvup_exp = reader.GetOrdinal("lvup_exp");
                     int lvup_limitation = reader.GetOrdinal("lvup_limitation");
                                        while (reader.Read()) {
                        int tempid = reader.GetInt32(id);
                      int templevel = reader.GetInt32(level);
                      int tempkind = reader.GetInt32(kind);
                      // update_avatar is the one text column and is read with GetString; the
                      // others are read as 32-bit integers.
                      string tempupdate_avatar = reader.GetString(update_avatar);
                      int tempattack = reader.GetInt32(attack);
                      int temphealth = reader.GetInt32(health);
                      int tempdefense = reader.GetInt32(defense);
                      int templvup_gold = reader.GetInt32(lvup_gold);
                      int templvup_exp = reader.GetInt32(lvup_exp);
                      int templvup_limitation = reader.GetInt32(lvup_limitation);
                                            building_level_info_data data = new building_level_info_data(tempid,templevel,tempkind,tempupdate_avatar,tempattack,temphealth,tempdefense,templvup_gold,templvup_exp,templvup_limitation);
                        if(!dataMap.ContainsKey(tempid)) {
                            dataMap.Add(tempid, data);
                        }
                        if(!dataList.Contains(dataMap[tempid])) {
                            dataList.Add(dataMap[tempid]);
                        }
                        // The returned list gets this newly built object. For an id already
                        // cached, the caller therefore holds a different instance from the one in
                        // dataMap and dataList.
                        list.Add(data);
                    }
                    // The shared connection is closed after the last row, as LoadAllData also
                    // does.
                    DataBaseMgr.GetInstance().staticDBA.Close();
                    return list;
        }

        /// <summary>
        /// Filters the same way as GetDataByQuery but returns at the first match in dataList order.
        /// With rows of id 3, 1 and 2 loaded in that order and col {"id"}, op {"&gt;"}, value
        /// {"0"}, it returns the row with id 3. Null means either no match or an empty cache.
        /// </summary>
        public static building_level_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
            if (null == dataList || 0 >= dataList.Count) {
                return null;
            }
            // int.TryParse leaves 0 when the text is not a whole number, so a value such as "abc"
            // or "2.5" is compared as 0 by every integer column.
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, n = value.Length; i < n; i++) {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            bool judge = true;
            for (int i = 0, n = dataList.Count; i < n; i++) {
                judge = true;
                // Conditions are joined by AND: judge turns false at the first failing one and the
                // inner loop stops. j indexes col, op and value alike, so op and value need at
                // least as many entries as col.
                for (int j = 0; j < col.Length; j++) {
                    string temp = col[j];
                    // A column name that matches no branch leaves judge as it was, so that
                    // condition passes every row.
                    if ("id" == temp) {
                        judge = judge && IntJudge(dataList[i].id, op[j], intValue[j]);
                    } else if ("level" == temp) {
                        judge = judge && IntJudge(dataList[i].level, op[j], intValue[j]);
                    } else if ("kind" == temp) {
                        judge = judge && IntJudge(dataList[i].kind, op[j], intValue[j]);
                    } else if ("update_avatar" == temp) {
                        // Text is compared against the value as given, not against the parsed
                        // number.
                        judge = judge && StringJudge(dataList[i].update_avatar, op[j], value[j]);
                    } else if ("attack" == temp) {
                        judge = judge && IntJudge(dataList[i].attack, op[j], intValue[j]);
                    } else if ("health" == temp) {
                        judge = judge && IntJudge(dataList[i].health, op[j], intValue[j]);
                    } else if ("defense" == temp) {
                        judge = judge && IntJudge(dataList[i].defense, op[j], intValue[j]);
                    } else if ("lvup_gold" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_gold, op[j], intValue[j]);
                    } else if ("lvup_exp" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_exp, op[j], intValue[j]);
                    } else if ("lvup_limitation" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_limitation, op[j], intValue[j]);
                    }

                    if (!judge) {
                        break;
                    }
                }
                if (judge) {
                    return dataList[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Null means the cache is empty. A loaded cache with no match gives an empty list, and an
        /// empty col array returns every cached row in dataList order.
        /// </summary>
        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
            if (null == dataList || 0 >= dataList.Count) {
                return null;
            }
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, n = value.Length; i < n; i++) {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            List<building_level_info_data> tempList = new List<building_level_info_data>();
            bool judge = true;
            for (int i = 0, n = dataList.Count; i < n; i++) {
                judge = true;
                for (int j = 0; j < col.Length; j++) {
                    string temp = col[j];
                    if ("id" == temp) {
                        judge = judge && IntJudge(dataList[i].id, op[j], intValue[j]);
                    } else if ("level" == temp) {
                        judge = judge && IntJudge(dataList[i].level, op[j], intValue[j]);
                    } else if ("kind" == temp) {
                        judge = judge && IntJudge(dataList[i].kind, op[j], intValue[j]);
                    } else if ("update_avatar" == temp) {
                        judge = judge && StringJudge(dataList[i].update_avatar, op[j], value[j]);
                    } else if ("attack" == temp) {
                        judge = judge && IntJudge(dataList[i].attack, op[j], intValue[j]);
                    } else if ("health" == temp) {
                        judge = judge && IntJudge(dataList[i].health, op[j], intValue[j]);
                    } else if ("defense" == temp) {
                        judge = judge && IntJudge(dataList[i].defense, op[j], intValue[j]);
                    } else if ("lvup_gold" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_gold, op[j], intValue[j]);
                    } else if ("lvup_exp" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_exp, op[j], intValue[j]);
                    } else if ("lvup_limitation" == temp) {
                        judge = judge && IntJudge(dataList[i].lvup_limitation, op[j], intValue[j]);
                    }

                    if (!judge) {
                        break;
                    }
                }
                if (judge) {
                    tempList.Add(dataList[i]);
                }
            }
             return tempList;

        }

        /// <summary>
        /// With more than one order column, SelectWhere builds the whole query and readData reads
        /// it, so this path works even on an empty cache and merges its rows into the cache. With
        /// one order column, the cache is filtered and sorted in memory.
        /// </summary>
        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
            if (orderItem.Length > 1) {
                    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
                    return readData(reader);
            } else {
            List<building_level_info_data> tempList = GetDataByQuery(col, op, value);
            if (null == tempList) {
                return null;
            }
            string orderItemStr = orderItem[0];
            string orderOpStr = orderOp[0];

            // GetField finds a public field by its exact, case-sensitive name. A name not declared
            // on building_level_info_data gives null, and then AscSort and DescSort return 1
            // without comparing.
            sortField = typeof(building_level_info_data).GetField(orderItemStr);
            // ToUpper makes "asc" and "Asc" sort ascending too; any other text, "DESC" included,
            // sorts descending.
            if ("ASC" == orderOpStr.ToUpper()) {
                tempList.Sort(AscSort);
            } else {
                tempList.Sort(DescSort);
            }
            return tempList;
            }
        }

        /// <summary>
        /// start counts from 1, so start 1 with count 10 yields the first ten matches;
        /// GetListByIndex does the cutting.
        /// </summary>
        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
            List<building_level_info_data> tempList = GetDataByQuery(col, op, value);
            return GetListByIndex(tempList, start, count);
        }

        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
            List<building_level_info_data> tempList = GetDataByQuery(col, op, value, orderItem, orderOp);
            return GetListByIndex(tempList, start, count);
        }

        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value);
        }

        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }

        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, start, count);
        }

        public static List<building_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>
        /// UnLoadAllData runs first, so a reload also drops rows that readData had added.
        /// dataMap.Add throws when the table holds an id twice, and the rows read before that point
        /// stay in the cache.
        /// </summary>
        public static void LoadAllData() {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
                    int id = reader.GetOrdinal("id");
                     int level = reader.GetOrdinal("level");
                     int kind = reader.GetOrdinal("kind");
                     int update_avatar = reader.GetOrdinal("update_avatar");
                     int attack = reader.GetOrdinal("attack");
                     int health = reader.GetOrdinal("health");
                     int defense = reader.GetOrdinal("defense");
                     int lvup_gold = reader.GetOrdinal("lvup_gold");
                     int lvup_exp = reader.GetOrdinal("lvup_exp");
                     int lvup_limitation = reader.GetOrdinal("lvup_limitation");
                                        while (reader.Read()) {
                        int tempid = reader.GetInt32(id);
                      int templevel = reader.GetInt32(level);
                      int tempkind = reader.GetInt32(kind);
                      string tempupdate_avatar = reader.GetString(update_avatar);
                      int tempattack = reader.GetInt32(attack);
                      int temphealth = reader.GetInt32(health);
                      int tempdefense = reader.GetInt32(defense);
                      int templvup_gold = reader.GetInt32(lvup_gold);
                      int templvup_exp = reader.GetInt32(lvup_exp);
                      int templvup_limitation = reader.GetInt32(lvup_limitation);
                                            building_level_info_data data = new building_level_info_data(tempid,templevel,tempkind,tempupdate_avatar,tempattack,temphealth,tempdefense,templvup_gold,templvup_exp,templvup_limitation);
                        dataMap.Add(tempid, data);
                        dataList.Add(data);
                    }
                    DataBaseMgr.GetInstance().staticDBA.Close();
        }
        
        /// <summary>
        /// Clears both collections together so they keep holding the same rows; sortField is not
        /// reset.
        /// </summary>
        public static void UnLoadAllData() {
            dataMap.Clear();
            dataList.Clear();
        }

        /// <summary>
        /// star counts from 1 because n starts at star - 1, so star 3 with count 2 on a five-item
        /// list takes indices 2 and 3. Reaching the end stops early: star 5 with count 4 on that
        /// list returns only index 4. A null list, as from an empty cache, stays null.
        /// </summary>
        private static List<building_level_info_data> GetListByIndex(List<building_level_info_data> list, int star, int count) {
            if (null == list) {
                return null;
            }
            List<building_level_info_data> tempList = new List<building_level_info_data>();
            for (int i = 0, n = star - 1; i < count; i++, n++) {
                if (list.Count <= n) {
                    return tempList;
                }
                tempList.Add(list[n]);
            }
            return tempList;
        }
        
        /// <summary>
        /// Compares two rows on sortField. Strings use string.CompareTo; int and float fields
        /// convert the first value and compare it with the boxed second. For example, level 2
        /// against level 5 gives a negative number, so 2 sorts first.
        /// </summary>
        private static int AscSort(building_level_info_data one, building_level_info_data two) {
            if (null == sortField) {
                return 1;
            }
            object oneObj = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string)) {
                return oneObj.ToString().CompareTo(sortField.GetValue(two));
            } else if (sortField.FieldType == typeof(float)) {
                return Convert.ToSingle(oneObj).CompareTo(sortField.GetValue(two));
            } else if (sortField.FieldType == typeof(int)) {
                return Convert.ToInt32(oneObj).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }

        /// <summary>
        /// Runs the same comparison as AscSort and flips its sign, so level 2 against level 5 gives
        /// 1 and 5 sorts first; equal values give 0.
        /// </summary>
        private static int DescSort(building_level_info_data one, building_level_info_data two) {
            if (null == sortField) {
                return 1;
            }
            int result = 0;
            object oneObj = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string)) {
                result = oneObj.ToString().CompareTo(sortField.GetValue(two));
            } else if (sortField.FieldType == typeof(float)) {
                result = Convert.ToSingle(oneObj).CompareTo(sortField.GetValue(two));
            } else if (sortField.FieldType == typeof(int)) {
                result = Convert.ToInt32(oneObj).CompareTo(sortField.GetValue(two));
            }

            if (result > 0) {
                return -1;
            } else if (result < 0) {
                return 1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// The row's value is the left side: value 3, op "&gt;", parvalue 2 is true. "&lt;&gt;" and
        /// "!=" both mean not equal. Any op outside these six strings gives false, so the row
        /// fails.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue) {
            bool judge = false;
            if ("=" == op) {
                judge = value == parvalue;
            } else if (">" == op) {
                judge = value > parvalue;
            } else if (">=" == op) {
                judge = value >= parvalue;
            } else if ("<" == op) {
                judge = value < parvalue;
            } else if ("<=" == op) {
                judge = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                judge = value != parvalue;
            }
            return judge;
        }

        private static bool FloatJudge(float value, string op, float parvalue) {
            bool judge = false;
            if ("=" == op) {
                judge = Math.Abs(value - parvalue) < float.Epsilon;
            } else if (">" == op) {
                judge = value > parvalue;
            } else if (">=" == op) {
                judge = value >= parvalue;
            } else if ("<" == op) {
                judge = value < parvalue;
            } else if ("<=" == op) {
                judge = value <= parvalue;
            } else if ("<>" == op || "!=" == op) {
                judge = Math.Abs(value - parvalue) > float.Epsilon;
            }
            return judge;
        }

        /// <summary>
        /// Text supports only equality and inequality; "&lt;", "&gt;" and the other operators give
        /// false. == on strings is ordinal and case-sensitive.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue) {
            bool judge = false;
            if ("=" == op) {
                judge = value == parvalue;
            } else if ("<>" == op || "!=" == op) {
                judge = value != parvalue;
            }
            return judge;
        }
	}
}
