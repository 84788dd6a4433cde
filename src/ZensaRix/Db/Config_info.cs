/*
 * Keeps an in-memory copy of the config_info table and answers lookups and filtered queries
 * against it. LoadAllData must run first, because the in-memory queries return null while dataList
 * is empty. LoadAllData clears dataMap and dataList, then fills both with the same row objects:
 * dataMap is keyed by id and dataList keeps read order. Query overloads filter dataList using
 * parallel column, operator and value arrays joined with AND, then optionally sort on one field
 * through reflection or page from a 1-based start. Ordering on two or more fields is sent to the
 * database, and the rows read back are merged into both caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
namespace ZensaRix.Db
{
	public class config_info
	{
		const string tableName = "config_info";

		/// <summary>
		/// Sorted by id; holds the same objects that dataList holds after LoadAllData.
		/// </summary>
		public static SortedList<int,config_info_data> dataMap = new SortedList<int,config_info_data>();

		/// <summary>
		/// Rows in the order the reader returned them; every in-memory query scans this list, so
		/// unsorted results keep this order.
		/// </summary>
		public static List<config_info_data> dataList = new List<config_info_data>();

		public class config_info_data{  
			public int id;
			public string game_state;
			public config_info_data(){}
			public config_info_data( int id, string game_state ){
				this.id = id;
				this.game_state = game_state;
			}
		}   

		public static int GetDataCount(){
			return dataList.Count;
		}

		/// <summary>
		/// An empty cache makes GetDataByQuery return null, which counts here as 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op,string[] value){
			List<config_info_data> list = GetDataByQuery(col,op,value);
			if( null == list) return 0;
			return list.Count;
		}

		/// <summary>
		/// Returns null for an id that is not cached, instead of the exception the SortedList
		/// indexer would throw.
		/// </summary>
		public static config_info_data GetDataById(int id){
			if(!dataMap.ContainsKey(id)) return null;
			return dataMap[id];
		}

		/// <summary>
		/// Builds row objects from a reader opened by a database query and adds any id not yet
		/// cached to dataMap and dataList, so GetDataById sees it later. The returned list holds
		/// the newly built objects even for ids that were already cached. The shared connection is
		/// closed once the reader is drained.
		/// </summary>
		private static List<config_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader){
			List<config_info_data> list = new List<config_info_data>();
			// Column positions are looked up once so each row is read by ordinal.
			int id_pos = reader.GetOrdinal("id");
			int game_state_pos = reader.GetOrdinal("game_state");
			while(reader.Read()){
				
				int id = reader.GetInt32(id_pos);
				string game_state = reader.GetString(game_state_pos);
				config_info_data _tmpdata = new config_info_data(id, game_state);
				if(!dataMap.ContainsKey(id)){
					dataMap.Add(id,_tmpdata);
				}
				// Contains compares references, so the cached object for an id enters dataList
				// only once.
				if(!dataList.Contains(dataMap[id])){
					dataList.Add(dataMap[id]);
				}
				list.Add(_tmpdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}

		/// <summary>
		/// Same filter as GetDataByQuery, but it stops at the first passing row in dataList order;
		/// it returns null when no row passes or nothing is loaded.
		/// </summary>
		public static config_info_data GetFirstDataByQuery(string [] col, string [] op,string [] value){
			if(null == dataList || 0 >= dataList.Count) return null;
			float [] tmpFValue = new float[value.Length];
			int [] tmpIValue = new int[value.Length];
			for(int i=0,len=value.Length; i<len; i++){
				float.TryParse(value[i],out tmpFValue[i]);
				int.TryParse(value[i],out tmpIValue[i]);
			}
			bool flag = true;
			for(int j=0, len=dataList.Count; j<len; j++){
				flag = true;
				for(int k=0; k<col.Length; k++){
					string item = col[k];
					if("id" == item){
						flag = flag && IntJudge(dataList[j].id,op[k],tmpIValue[k]);
					}
					else if("game_state" == item){
						flag = flag && StringJudge(dataList[j].game_state,op[k],value[k]);
					}
					if(!flag) break;
				}
				if(flag) return dataList[j];
			}
			return null;
		}

		/// <summary>
		/// col, op and value are parallel arrays read at the same index, so op and value must be at
		/// least as long as col. A column name that matches no field leaves flag true, so that
		/// condition is ignored. Returns null, not an empty list, when nothing is loaded.
		/// </summary>
		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value){
			if(null == dataList || 0 >= dataList.Count) return null;
			float [] tmpFValue = new float[value.Length];
			int [] tmpIValue = new int[value.Length];
			// Each value is parsed once up front; text that is not an integer parses as 0, so id =
			// "abc" tests id against 0.
			for(int i=0,len=value.Length; i<len; i++){
				float.TryParse(value[i],out tmpFValue[i]);
				int.TryParse(value[i],out tmpIValue[i]);
			}
			List<config_info_data> list = new List<config_info_data>();
			bool flag = true;
			for(int j=0, len=dataList.Count; j<len; j++){
				flag = true;
				// Conditions are joined with AND, and the loop breaks at the first one that fails.
				for(int k=0; k<col.Length; k++){
					string item = col[k];
					if("id" == item){
						flag = flag && IntJudge(dataList[j].id,op[k],tmpIValue[k]);
					}
					else if("game_state" == item){
						flag = flag && StringJudge(dataList[j].game_state,op[k],value[k]);
					}
					if(!flag) break;
				}
				if(flag) list.Add(dataList[j]);
			}
			return list;
		}

		/// <summary>
		/// Set by the sorting overload just before List.Sort and read by AscSort and DescSort; it
		/// is static, so it is shared across calls.
		/// </summary>
		static FieldInfo sortField = null;
		/// <summary>
		/// With two or more order fields, filtering and ordering run in the database through
		/// SelectWhere and readData. With one field, the cached rows are filtered and sorted in
		/// memory. orderItem and orderOp must each hold at least one entry.
		/// </summary>
		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp){
			if(orderItem.Length > 1){
				Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
				return readData(reader);
			}
			List<config_info_data> list = GetDataByQuery(col,op,value);
			if(null == list) return null;
			string item = orderItem[0];
			string orderop = orderOp[0];
			// GetField finds only a public field with exactly this name; otherwise sortField is
			// null.
			sortField = typeof(config_info_data).GetField(item);
			// Any orderOp other than ASC, in any letter case, sorts descending.
			if("ASC" == orderop.ToUpper()){
				list.Sort(AscSort);
			}else{
				list.Sort(DescSort);
			}
			return list;
		}
		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count){
			return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}

		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp, int start, int count){
			return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
		}

		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value);
		}

		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp);
		}
		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,start,count);
		}

		public static List<config_info_data> GetDataByQuery(string [] col, string [] op,string [] value, string [] orderItem, string [] orderOp, int start, int count,Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
		}

		public static void LoadAllData(){
			// Clearing first stops SortedList.Add from throwing on ids kept from an earlier load;
			// an id repeated within the table still throws.
			UnLoadAllData();

			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_pos = reader.GetOrdinal("id");
			int game_state_pos = reader.GetOrdinal("game_state");
			while(reader.Read()){
				
				int id = reader.GetInt32(id_pos);
				string game_state = reader.GetString(game_state_pos);
				config_info_data _tmpdata = new config_info_data(id,game_state);
				dataMap.Add(id,_tmpdata);
				dataList.Add(_tmpdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData(){
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// start is 1-based: start 3 with count 2 over five rows copies indices 2 and 3, the third
		/// and fourth rows. Over three rows only the third is returned. A null list passes through
		/// as null.
		/// </summary>
		private static List<config_info_data> GetListByIndex(List<config_info_data> list,int star,int count){
			if(null == list) return null;
			List<config_info_data> tmpList = new List<config_info_data>();

			for(int i=0,j=star-1;i<count;i++,j++){
				if(list.Count <=j) return tmpList;
				tmpList.Add(list[j]);
			}
			return tmpList;
		}

		/// <summary>
		/// Compares the sortField values of two rows for List.Sort; a null sortField, or a field
		/// type other than string, float or int, returns 1.
		/// </summary>
		private static int AscSort(config_info_data one, config_info_data two){
			if(null == sortField) return 1;
			object o = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				return o.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				return Convert.ToSingle(o).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType ==typeof(int)){
				return Convert.ToInt32(o).CompareTo(sortField.GetValue(two));
			}else{
				return 1;
			}
		}
		/// <summary>
		/// Computes the same comparison as AscSort and flips its sign: 5 against 3 gives -1, so 5
		/// sorts first. Other field types leave ret at 0, so such rows compare equal.
		/// </summary>
		private static int DescSort(config_info_data one, config_info_data two){
			if(null == sortField) return 1;
			int ret = 0;
			object o = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				ret = o.ToString().CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType == typeof(float)){
				ret = Convert.ToSingle(o).CompareTo(sortField.GetValue(two));
			}else if(sortField.FieldType ==typeof(int)){
				ret = Convert.ToInt32(o).CompareTo(sortField.GetValue(two));
			}
			if(0<ret){
				return -1;
			}else if(0>ret){
				return 1;
			}else{
				return 0;
			}
		}

		/// <summary>
		/// An operator not listed here, such as LIKE, returns false and so fails the row.
		/// </summary>
		private static bool IntJudge(int value, string op, int parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue)?true:false;
			}else if(">" == op){
				ret = (value > parvalue)?true:false;
			}else if(">=" == op){
				ret = (value >= parvalue)?true:false;
			}else if("<" == op){
				ret = (value < parvalue)?true:false;
			}else if("<=" == op){
				ret = (value <= parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (value != parvalue)?true:false;
			}
			return ret;
		}
		private static bool FloatJudge(float value, string op, float parvalue){
			bool ret = false;
			if("=" == op){
				ret = (Math.Abs(value - parvalue) < float.Epsilon)?true:false;
			}else if(">" == op){
				ret = (value > parvalue)?true:false;
			}else if(">=" == op){
				ret = (value >= parvalue)?true:false;
			}else if("<" == op){
				ret = (value < parvalue)?true:false;
			}else if("<=" == op){
				ret = (value <= parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (Math.Abs(value - parvalue) > float.Epsilon)?true:false;
			}
			return ret;
		}
		/// <summary>
		/// Strings support only equality and inequality, so &gt; on game_state rejects every row.
		/// </summary>
		private static bool StringJudge(string value, string op, string parvalue){
			bool ret = false;
			if("=" == op){
				ret = (value == parvalue)?true:false;
			}else if("<>" == op || "!=" == op){
				ret = (value != parvalue)?true:false;
			}
			return ret;
		}
	}
}
