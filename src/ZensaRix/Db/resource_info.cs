/*
 * Caches the resource_info table of a SQLite database in memory and answers filtered, sorted and
 * paged queries against that cache. LoadAllData fills the shared static dataMap and dataList from
 * a full table read. The query methods then scan dataList, so they return null until a load has
 * happened. Conditions come as three parallel arrays of column name, operator and value, and each
 * row is checked through the Judge helpers. Sorting on one key uses reflection through the static
 * sortField, while sorting on several keys goes back to the database and merges the rows it reads
 * into the cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using ZensaRix.Util;

namespace ZensaRix.Db
{
  public class resource_info
  {

    const string tableName = "resource_info";
    /// <summary>
    /// One table row. The public field names double as the column names that queries and sort keys
    /// refer to, so they must match those strings exactly; both the column switch and GetField
    /// compare by name.
    /// </summary>
    public class resource_info_data
    {
       public int id;

       public string icon;

       public int name;

       public int des;

      public resource_info_data()
      {
      }
      public resource_info_data(int id,string icon,int name,int des)
      {
          this.id = id;
          this.icon = icon;
          this.name = name;
          this.des = des;
       }
    }
  /// <summary>
  /// Rows keyed by id and kept in ascending id order. LoadAllData throws on a repeated id because
  /// SortedList.Add rejects duplicate keys.
  /// </summary>
  public static SortedList<int, resource_info_data> dataMap = new SortedList<int, resource_info_data>();
  /// <summary>
  /// Holds the same row objects as dataMap, but in the order the reader returned them; every scan
  /// and every unsorted result follows this order.
  /// </summary>
  public static List<resource_info_data> dataList = new List<resource_info_data>();
  /// <summary>
  /// Key chosen by the single-key sort overload and read by AscSort and DescSort. It is static, so
  /// it keeps the key of the most recent sort across calls.
  /// </summary>
  private static FieldInfo sortField;

  public static int GetDataCount()
  {
    return dataList.Count;
  }
  /// <summary>
  /// Runs the full filter and counts the matches; when the cache is empty the query gives null,
  /// which is reported here as 0.
  /// </summary>
  public static int GetDataCount(string[] col, string[] op, string[] value)
  {
    List<resource_info_data> list = GetDataByQuery(col, op, value);
    if (null == list)
    {
      return 0;
    }
    return list.Count;
  }

  public static resource_info_data GetDataById(int id)
  {
    if (!dataMap.ContainsKey(id))
    {
      return null;
    }
    return dataMap[id];
  }

        /// <summary>
        /// Turns a reader from SelectWhere into row objects. Rows whose id is not cached yet are
        /// added to dataMap and dataList. The returned list holds the newly built objects, even
        /// when a cached object with the same id already exists. The shared connection is closed
        /// after reading.
        /// </summary>
        private static List<resource_info_data> readData(SqliteDataReader reader)
        {
            List<resource_info_data> list = new List<resource_info_data>();
            int idIndex = reader.GetOrdinal("id");
            int iconIndex = reader.GetOrdinal("icon");
            int nameIndex = reader.GetOrdinal("name");
            int desIndex = reader.GetOrdinal("des");
            while (reader.Read())
            {
                int id = reader.GetInt32(idIndex);
                string icon = reader.GetString(iconIndex);
                int name = reader.GetInt32(nameIndex);
                int des = reader.GetInt32(desIndex);
                resource_info_data data = new resource_info_data(id,icon,name,des);
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                if (!dataList.Contains(dataMap[id]))
                {
                    dataList.Add(dataMap[id]);
                }
                list.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return list;
        }
  public static resource_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
  {
    if (null == dataList || 0 >= dataList.Count)
    {
      return null;
    }

    // Every value is parsed once up front. int.TryParse leaves 0 when the text is not an integer,
    // so "abc" or "2.5" compares as 0.
    float[] fv = new float[value.Length];
    int[] iv = new int[value.Length];
    int listLen = 0;
    int j = 0;
    for (j = 0, listLen = value.Length; j < listLen; j++)
    {
      float.TryParse(value[j], out fv[j]);
      int.TryParse(value[j], out iv[j]);
    }

    bool flag = true;
    int i;
    int len;
    // Returns the first row in dataList order for which every condition holds. A column name that
    // matches no field leaves flag unchanged, so an empty col array returns the first row.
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
        else if ("icon" == c)
        {
          flag = flag && StringJudge(dataList[i].icon,op[t],value[t]);
        }
        else if ("name" == c)
        {
          flag = flag && IntJudge(dataList[i].name,op[t],iv[t]);
        }
        else if ("des" == c)
        {
          flag = flag && IntJudge(dataList[i].des,op[t],iv[t]);
        }

        // Stops at the first failed condition, so the later ones are not evaluated for this row.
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
  /// Matches rows the same way as GetFirstDataByQuery but collects every match into a new list. An
  /// empty list means no row matched, while null means the cache is empty. Example: col
  /// {"id","des"}, op {"&gt;=","&lt;"}, value {"10","5"} keeps rows with id at least 10 and des
  /// below 5.
  /// </summary>
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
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
    List<resource_info_data> result = new List<resource_info_data>();

    bool flag = true;
    int i;
    int len;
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
        else if ("icon" == c)
        {
          flag = flag && StringJudge(dataList[i].icon,op[t],value[t]);
        }
        else if ("name" == c)
        {
          flag = flag && IntJudge(dataList[i].name,op[t],iv[t]);
        }
        else if ("des" == c)
        {
          flag = flag && IntJudge(dataList[i].des,op[t],iv[t]);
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
  /// With two or more order keys, the query goes to the database with all keys and is read through
  /// readData. With one key, the cached rows are filtered and then sorted in memory on orderItem[0]
  /// and orderOp[0], so orderItem must hold at least one entry.
  /// </summary>
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
        string[] orderOp)
  {
    if (orderItem.Length > 1)
    {
      SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value,
                                        orderItem, orderOp);
      return readData(reader);
    }

    List<resource_info_data> result = GetDataByQuery(col, op, value);
    if (null == result)
    {
      return null;
    }
    string orderKey = orderItem[0];
    string orderMethod = orderOp[0];
    // GetField returns null when orderKey names no public field, and both comparers then return 1
    // for every pair.
    sortField = typeof(resource_info_data).GetField(orderKey);
    // Any orderOp other than "ASC", in any letter case, sorts descending.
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
  /// Filters, then takes count rows beginning at the 1-based position start.
  /// </summary>
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
  {
    List<resource_info_data> sub = GetDataByQuery(col, op, value);
    return GetListByIndex(sub, start, count);
  }
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
        string[] orderItem, string[] orderOp, int start, int count)
  {
    List<resource_info_data> sub = GetDataByQuery(col, op, value, orderItem, orderOp);
    return GetListByIndex(sub, start, count);
  }

  /// <summary>
  /// Delegates to the three-argument overload.
  /// </summary>
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value);
  }
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem,
        string[] orderOp, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp);
  }
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, start, count);
  }
  public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
        string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
  {
    return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
  }

  /// <summary>
  /// Clears the cache first so that a reload replaces the cached rows rather than appending to
  /// them. It then reads every row and closes the shared connection.
  /// </summary>
  public static void LoadAllData()
  {
    UnLoadAllData();
    SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
    int idIndex = reader.GetOrdinal("id");
    int iconIndex = reader.GetOrdinal("icon");
    int nameIndex = reader.GetOrdinal("name");
    int desIndex = reader.GetOrdinal("des");
    while(reader.Read())
    {
    int id = reader.GetInt32(idIndex);
    string icon = reader.GetString(iconIndex);
    int name = reader.GetInt32(nameIndex);
    int des = reader.GetInt32(desIndex);
    resource_info_data data = new resource_info_data(id,icon,name,des);
     dataMap.Add(id, data);
     dataList.Add(data);
      }
    DataBaseMgr.GetInstance().staticDBA.Close();
  }

  public static void UnLoadAllData()
  {
    dataMap.Clear();
    dataList.Clear();
  }
  /// <summary>
  /// Copies count rows starting at the 1-based position star and stops early at the end of the
  /// list. Example: with five rows, star 4 and count 3 give indices 3 and 4 only. A null list is
  /// returned as null.
  /// </summary>
  private static List<resource_info_data> GetListByIndex(List<resource_info_data> list, int star, int count)
  {
    if (null == list)
    {
      return null;
    }
    List<resource_info_data> result = new List<resource_info_data>();
    int i = 0;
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
  /// Orders rows by the value of sortField. For an int field, Int32.CompareTo receives the second
  /// row's boxed int and compares the two numerically.
  /// </summary>
  private static int AscSort(resource_info_data one, resource_info_data two)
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
  /// Computes the same comparison as AscSort and flips its sign, so equal keys stay 0 and larger
  /// values come first.
  /// </summary>
  private static int DescSort(resource_info_data one, resource_info_data two)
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
  /// Applies a textual operator to two integers. Any operator other than =, &gt;, &gt;=, &lt;,
  /// &lt;=, &lt;&gt; and != yields false, so that condition fails for every row.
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
  /// Float version of IntJudge. For "=", two values count as equal only when their difference is
  /// below float.Epsilon, the smallest positive float.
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
  /// Strings support only =, &lt;&gt; and !=, compared ordinally and case-sensitively; any other
  /// operator yields false.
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
