/*
 * Keeps an in-memory copy of the rank_list_info table and answers filtered, ordered and paged
 * lookups over it. LoadAllData reads every row through DataBaseMgr's staticDBA into dataMap, keyed
 * by id, and into dataList, in read order. The plain filter overloads scan only dataList, so they
 * return null until a load has put rows there. Ordering by more than one column is sent to the
 * database, and readData merges the returned rows into both caches. A single-column order sorts
 * the filtered list in memory through the static sortField that AscSort and DescSort read, and the
 * paging overloads slice results with GetListByIndex.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db {
public class rank_list_info{
	/// <summary>
	/// One table row; every column is held as an int, so the queries compare all of them with
	/// IntJudge.
	/// </summary>
	public class rank_list_info_data{
		public int id;
		public int RankType;
		public int RankName;
		public int RankNum;
		public int RankListNum;
		public rank_list_info_data(){}
		public rank_list_info_data(int id,int RankType,int RankName,int RankNum,int RankListNum){
			this.id=id;
			this.RankType=RankType;
			this.RankName=RankName;
			this.RankNum=RankNum;
			this.RankListNum=RankListNum;
		}
	}
	private const string tableName="rank_list_info";
	/// <summary>
	/// Id lookup for GetDataById; SortedList keeps keys ascending and rejects a second entry with
	/// the same id.
	/// </summary>
	public static SortedList<int,rank_list_info_data> dataMap = new SortedList<int,rank_list_info_data> ();
	/// <summary>
	/// Rows in the order they were read, which is the order query results come back in before any
	/// sort.
	/// </summary>
	public static List<rank_list_info_data> dataList = new List<rank_list_info_data> ();
	public static int GetDataCount(){
		return dataList.Count;
	}
	/// <summary>
	/// Returns 0 both when nothing matches and when the cache is empty, because the filter returns
	/// null in that case.
	/// </summary>
	public static int GetDataCount(string[] col,string[] op,string[] value)
	{
		List<rank_list_info_data> list = GetDataByQuery (col, op, value);
		if (null == list)
			return 0;
		return list.Count;
	}
	public static rank_list_info_data GetDataById(int id){
		if (!dataMap.ContainsKey(id))
			return null;
		return dataMap [id];
	}
	/// <summary>
	/// Reads the rows of a database query and adds any id not yet cached to dataMap and dataList.
	/// It returns the freshly built rows in reader order, whether or not they were already cached.
	/// </summary>
	private static List<rank_list_info_data> readData(SqliteDataReader reader){
		List<rank_list_info_data> list = new List<rank_list_info_data> ();
		int idIndex=reader.GetOrdinal("id");
		int RankTypeIndex=reader.GetOrdinal("RankType");
		int RankNameIndex=reader.GetOrdinal("RankName");
		int RankNumIndex=reader.GetOrdinal("RankNum");
		int RankListNumIndex=reader.GetOrdinal("RankListNum");
		while(reader.Read()){
			int id=reader.GetInt32(idIndex);
			int RankType=reader.GetInt32(RankTypeIndex);
			int RankName=reader.GetInt32(RankNameIndex);
			int RankNum=reader.GetInt32(RankNumIndex);
			int RankListNum=reader.GetInt32(RankListNumIndex);
			rank_list_info_data data = new rank_list_info_data(id,RankType,RankName,RankNum,RankListNum);
			if (!dataMap.ContainsKey(id)) {
				dataMap.Add (id, data);
			}
			// Contains compares references, so the check uses the row cached under this id, and a
			// freshly built row is not added here when its id is already cached.
			if (!dataList.Contains (dataMap[id])) {
				dataList.Add (dataMap[id]);
			}
			list.Add (data);
		}
		// Closes staticDBA only after the loop has consumed every row from the reader.
		DataBaseMgr.GetInstance ().staticDBA.Close ();
		return list;
	}

	/// <summary>
	/// Uses the same matching as the list query but stops at the first row of dataList that passes
	/// every condition, so the result depends on load order.
	/// </summary>
	public static rank_list_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
			return null;
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		// Each value is parsed once up front; text that is not an integer leaves 0, so a value of
		// "abc" with "=" matches rows whose field is 0.
		for (int i = 0, imax = value.Length; i < imax; i++) {
			float.TryParse(value[i], out floatValue[i]);
			int.TryParse(value[i], out intValue[i]);
		}
		bool include = true;
		for (int i = 0, imax = dataList.Count; i < imax; i++) {
			include = true;
			// Conditions are combined with AND: col[j], op[j] and value[j] form one condition, and
			// the loop stops at the first that fails. A column name not listed below leaves
			// include unchanged, so it filters nothing.
			for (int j = 0; j < col.Length; j++) {
				string c = col[j];
				if ("id"==c) {
					include = include && IntJudge(dataList[i].id,op[j],intValue[j]);
				}else if ("RankType"==c) {
					include = include && IntJudge(dataList[i].RankType,op[j],intValue[j]);
				}else if ("RankName"==c) {
					include = include && IntJudge(dataList[i].RankName,op[j],intValue[j]);
				}else if ("RankNum"==c) {
					include = include && IntJudge(dataList[i].RankNum,op[j],intValue[j]);
				}else if ("RankListNum"==c) {
					include = include && IntJudge(dataList[i].RankListNum,op[j],intValue[j]);
				}
				if (!include)
					break;
			}
			if (include)
				return dataList[i];
		}
		return null;
	}
	/// <summary>
	/// Returns null when the cache holds no rows and an empty list when rows exist but none match;
	/// the list holds the cached objects themselves, not copies.
	/// </summary>
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
			return null;
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		for (int i = 0, imax = value.Length; i < imax; i++) {
			float.TryParse(value[i], out floatValue[i]);
			int.TryParse(value[i], out intValue[i]);
		}
		List<rank_list_info_data> list = new List<rank_list_info_data> ();
		bool include = true;
		for (int i = 0, imax = dataList.Count; i < imax; i++) {
			include = true;
			for (int j = 0; j < col.Length; j++) {
				string c = col[j];
				if ("id"==c) {
					include = include && IntJudge(dataList[i].id,op[j],intValue[j]);
				}else if ("RankType"==c) {
					include = include && IntJudge(dataList[i].RankType,op[j],intValue[j]);
				}else if ("RankName"==c) {
					include = include && IntJudge(dataList[i].RankName,op[j],intValue[j]);
				}else if ("RankNum"==c) {
					include = include && IntJudge(dataList[i].RankNum,op[j],intValue[j]);
				}else if ("RankListNum"==c) {
					include = include && IntJudge(dataList[i].RankListNum,op[j],intValue[j]);
				}
				if (!include)
					break;
			}
			if (include)
				list.Add (dataList[i]);
		}
		return list;
	}
	/// <summary>
	/// With two or more order columns the query runs in SQL through SelectWhere; with one column it
	/// filters the cache and sorts in memory.
	/// </summary>
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
	{
		if (1 < orderItem.Length) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(
				tableName,new string[]{"*"},col,op,value,orderItem,orderOp
			);
			return readData(reader);
		}else{
			// Sorting works on this new list, so dataList keeps its load order.
			List<rank_list_info_data> list=GetDataByQuery(col, op, value);
			if (null == list) return null;
			string orderString = orderItem[0];
			string sortString = orderOp[0];
			// Looks the field up by name; a name that matches no public field of the row type
			// gives null, and then both comparers return 1 for every pair.
			sortField = typeof(rank_list_info_data).GetField (orderString);
			// Anything other than ASC in any letter case, including "desc", sorts descending.
			if ("ASC" == sortString.ToUpper ()) {
				list.Sort (AscSort);
			} else {
				list.Sort (DescSort);
			}
			return list;
		}
	}
	/// <summary>
	/// start is a 1-based position, as GetListByIndex reads it.
	/// </summary>
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
	{
		return 	GetListByIndex (GetDataByQuery(col, op, value), start, count);
	}
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp,int start,int count)
	{
		return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
	}

	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value);
	}
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp);
	}
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count, Dictionary<string, string> items)
	{
		return  GetDataByQuery(col, op, value,start,count);
	}
	public static List<rank_list_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp,int start,int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp,start,count);
	}
	/// <summary>
	/// Clears both caches first, so a reload replaces the rows instead of adding to them; a table
	/// with a repeated id makes dataMap.Add throw.
	/// </summary>
	public static void LoadAllData(){
		UnLoadAllData ();
		SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName);
		int idIndex=reader.GetOrdinal("id");
		int RankTypeIndex=reader.GetOrdinal("RankType");
		int RankNameIndex=reader.GetOrdinal("RankName");
		int RankNumIndex=reader.GetOrdinal("RankNum");
		int RankListNumIndex=reader.GetOrdinal("RankListNum");
		while(reader.Read()){
			int id=reader.GetInt32(idIndex);
			int RankType=reader.GetInt32(RankTypeIndex);
			int RankName=reader.GetInt32(RankNameIndex);
			int RankNum=reader.GetInt32(RankNumIndex);
			int RankListNum=reader.GetInt32(RankListNumIndex);
			rank_list_info_data data = new rank_list_info_data(id,RankType,RankName,RankNum,RankListNum);
			dataMap.Add (id, data);
			dataList.Add (data);
		}
		DataBaseMgr.GetInstance ().staticDBA.Close ();
	}
	public static void UnLoadAllData(){
		dataMap.Clear ();
		dataList.Clear ();
	}
	/// <summary>
	/// Returns up to count rows beginning at the 1-based position star. With five rows, star 4 and
	/// count 3 gives the rows at indexes 3 and 4, then stops at the end of the list; count 0 gives
	/// an empty list.
	/// </summary>
	private static List<rank_list_info_data> GetListByIndex(List<rank_list_info_data> list,int star, int count)
	{
		if (null == list)
			return null;
		List<rank_list_info_data> ret = new List<rank_list_info_data> ();
		for (int i = 0, index = star - 1; i < count;) {
			if (list.Count <= index)
				return ret;
			ret.Add (list[index]);
			++i;
			++index;
		}
		return ret;
	}
		/// <summary>
		/// Set by the single-column ordering path just before List.Sort and read by both comparers;
		/// being static, it is shared by every caller of this class.
		/// </summary>
		private static FieldInfo sortField;
		/// <summary>
		/// Compares the chosen field of two rows in ascending order; only string, float and int
		/// fields are handled, and every field of the row type is an int.
		/// </summary>
		private static int AscSort(rank_list_info_data one, rank_list_info_data two)
		{
			if (null == sortField)
				return 1;
			object oneValue = sortField.GetValue (one);
			if (sortField.FieldType==typeof(string)) {
				return oneValue.ToString().CompareTo(sortField.GetValue(two));
			}else if (sortField.FieldType==typeof(float)) {
				return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			}else if (sortField.FieldType==typeof(int)) {
				return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			return 1;			
		}
		
		private static int DescSort(rank_list_info_data one, rank_list_info_data two)
		{
			if (null == sortField)
				return 1;
			int result = 0;
			object oneValue = sortField.GetValue (one);
			if (sortField.FieldType==typeof(string)) {
				result = oneValue.ToString().CompareTo(sortField.GetValue(two));
			}else if (sortField.FieldType==typeof(float)) {
				result = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
			}else if (sortField.FieldType==typeof(int)) {
				result = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
			}
			// Flips the sign of the ascending comparison: for values 3 and 7, CompareTo gives a
			// negative number and this returns 1, placing 7 first.
			if (result > 0)
				return -1;
			else if (result < 0)
				return 1;
			return 0;
		}	
		
	/// <summary>
	/// Applies a comparison operator given as text; "&lt;&gt;" and "!=" both mean not equal, and
	/// any other text yields false, which drops the row.
	/// </summary>
	private static bool IntJudge(int value,string op,int parvalue){
		bool ret = false;
		if ("="==op) {
			ret = value == parvalue;
		}else if (">"==op) {
			ret = value > parvalue;
		}else if (">="==op) {
			ret = value >= parvalue;
		}else if ("<"==op) {
			ret = value < parvalue;
		}else if ("<="==op) {
			ret = value <= parvalue;
		}else if ("<>"==op||"!="==op) {
			ret = value != parvalue;
		}
		return ret;
	}
	/// <summary>
	/// "=" passes only when the difference is below float.Epsilon, the smallest positive float, so
	/// in practice only equal values match.
	/// </summary>
	private static bool FloatJudge(float value,string op,float parvalue){
		bool ret = false;
		if ("="==op) {
			ret = Math.Abs(value - parvalue) < float.Epsilon;
		}else if (">"==op) {
			ret = value > parvalue;
		}else if (">="==op) {
			ret = value >= parvalue;
		}else if ("<"==op) {
			ret = value < parvalue;
		}else if ("<="==op) {
			ret = value <= parvalue;
		}else if ("<>"==op||"!="==op) {
			ret = Math.Abs(value - parvalue) > float.Epsilon;
		}
		return ret;
	}
	/// <summary>
	/// Supports only equality and inequality; any other operator yields false.
	/// </summary>
	private static bool StringJudge(string value,string op,string parvalue){
		bool ret = false;
		if ("="==op) {
			ret = value == parvalue;
		}else if ("<>"==op||"!="==op) {
			ret = value != parvalue;
		}
		return ret;
	}
	}
}
