/*
 * Keeps an in-memory copy of the skill_passive_info table and answers id lookups and filtered,
 * sorted or paged queries against it. LoadAllData fills two shared static caches from a full table
 * read: dataMap, keyed and sorted by id, and dataList, in read order. Every other method reads
 * these caches, so LoadAllData must run before queries can return rows. Queries walk dataList and
 * AND their column conditions together through IntJudge. A single sort key is applied in memory by
 * reflection through the shared sortField; two or more keys go to the database, and readData
 * merges the returned rows into the caches. Paging then slices the result using a 1-based start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db {
public class skill_passive_info {
    private const string tableName = "skill_passive_info";
    /// <summary>
    /// One table row. All eleven columns are ints, and each field name must match its column name
    /// exactly, because the in-memory sort looks fields up by name with reflection.
    /// </summary>
    public class skill_passive_info_data {
        public int id = default(int);
        public int skill_name = default(int);
        public int skill_description = default(int);
        public int ph_atk_enhance = default(int);
        public int mg_atk_enhance = default(int);
        public int mg_def_enhance = default(int);
        public int ph_def_enhance = default(int);
        public int hp_enhance = default(int);
        public int skill_active_id = default(int);
        public int card_patern_id = default(int);
        public int card_num = default(int);
        public skill_passive_info_data() {
        }
        public skill_passive_info_data(int id, int skill_name, int skill_description, int ph_atk_enhance, int mg_atk_enhance, int mg_def_enhance, int ph_def_enhance, int hp_enhance, int skill_active_id, int card_patern_id, int card_num) {
            this.id = id;
            this.skill_name = skill_name;
            this.skill_description = skill_description;
            this.ph_atk_enhance = ph_atk_enhance;
            this.mg_atk_enhance = mg_atk_enhance;
            this.mg_def_enhance = mg_def_enhance;
            this.ph_def_enhance = ph_def_enhance;
            this.hp_enhance = hp_enhance;
            this.skill_active_id = skill_active_id;
            this.card_patern_id = card_patern_id;
            this.card_num = card_num;
        }
    } // end skill_passive_info_data

    //var: dataMap , list
    public static SortedList<int, skill_passive_info_data> dataMap = new SortedList<int, skill_passive_info_data>();
    /// <summary>
    /// dataList and dataMap hold the same row objects. dataList keeps the order rows were read in
    /// and is what every query scans, while dataMap serves id lookups.
    /// </summary>
    public static List<skill_passive_info_data> dataList = new List<skill_passive_info_data>();

    //get count
    public static int GetDataCount() {
        return dataList.Count;
    }
    /// <summary>
    /// Counts the rows that satisfy all the ANDed conditions. When the cache is empty,
    /// GetDataByQuery returns null, so this returns 0.
    /// </summary>
    public static int GetDataCount(string[] col, string[] op, string[] value) {
        List<skill_passive_info_data> find = GetDataByQuery(col, op, value);
        if (find != null) {
            return find.Count;
        }
        return 0;
    }

    //get data by id
    public static skill_passive_info_data GetDataById(int id) {
        // A missing id yields null rather than the KeyNotFoundException the indexer would throw.
        if (!dataMap.ContainsKey(id)) {
            return null;
        }
        return dataMap[id];
    }

    //read data by sqliteDataReader
    static private List<skill_passive_info_data> readData(SqliteDataReader reader) {
        // Turns a database result into row objects and also folds them into the caches, so ordered
        // database queries add any rows that were not yet cached. The returned list holds the
        // newly built objects in database order, even for ids that were already cached. Column
        // ordinals are resolved once before the loop; a missing column makes GetOrdinal throw
        // before any row is read.
        List<skill_passive_info_data> list = new List<skill_passive_info_data>();
        int idIndex = reader.GetOrdinal("id");
        int skill_nameIndex = reader.GetOrdinal("skill_name");
        int skill_descriptionIndex = reader.GetOrdinal("skill_description");
        int ph_atk_enhanceIndex = reader.GetOrdinal("ph_atk_enhance");
        int mg_atk_enhanceIndex = reader.GetOrdinal("mg_atk_enhance");
        int mg_def_enhanceIndex = reader.GetOrdinal("mg_def_enhance");
        int ph_def_enhanceIndex = reader.GetOrdinal("ph_def_enhance");
        int hp_enhanceIndex = reader.GetOrdinal("hp_enhance");
        int skill_active_idIndex = reader.GetOrdinal("skill_active_id");
        int card_patern_idIndex = reader.GetOrdinal("card_patern_id");
        int card_numIndex = reader.GetOrdinal("card_num");
        while (reader.Read()) {
            int id = reader.GetInt32(idIndex);
            int skill_name = reader.GetInt32(skill_nameIndex);
            int skill_description = reader.GetInt32(skill_descriptionIndex);
            int ph_atk_enhance = reader.GetInt32(ph_atk_enhanceIndex);
            int mg_atk_enhance = reader.GetInt32(mg_atk_enhanceIndex);
            int mg_def_enhance = reader.GetInt32(mg_def_enhanceIndex);
            int ph_def_enhance = reader.GetInt32(ph_def_enhanceIndex);
            int hp_enhance = reader.GetInt32(hp_enhanceIndex);
            int skill_active_id = reader.GetInt32(skill_active_idIndex);
            int card_patern_id = reader.GetInt32(card_patern_idIndex);
            int card_num = reader.GetInt32(card_numIndex);
            skill_passive_info_data data = new skill_passive_info_data(id, skill_name, skill_description, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance, skill_active_id, card_patern_id, card_num);
            // Unlike LoadAllData, a repeated id is tolerated here. The first object stored for an
            // id stays in dataMap and is never replaced.
            if (!dataMap.ContainsKey(id)) {
                dataMap.Add(id, data);
            }
            // Contains compares references, and each row here is a new object. So this check
            // uses the cached object and skips a row whose id is already cached.
            if (!dataList.Contains(dataMap[id])) {
                dataList.Add(dataMap[id]);
            }
            list.Add(data);
        }
        // Close on the shared accessor is called only after the loop has consumed every row of the
        // reader.
        DataBaseMgr.GetInstance().staticDBA.Close();
        return list;
    }

    //Queries
    public static skill_passive_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
        // Returns the first row, in dataList order, that meets every condition, or null when the
        // cache is empty or nothing matches. col, op and value are parallel arrays, so condition k
        // is col[k] op[k] value[k]; op and value must be at least as long as col, or the indexing
        // throws.
        if (dataList == null) {
            return null;
        }
        if (0 >= dataList.Count) {
            return null;
        }
        float[] parvalueFloat = new float[value.Length];
        int[] parvalueInt = new int[value.Length];
        // Each value is parsed once, up front. int.TryParse leaves 0 when parsing fails, so "abc"
        // or "2.5" compares as 0.
        for (int i = 0, max = value.Length; i < max; i++) {
            float.TryParse(value[i], out parvalueFloat[i]);
            int.TryParse(value[i], out parvalueInt[i]);
        }
        bool isSelect = true;
        for (int i = 0, max = dataList.Count; i < max; i++) {
            // Conditions are ANDed, and the inner loop stops at the first one that fails. A column
            // name that matches no branch leaves isSelect unchanged and filters nothing; for
            // example, col {"hp"} matches every row.
            isSelect = true;
            for (int ii = 0; ii < col.Length; ii++) {
                string item = col[ii];
                if ("id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].id, op[ii], parvalueInt[ii]);
                }else if ("skill_name" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_name, op[ii], parvalueInt[ii]);
                }else if ("skill_description" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_description, op[ii], parvalueInt[ii]);
                }else if ("ph_atk_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].ph_atk_enhance, op[ii], parvalueInt[ii]);
                }else if ("mg_atk_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].mg_atk_enhance, op[ii], parvalueInt[ii]);
                }else if ("mg_def_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].mg_def_enhance, op[ii], parvalueInt[ii]);
                }else if ("ph_def_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].ph_def_enhance, op[ii], parvalueInt[ii]);
                }else if ("hp_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].hp_enhance, op[ii], parvalueInt[ii]);
                }else if ("skill_active_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_active_id, op[ii], parvalueInt[ii]);
                }else if ("card_patern_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_patern_id, op[ii], parvalueInt[ii]);
                }else if ("card_num" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_num, op[ii], parvalueInt[ii]);
                }
                if (!isSelect) {
                    break;
                }
            }   // for each col
            if (isSelect) {
                return dataList[i];
            }
        }   // for each row
        return null;
    }

    /// <summary>
    /// Filters the same way as GetFirstDataByQuery but collects every match. An empty cache gives
    /// null, while a loaded cache with no matches gives an empty list, so callers must handle both.
    /// With zero conditions, every row matches.
    /// </summary>
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
        if (dataList == null) {
            return null;
        }
        if (0 >= dataList.Count) {
            return null;
        }
        float[] parvalueFloat = new float[value.Length];
        int[] parvalueInt = new int[value.Length];
        for (int i = 0, max = value.Length; i < max; i++) {
            float.TryParse(value[i], out parvalueFloat[i]);
            int.TryParse(value[i], out parvalueInt[i]);
        }
        List<skill_passive_info_data> lis = new List<skill_passive_info_data>();
        bool isSelect = true;
        for (int i = 0, max = dataList.Count; i < max; i++) {
            isSelect = true;
            for (int ii = 0; ii < col.Length; ii++) {
                string item = col[ii];
                //int
                if ("id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].id, op[ii], parvalueInt[ii]);
                }else if ("skill_name" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_name, op[ii], parvalueInt[ii]);
                }else if ("skill_description" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_description, op[ii], parvalueInt[ii]);
                }else if ("ph_atk_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].ph_atk_enhance, op[ii], parvalueInt[ii]);
                }else if ("mg_atk_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].mg_atk_enhance, op[ii], parvalueInt[ii]);
                }else if ("mg_def_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].mg_def_enhance, op[ii], parvalueInt[ii]);
                }else if ("ph_def_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].ph_def_enhance, op[ii], parvalueInt[ii]);
                }else if ("hp_enhance" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].hp_enhance, op[ii], parvalueInt[ii]);
                }else if ("skill_active_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_active_id, op[ii], parvalueInt[ii]);
                }else if ("card_patern_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_patern_id, op[ii], parvalueInt[ii]);
                }else if ("card_num" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_num, op[ii], parvalueInt[ii]);
                }
                //selet
                if (!isSelect) {
                    break;
                }
            }   // for each col
            if (isSelect) {
                lis.Add(dataList[i]);
            }
        }   // for each row
        return lis;
    }

    /// <summary>
    /// With two or more sort keys, the query is sent to the database through SelectWhere and read
    /// back by readData, so the rows come from the table rather than the cache and are merged into
    /// it. With one key, the cached query result is sorted in memory. orderItem and orderOp must
    /// each then hold at least one entry; orderOp[0] equal to "ASC" in any letter case sorts
    /// ascending, and any other text sorts descending.
    /// </summary>
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
        if (orderItem.Length > 1) {
            SqliteDataReader rder = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
            return readData(rder);
        }
        List<skill_passive_info_data> lis = GetDataByQuery(col, op, value);
        if (lis == null) {
            return null;
        }
        string isort = orderItem[0];
        string oport = orderOp[0];
        // GetField finds only public instance fields by exact name, so an unknown name yields null
        // and both comparators then return 1 for every pair. sortField is static and shared by the
        // comparators, so it has to be set right before Sort.
        sortField = typeof(skill_passive_info_data).GetField(isort);
        if ("ASC" == oport.ToUpper()) {
            // List.Sort is not stable, so rows with equal keys may come back in any order.
            lis.Sort(AscSort);
        }else{
            lis.Sort(DescSort);
        }
        return lis;
    }
    /// <summary>
    /// Pages the filtered result with a 1-based start. For example, start 3 and count 2 over five
    /// matches returns the third and fourth matches.
    /// </summary>
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
        return GetListByIndex(GetDataByQuery(col, op, value), start, count);
    }
    /// <summary>
    /// Sorts first, then pages the sorted list with the same 1-based start.
    /// </summary>
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
        return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
    }

    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value);
    } // end GetDataByQuery
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, orderItem, orderOp);
    } // end GetDataByQuery
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, start, count);
    } // end GetDataByQuery
    public static List<skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
    } // end GetDataByQuery

    //Load and Unload all Date
    public static void LoadAllData() {
        // Clears the caches first, so a reload replaces them rather than appending to them.
        UnLoadAllData();
        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
        int idIndex = reader.GetOrdinal("id");
        int skill_nameIndex = reader.GetOrdinal("skill_name");
        int skill_descriptionIndex = reader.GetOrdinal("skill_description");
        int ph_atk_enhanceIndex = reader.GetOrdinal("ph_atk_enhance");
        int mg_atk_enhanceIndex = reader.GetOrdinal("mg_atk_enhance");
        int mg_def_enhanceIndex = reader.GetOrdinal("mg_def_enhance");
        int ph_def_enhanceIndex = reader.GetOrdinal("ph_def_enhance");
        int hp_enhanceIndex = reader.GetOrdinal("hp_enhance");
        int skill_active_idIndex = reader.GetOrdinal("skill_active_id");
        int card_patern_idIndex = reader.GetOrdinal("card_patern_id");
        int card_numIndex = reader.GetOrdinal("card_num");
        while (reader.Read()) {
            int id = reader.GetInt32(idIndex);
            int skill_name = reader.GetInt32(skill_nameIndex);
            int skill_description = reader.GetInt32(skill_descriptionIndex);
            int ph_atk_enhance = reader.GetInt32(ph_atk_enhanceIndex);
            int mg_atk_enhance = reader.GetInt32(mg_atk_enhanceIndex);
            int mg_def_enhance = reader.GetInt32(mg_def_enhanceIndex);
            int ph_def_enhance = reader.GetInt32(ph_def_enhanceIndex);
            int hp_enhance = reader.GetInt32(hp_enhanceIndex);
            int skill_active_id = reader.GetInt32(skill_active_idIndex);
            int card_patern_id = reader.GetInt32(card_patern_idIndex);
            int card_num = reader.GetInt32(card_numIndex);
            skill_passive_info_data data = new skill_passive_info_data(id, skill_name, skill_description, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance, skill_active_id, card_patern_id, card_num);
            // SortedList.Add throws on a duplicate key. A table with a repeated id therefore stops
            // the load part way, and the caches keep only the rows read before it.
            dataMap.Add(id, data);
            dataList.Add(data);
        }
        DataBaseMgr.GetInstance().staticDBA.Close();
    }
    public static void UnLoadAllData() {
        dataMap.Clear();
        dataList.Clear();
    }

    //inner func
    static List<skill_passive_info_data> GetListByIndex(List<skill_passive_info_data> list, int star, int count) {
        // Null passes straight through; it is what GetDataByQuery returns for an empty cache.
        if(list == null) {
            return null;
        }
        List<skill_passive_info_data> subList = new List<skill_passive_info_data>();

        int index = 0;
        // star is 1-based, so star 1 maps to index 0. It must be at least 1, since star 0 gives
        // index -1 and the list indexer throws. Trace: with five items, star 4 and count 3,
        // indexes 3 and 4 are added, then index 5 reaches Count and the two-item list is returned
        // early.
        int realIndex = star -1;
        while (index < count) {
            if (list.Count <= realIndex) {
                return subList;
            }
            subList.Add(list[realIndex]);
            ++index;
            ++realIndex;
        }

        return subList;
    }
    /// <summary>
    /// Set by the in-memory sort path of GetDataByQuery before it calls Sort, and read by both
    /// comparators.
    /// </summary>
    private static FieldInfo sortField = null;
    /// <summary>
    /// Compares the sortField values of two rows by reflection. For an int field, the first value
    /// is converted and compared with the boxed second, giving the usual negative, zero or positive
    /// result. A field type other than string, float or int compares as 1.
    /// </summary>
    static int AscSort(skill_passive_info_data one, skill_passive_info_data two) {
        if (sortField == null) {
            return 1;
        }
        object val = sortField.GetValue(one);
        if (sortField.FieldType == typeof(string)) {
            return val.ToString().CompareTo(sortField.GetValue(two));
        }else if (sortField.FieldType == typeof(float)) {
            return Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
        }else if (sortField.FieldType == typeof(int)) {
            return Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
        }
        return 1;
    }
    /// <summary>
    /// Mirrors AscSort but reverses the sign. For example, 7 against 3 compares as 1 and returns
    /// -1, which puts 7 first; equal values stay 0.
    /// </summary>
    static int DescSort(skill_passive_info_data one, skill_passive_info_data two) {
        if (sortField == null) {
            return 1;
        }
        int rvalue = 0;
        object val = sortField.GetValue(one);
        if (sortField.FieldType == typeof(string)) {
            rvalue = val.ToString().CompareTo(sortField.GetValue(two));
        }else if (sortField.FieldType == typeof(float)) {
            rvalue = Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
        }else if (sortField.FieldType == typeof(int)) {
            rvalue = Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
        }
        if (0 < rvalue) {
            return -1;
        }else if(0 > rvalue) {
            return 1;
        }else {
            return 0;
        }
    }
    /// <summary>
    /// Applies one comparison operator. "&lt;&gt;" and "!=" both mean not equal, and any
    /// unrecognised operator yields false, so that condition rejects every row.
    /// </summary>
    static bool IntJudge(int value, string op, int parvalue) {
        bool rvalue = false;
        if ("=" == op) {
            rvalue = value == parvalue;
        }else if (">" == op) {
            rvalue = value > parvalue;
        }else if (">=" == op) {
            rvalue = value >= parvalue;
        }else if ("<" == op) {
            rvalue = value < parvalue;
        }else if ("<=" == op) {
            rvalue = value <= parvalue;
        }else if ("<>" == op || "!=" == op) {
            rvalue = value != parvalue;
        }
        return rvalue;
    }
    /// <summary>
    /// Equality and inequality use float.Epsilon as the tolerance. Since that is the smallest
    /// positive float, only identical values count as equal.
    /// </summary>
    static bool FloatJudge(float value, string op, float parvalue) {
        bool rvalue = false;
        if ("=" == op) {
            rvalue = Math.Abs(value - parvalue) < float.Epsilon;
        }else if (">" == op) {
            rvalue = value > parvalue;
        }else if (">=" == op) {
            rvalue = value >= parvalue;
        }else if ("<" == op) {
            rvalue = value < parvalue;
        }else if ("<=" == op) {
            rvalue = value <= parvalue;
        }else if ("<>" == op || "!=" == op) {
            rvalue = Math.Abs(value - parvalue) > float.Epsilon;
        }
        return rvalue;
    }
    /// <summary>
    /// Strings support only equality and inequality; ordering operators such as "&gt;" return
    /// false.
    /// </summary>
    static bool StringJudge(string value, string op, string parvalue) {
        bool rvalue = false;
        if ("=" == op) {
            rvalue = value == parvalue;
        }else if ("<>" == op || "!=" == op) {
            rvalue = value != parvalue;
        }
        return rvalue;
    }
}   // skill_passive_info
}   // namespace
