/*
 * Keeps the rows of the effect_size table in a static in-memory cache and answers id lookups and
 * filtered, sorted or paged queries over it. LoadAllData must run first: it reads the whole table
 * through DataBaseMgr into dataMap, keyed by id, and dataList, kept in read order, and the
 * in-memory queries return null until then. Filters are parallel arrays of column name, operator
 * and value, ANDed row by row through IntJudge, FloatJudge and StringJudge. A query ordered by
 * more than one column goes to SQL instead, and readData merges the rows it returns into the
 * cache.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace ZensaRix.Db {
	public class effect_size { 
		const string tableName = "effect_size";
		
		/// <summary>
		/// Field of effect_size_data that AscSort and DescSort compare. The single-column ordered
		/// query sets it just before sorting, and every call shares it. It is null when the
		/// requested name is not a public field, and then both comparers return 1.
		/// </summary>
		static FieldInfo sortField = null;

		//用于字典索引
		public static SortedList<int ,effect_size_data> dataMap = new SortedList<int ,effect_size_data>();
		//用于列表遍历
		public static List<effect_size_data> dataList = new List<effect_size_data>();

		/// <summary>
		/// Counts cached rows only, so it is 0 until LoadAllData has run.
		/// </summary>
		public static int GetDataCount() {
			return dataList.Count;
        }
		
		/// <summary>
		/// The null that GetDataByQuery returns for an empty cache becomes 0 here.
		/// </summary>
		public static int GetDataCount(string[] col,string[] op,string[] value){ 
			List<effect_size_data> temp = GetDataByQuery(col,op,value);
            if(temp == null){
                return 0;
            }
            return temp.Count;
        }
		
		/// <summary>
		/// Returns the shared cached instance, or null when that id was not loaded.
		/// </summary>
		public static effect_size_data GetDataById(int id) {
			if(!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Builds one effect_size_data per row of a reader from SelectWhere, merges each into the
		/// cache and returns the new objects in reader order; the reader must expose all six
		/// columns or GetOrdinal fails before any row is read.
		/// </summary>
		static List<effect_size_data> readData(Mono.Data.Sqlite.SqliteDataReader reader){
			List<effect_size_data> result = new List<effect_size_data>();
			int id_index = reader.GetOrdinal("id");
			int role_name_index = reader.GetOrdinal("role_name");
			int animation_clip_name_index = reader.GetOrdinal("animation_clip_name");
			int effect_name_index = reader.GetOrdinal("effect_name");
			int home_size_index = reader.GetOrdinal("home_size");
			int battle_size_index = reader.GetOrdinal("battle_size");
			while (reader.Read()) {
				int _id = reader.GetInt32(id_index);
				string _role_name = reader.GetString(role_name_index);
				string _animation_clip_name = reader.GetString(animation_clip_name_index);
				string _effect_name = reader.GetString(effect_name_index);
				float _home_size = reader.GetFloat(home_size_index);
				float _battle_size = reader.GetFloat(battle_size_index);
				effect_size_data temp = new effect_size_data(_id, _role_name, _animation_clip_name, _effect_name, _home_size, _battle_size );
				// An id that is already cached keeps its existing instance, so a query never
				// overwrites the cache.
				if(!dataMap.ContainsKey(_id)) {
					dataMap.Add(_id,temp);
				}
				// Contains compares references here, so the cached instance is appended only if it
				// is not already listed; rows the cache lacked are added without duplicating
				// loaded ones.
				if(!dataList.Contains(dataMap[_id])) {
					dataList.Add(dataMap[_id]);
				}
				// The result holds the freshly read object even when the id was already cached, so
				// it can be a different instance from what GetDataById returns.
				result.Add(temp);
			}
			// Closes the shared connection once the reader is drained.
			DataBaseMgr.GetInstance().staticDBA.Close();	
			return result;
		}
			
		/// <summary>
		/// Applies the same AND filter as GetDataByQuery but returns the first passing cached row
		/// in dataList order, or null if none passes or the cache is empty.
		/// </summary>
		public static effect_size_data GetFirstDataByQuery(string[] col,string[] op,string[] value){ 
			if(dataList == null || dataList.Count <= 0) {
				return null;
			}
			float[] tempFloat  = new float[value.Length];
			int[] tempInt   = new int[value.Length];
			// Each value is parsed both ways up front so any column type can be compared; a failed
			// parse leaves 0, so "1.5" gives 1.5 for float columns but 0 for int columns.
			for(int i = 0,j = value.Length ; i < j ; i ++) {
				float.TryParse(value[i],out tempFloat[i]);
				int.TryParse(value[i],out tempInt[i]);
			}

			bool ret = true;
			for(int i = 0,j = dataList.Count ; i < j ; i ++ ) {
				ret = true;
				// Condition k compares column col[k] using op[k] against value[k], so op and value
				// need at least col.Length elements. A name that matches no column leaves ret
				// unchanged, and an empty col matches every row.
				for(int k = 0 ; k < col.Length ; k ++ ) {
					string c = col[k];
					if("id" == c) {
						ret = ret && IntJudge(dataList[i].id ,op[k],tempInt[k]);
                    }else if("role_name" == c) {
						ret =  ret && StringJudge(dataList[i].role_name ,op[k],value[k]);
                    } else if("animation_clip_name" == c) {
						ret =  ret && StringJudge(dataList[i].animation_clip_name ,op[k],value[k]);
                    } else if("effect_name" == c) {
						ret =  ret && StringJudge(dataList[i].effect_name ,op[k],value[k]);
                    } else if("home_size" == c) {
						ret = ret && FloatJudge(dataList[i].home_size ,op[k],tempFloat[k]);
                    } else if("battle_size" == c) {
						ret = ret && FloatJudge(dataList[i].battle_size ,op[k],tempFloat[k]);
                    }
                    // Stops at the first failed condition, since later ones cannot make the row
                    // match.
                    if(!ret){
                        break;
                    }
                }
				if(ret){
                    return dataList[i];
                }
            }
            return null;
        }
		
		/// <summary>
		/// Returns a new list of the cached instances that pass every condition. It is empty when
		/// none pass and null only when the cache is empty.
		/// </summary>
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value){ 
			if(dataList == null || dataList.Count <= 0) {
				return null;
			}
			float[] tempFloat  = new float[value.Length];
			int[] tempInt   = new int[value.Length];
			for(int i = 0,j = value.Length ; i < j ; i ++) {
				float.TryParse(value[i],out tempFloat[i]);
				int.TryParse(value[i],out tempInt[i]);
			}
			List<effect_size_data> temp = new List<effect_size_data>();
			bool ret = true;
			for(int i = 0,j = dataList.Count ; i < j ; i ++ ) {
				ret = true;
				for(int k = 0 ; k < col.Length ; k ++ ) {
					string c = col[k];
					if("id" == c) {
						ret = ret && IntJudge(dataList[i].id ,op[k],tempInt[k]);
                    }else if("role_name" == c) {
						ret =  ret && StringJudge(dataList[i].role_name ,op[k],value[k]);
                    } else if("animation_clip_name" == c) {
						ret =  ret && StringJudge(dataList[i].animation_clip_name ,op[k],value[k]);
                    } else if("effect_name" == c) {
						ret =  ret && StringJudge(dataList[i].effect_name ,op[k],value[k]);
                    } else if("home_size" == c) {
						ret = ret && FloatJudge(dataList[i].home_size ,op[k],tempFloat[k]);
                    } else if("battle_size" == c) {
						ret = ret && FloatJudge(dataList[i].battle_size ,op[k],tempFloat[k]);
                    }
                    if(!ret){
                        break;
                    }
                }
				if(ret){
                    temp.Add(dataList[i]);
                }
              }
              return temp;
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp){ 
			// Two or more sort columns go to SQL through SelectWhere, which does not need
			// LoadAllData; a single column is sorted in memory. orderItem and orderOp must each
			// hold at least one element.
			if(orderItem.Length > 1) {
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}else{
				List<effect_size_data> result = GetDataByQuery(col, op, value);
				if(result == null) {
					return null;
				}
				string item = orderItem[0];
				string tempflag = orderOp[0];
				// GetField finds only public fields; because the row fields carry the column
				// names, orderItem[0] is a column name such as "home_size".
				sortField = typeof(effect_size_data).GetField(item);
				// ToUpper makes "asc" and "Asc" ascending; any other text sorts descending. Only
				// this new list is reordered, not dataList.
				if(tempflag.ToUpper() == "ASC") {
					result.Sort(AscSort);
				} else {
					result.Sort(DescSort);
				}
				return result;		
			}
				
        }
		
		/// <summary>
		/// Filters in memory, then takes a 1-based page of the result through GetListByIndex.
		/// </summary>
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count){ 
			 return GetListByIndex(GetDataByQuery(col, op, value),start,count);
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count){ 
			return GetListByIndex(GetDataByQuery(col ,op,value ,orderItem,orderOp),start,count);
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string,string> items){ 
			return GetDataByQuery(col ,op,value );
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string,string> items){ 
			return GetDataByQuery(col ,op,value ,orderItem,orderOp );
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string,string> items){ 
			 return GetDataByQuery(col,op,value ,start,count );
        }
		
		public static List<effect_size_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string,string> items){ 
			return GetDataByQuery(col,op,value ,orderItem,orderOp ,start,count );
        }
		
		/// <summary>
		/// Clears the cache and refills it from the full table in the order the reader returns
		/// rows.
		/// </summary>
		public static void LoadAllData() {
			UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_index = reader.GetOrdinal("id");
			int role_name_index = reader.GetOrdinal("role_name");
			int animation_clip_name_index = reader.GetOrdinal("animation_clip_name");
			int effect_name_index = reader.GetOrdinal("effect_name");
			int home_size_index = reader.GetOrdinal("home_size");
			int battle_size_index = reader.GetOrdinal("battle_size");
			while (reader.Read()) {
				int _id = reader.GetInt32(id_index);
				string _role_name = reader.GetString(role_name_index);
				string _animation_clip_name = reader.GetString(animation_clip_name_index);
				string _effect_name = reader.GetString(effect_name_index);
				float _home_size = reader.GetFloat(home_size_index);
				float _battle_size = reader.GetFloat(battle_size_index);
				effect_size_data temp = new effect_size_data(_id, _role_name, _animation_clip_name, _effect_name, _home_size, _battle_size );
				// SortedList.Add throws on a repeated key, so two rows with the same id abort the
				// load with the cache only partly filled.
				dataMap.Add(_id,temp);
				dataList.Add(temp);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();	
		}
		
		public static void UnLoadAllData() {
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Copies up to count items starting at 1-based position star. For star 3 and count 2 on
		/// ten items it returns indices 2 and 3. It stops early at the end of the list, so a star
		/// past the end gives an empty list. star must be at least 1, since 0 makes the first index
		/// -1.
		/// </summary>
		private static List<effect_size_data> GetListByIndex(List<effect_size_data> list,int star,int count) {
			if(list == null) {
				return null;
			}
			List<effect_size_data> temp = new List<effect_size_data>();
			int k = 0;
			int i = (star - 1);
			while(k < count) {
				if(list.Count <= i){
                    return temp;
                }
                temp.Add(list[i]);
				k ++;
                i ++;
            }
            return temp;
        }

		/// <summary>
		/// Comparison for List.Sort by sortField: strings use string.CompareTo, and floats and ints
		/// compare as their own types. Any other field type, or a null sortField, returns 1.
		/// </summary>
		private static int AscSort(effect_size_data one, effect_size_data two) {
		    if(sortField == null) {
		       return 1;
		    }
			object valueOne = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)) {
				return valueOne.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)) {
				return System.Convert.ToSingle(valueOne).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(int)) {
				return System.Convert.ToInt32(valueOne).CompareTo(sortField.GetValue(two));
			}else{
                return 1;
            }
		}
		
		/// <summary>
		/// Same comparison as AscSort with the sign flipped: home_size 2.0 against 1.5 gives -1
		/// instead of 1. Unlisted field types give 0 here rather than 1.
		/// </summary>
		private static int DescSort(effect_size_data one, effect_size_data two) {
		    if(sortField == null) {
		       return 1;
		    }
            int result = 0; 
  			object valueOne = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)) {
				result = valueOne.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)) {
				result = System.Convert.ToSingle(valueOne).CompareTo(sortField.GetValue(two));
			} else if(sortField.FieldType == typeof(int)) {
				result = System.Convert.ToInt32(valueOne).CompareTo(sortField.GetValue(two));
			}
			if(result > 0) {
				return -1;
			}else if(result < 0) {
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Supports =, &gt;, &gt;=, &lt;, &lt;=, and both &lt;&gt; and != for inequality; any other
		/// operator fails the condition.
		/// </summary>
		static bool IntJudge(int value,string op,int parvalue) {
			bool retVal = false;
			if("=" == op)  {
				retVal = value == parvalue ;
			}else if(">" == op) {
				retVal = value > parvalue;
			}else if(">=" == op) {
				retVal = value >= parvalue;
			}else if("<" == op) {
				retVal = value <  parvalue;
			}else if("<=" == op) {
				retVal = value <= parvalue;
			}else if("<>" == op || "!=" == op) {
				retVal = !(value == parvalue);
			}
			return retVal;
		}
		
		static bool FloatJudge(float value,string op,float parvalue) {
			bool retVal = false;
			if("=" == op)  {
				// float.Epsilon is the smallest positive float, so this holds only when the two
				// values are exactly equal.
				retVal = Math.Abs(value - parvalue) < float.Epsilon;
			}else if(">" == op) {
				retVal = value > parvalue;
			}else if(">=" == op) {
				retVal = value >= parvalue;
			}else if("<" == op) {
				retVal = value <  parvalue;
			}else if("<=" == op) {
				retVal = value <= parvalue;
			}else if("<>" == op || "!=" == op) {
				retVal = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return retVal;
		}
		
		/// <summary>
		/// Strings support only = and either &lt;&gt; or !=, compared by value; ordering operators
		/// fail the condition.
		/// </summary>
		static bool StringJudge(string value,string op,string parvalue) {
			bool retVal = false;
			if("=" == op)  {
				retVal = value == parvalue ;
			}else if("<>" == op || "!=" == op) {
				retVal = value != parvalue;
			}
			return retVal;
		}
		
		/// <summary>
		/// One cached row; its public field names match the column names, which lets the ordered
		/// query find its sort field with GetField.
		/// </summary>
		public class effect_size_data {
			public int id;
			public string role_name;
			public string animation_clip_name;
			public string effect_name;
			public float home_size;
			public float battle_size;

			public effect_size_data() {
			}
			
			public effect_size_data(int id,string role_name,string animation_clip_name,string effect_name,float home_size,float battle_size) {
				this.id = id;
				this.role_name = role_name;
				this.animation_clip_name = animation_clip_name;
				this.effect_name = effect_name;
				this.home_size = home_size;
				this.battle_size = battle_size;
			}
		}
	}
}
