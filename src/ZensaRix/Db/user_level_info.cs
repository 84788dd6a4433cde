/*
 * Keeps an in-memory copy of the user_level_info table, holding each row both in dataMap, keyed
 * and sorted by lv, and in dataList, in the order rows were read. LoadAllData must run first,
 * because the counting, ID lookup and filtering calls read only that cache and give null or zero
 * while it is empty. A query is a set of parallel arrays in which col[j], op[j] and value[j] form
 * one condition, and a row must meet every condition. Ordering by one field sorts the filtered
 * cache through a reflected field held in shared static state. Ordering by several fields hands
 * the query to the database and merges the returned rows into the cache.
 */
namespace ZensaRix.Db 
{ 
 using System.Collections.Generic; 
 using System.Reflection;
 using System;
 using Mono.Data.Sqlite;
  
      /// <summary>
      /// All members are static, so there is one cache per process, shared by every caller.
      /// </summary>
      public  class user_level_info 
      { 
          private const string tableName = "user_level_info";
          
          /// <summary>
          /// One table row. Every column is an int, and the field names match the column names,
          /// which the single-field sort relies on when it looks a field up by name with
          /// reflection.
          /// </summary>
          public class user_level_info_data 
          { 
              public user_level_info_data() {} 
              public user_level_info_data(int lv, int exp, int energy, int stamina, int army_num, int guide_id, int lvup_give_energy, int lvup_give_stamina, int add_friends)

              {
                  this.lv = lv;
                  this.exp = exp;
                  this.energy = energy;
                  this.stamina = stamina;
                  this.army_num = army_num;
                  this.guide_id = guide_id;
                  this.lvup_give_energy = lvup_give_energy;
                  this.lvup_give_stamina = lvup_give_stamina;
                  this.add_friends = add_friends;
              } 
                  
                  public int lv; 
                  public int exp; 
                  public int energy; 
                  public int stamina; 
                  public int army_num; 
                  public int guide_id; 
                  public int lvup_give_energy; 
                  public int lvup_give_stamina; 
                  public int add_friends; 
                          } 
            /// <summary>
            /// Maps lv to its row. LoadAllData uses Add, so two rows with the same lv make it throw
            /// an ArgumentException, while readData keeps the first row it sees for an lv.
            /// </summary>
            public static SortedList<int, user_level_info_data> dataMap = new SortedList<int, user_level_info_data> (); 
          /// <summary>
          /// Holds the same rows as dataMap in read order, which is the order filtered queries scan
          /// and return matches in.
          /// </summary>
          public static List<user_level_info_data> dataList = new List<user_level_info_data> (); 
          //获取数据条数     
          public  static int GetDataCount() 
          { 
              return dataList.Count; 
          }    
          
          //按查询条件获取数据条数 
          public  static int GetDataCount(string[] col, string[] op, string[] value) 
          { 
              // Returns 0 when the cache is empty, since GetDataByQuery gives null rather than an
              // empty list in that case.
              List<user_level_info_data> arr = GetDataByQuery(col, op, value); 
              
              if (null == arr) 
                  return 0; 
              
              return arr.Count; 
              
          } 
          
          //按ID获取数据对象  
          public static user_level_info_data GetDataById(int id) 
          { 
              
              // id is matched against lv, the key of dataMap. Null means that level is not cached,
              // which is also the result before LoadAllData has run.
              if (!dataMap.ContainsKey(id)) 
                  return null; 
              
              return dataMap [id]; 
          } 

          /// <summary>
          /// Builds a new row object for each database row and returns them all, also adding to the
          /// cache any lv it does not hold yet. The returned list holds the objects built here, so
          /// for an lv that was already cached the caller gets a separate object, not the cached
          /// instance.
          /// </summary>
          private static List<user_level_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
          {
              List<user_level_info_data> list = new List<user_level_info_data> ();
              
              // Column positions are looked up once by name, so the loop reads each row by
              // position.
              int lvOrd = reader.GetOrdinal ("lv"); 
              int expOrd = reader.GetOrdinal ("exp"); 
              int energyOrd = reader.GetOrdinal ("energy"); 
              int staminaOrd = reader.GetOrdinal ("stamina"); 
              int army_numOrd = reader.GetOrdinal ("army_num"); 
              int guide_idOrd = reader.GetOrdinal ("guide_id"); 
              int lvup_give_energyOrd = reader.GetOrdinal ("lvup_give_energy"); 
              int lvup_give_staminaOrd = reader.GetOrdinal ("lvup_give_stamina"); 
              int add_friendsOrd = reader.GetOrdinal ("add_friends"); 
              
              while (reader.Read ()) { 
                  int lv = reader.GetInt32 (lvOrd); 
                  int exp = reader.GetInt32 (expOrd); 
                  int energy = reader.GetInt32 (energyOrd); 
                  int stamina = reader.GetInt32 (staminaOrd); 
                  int army_num = reader.GetInt32 (army_numOrd); 
                  int guide_id = reader.GetInt32 (guide_idOrd); 
                  int lvup_give_energy = reader.GetInt32 (lvup_give_energyOrd); 
                  int lvup_give_stamina = reader.GetInt32 (lvup_give_staminaOrd); 
                  int add_friends = reader.GetInt32 (add_friendsOrd); 
                  
                  user_level_info_data data = new user_level_info_data (lv, exp, energy, stamina, army_num, guide_id, lvup_give_energy, lvup_give_stamina, add_friends);
                  // An lv already in the map keeps its cached row, and the new object goes only
                  // into the returned list.
                  if (!dataMap.ContainsKey (lv)) { 
                      dataMap.Add (lv, data); 
                  } 
                  
                  // Contains compares references and each row here is a new object, so the check
                  // uses the row cached for this lv, and a row already cached by LoadAllData is not
                  // appended again.
                  if (!dataList.Contains (dataMap[lv])) { 
                      dataList.Add (dataMap[lv]); 
                  } 
                  
                  list.Add (data);
              } 
              
              // Closes the shared database accessor after the last row, so each call leaves it
              // closed.
              DataBaseMgr.GetInstance().staticDBA.Close ();
              return list;

          }
          
          //按查询条件获取数据对象  
          public static user_level_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value) 
          { 
              // Returns null when nothing is loaded. op and value are indexed at every position of
              // col, so each must be at least as long as col.
              if (null == dataList || 0 >= dataList.Count) { 
                  return null; 
              } 
              
              // Each value is parsed before the scan. A value that int.TryParse rejects becomes 0,
              // so "2.5" or "abc" is compared as 0.
              float[] vSingle = new float[value.Length]; 
              int[] vInt = new int[value.Length]; 
              
              for (int i = 0, count = value.Length; i < count; i++) { 
                  float.TryParse (value [i], out vSingle [i]); 
                  int.TryParse (value [i], out vInt [i]); 
              } 
              
              bool ret = true; 
              
              // Example: for col {"lv","exp"}, op {">=","<"} and value {"10","500"}, the first row
              // in dataList with lv of at least 10 and exp under 500 is returned.
              for (int i = 0, count = dataList.Count; i < count; i++) { 
                  ret = true; 
                  
                  // Conditions combine with AND, and the inner loop stops at the first one that
                  // fails. A column name that matches none of the branches below leaves ret
                  // unchanged, so that condition is skipped rather than failing the row.
                  for (int j = 0; j < col.Length; j++) { 
                      string key = col [j]; 
                
                      if ("lv" == key) {
                          ret = ret && IntJudge (dataList [i].lv, op [j], vInt [j]);
                      }
                      
                      else if ("exp" == key) {
                          ret = ret && IntJudge (dataList [i].exp, op [j], vInt [j]);
                      }
                      
                      else if ("energy" == key) {
                          ret = ret && IntJudge (dataList [i].energy, op [j], vInt [j]);
                      }
                      
                      else if ("stamina" == key) {
                          ret = ret && IntJudge (dataList [i].stamina, op [j], vInt [j]);
                      }
                      
                      else if ("army_num" == key) {
                          ret = ret && IntJudge (dataList [i].army_num, op [j], vInt [j]);
                      }
                      
                      else if ("guide_id" == key) {
                          ret = ret && IntJudge (dataList [i].guide_id, op [j], vInt [j]);
                      }
                      
                      else if ("lvup_give_energy" == key) {
                          ret = ret && IntJudge (dataList [i].lvup_give_energy, op [j], vInt [j]);
                      }
                      
                      else if ("lvup_give_stamina" == key) {
                          ret = ret && IntJudge (dataList [i].lvup_give_stamina, op [j], vInt [j]);
                      }
                      
                      else if ("add_friends" == key) {
                          ret = ret && IntJudge (dataList [i].add_friends, op [j], vInt [j]);
                      }
                
                      if (!ret) {
                          break;
                      }
                  } 
                  
                  // With an empty col array every row passes, so the first cached row is returned.
                  if (ret) 
                      return dataList [i]; 
              }
                 
              return null;
          } 
          
          //按查询条件获取数据对象  
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value) 
          { 
              // Null here means the cache is empty, while a loaded cache with no matches gives an
              // empty list.
              if (null == dataList || 0 >= dataList.Count) { 
                  return null; 
              } 
                   
              float[] vSingle = new float[value.Length]; 
              int[] vInt = new int[value.Length]; 
              
              for (int i = 0, count = value.Length; i < count; i++) { 
                  float.TryParse (value [i], out vSingle [i]); 
                  int.TryParse (value [i], out vInt [i]); 
              } 
              
              List<user_level_info_data> list = new List<user_level_info_data> (); 
              bool ret = true; 
              
              // Uses the same matching as GetFirstDataByQuery, but collects every passing row in
              // dataList order.
              for (int i = 0, count = dataList.Count; i < count; i++) { 
                  ret = true; 
                
                  for (int j = 0; j < col.Length; j++) { 
                      string key = col [j]; 
                                  
                      if ("lv" == key) {
                          ret = ret && IntJudge (dataList [i].lv, op [j], vInt [j]);
                      }
                      
                      else if ("exp" == key) {
                          ret = ret && IntJudge (dataList [i].exp, op [j], vInt [j]);
                      }
                      
                      else if ("energy" == key) {
                          ret = ret && IntJudge (dataList [i].energy, op [j], vInt [j]);
                      }
                      
                      else if ("stamina" == key) {
                          ret = ret && IntJudge (dataList [i].stamina, op [j], vInt [j]);
                      }
                      
                      else if ("army_num" == key) {
                          ret = ret && IntJudge (dataList [i].army_num, op [j], vInt [j]);
                      }
                      
                      else if ("guide_id" == key) {
                          ret = ret && IntJudge (dataList [i].guide_id, op [j], vInt [j]);
                      }
                      
                      else if ("lvup_give_energy" == key) {
                          ret = ret && IntJudge (dataList [i].lvup_give_energy, op [j], vInt [j]);
                      }
                      
                      else if ("lvup_give_stamina" == key) {
                          ret = ret && IntJudge (dataList [i].lvup_give_stamina, op [j], vInt [j]);
                      }
                      
                      else if ("add_friends" == key) {
                          ret = ret && IntJudge (dataList [i].add_friends, op [j], vInt [j]);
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
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) 
          { 
              // With more than one ordering column, the query goes to the database through
              // SelectWhere and its rows are merged into the cache by readData, so this path does
              // not need the cache loaded. With one column, the cache is filtered and sorted in
              // memory. orderItem and orderOp need at least one entry, since the else branch reads
              // index 0 of each.
              if (orderItem.Length > 1) {
                  SqliteDataReader sqlreader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value,orderItem,orderOp); 
                  return readData(sqlreader);
              }else{
                  List<user_level_info_data> ret = GetDataByQuery(col, op, value);
                  if (null == ret) {
                      return null;
                  }
                  string ai = orderItem [0]; 
                  string ao = orderOp [0]; 
                  // The comparers read this static field, so it must be set before Sort runs. The
                  // name is matched case-sensitively against public fields, and a name with no
                  // such field gives null, after which both comparers return 1 for every pair.
                  sortField = typeof(user_level_info_data).GetField (ai);
                  // The direction is checked without regard to case, so "asc" sorts ascending, and
                  // any other text, not only "DESC", sorts descending.
                  if ("ASC" == ao.ToUpper ()) { 
                      ret.Sort (AscSort); 
                      
                  } else { 
                      ret.Sort (DescSort);   
                  } 
                  return ret;
              }

          } 

          //按查询条件拍照 然后截取查询 
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) 
          { 
              // start is 1-based, so start 1 with count 10 takes the first ten matches.
              return GetListByIndex(GetDataByQuery(col, op, value), start, count); 
          } 
          
          //按查询条件拍照 然后截取查询  
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) 
          { 
              return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count); 
          } 
          
          /// <summary>
          /// items is not read here or in the three overloads below; each behaves like the same
          /// call without it.
          /// </summary>
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items) { 
              return GetDataByQuery(col, op, value);
          } 
          
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items) { 
              return GetDataByQuery(col, op, value, orderItem, orderOp);
          } 
          
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items) { 
              
              return GetDataByQuery(col, op, value, start, count);
          } 
          
          public static List<user_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items) { 
             
              return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
          } 
          
          //加载并保存所有数据对象 
          public static void LoadAllData() 
          { 
              // Clears the cache first, so a reload replaces its contents rather than adding to
              // them.
              UnLoadAllData(); 
              
              SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName); 
              
              int lvOrd = reader.GetOrdinal ("lv"); 
              int expOrd = reader.GetOrdinal ("exp"); 
              int energyOrd = reader.GetOrdinal ("energy"); 
              int staminaOrd = reader.GetOrdinal ("stamina"); 
              int army_numOrd = reader.GetOrdinal ("army_num"); 
              int guide_idOrd = reader.GetOrdinal ("guide_id"); 
              int lvup_give_energyOrd = reader.GetOrdinal ("lvup_give_energy"); 
              int lvup_give_staminaOrd = reader.GetOrdinal ("lvup_give_stamina"); 
              int add_friendsOrd = reader.GetOrdinal ("add_friends"); 
              
              while (reader.Read ()) { 
                  int lv = reader.GetInt32 (lvOrd); 
                  int exp = reader.GetInt32 (expOrd); 
                  int energy = reader.GetInt32 (energyOrd); 
                  int stamina = reader.GetInt32 (staminaOrd); 
                  int army_num = reader.GetInt32 (army_numOrd); 
                  int guide_id = reader.GetInt32 (guide_idOrd); 
                  int lvup_give_energy = reader.GetInt32 (lvup_give_energyOrd); 
                  int lvup_give_stamina = reader.GetInt32 (lvup_give_staminaOrd); 
                  int add_friends = reader.GetInt32 (add_friendsOrd); 
                  
                  user_level_info_data data = new user_level_info_data (lv, exp, energy, stamina, army_num, guide_id, lvup_give_energy, lvup_give_stamina, add_friends);
                  // SortedList.Add throws ArgumentException on a repeated key, so every lv in the
                  // table must be unique. Otherwise loading stops at the duplicate, and the
                  // earlier rows stay cached.
                  dataMap.Add (lv, data); 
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
          /// Copies up to count items from list, starting at the 1-based position star, and stops
          /// early at the end of the list. Example: for a list of 5 with star 4 and count 3, it
          /// returns the items at indexes 3 and 4. A null list returns null, and a count of 0 or
          /// below gives an empty list. star must be at least 1, because a lower value makes index
          /// negative and list[index] throws ArgumentOutOfRangeException.
          /// </summary>
          private static List<user_level_info_data> GetListByIndex(List<user_level_info_data> list, int star, int count) {
                 
              if (null == list) { 
                  return null; 
              } 
              
              List<user_level_info_data> ret = new List<user_level_info_data> (); 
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
          /// Set by the ordered GetDataByQuery just before sorting and read by AscSort and
          /// DescSort. Because it is static, every caller of this class shares it.
          /// </summary>
          private static FieldInfo sortField=null; 
          
          /// <summary>
          /// Compares the chosen field of two rows. For an int field, the first value is unboxed
          /// and compared with the second as an object, which works because the second is also a
          /// boxed int. A null field, or a field type other than string, float or int, gives 1 for
          /// every pair.
          /// </summary>
          private static int AscSort(user_level_info_data one, user_level_info_data two) { 
                  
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
          /// Computes the same comparison as AscSort, flips its sign and keeps 0 for equal values.
          /// For lv 3 against 7, the ascending result -1 becomes 1, so 7 sorts first.
          /// </summary>
          private static int DescSort(user_level_info_data one, user_level_info_data two) { 
                  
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
          /// Applies op to value and parvalue. The recognised operators are =, &gt;, &gt;=, &lt;,
          /// &lt;=, and &lt;&gt; or != for inequality. Any other text yields false, so a misspelt
          /// op makes every row fail.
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
          /// Float counterpart of IntJudge. = holds only when the difference is below
          /// float.Epsilon, the smallest positive float, which for finite inputs means the two
          /// values are exactly equal.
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
          /// Recognises only =, &lt;&gt; and != for strings, using ordinal equality. Ordering
          /// operators return false.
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
