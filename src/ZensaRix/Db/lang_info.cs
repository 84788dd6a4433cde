/*
 * A static in-memory cache of the lang_info table, filled from SQLite and queried in memory.
 * LoadAllData reads every row through DataBaseMgr's staticDBA into dataMap (keyed by id) and
 * dataList (in read order). The query methods filter dataList with parallel column, operator and
 * value arrays, so LoadAllData must run first or they return null. Ordered queries with several
 * order columns go to SQLite instead and merge their rows into the cache through readData.
 * Single-column ordering sorts the matches by reflection, using the shared sortField. Paging takes
 * a 1-based start.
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
	/// All members are static, so there is one cache shared by every caller; it stays empty until
	/// LoadAllData runs.
	/// </summary>
	public class lang_info
	{
		private const string tableName = "lang_info";

		/// <summary>
		/// One row of the table. The field names double as the column names that queries and
		/// sorting match, by exact string.
		/// </summary>
		public class lang_info_data
		{
			//多语言字段
			public int id;

			//别名
			public string alias;

			//中文
			public string cn;

			//英文
			public string en;

			//日文
			public string jp;

			//台湾
			public string tn;

						/// <summary>
						/// Leaves id at 0 and every string null.
						/// </summary>
						public lang_info_data(){}
			
			public lang_info_data(int id,string alias,string cn,string en,string jp,string tn)
			{
				//多语言字段
				this.id = id;
				//别名
				this.alias = alias;
				//中文
				this.cn = cn;
				//英文
				this.en = en;
				//日文
				this.jp = jp;
				//台湾
				this.tn = tn;
								}
		}

		/// <summary>
		/// Holds the field chosen by the last single-column ordered query. AscSort and DescSort
		/// read it, so it is set just before each Sort, and every caller shares it.
		/// </summary>
		private static FieldInfo sortField;

		/// <summary>
		/// Keyed by id in ascending key order and used by GetDataById; dataList holds the same
		/// objects in read order and is what every filter scans.
		/// </summary>
		public static SortedList<int, lang_info_data> dataMap = new SortedList<int, lang_info_data>();
		public static List<lang_info_data> dataList = new List<lang_info_data>();

		public static int GetDataCount(){
			return dataList.Count;
		}

		/// <summary>
		/// Counts filter matches; the null an empty cache gives becomes 0.
		/// </summary>
		public static int GetDataCount(string[] col , string[] op , string[] value){
			List<lang_info_data> list = GetDataByQuery(col,op,value);
			if(null == list){
				return 0;
			}
			return list.Count;
		}

		/// <summary>
		/// Returns null for an unknown id instead of letting the SortedList indexer throw.
		/// </summary>
		public static lang_info_data GetDataById(int id){
			if(!dataMap.ContainsKey(id)){
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Reads rows from a query into a new list and also merges them into the cache. An id
		/// already in dataMap keeps its old entry, and Contains on dataList is given that cached
		/// entry, so repeated queries do not keep appending to dataList.
		/// </summary>
		private static List<lang_info_data> readData(SqliteDataReader reader){
			List<lang_info_data> list = new List<lang_info_data>();
			// Ordinals are looked up once by name, so a result set lacking any of these six
			// columns fails here before any row is read.
			int index_id = reader.GetOrdinal("id");
			int index_alias = reader.GetOrdinal("alias");
			int index_cn = reader.GetOrdinal("cn");
			int index_en = reader.GetOrdinal("en");
			int index_jp = reader.GetOrdinal("jp");
			int index_tn = reader.GetOrdinal("tn");
			while (reader.Read()){
				int id = reader.GetInt32(index_id);
				string alias = reader.GetString(index_alias);
				string cn = reader.GetString(index_cn);
				string en = reader.GetString(index_en);
				string jp = reader.GetString(index_jp);
				string tn = reader.GetString(index_tn);
				lang_info_data data = new lang_info_data(id,alias,cn,en,jp,tn);
				if(!dataMap.ContainsKey(id)){
					dataMap.Add(id,data);
				}
				if(!dataList.Contains(dataMap[id])){
					dataList.Add(dataMap[id]);
				}
				// The returned list gets the newly built object, which can differ from the entry
				// cached earlier for the same id.
				list.Add(data);
			}
			// Close on the shared staticDBA runs only after the reader is drained.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}

		public static lang_info_data GetFirstDataByQuery(string[] col , string[] op , string[] value){
			if(null == dataList || 0 >= dataList.Count){
				return null;
			}

			float[] floatvalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for(int i = 0 , len = value.Length ; i < len ; i++)
			{
				float.TryParse(value[i],out floatvalue[i]);
				// int.TryParse leaves 0 when a value is not an integer, so a non-numeric value for
				// id compares against 0; for example ">" with "abc" matches every positive id.
				int.TryParse(value[i],out intvalue[i]);
			}

			bool result = true;
			for(int i = 0 , leni = dataList.Count ; i < leni ; i++){
				result = true;
				// Conditions are ANDed and the loop stops at the first failing one. op and value
				// are indexed by col's index, so they must be at least as long as col. A column
				// name not checked below leaves result unchanged, so it matches every row, and an
				// empty col array makes the first cached row the answer.
				for(int j = 0 ; j < col.Length ; j++){
					string key = col[j];
					if("id" == key){
						result = result && IntJudge(dataList[i].id,op[j],intvalue[j]);
					}
					else if("alias" == key){
						result = result && StringJudge(dataList[i].alias,op[j],value[j]);
					}
					else if("cn" == key){
						result = result && StringJudge(dataList[i].cn,op[j],value[j]);
					}
					else if("en" == key){
						result = result && StringJudge(dataList[i].en,op[j],value[j]);
					}
					else if("jp" == key){
						result = result && StringJudge(dataList[i].jp,op[j],value[j]);
					}
					else if("tn" == key){
						result = result && StringJudge(dataList[i].tn,op[j],value[j]);
					}
					if(!result){
						break;
					}
				}
				if(result){
					// The first match in dataList order wins, which is load order followed by any
					// rows readData appended.
					return dataList[i];
				}
			}
			return null;
		}

		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value){
			if(null == dataList || 0 >= dataList.Count){
				// An empty cache gives null, not an empty list; GetDataCount and GetListByIndex
				// check for it.
				return null;
			}

			float[] floatvalue = new float[value.Length];
			int[] intvalue = new int[value.Length];
			for(int i = 0 , len = value.Length ; i < len ; i++)
			{
				float.TryParse(value[i],out floatvalue[i]);
				int.TryParse(value[i],out intvalue[i]);
			}

			// Matches go into a new list, so later sorting or paging never reorders dataList.
			List<lang_info_data> datalist = new List<lang_info_data>();
			bool result = true;
			for(int i = 0 , leni = dataList.Count ; i < leni ; i++){
				result = true;
				for(int j = 0 ; j < col.Length ; j++){
					string key = col[j];
					if("id" == key){
						result = result && IntJudge(dataList[i].id,op[j],intvalue[j]);
					}
					else if("alias" == key){
						result = result && StringJudge(dataList[i].alias,op[j],value[j]);
					}
					else if("cn" == key){
						result = result && StringJudge(dataList[i].cn,op[j],value[j]);
					}
					else if("en" == key){
						result = result && StringJudge(dataList[i].en,op[j],value[j]);
					}
					else if("jp" == key){
						result = result && StringJudge(dataList[i].jp,op[j],value[j]);
					}
					else if("tn" == key){
						result = result && StringJudge(dataList[i].tn,op[j],value[j]);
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

		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp){
			// With two or more order columns the whole query, filters included, runs in SQLite and
			// the in-memory filter is not used. With one column the cached rows are filtered and
			// then sorted here.
			if(1 < orderItem.Length){
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, 
				                                                                         col, op, value, orderItem,orderOp); //Select with where..
				return readData(reader);
			}

			// If the cache is empty, list is null and is returned unsorted.
			List<lang_info_data> list = GetDataByQuery(col,op,value);
			if(null == list) return null;
			string item = orderItem[0];
			string orderby = orderOp[0];

			// GetField matches a public field of lang_info_data by exact name, such as "id" or
			// "cn".
			sortField = typeof(lang_info_data).GetField(item);
			
			// Only "asc" in any letter case sorts ascending; every other orderOp value sorts
			// descending.
			if("ASC" == orderby.ToUpper()){
				list.Sort(AscSort);
			}
			else{
				list.Sort(DescSort);
			}
			
			return list;
		}
		
		/// <summary>
		/// Applies 1-based paging to the filtered list.
		/// </summary>
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , int start , int count){
			return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}
		
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count){
			return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
		}
		
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value);
		}
		
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp);
		}
		
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , int start , int count , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,start,count);
		}
		
		public static List<lang_info_data> GetDataByQuery(string[] col , string[] op , string[] value , string[] orderItem , string[] orderOp , int start , int count , Dictionary<string,string> items){
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
		}

		public static void LoadAllData()
		{
			// Clearing first makes a reload replace the cache. dataMap.Add throws on a key already
			// present, so a duplicate id in the table stops the load partway, with earlier rows
			// kept.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			int index_id = reader.GetOrdinal("id");
			int index_alias = reader.GetOrdinal("alias");
			int index_cn = reader.GetOrdinal("cn");
			int index_en = reader.GetOrdinal("en");
			int index_jp = reader.GetOrdinal("jp");
			int index_tn = reader.GetOrdinal("tn");
			while(reader.Read()){
				int id = reader.GetInt32(index_id);
				string alias = reader.GetString(index_alias);
				string cn = reader.GetString(index_cn);
				string en = reader.GetString(index_en);
				string jp = reader.GetString(index_jp);
				string tn = reader.GetString(index_tn);

				lang_info_data data = new lang_info_data(id,alias,cn,en,jp,tn);
				dataMap.Add(id,data);
				dataList.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		private static List<lang_info_data> GetListByIndex(List<lang_info_data> list , int star , int count){
			if(null == list)
			{
				return null;
			}
			
			List<lang_info_data> datalist = new List<lang_info_data>();

			int index = 0;
			// star counts from 1 and becomes a 0-based index. For example, star 4 and count 3 on a
			// 5-row list take indexes 3 and 4 and return 2 rows. A count of 0 or less gives an
			// empty list.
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
		/// Reads sortField from the first row by reflection and compares it with the second row's
		/// value by field type; for int ids 3 against 7 the result is negative, so 3 comes first.
		/// </summary>
		private static int AscSort(lang_info_data one , lang_info_data two){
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
		/// Same comparison as AscSort with the sign reversed: 3 against 7 returns 1, so 7 sorts
		/// first.
		/// </summary>
		private static int DescSort(lang_info_data one , lang_info_data two){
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
		/// false, so the row does not match.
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
		
		/// <summary>
		/// Strings support only equality and inequality; any other op, such as "&gt;", returns
		/// false and excludes the row.
		/// </summary>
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
