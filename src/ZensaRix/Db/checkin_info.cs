/*
 * Loads the checkin_info table into static in-memory caches and answers filtered, sorted and paged
 * queries against them. LoadAllData clears dataMap (keyed by id) and dataList (in read order) and
 * refills both from a full-table read through DataBaseMgr's staticDBA. Queries take parallel
 * arrays of column names, operators and values, AND them together and scan dataList. They compare
 * int columns numerically and the string columns open, close, icon and time by equality only. One
 * sort column is applied in memory through the static sortField that the comparers read. Two or
 * more sort columns send the query to the database and merge the returned rows into the caches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
/// <summary>
/// Every member is static, so one copy of the cached rows is shared by all callers.
/// </summary>
public class checkin_info {

	/// <summary>
	/// One table row with ten int columns and four string columns. Both loaders fill it by looking
	/// up each column by name, so the column order in the table does not matter.
	/// </summary>
	public class checkin_info_data
	{
		public int id;
		public int unit;
		public string open;
		public string close;
		public int next;
		public int des;
		public string icon;
		public int count;
		public int item;
		public int num;
		public int get;
		public string time;
		/// <summary>
		/// vip_lv and vip_num keep the column names as field names. Those names are what the query
		/// branches match in col and what the reflected sort lookup needs in orderItem.
		/// </summary>
		public int vip_lv;
		public int vip_num;
		#region Init
		public checkin_info_data ()
		{
		}
		
		public checkin_info_data (int id,int unit,string open,string close,int next,int des,string icon,int count,int item,int num,int get,string time,int vip_lv,int vip_num)
		{
			this.id=id;
			this.unit=unit;
			this.open=open;
			this.close=close;
			this.next=next;
			this.des=des;
			this.icon=icon;
			this.count=count;
			this.item=item;
			this.num=num;
			this.get=get;
			this.time=time;
			this.vip_lv=vip_lv;
			this.vip_num=vip_num;
		}
		#endregion
	}
	
	
	
	private const string tableName = "checkin_info";
	/// <summary>
	/// Rows keyed by id and kept in id order; GetDataById reads from here, LoadAllData fills it and
	/// readData adds ids it has not seen.
	/// </summary>
	public static SortedList<int, checkin_info_data> dataMap = new SortedList<int, checkin_info_data>();
	/// <summary>
	/// The same rows in read order; every in-memory query scans this list, so unsorted results keep
	/// that order.
	/// </summary>
	public static List<checkin_info_data> dataList = new List<checkin_info_data>();
	#region DataInfo
	public static int GetDataCount()
	{
		return dataList.Count;
	}
	//带条件查询
	public static int GetDataCount(string[] col, string[] op, string[] value)
	{
		// The local list shadows the static dataList. The query returns null on an empty cache,
		// and that is reported as 0 here.
		List<checkin_info_data> dataList = GetDataByQuery(col, op, value);
		if(null == dataList)
		{
			return 0;
		}
		return dataList.Count;
	}
	public static checkin_info_data GetDataById (int id)
	{
		// An id that was never loaded gives null, so callers must check before using the row.
		if(!dataMap.ContainsKey(id))
		{
			return null;
		}
		return dataMap[id];
	}
	
	//从reader中读取多行数据
	private static List<checkin_info_data> readData(SqliteDataReader reader)
	{
		// Reads rows from a database-side query. Each row becomes a new object, is added to the
		// caches only when its id is new, and is always put in the returned list. For an id
		// already cached, dataMap keeps the older object while the caller receives the fresh one;
		// dataList.Contains compares references here, so the cached object is not added twice.
		List<checkin_info_data> list = new List<checkin_info_data>();
		//通过传入对应的列名得到columnIndex
		int IndexofId= reader.GetOrdinal("id");
		int IndexofUnit= reader.GetOrdinal("unit");
		int IndexofOpen= reader.GetOrdinal("open");
		int IndexofClose= reader.GetOrdinal("close");
		int IndexofNext= reader.GetOrdinal("next");
		int IndexofDes= reader.GetOrdinal("des");
		int IndexofIcon= reader.GetOrdinal("icon");
		int IndexofCount= reader.GetOrdinal("count");
		int IndexofItem= reader.GetOrdinal("item");
		int IndexofNum= reader.GetOrdinal("num");
		int IndexofGet= reader.GetOrdinal("get");
		int IndexofTime= reader.GetOrdinal("time");
		int IndexofVipLv= reader.GetOrdinal("vip_lv");
		int IndexofVipNum= reader.GetOrdinal("vip_num");
		//读取table的每一行，直到全读完
		while(reader.Read())
		{
			//得到每一列的数据
			int id= reader.GetInt32(IndexofId);
			int unit= reader.GetInt32(IndexofUnit);
			// The four text columns are kept as read and later compared as whole strings; they are
			// never parsed as numbers.
			string open= reader.GetString(IndexofOpen);
			string close= reader.GetString(IndexofClose);
			int next= reader.GetInt32(IndexofNext);
			int des= reader.GetInt32(IndexofDes);
			string icon= reader.GetString(IndexofIcon);
			int count= reader.GetInt32(IndexofCount);
			int item= reader.GetInt32(IndexofItem);
			int num= reader.GetInt32(IndexofNum);
			int get= reader.GetInt32(IndexofGet);
			string time= reader.GetString(IndexofTime);
			int vipLv= reader.GetInt32(IndexofVipLv);
			int vipNum= reader.GetInt32(IndexofVipNum);
			//新建数据结构
			checkin_info_data data = new checkin_info_data(id,unit,open,close,next,des,icon,count,item,num,get,time,vipLv,vipNum);
			if (!dataMap.ContainsKey (id)) 
			{
				dataMap.Add (id, data);
			}
			if (!dataList.Contains (dataMap[id])) 
			{
				dataList.Add (dataMap[id]);
			}
			list.Add (data);
		}
		// The shared staticDBA is closed only after the loop has consumed every row.
		DataBaseMgr.GetInstance ().staticDBA.Close ();
		return list;
	}
		
	/*select查询，只返回符合条件的第一个checkin_info_data*/
	public static checkin_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	{
		// An empty cache gives null rather than an empty list, which is also what happens before
		// LoadAllData has run.
		if(null == dataList || 0 >= dataList.Count)
		{
			return null;
		}
		// Each value is parsed once up front so the row loop does not repeat it. A value that is
		// not a whole number leaves 0 in myInt, so a condition count = "x" compares against 0.
		float[] myFloat = new float[value.Length];  
		int[] myInt = new int[value.Length];
		for(int index = 0, total = value.Length; index < total; index++)
		{  
			float.TryParse(value[index], out myFloat[index]);
			int.TryParse(value[index], out myInt[index]);
		}  
		//根据数据库的定义，col=checkin_info_data的字段名，op是比较符包括“=”、“>=”等，value是对应该字段的值
		bool isSuitable = true;
		for(int indexData = 0, total = dataList.Count; indexData < total; indexData++)
		{
			isSuitable = true;
			// Every listed condition must hold, and the scan of a row stops at the first failure.
			// A column name with no branch below is skipped as if absent, so an empty or
			// unrecognised col matches every row. op and value are read at the same index as col
			// and must be at least that long.
			for(int index = 0; index < col.Length; index++)
			{
				string colTemp = col[index];
				if("id" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].id, op[index], myInt[index]);
				}
				else if("unit" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].unit, op[index], myInt[index]);
				}
				else if("open" == colTemp)
				{
					// Text columns compare against the raw value string, not the parsed number,
					// and StringJudge accepts only "=", "<>" and "!=". For example, open with "="
					// matches only an identical string: the == operator is case-sensitive and
					// nothing is trimmed.
					isSuitable = isSuitable && StringJudge(dataList[indexData].open, op[index], value[index]);
				}
				else if("close" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].close, op[index], value[index]);
				}
				else if("next" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].next, op[index], myInt[index]);
				}
				else if("des" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].des, op[index], myInt[index]);
				}
				else if("icon" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].icon, op[index], value[index]);
				}
				else if("count" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].count, op[index], myInt[index]);
				}
				else if("item" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].item, op[index], myInt[index]);
				}
				else if("num" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].num, op[index], myInt[index]);
				}
				else if("get" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].get, op[index], myInt[index]);
				}
				else if("time" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].time, op[index], value[index]);
				}
				else if("vip_lv" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].vip_lv, op[index], myInt[index]);
				}
				else if("vip_num" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].vip_num, op[index], myInt[index]);
				}
				if(!isSuitable)
				{
					break;
				}
			}
			//只要找到一个满足条件的数据就行
			if(isSuitable)
			{
				// The earliest match in dataList order is returned; with rows of unit 2, 5 and 7
				// and the condition unit > 3, the row with unit 5 comes back.
				return dataList[indexData];
			}
		}
		return null;	
	}
	//select查询
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		if(null == dataList || 0 >= dataList.Count)
		{
			return null;
		}
		float[] myFloat = new float[value.Length];  
		int[] myInt = new int[value.Length];
		for(int index = 0, total = value.Length; index < total; index++)
		{  
			float.TryParse(value[index], out myFloat[index]);
			int.TryParse(value[index], out myInt[index]);
		}  
		// Collects every row that passes the same AND-ed checks as GetFirstDataByQuery; no match
		// gives an empty list.
		List<checkin_info_data> list = new List<checkin_info_data>();
		//根据数据库的定义，col=checkin_info_data的字段名，op是比较符包括“=”、“>=”等，value是对应该字段的值
		bool isSuitable = true;
		for(int indexData = 0, total = dataList.Count; indexData < total; indexData++)
		{
			isSuitable = true;
			for(int index = 0; index < col.Length; index++)
			{
				string colTemp = col[index];
				if("id" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].id, op[index], myInt[index]);
				}
				else if("unit" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].unit, op[index], myInt[index]);
				}
				else if("open" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].open, op[index], value[index]);
				}
				else if("close" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].close, op[index], value[index]);
				}
				else if("next" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].next, op[index], myInt[index]);
				}
				else if("des" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].des, op[index], myInt[index]);
				}
				else if("icon" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].icon, op[index], value[index]);
				}
				else if("count" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].count, op[index], myInt[index]);
				}
				else if("item" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].item, op[index], myInt[index]);
				}
				else if("num" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].num, op[index], myInt[index]);
				}
				else if("get" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].get, op[index], myInt[index]);
				}
				else if("time" == colTemp)
				{
					isSuitable = isSuitable && StringJudge(dataList[indexData].time, op[index], value[index]);
				}
				else if("vip_lv" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].vip_lv, op[index], myInt[index]);
				}
				else if("vip_num" == colTemp)
				{
					isSuitable = isSuitable && IntJudge(dataList[indexData].vip_num, op[index], myInt[index]);
				}
				if(!isSuitable)
				{
					break;
				}
			}
			if(isSuitable)
			{
				list.Add(dataList[indexData]);
			}
		}
		return list;	
	}
	//select查询,基于DB
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		// With two or more sort columns the filter and order are both done in the database via
		// SelectWhere, and readData merges the rows into the caches. One sort column is filtered
		// and sorted in memory below. orderItem and orderOp must not be empty.
		if(orderItem.Length > 1)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		List<checkin_info_data> list = GetDataByQuery(col, op, value);
		string item = orderItem[0];
		string type = orderOp[0];
		// sortField is static state shared with AscSort and DescSort, so it is set before sorting.
		// The name must match a public field exactly, for example "vip_lv" rather than "vipLv".
		sortField = typeof(checkin_info_data).GetField(item);
		if(null == list)
		{
			return list;
		}
		// Only the text "ASC", in any case, sorts ascending; every other direction string sorts
		// descending.
		if("ASC" == type.ToUpper())
		{
			list.Sort(AscSort);
		}
		else
		{
			list.Sort(DescSort);
		}
		return list;
	}
	//为了方便以及快速 返回一定数量的数据
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		// Paging runs after filtering, so start counts positions among the matching rows only.
		return GetListByIndex(GetDataByQuery(col, op, value), start, count);
	}
	//为了方便以及快速 返回一定数量的数据，带排序
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
	}
	

	//select查询list拓展
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
	{
		// The items dictionary is never read; each of these overloads forwards to its counterpart
		// without it.
		return GetDataByQuery(col, op, value);
	}
	//select查询拓展
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp);
	}
	//为了方便以及快速 返回一定数量的数据
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, start, count);
	}
	//为了方便以及快速 返回一定数量的数据，带排序
	public static List<checkin_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
	}
	#endregion
		
	//得到所有列并加载数据
	public static void LoadAllData()
	{
		// The caches are cleared first so a second call reloads instead of adding. Otherwise
		// dataMap.Add would throw on ids already present, because SortedList.Add rejects duplicate
		// keys. A repeated id within the table throws the same way.
		UnLoadAllData();
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		//通过传入对应的列名得到columnIndex
		int IndexofId= reader.GetOrdinal("id");
		int IndexofUnit= reader.GetOrdinal("unit");
		int IndexofOpen= reader.GetOrdinal("open");
		int IndexofClose= reader.GetOrdinal("close");
		int IndexofNext= reader.GetOrdinal("next");
		int IndexofDes= reader.GetOrdinal("des");
		int IndexofIcon= reader.GetOrdinal("icon");
		int IndexofCount= reader.GetOrdinal("count");
		int IndexofItem= reader.GetOrdinal("item");
		int IndexofNum= reader.GetOrdinal("num");
		int IndexofGet= reader.GetOrdinal("get");
		int IndexofTime= reader.GetOrdinal("time");
		int IndexofVipLv= reader.GetOrdinal("vip_lv");
		int IndexofVipNum= reader.GetOrdinal("vip_num");
		//读取table的每一行，直到全读完
		while(reader.Read())
		{
			//得到每一列的数据
			int id= reader.GetInt32(IndexofId);
			int unit= reader.GetInt32(IndexofUnit);
			string open= reader.GetString(IndexofOpen);
			string close= reader.GetString(IndexofClose);
			int next= reader.GetInt32(IndexofNext);
			int des= reader.GetInt32(IndexofDes);
			string icon= reader.GetString(IndexofIcon);
			int count= reader.GetInt32(IndexofCount);
			int item= reader.GetInt32(IndexofItem);
			int num= reader.GetInt32(IndexofNum);
			int get= reader.GetInt32(IndexofGet);
			string time= reader.GetString(IndexofTime);
			int vipLv= reader.GetInt32(IndexofVipLv);
			int vipNum= reader.GetInt32(IndexofVipNum);
			//新建数据结构
			checkin_info_data data = new checkin_info_data(id,unit,open,close,next,des,icon,count,item,num,get,time,vipLv,vipNum);
			// Unlike readData, this path adds without checking, because the caches were just
			// emptied.
			dataMap.Add (id, data);
			dataList.Add (data);
		}
		DataBaseMgr.GetInstance ().staticDBA.Close ();
	}
	//释放对应的空间
	public static void UnLoadAllData()
	{
		dataMap.Clear();
		dataList.Clear();
	}
	//为了方便以及快速 返回中间一定区域内的list
	private static List<checkin_info_data> GetListByIndex(List<checkin_info_data> list, int star, int count)
	{
		if(null == list)
		{
			return null;
		}
		List<checkin_info_data> data = new List<checkin_info_data>();
		int i = 0;
		// start is 1-based. With 4 rows, start 2 and count 2 return rows 1 and 2; start 3 and
		// count 5 return rows 2 and 3 and then stop at the end of the list.
		int index = star - 1;
		//遍历所有
		while(i < count)
		{
			if(list.Count <= index)
			{
				return data;
			}
			data.Add(list[index]);
			i++;
			index++;
		}
		return data;
	}
	//数组排序的回调函数
	private static FieldInfo sortField = null;
	private static int AscSort(checkin_info_data one, checkin_info_data two)
	{
		if(null == sortField)
		{
			return 1;
		}
		object oneItem = sortField.GetValue(one);
		// For the text columns the ordering comes from string CompareTo, which is
		// culture-sensitive and character by character. Sorting time ascending therefore puts "10"
		// before "9", while the int columns sort numerically.
		if(sortField.FieldType == typeof(string))
		{
			return oneItem.ToString().CompareTo(sortField.GetValue(two));
		}
		else if(sortField.FieldType == typeof(float))
		{
			return System.Convert.ToSingle(oneItem).CompareTo(sortField.GetValue(two));
		}
		else if(sortField.FieldType == typeof(int))
		{
			return System.Convert.ToInt32(oneItem).CompareTo(sortField.GetValue(two));
		}
		return 1;
	}
	//数组排序的回调函数
	private static int DescSort(checkin_info_data one, checkin_info_data two)
	{
		if(null == sortField)
		{
			return 1;
		}
		int ret = 0;
		object oneItem = sortField.GetValue(one);
		if(sortField.FieldType == typeof(string))
		{
			ret = oneItem.ToString().CompareTo(sortField.GetValue(two));
		}
		else if(sortField.FieldType == typeof(float))
		{
			ret = System.Convert.ToSingle(oneItem).CompareTo(sortField.GetValue(two));
		}
		else if(sortField.FieldType == typeof(int))
		{
			ret = System.Convert.ToInt32(oneItem).CompareTo(sortField.GetValue(two));
		}
		// The comparison result is negated to reverse the order: ids 4 and 9 compare as negative,
		// this returns 1, so 9 is placed before 4.
		if(ret > 0)
		{
			return -1;
		}
		else if(ret < 0)
		{
			return 1;
		}
		return 0;
	}
	#region 条件判断 
	//比较int型的数据
	 private static bool IntJudge(int value, string op, int parvalue)
	{  
		// An unrecognised operator leaves ret false, so that condition fails for every row.
		bool ret = false;
		if("=" == op)
		{
			ret = (value == parvalue);
		}
		else if(">" == op)
		{  
			ret = (value > parvalue); 
		}  
		else if(">=" == op)
		{  
			ret = (value >= parvalue);
		}  
		else if("<" == op)
		{  
			ret = (value < parvalue);
		}  
		else if("<=" == op)
		{  
			ret = (value <= parvalue);
		}
		else if("<>" == op || "!=" == op)
		{  
			ret = (value != parvalue);
		}   
		return ret;  
	}  
	//比较float型的数据
	private static bool FloatJudge(float value, string op, float parvalue)
	{  
		bool ret = false;
		if("=" == op)
		{
			// float.Epsilon is the smallest positive float, so "=" is true only for an exact match
			// and "!=" for any difference at all.
			ret = (System.Math.Abs(value-parvalue) < float.Epsilon);
		}
		else if(">" == op)
		{  
			ret = (value > parvalue); 
		}  
		else if(">=" == op)
		{  
			ret = (value >= parvalue);
		}  
		else if("<" == op)
		{  
			ret = (value < parvalue);
		}  
		else if("<=" == op)
		{  
			ret = (value <= parvalue);
		}
		else if("<>" == op || "!=" == op)
		{  
			ret = (System.Math.Abs(value-parvalue) > float.Epsilon);
		}   
		return ret;  
	}  
	//比较string型的数据
	private static bool StringJudge(string value, string op, string parvalue)
	{  
		// Only "=", "<>" and "!=" are handled; ordering operators such as ">=" return false for
		// string columns.
		bool ret = false;
		if("=" == op)
		{
			ret = (value == parvalue);
		}
		else if("<>" == op || "!=" == op)
		{  
			ret = (value != parvalue);
		}   
		return ret;  
	}  
	#endregion
}
}
