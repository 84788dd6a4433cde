/*
 * Keeps an in-memory copy of the all_cards_info SQLite table and answers filtered, sorted and
 * paged queries against it. LoadAllData clears the cache, reads the full table through
 * DataBaseMgr's shared accessor, and fills dataMap (keyed by id) and dataList (in reader order).
 * GetDataById reads dataMap, and the GetDataByQuery family scans dataList with ANDed conditions,
 * then sorts and takes a page. A query that sorts on several keys goes to SQL through readData
 * instead, which also merges any new rows into the cache. All state is static and shared, so
 * queries return null until a load has put at least one row in dataList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Mono.Data.Sqlite;
using Object = System.Object;
using ZensaRix.Db;

namespace ZensaRix.Db {
	/// <summary>
	/// Static-only mapper for one table; every member is static, and the cache lives in the two
	/// public collections below.
	/// </summary>
	public class all_cards_info
	{
		//数据表结构:
		// 'id'	INTEGER PRIMARY KEY AUTOINCREMENT,
		// 'card_id'	INTEGER NOT NULL DEFAULT 0,
		// 'card_type'	INTEGER NOT NULL DEFAULT 0,
		// 'name'	INTEGER NOT NULL DEFAULT 0,
		// 'description'	INTEGER DEFAULT 0,
		// 'suits'	INTEGER NOT NULL DEFAULT 0,
		// 'num'	INTEGER NOT NULL DEFAULT 0,
		// 'quality'	INTEGER NOT NULL DEFAULT 0,
		// 'level'	INTEGER NOT NULL DEFAULT 0,
		// 'grade'	INTEGER NOT NULL DEFAULT 0,
		// 'grade_exp'	INTEGER NOT NULL DEFAULT 0,
		// 'star'	INTEGER NOT NULL DEFAULT 0,
		// 'hero_id'	INTEGER NOT NULL DEFAULT 0,
		// 'army_id'	INTEGER NOT NULL DEFAULT 0,
		// 'army_num'	INTEGER NOT NULL DEFAULT 0,
		// 'card_soul_id'	INTEGER NOT NULL DEFAULT 0,
		// 'whole_card_id'	INTEGER NOT NULL DEFAULT 0,
		// 'loot_info'	INTEGER NOT NULL DEFAULT 0,
		// 'available'	INTEGER NOT NULL DEFAULT 0,
		// 'loot_from_gacha'	INTEGER NOT NULL DEFAULT 0,
		// 'title'	INTEGER NOT NULL DEFAULT 0

		#region Class-Level Read-Only Properties

		//数据表名称
//==========================================
		private const string tableName = "all_cards_info";

		// Used by orderby compare operation
		private static FieldInfo sortField = null;

		#endregion

		#region Operations

		//Global data region
//========================================
		//all_cards_info_data
//----------------------------------------
		public class all_cards_info_data{
			/// <summary>
			/// Each field holds the int column of the same name; id is the key that dataMap and
			/// GetDataById use.
			/// </summary>
			public int 		id;
			public int 		card_id;
			public int 		card_type;
			public int 		name;
			public int 		description;
			public int 		suits;
			public int 		num;
			public int 		quality;
			public int 		level;
			public int 		grade;
			public int 		grade_exp;
			public int 		star;
			public int 		hero_id;
			public int 		army_id;
			public int 		army_num;
			public int 		card_soul_id;
			public int 		whole_card_id;
			public int 		loot_info;
			public int 		available;
			public int 		loot_from_gacha;
			public int 		title;
			public all_cards_info_data(){}
			/// <summary>
			/// Parameters follow the column order used by readData and LoadAllData, so a new column
			/// must be added in all three places in the same position.
			/// </summary>
			public all_cards_info_data(int id,
			int card_id,
			int card_type,
			int name,
			int description,
			int suits,
			int num,
			int quality,
			int level,
			int grade,
			int grade_exp,
			int star,
			int hero_id,
			int army_id,
			int army_num,
			int card_soul_id,
			int whole_card_id,
			int loot_info,
			int available,
			int loot_from_gacha,
			int title){
				this.id = id;
				this.card_id = card_id;
				this.card_type = card_type;
				this.name = name;
				this.description = description;
				this.suits = suits;
				this.num = num;
				this.quality = quality;
				this.level = level;
				this.grade = grade;
				this.grade_exp = grade_exp;
				this.star = star;
				this.hero_id = hero_id;
				this.army_id = army_id;
				this.army_num = army_num;
				this.card_soul_id = card_soul_id;
				this.whole_card_id = whole_card_id;
				this.loot_info = loot_info;
				this.available = available;
				this.loot_from_gacha = loot_from_gacha;
				this.title = title;

			}
		}
		//数据表映射图--用于根据主键索引数据
		public static SortedList<int, all_cards_info_data> dataMap = new SortedList<int,all_cards_info_data>();
                    //数据列表--用于存储数据表数据
		public static List<all_cards_info_data> dataList = new List<all_cards_info_data>();

		/// <summary>
		/// Counts cached rows, which includes any rows readData has merged in since the last
		/// LoadAllData.
		/// </summary>
		public static int GetDataCount(){
			return dataList.Count;
		}

		/// <summary>
		/// An empty cache makes GetDataByQuery return null, which is reported here as 0 rather than
		/// passed on.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value){
			List<all_cards_info_data> ret = GetDataByQuery(col, op, value);
			if(ret == null){
				return 0;
			}

			return ret.Count;
		}

		/// <summary>
		/// Datas the by id.
		/// </summary>
		/// <returns>The by id.</returns>
		/// <param name="id">Identifier.</param>
		public static all_cards_info_data GetDataById(int id){

			// A missing id returns null instead of letting the SortedList indexer throw
			// KeyNotFoundException.
			if(dataMap.ContainsKey(id) == false){
				return null;
			}

			return dataMap[id];
		}

		#region Query Data with Db Api

		/// <summary>
		/// Turns the rows of an SQL query into data objects, adds rows with unseen ids to the
		/// shared cache, and returns every row read, in query order. It closes the shared accessor
		/// when done, so the reader must not be used afterwards.
		/// </summary>
		private static List<all_cards_info_data> readData(SqliteDataReader reader){
			List<all_cards_info_data> ret = new List<all_cards_info_data>();
			//初始化字段
			int _id = reader.GetOrdinal("id");
			// Ordinals are looked up once before the loop so each row reads by index; a missing
			// column throws here, before any row is read.
			int _card_id = reader.GetOrdinal("card_id");
			int _card_type = reader.GetOrdinal("card_type");
			int _name = reader.GetOrdinal("name");
			int _description = reader.GetOrdinal("description");
			int _suits = reader.GetOrdinal("suits");
			int _num = reader.GetOrdinal("num");
			int _quality = reader.GetOrdinal("quality");
			int _level = reader.GetOrdinal("level");
			int _grade = reader.GetOrdinal("grade");
			int _grade_exp = reader.GetOrdinal("grade_exp");
			int _star = reader.GetOrdinal("star");
			int _hero_id = reader.GetOrdinal("hero_id");
			int _army_id = reader.GetOrdinal("army_id");
			int _army_num = reader.GetOrdinal("army_num");
			int _card_soul_id = reader.GetOrdinal("card_soul_id");
			int _whole_card_id = reader.GetOrdinal("whole_card_id");
			int _loot_info = reader.GetOrdinal("loot_info");
			int _available = reader.GetOrdinal("available");
			int _loot_from_gacha = reader.GetOrdinal("loot_from_gacha");
			int _title = reader.GetOrdinal("title");

			// GetInt32 is used for every column, so each column must hold an integer value.
			while(reader.Read())
			{
			    //读取并设置字段
				int temp_id = reader.GetInt32(_id);
				int temp_card_id = reader.GetInt32(_card_id);
				int temp_card_type = reader.GetInt32(_card_type);
				int temp_name = reader.GetInt32(_name);
				int temp_description = reader.GetInt32(_description);
				int temp_suits = reader.GetInt32(_suits);
				int temp_num = reader.GetInt32(_num);
				int temp_quality = reader.GetInt32(_quality);
				int temp_level = reader.GetInt32(_level);
				int temp_grade = reader.GetInt32(_grade);
				int temp_grade_exp = reader.GetInt32(_grade_exp);
				int temp_star = reader.GetInt32(_star);
				int temp_hero_id = reader.GetInt32(_hero_id);
				int temp_army_id = reader.GetInt32(_army_id);
				int temp_army_num = reader.GetInt32(_army_num);
				int temp_card_soul_id = reader.GetInt32(_card_soul_id);
				int temp_whole_card_id = reader.GetInt32(_whole_card_id);
				int temp_loot_info = reader.GetInt32(_loot_info);
				int temp_available = reader.GetInt32(_available);
				int temp_loot_from_gacha = reader.GetInt32(_loot_from_gacha);
				int temp_title = reader.GetInt32(_title);

				all_cards_info_data data = new all_cards_info_data(temp_id,
				temp_card_id,
				temp_card_type,
				temp_name,
				temp_description,
				temp_suits,
				temp_num,
				temp_quality,
				temp_level,
				temp_grade,
				temp_grade_exp,
				temp_star,
				temp_hero_id,
				temp_army_id,
				temp_army_num,
				temp_card_soul_id,
				temp_whole_card_id,
				temp_loot_info,
				temp_available,
				temp_loot_from_gacha,
				temp_title);

				if(dataMap.ContainsKey(temp_id) == false){
					dataMap.Add(temp_id,data);
				}

				// Only a row newly added to dataMap is appended, so an id already cached does not
				// get a second entry in dataList.
				if(dataMap[temp_id] == data){
					dataList.Add(data);
				}

				// Every row goes into the result, including rows whose id was already cached; for
				// those the result holds this fresh object, not the cached one.
				ret.Add(data);
			}

			// The connection is closed only after the reader is fully drained, because closing it
			// first would end the read.
			DataBaseMgr.GetInstance().staticDBA.Close();

			return ret;
		}

		#endregion

		#region Query First One Data in List with Conditions

		/// <summary>
		/// Returns the first row in dataList order that meets every condition, or null if none does
		/// or the cache is empty. col, op and value are parallel arrays: condition j compares field
		/// col[j] to value[j] with op[j].
		/// </summary>
		public static all_cards_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value){

			if(dataList == null || 0 >= dataList.Count){
				return null;
			}

			// value is parsed once before the scan instead of once per row. A string that does not
			// parse leaves 0 in its slot, so for example "abc" with "=" matches rows whose field
			// is 0.
			float[] temp_col_float = new float[value.Length];
			int[] temp_col_int = new int[value.Length];
			for(int j = 0; j < value.Length; j++){
				float.TryParse(value[j], out temp_col_float[j]);
				int.TryParse(value[j], out temp_col_int[j]);
			}

			bool judgeFlag = true;
			//矩阵式遍历条件和所有数据
			for(int i = 0; i < dataList.Count; i++){

				judgeFlag = true;

				// Conditions are ANDed. A name that matches no branch leaves judgeFlag as it was,
				// so it filters nothing.
				for(int j = 0; j < col.Length; j++){
					string temp = col[j];
					if(temp == "id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].id, op[j], temp_col_int[j]);
					}else if(temp == "card_id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].card_id, op[j], temp_col_int[j]);
					}else if(temp == "card_type"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].card_type, op[j], temp_col_int[j]);
					}else if(temp == "name"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].name, op[j], temp_col_int[j]);
					}else if(temp == "description"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].description, op[j], temp_col_int[j]);
					}else if(temp == "suits"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].suits, op[j], temp_col_int[j]);
					}else if(temp == "num"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].num, op[j], temp_col_int[j]);
					}else if(temp == "quality"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].quality, op[j], temp_col_int[j]);
					}else if(temp == "level"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].level, op[j], temp_col_int[j]);
					}else if(temp == "grade"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].grade, op[j], temp_col_int[j]);
					}else if(temp == "grade_exp"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].grade_exp, op[j], temp_col_int[j]);
					}else if(temp == "star"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].star, op[j], temp_col_int[j]);
					}else if(temp == "hero_id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].hero_id, op[j], temp_col_int[j]);
					}else if(temp == "army_id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].army_id, op[j], temp_col_int[j]);
					}else if(temp == "army_num"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].army_num, op[j], temp_col_int[j]);
					}else if(temp == "card_soul_id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].card_soul_id, op[j], temp_col_int[j]);
					}else if(temp == "whole_card_id"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].whole_card_id, op[j], temp_col_int[j]);
					}else if(temp == "loot_info"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].loot_info, op[j], temp_col_int[j]);
					}else if(temp == "available"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].available, op[j], temp_col_int[j]);
					}else if(temp == "loot_from_gacha"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].loot_from_gacha, op[j], temp_col_int[j]);
					}else if(temp == "title"){
						judgeFlag = judgeFlag && IntJudge(dataList[i].title, op[j], temp_col_int[j]);
					}

					//启发式遍历，当满足已经不可能符合时终止循环
					if(judgeFlag == false){
						// Once one condition fails, the rest cannot make the row match, so the
						// inner loop stops early.
						break;
					}
				}
				//按列遍历完后返回当前值
				if(judgeFlag == true){
					// judgeFlag stays true when col is empty, so an empty condition list returns
					// dataList[0].
					return dataList[i];
				}
			}

			return null;
		}

		#endregion

		#region Query Data in List with Conditions

		/// <summary>
		/// Same scan as GetFirstDataByQuery, but it collects every matching row in dataList order.
		/// It returns null, not an empty list, when the cache is empty, and an empty list when the
		/// cache has rows but none match.
		/// </summary>
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
			if(dataList == null || 0 >= dataList.Count){
				return null;
			}

			float[] temp_col_float = new float[value.Length];
			int[] temp_col_int = new int[value.Length];
			for(int i = 0; i < value.Length; i++){
				float.TryParse(value[i], out temp_col_float[i]);
				int.TryParse(value[i], out temp_col_int[i]);
			}

			List<all_cards_info_data> ret = new List<all_cards_info_data>();

			bool judgeFlag = true;
			//矩阵式遍历条件和所有数据
			for(int i = 0; i < dataList.Count; i++){

				judgeFlag = true;

				// For example, col {"level","star"}, op {">=","="} and value {"10","3"} keep only
				// rows with level ≥ 10 and star == 3.
				for(int j = 0; j < col.Length; j++){
					string temp = col[j];
if(temp == "id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].id, op[j], temp_col_int[j]);
}else if(temp == "card_id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].card_id, op[j], temp_col_int[j]);
}else if(temp == "card_type"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].card_type, op[j], temp_col_int[j]);
}else if(temp == "name"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].name, op[j], temp_col_int[j]);
}else if(temp == "description"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].description, op[j], temp_col_int[j]);
}else if(temp == "suits"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].suits, op[j], temp_col_int[j]);
}else if(temp == "num"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].num, op[j], temp_col_int[j]);
}else if(temp == "quality"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].quality, op[j], temp_col_int[j]);
}else if(temp == "level"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].level, op[j], temp_col_int[j]);
}else if(temp == "grade"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].grade, op[j], temp_col_int[j]);
}else if(temp == "grade_exp"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].grade_exp, op[j], temp_col_int[j]);
}else if(temp == "star"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].star, op[j], temp_col_int[j]);
}else if(temp == "hero_id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].hero_id, op[j], temp_col_int[j]);
}else if(temp == "army_id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].army_id, op[j], temp_col_int[j]);
}else if(temp == "army_num"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].army_num, op[j], temp_col_int[j]);
}else if(temp == "card_soul_id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].card_soul_id, op[j], temp_col_int[j]);
}else if(temp == "whole_card_id"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].whole_card_id, op[j], temp_col_int[j]);
}else if(temp == "loot_info"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].loot_info, op[j], temp_col_int[j]);
}else if(temp == "available"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].available, op[j], temp_col_int[j]);
}else if(temp == "loot_from_gacha"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].loot_from_gacha, op[j], temp_col_int[j]);
}else if(temp == "title"){
	judgeFlag = judgeFlag && IntJudge(dataList[i].title, op[j], temp_col_int[j]);
}

					//启发式遍历，当满足已经不可能符合时终止循环
					if(judgeFlag == false){
						// Stops testing this row at the first failed condition; the outer loop
						// then moves on to the next row.
						break;
					}

				}
				//按列遍历完后添加当前值
				if(judgeFlag == true){
					ret.Add(dataList[i]);
				}


			}

			return ret;

		}
		
		#endregion
		
		#region Query Ordered Data in List with Conditions

		/// <summary>
		/// With more than one sort key, the filter and the ordering are both done by SQL, and the
		/// result rows are merged into the cache. With exactly one key, the cached rows are
		/// filtered in memory and then sorted by that field. orderItem and orderOp must each hold
		/// at least one entry.
		/// </summary>
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){

			//使用sql语法来进行排序
			if(orderItem.Length > 1){
				// This path reads from the database, not the cache, so it can return rows that
				// LoadAllData has not loaded.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, 
				                                                col, op, value, orderItem, orderOp);
				return readData(reader);
			}

			// A null result (empty cache) is passed through unsorted.
			List<all_cards_info_data> ret = GetDataByQuery(col, op, value);
			if(ret == null){
				return null;
			}

			//使用内存排序来进行排序
			string key = orderItem[0];
			string op1 = orderOp[0];

			// sortField is shared static state that AscSort and DescSort read, so it must be set
			// before Sort runs.
			sortField = typeof(all_cards_info_data).GetField(key);
			// The direction check is case-insensitive: "asc" or "ASC" sorts ascending, and any
			// other text sorts descending.
			if("ASC" == op1.ToUpper()){//asc
				ret.Sort(AscSort);
			}else{//desc
				ret.Sort(DescSort);
			}
			return ret;

		}
		
		#endregion
		
		#region Query Limit Ordered Data in List with Conditions

		/// <summary>
		/// Pages the unsorted filter result. start is 1-based and count is the most rows to return.
		/// </summary>
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){

			List<all_cards_info_data> ordered = GetDataByQuery(col, op, value);
			return GetListByIndex(ordered, start, count);

		}
		
		#endregion
		
		#region Query Ordered and Limited Data in List with Conditions

		/// <summary>
		/// Sorts first, then pages. For example, start 3 and count 2 on a sorted result of 10 rows
		/// returns the 3rd and 4th rows.
		/// </summary>
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){

			List<all_cards_info_data> ordered = GetDataByQuery(col, op, value, orderItem, orderOp);
			return GetListByIndex(ordered, start, count);
			
		}
		
		#endregion

		#region Query Data in List with Conditions and UserDefinedValue

		/// <summary>
		/// Calls the overload with the same leading arguments; the items dictionary is not passed
		/// on.
		/// </summary>
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items){

			return GetDataByQuery(col, op, value);
			
		}

		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,
					Dictionary<string, string> items){

			return GetDataByQuery(col, op, value, orderItem, orderOp);
			
		}
		
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count,
		            Dictionary<string, string> items){

			return GetDataByQuery(col, op, value, start, count);
			
		}
		
		public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,
		             int start, int count, Dictionary<string, string> items){

			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
			
		}

		#endregion

		#region Load and Link Data to Memory

		/// <summary>
		/// Rebuilds the cache from a full table read. It clears first, because SortedList.Add
		/// throws on a key that is already present, and a second load would otherwise fail on the
		/// first id.
		/// </summary>
		public static void LoadAllData(){

			UnLoadAllData();

			// Reads through the same shared accessor that readData uses; it is closed again once
			// reading ends.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

	        //初始化字段
			int _id = reader.GetOrdinal("id");
			int _card_id = reader.GetOrdinal("card_id");
			int _card_type = reader.GetOrdinal("card_type");
			int _name = reader.GetOrdinal("name");
			int _description = reader.GetOrdinal("description");
			int _suits = reader.GetOrdinal("suits");
			int _num = reader.GetOrdinal("num");
			int _quality = reader.GetOrdinal("quality");
			int _level = reader.GetOrdinal("level");
			int _grade = reader.GetOrdinal("grade");
			int _grade_exp = reader.GetOrdinal("grade_exp");
			int _star = reader.GetOrdinal("star");
			int _hero_id = reader.GetOrdinal("hero_id");
			int _army_id = reader.GetOrdinal("army_id");
			int _army_num = reader.GetOrdinal("army_num");
			int _card_soul_id = reader.GetOrdinal("card_soul_id");
			int _whole_card_id = reader.GetOrdinal("whole_card_id");
			int _loot_info = reader.GetOrdinal("loot_info");
			int _available = reader.GetOrdinal("available");
			int _loot_from_gacha = reader.GetOrdinal("loot_from_gacha");
			int _title = reader.GetOrdinal("title");

			while(reader.Read())
			{
			    //读取并设置字段
				int temp_id = reader.GetInt32(_id);
				int temp_card_id = reader.GetInt32(_card_id);
				int temp_card_type = reader.GetInt32(_card_type);
				int temp_name = reader.GetInt32(_name);
				int temp_description = reader.GetInt32(_description);
				int temp_suits = reader.GetInt32(_suits);
				int temp_num = reader.GetInt32(_num);
				int temp_quality = reader.GetInt32(_quality);
				int temp_level = reader.GetInt32(_level);
				int temp_grade = reader.GetInt32(_grade);
				int temp_grade_exp = reader.GetInt32(_grade_exp);
				int temp_star = reader.GetInt32(_star);
				int temp_hero_id = reader.GetInt32(_hero_id);
				int temp_army_id = reader.GetInt32(_army_id);
				int temp_army_num = reader.GetInt32(_army_num);
				int temp_card_soul_id = reader.GetInt32(_card_soul_id);
				int temp_whole_card_id = reader.GetInt32(_whole_card_id);
				int temp_loot_info = reader.GetInt32(_loot_info);
				int temp_available = reader.GetInt32(_available);
				int temp_loot_from_gacha = reader.GetInt32(_loot_from_gacha);
				int temp_title = reader.GetInt32(_title);

				all_cards_info_data data = new all_cards_info_data(temp_id,
				temp_card_id,
				temp_card_type,
				temp_name,
				temp_description,
				temp_suits,
				temp_num,
				temp_quality,
				temp_level,
				temp_grade,
				temp_grade_exp,
				temp_star,
				temp_hero_id,
				temp_army_id,
				temp_army_num,
				temp_card_soul_id,
				temp_whole_card_id,
				temp_loot_info,
				temp_available,
				temp_loot_from_gacha,
				temp_title);

				// Add throws on a duplicate id, so the table's ids must be unique for the load to
				// finish. Rows read before the duplicate stay in both collections.
				dataMap.Add(temp_id,data);
				dataList.Add(data);

			}

			// Closed only after every row is read, as in readData.
			DataBaseMgr.GetInstance().staticDBA.Close();

		}
		
		#endregion
		
		#region Unitily functions

		/// <summary>
		/// Clears both collections together, so dataMap and dataList keep describing the same rows;
		/// queries return null until the next load.
		/// </summary>
		public static void UnLoadAllData(){

			dataMap.Clear();
			dataList.Clear();

 		}
		
		
		/// <summary>
		/// Copies up to count items, starting at the 1-based position star. It returns fewer when
		/// the list runs out; for example, star 9 and count 5 on 10 items gives items 9 and 10.
		/// </summary>
		private static List<all_cards_info_data> GetListByIndex(List<all_cards_info_data> list, int star, int count){

			if(list == null){
				return null;
			}

			List<all_cards_info_data> ret = new List<all_cards_info_data>();

			int cur = 0;
			// Converts the 1-based start to a 0-based index, so star 1 begins at list[0].
			int index = star - 1;
			while(cur < count){
				// Reaching the end of the list returns what was collected so far instead of
				// throwing.
				if(list.Count <= index){
					return ret;
				}
				ret.Add(list[index]);
				cur++;
				index++;
			}

			return ret;
		}

		/// <summary>
		/// Compares two rows by the field in sortField, ascending, and is used by List.Sort. The
		/// first value is unboxed and compared with the boxed second value.
		/// </summary>
		private static int AscSort(all_cards_info_data one, all_cards_info_data two){

			if(sortField == null){
				return 1;
			}

			Object v1 = sortField.GetValue(one);
			// Every field of all_cards_info_data is an int, so for this type only the int branch
			// is reached.
			if(sortField.FieldType == typeof(string)){
				return v1.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				return (Convert.ToSingle(v1)).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(int)){
				return (Convert.ToInt32(v1)).CompareTo(sortField.GetValue(two));
			}

			return 1;
		}
		/// <summary>
		/// Works out the same comparison as AscSort, then flips its sign to get descending order.
		/// </summary>
		private static int DescSort(all_cards_info_data one, all_cards_info_data two){

			if(sortField == null){
				return 1;
			}

			int ret = 0;
			Object v1 = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				ret = v1.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				ret = (Convert.ToSingle(v1)).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(int)){
				ret = (Convert.ToInt32(v1)).CompareTo(sortField.GetValue(two));
			}

			// For example, values 3 and 5 compare as negative here, so 1 is returned and 5 sorts
			// ahead of 3.
			if(ret > 0){
				return -1;
			}else if(ret < 0){
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Evaluates one condition on an int. Accepted operators are =, &gt;, &gt;=, &lt;, &lt;=,
		/// &lt;&gt; and !=; any other text returns false, so that condition never matches.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue);
			}else if(">" == op){
				ret = (value > parvalue);
			}else if(">=" == op){
				ret = (value >= parvalue);
			}else if("<" == op){
				ret = (value < parvalue);
			}else if("<=" == op){
				ret = (value <= parvalue);
			}else if("<>" == op 
			    || "!=" == op
			       ){
				ret = (value != parvalue);
			}
			return ret;
		}

		/// <summary>
		/// Float version of IntJudge, with the same operator set; unknown operators return false.
		/// </summary>
		private static bool FloatJudge(float value, string op, float parvalue){
			bool ret = false;
			if("=" == op){
				// "=" holds only when the absolute difference is below float.Epsilon, the smallest
				// positive float.
				ret = Math.Abs(value - parvalue) < float.Epsilon;
			}else if(">" == op){
				ret = (value > parvalue);
			}else if(">=" == op){
				ret = (value >= parvalue);
			}else if("<" == op){
				ret = (value < parvalue);
			}else if("<=" == op){
				ret = (value <= parvalue);
			}else if("<>" == op 
			         || "!=" == op
			         ){
				ret = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return ret;
		}

		/// <summary>
		/// String conditions support only equality (=) and inequality (&lt;&gt; or !=); ordering
		/// operators return false.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue);
			}else if("<>" == op 
			         || "!=" == op
			         ){
				ret = (value != parvalue);
			}
			return ret;
		}

		#endregion

		#endregion

	}
}
