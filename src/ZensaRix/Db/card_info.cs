/*
 * Holds the rows of the card_info SQLite table in memory and answers lookups and filtered queries
 * over that cache. LoadAllData empties the static dataMap and dataList, reads every row through
 * the shared staticDBA reader into card_info_data objects and closes the connection. GetDataById,
 * GetFirstDataByQuery and most GetDataByQuery overloads read only those two collections, so they
 * find nothing until LoadAllData has run. Filters are parallel col/op/value arrays that must all
 * hold for a row, each tested through IntJudge. Ordering by one field sorts the in-memory result
 * by reflection through the static sortField. Ordering by several fields goes back to the database
 * and merges rows not yet cached through readData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Util;
using Mono.Data.Sqlite;
using System.Reflection;
namespace ZensaRix.Db{
	/// <summary>
	/// Every member below is static, so all callers share one cache and one sortField. A card read
	/// here is the same object any other caller holds. Clearing or reloading affects everyone at
	/// once.
	/// </summary>
	public class card_info{
			/// <summary>
			/// One table row. All 83 columns are public int fields whose names match the column
			/// names exactly. GetOrdinal in both loaders, the string branches in both query filters
			/// and GetField in the single-field sort all rely on that match. Renaming a field
			/// therefore breaks querying or sorting by it without any compile error.
			/// </summary>
			public class card_info_data{
				//配置表数据key
																																	public int id;
																									/// <summary>
																									/// suits, number, name and description are ints like
																									/// every other column, so name and description hold
																									/// numbers, not text. The string branch of the
																									/// comparers is never taken for any field of this
																									/// class.
																									/// </summary>
																									public int suits;
																									public int number;
																									public int name;
																									public int description;
																									/// <summary>
																									/// property_up1 to property_up5 are five numbered
																									/// columns that, like every field here, can be
																									/// filtered and sorted by exact name.
																									/// </summary>
																									public int property_up1;
																									public int property_up2;
																									public int property_up3;
																									public int property_up4;
																									public int property_up5;
																									/// <summary>
																									/// split_num, soul_value and soul_gold are single
																									/// columns. Their place in the constructor parameter
																									/// list is fixed by the order used in both loaders.
																									/// </summary>
																									public int split_num;
																									public int soul_value;
																									public int soul_gold;
																									/// <summary>
																									/// The rune_grade fields come in five groups of six,
																									/// suffixes 10 to 15, 20 to 25 and so on up to 50 to
																									/// 55, giving 30 columns. Each has a branch in both
																									/// query filters and a GetOrdinal call in both
																									/// loaders, so a new column has to be added in all of
																									/// those places and in the constructor.
																									/// </summary>
																									public int rune_grade10;
																									public int rune_grade11;
																									public int rune_grade12;
																									public int rune_grade13;
																									public int rune_grade14;
																									public int rune_grade15;
																									public int rune_grade20;
																									public int rune_grade21;
																									public int rune_grade22;
																									public int rune_grade23;
																									public int rune_grade24;
																									public int rune_grade25;
																									public int rune_grade30;
																									public int rune_grade31;
																									public int rune_grade32;
																									public int rune_grade33;
																									public int rune_grade34;
																									public int rune_grade35;
																									public int rune_grade40;
																									public int rune_grade41;
																									public int rune_grade42;
																									public int rune_grade43;
																									public int rune_grade44;
																									public int rune_grade45;
																									public int rune_grade50;
																									public int rune_grade51;
																									public int rune_grade52;
																									public int rune_grade53;
																									public int rune_grade54;
																									public int rune_grade55;
																									/// <summary>
																									/// The gold_grade fields repeat the same five groups
																									/// of six suffixes as rune_grade, another 30 int
																									/// columns. Each is filtered through its own string
																									/// branch.
																									/// </summary>
																									public int gold_grade10;
																									public int gold_grade11;
																									public int gold_grade12;
																									public int gold_grade13;
																									public int gold_grade14;
																									public int gold_grade15;
																									public int gold_grade20;
																									public int gold_grade21;
																									public int gold_grade22;
																									public int gold_grade23;
																									public int gold_grade24;
																									public int gold_grade25;
																									public int gold_grade30;
																									public int gold_grade31;
																									public int gold_grade32;
																									public int gold_grade33;
																									public int gold_grade34;
																									public int gold_grade35;
																									public int gold_grade40;
																									public int gold_grade41;
																									public int gold_grade42;
																									public int gold_grade43;
																									public int gold_grade44;
																									public int gold_grade45;
																									public int gold_grade50;
																									public int gold_grade51;
																									public int gold_grade52;
																									public int gold_grade53;
																									public int gold_grade54;
																									public int gold_grade55;
																									/// <summary>
																									/// soul_star1 to soul_star5 and gold_star1 to
																									/// gold_star5 close the row. They are the last ten
																									/// constructor arguments in both loaders.
																									/// </summary>
																									public int soul_star1;
																									public int soul_star2;
																									public int soul_star3;
																									public int soul_star4;
																									public int soul_star5;
																									public int gold_star1;
																									public int gold_star2;
																									public int gold_star3;
																									public int gold_star4;
																									public int gold_star5;




                //构造函数
				public card_info_data(){}

				//完整数据参数
				public card_info_data(
																																							int id,																									int suits,																									int number,																									int name,																									int description,																									int property_up1,																									int property_up2,																									int property_up3,																									int property_up4,																									int property_up5,																									int split_num,																									int soul_value,																									int soul_gold,																									int rune_grade10,																									int rune_grade11,																									int rune_grade12,																									int rune_grade13,																									int rune_grade14,																									int rune_grade15,																									int rune_grade20,																									int rune_grade21,																									int rune_grade22,																									int rune_grade23,																									int rune_grade24,																									int rune_grade25,																									int rune_grade30,																									int rune_grade31,																									int rune_grade32,																									int rune_grade33,																									int rune_grade34,																									int rune_grade35,																									int rune_grade40,																									int rune_grade41,																									int rune_grade42,																									int rune_grade43,																									int rune_grade44,																									int rune_grade45,																									int rune_grade50,																									int rune_grade51,																									int rune_grade52,																									int rune_grade53,																									int rune_grade54,																									int rune_grade55,																									int gold_grade10,																									int gold_grade11,																									int gold_grade12,																									int gold_grade13,																									int gold_grade14,																									int gold_grade15,																									int gold_grade20,																									int gold_grade21,																									int gold_grade22,																									int gold_grade23,																									int gold_grade24,																									int gold_grade25,																									int gold_grade30,																									int gold_grade31,																									int gold_grade32,																									int gold_grade33,																									int gold_grade34,																									int gold_grade35,																									int gold_grade40,																									int gold_grade41,																									int gold_grade42,																									int gold_grade43,																									int gold_grade44,																									int gold_grade45,																									int gold_grade50,																									int gold_grade51,																									int gold_grade52,																									int gold_grade53,																									int gold_grade54,																									int gold_grade55,																									int soul_star1,																									int soul_star2,																									int soul_star3,																									int soul_star4,																									int soul_star5,																									int gold_star1,																									int gold_star2,																									int gold_star3,																									int gold_star4,																									int gold_star5											)
                {
													// Copies each argument into the field of the same
													// name. All 83 parameters are int, so an argument
													// passed in the wrong position still compiles and
													// silently lands in the wrong field. Both loaders
													// call this constructor with the column values in
													// declaration order, and any change must keep all
													// three lists aligned.
													this.id = id;																								this.suits = suits;																								this.number = number;																								this.name = name;																								this.description = description;																								this.property_up1 = property_up1;																								this.property_up2 = property_up2;																								this.property_up3 = property_up3;																								this.property_up4 = property_up4;																								this.property_up5 = property_up5;																								this.split_num = split_num;																								this.soul_value = soul_value;																								this.soul_gold = soul_gold;																								this.rune_grade10 = rune_grade10;																								this.rune_grade11 = rune_grade11;																								this.rune_grade12 = rune_grade12;																								this.rune_grade13 = rune_grade13;																								this.rune_grade14 = rune_grade14;																								this.rune_grade15 = rune_grade15;																								this.rune_grade20 = rune_grade20;																								this.rune_grade21 = rune_grade21;																								this.rune_grade22 = rune_grade22;																								this.rune_grade23 = rune_grade23;																								this.rune_grade24 = rune_grade24;																								this.rune_grade25 = rune_grade25;																								this.rune_grade30 = rune_grade30;																								this.rune_grade31 = rune_grade31;																								this.rune_grade32 = rune_grade32;																								this.rune_grade33 = rune_grade33;																								this.rune_grade34 = rune_grade34;																								this.rune_grade35 = rune_grade35;																								this.rune_grade40 = rune_grade40;																								this.rune_grade41 = rune_grade41;																								this.rune_grade42 = rune_grade42;																								this.rune_grade43 = rune_grade43;																								this.rune_grade44 = rune_grade44;																								this.rune_grade45 = rune_grade45;																								this.rune_grade50 = rune_grade50;																								this.rune_grade51 = rune_grade51;																								this.rune_grade52 = rune_grade52;																								this.rune_grade53 = rune_grade53;																								this.rune_grade54 = rune_grade54;																								this.rune_grade55 = rune_grade55;																								this.gold_grade10 = gold_grade10;																								this.gold_grade11 = gold_grade11;																								this.gold_grade12 = gold_grade12;																								this.gold_grade13 = gold_grade13;																								this.gold_grade14 = gold_grade14;																								this.gold_grade15 = gold_grade15;																								this.gold_grade20 = gold_grade20;																								this.gold_grade21 = gold_grade21;																								this.gold_grade22 = gold_grade22;																								this.gold_grade23 = gold_grade23;																								this.gold_grade24 = gold_grade24;																								this.gold_grade25 = gold_grade25;																								this.gold_grade30 = gold_grade30;																								this.gold_grade31 = gold_grade31;																								this.gold_grade32 = gold_grade32;																								this.gold_grade33 = gold_grade33;																								this.gold_grade34 = gold_grade34;																								this.gold_grade35 = gold_grade35;																								this.gold_grade40 = gold_grade40;																								this.gold_grade41 = gold_grade41;																								this.gold_grade42 = gold_grade42;																								this.gold_grade43 = gold_grade43;																								this.gold_grade44 = gold_grade44;																								this.gold_grade45 = gold_grade45;																								this.gold_grade50 = gold_grade50;																								this.gold_grade51 = gold_grade51;																								this.gold_grade52 = gold_grade52;																								this.gold_grade53 = gold_grade53;																								this.gold_grade54 = gold_grade54;																								this.gold_grade55 = gold_grade55;																								this.soul_star1 = soul_star1;																								this.soul_star2 = soul_star2;																								this.soul_star3 = soul_star3;																								this.soul_star4 = soul_star4;																								this.soul_star5 = soul_star5;																								this.gold_star1 = gold_star1;																								this.gold_star2 = gold_star2;																								this.gold_star3 = gold_star3;																								this.gold_star4 = gold_star4;																								this.gold_star5 = gold_star5;															}
			}

			
			//当前表格名称
			private const string tableName = "card_info";

			//所有元素,Map       按主键ID索引
			public static SortedList<int,card_info_data> dataMap=new SortedList<int, card_info_data>();
			//所有元素,List      连续空间,方便遍历
			public static List<card_info_data> dataList=new List<card_info_data>();

			//排序索引属性
			private static FieldInfo sortField;
			
			//得到元素个数
			public static int GetDataCount(){
				// Counts the whole cache. It is 0 before LoadAllData and after UnLoadAllData, and
				// it counts list entries, which can exceed the number of distinct ids only if
				// LoadAllData added a repeated id before throwing.
				return dataList.Count;
			}
			
			//按条件返回动态参数总长度
			//此参数根据条件过滤后返回根据条件过滤后获取的行数
			public static int GetDataCount(string[] col,string[] op,string[] value){
				// Runs the full in-memory filter only to count the matches, so the cost is a
				// complete scan of dataList plus building a throwaway result list.
				List<card_info_data> list = GetDataByQuery(col,op,value);
				if(null == list)
					return 0;

				// The filtered query returns null for an empty cache. That is mapped to 0 above
				// instead of being passed on, so this overload always returns a number.
				return list.Count;
			}

			//根据主键ID查找一个Data
			public static card_info_data GetDataById(int id){
				// Looks the id up in the sorted map. An absent id gives null instead of the
				// KeyNotFoundException the indexer would throw, so callers must check the result
				// before using it.
				if(!dataMap.ContainsKey(id))
					return null;
				// The returned object is the cached one. Changes to its fields are seen by every
				// later lookup and by any query that scans dataList.
				return dataMap[id];
			}
			
			//Db读取
			private static List<card_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader){
				// Turns a reader from an ordered SQL query into objects and merges rows not yet
				// cached into dataMap and dataList. The returned list follows the reader's row
				// order, which is the order the caller asked the database for.
				List<card_info_data> resultlist = new List<card_info_data>();
					// Column ordinals are resolved once before the loop, so each row is read by
					// index. GetOrdinal fails if the result set lacks any of these 83 names, so
					// the SELECT feeding this method must return every column.
					int idIndex = reader.GetOrdinal("id");
					int suitsIndex = reader.GetOrdinal("suits");
					int numberIndex = reader.GetOrdinal("number");
					int nameIndex = reader.GetOrdinal("name");
					int descriptionIndex = reader.GetOrdinal("description");
					int property_up1Index = reader.GetOrdinal("property_up1");
					int property_up2Index = reader.GetOrdinal("property_up2");
					int property_up3Index = reader.GetOrdinal("property_up3");
					int property_up4Index = reader.GetOrdinal("property_up4");
					int property_up5Index = reader.GetOrdinal("property_up5");
					int split_numIndex = reader.GetOrdinal("split_num");
					int soul_valueIndex = reader.GetOrdinal("soul_value");
					int soul_goldIndex = reader.GetOrdinal("soul_gold");
					int rune_grade10Index = reader.GetOrdinal("rune_grade10");
					int rune_grade11Index = reader.GetOrdinal("rune_grade11");
					int rune_grade12Index = reader.GetOrdinal("rune_grade12");
					int rune_grade13Index = reader.GetOrdinal("rune_grade13");
					int rune_grade14Index = reader.GetOrdinal("rune_grade14");
					int rune_grade15Index = reader.GetOrdinal("rune_grade15");
					int rune_grade20Index = reader.GetOrdinal("rune_grade20");
					int rune_grade21Index = reader.GetOrdinal("rune_grade21");
					int rune_grade22Index = reader.GetOrdinal("rune_grade22");
					int rune_grade23Index = reader.GetOrdinal("rune_grade23");
					int rune_grade24Index = reader.GetOrdinal("rune_grade24");
					int rune_grade25Index = reader.GetOrdinal("rune_grade25");
					int rune_grade30Index = reader.GetOrdinal("rune_grade30");
					int rune_grade31Index = reader.GetOrdinal("rune_grade31");
					int rune_grade32Index = reader.GetOrdinal("rune_grade32");
					int rune_grade33Index = reader.GetOrdinal("rune_grade33");
					int rune_grade34Index = reader.GetOrdinal("rune_grade34");
					int rune_grade35Index = reader.GetOrdinal("rune_grade35");
					int rune_grade40Index = reader.GetOrdinal("rune_grade40");
					int rune_grade41Index = reader.GetOrdinal("rune_grade41");
					int rune_grade42Index = reader.GetOrdinal("rune_grade42");
					int rune_grade43Index = reader.GetOrdinal("rune_grade43");
					int rune_grade44Index = reader.GetOrdinal("rune_grade44");
					int rune_grade45Index = reader.GetOrdinal("rune_grade45");
					int rune_grade50Index = reader.GetOrdinal("rune_grade50");
					int rune_grade51Index = reader.GetOrdinal("rune_grade51");
					int rune_grade52Index = reader.GetOrdinal("rune_grade52");
					int rune_grade53Index = reader.GetOrdinal("rune_grade53");
					int rune_grade54Index = reader.GetOrdinal("rune_grade54");
					int rune_grade55Index = reader.GetOrdinal("rune_grade55");
					int gold_grade10Index = reader.GetOrdinal("gold_grade10");
					int gold_grade11Index = reader.GetOrdinal("gold_grade11");
					int gold_grade12Index = reader.GetOrdinal("gold_grade12");
					int gold_grade13Index = reader.GetOrdinal("gold_grade13");
					int gold_grade14Index = reader.GetOrdinal("gold_grade14");
					int gold_grade15Index = reader.GetOrdinal("gold_grade15");
					int gold_grade20Index = reader.GetOrdinal("gold_grade20");
					int gold_grade21Index = reader.GetOrdinal("gold_grade21");
					int gold_grade22Index = reader.GetOrdinal("gold_grade22");
					int gold_grade23Index = reader.GetOrdinal("gold_grade23");
					int gold_grade24Index = reader.GetOrdinal("gold_grade24");
					int gold_grade25Index = reader.GetOrdinal("gold_grade25");
					int gold_grade30Index = reader.GetOrdinal("gold_grade30");
					int gold_grade31Index = reader.GetOrdinal("gold_grade31");
					int gold_grade32Index = reader.GetOrdinal("gold_grade32");
					int gold_grade33Index = reader.GetOrdinal("gold_grade33");
					int gold_grade34Index = reader.GetOrdinal("gold_grade34");
					int gold_grade35Index = reader.GetOrdinal("gold_grade35");
					int gold_grade40Index = reader.GetOrdinal("gold_grade40");
					int gold_grade41Index = reader.GetOrdinal("gold_grade41");
					int gold_grade42Index = reader.GetOrdinal("gold_grade42");
					int gold_grade43Index = reader.GetOrdinal("gold_grade43");
					int gold_grade44Index = reader.GetOrdinal("gold_grade44");
					int gold_grade45Index = reader.GetOrdinal("gold_grade45");
					int gold_grade50Index = reader.GetOrdinal("gold_grade50");
					int gold_grade51Index = reader.GetOrdinal("gold_grade51");
					int gold_grade52Index = reader.GetOrdinal("gold_grade52");
					int gold_grade53Index = reader.GetOrdinal("gold_grade53");
					int gold_grade54Index = reader.GetOrdinal("gold_grade54");
					int gold_grade55Index = reader.GetOrdinal("gold_grade55");
					int soul_star1Index = reader.GetOrdinal("soul_star1");
					int soul_star2Index = reader.GetOrdinal("soul_star2");
					int soul_star3Index = reader.GetOrdinal("soul_star3");
					int soul_star4Index = reader.GetOrdinal("soul_star4");
					int soul_star5Index = reader.GetOrdinal("soul_star5");
					int gold_star1Index = reader.GetOrdinal("gold_star1");
					int gold_star2Index = reader.GetOrdinal("gold_star2");
					int gold_star3Index = reader.GetOrdinal("gold_star3");
					int gold_star4Index = reader.GetOrdinal("gold_star4");
					int gold_star5Index = reader.GetOrdinal("gold_star5");

				// The loop ends when Read returns false. A reader with no rows leaves the cache
				// unchanged and produces an empty list.
				while(reader.Read()){
					// Every column is read with GetInt32, so each one must hold integer data. All
					// values of a row are read before the row object is built.
					int id = reader.GetInt32(idIndex);
					int suits = reader.GetInt32(suitsIndex);
					int number = reader.GetInt32(numberIndex);
					int name = reader.GetInt32(nameIndex);
					int description = reader.GetInt32(descriptionIndex);
					int property_up1 = reader.GetInt32(property_up1Index);
					int property_up2 = reader.GetInt32(property_up2Index);
					int property_up3 = reader.GetInt32(property_up3Index);
					int property_up4 = reader.GetInt32(property_up4Index);
					int property_up5 = reader.GetInt32(property_up5Index);
					int split_num = reader.GetInt32(split_numIndex);
					int soul_value = reader.GetInt32(soul_valueIndex);
					int soul_gold = reader.GetInt32(soul_goldIndex);
					int rune_grade10 = reader.GetInt32(rune_grade10Index);
					int rune_grade11 = reader.GetInt32(rune_grade11Index);
					int rune_grade12 = reader.GetInt32(rune_grade12Index);
					int rune_grade13 = reader.GetInt32(rune_grade13Index);
					int rune_grade14 = reader.GetInt32(rune_grade14Index);
					int rune_grade15 = reader.GetInt32(rune_grade15Index);
					int rune_grade20 = reader.GetInt32(rune_grade20Index);
					int rune_grade21 = reader.GetInt32(rune_grade21Index);
					int rune_grade22 = reader.GetInt32(rune_grade22Index);
					int rune_grade23 = reader.GetInt32(rune_grade23Index);
					int rune_grade24 = reader.GetInt32(rune_grade24Index);
					int rune_grade25 = reader.GetInt32(rune_grade25Index);
					int rune_grade30 = reader.GetInt32(rune_grade30Index);
					int rune_grade31 = reader.GetInt32(rune_grade31Index);
					int rune_grade32 = reader.GetInt32(rune_grade32Index);
					int rune_grade33 = reader.GetInt32(rune_grade33Index);
					int rune_grade34 = reader.GetInt32(rune_grade34Index);
					int rune_grade35 = reader.GetInt32(rune_grade35Index);
					int rune_grade40 = reader.GetInt32(rune_grade40Index);
					int rune_grade41 = reader.GetInt32(rune_grade41Index);
					int rune_grade42 = reader.GetInt32(rune_grade42Index);
					int rune_grade43 = reader.GetInt32(rune_grade43Index);
					int rune_grade44 = reader.GetInt32(rune_grade44Index);
					int rune_grade45 = reader.GetInt32(rune_grade45Index);
					int rune_grade50 = reader.GetInt32(rune_grade50Index);
					int rune_grade51 = reader.GetInt32(rune_grade51Index);
					int rune_grade52 = reader.GetInt32(rune_grade52Index);
					int rune_grade53 = reader.GetInt32(rune_grade53Index);
					int rune_grade54 = reader.GetInt32(rune_grade54Index);
					int rune_grade55 = reader.GetInt32(rune_grade55Index);
					int gold_grade10 = reader.GetInt32(gold_grade10Index);
					int gold_grade11 = reader.GetInt32(gold_grade11Index);
					int gold_grade12 = reader.GetInt32(gold_grade12Index);
					int gold_grade13 = reader.GetInt32(gold_grade13Index);
					int gold_grade14 = reader.GetInt32(gold_grade14Index);
					int gold_grade15 = reader.GetInt32(gold_grade15Index);
					int gold_grade20 = reader.GetInt32(gold_grade20Index);
					int gold_grade21 = reader.GetInt32(gold_grade21Index);
					int gold_grade22 = reader.GetInt32(gold_grade22Index);
					int gold_grade23 = reader.GetInt32(gold_grade23Index);
					int gold_grade24 = reader.GetInt32(gold_grade24Index);
					int gold_grade25 = reader.GetInt32(gold_grade25Index);
					int gold_grade30 = reader.GetInt32(gold_grade30Index);
					int gold_grade31 = reader.GetInt32(gold_grade31Index);
					int gold_grade32 = reader.GetInt32(gold_grade32Index);
					int gold_grade33 = reader.GetInt32(gold_grade33Index);
					int gold_grade34 = reader.GetInt32(gold_grade34Index);
					int gold_grade35 = reader.GetInt32(gold_grade35Index);
					int gold_grade40 = reader.GetInt32(gold_grade40Index);
					int gold_grade41 = reader.GetInt32(gold_grade41Index);
					int gold_grade42 = reader.GetInt32(gold_grade42Index);
					int gold_grade43 = reader.GetInt32(gold_grade43Index);
					int gold_grade44 = reader.GetInt32(gold_grade44Index);
					int gold_grade45 = reader.GetInt32(gold_grade45Index);
					int gold_grade50 = reader.GetInt32(gold_grade50Index);
					int gold_grade51 = reader.GetInt32(gold_grade51Index);
					int gold_grade52 = reader.GetInt32(gold_grade52Index);
					int gold_grade53 = reader.GetInt32(gold_grade53Index);
					int gold_grade54 = reader.GetInt32(gold_grade54Index);
					int gold_grade55 = reader.GetInt32(gold_grade55Index);
					int soul_star1 = reader.GetInt32(soul_star1Index);
					int soul_star2 = reader.GetInt32(soul_star2Index);
					int soul_star3 = reader.GetInt32(soul_star3Index);
					int soul_star4 = reader.GetInt32(soul_star4Index);
					int soul_star5 = reader.GetInt32(soul_star5Index);
					int gold_star1 = reader.GetInt32(gold_star1Index);
					int gold_star2 = reader.GetInt32(gold_star2Index);
					int gold_star3 = reader.GetInt32(gold_star3Index);
					int gold_star4 = reader.GetInt32(gold_star4Index);
					int gold_star5 = reader.GetInt32(gold_star5Index);
					// A row whose id is already cached does not replace the cached object. The map
					// keeps its first object, and the list check below tests that cached object;
					// card_info_data does not override Equals, so Contains compares references.
					// Example: if id 7 came from LoadAllData, a fresh row 7 here leaves dataMap[7]
					// and dataList as they were, while a new id 9 is added to both.
					card_info_data data=new card_info_data(id,suits,number,name,description,property_up1,property_up2,property_up3,property_up4,property_up5,split_num,soul_value,soul_gold,rune_grade10,rune_grade11,rune_grade12,rune_grade13,rune_grade14,rune_grade15,rune_grade20,rune_grade21,rune_grade22,rune_grade23,rune_grade24,rune_grade25,rune_grade30,rune_grade31,rune_grade32,rune_grade33,rune_grade34,rune_grade35,rune_grade40,rune_grade41,rune_grade42,rune_grade43,rune_grade44,rune_grade45,rune_grade50,rune_grade51,rune_grade52,rune_grade53,rune_grade54,rune_grade55,gold_grade10,gold_grade11,gold_grade12,gold_grade13,gold_grade14,gold_grade15,gold_grade20,gold_grade21,gold_grade22,gold_grade23,gold_grade24,gold_grade25,gold_grade30,gold_grade31,gold_grade32,gold_grade33,gold_grade34,gold_grade35,gold_grade40,gold_grade41,gold_grade42,gold_grade43,gold_grade44,gold_grade45,gold_grade50,gold_grade51,gold_grade52,gold_grade53,gold_grade54,gold_grade55,soul_star1,soul_star2,soul_star3,soul_star4,soul_star5,gold_star1,gold_star2,gold_star3,gold_star4,gold_star5);
					//判断重复
					if(!dataMap.ContainsKey(id))
						dataMap.Add(id,data);
					//判断重复
					if(!dataList.Contains(dataMap[id]))
						dataList.Add(dataMap[id]);
					// The result receives the freshly built object even when the cache kept an
					// older one for the same id. The objects returned here can therefore differ
					// from those GetDataById returns, and repeated ids in the result set all
					// appear in this list.
					resultlist.Add(data);
				}
				// Closes the shared staticDBA connection once the last row has been read, the same
				// closing step LoadAllData takes after its own read.
				DataBaseMgr.GetInstance().staticDBA.Close();
				// The list is returned after the close, so it holds plain objects with no tie to
				// the reader.
				return resultlist;
			}
			
			//!EX 按条件只返回一个元素
			public static card_info_data GetFirstDataByQuery(string[] col,string[] op,string[] value){
				// Reads only the cache and never the database. It returns null both when nothing
				// is loaded and when no row matches every condition.
				if(null == dataList || 0 >= dataList.Count)
					return null;
				
				// Each value is parsed up front, once per query and not once per row. value, op
				// and col are indexed with the same j, so op and value must be at least as long as
				// col.
				float[] parvalue = new float[value.Length];
				int[] parIntvalue = new int[value.Length];
				for(int i =0,max=value.Length;i<max;i++){
					float.TryParse(value[i],out parvalue[i]);
					// TryParse leaves 0 in the slot when the text is not an int. Example: "abc" or
					// "1.5" is compared as 0, so "number = 1.5" matches cards whose number is 0.
					int.TryParse(value[i],out parIntvalue[i]);
				}
				
				bool res = true;
				// Rows are tested in dataList order: the read order from LoadAllData, then any
				// rows appended by readData. "First" therefore means first in that order, not
				// lowest id.
				for(int i=0,max=dataList.Count;i<max;i++){
					// res is reset for each row so a failure on the previous card does not carry
					// over.
					res = true;
					// All conditions must hold, and the first failing one ends the inner loop. An
					// empty col array matches the first row. Example: col {"suits","number"}, op
					// {"=",">="}, value {"2","5"} returns the first card with suits 2 and number
					// at least 5.
					for(int j=0;j<col.Length;j++){
						string oneCol = col[j];
					
							// The column name must equal a field name exactly, case included. A
							// name that matches no branch leaves res unchanged, so that condition
							// is skipped instead of failing the row.
							if("id" == oneCol){
								// Each branch passes the field of the current row, the operator
								// text and the pre-parsed int. The && keeps an earlier false and
								// does not call IntJudge again once res is false.
								res = res && IntJudge(dataList[i].id ,op[j],parIntvalue[j]);
							}else if("suits" == oneCol){
								res = res && IntJudge(dataList[i].suits ,op[j],parIntvalue[j]);
							}else if("number" == oneCol){
								res = res && IntJudge(dataList[i].number ,op[j],parIntvalue[j]);
							}else if("name" == oneCol){
								res = res && IntJudge(dataList[i].name ,op[j],parIntvalue[j]);
							}else if("description" == oneCol){
								res = res && IntJudge(dataList[i].description ,op[j],parIntvalue[j]);
							}else if("property_up1" == oneCol){
								res = res && IntJudge(dataList[i].property_up1 ,op[j],parIntvalue[j]);
							}else if("property_up2" == oneCol){
								res = res && IntJudge(dataList[i].property_up2 ,op[j],parIntvalue[j]);
							}else if("property_up3" == oneCol){
								res = res && IntJudge(dataList[i].property_up3 ,op[j],parIntvalue[j]);
							}else if("property_up4" == oneCol){
								res = res && IntJudge(dataList[i].property_up4 ,op[j],parIntvalue[j]);
							}else if("property_up5" == oneCol){
								res = res && IntJudge(dataList[i].property_up5 ,op[j],parIntvalue[j]);
							}else if("split_num" == oneCol){
								res = res && IntJudge(dataList[i].split_num ,op[j],parIntvalue[j]);
							}else if("soul_value" == oneCol){
								res = res && IntJudge(dataList[i].soul_value ,op[j],parIntvalue[j]);
							}else if("soul_gold" == oneCol){
								res = res && IntJudge(dataList[i].soul_gold ,op[j],parIntvalue[j]);
							}else if("rune_grade10" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade10 ,op[j],parIntvalue[j]);
							}else if("rune_grade11" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade11 ,op[j],parIntvalue[j]);
							}else if("rune_grade12" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade12 ,op[j],parIntvalue[j]);
							}else if("rune_grade13" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade13 ,op[j],parIntvalue[j]);
							}else if("rune_grade14" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade14 ,op[j],parIntvalue[j]);
							}else if("rune_grade15" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade15 ,op[j],parIntvalue[j]);
							}else if("rune_grade20" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade20 ,op[j],parIntvalue[j]);
							}else if("rune_grade21" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade21 ,op[j],parIntvalue[j]);
							}else if("rune_grade22" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade22 ,op[j],parIntvalue[j]);
							}else if("rune_grade23" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade23 ,op[j],parIntvalue[j]);
							}else if("rune_grade24" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade24 ,op[j],parIntvalue[j]);
							}else if("rune_grade25" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade25 ,op[j],parIntvalue[j]);
							}else if("rune_grade30" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade30 ,op[j],parIntvalue[j]);
							}else if("rune_grade31" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade31 ,op[j],parIntvalue[j]);
							}else if("rune_grade32" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade32 ,op[j],parIntvalue[j]);
							}else if("rune_grade33" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade33 ,op[j],parIntvalue[j]);
							}else if("rune_grade34" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade34 ,op[j],parIntvalue[j]);
							}else if("rune_grade35" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade35 ,op[j],parIntvalue[j]);
							}else if("rune_grade40" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade40 ,op[j],parIntvalue[j]);
							}else if("rune_grade41" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade41 ,op[j],parIntvalue[j]);
							}else if("rune_grade42" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade42 ,op[j],parIntvalue[j]);
							}else if("rune_grade43" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade43 ,op[j],parIntvalue[j]);
							}else if("rune_grade44" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade44 ,op[j],parIntvalue[j]);
							}else if("rune_grade45" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade45 ,op[j],parIntvalue[j]);
							}else if("rune_grade50" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade50 ,op[j],parIntvalue[j]);
							}else if("rune_grade51" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade51 ,op[j],parIntvalue[j]);
							}else if("rune_grade52" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade52 ,op[j],parIntvalue[j]);
							}else if("rune_grade53" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade53 ,op[j],parIntvalue[j]);
							}else if("rune_grade54" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade54 ,op[j],parIntvalue[j]);
							}else if("rune_grade55" == oneCol){
								res = res && IntJudge(dataList[i].rune_grade55 ,op[j],parIntvalue[j]);
							}else if("gold_grade10" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade10 ,op[j],parIntvalue[j]);
							}else if("gold_grade11" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade11 ,op[j],parIntvalue[j]);
							}else if("gold_grade12" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade12 ,op[j],parIntvalue[j]);
							}else if("gold_grade13" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade13 ,op[j],parIntvalue[j]);
							}else if("gold_grade14" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade14 ,op[j],parIntvalue[j]);
							}else if("gold_grade15" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade15 ,op[j],parIntvalue[j]);
							}else if("gold_grade20" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade20 ,op[j],parIntvalue[j]);
							}else if("gold_grade21" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade21 ,op[j],parIntvalue[j]);
							}else if("gold_grade22" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade22 ,op[j],parIntvalue[j]);
							}else if("gold_grade23" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade23 ,op[j],parIntvalue[j]);
							}else if("gold_grade24" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade24 ,op[j],parIntvalue[j]);
							}else if("gold_grade25" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade25 ,op[j],parIntvalue[j]);
							}else if("gold_grade30" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade30 ,op[j],parIntvalue[j]);
							}else if("gold_grade31" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade31 ,op[j],parIntvalue[j]);
							}else if("gold_grade32" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade32 ,op[j],parIntvalue[j]);
							}else if("gold_grade33" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade33 ,op[j],parIntvalue[j]);
							}else if("gold_grade34" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade34 ,op[j],parIntvalue[j]);
							}else if("gold_grade35" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade35 ,op[j],parIntvalue[j]);
							}else if("gold_grade40" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade40 ,op[j],parIntvalue[j]);
							}else if("gold_grade41" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade41 ,op[j],parIntvalue[j]);
							}else if("gold_grade42" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade42 ,op[j],parIntvalue[j]);
							}else if("gold_grade43" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade43 ,op[j],parIntvalue[j]);
							}else if("gold_grade44" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade44 ,op[j],parIntvalue[j]);
							}else if("gold_grade45" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade45 ,op[j],parIntvalue[j]);
							}else if("gold_grade50" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade50 ,op[j],parIntvalue[j]);
							}else if("gold_grade51" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade51 ,op[j],parIntvalue[j]);
							}else if("gold_grade52" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade52 ,op[j],parIntvalue[j]);
							}else if("gold_grade53" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade53 ,op[j],parIntvalue[j]);
							}else if("gold_grade54" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade54 ,op[j],parIntvalue[j]);
							}else if("gold_grade55" == oneCol){
								res = res && IntJudge(dataList[i].gold_grade55 ,op[j],parIntvalue[j]);
							}else if("soul_star1" == oneCol){
								res = res && IntJudge(dataList[i].soul_star1 ,op[j],parIntvalue[j]);
							}else if("soul_star2" == oneCol){
								res = res && IntJudge(dataList[i].soul_star2 ,op[j],parIntvalue[j]);
							}else if("soul_star3" == oneCol){
								res = res && IntJudge(dataList[i].soul_star3 ,op[j],parIntvalue[j]);
							}else if("soul_star4" == oneCol){
								res = res && IntJudge(dataList[i].soul_star4 ,op[j],parIntvalue[j]);
							}else if("soul_star5" == oneCol){
								res = res && IntJudge(dataList[i].soul_star5 ,op[j],parIntvalue[j]);
							}else if("gold_star1" == oneCol){
								res = res && IntJudge(dataList[i].gold_star1 ,op[j],parIntvalue[j]);
							}else if("gold_star2" == oneCol){
								res = res && IntJudge(dataList[i].gold_star2 ,op[j],parIntvalue[j]);
							}else if("gold_star3" == oneCol){
								res = res && IntJudge(dataList[i].gold_star3 ,op[j],parIntvalue[j]);
							}else if("gold_star4" == oneCol){
								res = res && IntJudge(dataList[i].gold_star4 ,op[j],parIntvalue[j]);
							}else if("gold_star5" == oneCol){
								res = res && IntJudge(dataList[i].gold_star5 ,op[j],parIntvalue[j]);
							}

					
					
						// Stops testing further conditions once one fails, since res cannot become
						// true again for this row.
						if(!res)
							break;
					}
					
					// Returns the cached object itself, not a copy, so edits made by the caller
					// change the cache.
					if(res)
						return dataList[i];
				}
				// Reached only when the cache is non-empty and no row satisfies every condition.
				return null;
			}
			
			//按条件返回所有元素
			//按条件查询不会修改本地缓存
			//如果该条件下原来没数据,返回NULL;
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value){
				// An empty cache gives null, while a loaded cache with no matches gives an empty
				// list. GetDataCount, GetListByIndex and the sorting overload all treat null as
				// "nothing loaded".
				if(null == dataList || 0 >= dataList.Count)
					return null;
				
				float[] parvalue = new float[value.Length];
				// The same up-front parse as the single-result query: text that is not an int
				// compares as 0, and op and value must cover every index of col.
				int[] parIntvalue = new int[value.Length];
				for(int i =0,max=value.Length;i<max;i++){
					float.TryParse(value[i],out parvalue[i]);
					int.TryParse(value[i],out parIntvalue[i]);
				}
				
				// A new list of references to the cached objects. Sorting or paging it leaves
				// dataList's order alone, but editing an element edits the cache.
				List<card_info_data> resList = new List<card_info_data>();
				bool res = true;

				// A full scan of the cache for every call, with no index use even when the only
				// condition is on id. GetDataById is the direct lookup for that case.
				for(int i=0,max=dataList.Count;i<max;i++){
					res = true;
					// The same rule as the single-result query: every listed condition must hold,
					// unknown column names are skipped, and an empty col array copies the whole
					// cache into the result in dataList order.
					for(int j=0;j<col.Length;j++){
						string oneCol = col[j];

						// Branches are tried in field declaration order, so columns later in the
						// list cost more string comparisons per condition.
						if("id" == oneCol){
							res = res && IntJudge(dataList[i].id ,op[j],parIntvalue[j]);
						}else if("suits" == oneCol){
							res = res && IntJudge(dataList[i].suits ,op[j],parIntvalue[j]);
						}else if("number" == oneCol){
							res = res && IntJudge(dataList[i].number ,op[j],parIntvalue[j]);
						}else if("name" == oneCol){
							res = res && IntJudge(dataList[i].name ,op[j],parIntvalue[j]);
						}else if("description" == oneCol){
							res = res && IntJudge(dataList[i].description ,op[j],parIntvalue[j]);
						}else if("property_up1" == oneCol){
							res = res && IntJudge(dataList[i].property_up1 ,op[j],parIntvalue[j]);
						}else if("property_up2" == oneCol){
							res = res && IntJudge(dataList[i].property_up2 ,op[j],parIntvalue[j]);
						}else if("property_up3" == oneCol){
							res = res && IntJudge(dataList[i].property_up3 ,op[j],parIntvalue[j]);
						}else if("property_up4" == oneCol){
							res = res && IntJudge(dataList[i].property_up4 ,op[j],parIntvalue[j]);
						}else if("property_up5" == oneCol){
							res = res && IntJudge(dataList[i].property_up5 ,op[j],parIntvalue[j]);
						}else if("split_num" == oneCol){
							res = res && IntJudge(dataList[i].split_num ,op[j],parIntvalue[j]);
						}else if("soul_value" == oneCol){
							res = res && IntJudge(dataList[i].soul_value ,op[j],parIntvalue[j]);
						}else if("soul_gold" == oneCol){
							res = res && IntJudge(dataList[i].soul_gold ,op[j],parIntvalue[j]);
						}else if("rune_grade10" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade10 ,op[j],parIntvalue[j]);
						}else if("rune_grade11" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade11 ,op[j],parIntvalue[j]);
						}else if("rune_grade12" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade12 ,op[j],parIntvalue[j]);
						}else if("rune_grade13" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade13 ,op[j],parIntvalue[j]);
						}else if("rune_grade14" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade14 ,op[j],parIntvalue[j]);
						}else if("rune_grade15" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade15 ,op[j],parIntvalue[j]);
						}else if("rune_grade20" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade20 ,op[j],parIntvalue[j]);
						}else if("rune_grade21" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade21 ,op[j],parIntvalue[j]);
						}else if("rune_grade22" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade22 ,op[j],parIntvalue[j]);
						}else if("rune_grade23" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade23 ,op[j],parIntvalue[j]);
						}else if("rune_grade24" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade24 ,op[j],parIntvalue[j]);
						}else if("rune_grade25" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade25 ,op[j],parIntvalue[j]);
						}else if("rune_grade30" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade30 ,op[j],parIntvalue[j]);
						}else if("rune_grade31" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade31 ,op[j],parIntvalue[j]);
						}else if("rune_grade32" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade32 ,op[j],parIntvalue[j]);
						}else if("rune_grade33" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade33 ,op[j],parIntvalue[j]);
						}else if("rune_grade34" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade34 ,op[j],parIntvalue[j]);
						}else if("rune_grade35" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade35 ,op[j],parIntvalue[j]);
						}else if("rune_grade40" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade40 ,op[j],parIntvalue[j]);
						}else if("rune_grade41" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade41 ,op[j],parIntvalue[j]);
						}else if("rune_grade42" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade42 ,op[j],parIntvalue[j]);
						}else if("rune_grade43" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade43 ,op[j],parIntvalue[j]);
						}else if("rune_grade44" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade44 ,op[j],parIntvalue[j]);
						}else if("rune_grade45" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade45 ,op[j],parIntvalue[j]);
						}else if("rune_grade50" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade50 ,op[j],parIntvalue[j]);
						}else if("rune_grade51" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade51 ,op[j],parIntvalue[j]);
						}else if("rune_grade52" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade52 ,op[j],parIntvalue[j]);
						}else if("rune_grade53" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade53 ,op[j],parIntvalue[j]);
						}else if("rune_grade54" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade54 ,op[j],parIntvalue[j]);
						}else if("rune_grade55" == oneCol){
							res = res && IntJudge(dataList[i].rune_grade55 ,op[j],parIntvalue[j]);
						}else if("gold_grade10" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade10 ,op[j],parIntvalue[j]);
						}else if("gold_grade11" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade11 ,op[j],parIntvalue[j]);
						}else if("gold_grade12" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade12 ,op[j],parIntvalue[j]);
						}else if("gold_grade13" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade13 ,op[j],parIntvalue[j]);
						}else if("gold_grade14" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade14 ,op[j],parIntvalue[j]);
						}else if("gold_grade15" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade15 ,op[j],parIntvalue[j]);
						}else if("gold_grade20" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade20 ,op[j],parIntvalue[j]);
						}else if("gold_grade21" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade21 ,op[j],parIntvalue[j]);
						}else if("gold_grade22" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade22 ,op[j],parIntvalue[j]);
						}else if("gold_grade23" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade23 ,op[j],parIntvalue[j]);
						}else if("gold_grade24" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade24 ,op[j],parIntvalue[j]);
						}else if("gold_grade25" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade25 ,op[j],parIntvalue[j]);
						}else if("gold_grade30" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade30 ,op[j],parIntvalue[j]);
						}else if("gold_grade31" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade31 ,op[j],parIntvalue[j]);
						}else if("gold_grade32" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade32 ,op[j],parIntvalue[j]);
						}else if("gold_grade33" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade33 ,op[j],parIntvalue[j]);
						}else if("gold_grade34" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade34 ,op[j],parIntvalue[j]);
						}else if("gold_grade35" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade35 ,op[j],parIntvalue[j]);
						}else if("gold_grade40" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade40 ,op[j],parIntvalue[j]);
						}else if("gold_grade41" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade41 ,op[j],parIntvalue[j]);
						}else if("gold_grade42" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade42 ,op[j],parIntvalue[j]);
						}else if("gold_grade43" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade43 ,op[j],parIntvalue[j]);
						}else if("gold_grade44" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade44 ,op[j],parIntvalue[j]);
						}else if("gold_grade45" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade45 ,op[j],parIntvalue[j]);
						}else if("gold_grade50" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade50 ,op[j],parIntvalue[j]);
						}else if("gold_grade51" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade51 ,op[j],parIntvalue[j]);
						}else if("gold_grade52" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade52 ,op[j],parIntvalue[j]);
						}else if("gold_grade53" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade53 ,op[j],parIntvalue[j]);
						}else if("gold_grade54" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade54 ,op[j],parIntvalue[j]);
						}else if("gold_grade55" == oneCol){
							res = res && IntJudge(dataList[i].gold_grade55 ,op[j],parIntvalue[j]);
						}else if("soul_star1" == oneCol){
							res = res && IntJudge(dataList[i].soul_star1 ,op[j],parIntvalue[j]);
						}else if("soul_star2" == oneCol){
							res = res && IntJudge(dataList[i].soul_star2 ,op[j],parIntvalue[j]);
						}else if("soul_star3" == oneCol){
							res = res && IntJudge(dataList[i].soul_star3 ,op[j],parIntvalue[j]);
						}else if("soul_star4" == oneCol){
							res = res && IntJudge(dataList[i].soul_star4 ,op[j],parIntvalue[j]);
						}else if("soul_star5" == oneCol){
							res = res && IntJudge(dataList[i].soul_star5 ,op[j],parIntvalue[j]);
						}else if("gold_star1" == oneCol){
							res = res && IntJudge(dataList[i].gold_star1 ,op[j],parIntvalue[j]);
						}else if("gold_star2" == oneCol){
							res = res && IntJudge(dataList[i].gold_star2 ,op[j],parIntvalue[j]);
						}else if("gold_star3" == oneCol){
							res = res && IntJudge(dataList[i].gold_star3 ,op[j],parIntvalue[j]);
						}else if("gold_star4" == oneCol){
							res = res && IntJudge(dataList[i].gold_star4 ,op[j],parIntvalue[j]);
						}else if("gold_star5" == oneCol){
							res = res && IntJudge(dataList[i].gold_star5 ,op[j],parIntvalue[j]);
						}

						// Leaves the condition loop at the first failure. Later conditions are not
						// checked, and the row stays out of the result.
						if(!res)
							break;
					}
					
					// A row is added only when every condition held, and it is added in scan
					// order, so the unsorted result keeps dataList order.
					if(res)
						resList.Add(dataList[i]);
				}
				// An empty list here means the cache had data but no row matched, which differs
				// from the null returned for an empty cache.
				return resList;
			}
			
			// 按条件返回所有元素并排序
			// 如果该条件下原来没数据,返回NULL;
			// 按上面GetList返回结果集排序
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp){
				// With more than one order column, SelectWhere runs the filter and the multi-key
				// ordering in SQLite, and readData builds the objects. With one order column, the
				// in-memory filter result is sorted by reflection, and the database is not
				// touched.
				if(orderItem.Length>1){//根据多个字段排序
					SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(
						 tableName,new string[]{"*"}
						,col,op,value
						,orderItem,orderOp
					);
					// This path reads the database even when the cache is loaded. It returns the
					// newly built objects in database order and adds only ids not already cached.
					return readData(reader);
				}else{//根据一个字段排序
					// A null here means the cache is empty. It is passed on before any sort key is
					// looked up.
					List<card_info_data> list = GetDataByQuery(col,op,value);
					if(null == list)
						return null;
					// Only the first entry of each order array is used on this path; extra entries
					// never reach here because of the length check above.
					string parOrderItem = orderItem[0];
					string parOrderOp = orderOp[0];
					// The sort key is looked up by name into the static sortField that AscSort and
					// DescSort read, so it must be set before Sort runs. A name matching no public
					// field gives null, and the comparers then return 1 for every pair without
					// reading any field.
					sortField = typeof(card_info_data).GetField(parOrderItem);
					// The direction test ignores case, so "asc" and "Asc" sort ascending. Any
					// other text, including "DESC" and an empty string, sorts descending. Example:
					// orderItem {"number"}, orderOp {"asc"} returns the filtered cards from
					// smallest number up.
					if("ASC"==parOrderOp.ToUpper()){
						// List.Sort is not stable, so cards with equal key values may come back in
						// a different relative order than in dataList.
						list.Sort(AscSort);
					}else{
						list.Sort(DescSort);
					}
					
					// The sorted list is the one built by the filter, so sorting it never reorders
					// dataList.
					return list;
				}
			}

			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count){
				// Filters first, then takes a window through GetListByIndex, whose start position
				// is 1-based. Example: start 1 and count 10 return the first ten matches in
				// dataList order.
				return GetListByIndex(GetDataByQuery(col,op,value),start,count);
			}
			
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count){
				// Sorts before taking the window, so paging applies to the ordered list. Example:
				// start 11 and count 10 give sorted positions 11 to 20, or fewer if the list is
				// shorter.
				return GetListByIndex(GetDataByQuery(col,op,value,orderItem,orderOp),start,count);
			}
			
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,Dictionary<string,string> items){
				// Forwards to the plain filter and returns its result unchanged, including null
				// for an empty cache.
				return GetDataByQuery(col,op,value);
			}
			
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,Dictionary<string,string> items){
				// Forwards to the ordered overload, so the choice between SQL ordering and
				// in-memory sorting is made there from the length of orderItem.
				return GetDataByQuery(col,op,value,orderItem,orderOp);
			}
			
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count,Dictionary<string,string> items){
				// Forwards to the unordered paging overload with the same 1-based start.
				return GetDataByQuery(col,op,value,start,count);
			}
			
			public static List<card_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count,Dictionary<string,string> items){
				// Forwards to the ordered paging overload, so the result is sorted first and then
				// windowed.
				return GetDataByQuery(col,op,value,orderItem,orderOp,start,count);
			} 
			
			//加载所有Dababase数据
			public static void LoadAllData(){
				//清空所有数据
				UnLoadAllData();
				
				// The cache is emptied just before this, so the load replaces the cache instead of
				// merging into it. Objects that callers took earlier stay valid but are no longer
				// in dataMap or dataList.
				Mono.Data.Sqlite.SqliteDataReader reader =  DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
					// Ordinals are resolved once before any row is read, as in readData.
					// ReadFullTable's result must contain all 83 columns for these calls to
					// succeed.
					int idIndex = reader.GetOrdinal("id");
					int suitsIndex = reader.GetOrdinal("suits");
					int numberIndex = reader.GetOrdinal("number");
					int nameIndex = reader.GetOrdinal("name");
					int descriptionIndex = reader.GetOrdinal("description");
					int property_up1Index = reader.GetOrdinal("property_up1");
					int property_up2Index = reader.GetOrdinal("property_up2");
					int property_up3Index = reader.GetOrdinal("property_up3");
					int property_up4Index = reader.GetOrdinal("property_up4");
					int property_up5Index = reader.GetOrdinal("property_up5");
					int split_numIndex = reader.GetOrdinal("split_num");
					int soul_valueIndex = reader.GetOrdinal("soul_value");
					int soul_goldIndex = reader.GetOrdinal("soul_gold");
					int rune_grade10Index = reader.GetOrdinal("rune_grade10");
					int rune_grade11Index = reader.GetOrdinal("rune_grade11");
					int rune_grade12Index = reader.GetOrdinal("rune_grade12");
					int rune_grade13Index = reader.GetOrdinal("rune_grade13");
					int rune_grade14Index = reader.GetOrdinal("rune_grade14");
					int rune_grade15Index = reader.GetOrdinal("rune_grade15");
					int rune_grade20Index = reader.GetOrdinal("rune_grade20");
					int rune_grade21Index = reader.GetOrdinal("rune_grade21");
					int rune_grade22Index = reader.GetOrdinal("rune_grade22");
					int rune_grade23Index = reader.GetOrdinal("rune_grade23");
					int rune_grade24Index = reader.GetOrdinal("rune_grade24");
					int rune_grade25Index = reader.GetOrdinal("rune_grade25");
					int rune_grade30Index = reader.GetOrdinal("rune_grade30");
					int rune_grade31Index = reader.GetOrdinal("rune_grade31");
					int rune_grade32Index = reader.GetOrdinal("rune_grade32");
					int rune_grade33Index = reader.GetOrdinal("rune_grade33");
					int rune_grade34Index = reader.GetOrdinal("rune_grade34");
					int rune_grade35Index = reader.GetOrdinal("rune_grade35");
					int rune_grade40Index = reader.GetOrdinal("rune_grade40");
					int rune_grade41Index = reader.GetOrdinal("rune_grade41");
					int rune_grade42Index = reader.GetOrdinal("rune_grade42");
					int rune_grade43Index = reader.GetOrdinal("rune_grade43");
					int rune_grade44Index = reader.GetOrdinal("rune_grade44");
					int rune_grade45Index = reader.GetOrdinal("rune_grade45");
					int rune_grade50Index = reader.GetOrdinal("rune_grade50");
					int rune_grade51Index = reader.GetOrdinal("rune_grade51");
					int rune_grade52Index = reader.GetOrdinal("rune_grade52");
					int rune_grade53Index = reader.GetOrdinal("rune_grade53");
					int rune_grade54Index = reader.GetOrdinal("rune_grade54");
					int rune_grade55Index = reader.GetOrdinal("rune_grade55");
					int gold_grade10Index = reader.GetOrdinal("gold_grade10");
					int gold_grade11Index = reader.GetOrdinal("gold_grade11");
					int gold_grade12Index = reader.GetOrdinal("gold_grade12");
					int gold_grade13Index = reader.GetOrdinal("gold_grade13");
					int gold_grade14Index = reader.GetOrdinal("gold_grade14");
					int gold_grade15Index = reader.GetOrdinal("gold_grade15");
					int gold_grade20Index = reader.GetOrdinal("gold_grade20");
					int gold_grade21Index = reader.GetOrdinal("gold_grade21");
					int gold_grade22Index = reader.GetOrdinal("gold_grade22");
					int gold_grade23Index = reader.GetOrdinal("gold_grade23");
					int gold_grade24Index = reader.GetOrdinal("gold_grade24");
					int gold_grade25Index = reader.GetOrdinal("gold_grade25");
					int gold_grade30Index = reader.GetOrdinal("gold_grade30");
					int gold_grade31Index = reader.GetOrdinal("gold_grade31");
					int gold_grade32Index = reader.GetOrdinal("gold_grade32");
					int gold_grade33Index = reader.GetOrdinal("gold_grade33");
					int gold_grade34Index = reader.GetOrdinal("gold_grade34");
					int gold_grade35Index = reader.GetOrdinal("gold_grade35");
					int gold_grade40Index = reader.GetOrdinal("gold_grade40");
					int gold_grade41Index = reader.GetOrdinal("gold_grade41");
					int gold_grade42Index = reader.GetOrdinal("gold_grade42");
					int gold_grade43Index = reader.GetOrdinal("gold_grade43");
					int gold_grade44Index = reader.GetOrdinal("gold_grade44");
					int gold_grade45Index = reader.GetOrdinal("gold_grade45");
					int gold_grade50Index = reader.GetOrdinal("gold_grade50");
					int gold_grade51Index = reader.GetOrdinal("gold_grade51");
					int gold_grade52Index = reader.GetOrdinal("gold_grade52");
					int gold_grade53Index = reader.GetOrdinal("gold_grade53");
					int gold_grade54Index = reader.GetOrdinal("gold_grade54");
					int gold_grade55Index = reader.GetOrdinal("gold_grade55");
					int soul_star1Index = reader.GetOrdinal("soul_star1");
					int soul_star2Index = reader.GetOrdinal("soul_star2");
					int soul_star3Index = reader.GetOrdinal("soul_star3");
					int soul_star4Index = reader.GetOrdinal("soul_star4");
					int soul_star5Index = reader.GetOrdinal("soul_star5");
					int gold_star1Index = reader.GetOrdinal("gold_star1");
					int gold_star2Index = reader.GetOrdinal("gold_star2");
					int gold_star3Index = reader.GetOrdinal("gold_star3");
					int gold_star4Index = reader.GetOrdinal("gold_star4");
					int gold_star5Index = reader.GetOrdinal("gold_star5");
				
				// Streams every row of the table. Building each object right away means the whole
				// table is held as card_info_data objects once the loop ends.
				while(reader.Read()){
					// Each column is read as Int32, so the table must store integers in every
					// column, as readData also requires.
					int id = reader.GetInt32(idIndex);
					int suits = reader.GetInt32(suitsIndex);
					int number = reader.GetInt32(numberIndex);
					int name = reader.GetInt32(nameIndex);
					int description = reader.GetInt32(descriptionIndex);
					int property_up1 = reader.GetInt32(property_up1Index);
					int property_up2 = reader.GetInt32(property_up2Index);
					int property_up3 = reader.GetInt32(property_up3Index);
					int property_up4 = reader.GetInt32(property_up4Index);
					int property_up5 = reader.GetInt32(property_up5Index);
					int split_num = reader.GetInt32(split_numIndex);
					int soul_value = reader.GetInt32(soul_valueIndex);
					int soul_gold = reader.GetInt32(soul_goldIndex);
					int rune_grade10 = reader.GetInt32(rune_grade10Index);
					int rune_grade11 = reader.GetInt32(rune_grade11Index);
					int rune_grade12 = reader.GetInt32(rune_grade12Index);
					int rune_grade13 = reader.GetInt32(rune_grade13Index);
					int rune_grade14 = reader.GetInt32(rune_grade14Index);
					int rune_grade15 = reader.GetInt32(rune_grade15Index);
					int rune_grade20 = reader.GetInt32(rune_grade20Index);
					int rune_grade21 = reader.GetInt32(rune_grade21Index);
					int rune_grade22 = reader.GetInt32(rune_grade22Index);
					int rune_grade23 = reader.GetInt32(rune_grade23Index);
					int rune_grade24 = reader.GetInt32(rune_grade24Index);
					int rune_grade25 = reader.GetInt32(rune_grade25Index);
					int rune_grade30 = reader.GetInt32(rune_grade30Index);
					int rune_grade31 = reader.GetInt32(rune_grade31Index);
					int rune_grade32 = reader.GetInt32(rune_grade32Index);
					int rune_grade33 = reader.GetInt32(rune_grade33Index);
					int rune_grade34 = reader.GetInt32(rune_grade34Index);
					int rune_grade35 = reader.GetInt32(rune_grade35Index);
					int rune_grade40 = reader.GetInt32(rune_grade40Index);
					int rune_grade41 = reader.GetInt32(rune_grade41Index);
					int rune_grade42 = reader.GetInt32(rune_grade42Index);
					int rune_grade43 = reader.GetInt32(rune_grade43Index);
					int rune_grade44 = reader.GetInt32(rune_grade44Index);
					int rune_grade45 = reader.GetInt32(rune_grade45Index);
					int rune_grade50 = reader.GetInt32(rune_grade50Index);
					int rune_grade51 = reader.GetInt32(rune_grade51Index);
					int rune_grade52 = reader.GetInt32(rune_grade52Index);
					int rune_grade53 = reader.GetInt32(rune_grade53Index);
					int rune_grade54 = reader.GetInt32(rune_grade54Index);
					int rune_grade55 = reader.GetInt32(rune_grade55Index);
					int gold_grade10 = reader.GetInt32(gold_grade10Index);
					int gold_grade11 = reader.GetInt32(gold_grade11Index);
					int gold_grade12 = reader.GetInt32(gold_grade12Index);
					int gold_grade13 = reader.GetInt32(gold_grade13Index);
					int gold_grade14 = reader.GetInt32(gold_grade14Index);
					int gold_grade15 = reader.GetInt32(gold_grade15Index);
					int gold_grade20 = reader.GetInt32(gold_grade20Index);
					int gold_grade21 = reader.GetInt32(gold_grade21Index);
					int gold_grade22 = reader.GetInt32(gold_grade22Index);
					int gold_grade23 = reader.GetInt32(gold_grade23Index);
					int gold_grade24 = reader.GetInt32(gold_grade24Index);
					int gold_grade25 = reader.GetInt32(gold_grade25Index);
					int gold_grade30 = reader.GetInt32(gold_grade30Index);
					int gold_grade31 = reader.GetInt32(gold_grade31Index);
					int gold_grade32 = reader.GetInt32(gold_grade32Index);
					int gold_grade33 = reader.GetInt32(gold_grade33Index);
					int gold_grade34 = reader.GetInt32(gold_grade34Index);
					int gold_grade35 = reader.GetInt32(gold_grade35Index);
					int gold_grade40 = reader.GetInt32(gold_grade40Index);
					int gold_grade41 = reader.GetInt32(gold_grade41Index);
					int gold_grade42 = reader.GetInt32(gold_grade42Index);
					int gold_grade43 = reader.GetInt32(gold_grade43Index);
					int gold_grade44 = reader.GetInt32(gold_grade44Index);
					int gold_grade45 = reader.GetInt32(gold_grade45Index);
					int gold_grade50 = reader.GetInt32(gold_grade50Index);
					int gold_grade51 = reader.GetInt32(gold_grade51Index);
					int gold_grade52 = reader.GetInt32(gold_grade52Index);
					int gold_grade53 = reader.GetInt32(gold_grade53Index);
					int gold_grade54 = reader.GetInt32(gold_grade54Index);
					int gold_grade55 = reader.GetInt32(gold_grade55Index);
					int soul_star1 = reader.GetInt32(soul_star1Index);
					int soul_star2 = reader.GetInt32(soul_star2Index);
					int soul_star3 = reader.GetInt32(soul_star3Index);
					int soul_star4 = reader.GetInt32(soul_star4Index);
					int soul_star5 = reader.GetInt32(soul_star5Index);
					int gold_star1 = reader.GetInt32(gold_star1Index);
					int gold_star2 = reader.GetInt32(gold_star2Index);
					int gold_star3 = reader.GetInt32(gold_star3Index);
					int gold_star4 = reader.GetInt32(gold_star4Index);
					int gold_star5 = reader.GetInt32(gold_star5Index);
					
					// The argument order matches the constructor's parameter order one for one. A
					// mismatch would put a value in the wrong field with no compile error.
					card_info_data data=new card_info_data(id,suits,number,name,description,property_up1,property_up2,property_up3,property_up4,property_up5,split_num,soul_value,soul_gold,rune_grade10,rune_grade11,rune_grade12,rune_grade13,rune_grade14,rune_grade15,rune_grade20,rune_grade21,rune_grade22,rune_grade23,rune_grade24,rune_grade25,rune_grade30,rune_grade31,rune_grade32,rune_grade33,rune_grade34,rune_grade35,rune_grade40,rune_grade41,rune_grade42,rune_grade43,rune_grade44,rune_grade45,rune_grade50,rune_grade51,rune_grade52,rune_grade53,rune_grade54,rune_grade55,gold_grade10,gold_grade11,gold_grade12,gold_grade13,gold_grade14,gold_grade15,gold_grade20,gold_grade21,gold_grade22,gold_grade23,gold_grade24,gold_grade25,gold_grade30,gold_grade31,gold_grade32,gold_grade33,gold_grade34,gold_grade35,gold_grade40,gold_grade41,gold_grade42,gold_grade43,gold_grade44,gold_grade45,gold_grade50,gold_grade51,gold_grade52,gold_grade53,gold_grade54,gold_grade55,soul_star1,soul_star2,soul_star3,soul_star4,soul_star5,gold_star1,gold_star2,gold_star3,gold_star4,gold_star5);
					// SortedList.Add throws ArgumentException on an id already present, unlike
					// readData, which skips repeats. Rows read before a repeated id remain in both
					// collections.
					dataMap.Add(id,data);
					// The list keeps table read order while the map keeps id order. Both hold the
					// same objects, possibly in different orders, and GetFirstDataByQuery scans
					// this list order.
					dataList.Add(data);
				}
				// Closes the shared connection after the full read, matching the close at the end
				// of readData.
				DataBaseMgr.GetInstance().staticDBA.Close();
			}
			
			//删除所有Database数据
			public static void UnLoadAllData(){
				// Clears both collections together so they stay in step. Afterwards GetDataById
				// returns null and the filtered queries return null until the next LoadAllData.
				dataMap.Clear();
				dataList.Clear();
			}
			
			//返回给定开始位置的给定长度的元素
			private static List<card_info_data> GetListByIndex(List<card_info_data> list,int star,int count){
				// A null input, from an empty cache upstream, passes through as null instead of
				// becoming an empty list.
				if(null == list)
					return null;
				List<card_info_data> resList = new List<card_info_data>();
				// star is 1-based: j starts at star-1, so star 1 begins at index 0. Example: a
				// list of 5 with star 4 and count 10 adds indexes 3 and 4, then returns at j = 5
				// with two items. A count of 0 or less returns an empty list.
				for(int i=0,j=star-1;i<count;i++,j++){
					// Running past the end returns what was collected so far instead of reading
					// beyond the list.
					if(list.Count <= j)//结束返回
						return resList;
					resList.Add(list[j]);
				}
				// Reached when count elements were taken before the end of the list.
				return resList;
			}
			
			//升序比较器
			private static int AscSort(card_info_data one,card_info_data two){
				//如果没找到该索引Field,不排序
            	if(null == sortField)
            		return 1;
            	//获取字段值
            	object oneValue =sortField.GetValue(one);
				// Only the first value is converted; the second stays boxed and goes to
				// CompareTo(object), which accepts it because both values come from the same field
				// type. Every field of card_info_data is int, so the int branch is taken for any
				// field that was found.
				if(typeof(string) == sortField.FieldType){//STRING
					return (oneValue.ToString()).CompareTo(sortField.GetValue(two));
				}else if(typeof(float) == sortField.FieldType){//FLOAT,DOUBLE
					// For a float field, Convert.ToSingle unboxes the first value and
					// float.CompareTo(object) compares it with the boxed second value of the same
					// type.
					return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
				}else if(typeof(int) == sortField.FieldType){//INT,LONG
					// Example: comparing number 3 with number 8 gives 3.CompareTo(8), which is
					// negative, so the card with 3 sorts first.
					return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
				}else{//OTHER
        			// Field types other than string, float and int give 1 for every pair, the same
        			// result as a missing sortField.
        			return 1;
        		}
			}
			
			//降序比较器
			private static int DescSort(card_info_data one,card_info_data two){
				//如果没找到该索引Field,不排序
            	if(null == sortField)
            		return 1;
            	// res starts at 0, so a field type outside the three handled ones makes every pair
            	// compare equal here, unlike AscSort, which returns 1.
            	int res = 0;
            	//获取字段值
            	object oneValue =sortField.GetValue(one);
           		// The type dispatch mirrors AscSort. Only the sign of the comparison is used
           		// below, not its size.
           		if(typeof(string) == sortField.FieldType){//STRING
					res = (oneValue.ToString()).CompareTo(sortField.GetValue(two));
				}else if(typeof(float) == sortField.FieldType){//FLOAT,DOUBLE
					res = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
				}else if(typeof(int) == sortField.FieldType){//INT,LONG
					res = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
				}
				
				// Reversing the ascending sign gives descending order. Example: a first value of 8
				// against 3 makes CompareTo positive and this returns -1, placing 8 before 3.
				if(res > 0){
					return -1;
				}else if(res < 0){
					// A first value smaller than the second returns 1, moving it after the larger
					// one.
					return 1;
				}
				// Equal keys, or an unhandled field type, report 0, leaving the relative order of
				// those cards to List.Sort.
				return 0;
			}

			//判断整型
			private static bool IntJudge(int value,string op,int parvalue){
				// res starts false, so an operator outside the six listed fails the condition.
				// Such an operator drops every row from a query, whereas an unknown column name is
				// simply skipped.
				bool res = false;
					// Operators are matched as exact strings with no trimming. Both "<>" and "!="
					// mean not equal, and there is no "==" form.
					if("=" == op){
						res =  value == parvalue;
					}else if(">" == op){
						res =  value > parvalue;
					}else if(">=" == op){
						res =  value >= parvalue;
					}else if("<" == op){
						res =  value < parvalue;
					}else if("<=" == op){
						res =  value <= parvalue;
					}else if("<>" == op || "!=" == op){
						// Example: value 4 against parvalue 0 passes "!=", so a condition whose
						// text failed to parse still excludes cards whose field is 0.
						res =  value != parvalue;
					} 
				// The result feeds straight into the && chain of the query filters.
				return res;
			}
			
			//判断浮点
			private static bool FloatJudge(float value,string op,float parvalue){
				// The float counterpart of IntJudge, with the same six operators and the same
				// false result for any other operator text.
				bool res = false;
					if("=" == op){
						// A difference whose absolute value is below Single.Epsilon, the smallest
						// positive float, can only be zero, so this is exact equality. Two floats
						// one representable step apart do not match.
						res =  System.Math.Abs(value - parvalue) < Single.Epsilon;
					}else if(">" == op){
						res =  value > parvalue;
					}else if(">=" == op){
						// Ordering operators use plain float comparison, so a NaN on either side
						// makes every one of them false.
						res =  value >= parvalue;
					}else if("<" == op){
						res =  value < parvalue;
					}else if("<=" == op){
						res =  value <= parvalue;
					}else if("<>" == op || "!=" == op){
						// Holds for any nonzero difference, so it is the exact complement of the
						// equality test above for ordinary numbers.
						res =  System.Math.Abs(value - parvalue) > Single.Epsilon;
					} 
				return res;
			}

			//判断字符串
			private static bool StringJudge(string value,string op,string parvalue){
				// Strings support only equality and inequality. Ordering operators such as ">"
				// fall through and return false.
				bool res = false;
					if("=" == op){
						// == on two strings compares their contents, not references. Two null
						// values are equal, and a null never equals a non-null string.
						res =  value == parvalue;
					}else if("<>" == op || "!=" == op){
						res =  value != parvalue;
					} 
				// As in the other two judges, an unrecognised operator returns false.
				return res;
			}
			

	}
}
