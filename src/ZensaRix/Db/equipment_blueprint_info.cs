/*
 * Caches the rows of the equipment_blueprint_info table in static collections and serves id
 * lookups plus filtered, sorted and paged queries over them. LoadAllData reads the whole table
 * through DataBaseMgr, filling dataMap by id and dataList in read order; until then the in-memory
 * queries return null. Every column except skill_icon is read and compared as an int, so filters
 * on name or description take integer values. A query ordered by more than one column runs as SQL
 * instead, and readData folds those rows into the same cache.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace ZensaRix.Db {
	public class equipment_blueprint_info { 
		const string tableName = "equipment_blueprint_info";
		
		/// <summary>
		/// The field the comparers read. The single-column ordered query assigns it right before
		/// List.Sort, and every call shares it. It stays null for a name that is not a public field
		/// of equipment_blueprint_info_data, and then each comparison returns 1 instead of
		/// comparing values.
		/// </summary>
		static FieldInfo sortField = null;

		//用于字典索引
		public static SortedList<int ,equipment_blueprint_info_data> dataMap = new SortedList<int ,equipment_blueprint_info_data>();
		//用于列表遍历
		public static List<equipment_blueprint_info_data> dataList = new List<equipment_blueprint_info_data>();

		/// <summary>
		/// Counts rows currently held in dataList, so it is 0 before LoadAllData or after
		/// UnLoadAllData.
		/// </summary>
		public static int GetDataCount() {
			return dataList.Count;
        }
		
		/// <summary>
		/// Turns the null result for an empty cache into 0, so callers get a count in every case.
		/// </summary>
		public static int GetDataCount(string[] col,string[] op,string[] value){ 
			List<equipment_blueprint_info_data> temp = GetDataByQuery(col,op,value);
            if(temp == null){
                return 0;
            }
            return temp.Count;
        }
		
		/// <summary>
		/// Lookup in the id-keyed SortedList; it returns the cached object itself, so changes to
		/// its fields are seen by every later query, and it returns null for ids not in the cache.
		/// </summary>
		public static equipment_blueprint_info_data GetDataById(int id) {
			if(!dataMap.ContainsKey(id)) {
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Reads rows from a SelectWhere reader into new objects, adds any whose id is not yet
		/// cached, and returns every row in reader order. GetOrdinal needs all eighteen columns
		/// present in the reader.
		/// </summary>
		static List<equipment_blueprint_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader){
			List<equipment_blueprint_info_data> result = new List<equipment_blueprint_info_data>();
			int id_index = reader.GetOrdinal("id");
			int name_index = reader.GetOrdinal("name");
			int description_index = reader.GetOrdinal("description");
			int type_index = reader.GetOrdinal("type");
			int quality_index = reader.GetOrdinal("quality");
			int skill_icon_index = reader.GetOrdinal("skill_icon");
			int sell_consume_index = reader.GetOrdinal("sell_consume");
			int synthetic_index = reader.GetOrdinal("synthetic");
			int whole1_index = reader.GetOrdinal("whole1");
			int whole2_index = reader.GetOrdinal("whole2");
			int whole3_index = reader.GetOrdinal("whole3");
			int whole4_index = reader.GetOrdinal("whole4");
			int whole5_index = reader.GetOrdinal("whole5");
			int whole6_index = reader.GetOrdinal("whole6");
			int whole7_index = reader.GetOrdinal("whole7");
			int loot_info_index = reader.GetOrdinal("loot_info");
			int available_index = reader.GetOrdinal("available");
			int drop_stage_index = reader.GetOrdinal("drop_stage");
			while (reader.Read()) {
				int _id = reader.GetInt32(id_index);
				// name and description are stored as ints here, so comparisons on them go through
				// IntJudge with the parsed integer value.
				int _name = reader.GetInt32(name_index);
				int _description = reader.GetInt32(description_index);
				int _type = reader.GetInt32(type_index);
				int _quality = reader.GetInt32(quality_index);
				string _skill_icon = reader.GetString(skill_icon_index);
				int _sell_consume = reader.GetInt32(sell_consume_index);
				int _synthetic = reader.GetInt32(synthetic_index);
				int _whole1 = reader.GetInt32(whole1_index);
				int _whole2 = reader.GetInt32(whole2_index);
				int _whole3 = reader.GetInt32(whole3_index);
				int _whole4 = reader.GetInt32(whole4_index);
				int _whole5 = reader.GetInt32(whole5_index);
				int _whole6 = reader.GetInt32(whole6_index);
				int _whole7 = reader.GetInt32(whole7_index);
				int _loot_info = reader.GetInt32(loot_info_index);
				int _available = reader.GetInt32(available_index);
				int _drop_stage = reader.GetInt32(drop_stage_index);
				equipment_blueprint_info_data temp = new equipment_blueprint_info_data(_id, _name, _description, _type, _quality, _skill_icon, _sell_consume, _synthetic, _whole1, _whole2, _whole3, _whole4, _whole5, _whole6, _whole7, _loot_info, _available, _drop_stage );
				// When the id is already cached, the cached object is kept and the row just read
				// only goes into the returned list.
				if(!dataMap.ContainsKey(_id)) {
					dataMap.Add(_id,temp);
				}
				// The check compares references against the cached instance, so an id that arrived
				// only through this query is appended to dataList once and later repeats of it are
				// skipped.
				if(!dataList.Contains(dataMap[_id])) {
					dataList.Add(dataMap[_id]);
				}
				// Returned objects are new even for ids already cached, so identity checks against
				// GetDataById results can fail.
				result.Add(temp);
			}
			// Closes the shared connection after the loop has consumed every row.
			DataBaseMgr.GetInstance().staticDBA.Close();	
			return result;
		}
			
		/// <summary>
		/// Returns the earliest row in dataList that passes all conditions, or null when no row
		/// passes or nothing is loaded. The row returned is the cached instance.
		/// </summary>
		public static equipment_blueprint_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value){ 
			if(dataList == null || dataList.Count <= 0) {
				return null;
			}
			float[] tempFloat  = new float[value.Length];
			int[] tempInt   = new int[value.Length];
			// A failed int.TryParse leaves 0, so a value of "abc" or "2.5" filters an int column
			// as if it were 0.
			for(int i = 0,j = value.Length ; i < j ; i ++) {
				float.TryParse(value[i],out tempFloat[i]);
				int.TryParse(value[i],out tempInt[i]);
			}

			bool ret = true;
			for(int i = 0,j = dataList.Count ; i < j ; i ++ ) {
				ret = true;
				// Condition k uses col[k], op[k] and value[k] together, so the three arrays are
				// parallel and op and value must be at least as long as col. For col
				// {"quality","type"}, op {">=","="} and value {"3","2"}, a row with quality 4 and
				// type 2 passes; a row with quality 2 fails the first condition, and the type
				// check is skipped.
				for(int k = 0 ; k < col.Length ; k ++ ) {
					string c = col[k];
					if("id" == c) {
						ret = ret && IntJudge(dataList[i].id ,op[k],tempInt[k]);
                    }else if("name" == c) {
						ret = ret && IntJudge(dataList[i].name ,op[k],tempInt[k]);
                    } else if("description" == c) {
						ret = ret && IntJudge(dataList[i].description ,op[k],tempInt[k]);
                    } else if("type" == c) {
						ret = ret && IntJudge(dataList[i].type ,op[k],tempInt[k]);
                    } else if("quality" == c) {
						ret = ret && IntJudge(dataList[i].quality ,op[k],tempInt[k]);
                    } else if("skill_icon" == c) {
						// skill_icon is the only text column; it uses value[k] as given rather
						// than a parsed number, so only = and the inequality operators apply.
						ret =  ret && StringJudge(dataList[i].skill_icon ,op[k],value[k]);
                    } else if("sell_consume" == c) {
						ret = ret && IntJudge(dataList[i].sell_consume ,op[k],tempInt[k]);
                    } else if("synthetic" == c) {
						ret = ret && IntJudge(dataList[i].synthetic ,op[k],tempInt[k]);
                    } else if("whole1" == c) {
						ret = ret && IntJudge(dataList[i].whole1 ,op[k],tempInt[k]);
                    } else if("whole2" == c) {
						ret = ret && IntJudge(dataList[i].whole2 ,op[k],tempInt[k]);
                    } else if("whole3" == c) {
						ret = ret && IntJudge(dataList[i].whole3 ,op[k],tempInt[k]);
                    } else if("whole4" == c) {
						ret = ret && IntJudge(dataList[i].whole4 ,op[k],tempInt[k]);
                    } else if("whole5" == c) {
						ret = ret && IntJudge(dataList[i].whole5 ,op[k],tempInt[k]);
                    } else if("whole6" == c) {
						ret = ret && IntJudge(dataList[i].whole6 ,op[k],tempInt[k]);
                    } else if("whole7" == c) {
						ret = ret && IntJudge(dataList[i].whole7 ,op[k],tempInt[k]);
                    } else if("loot_info" == c) {
						ret = ret && IntJudge(dataList[i].loot_info ,op[k],tempInt[k]);
                    } else if("available" == c) {
						ret = ret && IntJudge(dataList[i].available ,op[k],tempInt[k]);
                    } else if("drop_stage" == c) {
						ret = ret && IntJudge(dataList[i].drop_stage ,op[k],tempInt[k]);
                    }
                    // Leaves the condition loop as soon as one condition fails. A column name that
                    // matches none of the branches leaves ret as it was, so it never excludes a
                    // row.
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
		/// Scans every cached row against the conditions and collects matches into a new list in
		/// dataList order. The result is null only for an empty cache; no matches gives an empty
		/// list, and an empty col gives a copy of the whole cache.
		/// </summary>
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value){ 
			if(dataList == null || dataList.Count <= 0) {
				return null;
			}
			float[] tempFloat  = new float[value.Length];
			int[] tempInt   = new int[value.Length];
			for(int i = 0,j = value.Length ; i < j ; i ++) {
				float.TryParse(value[i],out tempFloat[i]);
				int.TryParse(value[i],out tempInt[i]);
			}
			List<equipment_blueprint_info_data> temp = new List<equipment_blueprint_info_data>();
			bool ret = true;
			for(int i = 0,j = dataList.Count ; i < j ; i ++ ) {
				ret = true;
				for(int k = 0 ; k < col.Length ; k ++ ) {
					string c = col[k];
					if("id" == c) {
						ret = ret && IntJudge(dataList[i].id ,op[k],tempInt[k]);
                    }else if("name" == c) {
						ret = ret && IntJudge(dataList[i].name ,op[k],tempInt[k]);
                    } else if("description" == c) {
						ret = ret && IntJudge(dataList[i].description ,op[k],tempInt[k]);
                    } else if("type" == c) {
						ret = ret && IntJudge(dataList[i].type ,op[k],tempInt[k]);
                    } else if("quality" == c) {
						ret = ret && IntJudge(dataList[i].quality ,op[k],tempInt[k]);
                    } else if("skill_icon" == c) {
						ret =  ret && StringJudge(dataList[i].skill_icon ,op[k],value[k]);
                    } else if("sell_consume" == c) {
						ret = ret && IntJudge(dataList[i].sell_consume ,op[k],tempInt[k]);
                    } else if("synthetic" == c) {
						ret = ret && IntJudge(dataList[i].synthetic ,op[k],tempInt[k]);
                    } else if("whole1" == c) {
						ret = ret && IntJudge(dataList[i].whole1 ,op[k],tempInt[k]);
                    } else if("whole2" == c) {
						ret = ret && IntJudge(dataList[i].whole2 ,op[k],tempInt[k]);
                    } else if("whole3" == c) {
						ret = ret && IntJudge(dataList[i].whole3 ,op[k],tempInt[k]);
                    } else if("whole4" == c) {
						ret = ret && IntJudge(dataList[i].whole4 ,op[k],tempInt[k]);
                    } else if("whole5" == c) {
						ret = ret && IntJudge(dataList[i].whole5 ,op[k],tempInt[k]);
                    } else if("whole6" == c) {
						ret = ret && IntJudge(dataList[i].whole6 ,op[k],tempInt[k]);
                    } else if("whole7" == c) {
						ret = ret && IntJudge(dataList[i].whole7 ,op[k],tempInt[k]);
                    } else if("loot_info" == c) {
						ret = ret && IntJudge(dataList[i].loot_info ,op[k],tempInt[k]);
                    } else if("available" == c) {
						ret = ret && IntJudge(dataList[i].available ,op[k],tempInt[k]);
                    } else if("drop_stage" == c) {
						ret = ret && IntJudge(dataList[i].drop_stage ,op[k],tempInt[k]);
                    }
                    if(!ret){
                        break;
                    }
                }
				// Adds the shared cached object, not a copy.
				if(ret){
                    temp.Add(dataList[i]);
                }
              }
              return temp;
        }
		
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp){ 
			// Orders with two or more columns are passed to SQL together with the filter through
			// SelectWhere. This path does not read dataList, so it works even before LoadAllData,
			// and the rows it finds are also added to the cache.
			if(orderItem.Length > 1) {
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				return readData(reader);
			}else{
				List<equipment_blueprint_info_data> result = GetDataByQuery(col, op, value);
				if(result == null) {
					return null;
				}
				// Only the first sort column and direction are used on this path. An empty
				// orderItem or orderOp makes these reads throw.
				string item = orderItem[0];
				string tempflag = orderOp[0];
				// Looks the column name up as a public field, so "quality" sorts by the quality
				// field and an unknown name leaves sortField null.
				sortField = typeof(equipment_blueprint_info_data).GetField(item);
				// Any direction other than "ASC", ignoring case, sorts descending, including an
				// empty or misspelled one.
				if(tempflag.ToUpper() == "ASC") {
					result.Sort(AscSort);
				} else {
					result.Sort(DescSort);
				}
				return result;		
			}
				
        }
		
		/// <summary>
		/// Filters first, then takes a window of the matches starting at the 1-based position
		/// start.
		/// </summary>
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count){ 
			 return GetListByIndex(GetDataByQuery(col, op, value),start,count);
        }
		
		/// <summary>
		/// Sorts before paging, so start counts positions in sorted order. For example, descending
		/// by quality with start 1 and count 5 gives the five highest-quality matches.
		/// </summary>
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count){ 
			return GetListByIndex(GetDataByQuery(col ,op,value ,orderItem,orderOp),start,count);
        }
		
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string,string> items){ 
			return GetDataByQuery(col ,op,value );
        }
		
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string,string> items){ 
			return GetDataByQuery(col ,op,value ,orderItem,orderOp );
        }
		
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string,string> items){ 
			 return GetDataByQuery(col,op,value ,start,count );
        }
		
		public static List<equipment_blueprint_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string,string> items){ 
			return GetDataByQuery(col,op,value ,orderItem,orderOp ,start,count );
        }
		
		/// <summary>
		/// Rebuilds the cache from a full read of the table, keeping rows in the order the reader
		/// returns them.
		/// </summary>
		public static void LoadAllData() {
			// Clearing first means a reload replaces rows from earlier loads instead of colliding
			// with their ids in dataMap.Add.
			UnLoadAllData();
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_index = reader.GetOrdinal("id");
			int name_index = reader.GetOrdinal("name");
			int description_index = reader.GetOrdinal("description");
			int type_index = reader.GetOrdinal("type");
			int quality_index = reader.GetOrdinal("quality");
			int skill_icon_index = reader.GetOrdinal("skill_icon");
			int sell_consume_index = reader.GetOrdinal("sell_consume");
			int synthetic_index = reader.GetOrdinal("synthetic");
			int whole1_index = reader.GetOrdinal("whole1");
			int whole2_index = reader.GetOrdinal("whole2");
			int whole3_index = reader.GetOrdinal("whole3");
			int whole4_index = reader.GetOrdinal("whole4");
			int whole5_index = reader.GetOrdinal("whole5");
			int whole6_index = reader.GetOrdinal("whole6");
			int whole7_index = reader.GetOrdinal("whole7");
			int loot_info_index = reader.GetOrdinal("loot_info");
			int available_index = reader.GetOrdinal("available");
			int drop_stage_index = reader.GetOrdinal("drop_stage");
			while (reader.Read()) {
				int _id = reader.GetInt32(id_index);
				int _name = reader.GetInt32(name_index);
				int _description = reader.GetInt32(description_index);
				int _type = reader.GetInt32(type_index);
				int _quality = reader.GetInt32(quality_index);
				string _skill_icon = reader.GetString(skill_icon_index);
				int _sell_consume = reader.GetInt32(sell_consume_index);
				int _synthetic = reader.GetInt32(synthetic_index);
				int _whole1 = reader.GetInt32(whole1_index);
				int _whole2 = reader.GetInt32(whole2_index);
				int _whole3 = reader.GetInt32(whole3_index);
				int _whole4 = reader.GetInt32(whole4_index);
				int _whole5 = reader.GetInt32(whole5_index);
				int _whole6 = reader.GetInt32(whole6_index);
				int _whole7 = reader.GetInt32(whole7_index);
				int _loot_info = reader.GetInt32(loot_info_index);
				int _available = reader.GetInt32(available_index);
				int _drop_stage = reader.GetInt32(drop_stage_index);
				equipment_blueprint_info_data temp = new equipment_blueprint_info_data(_id, _name, _description, _type, _quality, _skill_icon, _sell_consume, _synthetic, _whole1, _whole2, _whole3, _whole4, _whole5, _whole6, _whole7, _loot_info, _available, _drop_stage );
				// Add throws on a repeated id, which stops the load partway with only the earlier
				// rows cached.
				dataMap.Add(_id,temp);
				dataList.Add(temp);
			}
			// Closes the shared connection after the full read.
			DataBaseMgr.GetInstance().staticDBA.Close();	
		}
		
		/// <summary>
		/// Empties both collections together so dataMap and dataList stay in step; afterwards
		/// GetDataById and the in-memory queries return null.
		/// </summary>
		public static void UnLoadAllData() {
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Returns at most count items from list, starting at 1-based position star. A null list
		/// stays null, and count of 0 or less gives an empty list.
		/// </summary>
		private static List<equipment_blueprint_info_data> GetListByIndex(List<equipment_blueprint_info_data> list,int star,int count) {
			if(list == null) {
				return null;
			}
			List<equipment_blueprint_info_data> temp = new List<equipment_blueprint_info_data>();
			int k = 0;
			// Converts the 1-based start to a 0-based index, so star 1 begins at the first item
			// and star must be at least 1.
			int i = (star - 1);
			while(k < count) {
				// Ends the page at the list's end. For star 9 and count 5 on ten items this
				// returns the two items at indices 8 and 9.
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
		/// Ascending comparison on sortField. Text values use string.CompareTo, numbers compare as
		/// their own type, and any other field type or a null sortField returns 1 for every pair.
		/// </summary>
		private static int AscSort(equipment_blueprint_info_data one, equipment_blueprint_info_data two) {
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
		/// Computes the ascending comparison and inverts it: quality 5 against 3 gives -1, so 5
		/// sorts before 3. Field types it does not handle give 0, treating the pair as equal.
		/// </summary>
		private static int DescSort(equipment_blueprint_info_data one, equipment_blueprint_info_data two) {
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
			// Mapping to exactly -1, 0 or 1 avoids negating the raw CompareTo result.
			if(result > 0) {
				return -1;
			}else if(result < 0) {
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Numeric comparison of a row value with a filter value; unknown operators make the
		/// condition false, so the row is excluded.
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
		/// Text comparison supports only equality and inequality by value. Operators such as &gt;
		/// fail the condition for every row.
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
		/// One cached row of the table. Its public field names match the column names, so the sort
		/// path can find a field with GetField by the same name used in filters.
		/// </summary>
		public class equipment_blueprint_info_data {
			public int id;
			public int name;
			public int description;
			public int type;
			public int quality;
			public string skill_icon;
			public int sell_consume;
			public int synthetic;
			public int whole1;
			public int whole2;
			public int whole3;
			public int whole4;
			public int whole5;
			public int whole6;
			public int whole7;
			public int loot_info;
			public int available;
			public int drop_stage;

			public equipment_blueprint_info_data() {
			}
			
			public equipment_blueprint_info_data(int id,int name,int description,int type,int quality,string skill_icon,int sell_consume,int synthetic,int whole1,int whole2,int whole3,int whole4,int whole5,int whole6,int whole7,int loot_info,int available,int drop_stage) {
				this.id = id;
				this.name = name;
				this.description = description;
				this.type = type;
				this.quality = quality;
				this.skill_icon = skill_icon;
				this.sell_consume = sell_consume;
				this.synthetic = synthetic;
				this.whole1 = whole1;
				this.whole2 = whole2;
				this.whole3 = whole3;
				this.whole4 = whole4;
				this.whole5 = whole5;
				this.whole6 = whole6;
				this.whole7 = whole7;
				this.loot_info = loot_info;
				this.available = available;
				this.drop_stage = drop_stage;
			}
		}
	}
}
