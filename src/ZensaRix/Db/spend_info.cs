/*
 * Keeps the rows of the spend_info SQLite table in memory and answers filtered, sorted and paged
 * lookups over that copy. LoadAllData clears and refills a map keyed by id and a list in reader
 * order. GetDataById reads the map, and the query methods scan the list, combining per-column
 * conditions through intJudge. A query ordered by more than one column goes to the database
 * instead, and readData merges rows with new ids into the shared cache. The in-memory queries
 * return null until LoadAllData has filled the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using ZensaRix.Db;

namespace ZensaRix.Db
{

	public class spend_info
	{
		/// <summary>
		/// One table row; both loaders fill the fields in the column order id, type, obj,
		/// item_type, item_num.
		/// </summary>
		public class spend_info_data
		{
			public int id;
			public int type;
			public int obj;
			public int item_type;
			public int item_num;


			public spend_info_data()
			{
			}

			public spend_info_data(int id, int type, int obj, int item_type, int item_num)
			{
				this.id = id;
				this.type = type;
				this.obj = obj;
				this.item_type = item_type;
				this.item_num = item_num;
			}
		}
	
		
		private const string tableName = "spend_info";
		/// <summary>
		/// LoadAllData adds with Add, so a duplicate id in the table throws ArgumentException
		/// there.
		/// </summary>
		public static SortedList<int,spend_info_data> dataMap = new SortedList<int,spend_info_data>();
		/// <summary>
		/// Holds the same objects as dataMap, in reader order; every in-memory query scans this
		/// list, so results follow table order.
		/// </summary>
		public static List<spend_info_data> dataList = new List<spend_info_data>();
	
		/// <summary>
		/// Written by the ordered GetDataByQuery just before sorting and read by both comparers; it
		/// is null when the name matches no public field of spend_info_data.
		/// </summary>
		private static System.Reflection.FieldInfo sortField;
	
		public static int GetDataCount()
		{
			return dataList.Count;
		}

		/// <summary>
		/// An empty cache makes GetDataByQuery return null, which is counted as 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			List<spend_info_data> temp = GetDataByQuery(col, op, value);
			if (null == temp)
			{
				return 0;
			}
			return temp.Count;
		}

		public static spend_info_data GetDataById(int id)
		{
			// Returning null for an unknown id avoids the KeyNotFoundException the indexer would
			// throw.
			if (!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Returns the rows in reader order and adds each row whose id isn't cached yet to dataMap
		/// and dataList. When the id is already cached, the returned list holds the freshly read
		/// object while the cache keeps the old one. The shared connection is closed once the
		/// reader is drained.
		/// </summary>
		private static List<spend_info_data> readData(SqliteDataReader reader)
		{
			List<spend_info_data> temdataList =  new List<spend_info_data>();
			int id_Ordinal = reader.GetOrdinal("id");
			int type_Ordinal = reader.GetOrdinal("type");
			int obj_Ordinal = reader.GetOrdinal("obj");
			int item_type_Ordinal = reader.GetOrdinal("item_type");
			int item_num_Ordinal = reader.GetOrdinal("item_num");
			while (reader.Read())
			{
				int temid = reader.GetInt32(id_Ordinal);
				int temtype = reader.GetInt32(type_Ordinal);
				int temobj = reader.GetInt32(obj_Ordinal);
				int temitem_type = reader.GetInt32(item_type_Ordinal);
				int temitem_num = reader.GetInt32(item_num_Ordinal);
				spend_info_data temdata = new spend_info_data(temid, temtype, temobj, temitem_type, temitem_num);
				if (!dataMap.ContainsKey(temid))
				{
					dataMap.Add(temid, temdata);
				}
				// spend_info_data does not override Equals, so Contains compares references and
				// only checks whether the cached object is already listed.
				if (!dataList.Contains(dataMap[temid]))
				{
					dataList.Add(dataMap[temid]);
				}
				temdataList.Add(temdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return temdataList;
		}
	
	
		/// <summary>
		/// Matches exactly like GetDataByQuery but stops at the first hit in dataList order; it
		/// returns null when there is no hit or the cache is empty.
		/// </summary>
		public static spend_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			// Values are parsed once up front; text that is not an integer leaves intValue at 0,
			// so col "id", op ">", value "abc" matches every positive id.
			float[] floatValue= new float[value.Length];
			int[] intValue= new int[value.Length];
			for (int index = 0,len = value.Length; index < len; index++)
			{
				float.TryParse(value[index],out floatValue[index]);
				Int32.TryParse(value[index],out intValue[index]);
			}
			bool isok = true;
			for (int index = 0,len = dataList.Count; index < len; index++)
			{
				isok = true;
				// Conditions are ANDed and paired by position, so op and value need at least
				// col.Length entries. An unknown column name leaves isok untouched and so filters
				// nothing, and an empty col matches every row.
				for (int i = 0; i < col.Length; i++)
				{
					string item = col[i];
					if("id" == item)
					{
						isok = isok && intJudge(dataList[index].id,op[i],intValue[i]);
					}
					else if("type" == item)
					{
						isok = isok && intJudge(dataList[index].type,op[i],intValue[i]);
					}
					else if("obj" == item)
					{
						isok = isok && intJudge(dataList[index].obj,op[i],intValue[i]);
					}
					else if("item_type" == item)
					{
						isok = isok && intJudge(dataList[index].item_type,op[i],intValue[i]);
					}
					else if("item_num" == item)
					{
						isok = isok && intJudge(dataList[index].item_num,op[i],intValue[i]);
					}
					// Skips the remaining conditions once one fails.
					if(!isok)
					{
						break;
					}
				}
				if (isok)
				{
					 return dataList[index];
				}
			}           
			return null;
		}
	
	
		/// <summary>
		/// Returns null for an empty cache, otherwise a new list that may be empty.
		/// </summary>
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			float[] floatValue= new float[value.Length];
			int[] intValue= new int[value.Length];
			for (int index = 0,len = value.Length; index < len; index++)
			{
				float.TryParse(value[index],out floatValue[index]);
				Int32.TryParse(value[index],out intValue[index]);
			}
			List<spend_info_data> tempList = new List<spend_info_data>();
			bool isok = true;
			for (int index = 0,len = dataList.Count; index < len; index++)
			{
				isok = true;
				for (int i = 0; i < col.Length; i++)
				{
					string item = col[i];
					if("id" == item)
					{
						isok = isok && intJudge(dataList[index].id,op[i],intValue[i]);
					}
					else if("type" == item)
					{
						isok = isok && intJudge(dataList[index].type,op[i],intValue[i]);
					}
					else if("obj" == item)
					{
						isok = isok && intJudge(dataList[index].obj,op[i],intValue[i]);
					}
					else if("item_type" == item)
					{
						isok = isok && intJudge(dataList[index].item_type,op[i],intValue[i]);
					}
					else if("item_num" == item)
					{
						isok = isok && intJudge(dataList[index].item_num,op[i],intValue[i]);
					}
					if(!isok)
					{
						break;
					}
				}
				if (isok)
				{
					 tempList.Add(dataList[index]);
				}
			}           
			return tempList;
		}
		
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// Two or more order columns are sorted by SQL through SelectWhere and readData. A
			// single column is filtered and then sorted in memory. orderItem and orderOp need at
			// least one entry, because index 0 is read.
			if(orderItem.Length > 1){
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value,orderItem,orderOp);
				return readData(reader);
			}else{
				List<spend_info_data> tempList = GetDataByQuery(col,op,value);
				if (null == tempList)
				{
					return null;
				}
				string orderField = orderItem[0];
				string asc = orderOp[0];
	
				// GetField matches public fields by exact, case-sensitive name, for example
				// "item_num".
				sortField = typeof(spend_info_data).GetField(orderField);
				// Any orderOp other than "asc", in any letter case, sorts descending.
				if("ASC" == asc.ToUpper()){
					// List.Sort is not stable, so rows with equal keys may change their relative
					// order.
					tempList.Sort(AscSort);
				}else{
					tempList.Sort(DescSort);
				}
				return tempList;
			}
		}
		
		/// <summary>
		/// start is 1-based: start 1 and count 2 over five matches give the first two.
		/// </summary>
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col,op,value),start,count);
		}
		
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
		}
		
		/// <summary>
		/// The items dictionary is ignored; this overload and the ones below forward the rest
		/// unchanged.
		/// </summary>
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string,string> items)
		{
			return GetDataByQuery(col,op,value);
		}
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string,string> items)
		{
			return GetDataByQuery(col,op,value,orderItem,orderOp);
		}
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col,op,value,start,count);
		}
		public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string,string> items)
		{
			return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
		}
		
	
		/// <summary>
		/// Clearing first makes a second call replace the cache instead of adding to it.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			int id_Ordinal = reader.GetOrdinal("id");
			int type_Ordinal = reader.GetOrdinal("type");
			int obj_Ordinal = reader.GetOrdinal("obj");
			int item_type_Ordinal = reader.GetOrdinal("item_type");
			int item_num_Ordinal = reader.GetOrdinal("item_num");
			while (reader.Read())
			{
				int temid = reader.GetInt32(id_Ordinal);
				int temtype = reader.GetInt32(type_Ordinal);
				int temobj = reader.GetInt32(obj_Ordinal);
				int temitem_type = reader.GetInt32(item_type_Ordinal);
				int temitem_num = reader.GetInt32(item_num_Ordinal);
				
				spend_info_data temdata = new spend_info_data(temid, temtype, temobj, temitem_type, temitem_num);
				// The map and the list receive the same object, which keeps GetDataById and the
				// queries consistent.
				dataMap.Add(temid, temdata);
				dataList.Add(temdata);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}
	
		
		/// <summary>
		/// star is 1-based. With star 3, count 2 and a three-item list, addindex 2 adds list[2],
		/// then addindex 3 equals Count and the single item is returned. star must be at least 1,
		/// since star 0 reads list[-1].
		/// </summary>
		private static List<spend_info_data> GetListByIndex(List<spend_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}
			List<spend_info_data> tempList = new List<spend_info_data> ();
			int index = 0;
			int addindex = star - 1;
			while(index < count)
			{
				if(list.Count <= addindex){
					return tempList;
				}
				tempList.Add(list[addindex]);
				index++;
				addindex++;
			}
			return tempList;
		}
		
		/// <summary>
		/// Boxes the field value of one and compares it with the boxed value of two through
		/// CompareTo(object). It returns 1 when there is no field or the field type is not string,
		/// float or int.
		/// </summary>
		private static int AscSort(spend_info_data one,spend_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			Object objOne = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{				
				return objOne.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{				
				return Convert.ToSingle(objOne).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{				
				return Convert.ToInt32(objOne).CompareTo(sortField.GetValue(two));
			}
			return 1;
		}
		
		/// <summary>
		/// Runs the same comparison as AscSort and flips its sign. A positive result becomes -1 and
		/// a negative one becomes 1, so larger values come first.
		/// </summary>
		private static int DescSort(spend_info_data one,spend_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			int temp = 0;
			Object objOne = sortField.GetValue(one);
			if(sortField.FieldType == typeof(string))
			{
				temp = objOne.ToString().CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(float))
			{				
				temp = Convert.ToSingle(objOne).CompareTo(sortField.GetValue(two));
			}
			else if(sortField.FieldType == typeof(int))
			{				
				temp = Convert.ToInt32(objOne).CompareTo(sortField.GetValue(two));
			}
			if(temp > 0){
				return -1;
			}else if(temp < 0){
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Handles the operators "=", "&gt;", "&gt;=", "&lt;", "&lt;=", "&lt;&gt;" and "!="; any
		/// other string yields false, so it excludes every row.
		/// </summary>
		private static bool intJudge(int value,string op,int parvalue){
			bool isok = false;
			if("=" == op)
			{
				isok = (value == parvalue);
			}
			else if(">" == op)
			{
				isok = (value > parvalue);
			}
			else if(">=" == op)
			{
				isok = (value >= parvalue);
			}
			else if("<" == op)
			{
				isok = (value < parvalue);
			}
			else if("<=" == op)
			{
				isok = (value <= parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				isok = (value != parvalue);
			}
			return isok;
		}
		
		/// <summary>
		/// Accepts the same operators as intJudge. float.Epsilon is the smallest positive float, so
		/// "=" holds only when the difference is zero.
		/// </summary>
		private static bool floatJudge(float value,string op,float parvalue){
			bool isok = false;
			if("=" == op)
			{
				isok = (Math.Abs(value - parvalue) < float.Epsilon);
			}
			else if(">" == op)
			{
				isok = (value > parvalue);
			}
			else if(">=" == op)
			{
				isok = (value >= parvalue);
			}
			else if("<" == op)
			{
				isok = (value < parvalue);
			}
			else if("<=" == op)
			{
				isok = (value <= parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				isok = (Math.Abs(value - parvalue) > float.Epsilon);
			}
			return isok;
		}
		
		/// <summary>
		/// Only equality operators are recognised; == on strings compares contents ordinally, and
		/// ordering operators yield false.
		/// </summary>
		private static bool stringJudge(string value,string op,string parvalue){
			bool isok = false;
			if("=" == op)
			{
				isok = (value == parvalue);
			}
			else if("<>" == op || "!=" == op)
			{
				isok = (value != parvalue);
			}
			return isok;
		}
	
	}
}
