/*
 * Keeps an in-memory copy of the equipment_lv_info table and answers id lookups, filtered queries,
 * counts and pages from it. LoadAllData empties the cache, reads every row through DataBaseMgr's
 * static database access, and puts each row object into both dataMap (keyed by id) and dataList
 * (in read order). The id lookup, counts and filters read only that cache, so LoadAllData has to
 * run before they return anything. Filters AND together parallel col, op and value arrays.
 * Ordering by one field sorts the filtered cache through reflection; ordering by several fields
 * passes the query to the database and merges the returned rows into the cache.
 */
namespace ZensaRix.Db
{
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using ZensaRix.Util;
  using UnityEngine;
  using Mono.Data.Sqlite;
  
  public class equipment_lv_info
  {
    /// <summary>
    /// One table row. LoadAllData and readData read all five columns with GetInt32 and pass them to
    /// the constructor in its parameter order.
    /// </summary>
    public class equipment_lv_info_data
    {
      public int id;
      public int equipment_id;
      public int lv;
      public int exp_cost;
      public int exp_cost_add;

      public equipment_lv_info_data()
    {
    }

      public equipment_lv_info_data(int id,int equipment_id,int lv,int exp_cost,int exp_cost_add)
      {
        this.id = id;
        this.equipment_id = equipment_id;
        this.lv = lv;
        this.exp_cost = exp_cost;
        this.exp_cost_add = exp_cost_add;
      }
    }
    
  private const string tableName = "equipment_lv_info";
  /// <summary>
  /// Set by the single-field ordered query just before sorting, and read by AscSort and DescSort
  /// during that sort. It is static, so it keeps the last requested order field until the next such
  /// query replaces it.
  /// </summary>
  private static FieldInfo sortField;

  /// <summary>
  /// Lookup by id for GetDataById. LoadAllData adds rows with Add, so two table rows with the same
  /// id make loading throw an ArgumentException partway through the table.
  /// </summary>
  public static SortedList<int, equipment_lv_info_data> dataMap = new SortedList<int, equipment_lv_info_data>();
  
  /// <summary>
  /// Rows in the order the reader returned them, holding the same objects as dataMap. Every
  /// in-memory filter walks this list, so results keep this order unless a sort is requested.
  /// </summary>
  public static List<equipment_lv_info_data> dataList = new List<equipment_lv_info_data>();

  public static int GetDataCount()
  {
    return dataList.Count;
  }

  /// <summary>
  /// An empty cache makes GetDataByQuery return null, which is reported here as 0, the same count
  /// as when nothing matches.
  /// </summary>
  public static int GetDataCount(string[] col, string[] op, string[] value)
  {
    List<equipment_lv_info_data> tempList = GetDataByQuery(col, op, value);
    if (null == tempList)
    {
      return 0;
    }

    return tempList.Count;
  }
  /// <summary>
  /// Returns null for any id not in the cache, including every id when nothing has been loaded.
  /// </summary>
  public static equipment_lv_info_data GetDataById(int id)
  {
  if (!dataMap.ContainsKey(id))
  {
  return null;
  }
  return dataMap[id];
  }
  /// <summary>
  /// Merges rows from an ad hoc query into the cache and returns them in the database's order. An
  /// id already in dataMap keeps its earlier object. Because dataList.Contains compares references,
  /// it is given that cached object, so a re-read id is not appended to dataList again.
  /// </summary>
  private static List<equipment_lv_info_data> readData(SqliteDataReader reader)
  {
  // temp receives the newly built object for each row, even when dataMap already held one for that
  // id, so the returned objects can differ from those GetDataById returns.
  List<equipment_lv_info_data> temp = new List<equipment_lv_info_data>();
  // Ordinals are looked up once by column name, so the result may list columns in any order, but
  // all five must be present or GetOrdinal throws.
  int idOrdinal = reader.GetOrdinal("id");
  int equipment_idOrdinal = reader.GetOrdinal("equipment_id");
  int lvOrdinal = reader.GetOrdinal("lv");
  int exp_costOrdinal = reader.GetOrdinal("exp_cost");
  int exp_cost_addOrdinal = reader.GetOrdinal("exp_cost_add");

    while (reader.Read())
    {
    int id = reader.GetInt32(idOrdinal);
    int equipment_id = reader.GetInt32(equipment_idOrdinal);
    int lv = reader.GetInt32(lvOrdinal);
    int exp_cost = reader.GetInt32(exp_costOrdinal);
    int exp_cost_add = reader.GetInt32(exp_cost_addOrdinal);

      equipment_lv_info_data item = new equipment_lv_info_data(id, equipment_id, lv, exp_cost, exp_cost_add);
      if (!dataMap.ContainsKey(id))
      {
          dataMap.Add(id, item);
      }
      if (!dataList.Contains(dataMap[id]))
      {
          dataList.Add(dataMap[id]);
      }
      temp.Add(item);
   }
   DataBaseMgr.GetInstance().staticDBA.Close();
   return temp;
  }
  
  public static equipment_lv_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
  {
    // With an empty cache this returns null at once, even if the table has rows; it never reads
    // the database.
    if (null == dataList || dataList.Count <= 0)
    {
      return null;
    }
    // Every column of this table is an int, so i_v supplies the compared values. A string that
    // int.TryParse rejects, such as "2.5", leaves 0 in its slot, so the condition is tested
    // against 0.
    float[] f_v = new float[value.Length];
    int[] i_v = new int[value.Length];
    for (int i = 0, count = value.Length; i < count; i++)
    {
        float.TryParse(value[i], out f_v[i]);
        int.TryParse(value[i], out i_v[i]);
    }
    bool flagTemp = true;
    for (int i = 0, count = dataList.Count; i < count; i++)
    {
      flagTemp = true;
      // Conditions are ANDed in col order, and the loop stops at the first one that fails. A
      // column name not listed below leaves the flag unchanged and so filters nothing, and an
      // empty col lets the first row match. op and value need at least as many entries as col.
      for (int j = 0; j < col.Length; j++)
      {
        string item = col[j];
        if ("id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].id, op[j], i_v[j]);
        }
        else if ("equipment_id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].equipment_id, op[j], i_v[j]);
        }
        else if ("lv" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].lv, op[j], i_v[j]);
        }
        else if ("exp_cost" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].exp_cost, op[j], i_v[j]);
        }
        else if ("exp_cost_add" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].exp_cost_add, op[j], i_v[j]);
        }
        if (!flagTemp)
        {
          break;
        }
      }
            if (flagTemp)
            {
                // The result is the cached object itself, the first match in dataList order.
                return dataList[i];
            }
        }

        return null;
  }
  
  /// <summary>
  /// Applies the same test as GetFirstDataByQuery but collects every match into a new list. A null
  /// result means the cache is empty, while an empty list means nothing matched.
  /// </summary>
  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
  {
    if (null == dataList || dataList.Count <= 0)
    {
      return null;
    }
    float[] f_v = new float[value.Length];
    int[] i_v = new int[value.Length];
    for (int i = 0, count = value.Length; i < count; i++)
    {
        float.TryParse(value[i], out f_v[i]);
        int.TryParse(value[i], out i_v[i]);
    }
    List<equipment_lv_info_data> retList = new List<equipment_lv_info_data>();
    bool flagTemp = true;
    for (int i = 0, count = dataList.Count; i < count; i++)
    {
      flagTemp = true;
      for (int j = 0; j < col.Length; j++)
      {
        string item = col[j];
        if ("id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].id, op[j], i_v[j]);
        }
        else if ("equipment_id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].equipment_id, op[j], i_v[j]);
        }
        else if ("lv" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].lv, op[j], i_v[j]);
        }
        else if ("exp_cost" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].exp_cost, op[j], i_v[j]);
        }
        else if ("exp_cost_add" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].exp_cost_add, op[j], i_v[j]);
        }
        if (!flagTemp)
        {
          break;
        }
      }
      if (flagTemp)
      {
        retList.Add(dataList[i]);
      }
    }
    return retList;
  }

  /// <summary>
  /// With two or more order fields, the arrays go to SelectWhere on the database, and readData
  /// merges the rows into the cache, so this path returns rows even before LoadAllData. With one
  /// order field, filtering and sorting happen in memory.
  /// </summary>
  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
  {
    if (orderItem.Length > 1)
    {
        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*" }, col, op, value, orderItem, orderOp);
      return readData(reader);
    }
    List<equipment_lv_info_data> retList = GetDataByQuery(col, op, value);
    if (null == retList)
    {
      return null;
    }
    // orderItem and orderOp must each have at least one entry; only the first of each is used on
    // this path.
    string orderField = orderItem[0];
    string orderType = orderOp[0];
    // GetField matches a public field name with the same letter case, such as "lv".
    sortField = typeof(equipment_lv_info_data).GetField(orderField);
    // Only "ASC", in any letter case, sorts ascending. Every other orderOp value sorts descending.
    if ("ASC" == orderType.ToUpper())
    {
      // List.Sort is not stable, so rows with equal values in the sort field may come out in any
      // order.
      retList.Sort(AscSort);
    }
    else
    {
      retList.Sort(DescSort);
    }
    return retList;
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
  {
    // Paging runs after filtering, and start is 1-based: see GetListByIndex.
    return GetListByIndex(GetDataByQuery(col, op, value), start, count);
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
  {
    // Paging runs after the ordered query, so positions count in sorted order.
    return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value);
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp);
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, start, count);
  }

  public static List<equipment_lv_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
  }
  
  public static void LoadAllData()
  {
    // Clearing first lets LoadAllData be called again to reload; without it, Add below would throw
    // on the first id already present.
    UnLoadAllData();
    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
    int idOrdinal = reader.GetOrdinal("id");
    int equipment_idOrdinal = reader.GetOrdinal("equipment_id");
    int lvOrdinal = reader.GetOrdinal("lv");
    int exp_costOrdinal = reader.GetOrdinal("exp_cost");
    int exp_cost_addOrdinal = reader.GetOrdinal("exp_cost_add");
    while (reader.Read())
    {
    int id = reader.GetInt32(idOrdinal);
    int equipment_id = reader.GetInt32(equipment_idOrdinal);
    int lv = reader.GetInt32(lvOrdinal);
    int exp_cost = reader.GetInt32(exp_costOrdinal);
    int exp_cost_add = reader.GetInt32(exp_cost_addOrdinal);
    equipment_lv_info_data item = new equipment_lv_info_data(id, equipment_id, lv, exp_cost, exp_cost_add);
      dataMap.Add(id, item);
      dataList.Add(item);
    }
    DataBaseMgr.GetInstance().staticDBA.Close();
  }
  /// <summary>
  /// Afterwards GetDataById returns null, the in-memory queries return null, and GetDataCount
  /// returns 0 until the next load.
  /// </summary>
  public static void UnLoadAllData()
  {
    dataMap.Clear();
    dataList.Clear();
  }


  /// <summary>
  /// star is a 1-based position: start 3 with count 2 takes list[2] and list[3]. A list that is too
  /// short yields only what remains, a count of 0 or less yields an empty list, and a null list
  /// stays null. start must be at least 1, since list[j] throws for a negative j.
  /// </summary>
  private static List<equipment_lv_info_data> GetListByIndex(List<equipment_lv_info_data> list, int star, int count)
  {
    if (null == list)
    {
      return null;
    }
    List<equipment_lv_info_data> retList = new List<equipment_lv_info_data>();
    for (int i = 0, j = star - 1; i < count; i++, j++)
    {
      if (list.Count <= j)
      {
        return retList;
      }
      retList.Add(list[j]);
    }
    return retList;
  }

  /// <summary>
  /// Reads the sortField value from both rows by reflection and compares them according to the
  /// field's type. Every field here is an int, so lv 3 against lv 5 gives a negative result, and 3
  /// sorts first.
  /// </summary>
  private static int AscSort(equipment_lv_info_data one, equipment_lv_info_data two)
  {
    if (null == sortField)
    {
      return 1;
    }
    object oneValue = sortField.GetValue(one);
    if (typeof(string) == sortField.FieldType)
    {
      return oneValue.ToString().CompareTo(sortField.GetValue(two));
    }
    else if (typeof(float) == sortField.FieldType)
    {
      return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
    }
    else if (typeof(int) == sortField.FieldType)
    {
      return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
    }
    return 1;
  }
  
  /// <summary>
  /// Runs the same comparison as AscSort and reverses it: lv 5 against lv 3 returns -1, so 5 comes
  /// first. Equal values return 0.
  /// </summary>
  private static int DescSort(equipment_lv_info_data one, equipment_lv_info_data two)
  {
    if (null == sortField)
    {
      return 1;
    }
    int result = 0;
    object oneValue = sortField.GetValue(one);
    if (typeof(string) == sortField.FieldType)
    {
      result = oneValue.ToString().CompareTo(sortField.GetValue(two));
    }
    else if (typeof(float) == sortField.FieldType)
    {
      result = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
    }
    else if (typeof(int) == sortField.FieldType)
    {
      result = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
    }
    if (result > 0)
    {
      return -1;
    }
    else if (result < 0)
    {
      return 1;
    }
    return 0;
  }

        /// <summary>
        /// Turns the SQL-style operator text into a comparison; "&lt;&gt;" and "!=" both mean not
        /// equal. Any other op string returns false, so a row fails every condition that uses an
        /// unknown operator.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            bool flag = false;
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
            flag = value != parvalue;
        }
        return flag;
    }

   private static bool FloatJudge(float value, string op, float parvalue)
   {
       bool flag = false;
       if ("=" == op)
       {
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
           flag = Math.Abs(value - parvalue) > float.Epsilon;
       }
       return flag;
   }
   
        private static bool StringJudge(string value, string op, string parvalue)
        {
            bool flag = false;
            if ("=" == op)
        {
            flag = value == parvalue;
        }
        else if ("<>" == op || "!=" == op)
        {
            flag = value != parvalue;
        }
        return flag;
    }
  }
}
