/*
 * Caches the skill_passive_level_info table in memory and serves id lookups plus filtered, sorted
 * and paged queries over it. LoadAllData does a full table read into two static caches: dataMap,
 * ordered by id, and dataList, in read order. Queries only return rows after that load. Filters
 * scan dataList, testing each column condition with IntJudge and requiring all of them to hold.
 * One sort key is handled in memory through the shared sortField, while several keys are pushed to
 * the database and the results merged into the caches by readData. Paging slices results starting
 * from a 1-based position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db {
public class skill_passive_level_info {
    private const string tableName = "skill_passive_level_info";
    /// <summary>
    /// One table row with five int columns. The field names double as the column names used for
    /// reflection-based sorting, so they must stay identical to the columns.
    /// </summary>
    public class skill_passive_level_info_data {
        public int id = default(int);
        public int skill_id = default(int);
        public int skill_lv = default(int);
        public int card_power = default(int);
        public int skill_up = default(int);
        public skill_passive_level_info_data() {
        }
        public skill_passive_level_info_data(int id, int skill_id, int skill_lv, int card_power, int skill_up) {
            this.id = id;
            this.skill_id = skill_id;
            this.skill_lv = skill_lv;
            this.card_power = card_power;
            this.skill_up = skill_up;
        }
    } // end skill_passive_level_info_data

    //var: dataMap , list
    public static SortedList<int, skill_passive_level_info_data> dataMap = new SortedList<int, skill_passive_level_info_data>();
    /// <summary>
    /// Shares its row objects with dataMap. This list keeps read order and is scanned by every
    /// query, while dataMap answers lookups by id.
    /// </summary>
    public static List<skill_passive_level_info_data> dataList = new List<skill_passive_level_info_data>();

    //get count
    public static int GetDataCount() {
        return dataList.Count;
    }
    /// <summary>
    /// Returns 0 rather than failing when the cache is empty, because GetDataByQuery then returns
    /// null.
    /// </summary>
    public static int GetDataCount(string[] col, string[] op, string[] value) {
        List<skill_passive_level_info_data> find = GetDataByQuery(col, op, value);
        if (find != null) {
            return find.Count;
        }
        return 0;
    }

    //get data by id
    public static skill_passive_level_info_data GetDataById(int id) {
        // A missing id gives null instead of the KeyNotFoundException from the indexer.
        if (!dataMap.ContainsKey(id)) {
            return null;
        }
        return dataMap[id];
    }

    //read data by sqliteDataReader
    static private List<skill_passive_level_info_data> readData(SqliteDataReader reader) {
        // Builds row objects from a database reader and adds any ids not yet cached to both
        // caches. The returned list always holds the fresh objects in database order, while the
        // caches keep whichever object was stored first for an id. Ordinals are looked up once,
        // and GetOrdinal throws if a column is absent.
        List<skill_passive_level_info_data> list = new List<skill_passive_level_info_data>();
        int idIndex = reader.GetOrdinal("id");
        int skill_idIndex = reader.GetOrdinal("skill_id");
        int skill_lvIndex = reader.GetOrdinal("skill_lv");
        int card_powerIndex = reader.GetOrdinal("card_power");
        int skill_upIndex = reader.GetOrdinal("skill_up");
        while (reader.Read()) {
            int id = reader.GetInt32(idIndex);
            int skill_id = reader.GetInt32(skill_idIndex);
            int skill_lv = reader.GetInt32(skill_lvIndex);
            int card_power = reader.GetInt32(card_powerIndex);
            int skill_up = reader.GetInt32(skill_upIndex);
            skill_passive_level_info_data data = new skill_passive_level_info_data(id, skill_id, skill_lv, card_power, skill_up);
            // A repeated id is accepted here; the first object stored for it stays in dataMap.
            if (!dataMap.ContainsKey(id)) {
                dataMap.Add(id, data);
            }
            // Reference comparison: the cached row is looked for, not the newly built one.
            if (!dataList.Contains(dataMap[id])) {
                dataList.Add(dataMap[id]);
            }
            list.Add(data);
        }
        // Close on the shared accessor is called only after every row has been read.
        DataBaseMgr.GetInstance().staticDBA.Close();
        return list;
    }

    //Queries
    public static skill_passive_level_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) {
        // Gives the first dataList row satisfying all conditions, or null for an empty cache or no
        // match. Condition k is col[k] op[k] value[k]; op and value must be at least as long as
        // col, or the indexing throws.
        if (dataList == null) {
            return null;
        }
        if (0 >= dataList.Count) {
            return null;
        }
        float[] parvalueFloat = new float[value.Length];
        int[] parvalueInt = new int[value.Length];
        // A value that does not parse as an int becomes 0, because int.TryParse sets its output to
        // 0 on failure. For example, "x" compares as 0.
        for (int i = 0, max = value.Length; i < max; i++) {
            float.TryParse(value[i], out parvalueFloat[i]);
            int.TryParse(value[i], out parvalueInt[i]);
        }
        bool isSelect = true;
        for (int i = 0, max = dataList.Count; i < max; i++) {
            // Stops checking a row at its first failing condition. An unrecognised column name
            // changes nothing, so that condition passes every row.
            isSelect = true;
            for (int ii = 0; ii < col.Length; ii++) {
                string item = col[ii];
                if ("id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].id, op[ii], parvalueInt[ii]);
                }else if ("skill_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_id, op[ii], parvalueInt[ii]);
                }else if ("skill_lv" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_lv, op[ii], parvalueInt[ii]);
                }else if ("card_power" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_power, op[ii], parvalueInt[ii]);
                }else if ("skill_up" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_up, op[ii], parvalueInt[ii]);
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
    /// Collects every row that passes all conditions. Null means the cache is empty, and an empty
    /// list means nothing matched; an empty col array matches all rows.
    /// </summary>
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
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
        List<skill_passive_level_info_data> lis = new List<skill_passive_level_info_data>();
        bool isSelect = true;
        for (int i = 0, max = dataList.Count; i < max; i++) {
            isSelect = true;
            for (int ii = 0; ii < col.Length; ii++) {
                string item = col[ii];
                //int
                if ("id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].id, op[ii], parvalueInt[ii]);
                }else if ("skill_id" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_id, op[ii], parvalueInt[ii]);
                }else if ("skill_lv" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_lv, op[ii], parvalueInt[ii]);
                }else if ("card_power" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].card_power, op[ii], parvalueInt[ii]);
                }else if ("skill_up" == item) {
                    isSelect = isSelect && IntJudge(dataList[i].skill_up, op[ii], parvalueInt[ii]);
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

    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
        // Two or more order keys send the whole query to the database, and readData also merges
        // the rows it returns into the caches. One key sorts the cached result in memory.
        // orderItem and orderOp must each hold at least one entry, and only "ASC", compared
        // case-insensitively, sorts ascending.
        if (orderItem.Length > 1) {
            SqliteDataReader rder = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
            return readData(rder);
        }
        List<skill_passive_level_info_data> lis = GetDataByQuery(col, op, value);
        if (lis == null) {
            return null;
        }
        string isort = orderItem[0];
        string oport = orderOp[0];
        // An unknown field name leaves sortField null, and both comparators then return 1 for
        // every pair. Because sortField is static, it must be assigned immediately before Sort
        // runs.
        sortField = typeof(skill_passive_level_info_data).GetField(isort);
        // List.Sort is unstable, so the order of rows with equal keys is not kept.
        if ("ASC" == oport.ToUpper()) {
            lis.Sort(AscSort);
        }else{
            lis.Sort(DescSort);
        }
        return lis;
    }
    /// <summary>
    /// Pages the filtered rows with a 1-based start: start 1 and count 10 gives at most the first
    /// ten.
    /// </summary>
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
        return GetListByIndex(GetDataByQuery(col, op, value), start, count);
    }
    /// <summary>
    /// Applies the sort first, then takes the requested 1-based page.
    /// </summary>
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
        return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
    }

    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value);
    } // end GetDataByQuery
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, orderItem, orderOp);
    } // end GetDataByQuery
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, start, count);
    } // end GetDataByQuery
    public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) {
        return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
    } // end GetDataByQuery

    //Load and Unload all Date
    public static void LoadAllData() {
        // Clears both caches before reading, so a second load does not duplicate rows.
        UnLoadAllData();
        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
        int idIndex = reader.GetOrdinal("id");
        int skill_idIndex = reader.GetOrdinal("skill_id");
        int skill_lvIndex = reader.GetOrdinal("skill_lv");
        int card_powerIndex = reader.GetOrdinal("card_power");
        int skill_upIndex = reader.GetOrdinal("skill_up");
        while (reader.Read()) {
            int id = reader.GetInt32(idIndex);
            int skill_id = reader.GetInt32(skill_idIndex);
            int skill_lv = reader.GetInt32(skill_lvIndex);
            int card_power = reader.GetInt32(card_powerIndex);
            int skill_up = reader.GetInt32(skill_upIndex);
            skill_passive_level_info_data data = new skill_passive_level_info_data(id, skill_id, skill_lv, card_power, skill_up);
            // SortedList.Add throws on a duplicate id, which ends the load with only the earlier
            // rows cached.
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
    static List<skill_passive_level_info_data> GetListByIndex(List<skill_passive_level_info_data> list, int star, int count) {
        // Passes null through unchanged, matching the empty-cache result of GetDataByQuery.
        if(list == null) {
            return null;
        }
        List<skill_passive_level_info_data> subList = new List<skill_passive_level_info_data>();

        int index = 0;
        // Converts the 1-based star to a 0-based index, so star must be at least 1. Trace: with
        // three items, star 2 and count 5, indexes 1 and 2 are added, then index 3 reaches Count
        // and two items are returned.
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
    /// Written by the single-key sort path and read by AscSort and DescSort during that Sort call.
    /// </summary>
    private static FieldInfo sortField = null;
    /// <summary>
    /// Reads the sortField value of each row by reflection. An int field compares numerically; a
    /// type other than string, float or int always compares as 1.
    /// </summary>
    static int AscSort(skill_passive_level_info_data one, skill_passive_level_info_data two) {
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
    /// Returns the negated comparison: 2 against 9 compares as -1 and returns 1, so 9 sorts before
    /// 2.
    /// </summary>
    static int DescSort(skill_passive_level_info_data one, skill_passive_level_info_data two) {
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
    /// Evaluates one condition. "&lt;&gt;" and "!=" both mean not equal, and an unknown operator
    /// returns false, which excludes every row.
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
    /// Uses float.Epsilon as the tolerance for equality, so only identical floats are treated as
    /// equal.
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
    /// Supports only equality and inequality; any other operator returns false.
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
}   // skill_passive_level_info
}   // namespace
