/*
 * Holds the recover_info table in memory and serves filtered, ordered and paged lookups from it.
 * LoadAllData empties the caches and reads every row through DataBaseMgr's staticDBA into dataMap,
 * keyed by id, and into dataList, in read order. Plain filter queries scan dataList only, so they
 * yield null before any load. An order on several columns goes to the database, and readData folds
 * its rows into the caches. An order on one column sorts the filtered list in memory via the
 * static sortField that AscSort and DescSort read, and the paged overloads cut results down
 * through GetListByIndex.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db {
public class recover_info{
	/// <summary>
	/// A single recover_info row; all four columns are ints, which is why the filters use only
	/// IntJudge.
	/// </summary>
	public class recover_info_data{
		public int id;
		public int recover_type;
		public int recover_time;
		public int recover_num;
		public recover_info_data(){}
		public recover_info_data(int id,int recover_type,int recover_time,int recover_num){
			this.id=id;
			this.recover_type=recover_type;
			this.recover_time=recover_time;
			this.recover_num=recover_num;
		}
	}
	private const string tableName="recover_info";
	/// <summary>
	/// Keyed by id in ascending order; serves GetDataById, which returns null for an id that was
	/// never loaded.
	/// </summary>
	public static SortedList<int,recover_info_data> dataMap = new SortedList<int,recover_info_data> ();
	/// <summary>
	/// Rows kept in read order; every in-memory filter walks this list from the start.
	/// </summary>
	public static List<recover_info_data> dataList = new List<recover_info_data> ();
	public static int GetDataCount(){
		return dataList.Count;
	}
	/// <summary>
	/// Counts matches of the in-memory filter, giving 0 when the cache is empty as well as when
	/// nothing matches.
	/// </summary>
	public static int GetDataCount(string[] col,string[] op,string[] value)
	{
		List<recover_info_data> list = GetDataByQuery (col, op, value);
		if (null == list)
			return 0;
		return list.Count;
	}
	public static recover_info_data GetDataById(int id){
		if (!dataMap.ContainsKey(id))
			return null;
		return dataMap [id];
	}
	/// <summary>
	/// Turns a query reader into row objects. Ids already cached keep their existing objects in
	/// dataMap and dataList, yet the returned list holds the new objects for every row read.
	/// </summary>
	private static List<recover_info_data> readData(SqliteDataReader reader){
		List<recover_info_data> list = new List<recover_info_data> ();
		int idIndex=reader.GetOrdinal("id");
		int recover_typeIndex=reader.GetOrdinal("recover_type");
		int recover_timeIndex=reader.GetOrdinal("recover_time");
		int recover_numIndex=reader.GetOrdinal("recover_num");
		while(reader.Read()){
			int id=reader.GetInt32(idIndex);
			int recover_type=reader.GetInt32(recover_typeIndex);
			int recover_time=reader.GetInt32(recover_timeIndex);
			int recover_num=reader.GetInt32(recover_numIndex);
			recover_info_data data = new recover_info_data(id,recover_type,recover_time,recover_num);
			if (!dataMap.ContainsKey(id)) {
				dataMap.Add (id, data);
			}
			// Contains compares references, so the check uses the row cached under this id, and a
			// newly built row is not appended when its id is already cached.
			if (!dataList.Contains (dataMap[id])) {
				dataList.Add (dataMap[id]);
			}
			list.Add (data);
		}
		// Closes staticDBA once the reader has been read to its end.
		DataBaseMgr.GetInstance ().staticDBA.Close ();
		return list;
	}

	/// <summary>
	/// Returns the first row in dataList that meets all conditions, or null when none does or the
	/// cache is empty.
	/// </summary>
	public static recover_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
			return null;
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		// Values are parsed before scanning; a value that is not an integer parses as 0, so
		// "recover_time" ">" "x" keeps rows whose recover_time is above 0.
		for (int i = 0, imax = value.Length; i < imax; i++) {
			float.TryParse(value[i], out floatValue[i]);
			int.TryParse(value[i], out intValue[i]);
		}
		bool include = true;
		for (int i = 0, imax = dataList.Count; i < imax; i++) {
			include = true;
			// Each index j pairs col, op and value into one condition. All conditions must hold,
			// scanning stops at the first failure, and an unrecognised column name is skipped
			// without affecting the result.
			for (int j = 0; j < col.Length; j++) {
				string c = col[j];
				if ("id"==c) {
					include = include && IntJudge(dataList[i].id,op[j],intValue[j]);
				}else if ("recover_type"==c) {
					include = include && IntJudge(dataList[i].recover_type,op[j],intValue[j]);
				}else if ("recover_time"==c) {
					include = include && IntJudge(dataList[i].recover_time,op[j],intValue[j]);
				}else if ("recover_num"==c) {
					include = include && IntJudge(dataList[i].recover_num,op[j],intValue[j]);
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
	/// Full filter over the cache: null when nothing is loaded, otherwise a new list, possibly
	/// empty, of the matching cached objects in load order.
	/// </summary>
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value)
	{
		if (null == dataList || 0 >= dataList.Count)
			return null;
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		for (int i = 0, imax = value.Length; i < imax; i++) {
			float.TryParse(value[i], out floatValue[i]);
			int.TryParse(value[i], out intValue[i]);
		}
		List<recover_info_data> list = new List<recover_info_data> ();
		bool include = true;
		for (int i = 0, imax = dataList.Count; i < imax; i++) {
			include = true;
			for (int j = 0; j < col.Length; j++) {
				string c = col[j];
				if ("id"==c) {
					include = include && IntJudge(dataList[i].id,op[j],intValue[j]);
				}else if ("recover_type"==c) {
					include = include && IntJudge(dataList[i].recover_type,op[j],intValue[j]);
				}else if ("recover_time"==c) {
					include = include && IntJudge(dataList[i].recover_time,op[j],intValue[j]);
				}else if ("recover_num"==c) {
					include = include && IntJudge(dataList[i].recover_num,op[j],intValue[j]);
				}
				if (!include)
					break;
			}
			if (include)
				list.Add (dataList[i]);
		}
		return list;
	}
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
	{
		// Several order columns push the whole query, conditions included, to the database; a
		// single column is handled by filtering the cache and sorting the result here.
		if (1 < orderItem.Length) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(
				tableName,new string[]{"*"},col,op,value,orderItem,orderOp
			);
			return readData(reader);
		}else{
			List<recover_info_data> list=GetDataByQuery(col, op, value);
			if (null == list) return null;
			string orderString = orderItem[0];
			string sortString = orderOp[0];
			// GetField is case-sensitive and finds public fields only, so the name must match a
			// field of recover_info_data exactly, for example "recover_num"; otherwise sortField
			// is null.
			sortField = typeof(recover_info_data).GetField (orderString);
			// ToUpper lets "asc" and "Asc" sort ascending; every other value sorts descending.
			if ("ASC" == sortString.ToUpper ()) {
				list.Sort (AscSort);
			} else {
				list.Sort (DescSort);
			}
			return list;
		}
	}
	/// <summary>
	/// Paged form of the filter; start counts from 1.
	/// </summary>
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
	{
		return 	GetListByIndex (GetDataByQuery(col, op, value), start, count);
	}
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp,int start,int count)
	{
		return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
	}

	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value);
	}
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp);
	}
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count, Dictionary<string, string> items)
	{
		return  GetDataByQuery(col, op, value,start,count);
	}
	public static List<recover_info_data> GetDataByQuery(string[] col,string[] op,string[] value, string[] orderItem, string[] orderOp,int start,int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp,start,count);
	}
	/// <summary>
	/// Empties both caches before reading, so calling it again reloads the rows instead of
	/// duplicating them; two rows with one id make dataMap.Add throw an ArgumentException.
	/// </summary>
	public static void LoadAllData(){
		UnLoadAllData ();
		SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName);
		int idIndex=reader.GetOrdinal("id");
		int recover_typeIndex=reader.GetOrdinal("recover_type");
		int recover_timeIndex=reader.GetOrdinal("recover_time");
		int recover_numIndex=reader.GetOrdinal("recover_num");
		while(reader.Read()){
			int id=reader.GetInt32(idIndex);
			int recover_type=reader.GetInt32(recover_typeIndex);
			int recover_time=reader.GetInt32(recover_timeIndex);
			int recover_num=reader.GetInt32(recover_numIndex);
			recover_info_data data = new recover_info_data(id,recover_type,recover_time,recover_num);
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
	/// Copies count rows starting at the 1-based position star and stops early at the end of the
	/// list: with three rows, star 2 and count 5 returns the second and third rows.
	/// </summary>
	private static List<recover_info_data> GetListByIndex(List<recover_info_data> list,int star, int count)
	{
		if (null == list)
			return null;
		List<recover_info_data> ret = new List<recover_info_data> ();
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
		/// Written by the one-column ordering path right before sorting and read by both comparers;
		/// it is static, so every ordering call shares it.
		/// </summary>
		private static FieldInfo sortField;
		/// <summary>
		/// Ascending comparer on sortField's value; it branches on the field type, and since all
		/// row fields are ints it takes the int branch.
		/// </summary>
		private static int AscSort(recover_info_data one, recover_info_data two)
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
		
		private static int DescSort(recover_info_data one, recover_info_data two)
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
			// Reverses the ascending result: recover_num 10 against 2 compares positive and
			// returns -1, so 10 sorts first; ties stay 0.
			if (result > 0)
				return -1;
			else if (result < 0)
				return 1;
			return 0;
		}	
		
	/// <summary>
	/// Evaluates one condition; unknown operator text gives false, so such a condition excludes
	/// every row.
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
	/// Equality requires a difference below float.Epsilon, the smallest positive float, so only
	/// identical values count as equal; "&lt;&gt;" and "!=" pass when any difference exists.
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
	/// Handles only "=", "&lt;&gt;" and "!="; other operators return false.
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
