/*
 * Loads every reward_info row from the SQLite database into static collections and filters, sorts
 * and pages those rows on request. LoadAllData must run before the in-memory queries, which return
 * null while dataList is empty. Each query takes parallel arrays of column, operator and value
 * strings; the values are parsed to int once and compared field by field, since every field of a
 * row is an int. Single-key ordering sorts the cached matches by reflection on the shared
 * sortField, whereas multi-key ordering issues a SelectWhere to the database and folds any new
 * rows into the cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using ZensaRix.Util;

namespace ZensaRix.Db
{
  public class reward_info
  {

    const string tableName = "reward_info";
    /// <summary>
    /// One table row made of int fields only: id, type, two pvp_rank fields, rankingID, six
    /// numbered item*_type and reward*_num pairs, and wbreward_type. Each field name must equal its
    /// column name, because queries and sort keys find fields by comparing strings.
    /// </summary>
    public class reward_info_data
    {
       public int id;

       public int type;

       public int pvp_rank_limit;

       public int pvp_rank_caps;

       public int rankingID;

       public int item1_type;

       public int reward1_num;

       public int item2_type;

       public int reward2_num;

       public int item3_type;

       public int reward3_num;

       public int item4_type;

       public int reward4_num;

       public int item5_type;

       public int reward5_num;

       public int item6_type;

       public int reward6_num;

       /// <summary>
       ///榜单对应的奖励类型
       /// </summary>
       public int wbreward_type;

      public reward_info_data()
      {
      }
      /// <summary>
      /// Takes the values in the column order used by readData and LoadAllData. Arguments are all
      /// int and are matched by position only, so a swapped pair would compile but store values in
      /// the wrong fields.
      /// </summary>
      public reward_info_data(int id,int type,int pvp_rank_limit,int pvp_rank_caps,int rankingID,int item1_type,int reward1_num,int item2_type,int reward2_num,int item3_type,int reward3_num,int item4_type,int reward4_num,int item5_type,int reward5_num,int item6_type,int reward6_num,int wbreward_type)
      {
          this.id = id;
          this.type = type;
          this.pvp_rank_limit = pvp_rank_limit;
          this.pvp_rank_caps = pvp_rank_caps;
          this.rankingID = rankingID;
          this.item1_type = item1_type;
          this.reward1_num = reward1_num;
          this.item2_type = item2_type;
          this.reward2_num = reward2_num;
          this.item3_type = item3_type;
          this.reward3_num = reward3_num;
          this.item4_type = item4_type;
          this.reward4_num = reward4_num;
          this.item5_type = item5_type;
          this.reward5_num = reward5_num;
          this.item6_type = item6_type;
          this.reward6_num = reward6_num;
          this.wbreward_type = wbreward_type;
       }
    }
  /// <summary>
  /// Rows keyed by id in ascending order and looked up by GetDataById. A repeated id makes
  /// LoadAllData throw, since SortedList.Add rejects duplicate keys.
  /// </summary>
  public static SortedList<int, reward_info_data> dataMap = new SortedList<int, reward_info_data>();
  /// <summary>
  /// Same objects as dataMap, kept in read order; scans and unsorted query results follow this
  /// order.
  /// </summary>
  public static List<reward_info_data> dataList = new List<reward_info_data>();
  /// <summary>
  /// Sort key shared by AscSort and DescSort. The single-key order overload sets it immediately
  /// before List.Sort, and it keeps that value afterwards.
  /// </summary>
  private static FieldInfo sortField;

  public static int GetDataCount()
  {
    return dataList.Count;
  }
  /// <summary>
  /// Counts the rows that pass the filter; the null result of an empty cache is reported as 0.
  /// </summary>
  public static int GetDataCount(string[] col, string[] op, string[] value)
  {
    List<reward_info_data> list = GetDataByQuery(col, op, value);
    if (null == list)
    {
      return 0;
    }
    return list.Count;
  }

  /// <summary>
  /// Returns the cached row for id, or null when that id was not loaded.
  /// </summary>
  public static reward_info_data GetDataById(int id)
  {
    if (!dataMap.ContainsKey(id))
    {
      return null;
    }
    return dataMap[id];
  }

        /// <summary>
        /// Builds rows from a reader returned by SelectWhere. Ordinals are looked up once before
        /// the loop rather than per row. New ids are added to the cache. The returned list holds
        /// the objects built here, not the cached ones, so two objects with equal content can exist
        /// for the same id.
        /// </summary>
        private static List<reward_info_data> readData(SqliteDataReader reader)
        {
            List<reward_info_data> list = new List<reward_info_data>();
            int idIndex = reader.GetOrdinal("id");
            int typeIndex = reader.GetOrdinal("type");
            int pvp_rank_limitIndex = reader.GetOrdinal("pvp_rank_limit");
            int pvp_rank_capsIndex = reader.GetOrdinal("pvp_rank_caps");
            int rankingIDIndex = reader.GetOrdinal("rankingID");
            int item1_typeIndex = reader.GetOrdinal("item1_type");
            int reward1_numIndex = reader.GetOrdinal("reward1_num");
            int item2_typeIndex = reader.GetOrdinal("item2_type");
            int reward2_numIndex = reader.GetOrdinal("reward2_num");
            int item3_typeIndex = reader.GetOrdinal("item3_type");
            int reward3_numIndex = reader.GetOrdinal("reward3_num");
            int item4_typeIndex = reader.GetOrdinal("item4_type");
            int reward4_numIndex = reader.GetOrdinal("reward4_num");
            int item5_typeIndex = reader.GetOrdinal("item5_type");
            int reward5_numIndex = reader.GetOrdinal("reward5_num");
            int item6_typeIndex = reader.GetOrdinal("item6_type");
            int reward6_numIndex = reader.GetOrdinal("reward6_num");
            int wbreward_typeIndex = reader.GetOrdinal("wbreward_type");
            while (reader.Read())
            {
                int id = reader.GetInt32(idIndex);
                int type = reader.GetInt32(typeIndex);
                int pvp_rank_limit = reader.GetInt32(pvp_rank_limitIndex);
                int pvp_rank_caps = reader.GetInt32(pvp_rank_capsIndex);
                int rankingID = reader.GetInt32(rankingIDIndex);
                int item1_type = reader.GetInt32(item1_typeIndex);
                int reward1_num = reader.GetInt32(reward1_numIndex);
                int item2_type = reader.GetInt32(item2_typeIndex);
                int reward2_num = reader.GetInt32(reward2_numIndex);
                int item3_type = reader.GetInt32(item3_typeIndex);
                int reward3_num = reader.GetInt32(reward3_numIndex);
                int item4_type = reader.GetInt32(item4_typeIndex);
                int reward4_num = reader.GetInt32(reward4_numIndex);
                int item5_type = reader.GetInt32(item5_typeIndex);
                int reward5_num = reader.GetInt32(reward5_numIndex);
                int item6_type = reader.GetInt32(item6_typeIndex);
                int reward6_num = reader.GetInt32(reward6_numIndex);
                int wbreward_type = reader.GetInt32(wbreward_typeIndex);
                reward_info_data data = new reward_info_data(id,type,pvp_rank_limit,pvp_rank_caps,rankingID,item1_type,reward1_num,item2_type,reward2_num,item3_type,reward3_num,item4_type,reward4_num,item5_type,reward5_num,item6_type,reward6_num,wbreward_type);
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                // List.Contains uses the default equality of the class, which compares references
                // here, so this check finds the object that dataMap holds.
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                list.Add(data);
            }
            // Closes the shared connection once the reader is drained; nothing may read from this
            // reader afterwards.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return list;
        }
  /// <summary>
  /// Returns the first row in dataList order that meets every condition, or null when none does or
  /// the cache is empty. Example: col {"type","rankingID"}, op {"=","="}, value {"2","7"} returns
  /// the earliest row with type 2 and rankingID 7.
  /// </summary>
  public static reward_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
  {
    if (null == dataList || 0 >= dataList.Count)
    {
      return null;
    }

    float[] fv = new float[value.Length];
    int[] iv = new int[value.Length];
    int listLen = 0;
    int j = 0;
    // Parses each value once. int.TryParse stores 0 on failure, so a non-numeric value such as "x"
    // is compared as 0; the column and operator arrays are indexed by the same t, so all three
    // arrays must be at least as long as col.
    for (j = 0, listLen = value.Length; j < listLen; j++)
    {
      float.TryParse(value[j], out fv[j]);
      int.TryParse(value[j], out iv[j]);
    }

    bool flag = true;
    int i;
    int len;
    for (i = 0, len = dataList.Count; i < len; i++)
    {
      flag = true;
      // Conditions are ANDed together. A column name that matches no field skips its branch,
      // leaves flag true and so adds no constraint; with an empty col array every row matches.
      for (int t = 0; t < col.Length; t++)
      {
        string c = col[t];
        if ("id" == c)
        {
          flag = flag && IntJudge(dataList[i].id,op[t],iv[t]);
        }
        else if ("type" == c)
        {
          flag = flag && IntJudge(dataList[i].type,op[t],iv[t]);
        }
        else if ("pvp_rank_limit" == c)
        {
          flag = flag && IntJudge(dataList[i].pvp_rank_limit,op[t],iv[t]);
        }
        else if ("pvp_rank_caps" == c)
        {
          flag = flag && IntJudge(dataList[i].pvp_rank_caps,op[t],iv[t]);
        }
        else if ("rankingID" == c)
        {
          flag = flag && IntJudge(dataList[i].rankingID,op[t],iv[t]);
        }
        else if ("item1_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item1_type,op[t],iv[t]);
        }
        else if ("reward1_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward1_num,op[t],iv[t]);
        }
        else if ("item2_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item2_type,op[t],iv[t]);
        }
        else if ("reward2_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward2_num,op[t],iv[t]);
        }
        else if ("item3_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item3_type,op[t],iv[t]);
        }
        else if ("reward3_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward3_num,op[t],iv[t]);
        }
        else if ("item4_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item4_type,op[t],iv[t]);
        }
        else if ("reward4_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward4_num,op[t],iv[t]);
        }
        else if ("item5_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item5_type,op[t],iv[t]);
        }
        else if ("reward5_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward5_num,op[t],iv[t]);
        }
        else if ("item6_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item6_type,op[t],iv[t]);
        }
        else if ("reward6_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward6_num,op[t],iv[t]);
        }
        else if ("wbreward_type" == c)
        {
          flag = flag && IntJudge(dataList[i].wbreward_type,op[t],iv[t]);
        }

        // Breaks out at the first failing condition, so the remaining columns of this row are not
        // tested.
        if (!flag)
        {
          break;
        }
      }
      if (flag)
      {
        return dataList[i];
      }
    }
    return null;
  }
  /// <summary>
  /// Returns every cached row meeting all conditions, in dataList order. An empty list means no
  /// match; null means nothing is loaded. Example: op {"&gt;=","&lt;="} on pvp_rank_limit and
  /// pvp_rank_caps with values {"1","10"} keeps rows whose limit is at least 1 and whose caps is at
  /// most 10.
  /// </summary>
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
  {
    if (null == dataList || 0 >= dataList.Count)
    {
      return null;
    }

    float[] fv = new float[value.Length];
    int[] iv = new int[value.Length];
    int listLen = 0;
    int j = 0;
    for (j = 0, listLen = value.Length; j < listLen; j++)
    {
      float.TryParse(value[j], out fv[j]);
      int.TryParse(value[j], out iv[j]);
    }
    List<reward_info_data> result = new List<reward_info_data>();

    bool flag = true;
    int i;
    int len;
    // Scans every row; flag is reset for each row so that one row's failure does not carry into
    // the next.
    for (i = 0, len = dataList.Count; i < len; i++)
    {
      flag = true;
      for (int t = 0; t < col.Length; t++)
      {
        string c = col[t];
        if ("id" == c)
        {
          flag = flag && IntJudge(dataList[i].id,op[t],iv[t]);
        }
        else if ("type" == c)
        {
          flag = flag && IntJudge(dataList[i].type,op[t],iv[t]);
        }
        else if ("pvp_rank_limit" == c)
        {
          flag = flag && IntJudge(dataList[i].pvp_rank_limit,op[t],iv[t]);
        }
        else if ("pvp_rank_caps" == c)
        {
          flag = flag && IntJudge(dataList[i].pvp_rank_caps,op[t],iv[t]);
        }
        else if ("rankingID" == c)
        {
          flag = flag && IntJudge(dataList[i].rankingID,op[t],iv[t]);
        }
        else if ("item1_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item1_type,op[t],iv[t]);
        }
        else if ("reward1_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward1_num,op[t],iv[t]);
        }
        else if ("item2_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item2_type,op[t],iv[t]);
        }
        else if ("reward2_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward2_num,op[t],iv[t]);
        }
        else if ("item3_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item3_type,op[t],iv[t]);
        }
        else if ("reward3_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward3_num,op[t],iv[t]);
        }
        else if ("item4_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item4_type,op[t],iv[t]);
        }
        else if ("reward4_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward4_num,op[t],iv[t]);
        }
        else if ("item5_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item5_type,op[t],iv[t]);
        }
        else if ("reward5_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward5_num,op[t],iv[t]);
        }
        else if ("item6_type" == c)
        {
          flag = flag && IntJudge(dataList[i].item6_type,op[t],iv[t]);
        }
        else if ("reward6_num" == c)
        {
          flag = flag && IntJudge(dataList[i].reward6_num,op[t],iv[t]);
        }
        else if ("wbreward_type" == c)
        {
          flag = flag && IntJudge(dataList[i].wbreward_type,op[t],iv[t]);
        }

        if (!flag)
        {
          break;
        }
      }
      if (flag)
      {
        result.Add(dataList[i]);
      }
    }
    return result;
  }
  /// <summary>
  /// Chooses where sorting happens. Several order keys send the whole query to the database through
  /// SelectWhere, and readData builds the result. A single key filters the cache and sorts it by
  /// reflection on that one field, so orderOp[0] must exist as well.
  /// </summary>
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
        string[] orderOp)
  {
    if (orderItem.Length > 1)
    {
      SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value,
                                        orderItem, orderOp);
      return readData(reader);
    }

    List<reward_info_data> result = GetDataByQuery(col, op, value);
    if (null == result)
    {
      return null;
    }
    string orderKey = orderItem[0];
    string orderMethod = orderOp[0];
    // A name that is not a public field of reward_info_data gives null here, and the comparers
    // then answer 1 for every pair.
    sortField = typeof(reward_info_data).GetField(orderKey);
    // Compares after ToUpper, so "asc" also sorts ascending; every other text sorts descending.
    if ("ASC" == orderMethod.ToUpper())
    {
      result.Sort(AscSort);
    }
    else
    {
      result.Sort(DescSort);
    }
    return result;
  }
  /// <summary>
  /// Filters, then keeps count rows starting from the 1-based position start.
  /// </summary>
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
  {
    List<reward_info_data> sub = GetDataByQuery(col, op, value);
    return GetListByIndex(sub, start, count);
  }
  /// <summary>
  /// Sorts first and pages afterwards, so start counts positions within the sorted order.
  /// </summary>
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
        string[] orderItem, string[] orderOp, int start, int count)
  {
    List<reward_info_data> sub = GetDataByQuery(col, op, value, orderItem, orderOp);
    return GetListByIndex(sub, start, count);
  }

  /// <summary>
  /// Delegates to the three-argument overload with the same conditions.
  /// </summary>
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value);
  }
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
        string[] orderOp, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp);
  }
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, start, count);
  }
  public static List<reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
        string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
  }

  /// <summary>
  /// Rebuilds the cache from a full table read. Unlike readData, it adds rows without checking for
  /// existing ids, which is only possible because UnLoadAllData has just emptied both collections.
  /// </summary>
  public static void LoadAllData()
  {
    UnLoadAllData();
    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
    // Looks up each column ordinal once by name. A missing column fails here before any row is
    // read, leaving the cache empty.
    int idIndex = reader.GetOrdinal("id");
    int typeIndex = reader.GetOrdinal("type");
    int pvp_rank_limitIndex = reader.GetOrdinal("pvp_rank_limit");
    int pvp_rank_capsIndex = reader.GetOrdinal("pvp_rank_caps");
    int rankingIDIndex = reader.GetOrdinal("rankingID");
    int item1_typeIndex = reader.GetOrdinal("item1_type");
    int reward1_numIndex = reader.GetOrdinal("reward1_num");
    int item2_typeIndex = reader.GetOrdinal("item2_type");
    int reward2_numIndex = reader.GetOrdinal("reward2_num");
    int item3_typeIndex = reader.GetOrdinal("item3_type");
    int reward3_numIndex = reader.GetOrdinal("reward3_num");
    int item4_typeIndex = reader.GetOrdinal("item4_type");
    int reward4_numIndex = reader.GetOrdinal("reward4_num");
    int item5_typeIndex = reader.GetOrdinal("item5_type");
    int reward5_numIndex = reader.GetOrdinal("reward5_num");
    int item6_typeIndex = reader.GetOrdinal("item6_type");
    int reward6_numIndex = reader.GetOrdinal("reward6_num");
    int wbreward_typeIndex = reader.GetOrdinal("wbreward_type");
    while(reader.Read())
    {
    int id = reader.GetInt32(idIndex);
    int type = reader.GetInt32(typeIndex);
    int pvp_rank_limit = reader.GetInt32(pvp_rank_limitIndex);
    int pvp_rank_caps = reader.GetInt32(pvp_rank_capsIndex);
    int rankingID = reader.GetInt32(rankingIDIndex);
    int item1_type = reader.GetInt32(item1_typeIndex);
    int reward1_num = reader.GetInt32(reward1_numIndex);
    int item2_type = reader.GetInt32(item2_typeIndex);
    int reward2_num = reader.GetInt32(reward2_numIndex);
    int item3_type = reader.GetInt32(item3_typeIndex);
    int reward3_num = reader.GetInt32(reward3_numIndex);
    int item4_type = reader.GetInt32(item4_typeIndex);
    int reward4_num = reader.GetInt32(reward4_numIndex);
    int item5_type = reader.GetInt32(item5_typeIndex);
    int reward5_num = reader.GetInt32(reward5_numIndex);
    int item6_type = reader.GetInt32(item6_typeIndex);
    int reward6_num = reader.GetInt32(reward6_numIndex);
    int wbreward_type = reader.GetInt32(wbreward_typeIndex);
    reward_info_data data = new reward_info_data(id,type,pvp_rank_limit,pvp_rank_caps,rankingID,item1_type,reward1_num,item2_type,reward2_num,item3_type,reward3_num,item4_type,reward4_num,item5_type,reward5_num,item6_type,reward6_num,wbreward_type);
     // Adds the same object to both collections, so a change made through one is seen through the
     // other.
     dataMap.Add(id, data);
     dataList.Add(data);
      }
    // Closes the shared connection after the reader is exhausted, as readData does.
    DataBaseMgr.GetInstance().staticDBA.Close();
  }

  /// <summary>
  /// Empties both collections, after which the in-memory queries return null until the next load.
  /// </summary>
  public static void UnLoadAllData()
  {
    dataMap.Clear();
    dataList.Clear();
  }
  /// <summary>
  /// Returns up to count rows starting at the 1-based position star. Example: with four rows, star
  /// 2 and count 5 yield indices 1, 2 and 3, then stop at the end of the list. A null input, as
  /// given for an empty cache, is returned as null.
  /// </summary>
  private static List<reward_info_data> GetListByIndex(List<reward_info_data> list, int star, int count)
  {
    if (null == list)
    {
      return null;
    }
    List<reward_info_data> result = new List<reward_info_data>();
    int i = 0;
    // Converts the 1-based start to a 0-based index.
    int index = star - 1;
    while (i < count)
    {
      if (list.Count <= index)
      {
        return result;
      }
      result.Add(list[index]);

      ++i;
      ++index;
    }
    return result;
  }
  /// <summary>
  /// Compares two rows by the field held in sortField. Every field of this row type is an int, so
  /// the int branch applies: Int32.CompareTo receives the second value boxed and returns a
  /// negative, zero or positive number.
  /// </summary>
  private static int AscSort(reward_info_data one, reward_info_data two)
  {
    if (null == sortField)
    {
      return 1;
    }

    object x1 = sortField.GetValue(one);

    if (sortField.FieldType == typeof(string))
    {
      return (x1.ToString()).CompareTo(sortField.GetValue(two));
    }
    else if (sortField.FieldType == typeof(float))
    {
      return Convert.ToSingle(x1).CompareTo(sortField.GetValue(two));
    }
    else if (sortField.FieldType == typeof(int))
    {
      return Convert.ToInt32(x1).CompareTo(sortField.GetValue(two));
    }

    return 1;
  }
  /// <summary>
  /// Uses the same field comparison as AscSort and then inverts the result, so that larger values
  /// sort first.
  /// </summary>
  private static int DescSort(reward_info_data one, reward_info_data two)
  {
    if (null == sortField)
    {
      return 1;
    }
    int result = 0;
    object x1 = sortField.GetValue(one);

    if (sortField.FieldType == typeof(string))
    {
      result = (x1.ToString()).CompareTo(sortField.GetValue(two));
    }
    else if (sortField.FieldType == typeof(float))
    {
      result = Convert.ToSingle(x1).CompareTo(sortField.GetValue(two));
    }
    else if (sortField.FieldType == typeof(int))
    {
      result = Convert.ToInt32(x1).CompareTo(sortField.GetValue(two));
    }

    // Maps a positive result to -1 and a negative one to 1, leaving equal values at 0.
    if (0 < result)
    {
      return -1;
    }
    else if (0 > result)
    {
      return 1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Evaluates value op parvalue for the six comparison operators. "&lt;&gt;" and "!=" mean the
  /// same thing. Any other operator text gives false, which makes the whole row fail that
  /// condition.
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
  /// Float version of IntJudge. "=" holds only when the difference is smaller than float.Epsilon,
  /// the smallest positive float, so it amounts to exact equality.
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
  /// <summary>
  /// Compares strings ordinally and case-sensitively, and supports only equality and inequality;
  /// ordering operators yield false.
  /// </summary>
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
