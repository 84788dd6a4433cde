/*
 * Caches the equipment_set_info table in memory and filters, sorts and pages it. LoadAllData
 * clears the cache and reads every row through DataBaseMgr's static database access into dataMap
 * (keyed by id) and dataList (in read order), which share the same objects. The id lookup, counts
 * and in-memory filters read only that cache, so they find nothing until it has run. Each row has
 * ten integer columns and six float columns, and each filter condition chooses an integer or float
 * comparison by column name. Ordering by several fields passes the query to the database and
 * merges the rows it returns into the cache.
 */
namespace ZensaRix.Db
{
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using ZensaRix.Util;
  using UnityEngine;
  using Mono.Data.Sqlite;
  
  public class equipment_set_info
  {
    /// <summary>
    /// One table row. The ten integer columns are read with GetInt32 and the six *_enhance columns
    /// with GetFloat, and all are passed to the constructor in its parameter order.
    /// </summary>
    public class equipment_set_info_data
    {
      public int id;
      public int set_id;
      public int name;
      public int description;
      public int num;
      public int ph_atk;
      public int mg_atk;
      public int ph_def;
      public int mg_def;
      public int hp;
      public float ph_atk_enhance;
      public float mg_atk_enhance;
      public float ph_def_enhance;
      public float mg_def_enhance;
      public float hp_enhance;
      public float skill_enhance;

      public equipment_set_info_data()
    {
    }

      public equipment_set_info_data(int id,int set_id,int name,int description,int num,int ph_atk,int mg_atk,int ph_def,int mg_def,int hp,float ph_atk_enhance,float mg_atk_enhance,float ph_def_enhance,float mg_def_enhance,float hp_enhance,float skill_enhance)
      {
        this.id = id;
        this.set_id = set_id;
        this.name = name;
        this.description = description;
        this.num = num;
        this.ph_atk = ph_atk;
        this.mg_atk = mg_atk;
        this.ph_def = ph_def;
        this.mg_def = mg_def;
        this.hp = hp;
        this.ph_atk_enhance = ph_atk_enhance;
        this.mg_atk_enhance = mg_atk_enhance;
        this.ph_def_enhance = ph_def_enhance;
        this.mg_def_enhance = mg_def_enhance;
        this.hp_enhance = hp_enhance;
        this.skill_enhance = skill_enhance;
      }
    }
    
  private const string tableName = "equipment_set_info";
  /// <summary>
  /// Chosen by the single-field ordered query before it sorts, and read by AscSort and DescSort
  /// while the sort runs. Because it is static, it keeps the last order field until the next such
  /// query sets it again.
  /// </summary>
  private static FieldInfo sortField;

  /// <summary>
  /// Lookup by id for GetDataById. LoadAllData uses Add, so a table with two rows that share an id
  /// throws an ArgumentException partway through loading.
  /// </summary>
  public static SortedList<int, equipment_set_info_data> dataMap = new SortedList<int, equipment_set_info_data>();
  
  /// <summary>
  /// Holds the same objects as dataMap, in the order the reader returned them. Every in-memory
  /// filter walks this list, so unsorted results follow that order.
  /// </summary>
  public static List<equipment_set_info_data> dataList = new List<equipment_set_info_data>();

  public static int GetDataCount()
  {
    return dataList.Count;
  }

  /// <summary>
  /// When the cache is empty, GetDataByQuery returns null, and that is reported as 0, the same as
  /// when no row matches.
  /// </summary>
  public static int GetDataCount(string[] col, string[] op, string[] value)
  {
    List<equipment_set_info_data> tempList = GetDataByQuery(col, op, value);
    if (null == tempList)
    {
      return 0;
    }

    return tempList.Count;
  }
  /// <summary>
  /// An id that is not cached returns null, as every id does when nothing has been loaded.
  /// </summary>
  public static equipment_set_info_data GetDataById(int id)
  {
  if (!dataMap.ContainsKey(id))
  {
  return null;
  }
  return dataMap[id];
  }
  /// <summary>
  /// Merges rows from a database query into the cache and returns them in the database's order. A
  /// cached id keeps its existing object in dataMap. dataList.Contains compares references, so it
  /// is given that cached object, and a re-read id is not added to the list again.
  /// </summary>
  private static List<equipment_set_info_data> readData(SqliteDataReader reader)
  {
  // Each row's newly built object goes into temp even when an object for that id was already
  // cached. The caller can therefore hold objects that differ from the ones GetDataById returns.
  List<equipment_set_info_data> temp = new List<equipment_set_info_data>();
  // Each ordinal is resolved once by name, so the result's column order does not matter. All
  // sixteen columns must be present, or GetOrdinal throws.
  int idOrdinal = reader.GetOrdinal("id");
  int set_idOrdinal = reader.GetOrdinal("set_id");
  int nameOrdinal = reader.GetOrdinal("name");
  int descriptionOrdinal = reader.GetOrdinal("description");
  int numOrdinal = reader.GetOrdinal("num");
  int ph_atkOrdinal = reader.GetOrdinal("ph_atk");
  int mg_atkOrdinal = reader.GetOrdinal("mg_atk");
  int ph_defOrdinal = reader.GetOrdinal("ph_def");
  int mg_defOrdinal = reader.GetOrdinal("mg_def");
  int hpOrdinal = reader.GetOrdinal("hp");
  int ph_atk_enhanceOrdinal = reader.GetOrdinal("ph_atk_enhance");
  int mg_atk_enhanceOrdinal = reader.GetOrdinal("mg_atk_enhance");
  int ph_def_enhanceOrdinal = reader.GetOrdinal("ph_def_enhance");
  int mg_def_enhanceOrdinal = reader.GetOrdinal("mg_def_enhance");
  int hp_enhanceOrdinal = reader.GetOrdinal("hp_enhance");
  int skill_enhanceOrdinal = reader.GetOrdinal("skill_enhance");

    while (reader.Read())
    {
    int id = reader.GetInt32(idOrdinal);
    int set_id = reader.GetInt32(set_idOrdinal);
    int name = reader.GetInt32(nameOrdinal);
    int description = reader.GetInt32(descriptionOrdinal);
    int num = reader.GetInt32(numOrdinal);
    int ph_atk = reader.GetInt32(ph_atkOrdinal);
    int mg_atk = reader.GetInt32(mg_atkOrdinal);
    int ph_def = reader.GetInt32(ph_defOrdinal);
    int mg_def = reader.GetInt32(mg_defOrdinal);
    int hp = reader.GetInt32(hpOrdinal);
    float ph_atk_enhance = reader.GetFloat(ph_atk_enhanceOrdinal);
    float mg_atk_enhance = reader.GetFloat(mg_atk_enhanceOrdinal);
    float ph_def_enhance = reader.GetFloat(ph_def_enhanceOrdinal);
    float mg_def_enhance = reader.GetFloat(mg_def_enhanceOrdinal);
    float hp_enhance = reader.GetFloat(hp_enhanceOrdinal);
    float skill_enhance = reader.GetFloat(skill_enhanceOrdinal);

      equipment_set_info_data item = new equipment_set_info_data(id, set_id, name, description, num, ph_atk, mg_atk, ph_def, mg_def, hp, ph_atk_enhance, mg_atk_enhance, ph_def_enhance, mg_def_enhance, hp_enhance, skill_enhance);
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
  
  public static equipment_set_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
  {
    // With an empty cache this returns null immediately, whatever the table holds; it never reads
    // the database.
    if (null == dataList || dataList.Count <= 0)
    {
      return null;
    }
    // Each value string is parsed both as a float and as an int, and each column uses the parse
    // that fits its type. "1.5" gives 1.5 for ph_atk_enhance but 0 for hp, because int.TryParse
    // rejects it and leaves 0. Both parses use the current culture, so the accepted decimal
    // separator depends on the device settings.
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
      // Conditions are ANDed in col order, and checking stops at the first failure. A column name
      // not listed below filters nothing, and an empty col matches the first row. op and value
      // need at least as many entries as col.
      for (int j = 0; j < col.Length; j++)
      {
        string item = col[j];
        if ("id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].id, op[j], i_v[j]);
        }
        else if ("set_id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].set_id, op[j], i_v[j]);
        }
        else if ("name" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].name, op[j], i_v[j]);
        }
        else if ("description" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].description, op[j], i_v[j]);
        }
        else if ("num" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].num, op[j], i_v[j]);
        }
        else if ("ph_atk" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].ph_atk, op[j], i_v[j]);
        }
        else if ("mg_atk" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].mg_atk, op[j], i_v[j]);
        }
        else if ("ph_def" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].ph_def, op[j], i_v[j]);
        }
        else if ("mg_def" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].mg_def, op[j], i_v[j]);
        }
        else if ("hp" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].hp, op[j], i_v[j]);
        }
        else if ("ph_atk_enhance" == item)
        {
          // The six *_enhance columns go through FloatJudge against f_v; the ten integer columns
          // above go through IntJudge against i_v.
          flagTemp = flagTemp && FloatJudge(dataList[i].ph_atk_enhance, op[j], f_v[j]);
        }
        else if ("mg_atk_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].mg_atk_enhance, op[j], f_v[j]);
        }
        else if ("ph_def_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].ph_def_enhance, op[j], f_v[j]);
        }
        else if ("mg_def_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].mg_def_enhance, op[j], f_v[j]);
        }
        else if ("hp_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].hp_enhance, op[j], f_v[j]);
        }
        else if ("skill_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].skill_enhance, op[j], f_v[j]);
        }
        if (!flagTemp)
        {
          break;
        }
      }
            if (flagTemp)
            {
                // The first match in dataList order is returned as the cached object itself.
                return dataList[i];
            }
        }

        return null;
  }
  
  /// <summary>
  /// Applies the same per-row test as GetFirstDataByQuery but gathers every match into a new list.
  /// A null result means the cache is empty, while an empty list means the filter matched nothing.
  /// </summary>
  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
    // A new list, so adding to or removing from the result leaves dataList unchanged, although its
    // items are the cached objects.
    List<equipment_set_info_data> retList = new List<equipment_set_info_data>();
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
        else if ("set_id" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].set_id, op[j], i_v[j]);
        }
        else if ("name" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].name, op[j], i_v[j]);
        }
        else if ("description" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].description, op[j], i_v[j]);
        }
        else if ("num" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].num, op[j], i_v[j]);
        }
        else if ("ph_atk" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].ph_atk, op[j], i_v[j]);
        }
        else if ("mg_atk" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].mg_atk, op[j], i_v[j]);
        }
        else if ("ph_def" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].ph_def, op[j], i_v[j]);
        }
        else if ("mg_def" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].mg_def, op[j], i_v[j]);
        }
        else if ("hp" == item)
        {
          flagTemp = flagTemp && IntJudge(dataList[i].hp, op[j], i_v[j]);
        }
        else if ("ph_atk_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].ph_atk_enhance, op[j], f_v[j]);
        }
        else if ("mg_atk_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].mg_atk_enhance, op[j], f_v[j]);
        }
        else if ("ph_def_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].ph_def_enhance, op[j], f_v[j]);
        }
        else if ("mg_def_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].mg_def_enhance, op[j], f_v[j]);
        }
        else if ("hp_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].hp_enhance, op[j], f_v[j]);
        }
        else if ("skill_enhance" == item)
        {
          flagTemp = flagTemp && FloatJudge(dataList[i].skill_enhance, op[j], f_v[j]);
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
  /// Several order fields go to SelectWhere on the database, and readData merges the result into
  /// the cache, so that branch works before LoadAllData. A single order field is filtered and
  /// sorted in memory.
  /// </summary>
  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
  {
    if (orderItem.Length > 1)
    {
        SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*" }, col, op, value, orderItem, orderOp);
      return readData(reader);
    }
    List<equipment_set_info_data> retList = GetDataByQuery(col, op, value);
    if (null == retList)
    {
      return null;
    }
    // orderItem and orderOp each need at least one entry. Only the first entry of each is used
    // here.
    string orderField = orderItem[0];
    string orderType = orderOp[0];
    // The order field name must match a public field of equipment_set_info_data with the same
    // letter case, such as "hp_enhance".
    sortField = typeof(equipment_set_info_data).GetField(orderField);
    // Only "ASC", in any letter case, sorts ascending; every other orderOp value, "DESC" included,
    // sorts descending.
    if ("ASC" == orderType.ToUpper())
    {
      // List.Sort is not stable, so rows that tie on the sort field can come out in any relative
      // order.
      retList.Sort(AscSort);
    }
    else
    {
      retList.Sort(DescSort);
    }
    return retList;
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
  {
    // Filters first and then pages with a 1-based start through GetListByIndex.
    return GetListByIndex(GetDataByQuery(col, op, value), start, count);
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
  {
    // Pages after sorting, so start and count refer to positions in sorted order.
    return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value);
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp);
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, start, count);
  }

  public static List<equipment_set_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
  }
  
  public static void LoadAllData()
  {
    // Clearing first lets LoadAllData reload the table. Without it, Add would throw on the first
    // id already present.
    UnLoadAllData();
    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
    int idOrdinal = reader.GetOrdinal("id");
    int set_idOrdinal = reader.GetOrdinal("set_id");
    int nameOrdinal = reader.GetOrdinal("name");
    int descriptionOrdinal = reader.GetOrdinal("description");
    int numOrdinal = reader.GetOrdinal("num");
    int ph_atkOrdinal = reader.GetOrdinal("ph_atk");
    int mg_atkOrdinal = reader.GetOrdinal("mg_atk");
    int ph_defOrdinal = reader.GetOrdinal("ph_def");
    int mg_defOrdinal = reader.GetOrdinal("mg_def");
    int hpOrdinal = reader.GetOrdinal("hp");
    int ph_atk_enhanceOrdinal = reader.GetOrdinal("ph_atk_enhance");
    int mg_atk_enhanceOrdinal = reader.GetOrdinal("mg_atk_enhance");
    int ph_def_enhanceOrdinal = reader.GetOrdinal("ph_def_enhance");
    int mg_def_enhanceOrdinal = reader.GetOrdinal("mg_def_enhance");
    int hp_enhanceOrdinal = reader.GetOrdinal("hp_enhance");
    int skill_enhanceOrdinal = reader.GetOrdinal("skill_enhance");
    while (reader.Read())
    {
    int id = reader.GetInt32(idOrdinal);
    int set_id = reader.GetInt32(set_idOrdinal);
    int name = reader.GetInt32(nameOrdinal);
    int description = reader.GetInt32(descriptionOrdinal);
    int num = reader.GetInt32(numOrdinal);
    int ph_atk = reader.GetInt32(ph_atkOrdinal);
    int mg_atk = reader.GetInt32(mg_atkOrdinal);
    int ph_def = reader.GetInt32(ph_defOrdinal);
    int mg_def = reader.GetInt32(mg_defOrdinal);
    int hp = reader.GetInt32(hpOrdinal);
    float ph_atk_enhance = reader.GetFloat(ph_atk_enhanceOrdinal);
    float mg_atk_enhance = reader.GetFloat(mg_atk_enhanceOrdinal);
    float ph_def_enhance = reader.GetFloat(ph_def_enhanceOrdinal);
    float mg_def_enhance = reader.GetFloat(mg_def_enhanceOrdinal);
    float hp_enhance = reader.GetFloat(hp_enhanceOrdinal);
    float skill_enhance = reader.GetFloat(skill_enhanceOrdinal);
    equipment_set_info_data item = new equipment_set_info_data(id, set_id, name, description, num, ph_atk, mg_atk, ph_def, mg_def, hp, ph_atk_enhance, mg_atk_enhance, ph_def_enhance, mg_def_enhance, hp_enhance, skill_enhance);
      // dataMap and dataList receive the same object, so a later change to a row is visible
      // through both.
      dataMap.Add(id, item);
      dataList.Add(item);
    }
    DataBaseMgr.GetInstance().staticDBA.Close();
  }
  /// <summary>
  /// After this, GetDataById returns null, both in-memory query methods return null, and
  /// GetDataCount returns 0 until the next load.
  /// </summary>
  public static void UnLoadAllData()
  {
    dataMap.Clear();
    dataList.Clear();
  }


  /// <summary>
  /// star counts from 1: start 1 with count 3 takes list[0] to list[2], and start 4 on a list of 5
  /// returns list[3] and list[4]. A count of 0 or less gives an empty list, and a null list stays
  /// null. start must be at least 1, because list[j] throws for a negative j.
  /// </summary>
  private static List<equipment_set_info_data> GetListByIndex(List<equipment_set_info_data> list, int star, int count)
  {
    if (null == list)
    {
      return null;
    }
    List<equipment_set_info_data> retList = new List<equipment_set_info_data>();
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
  /// field's type. For a float field such as hp_enhance, 0.5 against 1.2 compares as floats and
  /// gives a negative result, so 0.5 sorts first. For an int field such as hp, the two values
  /// compare numerically.
  /// </summary>
  private static int AscSort(equipment_set_info_data one, equipment_set_info_data two)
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
  /// Computes the same comparison as AscSort and reverses its sign. hp_enhance 1.2 against 0.5
  /// returns -1, so 1.2 comes first, and equal values return 0.
  /// </summary>
  private static int DescSort(equipment_set_info_data one, equipment_set_info_data two)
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
        /// Turns the operator text into an integer comparison; "&lt;&gt;" and "!=" both mean not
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

   /// <summary>
   /// float.Epsilon is the smallest positive float, so "=" passes only when the difference is
   /// exactly zero. A value that parses to 0.3 matches a stored 0.3 only if both round to the same
   /// float. The ordering operators compare directly, and an unknown op returns false.
   /// </summary>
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
