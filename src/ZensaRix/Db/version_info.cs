/*
 * Caches the version_info table in memory. Each row holds a single int ver and is stored both in
 * dataMap, sorted by ver, and in dataList, in read order. LoadAllData fills the cache and must run
 * before the counting, lookup and filtering calls, which see only cached rows and give null or
 * zero while it is empty. Filters pass parallel col, op and value arrays whose conditions must all
 * hold, and "ver" is the only recognised column. Sorting on one field uses a reflected field kept
 * in static state, while sorting on several sends the query to the database and merges the results
 * into the cache.
 */
namespace ZensaRix.Db 
{ 
 using System.Collections.Generic; 
 using System.Reflection;
 using System;
 using Mono.Data.Sqlite;
  
      /// <summary>
      /// Everything is static, so one cache serves the whole process.
      /// </summary>
      public  class version_info 
      { 
          private const string tableName = "version_info";
          
          /// <summary>
          /// One table row. The field name ver matches the column name, which the reflection-based
          /// sort depends on.
          /// </summary>
          public class version_info_data 
          { 
              public version_info_data() {} 
              public version_info_data(int ver)

              {
                  this.ver = ver;
              } 
                  
                  public int ver; 
                        } 
            /// <summary>
            /// Keyed by ver. Loading a table with a repeated ver throws, while readData keeps
            /// whichever row for a ver arrived first.
            /// </summary>
            public static SortedList<int, version_info_data> dataMap = new SortedList<int, version_info_data> (); 
          public static List<version_info_data> dataList = new List<version_info_data> (); 
          //获取数据条数     
          public  static int GetDataCount() 
          { 
              return dataList.Count; 
          }    
          
          //按查询条件获取数据条数 
          public  static int GetDataCount(string[] col, string[] op, string[] value) 
          { 
              // An empty cache makes GetDataByQuery return null, which is reported here as 0.
              List<version_info_data> arr = GetDataByQuery(col, op, value); 
              
              if (null == arr) 
                  return 0; 
              
              return arr.Count; 
              
          } 
          
          //按ID获取数据对象  
          public static version_info_data GetDataById(int id) 
          { 
              
              // id is a ver value, not a position. Null also results when LoadAllData has not run.
              if (!dataMap.ContainsKey(id)) 
                  return null; 
              
              return dataMap [id]; 
          } 

          /// <summary>
          /// Builds a row object for each database row, returns them all and caches any ver not
          /// already held. For a ver that was cached earlier, the returned object is a new copy,
          /// not the cached instance.
          /// </summary>
          private static List<version_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
          {
              List<version_info_data> list = new List<version_info_data> ();
              
              int verOrd = reader.GetOrdinal ("ver"); 
              
              while (reader.Read ()) { 
                  int ver = reader.GetInt32 (verOrd); 
                  
                  version_info_data data = new version_info_data (ver);
                  // Existing cache entries win, and the new object goes only into the returned
                  // list.
                  if (!dataMap.ContainsKey (ver)) { 
                      dataMap.Add (ver, data); 
                  } 
                  
                  // Reference comparison, so the row cached for this version is checked rather
                  // than the freshly built one, and rows already cached are not appended again.
                  if (!dataList.Contains (dataMap[ver])) { 
                      dataList.Add (dataMap[ver]); 
                  } 
                  
                  list.Add (data);
              } 
              
              // Leaves the shared database accessor closed once the reader has been read to the
              // end.
              DataBaseMgr.GetInstance().staticDBA.Close ();
              return list;

          }
          
          //按查询条件获取数据对象  
          public static version_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) 
          { 
              // An empty cache gives null. op and value are read at every index of col, so they
              // must be at least as long as col.
              if (null == dataList || 0 >= dataList.Count) { 
                  return null; 
              } 
              
              float[] vSingle = new float[value.Length]; 
              int[] vInt = new int[value.Length]; 
              
              // Values that int.TryParse cannot read become 0, so a filter on "1.2" tests against
              // 0.
              for (int i = 0, count = value.Length; i < count; i++) { 
                  float.TryParse (value [i], out vSingle [i]); 
                  int.TryParse (value [i], out vInt [i]); 
              } 
              
              bool ret = true; 
              
              for (int i = 0, count = dataList.Count; i < count; i++) { 
                  ret = true; 
                  
                  // Conditions are ANDed, and checking stops at the first failure. Any column
                  // other than "ver" is skipped without affecting the match. Example: col {"ver"},
                  // op {">"} and value {"3"} return the first cached row whose ver exceeds 3.
                  for (int j = 0; j < col.Length; j++) { 
                      string key = col [j]; 
                
                      if ("ver" == key) {
                          ret = ret && IntJudge (dataList [i].ver, op [j], vInt [j]);
                      }
                
                      if (!ret) {
                          break;
                      }
                  } 
                  
                  // An empty col array lets every row pass, so the first cached row is returned.
                  if (ret) 
                      return dataList [i]; 
              }
                 
              return null;
          } 
          
          //按查询条件获取数据对象  
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value) 
          { 
              // Null signals an empty cache, as distinct from an empty result list.
              if (null == dataList || 0 >= dataList.Count) { 
                  return null; 
              } 
                   
              float[] vSingle = new float[value.Length]; 
              int[] vInt = new int[value.Length]; 
              
              for (int i = 0, count = value.Length; i < count; i++) { 
                  float.TryParse (value [i], out vSingle [i]); 
                  int.TryParse (value [i], out vInt [i]); 
              } 
              
              List<version_info_data> list = new List<version_info_data> (); 
              bool ret = true; 
              
              for (int i = 0, count = dataList.Count; i < count; i++) { 
                  ret = true; 
                
                  for (int j = 0; j < col.Length; j++) { 
                      string key = col [j]; 
                                  
                      if ("ver" == key) {
                          ret = ret && IntJudge (dataList [i].ver, op [j], vInt [j]);
                      }
                
                      if (!ret) {
                          break;
                      }
                  } 
                  
                  if (ret) 
                      list.Add(dataList [i]); 
              }
              
              return list;
          } 
          
          //按查询条件获取数据对象  
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) 
          { 
              // Two or more order columns delegate to SelectWhere and readData, which also add new
              // rows to the cache. One column filters and sorts the cache instead, and that branch
              // needs at least one entry in both orderItem and orderOp.
              if (orderItem.Length > 1) {
                  SqliteDataReader sqlreader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value,orderItem,orderOp); 
                  return readData(sqlreader);
              }else{
                  List<version_info_data> ret = GetDataByQuery(col, op, value);
                  if (null == ret) {
                      return null;
                  }
                  string ai = orderItem [0]; 
                  string ao = orderOp [0]; 
                  // Must be set before Sort, because the comparers read it. The name is matched
                  // case-sensitively, and an unknown name leaves the field null, so every
                  // comparison returns 1.
                  sortField = typeof(version_info_data).GetField (ai);
                  // The check ignores case, and any value other than ASC sorts descending.
                  if ("ASC" == ao.ToUpper ()) { 
                      ret.Sort (AscSort); 
                      
                  } else { 
                      ret.Sort (DescSort);   
                  } 
                  return ret;
              }

          } 

          //按查询条件拍照 然后截取查询 
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) 
          { 
              // start counts from 1, so start 2 with count 2 returns the second and third matches.
              return GetListByIndex(GetDataByQuery(col, op, value), start, count); 
          } 
          
          //按查询条件拍照 然后截取查询  
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) 
          { 
              return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count); 
          } 
          
          /// <summary>
          /// items is ignored here and in the overloads below; each forwards to the same call
          /// without it.
          /// </summary>
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) { 
              return GetDataByQuery(col, op, value);
          } 
          
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) { 
              return GetDataByQuery(col, op, value, orderItem, orderOp);
          } 
          
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) { 
              
              return GetDataByQuery(col, op, value, start, count);
          } 
          
          public static List<version_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) { 
             
              return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
          } 
          
          //加载并保存所有数据对象 
          public static void LoadAllData() 
          { 
              // Reloading replaces the cache, because it is emptied first.
              UnLoadAllData(); 
              
              SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName); 
              
              int verOrd = reader.GetOrdinal ("ver"); 
              
              while (reader.Read ()) { 
                  int ver = reader.GetInt32 (verOrd); 
                  
                  version_info_data data = new version_info_data (ver);
                  // Add throws on a duplicate ver, which stops the load with the earlier rows
                  // already cached.
                  dataMap.Add (ver, data); 
                  dataList.Add (data); 
              } 
              
              DataBaseMgr.GetInstance ().staticDBA.Close (); 
          } 
          
          public static void UnLoadAllData() 
          { 
              dataMap.Clear (); 
              dataList.Clear (); 
          } 
          
          /// <summary>
          /// Takes up to count items beginning at the 1-based position star and stops early at the
          /// end of list. With 4 items, star 3 and count 5, it returns the items at indexes 2 and
          /// 3. star must be at least 1, since a lower value makes index negative and list[index]
          /// would throw. A null list returns null.
          /// </summary>
          private static List<version_info_data> GetListByIndex(List<version_info_data> list, int star, int count) {
                 
              if (null == list) { 
                  return null; 
              } 
              
              List<version_info_data> ret = new List<version_info_data> (); 
              int get = 0; 
              int index = star - 1; 
              
              while (get < count) { 
                      
                  if (list.Count <= index) { 
                      return ret; 
                  } 
                  
                  ret.Add (list [index]); 
                  ++get; 
                  ++index; 
              } 

              return ret; 
          } 

          /// <summary>
          /// Static and shared by all callers. It is written by the ordered GetDataByQuery and read
          /// only by the two comparers.
          /// </summary>
          private static FieldInfo sortField=null; 
          
          /// <summary>
          /// Orders by the reflected field's value. ver is an int, so the int branch compares the
          /// unboxed first value with the boxed second one.
          /// </summary>
          private static int AscSort(version_info_data one, version_info_data two) { 
                  
              if (null == sortField) 
                  return 1; 
              
              object value = sortField.GetValue (one); 
              
              if (sortField.FieldType == typeof(string)) { 
                      
                  return value.ToString().CompareTo(sortField.GetValue (two)); 
              } else if (sortField.FieldType == typeof(float)) { 
                      
                  return Convert.ToSingle(value).CompareTo(sortField.GetValue (two)); 
              } else if (sortField.FieldType == typeof(int)) { 
                      
                  return Convert.ToInt32(value).CompareTo (sortField.GetValue (two)); 
              } 
                  
              return 1; 
          } 
          
          /// <summary>
          /// Reverses the result of AscSort. For ver 2 against ver 5, the ascending result is -1
          /// and the result here is 1, so 5 comes first.
          /// </summary>
          private static int DescSort(version_info_data one, version_info_data two) { 
                  
              if (null == sortField) 
                  return 1; 
              
              int ret = 0; 
              
              object value = sortField.GetValue (one); 
              
              if (sortField.FieldType == typeof(string)) { 
                      
                  ret = value.ToString().CompareTo(sortField.GetValue (two)); 
              } else if (sortField.FieldType == typeof(float)) { 
                      
                  ret = Convert.ToSingle(value).CompareTo(sortField.GetValue (two)); 
              } else if (sortField.FieldType == typeof(int)) { 
                      
                  ret = Convert.ToInt32(value).CompareTo (sortField.GetValue (two)); 
              } 
              
              if (ret > 0) { 
                  return -1; 
              } else if (ret < 0) { 
                  return 1; 
              } 
                  
              return ret; 
          } 
          
          /// <summary>
          /// Supports =, &gt;, &gt;=, &lt;, &lt;=, &lt;&gt; and !=. An unknown operator returns
          /// false, so the row fails.
          /// </summary>
          private static bool IntJudge(int value, string op, int parvalue) { 
              
              bool ret = false; 
              
              if ("=" == op) {
                  ret = value == parvalue; 
              } else if (">" == op) {
                  ret = value > parvalue; 
              } else if (">=" == op) {
                  ret = value >= parvalue; 
              } else if ("<" == op) {
                  ret = value < parvalue; 
              } else if ("<=" == op) {
                  ret = value <= parvalue; 
              } else if ("<>" == op || "!=" == op) {
                  ret = value != parvalue; 
              } 
              
              return ret; 
          } 
          
          /// <summary>
          /// Equality is tested as a difference below float.Epsilon, which for finite values
          /// amounts to exact equality.
          /// </summary>
          private static bool FloatJudge(float value, string op, float parvalue) { 
              
              bool ret = false; 
              
              if ("=" == op) {
                  ret = Math.Abs(value - parvalue) < float.Epsilon; 
              } else if (">" == op) {
                  ret = value > parvalue; 
              } else if (">=" == op) {
                  ret = value >= parvalue; 
              } else if ("<" == op) {
                  ret = value < parvalue; 
              } else if ("<=" == op) {
                  ret = value <= parvalue; 
              } else if ("<>" == op || "!=" == op) {
                  ret = Math.Abs(value - parvalue) > float.Epsilon; 
              } 
              
              return ret; 
          } 
          
          /// <summary>
          /// Supports only ordinal equality and inequality; other operators return false.
          /// </summary>
          private static bool StringJudge(string value, string op, string parvalue) { 
              
              bool ret = false; 
              
              if ("=" == op) {
                  ret = value == parvalue; 
              } else if ("<>" == op || "!=" == op) {
                  ret = value != parvalue; 
              }
        
              return ret; 
          } 
      } 
}
