/*
 * Caches the rows of the skill_expend_info SQLite table in two static collections, a map keyed by
 * id and a list in load order, and answers lookups against them. LoadAllData clears both and
 * refills them from a full table read. GetDataById reads the map, while the filtering queries scan
 * the list and keep rows whose int columns pass every column/operator/value condition. An ordered
 * query with one sort column sorts the filtered list in memory through a reflected field kept in
 * shared static state; with more columns it runs in the database, and readData merges those rows
 * into the cache. Paging overloads slice the result from a 1-based start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using System.Reflection;

namespace ZensaRix.Db
{
    
    /// <summary>
    /// Static table accessor: all state lives in static fields, so every caller shares one cache,
    /// and LoadAllData must run before the in-memory queries find anything.
    /// </summary>
    public class skill_expend_info
    {
        
        /// <summary>
        /// Table name passed to the database helper for both the full read and the ordered SELECT.
        /// </summary>
        private const string tableName = "skill_expend_info";
        
        /// <summary>
        /// Lookup by primary key; being a SortedList, GetDataById finds an entry by binary search.
        /// </summary>
        public static System.Collections.Generic.SortedList<int, skill_expend_info_data> dataMap = new System.Collections.Generic.SortedList<int, skill_expend_info_data>();
        
        /// <summary>
        /// Holds the same row objects as dataMap, in the order they were read; every in-memory
        /// query scans this list, so its order decides which row GetFirstDataByQuery returns and
        /// the order of unsorted results.
        /// </summary>
        public static System.Collections.Generic.List<skill_expend_info_data> dataList = new System.Collections.Generic.List<skill_expend_info_data>();
        
        // 获取数据行数  
        public static int GetDataCount()
        {
            // Counts the cached rows, not the rows in the database table.
            return dataList.Count;
        }
        
        /// <summary>
        /// Gives 0 both when nothing is cached (the query returns null) and when no row matches.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            System.Collections.Generic.List<skill_expend_info_data> list = GetDataByQuery(col, op, value);
            if (null == list)
            {
                return 0;
            }
            return list.Count;
        }
        
        // 按键值获取数据  
        public static skill_expend_info_data GetDataById(int id)
        {
            // Missing ids give null instead of the KeyNotFoundException the indexer would throw.
            if (!skill_expend_info.dataMap.ContainsKey(id))
            {
                return null;
            }
            return skill_expend_info.dataMap[id];
        }
        
        /// <summary>
        /// Turns a reader from a database query into data objects, adds rows whose id is not yet
        /// cached to both collections, and returns the rows of this result.
        /// </summary>
        private static System.Collections.Generic.List<skill_expend_info_data> readData(SqliteDataReader reader)
        {
            System.Collections.Generic.List<skill_expend_info_data> list = new System.Collections.Generic.List<skill_expend_info_data>();
            // Column positions are looked up once by name so the loop reads each field by ordinal.
            int idOrdinal = reader.GetOrdinal("id");
            int skill_mainOrdinal = reader.GetOrdinal("skill_main");
            int skill_levelOrdinal = reader.GetOrdinal("skill_level");
            int expend_moneyOrdinal = reader.GetOrdinal("expend_money");
            int expend_numOrdinal = reader.GetOrdinal("expend_num");
            // The returned list holds the objects built here, so for an id that was already cached
            // the returned instance differs from the one stored in dataMap.
            while (reader.Read())
            {
                int id_71528 = reader.GetInt32(idOrdinal);
                int skill_main_71528 = reader.GetInt32(skill_mainOrdinal);
                int skill_level_71528 = reader.GetInt32(skill_levelOrdinal);
                int expend_money_71528 = reader.GetInt32(expend_moneyOrdinal);
                int expend_num_71528 = reader.GetInt32(expend_numOrdinal);
                skill_expend_info_data readData_skill_expend_info_data_= new skill_expend_info_data(id_71528, skill_main_71528, skill_level_71528, expend_money_71528, expend_num_71528);
                // An id already in the map keeps its existing object; the new copy is not stored.
                if (!skill_expend_info.dataMap.ContainsKey(id_71528))
                {
                    skill_expend_info.dataMap.Add(id_71528, readData_skill_expend_info_data_);
                }
                // Contains compares by reference because the data class does not override Equals,
                // so the check uses the row cached under this id. Repeated queries therefore do
                // not grow dataList with copies of the same id.
                if (!skill_expend_info.dataList.Contains(skill_expend_info.dataMap[id_71528]))
                {
                    skill_expend_info.dataList.Add(skill_expend_info.dataMap[id_71528]);
                }
                list.Add(readData_skill_expend_info_data_);
            }
            // Closes the shared database accessor once the reader is used up, so each reader must
            // be fully consumed before the next query.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return list;
        }
        
        /// <summary>
        /// Same filtering as GetDataByQuery, but stops at the first match in dataList order and
        /// gives null for an empty cache or no match.
        /// </summary>
        public static skill_expend_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            if ((null == skill_expend_info.dataList) 
                        || (0 >= skill_expend_info.dataList.Count))
            {
                return null;
            }
            // col, op and value are read by the same index k, so each condition is col[k] op[k]
            // value[k]; the arrays are expected to be the same length.
            int colCount = col.Length;
            float[] fv = new float[value.Length];
            int[] iv = new int[value.Length];
            int i;
            int len;
            // Every value is parsed up front; a string that is not a whole number parses to 0, so
            // "3.5" or "abc" compares as 0.
            for (i = 0, len = value.Length
            ; i < len
            ; ++i)
            {
                float.TryParse(value[i], out fv[i]);
                int.TryParse(value[i], out iv[i]);
            }
            // Conditions combine with AND: ok starts true for each row and the inner loop breaks
            // at the first failed one.
            bool ok = true;
            for (int j = 0, count = skill_expend_info.dataList.Count
            ; j < count
            ; ++j)
            {
                ok = true;
                for (int k = 0
                ; k < colCount
                ; ++k)
                {
                    string str = col[k];
                    // Columns are matched by exact, case-sensitive name; all five are int, so only
                    // IntJudge is used.
                    if ("id" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].id, op[k], iv[k]);
                    }
                    else if ("skill_main" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].skill_main, op[k], iv[k]);
                    }
                    else if ("skill_level" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].skill_level, op[k], iv[k]);
                    }
                    else if ("expend_money" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].expend_money, op[k], iv[k]);
                    }
                    else if ("expend_num" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].expend_num, op[k], iv[k]);
                    }
                    else
                    {
                        // An unknown column name skips its condition entirely and does not reject
                        // the row, e.g. col {"name","id"} with op {"=","="} filters on id alone.
                        continue;
                    }
                    if (!ok)
                    {
                        break;
                    }
                }
                // A row with no recognised conditions stays ok and matches, so an empty col array
                // returns the first cached row.
                if (ok)
                {
                    return skill_expend_info.dataList[j];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns every cached row passing all conditions, in dataList order; null means nothing
        /// is loaded, an empty list means no row matched.
        /// </summary>
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            if ((null == skill_expend_info.dataList) 
                        || (0 >= skill_expend_info.dataList.Count))
            {
                return null;
            }
            int colCount = col.Length;
            float[] fv = new float[value.Length];
            int[] iv = new int[value.Length];
            int i;
            int len;
            for (i = 0, len = value.Length
            ; i < len
            ; ++i)
            {
                float.TryParse(value[i], out fv[i]);
                int.TryParse(value[i], out iv[i]);
            }
            // A new list is returned, but its elements are the cached objects, so changing their
            // fields changes the cache.
            System.Collections.Generic.List<skill_expend_info_data> list = new System.Collections.Generic.List<skill_expend_info_data>();
            bool ok = true;
            for (int j = 0, count = skill_expend_info.dataList.Count
            ; j < count
            ; ++j)
            {
                ok = true;
                for (int k = 0
                ; k < colCount
                ; ++k)
                {
                    string str = col[k];
                    if ("id" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].id, op[k], iv[k]);
                    }
                    else if ("skill_main" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].skill_main, op[k], iv[k]);
                    }
                    else if ("skill_level" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].skill_level, op[k], iv[k]);
                    }
                    else if ("expend_money" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].expend_money, op[k], iv[k]);
                    }
                    else if ("expend_num" == str)
                    {
                        ok = ok && IntJudge(skill_expend_info.dataList[j].expend_num, op[k], iv[k]);
                    }
                    else
                    {
                        continue;
                    }
                    if (!ok)
                    {
                        break;
                    }
                }
                if (ok)
                {
                    list.Add(skill_expend_info.dataList[j]);
                }
            }
            return list;
        }
        /// <summary>
        /// Shared between the ordered query and the comparers: it is set right before List.Sort,
        /// and AscSort and DescSort read it for each comparison.
        /// </summary>
        static FieldInfo sortField;
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // With two or more sort columns the filter and order run as a database SELECT, and the
            // results also go into the cache through readData.
            if (orderItem.Length > 1)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
            else
            {
                // A single sort column filters the cache first; a null result (nothing loaded)
                // passes straight through unsorted.
                System.Collections.Generic.List<skill_expend_info_data> list = GetDataByQuery(col, op, value);
                if (null == list)
                {
                    return null;
                }
                string item = orderItem[0];
                string itemOp = orderOp[0];
                // The sort column is found by reflection on the public field with that exact name;
                // a name that matches no field leaves sortField null.
                sortField = typeof(skill_expend_info_data).GetField(item);
                // Direction is compared after ToUpper, so "asc" and "Asc" sort ascending; any
                // other text sorts descending.
                if ("ASC" == itemOp.ToUpper())
                {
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
        /// Filters, then keeps up to count rows starting at the 1-based position start.
        /// </summary>
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);
        }
        
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }
        
        /// <summary>
        /// These overloads with items pass it to nothing; each forwards to the matching overload
        /// without the dictionary.
        /// </summary>
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, System.Collections.Generic.Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value);
        }
        
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, System.Collections.Generic.Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }
        
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, start, count);
        }
        
        public static System.Collections.Generic.List<skill_expend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, System.Collections.Generic.Dictionary<string, string> items)
        {
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }
        
        /// <summary>  
        /// 读取skill_expend_info表加载所有数据
        /// </summary>  
        public static void LoadAllData()
        {
            // Clearing first lets a reload start fresh; dataMap.Add throws ArgumentException on a
            // duplicate key, so an id appearing twice in the table stops the load.
            UnLoadAllData();
            // Unlike readData, every row is added with no duplicate check, since the collections
            // were just emptied.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int idOrdinal = reader.GetOrdinal("id");
            int skill_mainOrdinal = reader.GetOrdinal("skill_main");
            int skill_levelOrdinal = reader.GetOrdinal("skill_level");
            int expend_moneyOrdinal = reader.GetOrdinal("expend_money");
            int expend_numOrdinal = reader.GetOrdinal("expend_num");
            while (reader.Read())
            {
                int id_137558 = reader.GetInt32(idOrdinal);
                int skill_main_137558 = reader.GetInt32(skill_mainOrdinal);
                int skill_level_137558 = reader.GetInt32(skill_levelOrdinal);
                int expend_money_137558 = reader.GetInt32(expend_moneyOrdinal);
                int expend_num_137558 = reader.GetInt32(expend_numOrdinal);
                skill_expend_info_data LoadAllData_skill_expend_info_data_= new skill_expend_info_data(id_137558, skill_main_137558, skill_level_137558, expend_money_137558, expend_num_137558);
                skill_expend_info.dataMap.Add(id_137558, LoadAllData_skill_expend_info_data_);
                skill_expend_info.dataList.Add(LoadAllData_skill_expend_info_data_);
            }
            // The accessor is closed after the last row, as in readData.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        
        // 释放skill_expend_info表加载的所有数据
        public static void UnLoadAllData()
        {
            // Both collections are cleared together so the map and the list keep holding the same
            // rows.
            skill_expend_info.dataMap.Clear();
            skill_expend_info.dataList.Clear();
        }
        
        /// <summary>
        /// One table row; the public field names are the column names that the query methods and
        /// the reflection-based sort look up.
        /// </summary>
        public class skill_expend_info_data
        {
            
            public int id;
            
            public int skill_main;
            
            public int skill_level;
            
            public int expend_money;
            
            public int expend_num;
            
            /// <summary>
            /// Leaves every field at 0.
            /// </summary>
            public skill_expend_info_data()
            {
            }
            
            public skill_expend_info_data(int id, int skill_main, int skill_level, int expend_money, int expend_num)
            {
                this.id = id;
                this.skill_main = skill_main;
                this.skill_level = skill_level;
                this.expend_money = expend_money;
                this.expend_num = expend_num;
            }
        }
        
        /// <summary>
        /// Takes count items starting at the 1-based position star, stopping early at the end of
        /// the list. Example: a list of 5 with star 4 and count 3 gives k = 3, then 4, then stops
        /// at 5, so two items come back.
        /// </summary>
        private static System.Collections.Generic.List<skill_expend_info_data> GetListByIndex(System.Collections.Generic.List<skill_expend_info_data> list, int star, int count)
        {
            if (null == list)
            {
                return null;
            }
            System.Collections.Generic.List<skill_expend_info_data> tempList = new System.Collections.Generic.List<skill_expend_info_data>();
            int i = 0;
            // The caller's position is 1-based, so 1 maps to index 0.
            int k = star - 1;
            while (i < count)
            {
                if (list.Count <= k)
                {
                    return tempList;
                }
                tempList.Add(list[(k)]);
                i++;
                k++;
            }
            return tempList;
        }
        
        /// <summary>
        /// Ascending comparer for List.Sort on the field in sortField; each value is compared with
        /// the other boxed value of the same type, e.g. skill_level 3 against 5 gives -1, so 3
        /// comes first.
        /// </summary>
        private static int AscSort(skill_expend_info_data one, skill_expend_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            object valueo = sortField.GetValue(one);
            // Only string, float and int fields are handled; every field of the data class is int,
            // so the int branch is the one taken.
            if (sortField.FieldType == typeof(string))
            {
                return (valueo.ToString().CompareTo(sortField.GetValue(two)));
            }
            else if (sortField.FieldType == typeof(float))
            {
                return (((float)valueo).CompareTo(sortField.GetValue(two)));
            }
            else if (sortField.FieldType == typeof(int))
            {
                return (((int)valueo).CompareTo(sortField.GetValue(two)));
            }
            
            return 1;
        }
        
        /// <summary>
        /// Reverses the ascending result: for skill_level 3 against 5 the comparison gives -1,
        /// which becomes 1, so 5 sorts ahead of 3.
        /// </summary>
        private static int DescSort(skill_expend_info_data one, skill_expend_info_data two)
        {
            if (null == sortField)
            {
                return 1;
            }
            int ret = 0;
            object valueo = sortField.GetValue(one);
            if (sortField.FieldType == typeof(string))
            {
                ret = valueo.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                ret = ((float)valueo).CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(int))
            {
                ret = ((int)valueo).CompareTo(sortField.GetValue(two));
            }
            
            // The sign is flipped instead of negated, so the result is always -1, 0 or 1.
            if (ret > 0)
            {
                return -1;
            }
            if (ret < 0)
            {
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Applies a comparison operator given as text; "&lt;&gt;" and "!=" both mean not equal.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool ret = false;
            if ("=" == op)
            {
                ret = (value == parvalue);
            }
            else if (">" == op)
            {
                ret = (value > parvalue);
            }
            else if (">=" == op)
            {
                ret = (value >= parvalue);
            }
            else if ("<" == op)
            {
                ret = (value < parvalue);
            }
            else if ("<=" == op)
            {
                ret = (value <= parvalue);
            }
            else if (("<>" == op) 
                        || ("!=" == op))
            {
                ret = (value != parvalue);
            }
            
            // An operator that is not recognised leaves ret false, so such a condition rejects
            // every row.
            return ret;
        }
        
        /// <summary>
        /// Float version of IntJudge; "=" holds only when the difference is below float.Epsilon,
        /// which in practice needs the values to be exactly equal.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            bool ret = false;
            if ("=" == op)
            {
                ret = (Mathf.Abs((value - parvalue)) < float.Epsilon);
            }
            else if (">" == op)
            {
                ret = (value > parvalue);
            }
            else if (">=" == op)
            {
                ret = (value >= parvalue);
            }
            else if ("<" == op)
            {
                ret = (value < parvalue);
            }
            else if ("<=" == op)
            {
                ret = (value <= parvalue);
            }
            else if (("<>" == op) 
                        || ("!=" == op))
            {
                ret = (Mathf.Abs((value - parvalue)) > float.Epsilon);
            }
            
            return ret;
        }
        
        /// <summary>
        /// String version that supports only equality and inequality; any other operator returns
        /// false.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool ret = false;
            if ("=" == op)
            {
                ret = (value == parvalue);
            }
            else if (("<>" == op) 
                        || ("!=" == op))
            {
                ret = (value != parvalue);
            }
            
            return ret;
        }
    }
}
