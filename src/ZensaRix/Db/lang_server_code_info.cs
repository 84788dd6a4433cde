/*
 * A static in-memory cache of the lang_server_code_info table, whose rows pair a serverErrorCode
 * with a lang_info_id. LoadAllData reads every row through DataBaseMgr's staticDBA into dataMap
 * (keyed by serverErrorCode) and dataList (in read order). Queries filter dataList with parallel
 * column, operator and value arrays, so LoadAllData must run first or they return null.
 * Multi-column ordering goes to SQLite and merges results through readData, while single-column
 * ordering sorts in memory by reflection through the shared sortField.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// Everything is static, so all callers share one cache, which is empty until LoadAllData runs.
	/// </summary>
	public class lang_server_code_info
	{
		private const string tableName = "lang_server_code_info";
		/// <summary>
		/// Both fields are ints, so every filter goes through IntJudge. The field names are also
		/// the column names that queries and sorting match.
		/// </summary>
		public class lang_server_code_info_data
		{
			//错误码
			public int serverErrorCode;

			//多语言id
			public int lang_info_id;

						public lang_server_code_info_data(){}
			
			public lang_server_code_info_data(int serverErrorCode,int lang_info_id)
			{
				//错误码
				this.serverErrorCode = serverErrorCode;
				//多语言id
				this.lang_info_id = lang_info_id;
								}
		}

		/// <summary>
		/// Set by each single-column ordered query just before Sort and read by AscSort and
		/// DescSort; all callers share it.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Keyed by serverErrorCode in ascending order for GetDataById; dataList holds the same
		/// objects in read order and is what every filter scans.
		/// </summary>
		public static SortedList<int, lang_server_code_info_data> dataMap = new SortedList<int, lang_server_code_info_data>();
		public static List<lang_server_code_info_data> dataList = new List<lang_server_code_info_data>();

		public static int GetDataCount(){
			return dataList.Count;
		}

		/// <summary>
		/// Counts matches, turning the null of an empty cache into 0.
		/// </summary>
		public static int GetDataCount(string[] col , string[] op , string[] value){
			List<lang_server_code_info_data> list = GetDataByQuery(col,op,value);
			if(null == list){
				return 0;
			}
			return list.Count;
		}

		/// <summary>
		/// Returns null for an unknown code instead of letting the SortedList indexer throw.
		/// </summary>
		public static lang_server_code_info_data GetDataById(int id){
			if(!dataMap.ContainsKey(id)){
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Rows already in the cache by code stay as they were in dataMap. dataList.Contains is
		/// given the cached object, so repeated queries do not append duplicates.
		/// </summary>
		private static List<lang_server_code_info_data> readData(SqliteDataReader reader){
			List<lang_server_code_info_data> list = new List<lang_server_code_info_data>();
			// Both ordinals are looked up once by name, so a result set without either column
			// fails before any row is read.
			int index_serverErrorCode = reader.GetOrdinal("serverErrorCode");
			int index_lang_info_id = reader.GetOrdinal("lang_info_id");
			while (reader.Read()){
				int serverErrorCode = reader.GetInt32(index_serverErrorCode);
				int lang_info_id = reader.GetInt32(index_lang_info_id);
				lang_server_code_info_data data = new lang_server_code_info_data(serverErrorCode,lang_info_id);
				if(!dataMap.ContainsKey(serverErrorCode)){
					dataMap.Add(serverErrorCode,data);
				}
				if(!dataList.Contains(dataMap[serverErrorCode])){
					dataList.Add(dataMap[serverErrorCode]);
				}
				// The returned list gets the new object, even when dataMap kept an older entry for
				// the same code.
				list.Add(data);
			}
			// Close on the shared staticDBA runs once the reader is drained.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}

		public static lang_server_code_info_data GetFirstDataByQuery(string[] col , string[] op , string[] value){
			if(null == dataList || 0 >= dataList.Count){
				return null;
			}

			float[] floatvalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for(int i = 0 , len = value.Length ; i < len ; i++)
			{
				float.TryParse(value[i],out floatvalue[i]);
				// int.TryParse leaves 0 on a non-integer value, so "serverErrorCode = x" matches
				// only the row with code 0.
				int.TryParse(value[i],out intvalue[i]);
			}

			bool result = true;
			for(int i = 0 , leni = dataList.Count ; i < leni ; i++){
				result = true;
				// Conditions are ANDed and stop at the first failure; op and value are indexed
				// alongside col. Unknown column names leave result unchanged and so match every
				// row, and an empty col array matches the first row.
				for(int j = 0 ; j < col.Length ; j++){
					string key = col[j];
					if("serverErrorCode" == key){
						result = result && IntJudge(dataList[i].serverErrorCode,op[j],intvalue[j]);
					}
					else if("lang_info_id" == key){
						result = result && IntJudge(dataList[i].lang_info_id,op[j],intvalue[j]);
					}
					if(!result){
						break;
					}
				}
				if(result){
					// The first match in dataList order is returned: load order, then rows
					// appended by readData.
					return dataList[i];
				}
			}
			return null;
		}

		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value){
			if(null == dataList || 0 >= dataList.Count){
				// An empty cache gives null rather than an empty list.
				return null;
			}

			float[] floatvalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for(int i = 0 , len = value.Length ; i < len ; i++)
			{
				float.TryParse(value[i],out floatvalue[i]);
				int.TryParse(value[i],out intvalue[i]);
			}

			// Matches go into a new list, so sorting or paging never reorders dataList.
			List<lang_server_code_info_data> datalist = new List<lang_server_code_info_data>();
			bool result = true;
			for(int i = 0 , leni = dataList.Count ; i < leni ; i++){
				result = true;
				for(int j = 0 ; j < col.Length ; j++){
					string key = col[j];
					if("serverErrorCode" == key){
						result = result && IntJudge(dataList[i].serverErrorCode,op[j],intvalue[j]);
					}
					else if("lang_info_id" == key){
						result = result && IntJudge(dataList[i].lang_info_id,op[j],intvalue[j]);
					}
					if(!result){
						break;
					}
				}
				if(result){
					datalist.Add(dataList[i]);
				}
			}
			return datalist;
		}

		/// <summary>
		/// More than one order column sends the query to SQLite; a single column sorts the cached
		/// matches in memory. An empty cache gives a null list.
		/// </summary>
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp){
			if(1 < orderItem.Length){
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, 
				                                                                         col, op, value, orderItem,orderOp); //Select with where..
				return readData(reader);
			}

			List<lang_server_code_info_data> list = GetDataByQuery(col,op,value);
			if(null == list){
				return null;
			}
			string item = orderItem[0];
			string orderby = orderOp[0];

			// GetField finds the public field by exact name, here "serverErrorCode" or
			// "lang_info_id".
			sortField = typeof(lang_server_code_info_data).GetField(item);
			
			// Only "asc", in any letter case, sorts ascending; any other value sorts descending.
			if("ASC" == orderby.ToUpper()){
				list.Sort(AscSort);
			}
			else{
				list.Sort(DescSort);
			}
			
			return list;
		}
		
		/// <summary>
		/// 1-based paging over the filtered list.
		/// </summary>
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , int start , int count){
			return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}
		
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count){
			return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
		}
		
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value);
		}
		
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp);
		}
		
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , int start , int count , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,start,count);
		}
		
		public static List<lang_server_code_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
		}

		public static void LoadAllData()
		{
			// Clearing first makes a reload replace the cache. A duplicate serverErrorCode makes
			// dataMap.Add throw, which stops the load with earlier rows kept.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			int index_serverErrorCode = reader.GetOrdinal("serverErrorCode");
			int index_lang_info_id = reader.GetOrdinal("lang_info_id");
			while(reader.Read()){
				int serverErrorCode = reader.GetInt32(index_serverErrorCode);
				int lang_info_id = reader.GetInt32(index_lang_info_id);

				lang_server_code_info_data data = new lang_server_code_info_data(serverErrorCode,lang_info_id);
				dataMap.Add(serverErrorCode,data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		private static List<lang_server_code_info_data> GetListByIndex(List<lang_server_code_info_data> list , int star , int count){
			if(null == list)
			{
				return null;
			}
			
			List<lang_server_code_info_data> datalist = new List<lang_server_code_info_data>();

			int index = 0;
			// star counts from 1: star 2 and count 2 on a 2-row list take index 1 only and return
			// 1 row. A count of 0 or less gives an empty list.
			int start = star-1;

			while(index < count)
			{
				if(list.Count <= start)
				{
					return datalist;
				}
				datalist.Add(list[start]);
				index++;
				start++;
			}

			return datalist;
		}

		/// <summary>
		/// Reads sortField from both rows by reflection and compares by field type; codes 10 and 4
		/// give a positive result, so 4 sorts first.
		/// </summary>
		private static int AscSort(lang_server_code_info_data one , lang_server_code_info_data two){
			if(null == sortField){
				return 1;
			}

			object oneval = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				return oneval.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float)){
				return System.Convert.ToSingle(oneval).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int)){
				return System.Convert.ToInt32(oneval).CompareTo(sortField.GetValue(two));
			}

			return 1;
		}

		/// <summary>
		/// AscSort's comparison with the sign flipped: 10 against 4 returns -1, so 10 sorts first.
		/// </summary>
		private static int DescSort(lang_server_code_info_data one , lang_server_code_info_data two){
			if(null == sortField){
				return 1;
			}

			int ret = 0;

			object oneval = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string)){
				ret = oneval.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float)){
				ret = System.Convert.ToSingle(oneval).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int)){
				ret = System.Convert.ToInt32(oneval).CompareTo(sortField.GetValue(two));
			}

			if(ret > 0)
			{
				return -1;
			}
			else if(ret < 0){
				return 1;
			}

			return 0;
		}
		
		/// <summary>
		/// Compares the row value with the parsed parameter using op; an op not listed returns
		/// false and excludes the row.
		/// </summary>
		private static bool IntJudge(int value , string op , int parvalue){
			bool ret = false;
			if("=" == op){
				ret = value == parvalue;
			}
			else if(">" == op){
				ret = value > parvalue;
			}
			else if(">=" == op){
				ret = value >= parvalue;
			}
			else if("<" == op){
				ret = value < parvalue;
			}
			else if("<=" == op){
				ret = value <= parvalue;
			}
			else if("<>" == op || "!=" == op){
				ret = value != parvalue;
			}
			return ret;
		}
		
		private static bool FloatJudge(float value , string op , float parvalue){
			bool ret = false;
			if("=" == op){
				ret = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if(">" == op){
				ret = value > parvalue;
			}
			else if(">=" == op){
				ret = value >= parvalue;
			}
			else if("<" == op){
				ret = value < parvalue;
			}
			else if("<=" == op){
				ret = value <= parvalue;
			}
			else if("<>" == op || "!=" == op){
				ret = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return ret;
		}
		
		private static bool StringJudge(string value , string op , string parvalue){
			bool ret = false;
			if("=" == op){
				ret = value == parvalue;
			}
			else if("<>" == op || "!=" == op){
				ret = value != parvalue;
			}
			return ret;
		}
	}
}
