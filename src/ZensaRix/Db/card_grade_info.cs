/*
 * Caches the card_grade_info table from the SQLite database in memory and answers filtered, sorted
 * and paged queries over that cache. LoadAllData clears the cache, reads every row into a
 * card_grade_info_data record and stores each one in both dataMap (keyed and sorted by id) and
 * dataList (in read order). Filtering walks dataList and tests each requested column with
 * IntJudge, combining conditions with AND. Every query reads only these two static collections
 * except when more than one order column is given; that case goes back to the database through
 * SelectWhere and readData, which also merges unseen rows into the cache. Ordering by a single
 * column sorts the in-memory result through the shared sortField instead.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
	/// <summary>
	/// All members are static, so there is one process-wide cache for the table, and lookups find
	/// nothing until LoadAllData has run.
	/// </summary>
	public class card_grade_info
	{
	/// <summary>
	/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere on the database-side
	/// ordering path.
	/// </summary>
	private const string tableName = "card_grade_info";
	/// <summary>
	/// Id-keyed index used by GetDataById; SortedList keeps keys in ascending id order, and its Add
	/// throws on a repeated key, which is why readData checks ContainsKey before adding.
	/// </summary>
	public static SortedList<int, card_grade_info_data> dataMap = new SortedList<int, card_grade_info_data>();
	/// <summary>
	/// Rows in the order they were read; every filter scans this list front to back, so
	/// GetFirstDataByQuery returns the earliest-read match, and GetDataCount() reports its size.
	/// </summary>
	public static List<card_grade_info_data> dataList = new List<card_grade_info_data> ();
 
	/// <summary>
	/// Field chosen by the single-column ordering path and read by AscSort and DescSort during
	/// List.Sort; it is static, so each ordered query overwrites it, and it must be set before the
	/// sort starts.
	/// </summary>
	private static System.Reflection.FieldInfo sortField;
  
	/// <summary>
	/// One row of the table, with one int per column; the same instance is stored in dataMap and
	/// dataList, so changing a field through one collection is seen through the other.
	/// </summary>
	public class card_grade_info_data
	{
		/// <summary>
		/// Primary key, used as the dataMap key and matched by the "id" column name in queries.
		/// </summary>
		public int id;
		/// <summary>
		/// limit_1 to limit_5, army_limit1 to army_limit5, grade_num1 to grade_num5, the base_up
		/// fields and hero_level_limit each hold the integer column of the same name; these names
		/// are also the strings accepted in col and orderItem.
		/// </summary>
		public int limit_1;
		public int limit_2;
		public int limit_3;
		public int limit_4;
		public int limit_5;
		public int army_limit1;
		public int army_limit2;
		public int army_limit3;
		public int army_limit4;
		public int army_limit5;
		public int grade_num1;
		public int grade_num2;
		public int grade_num3;
		public int grade_num4;
		public int grade_num5;
		public int base_up10;
		public int base_up11;
		public int base_up12;
		public int base_up13;
		public int base_up14;
		public int base_up15;
		public int base_up20;
		public int base_up21;
		public int base_up22;
		public int base_up23;
		public int base_up24;
		public int base_up25;
		public int base_up30;
		public int base_up31;
		public int base_up32;
		public int base_up33;
		public int base_up34;
		public int base_up35;
		public int base_up40;
		public int base_up41;
		public int base_up42;
		public int base_up43;
		public int base_up44;
		public int base_up45;
		public int base_up50;
		public int base_up51;
		public int base_up52;
		public int base_up53;
		public int base_up54;
		public int base_up55;
		public int hero_level_limit;

		/// <summary>
		/// Leaves every field at 0.
		/// </summary>
		public card_grade_info_data()
		{
		}

		/// <summary>
		/// Takes the 47 values in table column order; readData and LoadAllData pass arguments
		/// positionally, so adding or reordering a column means changing this signature and both
		/// call sites together.
		/// </summary>
		public card_grade_info_data(int id,int limit_1,int limit_2,int limit_3,int limit_4,int limit_5,int army_limit1,int army_limit2,int army_limit3,int army_limit4,int army_limit5,int grade_num1,int grade_num2,int grade_num3,int grade_num4,int grade_num5,int base_up10,int base_up11,int base_up12,int base_up13,int base_up14,int base_up15,int base_up20,int base_up21,int base_up22,int base_up23,int base_up24,int base_up25,int base_up30,int base_up31,int base_up32,int base_up33,int base_up34,int base_up35,int base_up40,int base_up41,int base_up42,int base_up43,int base_up44,int base_up45,int base_up50,int base_up51,int base_up52,int base_up53,int base_up54,int base_up55,int hero_level_limit)
		{
			this.id = id;
			this.limit_1 = limit_1;
			this.limit_2 = limit_2;
			this.limit_3 = limit_3;
			this.limit_4 = limit_4;
			this.limit_5 = limit_5;
			this.army_limit1 = army_limit1;
			this.army_limit2 = army_limit2;
			this.army_limit3 = army_limit3;
			this.army_limit4 = army_limit4;
			this.army_limit5 = army_limit5;
			this.grade_num1 = grade_num1;
			this.grade_num2 = grade_num2;
			this.grade_num3 = grade_num3;
			this.grade_num4 = grade_num4;
			this.grade_num5 = grade_num5;
			this.base_up10 = base_up10;
			this.base_up11 = base_up11;
			this.base_up12 = base_up12;
			this.base_up13 = base_up13;
			this.base_up14 = base_up14;
			this.base_up15 = base_up15;
			this.base_up20 = base_up20;
			this.base_up21 = base_up21;
			this.base_up22 = base_up22;
			this.base_up23 = base_up23;
			this.base_up24 = base_up24;
			this.base_up25 = base_up25;
			this.base_up30 = base_up30;
			this.base_up31 = base_up31;
			this.base_up32 = base_up32;
			this.base_up33 = base_up33;
			this.base_up34 = base_up34;
			this.base_up35 = base_up35;
			this.base_up40 = base_up40;
			this.base_up41 = base_up41;
			this.base_up42 = base_up42;
			this.base_up43 = base_up43;
			this.base_up44 = base_up44;
			this.base_up45 = base_up45;
			this.base_up50 = base_up50;
			this.base_up51 = base_up51;
			this.base_up52 = base_up52;
			this.base_up53 = base_up53;
			this.base_up54 = base_up54;
			this.base_up55 = base_up55;
			this.hero_level_limit = hero_level_limit;
		}
	}

	#region DataQuery

	/// <summary>
	/// Counts cached rows in dataList; 0 before LoadAllData or after UnLoadAllData.
	/// </summary>
	public static int GetDataCount()
	{
		return dataList.Count;
	}

	/// <summary>
	/// Counts matching rows by building the full match list; the null that GetDataByQuery gives for
	/// an empty cache is reported as 0.
	/// </summary>
	public static int GetDataCount(string[] col, string[] op, string[] value)
	{
		List<card_grade_info_data> list = GetDataByQuery (col, op, value);
		if (list == null) {
			return 0;
		}
		return list.Count;
	}

	/// <summary>
	/// Looks up a cached row by id, returning null rather than throwing when the id is absent or
	/// nothing is loaded.
	/// </summary>
	public static card_grade_info_data GetDataById(int id)
	{
		if (!dataMap.ContainsKey (id)) {
			return null;
		}
		return dataMap [id];
	}

	/// <summary>
	/// Turns a reader from a database-side query into records and also adds any row whose id is not
	/// yet cached to dataMap and dataList. The returned list holds the newly built objects in the
	/// reader's order, so for an id already cached the caller gets a separate object rather than
	/// the instance stored in dataMap.
	/// </summary>
	private static List<card_grade_info_data> readData(SqliteDataReader reader)
	{
		List<card_grade_info_data> retList = new List<card_grade_info_data>();

		// Column positions are resolved once by name before the loop so each row is read by index;
		// GetOrdinal fails if the result set lacks any of these columns.
		int col_id = reader.GetOrdinal ("id");
		int col_limit_1 = reader.GetOrdinal ("limit_1");
		int col_limit_2 = reader.GetOrdinal ("limit_2");
		int col_limit_3 = reader.GetOrdinal ("limit_3");
		int col_limit_4 = reader.GetOrdinal ("limit_4");
		int col_limit_5 = reader.GetOrdinal ("limit_5");
		int col_army_limit1 = reader.GetOrdinal ("army_limit1");
		int col_army_limit2 = reader.GetOrdinal ("army_limit2");
		int col_army_limit3 = reader.GetOrdinal ("army_limit3");
		int col_army_limit4 = reader.GetOrdinal ("army_limit4");
		int col_army_limit5 = reader.GetOrdinal ("army_limit5");
		int col_grade_num1 = reader.GetOrdinal ("grade_num1");
		int col_grade_num2 = reader.GetOrdinal ("grade_num2");
		int col_grade_num3 = reader.GetOrdinal ("grade_num3");
		int col_grade_num4 = reader.GetOrdinal ("grade_num4");
		int col_grade_num5 = reader.GetOrdinal ("grade_num5");
		int col_base_up10 = reader.GetOrdinal ("base_up10");
		int col_base_up11 = reader.GetOrdinal ("base_up11");
		int col_base_up12 = reader.GetOrdinal ("base_up12");
		int col_base_up13 = reader.GetOrdinal ("base_up13");
		int col_base_up14 = reader.GetOrdinal ("base_up14");
		int col_base_up15 = reader.GetOrdinal ("base_up15");
		int col_base_up20 = reader.GetOrdinal ("base_up20");
		int col_base_up21 = reader.GetOrdinal ("base_up21");
		int col_base_up22 = reader.GetOrdinal ("base_up22");
		int col_base_up23 = reader.GetOrdinal ("base_up23");
		int col_base_up24 = reader.GetOrdinal ("base_up24");
		int col_base_up25 = reader.GetOrdinal ("base_up25");
		int col_base_up30 = reader.GetOrdinal ("base_up30");
		int col_base_up31 = reader.GetOrdinal ("base_up31");
		int col_base_up32 = reader.GetOrdinal ("base_up32");
		int col_base_up33 = reader.GetOrdinal ("base_up33");
		int col_base_up34 = reader.GetOrdinal ("base_up34");
		int col_base_up35 = reader.GetOrdinal ("base_up35");
		int col_base_up40 = reader.GetOrdinal ("base_up40");
		int col_base_up41 = reader.GetOrdinal ("base_up41");
		int col_base_up42 = reader.GetOrdinal ("base_up42");
		int col_base_up43 = reader.GetOrdinal ("base_up43");
		int col_base_up44 = reader.GetOrdinal ("base_up44");
		int col_base_up45 = reader.GetOrdinal ("base_up45");
		int col_base_up50 = reader.GetOrdinal ("base_up50");
		int col_base_up51 = reader.GetOrdinal ("base_up51");
		int col_base_up52 = reader.GetOrdinal ("base_up52");
		int col_base_up53 = reader.GetOrdinal ("base_up53");
		int col_base_up54 = reader.GetOrdinal ("base_up54");
		int col_base_up55 = reader.GetOrdinal ("base_up55");
		int col_hero_level_limit = reader.GetOrdinal ("hero_level_limit");
		// Every column is read with GetInt32, so each must hold an integer value; the loop ends
		// when Read returns false.
		while (reader.Read()) {
			int id = reader.GetInt32 (col_id);
			int limit_1 = reader.GetInt32 (col_limit_1);
			int limit_2 = reader.GetInt32 (col_limit_2);
			int limit_3 = reader.GetInt32 (col_limit_3);
			int limit_4 = reader.GetInt32 (col_limit_4);
			int limit_5 = reader.GetInt32 (col_limit_5);
			int army_limit1 = reader.GetInt32 (col_army_limit1);
			int army_limit2 = reader.GetInt32 (col_army_limit2);
			int army_limit3 = reader.GetInt32 (col_army_limit3);
			int army_limit4 = reader.GetInt32 (col_army_limit4);
			int army_limit5 = reader.GetInt32 (col_army_limit5);
			int grade_num1 = reader.GetInt32 (col_grade_num1);
			int grade_num2 = reader.GetInt32 (col_grade_num2);
			int grade_num3 = reader.GetInt32 (col_grade_num3);
			int grade_num4 = reader.GetInt32 (col_grade_num4);
			int grade_num5 = reader.GetInt32 (col_grade_num5);
			int base_up10 = reader.GetInt32 (col_base_up10);
			int base_up11 = reader.GetInt32 (col_base_up11);
			int base_up12 = reader.GetInt32 (col_base_up12);
			int base_up13 = reader.GetInt32 (col_base_up13);
			int base_up14 = reader.GetInt32 (col_base_up14);
			int base_up15 = reader.GetInt32 (col_base_up15);
			int base_up20 = reader.GetInt32 (col_base_up20);
			int base_up21 = reader.GetInt32 (col_base_up21);
			int base_up22 = reader.GetInt32 (col_base_up22);
			int base_up23 = reader.GetInt32 (col_base_up23);
			int base_up24 = reader.GetInt32 (col_base_up24);
			int base_up25 = reader.GetInt32 (col_base_up25);
			int base_up30 = reader.GetInt32 (col_base_up30);
			int base_up31 = reader.GetInt32 (col_base_up31);
			int base_up32 = reader.GetInt32 (col_base_up32);
			int base_up33 = reader.GetInt32 (col_base_up33);
			int base_up34 = reader.GetInt32 (col_base_up34);
			int base_up35 = reader.GetInt32 (col_base_up35);
			int base_up40 = reader.GetInt32 (col_base_up40);
			int base_up41 = reader.GetInt32 (col_base_up41);
			int base_up42 = reader.GetInt32 (col_base_up42);
			int base_up43 = reader.GetInt32 (col_base_up43);
			int base_up44 = reader.GetInt32 (col_base_up44);
			int base_up45 = reader.GetInt32 (col_base_up45);
			int base_up50 = reader.GetInt32 (col_base_up50);
			int base_up51 = reader.GetInt32 (col_base_up51);
			int base_up52 = reader.GetInt32 (col_base_up52);
			int base_up53 = reader.GetInt32 (col_base_up53);
			int base_up54 = reader.GetInt32 (col_base_up54);
			int base_up55 = reader.GetInt32 (col_base_up55);
			int hero_level_limit = reader.GetInt32 (col_hero_level_limit);
			// Values are passed to the constructor in column order, matching its parameter list.
			card_grade_info_data data = new card_grade_info_data(id,limit_1,limit_2,limit_3,limit_4,limit_5,army_limit1,army_limit2,army_limit3,army_limit4,army_limit5,grade_num1,grade_num2,grade_num3,grade_num4,grade_num5,base_up10,base_up11,base_up12,base_up13,base_up14,base_up15,base_up20,base_up21,base_up22,base_up23,base_up24,base_up25,base_up30,base_up31,base_up32,base_up33,base_up34,base_up35,base_up40,base_up41,base_up42,base_up43,base_up44,base_up45,base_up50,base_up51,base_up52,base_up53,base_up54,base_up55,hero_level_limit);

			// Only the first record seen for an id is cached; later rows with the same id leave
			// dataMap unchanged.
			if (!dataMap.ContainsKey (id)) {
				dataMap.Add (id, data);
			}

			// Contains compares by reference, since the record type does not override Equals, so
			// the cached instance is added only if that exact object is not already listed; the
			// check scans the whole list for each row.
			if (!dataList.Contains (dataMap[id])) {
				dataList.Add (dataMap[id]);
			}
			// The freshly built record is returned even when an older instance for the id stays in
			// the cache.
			retList.Add (data);
		}
		// Closes the shared database accessor once the rows are consumed; the reader is not used
		// afterward.
		DataBaseMgr.GetInstance ().staticDBA.Close ();

		return retList;
	}

	/// <summary>
	/// Returns the first row of dataList satisfying every condition, or null if none does or the
	/// cache is empty. col, op and value are parallel arrays: condition j tests column col[j] with
	/// operator op[j] against value[j], so op and value must be at least as long as col. With an
	/// empty col array the first cached row is returned.
	/// </summary>
	public static card_grade_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
	{
		// Checked before any argument is read, so with an empty cache the call returns null
		// whatever arrays are passed.
		if (null == dataList || 0 >= dataList.Count) {
			return null;
		}

		// Each value string is parsed once up front rather than once per row. int.TryParse leaves
		// 0 when the text is not an integer, so a filter value of "abc" or "2.5" compares the
		// column against 0.
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		for (int i = 0, max = value.Length; i < max; i++) {
			float.TryParse (value [i], out floatValue [i]);
			int.TryParse (value [i], out intValue [i]);
		}

		bool isList = true;
		// Rows are tested in dataList order, which is table read order, not id order.
		for (int i = 0, max = dataList.Count; i < max; i++) {
			// Reset for each row; conditions are ANDed, so the row passes only if every recognised
			// condition holds.
			isList = true;
			for (int j = 0; j < col.Length; j++) {
				string colName = col [j];
				// Column names are matched exactly and case-sensitively against field names, and
				// each branch hands that field's value to IntJudge. Example: col {"grade_num1"},
				// op {">="}, value {"3"} keeps a row whose grade_num1 is 3 or more and rejects one
				// holding 2.
				if ("id" == colName) {
					isList = isList && IntJudge (dataList[i].id, op [j], intValue[j]);
				} else if ("limit_1" == colName) {
					isList = isList && IntJudge (dataList[i].limit_1, op [j], intValue[j]);
				} else if ("limit_2" == colName) {
					isList = isList && IntJudge (dataList[i].limit_2, op [j], intValue[j]);
				} else if ("limit_3" == colName) {
					isList = isList && IntJudge (dataList[i].limit_3, op [j], intValue[j]);
				} else if ("limit_4" == colName) {
					isList = isList && IntJudge (dataList[i].limit_4, op [j], intValue[j]);
				} else if ("limit_5" == colName) {
					isList = isList && IntJudge (dataList[i].limit_5, op [j], intValue[j]);
				} else if ("army_limit1" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit1, op [j], intValue[j]);
				} else if ("army_limit2" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit2, op [j], intValue[j]);
				} else if ("army_limit3" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit3, op [j], intValue[j]);
				} else if ("army_limit4" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit4, op [j], intValue[j]);
				} else if ("army_limit5" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit5, op [j], intValue[j]);
				} else if ("grade_num1" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num1, op [j], intValue[j]);
				} else if ("grade_num2" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num2, op [j], intValue[j]);
				} else if ("grade_num3" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num3, op [j], intValue[j]);
				} else if ("grade_num4" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num4, op [j], intValue[j]);
				} else if ("grade_num5" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num5, op [j], intValue[j]);
				} else if ("base_up10" == colName) {
					isList = isList && IntJudge (dataList[i].base_up10, op [j], intValue[j]);
				} else if ("base_up11" == colName) {
					isList = isList && IntJudge (dataList[i].base_up11, op [j], intValue[j]);
				} else if ("base_up12" == colName) {
					isList = isList && IntJudge (dataList[i].base_up12, op [j], intValue[j]);
				} else if ("base_up13" == colName) {
					isList = isList && IntJudge (dataList[i].base_up13, op [j], intValue[j]);
				} else if ("base_up14" == colName) {
					isList = isList && IntJudge (dataList[i].base_up14, op [j], intValue[j]);
				} else if ("base_up15" == colName) {
					isList = isList && IntJudge (dataList[i].base_up15, op [j], intValue[j]);
				} else if ("base_up20" == colName) {
					isList = isList && IntJudge (dataList[i].base_up20, op [j], intValue[j]);
				} else if ("base_up21" == colName) {
					isList = isList && IntJudge (dataList[i].base_up21, op [j], intValue[j]);
				} else if ("base_up22" == colName) {
					isList = isList && IntJudge (dataList[i].base_up22, op [j], intValue[j]);
				} else if ("base_up23" == colName) {
					isList = isList && IntJudge (dataList[i].base_up23, op [j], intValue[j]);
				} else if ("base_up24" == colName) {
					isList = isList && IntJudge (dataList[i].base_up24, op [j], intValue[j]);
				} else if ("base_up25" == colName) {
					isList = isList && IntJudge (dataList[i].base_up25, op [j], intValue[j]);
				} else if ("base_up30" == colName) {
					isList = isList && IntJudge (dataList[i].base_up30, op [j], intValue[j]);
				} else if ("base_up31" == colName) {
					isList = isList && IntJudge (dataList[i].base_up31, op [j], intValue[j]);
				} else if ("base_up32" == colName) {
					isList = isList && IntJudge (dataList[i].base_up32, op [j], intValue[j]);
				} else if ("base_up33" == colName) {
					isList = isList && IntJudge (dataList[i].base_up33, op [j], intValue[j]);
				} else if ("base_up34" == colName) {
					isList = isList && IntJudge (dataList[i].base_up34, op [j], intValue[j]);
				} else if ("base_up35" == colName) {
					isList = isList && IntJudge (dataList[i].base_up35, op [j], intValue[j]);
				} else if ("base_up40" == colName) {
					isList = isList && IntJudge (dataList[i].base_up40, op [j], intValue[j]);
				} else if ("base_up41" == colName) {
					isList = isList && IntJudge (dataList[i].base_up41, op [j], intValue[j]);
				} else if ("base_up42" == colName) {
					isList = isList && IntJudge (dataList[i].base_up42, op [j], intValue[j]);
				} else if ("base_up43" == colName) {
					isList = isList && IntJudge (dataList[i].base_up43, op [j], intValue[j]);
				} else if ("base_up44" == colName) {
					isList = isList && IntJudge (dataList[i].base_up44, op [j], intValue[j]);
				} else if ("base_up45" == colName) {
					isList = isList && IntJudge (dataList[i].base_up45, op [j], intValue[j]);
				} else if ("base_up50" == colName) {
					isList = isList && IntJudge (dataList[i].base_up50, op [j], intValue[j]);
				} else if ("base_up51" == colName) {
					isList = isList && IntJudge (dataList[i].base_up51, op [j], intValue[j]);
				} else if ("base_up52" == colName) {
					isList = isList && IntJudge (dataList[i].base_up52, op [j], intValue[j]);
				} else if ("base_up53" == colName) {
					isList = isList && IntJudge (dataList[i].base_up53, op [j], intValue[j]);
				} else if ("base_up54" == colName) {
					isList = isList && IntJudge (dataList[i].base_up54, op [j], intValue[j]);
				} else if ("base_up55" == colName) {
					isList = isList && IntJudge (dataList[i].base_up55, op [j], intValue[j]);
				} else if ("hero_level_limit" == colName) {
					isList = isList && IntJudge (dataList[i].hero_level_limit, op [j], intValue[j]);
				}
				// A name matching no branch leaves isList as it was, so an unknown column adds no
				// restriction; a failed condition skips the row's remaining conditions.
				if (!isList) {
					break;
				}
			}

			// Returns on the first match, so later matching rows are never examined.
			if (isList) {
				return dataList [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns every row of dataList passing all conditions, in dataList order, with the same
	/// parallel-array rules as GetFirstDataByQuery. An empty cache gives null while a loaded cache
	/// with no matches gives an empty list, so callers must handle both.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		// Checked before the arrays are touched, so with an empty cache the call returns null
		// whatever the arguments.
		if (null == dataList || 0 >= dataList.Count) {
			return null;
		}

		// As above, text that does not parse as an integer becomes 0 in intValue.
		float[] floatValue = new float[value.Length];
		int[] intValue = new int[value.Length];
		for (int i = 0, max = value.Length; i < max; i++) {
			float.TryParse (value [i], out floatValue [i]);
			int.TryParse (value [i], out intValue [i]);
		}

		// Matches are the cached instances themselves, so modifying a returned record changes the
		// cache.
		List<card_grade_info_data> list = new List<card_grade_info_data> ();
		bool isList = true;
		for (int i = 0, max = dataList.Count; i < max; i++) {
			isList = true;
			// With an empty col array no condition runs and every cached row is returned.
			for (int j = 0; j < col.Length; j++) {
				string colName = col [j];
				if ("id" == colName) {
					isList = isList && IntJudge (dataList[i].id, op [j], intValue[j]);
				} else if ("limit_1" == colName) {
					isList = isList && IntJudge (dataList[i].limit_1, op [j], intValue[j]);
				} else if ("limit_2" == colName) {
					isList = isList && IntJudge (dataList[i].limit_2, op [j], intValue[j]);
				} else if ("limit_3" == colName) {
					isList = isList && IntJudge (dataList[i].limit_3, op [j], intValue[j]);
				} else if ("limit_4" == colName) {
					isList = isList && IntJudge (dataList[i].limit_4, op [j], intValue[j]);
				} else if ("limit_5" == colName) {
					isList = isList && IntJudge (dataList[i].limit_5, op [j], intValue[j]);
				} else if ("army_limit1" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit1, op [j], intValue[j]);
				} else if ("army_limit2" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit2, op [j], intValue[j]);
				} else if ("army_limit3" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit3, op [j], intValue[j]);
				} else if ("army_limit4" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit4, op [j], intValue[j]);
				} else if ("army_limit5" == colName) {
					isList = isList && IntJudge (dataList[i].army_limit5, op [j], intValue[j]);
				} else if ("grade_num1" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num1, op [j], intValue[j]);
				} else if ("grade_num2" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num2, op [j], intValue[j]);
				} else if ("grade_num3" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num3, op [j], intValue[j]);
				} else if ("grade_num4" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num4, op [j], intValue[j]);
				} else if ("grade_num5" == colName) {
					isList = isList && IntJudge (dataList[i].grade_num5, op [j], intValue[j]);
				} else if ("base_up10" == colName) {
					isList = isList && IntJudge (dataList[i].base_up10, op [j], intValue[j]);
				} else if ("base_up11" == colName) {
					isList = isList && IntJudge (dataList[i].base_up11, op [j], intValue[j]);
				} else if ("base_up12" == colName) {
					isList = isList && IntJudge (dataList[i].base_up12, op [j], intValue[j]);
				} else if ("base_up13" == colName) {
					isList = isList && IntJudge (dataList[i].base_up13, op [j], intValue[j]);
				} else if ("base_up14" == colName) {
					isList = isList && IntJudge (dataList[i].base_up14, op [j], intValue[j]);
				} else if ("base_up15" == colName) {
					isList = isList && IntJudge (dataList[i].base_up15, op [j], intValue[j]);
				} else if ("base_up20" == colName) {
					isList = isList && IntJudge (dataList[i].base_up20, op [j], intValue[j]);
				} else if ("base_up21" == colName) {
					isList = isList && IntJudge (dataList[i].base_up21, op [j], intValue[j]);
				} else if ("base_up22" == colName) {
					isList = isList && IntJudge (dataList[i].base_up22, op [j], intValue[j]);
				} else if ("base_up23" == colName) {
					isList = isList && IntJudge (dataList[i].base_up23, op [j], intValue[j]);
				} else if ("base_up24" == colName) {
					isList = isList && IntJudge (dataList[i].base_up24, op [j], intValue[j]);
				} else if ("base_up25" == colName) {
					isList = isList && IntJudge (dataList[i].base_up25, op [j], intValue[j]);
				} else if ("base_up30" == colName) {
					isList = isList && IntJudge (dataList[i].base_up30, op [j], intValue[j]);
				} else if ("base_up31" == colName) {
					isList = isList && IntJudge (dataList[i].base_up31, op [j], intValue[j]);
				} else if ("base_up32" == colName) {
					isList = isList && IntJudge (dataList[i].base_up32, op [j], intValue[j]);
				} else if ("base_up33" == colName) {
					isList = isList && IntJudge (dataList[i].base_up33, op [j], intValue[j]);
				} else if ("base_up34" == colName) {
					isList = isList && IntJudge (dataList[i].base_up34, op [j], intValue[j]);
				} else if ("base_up35" == colName) {
					isList = isList && IntJudge (dataList[i].base_up35, op [j], intValue[j]);
				} else if ("base_up40" == colName) {
					isList = isList && IntJudge (dataList[i].base_up40, op [j], intValue[j]);
				} else if ("base_up41" == colName) {
					isList = isList && IntJudge (dataList[i].base_up41, op [j], intValue[j]);
				} else if ("base_up42" == colName) {
					isList = isList && IntJudge (dataList[i].base_up42, op [j], intValue[j]);
				} else if ("base_up43" == colName) {
					isList = isList && IntJudge (dataList[i].base_up43, op [j], intValue[j]);
				} else if ("base_up44" == colName) {
					isList = isList && IntJudge (dataList[i].base_up44, op [j], intValue[j]);
				} else if ("base_up45" == colName) {
					isList = isList && IntJudge (dataList[i].base_up45, op [j], intValue[j]);
				} else if ("base_up50" == colName) {
					isList = isList && IntJudge (dataList[i].base_up50, op [j], intValue[j]);
				} else if ("base_up51" == colName) {
					isList = isList && IntJudge (dataList[i].base_up51, op [j], intValue[j]);
				} else if ("base_up52" == colName) {
					isList = isList && IntJudge (dataList[i].base_up52, op [j], intValue[j]);
				} else if ("base_up53" == colName) {
					isList = isList && IntJudge (dataList[i].base_up53, op [j], intValue[j]);
				} else if ("base_up54" == colName) {
					isList = isList && IntJudge (dataList[i].base_up54, op [j], intValue[j]);
				} else if ("base_up55" == colName) {
					isList = isList && IntJudge (dataList[i].base_up55, op [j], intValue[j]);
				} else if ("hero_level_limit" == colName) {
					isList = isList && IntJudge (dataList[i].hero_level_limit, op [j], intValue[j]);
				}
				// Stops at the first failing condition for this row.
				if (!isList) {
					break;
				}
			}

			// Rows are appended in scan order, so an unordered result follows dataList order.
			if (isList) {
				list.Add (dataList [i]);
			}
		}

		return list;
	}

	/// <summary>
	/// Filters and orders. More than one order column sends the whole query to the database through
	/// SelectWhere, whose result also feeds new rows into the cache via readData. With one order
	/// column the in-memory filter result is sorted instead; orderItem and orderOp must then hold
	/// at least one entry each, and only the first entries are read.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		if (orderItem.Length > 1) {
			// This path does not depend on the cache being loaded, so it can return rows even
			// while dataList is empty.
			SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{ "*" }, col, op, value, orderItem, orderOp);
			return readData (reader);
		}

		List<card_grade_info_data> list = GetDataByQuery (col, op, value);
		// An empty cache yields null before any sorting.
		if (null == list) return null;
		string colName = orderItem [0];
		string sort = orderOp [0];
		// Resolves the order column to a public field of the record by exact name; an unknown name
		// gives null, and both comparers then return 1 for every pair so no column decides the
		// order.
		sortField = typeof(card_grade_info_data).GetField (colName);
		// Case-insensitive: "asc" or "Asc" sorts ascending, while any other text, including
		// "DESC", sorts descending.
		if ("ASC" == sort.ToUpper ()) {
			list.Sort (AscSort);
		} else {
			list.Sort (DescSort);
		}
		return list;
	}

	/// <summary>
	/// Applies 1-based paging to the unordered filter result: start is the position of the first
	/// row to return and count the most rows to return.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		return GetListByIndex (GetDataByQuery (col, op, value), start, count);
	}

	/// <summary>
	/// Same paging applied after ordering, so the page is taken from the sorted list; a null from
	/// the ordered query passes through as null.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		return GetListByIndex (GetDataByQuery (col, op, value, orderItem, orderOp), start, count);
	}

	/// <summary>
	/// Delegates to the three-array filter with col, op and value.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
	{
		return GetDataByQuery (col, op, value);
	}

	/// <summary>
	/// Delegates to the ordered overload with the same filter and order arrays.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
	{
		return GetDataByQuery (col, op, value, orderItem, orderOp);
	}

	/// <summary>
	/// Delegates to the paged overload with the same filter and paging values.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery (col, op, value, start, count);
	}

	/// <summary>
	/// Delegates to the ordered, paged overload with the same arguments.
	/// </summary>
	public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
	{
		return GetDataByQuery (col, op, value, orderItem, orderOp, start, count);
	}
	#endregion

	#region DataLoad

	/// <summary>
	/// Rebuilds the cache from the full table: clears both collections so rows from an earlier load
	/// or from readData don't remain, then adds every row to dataMap and dataList in read order and
	/// closes the database accessor.
	/// </summary>
	public static void LoadAllData()
	{
		// Clearing first matters because dataMap.Add below throws on any id already present.
		UnLoadAllData ();

		SqliteDataReader reader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName);

		// Same ordinal lookup as in readData; the two must list the same columns.
		int col_id = reader.GetOrdinal ("id");
		int col_limit_1 = reader.GetOrdinal ("limit_1");
		int col_limit_2 = reader.GetOrdinal ("limit_2");
		int col_limit_3 = reader.GetOrdinal ("limit_3");
		int col_limit_4 = reader.GetOrdinal ("limit_4");
		int col_limit_5 = reader.GetOrdinal ("limit_5");
		int col_army_limit1 = reader.GetOrdinal ("army_limit1");
		int col_army_limit2 = reader.GetOrdinal ("army_limit2");
		int col_army_limit3 = reader.GetOrdinal ("army_limit3");
		int col_army_limit4 = reader.GetOrdinal ("army_limit4");
		int col_army_limit5 = reader.GetOrdinal ("army_limit5");
		int col_grade_num1 = reader.GetOrdinal ("grade_num1");
		int col_grade_num2 = reader.GetOrdinal ("grade_num2");
		int col_grade_num3 = reader.GetOrdinal ("grade_num3");
		int col_grade_num4 = reader.GetOrdinal ("grade_num4");
		int col_grade_num5 = reader.GetOrdinal ("grade_num5");
		int col_base_up10 = reader.GetOrdinal ("base_up10");
		int col_base_up11 = reader.GetOrdinal ("base_up11");
		int col_base_up12 = reader.GetOrdinal ("base_up12");
		int col_base_up13 = reader.GetOrdinal ("base_up13");
		int col_base_up14 = reader.GetOrdinal ("base_up14");
		int col_base_up15 = reader.GetOrdinal ("base_up15");
		int col_base_up20 = reader.GetOrdinal ("base_up20");
		int col_base_up21 = reader.GetOrdinal ("base_up21");
		int col_base_up22 = reader.GetOrdinal ("base_up22");
		int col_base_up23 = reader.GetOrdinal ("base_up23");
		int col_base_up24 = reader.GetOrdinal ("base_up24");
		int col_base_up25 = reader.GetOrdinal ("base_up25");
		int col_base_up30 = reader.GetOrdinal ("base_up30");
		int col_base_up31 = reader.GetOrdinal ("base_up31");
		int col_base_up32 = reader.GetOrdinal ("base_up32");
		int col_base_up33 = reader.GetOrdinal ("base_up33");
		int col_base_up34 = reader.GetOrdinal ("base_up34");
		int col_base_up35 = reader.GetOrdinal ("base_up35");
		int col_base_up40 = reader.GetOrdinal ("base_up40");
		int col_base_up41 = reader.GetOrdinal ("base_up41");
		int col_base_up42 = reader.GetOrdinal ("base_up42");
		int col_base_up43 = reader.GetOrdinal ("base_up43");
		int col_base_up44 = reader.GetOrdinal ("base_up44");
		int col_base_up45 = reader.GetOrdinal ("base_up45");
		int col_base_up50 = reader.GetOrdinal ("base_up50");
		int col_base_up51 = reader.GetOrdinal ("base_up51");
		int col_base_up52 = reader.GetOrdinal ("base_up52");
		int col_base_up53 = reader.GetOrdinal ("base_up53");
		int col_base_up54 = reader.GetOrdinal ("base_up54");
		int col_base_up55 = reader.GetOrdinal ("base_up55");
		int col_hero_level_limit = reader.GetOrdinal ("hero_level_limit");
		while (reader.Read()) {
			int id = reader.GetInt32 (col_id);
			int limit_1 = reader.GetInt32 (col_limit_1);
			int limit_2 = reader.GetInt32 (col_limit_2);
			int limit_3 = reader.GetInt32 (col_limit_3);
			int limit_4 = reader.GetInt32 (col_limit_4);
			int limit_5 = reader.GetInt32 (col_limit_5);
			int army_limit1 = reader.GetInt32 (col_army_limit1);
			int army_limit2 = reader.GetInt32 (col_army_limit2);
			int army_limit3 = reader.GetInt32 (col_army_limit3);
			int army_limit4 = reader.GetInt32 (col_army_limit4);
			int army_limit5 = reader.GetInt32 (col_army_limit5);
			int grade_num1 = reader.GetInt32 (col_grade_num1);
			int grade_num2 = reader.GetInt32 (col_grade_num2);
			int grade_num3 = reader.GetInt32 (col_grade_num3);
			int grade_num4 = reader.GetInt32 (col_grade_num4);
			int grade_num5 = reader.GetInt32 (col_grade_num5);
			int base_up10 = reader.GetInt32 (col_base_up10);
			int base_up11 = reader.GetInt32 (col_base_up11);
			int base_up12 = reader.GetInt32 (col_base_up12);
			int base_up13 = reader.GetInt32 (col_base_up13);
			int base_up14 = reader.GetInt32 (col_base_up14);
			int base_up15 = reader.GetInt32 (col_base_up15);
			int base_up20 = reader.GetInt32 (col_base_up20);
			int base_up21 = reader.GetInt32 (col_base_up21);
			int base_up22 = reader.GetInt32 (col_base_up22);
			int base_up23 = reader.GetInt32 (col_base_up23);
			int base_up24 = reader.GetInt32 (col_base_up24);
			int base_up25 = reader.GetInt32 (col_base_up25);
			int base_up30 = reader.GetInt32 (col_base_up30);
			int base_up31 = reader.GetInt32 (col_base_up31);
			int base_up32 = reader.GetInt32 (col_base_up32);
			int base_up33 = reader.GetInt32 (col_base_up33);
			int base_up34 = reader.GetInt32 (col_base_up34);
			int base_up35 = reader.GetInt32 (col_base_up35);
			int base_up40 = reader.GetInt32 (col_base_up40);
			int base_up41 = reader.GetInt32 (col_base_up41);
			int base_up42 = reader.GetInt32 (col_base_up42);
			int base_up43 = reader.GetInt32 (col_base_up43);
			int base_up44 = reader.GetInt32 (col_base_up44);
			int base_up45 = reader.GetInt32 (col_base_up45);
			int base_up50 = reader.GetInt32 (col_base_up50);
			int base_up51 = reader.GetInt32 (col_base_up51);
			int base_up52 = reader.GetInt32 (col_base_up52);
			int base_up53 = reader.GetInt32 (col_base_up53);
			int base_up54 = reader.GetInt32 (col_base_up54);
			int base_up55 = reader.GetInt32 (col_base_up55);
			int hero_level_limit = reader.GetInt32 (col_hero_level_limit);

			card_grade_info_data data = new card_grade_info_data(id,limit_1,limit_2,limit_3,limit_4,limit_5,army_limit1,army_limit2,army_limit3,army_limit4,army_limit5,grade_num1,grade_num2,grade_num3,grade_num4,grade_num5,base_up10,base_up11,base_up12,base_up13,base_up14,base_up15,base_up20,base_up21,base_up22,base_up23,base_up24,base_up25,base_up30,base_up31,base_up32,base_up33,base_up34,base_up35,base_up40,base_up41,base_up42,base_up43,base_up44,base_up45,base_up50,base_up51,base_up52,base_up53,base_up54,base_up55,hero_level_limit);

			// Unlike readData there is no ContainsKey check: SortedList.Add throws
			// ArgumentException if two rows share an id, so ids must be unique in the table.
			dataMap.Add (id, data);
			// dataList keeps read order while dataMap keeps id order; both hold the same instance.
			dataList.Add (data);
		}
		DataBaseMgr.GetInstance ().staticDBA.Close ();
	}

	/// <summary>
	/// Empties both collections; afterward lookups return null and counts return 0 until the next
	/// LoadAllData.
	/// </summary>
	public static void UnLoadAllData()
	{
		dataMap.Clear ();
		dataList.Clear ();
	}

	/// <summary>
	/// Copies a slice of list starting at 1-based position star and holding up to count items,
	/// stopping early when the list runs out. Example: a 10-item list with star 9 and count 5
	/// starts at index 8 and returns the 9th and 10th items. A null list gives null, and a count of
	/// 0 or less gives an empty list.
	/// </summary>
	private static List<card_grade_info_data> GetListByIndex(List<card_grade_info_data> list, int star, int count)
	{
		if (null == list) {
			return null;
		}

		List<card_grade_info_data> retList = new List<card_grade_info_data> ();

		int num = 0;
		// Converts the 1-based start to a 0-based index.
		int index = star - 1;
		while (num < count) {
			// End of list reached before count items were taken, so the partial page is returned.
			if (list.Count <= index) {
				return retList;
			}
			retList.Add (list [index]);
			num++;
			index++;
		}

		return retList;
	}

	/// <summary>
	/// Ascending comparer for List.Sort over the field held in sortField. The value from one is
	/// converted to the field's type and compared with the boxed value from two through
	/// CompareTo(object); string, float and int fields are handled, and every field of the record
	/// is an int, so the int branch is the one taken.
	/// </summary>
	private static int AscSort(card_grade_info_data one, card_grade_info_data two)
	{
		// No field resolved: every comparison reports one as greater.
		if (null == sortField) {
			return 1;
		}

		object valueOne = sortField.GetValue (one);
		if (sortField.FieldType == typeof(string)) {
			return valueOne.ToString ().CompareTo (sortField.GetValue (two));
		} else if (sortField.FieldType == typeof(float)) {
			return Convert.ToSingle (valueOne).CompareTo (sortField.GetValue (two));
		} else if (sortField.FieldType == typeof(int)) {
			// Example: grade_num1 values 2 and 7 give 2.CompareTo(7), a negative number, so the
			// row with 2 sorts first.
			return Convert.ToInt32 (valueOne).CompareTo (sortField.GetValue (two));
		}

		// A field type other than the three handled reports 1.
		return 1;
	}

	/// <summary>
	/// Descending comparer: computes the same comparison as AscSort and flips its sign, keeping 0
	/// for equal values.
	/// </summary>
	private static int DescSort(card_grade_info_data one, card_grade_info_data two)
	{
		if (null == sortField) {
			return 1;
		}

		// Stays 0 for a field type outside the three handled, so such rows compare equal here,
		// unlike in AscSort.
		int value = 0;
		object valueOne = sortField.GetValue (one);
		if (sortField.FieldType == typeof(string)) {
			value = valueOne.ToString ().CompareTo (sortField.GetValue (two));
		} else if (sortField.FieldType == typeof(float)) {
			value = Convert.ToSingle (valueOne).CompareTo (sortField.GetValue (two));
		} else if (sortField.FieldType == typeof(int)) {
			value = Convert.ToInt32 (valueOne).CompareTo (sortField.GetValue (two));
		}

		// Example: values 2 and 7 give a negative comparison, returned as 1, so the row with 7
		// comes first.
		if (value > 0) {
			return -1;
		} else if (value < 0) {
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Tests value against parvalue for =, &gt;, &gt;=, &lt;, &lt;=, and for inequality written
	/// either as &lt;&gt; or !=. Any other operator text, including "==", yields false, so it
	/// excludes every row it is applied to. Example: value 4, op "&lt;", parvalue 5 gives true.
	/// </summary>
	private static bool IntJudge(int value, string op, int parvalue)
	{
		bool retValue = false;
		if ("=" == op) {
			retValue = (value == parvalue);
		} else if (">" == op) {
			retValue = (value > parvalue);
		} else if (">=" == op) {
			retValue = (value >= parvalue);
		} else if ("<" == op) {
			retValue = (value < parvalue);
		} else if ("<=" == op) {
			retValue = (value <= parvalue);
		} else if ("<>" == op || "!=" == op) {
			retValue = (value != parvalue);
		}

		return retValue;
	}

	/// <summary>
	/// Float counterpart of IntJudge with the same operator set. Equality holds only when the
	/// difference is below float.Epsilon, the smallest positive float, so it amounts to exact
	/// equality; &lt;&gt; and != hold when the difference exceeds it. Unknown operators return
	/// false.
	/// </summary>
	private static bool FloatJudge(float value, string op, float parvalue)
	{
		bool retValue = false;
		if ("=" == op) {
			retValue = (Math.Abs (value - parvalue) < float.Epsilon);
		} else if (">" == op) {
			retValue = (value > parvalue);
		} else if (">=" == op) {
			retValue = (value >= parvalue);
		} else if ("<" == op) {
			retValue = (value < parvalue);
		} else if ("<=" == op) {
			retValue = (value <= parvalue);
		} else if ("<>" == op || "!=" == op) {
			retValue = (Math.Abs (value - parvalue) > float.Epsilon);
		}

		return retValue;
	}

	/// <summary>
	/// Supports only equality and inequality (&lt;&gt; or !=) using the string == operator, which
	/// compares ordinally; ordering operators such as &gt; return false.
	/// </summary>
	private static bool StringJudge(string value, string op, string parvalue)
	{
		bool retValue = false;
		if ("=" == op) {
			retValue = (value == parvalue);
		} else if ("<>" == op || "!=" == op) {
			retValue = (value != parvalue);
		}

		return retValue;
	}

	#endregion
}
}
