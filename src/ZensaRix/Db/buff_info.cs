/*
 * Keeps an in-memory, static cache of the buff_info table and answers filtered, sorted and paged
 * queries against it. LoadAllData clears the cache, reads every row through DataBaseMgr's
 * staticDBA and fills dataMap, keyed by id, and dataList, in read order. Most queries then scan
 * dataList only, so they see nothing until LoadAllData has run. A query with more than one order
 * column is sent to the database instead, and readData merges the rows it returns into the same
 * cache. Filters are parallel arrays: col[j], op[j] and value[j] form one condition, and a row
 * must pass all of them.
 */
using System;
using System.Reflection;
using System.Data;
using Mono.Data.Sqlite;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Db;

namespace ZensaRix.Db {
    public class buff_info {
        /// <summary>
        /// Table name passed to ReadFullTable and SelectWhere. It must name the table whose columns
        /// readData and LoadAllData look up by name.
        /// </summary>
        private const string tableName = "buff_info";
        /// <summary>
        /// Field chosen for the in-memory sort. GetDataByQuery sets it just before calling
        /// List.Sort, and AscSort and DescSort read it. It is shared static state and keeps the
        /// last sort key between calls.
        /// </summary>
        private static FieldInfo sortField;

        /// <summary>
        /// One row of the table, with one public field per column. Query methods return the cached
        /// instances themselves, so changing a field on a returned object changes what later
        /// lookups and queries see.
        /// </summary>
        public class buff_info_data {
            public int id;
            public int buff_type;
            public int name;
            public int des;
            public string icon;
            public int team;
            public int target;
            public int hp;
            public int ph_atk;
            public int mg_atk;
            public int ph_def;
            public int mg_def;
            public int speed;
            public int item_id;
            public int item_num;
            public int num;
            /// <summary>
            /// Leaves every int field at 0 and icon null.
            /// </summary>
            public buff_info_data() {
            }

            /// <summary>
            /// Arguments follow the column order that both readData and LoadAllData pass, so the
            /// two call sites must keep the same order.
            /// </summary>
            public buff_info_data(int id,int buff_type,int name,int des,string icon,int team,int target,int hp,int ph_atk,int mg_atk,int ph_def,int mg_def,int speed,int item_id,int item_num,int num) {
                this.id = id;
                this.buff_type = buff_type;
                this.name = name;
                this.des = des;
                this.icon = icon;
                this.team = team;
                this.target = target;
                this.hp = hp;
                this.ph_atk = ph_atk;
                this.mg_atk = mg_atk;
                this.ph_def = ph_def;
                this.mg_def = mg_def;
                this.speed = speed;
                this.item_id = item_id;
                this.item_num = item_num;
                this.num = num;
            }
        }
        /// <summary>
        /// Lookup by id. SortedList rejects a second Add of the same key, so readData checks
        /// ContainsKey first, while LoadAllData adds without checking.
        /// </summary>
        public static SortedList<int , buff_info_data> dataMap = new SortedList<int,buff_info_data>();
        /// <summary>
        /// Rows in the order they were read. Every in-memory query scans this list, so query
        /// results and GetFirstDataByQuery follow read order rather than id order.
        /// </summary>
        public static List<buff_info_data> dataList = new List<buff_info_data>();
        /// <summary>
        /// Counts cached rows, not database rows. It is 0 before LoadAllData and after
        /// UnLoadAllData.
        /// </summary>
        public static int GetDataCount() {
            return dataList.Count;
        }

        /// <summary>
        /// Counts the rows that match the filter. GetDataByQuery returns null on an empty cache,
        /// and that null becomes 0 here.
        /// </summary>
        public static int GetDataCount(String[] col , String[] op , String[] value) {
            List<buff_info_data> tmpList = GetDataByQuery(col , op , value);
            if(tmpList == null) return 0;
            return tmpList.Count;
        }
        /// <summary>
        /// Looks only in the cache. An unknown id gives null, and so does any id before loading.
        /// </summary>
        public static buff_info_data GetDataById(int id) {
            if (!dataMap.ContainsKey(id)) return null;
            return dataMap[id];
        }

        /// <summary>
        /// Turns a reader from SelectWhere into row objects. Column positions are resolved once by
        /// name before the loop, so a column missing from the result makes GetOrdinal throw before
        /// any row is read.
        /// </summary>
        private static List<buff_info_data> readData(SqliteDataReader reader) {
            List<buff_info_data> tmpList = new List<buff_info_data>();
            int idIndex = reader.GetOrdinal("id");
            int buff_typeIndex = reader.GetOrdinal("buff_type");
            int nameIndex = reader.GetOrdinal("name");
            int desIndex = reader.GetOrdinal("des");
            int iconIndex = reader.GetOrdinal("icon");
            int teamIndex = reader.GetOrdinal("team");
            int targetIndex = reader.GetOrdinal("target");
            int hpIndex = reader.GetOrdinal("hp");
            int ph_atkIndex = reader.GetOrdinal("ph_atk");
            int mg_atkIndex = reader.GetOrdinal("mg_atk");
            int ph_defIndex = reader.GetOrdinal("ph_def");
            int mg_defIndex = reader.GetOrdinal("mg_def");
            int speedIndex = reader.GetOrdinal("speed");
            int item_idIndex = reader.GetOrdinal("item_id");
            int item_numIndex = reader.GetOrdinal("item_num");
            int numIndex = reader.GetOrdinal("num");
            
            while (reader.Read()) {
                int id = reader.GetInt32(idIndex);
                int buff_type = reader.GetInt32(buff_typeIndex);
                int name = reader.GetInt32(nameIndex);
                int des = reader.GetInt32(desIndex);
                // icon is the only text column. The others are read with GetInt32, so they must
                // hold integer values.
                string icon = reader.GetString(iconIndex);
                int team = reader.GetInt32(teamIndex);
                int target = reader.GetInt32(targetIndex);
                int hp = reader.GetInt32(hpIndex);
                int ph_atk = reader.GetInt32(ph_atkIndex);
                int mg_atk = reader.GetInt32(mg_atkIndex);
                int ph_def = reader.GetInt32(ph_defIndex);
                int mg_def = reader.GetInt32(mg_defIndex);
                int speed = reader.GetInt32(speedIndex);
                int item_id = reader.GetInt32(item_idIndex);
                int item_num = reader.GetInt32(item_numIndex);
                int num = reader.GetInt32(numIndex);
                
                buff_info_data tmpBaseData = new buff_info_data(id,buff_type,name,des,icon,team,target,hp,ph_atk,mg_atk,ph_def,mg_def,speed,item_id,item_num,num);
                
                // Rows read through a query are merged into the shared cache. A row whose id is
                // already in dataMap is not added again. dataList.Contains compares references,
                // so it checks the object cached under this id. The returned list still holds
                // every row read.
                if (!dataMap.ContainsKey(id)) dataMap.Add(id , tmpBaseData);
                if (!dataList.Contains(dataMap[id])) dataList.Add(dataMap[id]);
                // The new object always goes into the returned list, even when dataMap already
                // held another object under this id. Returned rows may therefore not be the cached
                // instances.
                tmpList.Add(tmpBaseData);
            }
            // Closes the shared staticDBA after the loop has read every row. The reader is not
            // used after this point.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return tmpList;
        }
        
        /// <summary>
        /// Returns the first row in dataList order that passes every condition. It gives null when
        /// no row does or the cache is empty. With an empty col array, the first cached row is
        /// returned.
        /// </summary>
        public static buff_info_data GetFirstDataByQuery(String[] col , String[] op , String[] value) {
            if (dataList == null || dataList.Count <= 0) return null;
            float[] floatValues = new float[value.Length];
            int[] intValues = new int[value.Length];
            // Each value is parsed once, up front. int.TryParse leaves 0 when the text is not an
            // integer, so "abc" or "2.5" against an int column acts as 0. For example, "hp" ">"
            // "2.5" matches rows with hp above 0.
            for(int i = 0,imax = value.Length; i < imax; i++){
                float.TryParse(value[i] , out floatValues[i]);
                int.TryParse(value[i] , out intValues[i]);
            }
            
            bool success = true;
            for(int i = 0,imax = dataList.Count; i < imax; i++){
                success = true;
                for(int j = 0; j < col.Length; j++) {
                    // A name that matches no case adds no condition, so an unknown column leaves
                    // the row matching on the other conditions.
                    switch(col[j]){
                        case "id":
                            success = success && IntJudge(dataList[i].id , op[j] , intValues[j]);
                            break;
                        case "buff_type":
                            success = success && IntJudge(dataList[i].buff_type , op[j] , intValues[j]);
                            break;
                        case "name":
                            success = success && IntJudge(dataList[i].name , op[j] , intValues[j]);
                            break;
                        case "des":
                            success = success && IntJudge(dataList[i].des , op[j] , intValues[j]);
                            break;
                        case "icon":
                            // icon is compared as text against the raw value, not against the
                            // parsed numbers.
                            success = success && StringJudge(dataList[i].icon , op[j] , value[j]);
                            break;
                        case "team":
                            success = success && IntJudge(dataList[i].team , op[j] , intValues[j]);
                            break;
                        case "target":
                            success = success && IntJudge(dataList[i].target , op[j] , intValues[j]);
                            break;
                        case "hp":
                            success = success && IntJudge(dataList[i].hp , op[j] , intValues[j]);
                            break;
                        case "ph_atk":
                            success = success && IntJudge(dataList[i].ph_atk , op[j] , intValues[j]);
                            break;
                        case "mg_atk":
                            success = success && IntJudge(dataList[i].mg_atk , op[j] , intValues[j]);
                            break;
                        case "ph_def":
                            success = success && IntJudge(dataList[i].ph_def , op[j] , intValues[j]);
                            break;
                        case "mg_def":
                            success = success && IntJudge(dataList[i].mg_def , op[j] , intValues[j]);
                            break;
                        case "speed":
                            success = success && IntJudge(dataList[i].speed , op[j] , intValues[j]);
                            break;
                        case "item_id":
                            success = success && IntJudge(dataList[i].item_id , op[j] , intValues[j]);
                            break;
                        case "item_num":
                            success = success && IntJudge(dataList[i].item_num , op[j] , intValues[j]);
                            break;
                        case "num":
                            success = success && IntJudge(dataList[i].num , op[j] , intValues[j]);
                            break;
                    }
                    
                    // Stops at the first failed condition for this row and moves on to the next
                    // row.
                    if(!success) break;
                }
                if(success) return dataList[i];
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns every matching row in dataList order. It returns null, not an empty list, when
        /// the cache is empty, and callers in this class check for that. A filled cache with no
        /// match gives an empty list.
        /// </summary>
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value) {
            if(dataList == null || dataList.Count <= 0) return null;
            
            float[] floatValues = new float[value.Length];
            int[] intValues = new int[value.Length];
            for(int i = 0,imax = value.Length; i < imax; i++){
                float.TryParse(value[i] , out floatValues[i]);
                int.TryParse(value[i] , out intValues[i]);
            }
            
            List<buff_info_data> tmpDataList = new List<buff_info_data>();
            bool success = true;
            
            for(int i = 0,imax = dataList.Count;i < imax;i++){
                success = true;
                for(int j = 0; j < col.Length; j++) {
                    switch(col[j]){
                        case "id":
                            success = success && IntJudge(dataList[i].id , op[j] , intValues[j]);
                            break;
                        case "buff_type":
                            success = success && IntJudge(dataList[i].buff_type , op[j] , intValues[j]);
                            break;
                        case "name":
                            success = success && IntJudge(dataList[i].name , op[j] , intValues[j]);
                            break;
                        case "des":
                            success = success && IntJudge(dataList[i].des , op[j] , intValues[j]);
                            break;
                        case "icon":
                            success = success && StringJudge(dataList[i].icon , op[j] , value[j]);
                            break;
                        case "team":
                            success = success && IntJudge(dataList[i].team , op[j] , intValues[j]);
                            break;
                        case "target":
                            success = success && IntJudge(dataList[i].target , op[j] , intValues[j]);
                            break;
                        case "hp":
                            success = success && IntJudge(dataList[i].hp , op[j] , intValues[j]);
                            break;
                        case "ph_atk":
                            success = success && IntJudge(dataList[i].ph_atk , op[j] , intValues[j]);
                            break;
                        case "mg_atk":
                            success = success && IntJudge(dataList[i].mg_atk , op[j] , intValues[j]);
                            break;
                        case "ph_def":
                            success = success && IntJudge(dataList[i].ph_def , op[j] , intValues[j]);
                            break;
                        case "mg_def":
                            success = success && IntJudge(dataList[i].mg_def , op[j] , intValues[j]);
                            break;
                        case "speed":
                            success = success && IntJudge(dataList[i].speed , op[j] , intValues[j]);
                            break;
                        case "item_id":
                            success = success && IntJudge(dataList[i].item_id , op[j] , intValues[j]);
                            break;
                        case "item_num":
                            success = success && IntJudge(dataList[i].item_num , op[j] , intValues[j]);
                            break;
                        case "num":
                            success = success && IntJudge(dataList[i].num , op[j] , intValues[j]);
                            break;
                    }
                    
                    if(!success) break;
                }
                // Adds the cached instance itself, not a copy.
                if(success) tmpDataList.Add(dataList[i]);
            }
            
            return tmpDataList;
        }
        
        /// <summary>
        /// Sorts either in the database or in memory. More than one order column sends the whole
        /// query to SelectWhere, which runs even when the cache is empty and adds the rows it reads
        /// to the cache. Otherwise the cache is filtered and sorted on orderItem[0] alone.
        /// orderItem and orderOp must each hold at least one entry, because the else branch reads
        /// index 0.
        /// </summary>
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , String[] orderItem , String[] orderOp) {
            if(orderItem.Length > 1){
                SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName , new String[]{"*"} , col , op , value , orderItem , orderOp);
                return readData(reader);
            } else {
                List<buff_info_data> tmpList = GetDataByQuery(col , op , value);
                if (null == tmpList) return null;
                String order = orderItem[0];
                String upOrDown = orderOp[0];
                // Resolves the sort column by reflection on the public field name. A name with no
                // such field leaves sortField null, and both comparators then return 1 for every
                // pair.
                sortField = typeof(buff_info_data).GetField(order);
                // Any orderOp other than "ASC", in any letter case, sorts in descending order.
                if("ASC" == upOrDown.ToUpper()) tmpList.Sort(AscSort);
                else tmpList.Sort(DescSort);
                return tmpList;
            }
        }
        
        /// <summary>
        /// Filters first, then returns one page. start counts from 1, so start 1 with count 10
        /// gives the first ten matches.
        /// </summary>
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , int start , int count) {
            return GetListByIndex(GetDataByQuery(col , op , value), start , count);
        }
        
        /// <summary>
        /// Sorts before paging, so the page is taken from the ordered list.
        /// </summary>
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , String[] orderItem , String[] orderOp , int start , int count) {
            return GetListByIndex(GetDataByQuery(col , op , value , orderItem , orderOp), start , count);
        }
        
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , Dictionary<String,String> items) {
            return GetDataByQuery(col , op , value);
        }
        
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , String[] orderItem , String[] orderOp , Dictionary<String,String> items) {
            return GetDataByQuery(col , op , value , orderItem , orderOp);
        }
        
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , int start , int count , Dictionary<String,String> items) {
            return GetDataByQuery(col , op , value , start , count);
        }
        
        public static List<buff_info_data> GetDataByQuery(String[] col , String[] op , String[] value , String[] orderItem , String[] orderOp , int start , int count , Dictionary<String,String> items) {
            return GetDataByQuery(col , op , value , orderItem , orderOp , start , count);
        }
        
        /// <summary>
        /// Rebuilds the cache from the full table. It clears the cache first, so calling it again
        /// replaces the rows instead of adding duplicate keys to dataMap. If the table repeats an
        /// id, dataMap.Add throws, and the cache keeps only the rows read before that one.
        /// </summary>
        public static void LoadAllData() {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            int idIndex = reader.GetOrdinal("id");
            int buff_typeIndex = reader.GetOrdinal("buff_type");
            int nameIndex = reader.GetOrdinal("name");
            int desIndex = reader.GetOrdinal("des");
            int iconIndex = reader.GetOrdinal("icon");
            int teamIndex = reader.GetOrdinal("team");
            int targetIndex = reader.GetOrdinal("target");
            int hpIndex = reader.GetOrdinal("hp");
            int ph_atkIndex = reader.GetOrdinal("ph_atk");
            int mg_atkIndex = reader.GetOrdinal("mg_atk");
            int ph_defIndex = reader.GetOrdinal("ph_def");
            int mg_defIndex = reader.GetOrdinal("mg_def");
            int speedIndex = reader.GetOrdinal("speed");
            int item_idIndex = reader.GetOrdinal("item_id");
            int item_numIndex = reader.GetOrdinal("item_num");
            int numIndex = reader.GetOrdinal("num");
            
            // Each row is added to both collections in the same step, which keeps dataMap and
            // dataList holding the same instances.
            while (reader.Read()) {
                int id = reader.GetInt32(idIndex);
                int buff_type = reader.GetInt32(buff_typeIndex);
                int name = reader.GetInt32(nameIndex);
                int des = reader.GetInt32(desIndex);
                string icon = reader.GetString(iconIndex);
                int team = reader.GetInt32(teamIndex);
                int target = reader.GetInt32(targetIndex);
                int hp = reader.GetInt32(hpIndex);
                int ph_atk = reader.GetInt32(ph_atkIndex);
                int mg_atk = reader.GetInt32(mg_atkIndex);
                int ph_def = reader.GetInt32(ph_defIndex);
                int mg_def = reader.GetInt32(mg_defIndex);
                int speed = reader.GetInt32(speedIndex);
                int item_id = reader.GetInt32(item_idIndex);
                int item_num = reader.GetInt32(item_numIndex);
                int num = reader.GetInt32(numIndex);
                
                buff_info_data tmpBaseData = new buff_info_data(id,buff_type,name,des,icon,team,target,hp,ph_atk,mg_atk,ph_def,mg_def,speed,item_id,item_num,num);
                
                dataMap.Add(id , tmpBaseData);
                dataList.Add(tmpBaseData);
                
            }
            // Closes the shared staticDBA only after the loop has read every row.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        
        /// <summary>
        /// Empties both collections together, so dataMap and dataList never disagree. Afterwards
        /// GetDataCount is 0 and the in-memory queries return null.
        /// </summary>
        public static void UnLoadAllData(){
            dataMap.Clear();
            dataList.Clear();
        }
        /// <summary>
        /// Copies count items starting at the 1-based position star. Example: star 3 and count 2
        /// over five rows take indices 2 and 3; over three rows, only index 2 comes back. A null
        /// list gives null, and a count of 0 or less gives an empty list. star must be at least 1,
        /// since star 0 would read index -1.
        /// </summary>
        private static List<buff_info_data> GetListByIndex(List<buff_info_data> list , int star , int count){
            if(list == null) return null;
            List<buff_info_data> tmpList = new List<buff_info_data>();
            for(int i = 0 , j = star - 1; i < count; i++ , j++){
                if(list.Count <= j) return tmpList;//表示数量不够了
                tmpList.Add(list[j]);
            }
            return tmpList;
        }
        
        /// <summary>
        /// Comparison used by List.Sort for ascending order on sortField. The first value is
        /// converted to the field's type and compared with the second, boxed value through
        /// CompareTo(object). string, float and int fields are handled; any other type returns 1.
        /// </summary>
        private static int AscSort(buff_info_data one , buff_info_data two) {
            if(sortField == null) return 1;
            object oneValue = sortField.GetValue(one);
            if(sortField.FieldType == typeof(string)) return oneValue.ToString().CompareTo(sortField.GetValue(two));
            else if(sortField.FieldType == typeof(float)) return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
            else if(sortField.FieldType == typeof(int)) return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
            
            return 1;
        }
        /// <summary>
        /// Runs the same comparison as AscSort and flips its sign, so larger values come first;
        /// equal values give 0. Example: hp 5 against hp 8 compares as -1 and is returned as 1,
        /// which puts 8 first.
        /// </summary>
        private static int DescSort(buff_info_data one , buff_info_data two) {
            if(sortField == null) return 1;
            int tmpValue = 0;
            object oneValue = sortField.GetValue(one);
            if(sortField.FieldType == typeof(string)) tmpValue =  oneValue.ToString().CompareTo(sortField.GetValue(two));
            else if(sortField.FieldType == typeof(float)) tmpValue = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
            else if(sortField.FieldType == typeof(int)) tmpValue = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
            if(tmpValue > 0) return -1;
            else if(tmpValue < 0) return 1;
            else return 0;
        }
        
        /// <summary>
        /// Applies one comparison operator to an int column. Operators are matched exactly, so an
        /// unknown spelling such as "==" leaves success false and the row fails.
        /// </summary>
        private static bool IntJudge(int value , String op , int parvalue) {
            bool success = false;
            if("=" == op){
                success = value == parvalue;
            } else if(">" == op) {
                success = value > parvalue;
            } else if(">=" == op) {
                success = value >= parvalue;
            } else if("<" == op) {
                success = value < parvalue;
            } else if("<=" == op) {
                success = value <= parvalue;
            } else if("<>" == op || "!=" == op){
                success = value != parvalue;
            }
            
            return success;
        }
        
        private static bool FloatJudge(float value , String op , float parvalue) {
            bool success = false;
            if("=" == op){
                success = Math.Abs(value - parvalue) < float.Epsilon;
            } else if(">" == op) {
                success = value > parvalue;
            } else if(">=" == op) {
                success = value >= parvalue;
            } else if("<" == op) {
                success = value < parvalue;
            } else if("<=" == op) {
                success = value <= parvalue;
            } else if("<>" == op || "!=" == op){
                success = Math.Abs(value - parvalue) > float.Epsilon;
            }
            return success;
        }
        
        /// <summary>
        /// Text columns support only equality and inequality, using ordinal comparison through ==.
        /// "&lt;" or any other operator makes the row fail.
        /// </summary>
        private static bool StringJudge(string value , String op , string parvalue) {
            bool success = false;
            if("=" == op){
                success = value == parvalue;
            } else if("<>" == op || "!=" == op){
                success = value != parvalue;
            }
            return success;
        }
    }
}
