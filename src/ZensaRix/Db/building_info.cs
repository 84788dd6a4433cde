/*
 * Caches rows of the SQLite table building_info as building_info_data objects and answers lookups
 * and filtered queries from that cache. LoadAllData clears both static caches and refills them
 * from a full table read; GetDataById reads dataMap, and the GetDataByQuery family scans dataList.
 * Filtering, single-key sorting and paging all happen in memory. When more than one sort key is
 * given, the query goes to the database through readData, which also adds any new ids to the
 * shared caches. Sorting uses a static FieldInfo shared by the two comparison methods, so it is
 * set just before each Sort call.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;
using System.Text;
namespace ZensaRix.Db  {
/// <summary>
/// Static-only holder: all state lives in the two static collections and sortField, so every caller
/// in the process shares one cache.
/// </summary>
public class building_info  {
	/// <summary>
	/// Table name passed to ReadFullTable and SelectWhere; the column names read in readData and
	/// LoadAllData must exist in this table.
	/// </summary>
	private const string tableName = "building_info";

	/// <summary>
	/// One row of the table. Field names match the column names exactly, because the sort path
	/// looks fields up by name with typeof(building_info_data).GetField(orderItem[0]).
	/// </summary>
	public class building_info_data {
		public int id;
		public int brain_type;
		public int ph_atk;
		public int mg_atk;
		public int ph_def;
		public int mg_def;
		public int hp;
		public int common_atk_type;
		public int common_atk_ph_ratio;
		public int common_atk_mg_ratio;
		public int attack_speed;
		public int max_attack_scope;
		public int min_attack_scope;
		public int damage_radius;
		public int ph_atk_up;
		public int mg_atk_up;
		public int ph_def_up;
		public int mg_def_up;
		public int health_up;
		public int damage_reduce;
		public int soldiers_career;
		public int role_name;
		public int role_describe;
		public string avatar_name;
		public int scale_factor_battle;
		public string bullet_res;

		/// <summary>
		/// Parameterless constructor leaves every int at 0 and both strings at null.
		/// </summary>
		public building_info_data(){
		}

		/// <summary>
		/// Parameter order matches the order in which readData and LoadAllData read the columns,
		/// and each argument is copied straight into the field of the same name.
		/// </summary>
		public building_info_data(int id,int brain_type,int ph_atk,int mg_atk,int ph_def,int mg_def,int hp,int common_atk_type,int common_atk_ph_ratio,int common_atk_mg_ratio,int attack_speed,int max_attack_scope,int min_attack_scope,int damage_radius,int ph_atk_up,int mg_atk_up,int ph_def_up,int mg_def_up,int health_up,int damage_reduce,int soldiers_career,int role_name,int role_describe,string avatar_name,int scale_factor_battle,string bullet_res ){
			this.id=id;
			this.brain_type=brain_type;
			this.ph_atk=ph_atk;
			this.mg_atk=mg_atk;
			this.ph_def=ph_def;
			this.mg_def=mg_def;
			this.hp=hp;
			this.common_atk_type=common_atk_type;
			this.common_atk_ph_ratio=common_atk_ph_ratio;
			this.common_atk_mg_ratio=common_atk_mg_ratio;
			this.attack_speed=attack_speed;
			this.max_attack_scope=max_attack_scope;
			this.min_attack_scope=min_attack_scope;
			this.damage_radius=damage_radius;
			this.ph_atk_up=ph_atk_up;
			this.mg_atk_up=mg_atk_up;
			this.ph_def_up=ph_def_up;
			this.mg_def_up=mg_def_up;
			this.health_up=health_up;
			this.damage_reduce=damage_reduce;
			this.soldiers_career=soldiers_career;
			this.role_name=role_name;
			this.role_describe=role_describe;
			this.avatar_name=avatar_name;
			this.scale_factor_battle=scale_factor_battle;
			this.bullet_res=bullet_res;
		}
	}
	/// <summary>
	/// Id-keyed index kept in ascending id order by SortedList; GetDataById and the duplicate
	/// checks in readData use it.
	/// </summary>
	public static SortedList<int,building_info_data> dataMap = new SortedList<int, building_info_data>();
	/// <summary>
	/// Same objects as dataMap but in load order; every in-memory query scans this list, so query
	/// results come back in load order unless sorted.
	/// </summary>
	public static List<building_info_data> dataList = new List<building_info_data>();
	//获取数据表中的总数据条数
	public static int GetDataCount(){
		// Counts cached rows, not table rows: it is 0 until LoadAllData or a SQL-sorted query has
		// filled the cache.
		return dataList.Count;
	}
	//获取满足条件的数据条数
	public static int GetDataCount(string[] col,string[] op,string[] value ){
		// GetDataByQuery returns null when the cache is empty, which is reported here as a count
		// of 0.
		List<building_info_data> result = GetDataByQuery(col,op,value);
		if(null == result) {
			return 0;
		}
		return result.Count;
	}

	//获取以id为key的data
	public static building_info_data GetDataById(int id){
		// Absent ids give null instead of the exception the SortedList indexer would throw.
		if( !dataMap.ContainsKey(id) ){
			return null;
		}
		return dataMap[id];
	}

	/// <summary>
	/// Turns a reader over full rows into new objects and merges any ids not seen yet into dataMap
	/// and dataList. The returned list holds the freshly built objects, so for an id that was
	/// already cached it contains a different instance from the one in dataMap.
	/// </summary>
	private static List<building_info_data> readData(SqliteDataReader reader) {
		List<building_info_data> retList = new List<building_info_data>();

		// Column positions are resolved by name once, before the row loop, so the reader's column
		// order does not matter. If a column is missing, GetOrdinal fails before any row is read.
		int idIdx=reader.GetOrdinal("id");
		int brain_typeIdx=reader.GetOrdinal("brain_type");
		int ph_atkIdx=reader.GetOrdinal("ph_atk");
		int mg_atkIdx=reader.GetOrdinal("mg_atk");
		int ph_defIdx=reader.GetOrdinal("ph_def");
		int mg_defIdx=reader.GetOrdinal("mg_def");
		int hpIdx=reader.GetOrdinal("hp");
		int common_atk_typeIdx=reader.GetOrdinal("common_atk_type");
		int common_atk_ph_ratioIdx=reader.GetOrdinal("common_atk_ph_ratio");
		int common_atk_mg_ratioIdx=reader.GetOrdinal("common_atk_mg_ratio");
		int attack_speedIdx=reader.GetOrdinal("attack_speed");
		int max_attack_scopeIdx=reader.GetOrdinal("max_attack_scope");
		int min_attack_scopeIdx=reader.GetOrdinal("min_attack_scope");
		int damage_radiusIdx=reader.GetOrdinal("damage_radius");
		int ph_atk_upIdx=reader.GetOrdinal("ph_atk_up");
		int mg_atk_upIdx=reader.GetOrdinal("mg_atk_up");
		int ph_def_upIdx=reader.GetOrdinal("ph_def_up");
		int mg_def_upIdx=reader.GetOrdinal("mg_def_up");
		int health_upIdx=reader.GetOrdinal("health_up");
		int damage_reduceIdx=reader.GetOrdinal("damage_reduce");
		int soldiers_careerIdx=reader.GetOrdinal("soldiers_career");
		int role_nameIdx=reader.GetOrdinal("role_name");
		int role_describeIdx=reader.GetOrdinal("role_describe");
		int avatar_nameIdx=reader.GetOrdinal("avatar_name");
		int scale_factor_battleIdx=reader.GetOrdinal("scale_factor_battle");
		int bullet_resIdx=reader.GetOrdinal("bullet_res");

		// Rows are appended to retList in the order the reader returns them, which is the SQL
		// ORDER BY order chosen by the caller.
		while (reader.Read())  {
			int id = reader.GetInt32(idIdx);
			int brain_type = reader.GetInt32(brain_typeIdx);
			int ph_atk = reader.GetInt32(ph_atkIdx);
			int mg_atk = reader.GetInt32(mg_atkIdx);
			int ph_def = reader.GetInt32(ph_defIdx);
			int mg_def = reader.GetInt32(mg_defIdx);
			int hp = reader.GetInt32(hpIdx);
			int common_atk_type = reader.GetInt32(common_atk_typeIdx);
			int common_atk_ph_ratio = reader.GetInt32(common_atk_ph_ratioIdx);
			int common_atk_mg_ratio = reader.GetInt32(common_atk_mg_ratioIdx);
			int attack_speed = reader.GetInt32(attack_speedIdx);
			int max_attack_scope = reader.GetInt32(max_attack_scopeIdx);
			int min_attack_scope = reader.GetInt32(min_attack_scopeIdx);
			int damage_radius = reader.GetInt32(damage_radiusIdx);
			int ph_atk_up = reader.GetInt32(ph_atk_upIdx);
			int mg_atk_up = reader.GetInt32(mg_atk_upIdx);
			int ph_def_up = reader.GetInt32(ph_def_upIdx);
			int mg_def_up = reader.GetInt32(mg_def_upIdx);
			int health_up = reader.GetInt32(health_upIdx);
			int damage_reduce = reader.GetInt32(damage_reduceIdx);
			int soldiers_career = reader.GetInt32(soldiers_careerIdx);
			int role_name = reader.GetInt32(role_nameIdx);
			int role_describe = reader.GetInt32(role_describeIdx);
			// avatar_name and bullet_res are the only text columns; all others are read as 32-bit
			// ints.
			string avatar_name = reader.GetString(avatar_nameIdx);
			int scale_factor_battle = reader.GetInt32(scale_factor_battleIdx);
			string bullet_res = reader.GetString(bullet_resIdx);
			building_info_data data = 
				new building_info_data(id,brain_type,ph_atk,mg_atk,ph_def,mg_def,hp,common_atk_type,common_atk_ph_ratio
					,common_atk_mg_ratio,attack_speed,max_attack_scope,min_attack_scope,damage_radius,ph_atk_up,mg_atk_up,ph_def_up,mg_def_up,health_up,damage_reduce
					,soldiers_career,role_name,role_describe,avatar_name,scale_factor_battle,bullet_res);
			// The ContainsKey and Contains guards keep the shared caches free of duplicate ids
			// when SQL-sorted reads run after LoadAllData or after each other. dataList.Contains
			// compares references, so it checks the object cached in dataMap under this id, and a
			// re-read id is not appended again.
			if(!dataMap.ContainsKey(id)){
				dataMap.Add(id,data);
			}
			if(!dataList.Contains(dataMap[id])){
				dataList.Add(dataMap[id]);
			}
			// Added even when the id was already cached, so the result mirrors the query rather
			// than the cache.
			retList.Add(data);
		}
		// The shared connection is closed once the reader has been drained; the caller gets only
		// the materialised list.
		DataBaseMgr.GetInstance().staticDBA.Close();
		return retList;
	}

	/// <summary>   
	/// 根据条件只返回第一个符合条件的对象,如果没有符合条件的返回空
	/// </summary>
	public static building_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value ){
		// Queries see only the in-memory cache, so before anything is loaded this returns null
		// rather than reading the table.
		if (null == dataList || 0 >= dataList.Count) {
			return null;
		}
		// Each value string is parsed once up front. A failed int.TryParse leaves 0, so "abc"
		// compared against an int column behaves like 0.
		float []tempFloat = new float[value.Length];
		int []tempInt = new int[value.Length];
		for (int k = 0, t = value.Length; k < t; k++) {
			float.TryParse(value[k], out tempFloat[k]);
			int.TryParse(value[k], out tempInt[k]);
		}

		// Conditions are ANDed: col[j], op[j] and value[j] form one condition, so op and value
		// must be at least as long as col. Example: col {"hp","ph_atk"}, op {">=","<"}, value
		// {"100","50"} matches a row with hp 120 and ph_atk 40.
		bool isMatch = true;
		for(int i=0,l=dataList.Count; i<l ;i++){
			isMatch = true;
			// An empty col array leaves isMatch true, so the first cached row is returned.
			for(int j=0;j<col.Length;j++){
				string nowCol = col[j];
				// A column name that matches no branch adds no test and leaves isMatch unchanged,
				// so unknown names filter nothing.
				if("id" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].id,op[j],tempInt[j]);
					
				}else if("brain_type" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].brain_type,op[j],tempInt[j]);
					
				}else if("ph_atk" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_atk,op[j],tempInt[j]);
					
				}else if("mg_atk" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_atk,op[j],tempInt[j]);
					
				}else if("ph_def" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_def,op[j],tempInt[j]);
					
				}else if("mg_def" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_def,op[j],tempInt[j]);
					
				}else if("hp" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].hp,op[j],tempInt[j]);
					
				}else if("common_atk_type" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_type,op[j],tempInt[j]);
					
				}else if("common_atk_ph_ratio" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_ph_ratio,op[j],tempInt[j]);
					
				}else if("common_atk_mg_ratio" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_mg_ratio,op[j],tempInt[j]);
					
				}else if("attack_speed" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].attack_speed,op[j],tempInt[j]);
					
				}else if("max_attack_scope" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].max_attack_scope,op[j],tempInt[j]);
					
				}else if("min_attack_scope" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].min_attack_scope,op[j],tempInt[j]);
					
				}else if("damage_radius" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].damage_radius,op[j],tempInt[j]);
					
				}else if("ph_atk_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_atk_up,op[j],tempInt[j]);
					
				}else if("mg_atk_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_atk_up,op[j],tempInt[j]);
					
				}else if("ph_def_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_def_up,op[j],tempInt[j]);
					
				}else if("mg_def_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_def_up,op[j],tempInt[j]);
					
				}else if("health_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].health_up,op[j],tempInt[j]);
					
				}else if("damage_reduce" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].damage_reduce,op[j],tempInt[j]);
					
				}else if("soldiers_career" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].soldiers_career,op[j],tempInt[j]);
					
				}else if("role_name" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].role_name,op[j],tempInt[j]);
					
				}else if("role_describe" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].role_describe,op[j],tempInt[j]);
					
				}else if("avatar_name" == nowCol){
					
					// String columns compare against the raw value string, not the parsed number.
					isMatch = isMatch && StringJudge(dataList[i].avatar_name,op[j],value[j]);
					
				}else if("scale_factor_battle" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].scale_factor_battle,op[j],tempInt[j]);
					
				}else if("bullet_res" == nowCol){
					
					isMatch = isMatch && StringJudge(dataList[i].bullet_res,op[j],value[j]);
					
				}

				// Stops at the first failing condition; later conditions for this row are not
				// evaluated.
				if(!isMatch){
					break;
				}
			}
			// The first matching row in load order wins, and the cached instance is returned.
			if(isMatch){
				return dataList[i];
			}
		}
		// No row met all the conditions.
		return null;
	}
	/// <summary>   
	/// 根据条件返回所有符合条件的数据
	/// </summary>
	public static List<building_info_data> GetDataByQuery(string[] col,string[] op,string[] value ){
		// Same null-on-empty-cache rule as GetFirstDataByQuery; callers such as GetDataCount and
		// the paging overloads pass that null through.
		if ( null == dataList || 0 >= dataList.Count) {
			return null;
		}
		// Same parsing and matching rules as GetFirstDataByQuery, but it collects every match
		// instead of stopping at the first.
		float []tempFloat = new float[value.Length];
		int []tempInt = new int[value.Length];
		for (int k = 0, t = value.Length; k < t; k++) {
			float.TryParse(value[k], out tempFloat[k]);
			int.TryParse(value[k], out tempInt[k]);
		}
		// A cache with rows but no matches gives an empty list, not null, so callers can tell
		// "nothing loaded" from "nothing matched".
		List<building_info_data> resList = new List<building_info_data>();
		bool isMatch = true;
		// Full scan of dataList for each call; the cost grows with the number of cached rows times
		// the number of conditions.
		for(int i=0,l=dataList.Count; i<l ;i++){
			isMatch = true;
			for(int j=0;j<col.Length;j++){
				string nowCol = col[j];
				if("id" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].id,op[j],tempInt[j]);
					
				}else if("brain_type" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].brain_type,op[j],tempInt[j]);
					
				}else if("ph_atk" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_atk,op[j],tempInt[j]);
					
				}else if("mg_atk" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_atk,op[j],tempInt[j]);
					
				}else if("ph_def" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_def,op[j],tempInt[j]);
					
				}else if("mg_def" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_def,op[j],tempInt[j]);
					
				}else if("hp" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].hp,op[j],tempInt[j]);
					
				}else if("common_atk_type" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_type,op[j],tempInt[j]);
					
				}else if("common_atk_ph_ratio" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_ph_ratio,op[j],tempInt[j]);
					
				}else if("common_atk_mg_ratio" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].common_atk_mg_ratio,op[j],tempInt[j]);
					
				}else if("attack_speed" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].attack_speed,op[j],tempInt[j]);
					
				}else if("max_attack_scope" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].max_attack_scope,op[j],tempInt[j]);
					
				}else if("min_attack_scope" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].min_attack_scope,op[j],tempInt[j]);
					
				}else if("damage_radius" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].damage_radius,op[j],tempInt[j]);
					
				}else if("ph_atk_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_atk_up,op[j],tempInt[j]);
					
				}else if("mg_atk_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_atk_up,op[j],tempInt[j]);
					
				}else if("ph_def_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].ph_def_up,op[j],tempInt[j]);
					
				}else if("mg_def_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].mg_def_up,op[j],tempInt[j]);
					
				}else if("health_up" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].health_up,op[j],tempInt[j]);
					
				}else if("damage_reduce" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].damage_reduce,op[j],tempInt[j]);
					
				}else if("soldiers_career" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].soldiers_career,op[j],tempInt[j]);
					
				}else if("role_name" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].role_name,op[j],tempInt[j]);
					
				}else if("role_describe" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].role_describe,op[j],tempInt[j]);
					
				}else if("avatar_name" == nowCol){
					
					isMatch = isMatch && StringJudge(dataList[i].avatar_name,op[j],value[j]);
					
				}else if("scale_factor_battle" == nowCol){
					
					isMatch = isMatch && IntJudge(dataList[i].scale_factor_battle,op[j],tempInt[j]);
					
				}else if("bullet_res" == nowCol){
					
					isMatch = isMatch && StringJudge(dataList[i].bullet_res,op[j],value[j]);
					
				}

				if(!isMatch){
					break;
				}
			}
			// Matches keep their load order; the sorting overload reorders this list afterwards.
			if(isMatch){
				resList.Add(dataList[i]);
			}
		}
		// The list holds the cached instances, so editing an element changes the shared cache
		// entry.
		return resList;
	}
		/// <summary>   
		/// 根据查询条件，排序条件查询对应结果返回
		/// </summary>
	public static List<building_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp ){
		// Two or more sort keys go to the database, where ORDER BY can handle several columns.
		// With one key, filtering and sorting stay in memory.
		if(1 < orderItem.Length ){
			// Selects all columns so readData finds every ordinal it needs. This path works even
			// when the cache is empty, and it fills the cache as a side effect.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}else{
			// Filters the cache first; an empty cache gives null before any sort key is read.
			List<building_info_data> result = GetDataByQuery(col,op,value);
			if(null == result){
				return null;
			}
			// Only the first sort key and direction are used on this path.
			string sortItem = orderItem[0];
			string sortDirection = orderOp[0];
			// The static sortField must be set before Sort runs, because AscSort and DescSort read
			// it rather than taking the key as a parameter.
			sortField = typeof(building_info_data).GetField(sortItem);
			// The check is case-insensitive, so "asc" and "Asc" sort ascending; any other text,
			// including "DESC", sorts descending.
			if("ASC" == sortDirection.ToUpper()){
				result.Sort(AscSort);
			}else{
				result.Sort(DescSort);
			}	
			return result;	
		}
	}
		/// <summary>   
		/// 根据查询条件，返回带分页功能的结果
		/// start:获取数据的起点，从第几个开始
		/// count:获取数据的条数
		/// </summary>
	public static List<building_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count){
		// Filters the cache and then slices the result. When the cache is empty, null passes
		// through GetListByIndex and is returned as null.
		return GetListByIndex(GetDataByQuery(col,op,value) ,start,count);
	}

		/// <summary>   
		/// 根据查询条件，排序条件,返回带分页功能的结果
		/// start:获取数据的起点，从第几个开始
		/// count:获取数据的条数
		/// </summary>
	public static List<building_info_data>  GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp ,int start,int count){
		// Sorts before paging, so page boundaries follow the sorted order. With several sort keys
		// the slice comes from the rows returned by the database.
		return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp) ,start,count);
	}
/// <summary>
	/// 根据条件查询，items不参与查询
	/// </summary>
	/// <returns>The data by query.</returns>
	/// <param name="col">Col.</param>
	/// <param name="op">Op.</param>
	/// <param name="value">Value.</param>
	/// <param name="items">Items.</param>
	public static List<building_info_data> GetDataByQuery (string[] col, string[] op, string[] value, Dictionary<string,string> items){
		// The items dictionary is accepted and ignored; this behaves the same as the three-array
		// overload.
		return GetDataByQuery (col, op, value);
	}
/// <summary>
	/// 根据条件查询，需要排序，items不参与查询
	/// </summary>
	/// <returns>The data by query.</returns>
	/// <param name="col">Col.</param>
	/// <param name="op">Op.</param>
	/// <param name="value">Value.</param>
	/// <param name="orderItem">Order item.</param>
	/// <param name="orderOp">Order op.</param>
	/// <param name="items">Items.</param>
	public static List<building_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items){
		// items is ignored; the call is the same as the sort overload, including its choice
		// between the database path and the in-memory path.
		return GetDataByQuery (col, op, value, orderItem, orderOp);
	}
	/// <summary>
	/// 根据条件查询，需要分页，items不参与查询
	/// </summary>
	/// <returns>The data by query.</returns>
	/// <param name="col">Col.</param>
	/// <param name="op">Op.</param>
	/// <param name="value">Value.</param>
	/// <param name="start">Start.</param>
	/// <param name="count">Count.</param>
	/// <param name="items">Items.</param>
	public static List<building_info_data>  GetDataByQuery(string[] col,string[] op,string[] value,int start,int count, Dictionary<string,string> items){
		// items is ignored; the call is the same as the paging overload.
		return GetDataByQuery (col, op, value, start, count);
	}
		/// <summary>
		/// 根据条件查询，需要排序和分页，items不参与查询
		/// </summary>
		/// <returns>The data by query.</returns>
		/// <param name="col">Col.</param>
		/// <param name="op">Op.</param>
		/// <param name="value">Value.</param>
		/// <param name="orderItem">Order item.</param>
		/// <param name="orderOp">Order op.</param>
		/// <param name="start">Start.</param>
		/// <param name="count">Count.</param>
		/// <param name="items">Items.</param>
	public static List<building_info_data>  GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp ,int start,int count, Dictionary<string,string> items){
		// items is ignored; the call is the same as the sort-and-page overload.
		return GetDataByQuery (col, op, value, orderItem, orderOp, start, count);
	}

		//一次把表中的信息全部加载出来不建议使用
		public static void LoadAllData(){
		// Clearing first is required because dataMap.Add throws on a key that is already present,
		// so a second load without this call would fail on the first repeated id.
		UnLoadAllData();
		// Reads every row of the table; ids must be unique across the table, or dataMap.Add throws
		// partway through the load.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

		int idIdx=reader.GetOrdinal("id");
		int brain_typeIdx=reader.GetOrdinal("brain_type");
		int ph_atkIdx=reader.GetOrdinal("ph_atk");
		int mg_atkIdx=reader.GetOrdinal("mg_atk");
		int ph_defIdx=reader.GetOrdinal("ph_def");
		int mg_defIdx=reader.GetOrdinal("mg_def");
		int hpIdx=reader.GetOrdinal("hp");
		int common_atk_typeIdx=reader.GetOrdinal("common_atk_type");
		int common_atk_ph_ratioIdx=reader.GetOrdinal("common_atk_ph_ratio");
		int common_atk_mg_ratioIdx=reader.GetOrdinal("common_atk_mg_ratio");
		int attack_speedIdx=reader.GetOrdinal("attack_speed");
		int max_attack_scopeIdx=reader.GetOrdinal("max_attack_scope");
		int min_attack_scopeIdx=reader.GetOrdinal("min_attack_scope");
		int damage_radiusIdx=reader.GetOrdinal("damage_radius");
		int ph_atk_upIdx=reader.GetOrdinal("ph_atk_up");
		int mg_atk_upIdx=reader.GetOrdinal("mg_atk_up");
		int ph_def_upIdx=reader.GetOrdinal("ph_def_up");
		int mg_def_upIdx=reader.GetOrdinal("mg_def_up");
		int health_upIdx=reader.GetOrdinal("health_up");
		int damage_reduceIdx=reader.GetOrdinal("damage_reduce");
		int soldiers_careerIdx=reader.GetOrdinal("soldiers_career");
		int role_nameIdx=reader.GetOrdinal("role_name");
		int role_describeIdx=reader.GetOrdinal("role_describe");
		int avatar_nameIdx=reader.GetOrdinal("avatar_name");
		int scale_factor_battleIdx=reader.GetOrdinal("scale_factor_battle");
		int bullet_resIdx=reader.GetOrdinal("bullet_res");

		// Unlike readData, this loop does not check for duplicates, because the caches were just
		// emptied.
		while (reader.Read())  {
			int id = reader.GetInt32(idIdx);
			int brain_type = reader.GetInt32(brain_typeIdx);
			int ph_atk = reader.GetInt32(ph_atkIdx);
			int mg_atk = reader.GetInt32(mg_atkIdx);
			int ph_def = reader.GetInt32(ph_defIdx);
			int mg_def = reader.GetInt32(mg_defIdx);
			int hp = reader.GetInt32(hpIdx);
			int common_atk_type = reader.GetInt32(common_atk_typeIdx);
			int common_atk_ph_ratio = reader.GetInt32(common_atk_ph_ratioIdx);
			int common_atk_mg_ratio = reader.GetInt32(common_atk_mg_ratioIdx);
			int attack_speed = reader.GetInt32(attack_speedIdx);
			int max_attack_scope = reader.GetInt32(max_attack_scopeIdx);
			int min_attack_scope = reader.GetInt32(min_attack_scopeIdx);
			int damage_radius = reader.GetInt32(damage_radiusIdx);
			int ph_atk_up = reader.GetInt32(ph_atk_upIdx);
			int mg_atk_up = reader.GetInt32(mg_atk_upIdx);
			int ph_def_up = reader.GetInt32(ph_def_upIdx);
			int mg_def_up = reader.GetInt32(mg_def_upIdx);
			int health_up = reader.GetInt32(health_upIdx);
			int damage_reduce = reader.GetInt32(damage_reduceIdx);
			int soldiers_career = reader.GetInt32(soldiers_careerIdx);
			int role_name = reader.GetInt32(role_nameIdx);
			int role_describe = reader.GetInt32(role_describeIdx);
			string avatar_name = reader.GetString(avatar_nameIdx);
			int scale_factor_battle = reader.GetInt32(scale_factor_battleIdx);
			string bullet_res = reader.GetString(bullet_resIdx);
			building_info_data data = 
				new building_info_data(id,brain_type,ph_atk,mg_atk,ph_def,mg_def,hp,common_atk_type,common_atk_ph_ratio
					,common_atk_mg_ratio,attack_speed,max_attack_scope,min_attack_scope,damage_radius,ph_atk_up,mg_atk_up,ph_def_up,mg_def_up,health_up,damage_reduce
					,soldiers_career,role_name,role_describe,avatar_name,scale_factor_battle,bullet_res);
			// The same instance goes into both collections, so GetDataById and the list queries
			// return identical objects.
			dataMap.Add(id,data);
			dataList.Add(data);
		}
		// The shared connection is closed once the full read is done, just as readData does.
		DataBaseMgr.GetInstance().staticDBA.Close();
	}
	//配合上一个方法把加载的所有资料清空
	public static void UnLoadAllData(){
		// Clears both collections together so dataMap and dataList never disagree about which ids
		// are loaded.
		dataMap.Clear();
		dataList.Clear();
	}
	//根据查询出来的结果取出批量数据，开始点和个数
	private static List<building_info_data> GetListByIndex(List<building_info_data> list,int star,int count){
		if(null == list){//如果list为空返回空
		return null;}

		List<building_info_data> result = new List<building_info_data>();
		// i counts items taken and j is the zero-based index, hence star-1.
		for(int i= 0,j= star-1 ; i < count; i++,j++){
			// Running past the end returns a short page; a star beyond the list size returns an
			// empty list.
			if(list.Count <= j){//如果全部数据都取完了还是没有达到取数据的预计条目数，就直接返回
			return result;}
			result.Add(list[j]);
		}
		return result;
	}

	/// <summary>
	/// Field that the comparison methods sort on; the single-key branch of the sort overload sets
	/// it before each Sort call. Because it is static, two sorts running at the same time would
	/// share it.
	/// </summary>
	private static FieldInfo sortField = null;
	//正序排序绑定的方法
	private static int AscSort(building_info_data one,building_info_data two){
		// Reached when GetField found no public field with the requested name.
		if(null == sortField){
			return 1;
		}
		// Reads the field from each object by reflection on every comparison, and boxes int
		// values.
		object oneValue = sortField.GetValue(one);
		// Dispatches on the field's declared type; in this class the fields are only int or
		// string.
		if(sortField.FieldType == typeof(string)){
			string str = oneValue.ToString();
			return str.CompareTo(sortField.GetValue(two));}
		else if(sortField.FieldType == typeof(float)){
			float ff = Convert.ToSingle(oneValue);
			return ff.CompareTo(sortField.GetValue(two));}
		else if(sortField.FieldType == typeof(int)){
			int ii = Convert.ToInt32(oneValue);
			return ii.CompareTo(sortField.GetValue(two));}
return 1;}
	//反序排序绑定的方法
	private static int DescSort(building_info_data one,building_info_data two){
		// Same lookup as AscSort; the difference is the sign flip below.
		if(null == sortField){
			return 1;
		}
		// Holds the ascending comparison result, which is then inverted.
		int result = 0;
		object oneValue = sortField.GetValue(one);
		if(sortField.FieldType == typeof(string)){
			string str = oneValue.ToString();
			result = str.CompareTo(sortField.GetValue(two));
		}else if(sortField.FieldType == typeof(float)){
			float ff = Convert.ToSingle(oneValue);
			result = ff.CompareTo(sortField.GetValue(two));
		}else if(sortField.FieldType == typeof(int)){
			int ii = Convert.ToInt32(oneValue);
			result = ii.CompareTo(sortField.GetValue(two));
		}
		// Flips the sign so that larger values sort first. For example, hp 300 against hp 100
		// gives 1 ascending and -1 here, so 300 comes first.
		if(result > 0){
			return -1;
		}else if(result < 0){
			return 1;
		}else{
			return 0;
		}
	}
	/// <summary>
	/// Compares a row value with a parsed query value. "&lt;&gt;" and "!=" both mean not equal, and
	/// any operator not listed leaves false, so that condition fails the row.
	/// </summary>
	private static bool IntJudge(int value,string op,int parvalue){
		bool result = false;
		if("=" == op){
			result = (value == parvalue);
		}else if(">" == op){
			result = (value > parvalue);
		}else if(">=" == op){
			result = (value >= parvalue);
		}else if("<" == op){
			result = (value < parvalue);
		}else if("<=" == op){
			result = (value <= parvalue);
		}else if("<>" == op || "!=" == op){
			result = (value != parvalue);
		}
		return result;
	}
	private static bool FloatJudge(float value,string op,float parvalue){
		bool result = false;
		if("=" == op){
			result = (Math.Abs(value - parvalue) < float.Epsilon);
		}else if(">" == op){
			result = (value > parvalue);
		}else if(">=" == op){
			result = (value >= parvalue);
		}else if("<" == op){
			result = (value < parvalue);
		}else if("<=" == op){
			result = (value <= parvalue);
		}else if("<>" == op || "!=" == op){
			result = (Math.Abs(value - parvalue) > float.Epsilon);
		}
		return result;
	}
	/// <summary>
	/// Only equality and inequality are supported for text. Ordering operators such as "&gt;"
	/// return false, so a string column queried with them never matches.
	/// </summary>
	private static bool StringJudge(string value,string op,string parvalue){
		bool result = false;
		if("=" == op){
			result = (value == (parvalue));
		}else if("<>" == op || "!=" == op){
			result = (value != parvalue);
		}
		return result;
	}

}
}
