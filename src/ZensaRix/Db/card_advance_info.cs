/*
 * Mirrors the card_advance_info table in memory and serves filtered, ordered and paged lookups
 * from it. LoadAllData empties and refills dataMap, keyed by id, and dataList, in read order,
 * putting the same object for each id into both. The filtering methods walk dataList and test each
 * row against parallel col, op and value arrays, all of which must hold for a match; they give
 * null while dataList is empty. A single order column is applied by sorting in memory through the
 * static sortField, while several order columns send the query to the database via readData, which
 * also merges new rows into the cache. Paging is applied to the finished list.
 */
namespace ZensaRix.Db {
		using System.Collections.Generic;
		using System.Reflection;
		using Mono.Data.Sqlite;
		using System;

		public class card_advance_info {
				private const string tableName = "card_advance_info";
                /// <summary>
                /// Keyed by id in ascending order. GetDataById looks rows up here, and each entry
                /// is the same object that dataList holds for that id.
                /// </summary>
                public static SortedList<int, card_advance_info_data> dataMap = new SortedList<int, card_advance_info_data>();
                /// <summary>
                /// Rows in the order they were loaded or merged. The filtering methods scan this
                /// list, so their results keep that order unless a sort is asked for.
                /// </summary>
                public static List<card_advance_info_data> dataList = new List<card_advance_info_data>();

                /// <summary>
                /// Static, so it is shared by every ordered query on this class. It is written
                /// right before an in-memory sort and stays set to the last column used.
                /// </summary>
                private static FieldInfo sortField = null;

                /// <summary>
                /// One table row. Every column, id and gold included, is a public int whose name
                /// equals the column name, which is what GetField depends on when sorting.
                /// </summary>
                public class card_advance_info_data{
                                                            public int id ;
                public int card_id ;
                public int quality ;
                public int grade ;
                /// <summary>
                /// item1 to item5 and num1 to num5 are five separate pairs of integer columns; each
                /// is read, stored and filtered on its own.
                /// </summary>
                public int item1 ;
                public int num1 ;
                public int item2 ;
                public int num2 ;
                public int item3 ;
                public int num3 ;
                public int item4 ;
                public int num4 ;
                public int item5 ;
                public int num5 ;
                public int gold ;
                
                                                     /// <summary>
                                                     /// Leaves every field at 0.
                                                     /// </summary>
                                                     public card_advance_info_data() {
                }



				/// <summary>
				/// Parameters follow the column order used when reading rows, from id through gold.
				/// </summary>
				public card_advance_info_data(int id,int card_id,int quality,int grade,int item1,int num1,int item2,int num2,int item3,int num3,int item4,int num4,int item5,int num5,int gold)
				{
                                                            this.id=id ;
                this.card_id=card_id ;
                this.quality=quality ;
                this.grade=grade ;
                this.item1=item1 ;
                this.num1=num1 ;
                this.item2=item2 ;
                this.num2=num2 ;
                this.item3=item3 ;
                this.num3=num3 ;
                this.item4=item4 ;
                this.num4=num4 ;
                this.item5=item5 ;
                this.num5=num5 ;
                this.gold=gold ;
                
                }
			}
                /// <summary>
                /// Counts what is cached, including rows merged by readData; no database access.
                /// </summary>
                public static int GetDataCount() {
            return dataList.Count;
        }
        
        /// <summary>
        /// A null result from an empty cache is reported as 0, the same as no match.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value) {
            List<card_advance_info_data> resultList = GetDataByQuery(col, op, value);
            if (null == resultList) {
                return 0;
            }
            return resultList.Count;
        }
        
        /// <summary>
        /// ContainsKey guards the indexer, which throws for a missing key, so an absent id gives
        /// null.
        /// </summary>
        public static card_advance_info_data GetDataById(int id) {
            if (!dataMap.ContainsKey(id)) {
                return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Turns query rows into objects, merges them into the cache and returns them. A cached id
        /// keeps its existing object in dataMap. dataList.Contains compares references, so it is
        /// given that cached object, and repeated SQL-side queries do not enlarge dataList.
        /// </summary>
        private static List<card_advance_info_data> readData(SqliteDataReader reader) {
            List<card_advance_info_data> list = new List<card_advance_info_data>();
                    // Column positions are found by name once before the loop, so the result set
                    // may list its columns in any order.
                    int id = reader.GetOrdinal("id");
                     int card_id = reader.GetOrdinal("card_id");
                     int quality = reader.GetOrdinal("quality");
                     int grade = reader.GetOrdinal("grade");
                     int item1 = reader.GetOrdinal("item1");
                     int num1 = reader.GetOrdinal("num1");
                     int item2 = reader.GetOrdinal("item2");
                     int num2 = reader.GetOrdinal("num2");
                     int item3 = reader.GetOrdinal("item3");
                     int num3 = reader.GetOrdinal("num3");
                     int item4 = reader.GetOrdinal("item4");
                     int num4 = reader.GetOrdinal("num4");
                     int item5 = reader.GetOrdinal("item5");
                     int num5 = reader.GetOrdinal("num5");
                     int gold = reader.GetOrdinal("gold");
                                        // Every column here is read as a 32-bit integer; this
                                        // table has no text column.
                                        while (reader.Read()) {
                        int tempid = reader.GetInt32(id);
                      int tempcard_id = reader.GetInt32(card_id);
                      int tempquality = reader.GetInt32(quality);
                      int tempgrade = reader.GetInt32(grade);
                      int tempitem1 = reader.GetInt32(item1);
                      int tempnum1 = reader.GetInt32(num1);
                      int tempitem2 = reader.GetInt32(item2);
                      int tempnum2 = reader.GetInt32(num2);
                      int tempitem3 = reader.GetInt32(item3);
                      int tempnum3 = reader.GetInt32(num3);
                      int tempitem4 = reader.GetInt32(item4);
                      int tempnum4 = reader.GetInt32(num4);
                      int tempitem5 = reader.GetInt32(item5);
                      int tempnum5 = reader.GetInt32(num5);
                      int tempgold = reader.GetInt32(gold);
                                            card_advance_info_data data = new card_advance_info_data(tempid,tempcard_id,tempquality,tempgrade,tempitem1,tempnum1,tempitem2,tempnum2,tempitem3,tempnum3,tempitem4,tempnum4,tempitem5,tempnum5,tempgold);
                        if(!dataMap.ContainsKey(tempid)) {
                            dataMap.Add(tempid, data);
                        }
                        if(!dataList.Contains(dataMap[tempid])) {
                            dataList.Add(dataMap[tempid]);
                        }
                        // The caller receives the object built from this row even when dataMap
                        // already held another object for the id, so the two may differ in content
                        // as well as identity.
                        list.Add(data);
                    }
                    // Closes the shared connection once the reader is exhausted, matching
                    // LoadAllData.
                    DataBaseMgr.GetInstance().staticDBA.Close();
                    return list;
        }

        /// <summary>
        /// Returns the first row in dataList order that passes every condition. If rows with id 7
        /// and then id 4 are loaded and both have card_id 101, col {"card_id"}, op {"="}, value
        /// {"101"} returns the row with id 7. Null covers both no match and an empty cache.
        /// </summary>
        public static card_advance_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
            if (null == dataList || 0 >= dataList.Count) {
                return null;
            }
            // Each value is parsed once before the scan. When parsing fails, int.TryParse stores
            // 0, so the value "x" behaves like "0".
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, n = value.Length; i < n; i++) {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            bool judge = true;
            for (int i = 0, n = dataList.Count; i < n; i++) {
                judge = true;
                // All conditions must hold. With col {"card_id", "grade"}, op {"=", ">="} and
                // value {"101", "2"}, a row with card_id 101 and grade 1 passes the first test,
                // fails the second and is skipped. op and value are indexed by the same j as col,
                // so they need at least col.Length entries.
                for (int j = 0; j < col.Length; j++) {
                    string temp = col[j];
                    // Names must match exactly, so "Gold" with a capital letter hits no branch and
                    // leaves judge unchanged, letting every row through that condition.
                    if ("id" == temp) {
                        judge = judge && IntJudge(dataList[i].id, op[j], intValue[j]);
                    } else if ("card_id" == temp) {
                        judge = judge && IntJudge(dataList[i].card_id, op[j], intValue[j]);
                    } else if ("quality" == temp) {
                        judge = judge && IntJudge(dataList[i].quality, op[j], intValue[j]);
                    } else if ("grade" == temp) {
                        judge = judge && IntJudge(dataList[i].grade, op[j], intValue[j]);
                    } else if ("item1" == temp) {
                        judge = judge && IntJudge(dataList[i].item1, op[j], intValue[j]);
                    } else if ("num1" == temp) {
                        judge = judge && IntJudge(dataList[i].num1, op[j], intValue[j]);
                    } else if ("item2" == temp) {
                        judge = judge && IntJudge(dataList[i].item2, op[j], intValue[j]);
                    } else if ("num2" == temp) {
                        judge = judge && IntJudge(dataList[i].num2, op[j], intValue[j]);
                    } else if ("item3" == temp) {
                        judge = judge && IntJudge(dataList[i].item3, op[j], intValue[j]);
                    } else if ("num3" == temp) {
                        judge = judge && IntJudge(dataList[i].num3, op[j], intValue[j]);
                    } else if ("item4" == temp) {
                        judge = judge && IntJudge(dataList[i].item4, op[j], intValue[j]);
                    } else if ("num4" == temp) {
                        judge = judge && IntJudge(dataList[i].num4, op[j], intValue[j]);
                    } else if ("item5" == temp) {
                        judge = judge && IntJudge(dataList[i].item5, op[j], intValue[j]);
                    } else if ("num5" == temp) {
                        judge = judge && IntJudge(dataList[i].num5, op[j], intValue[j]);
                    } else if ("gold" == temp) {
                        judge = judge && IntJudge(dataList[i].gold, op[j], intValue[j]);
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
        /// Scans the whole of dataList and keeps each row that passes every condition. The result
        /// is null when the cache is empty, and an empty list when rows are cached but none match.
        /// With no conditions, every cached row is returned.
        /// </summary>
        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
            if (null == dataList || 0 >= dataList.Count) {
                return null;
            }
            float[] floatValue = new float[value.Length];
            int[] intValue = new int[value.Length];
            for (int i = 0, n = value.Length; i < n; i++) {
                float.TryParse(value[i], out floatValue[i]);
                int.TryParse(value[i], out intValue[i]);
            }
            List<card_advance_info_data> tempList = new List<card_advance_info_data>();
            bool judge = true;
            for (int i = 0, n = dataList.Count; i < n; i++) {
                judge = true;
                for (int j = 0; j < col.Length; j++) {
                    string temp = col[j];
                    if ("id" == temp) {
                        judge = judge && IntJudge(dataList[i].id, op[j], intValue[j]);
                    } else if ("card_id" == temp) {
                        judge = judge && IntJudge(dataList[i].card_id, op[j], intValue[j]);
                    } else if ("quality" == temp) {
                        judge = judge && IntJudge(dataList[i].quality, op[j], intValue[j]);
                    } else if ("grade" == temp) {
                        judge = judge && IntJudge(dataList[i].grade, op[j], intValue[j]);
                    } else if ("item1" == temp) {
                        judge = judge && IntJudge(dataList[i].item1, op[j], intValue[j]);
                    } else if ("num1" == temp) {
                        judge = judge && IntJudge(dataList[i].num1, op[j], intValue[j]);
                    } else if ("item2" == temp) {
                        judge = judge && IntJudge(dataList[i].item2, op[j], intValue[j]);
                    } else if ("num2" == temp) {
                        judge = judge && IntJudge(dataList[i].num2, op[j], intValue[j]);
                    } else if ("item3" == temp) {
                        judge = judge && IntJudge(dataList[i].item3, op[j], intValue[j]);
                    } else if ("num3" == temp) {
                        judge = judge && IntJudge(dataList[i].num3, op[j], intValue[j]);
                    } else if ("item4" == temp) {
                        judge = judge && IntJudge(dataList[i].item4, op[j], intValue[j]);
                    } else if ("num4" == temp) {
                        judge = judge && IntJudge(dataList[i].num4, op[j], intValue[j]);
                    } else if ("item5" == temp) {
                        judge = judge && IntJudge(dataList[i].item5, op[j], intValue[j]);
                    } else if ("num5" == temp) {
                        judge = judge && IntJudge(dataList[i].num5, op[j], intValue[j]);
                    } else if ("gold" == temp) {
                        judge = judge && IntJudge(dataList[i].gold, op[j], intValue[j]);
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
        /// More than one order column sends the query to the database through SelectWhere and
        /// readData, so this path does not need a loaded cache and adds its rows to it. One order
        /// column filters the cache and then sorts in memory.
        /// </summary>
        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
            if (orderItem.Length > 1) {
                    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
                    return readData(reader);
            } else {
            List<card_advance_info_data> tempList = GetDataByQuery(col, op, value);
            if (null == tempList) {
                return null;
            }
            string orderItemStr = orderItem[0];
            string orderOpStr = orderOp[0];

            // orderItem {"gold"} sorts on the gold field. A name that is not a public field of
            // card_advance_info_data gives null, and the comparers then return 1 without looking
            // at the rows.
            sortField = typeof(card_advance_info_data).GetField(orderItemStr);
            // The comparison is made on the upper-cased text, so "asc" also sorts ascending; every
            // other text, "DESC" included, sorts descending.
            if ("ASC" == orderOpStr.ToUpper()) {
                tempList.Sort(AscSort);
            } else {
                tempList.Sort(DescSort);
            }
            return tempList;
            }
        }

        /// <summary>
        /// Filters first, then pages; start is 1-based, so start 2 with count 3 returns matches two
        /// to four.
        /// </summary>
        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
            List<card_advance_info_data> tempList = GetDataByQuery(col, op, value);
            return GetListByIndex(tempList, start, count);
        }

        /// <summary>
        /// The ordering is applied before paging, so start 1 with count 5 after a descending sort
        /// on gold gives the five highest-gold matches.
        /// </summary>
        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
            List<card_advance_info_data> tempList = GetDataByQuery(col, op, value, orderItem, orderOp);
            return GetListByIndex(tempList, start, count);
        }

        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value);
        }

        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }

        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, start, count);
        }

        public static List<card_advance_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>
        /// The cache is cleared before reading, so rows merged earlier by readData are dropped. A
        /// repeated id in the table makes dataMap.Add throw, and the rows read before it stay
        /// cached.
        /// </summary>
        public static void LoadAllData() {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
                    int id = reader.GetOrdinal("id");
                     int card_id = reader.GetOrdinal("card_id");
                     int quality = reader.GetOrdinal("quality");
                     int grade = reader.GetOrdinal("grade");
                     int item1 = reader.GetOrdinal("item1");
                     int num1 = reader.GetOrdinal("num1");
                     int item2 = reader.GetOrdinal("item2");
                     int num2 = reader.GetOrdinal("num2");
                     int item3 = reader.GetOrdinal("item3");
                     int num3 = reader.GetOrdinal("num3");
                     int item4 = reader.GetOrdinal("item4");
                     int num4 = reader.GetOrdinal("num4");
                     int item5 = reader.GetOrdinal("item5");
                     int num5 = reader.GetOrdinal("num5");
                     int gold = reader.GetOrdinal("gold");
                                        while (reader.Read()) {
                        int tempid = reader.GetInt32(id);
                      int tempcard_id = reader.GetInt32(card_id);
                      int tempquality = reader.GetInt32(quality);
                      int tempgrade = reader.GetInt32(grade);
                      int tempitem1 = reader.GetInt32(item1);
                      int tempnum1 = reader.GetInt32(num1);
                      int tempitem2 = reader.GetInt32(item2);
                      int tempnum2 = reader.GetInt32(num2);
                      int tempitem3 = reader.GetInt32(item3);
                      int tempnum3 = reader.GetInt32(num3);
                      int tempitem4 = reader.GetInt32(item4);
                      int tempnum4 = reader.GetInt32(num4);
                      int tempitem5 = reader.GetInt32(item5);
                      int tempnum5 = reader.GetInt32(num5);
                      int tempgold = reader.GetInt32(gold);
                                            card_advance_info_data data = new card_advance_info_data(tempid,tempcard_id,tempquality,tempgrade,tempitem1,tempnum1,tempitem2,tempnum2,tempitem3,tempnum3,tempitem4,tempnum4,tempitem5,tempnum5,tempgold);
                        dataMap.Add(tempid, data);
                        dataList.Add(data);
                    }
                    DataBaseMgr.GetInstance().staticDBA.Close();
        }
        
        /// <summary>
        /// Both collections are cleared together so they keep describing the same rows; sortField
        /// keeps its value.
        /// </summary>
        public static void UnLoadAllData() {
            dataMap.Clear();
            dataList.Clear();
        }

        /// <summary>
        /// star counts from 1. For a four-item list, star 2 with count 2 takes indices 1 and 2, and
        /// star 4 with count 3 stops after index 3 and returns one item. A null list from an empty
        /// cache is returned as null.
        /// </summary>
        private static List<card_advance_info_data> GetListByIndex(List<card_advance_info_data> list, int star, int count) {
            if (null == list) {
                return null;
            }
            List<card_advance_info_data> tempList = new List<card_advance_info_data>();
            for (int i = 0, n = star - 1; i < count; i++, n++) {
                if (list.Count <= n) {
                    return tempList;
                }
                tempList.Add(list[n]);
            }
            return tempList;
        }
        
        /// <summary>
        /// Compares the sortField values of two rows. int and float fields are converted from the
        /// first row and compared with the second row's boxed value, so gold 200 against gold 500
        /// gives a negative number and 200 comes first.
        /// </summary>
        private static int AscSort(card_advance_info_data one, card_advance_info_data two) {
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
        /// Uses the same comparison as AscSort with its sign reversed: gold 200 against gold 500
        /// gives 1, so 500 comes first; equal gold gives 0.
        /// </summary>
        private static int DescSort(card_advance_info_data one, card_advance_info_data two) {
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
        /// The left side is the row's field and the right side is the parsed value, so value 5, op
        /// "&lt;=", parvalue 5 is true. "&lt;&gt;" and "!=" are both not-equal. An unknown op
        /// returns false, which fails the row.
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
