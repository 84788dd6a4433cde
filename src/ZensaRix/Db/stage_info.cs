/*
 * Keeps an in-memory copy of the stage_info table from the static database and answers lookups and
 * filtered, ordered or paged queries against it. LoadAllData reads every row into two shared
 * static collections, dataMap keyed by id and dataList in read order, and most queries then run
 * over dataList without touching the database. A condition is three parallel arrays (column name,
 * operator, value) that are ANDed per row, with IntJudge and StringJudge judging each one.
 * Single-column ordering sets the shared sortField and sorts with AscSort or DescSort, while
 * ordering on several columns goes to the database through readData, which merges returned rows
 * into the cache.
 */
using System;
using System.Collections.Generic;

namespace ZensaRix.Db
{
	/// <summary>
	/// All members are static, so every caller shares one cache; LoadAllData must run before the
	/// in-memory queries can find any rows.
	/// </summary>
	public class stage_info
	{
		/// <summary>
		/// Table name passed to ReadFullTable in LoadAllData and to SelectWhere in the multi-column
		/// ordered query.
		/// </summary>
		private const string tableName = "stage_info";

		/// <summary>
		/// Cache keyed by stage id; SortedList keeps keys in ascending order and throws on Add of a
		/// key it already holds, so LoadAllData throws if the table has the same id twice.
		/// GetDataById reads it, and readData checks it before adding so a row already cached is
		/// not added again.
		/// </summary>
		public static SortedList<int, stage_info_data> dataMap = new SortedList<int, stage_info_data>();

		/// <summary>
		/// Same records as dataMap but in the order they were read; the filters and GetDataCount
		/// walk this list, so query results come back in this order unless sorted afterwards. Each
		/// entry is the same instance stored under its id in dataMap.
		/// </summary>
		public static List<stage_info_data> dataList = new List<stage_info_data>();

		/// <summary>
		/// One table row. Each public field carries the column of the same name; the single-column
		/// ordered query finds its sort field by reflection on these names, so renaming a field
		/// breaks ordering by that column even though everything still compiles.
		/// </summary>
		public class stage_info_data
		{
			/// <summary>
			/// Integer columns are read with GetInt32 and the string columns (s_map_file,
			/// s_weather, s_fog_file, anim1, anim2) with GetString; the filters compare the former
			/// with IntJudge and the latter with StringJudge.
			/// </summary>
			public int id;
			public int map_id;
			public int enemy_power;
			public int pos_id;
			public int difficulty;
			public int name;
			public int description;
			public int type;
			public int level;
			public int pre_stage;
			public int next_stage;
			public int unlock_stage;
			public int energy;
			public int limits;
			public string s_map_file;
			public string s_weather;
			public string s_fog_file;
			public int enemy_role_id;
			public int form_id;
			public int pve_form;
			public string anim1;
			public int story_id1;
			public int story_id2;
			public int story_id3;
			public int story_id4;
			public int story_id5;
			public string anim2;
			public int story_id6;
			public int story_id7;
			public int story_id8;
			public int story_id9;
			public int story_id10;
			public int reward_gold;
			public int reward_exp;
			public int output_type;
			public int output_capacity;
			public int output_num;
			public int output_period;
			public int box_type;
			public int box_item_id;
			public int box_item_num;
			public int box_star_num;
			public int reward_max;
			public int reward_item1;
			public int reward_item2;
			public int reward_item3;
			public int reward_item4;
			public int reward_item5;
			public int reward_item6;
			public int reward_item7;
			public int reward_item8;
			public int reward_item9;
			public int reward_item10;
			public int goal;
			public int pre_btl_num;
			public int aft_btl_num;
			public int direction;

			/// <summary>
			/// Leaves every int field at 0 and every string field at null.
			/// </summary>
			public stage_info_data()
			{
			}

			/// <summary>
			/// Copies each argument into the field of the same name. Arguments are positional and
			/// most share the int type, so readData and LoadAllData must pass them in exactly this
			/// order; a swapped pair still compiles and silently stores values under the wrong
			/// field.
			/// </summary>
			public stage_info_data(int id, int map_id, int enemy_power, int pos_id, int difficulty, int name, int description, int type, int level, int pre_stage, int next_stage, int unlock_stage, int energy, int limits, string s_map_file, string s_weather, string s_fog_file, int enemy_role_id, int form_id, int pve_form, string anim1, int story_id1, int story_id2, int story_id3, int story_id4, int story_id5, string anim2, int story_id6, int story_id7, int story_id8, int story_id9, int story_id10, int reward_gold, int reward_exp, int output_type, int output_capacity, int output_num, int output_period, int box_type, int box_item_id, int box_item_num, int box_star_num, int reward_max, int reward_item1, int reward_item2, int reward_item3, int reward_item4, int reward_item5, int reward_item6, int reward_item7, int reward_item8, int reward_item9, int reward_item10, int goal, int pre_btl_num, int aft_btl_num, int direction)
			{
				this.id = id;
				this.map_id = map_id;
				this.enemy_power = enemy_power;
				this.pos_id = pos_id;
				this.difficulty = difficulty;
				this.name = name;
				this.description = description;
				this.type = type;
				this.level = level;
				this.pre_stage = pre_stage;
				this.next_stage = next_stage;
				this.unlock_stage = unlock_stage;
				this.energy = energy;
				this.limits = limits;
				this.s_map_file = s_map_file;
				this.s_weather = s_weather;
				this.s_fog_file = s_fog_file;
				this.enemy_role_id = enemy_role_id;
				this.form_id = form_id;
				this.pve_form = pve_form;
				this.anim1 = anim1;
				this.story_id1 = story_id1;
				this.story_id2 = story_id2;
				this.story_id3 = story_id3;
				this.story_id4 = story_id4;
				this.story_id5 = story_id5;
				this.anim2 = anim2;
				this.story_id6 = story_id6;
				this.story_id7 = story_id7;
				this.story_id8 = story_id8;
				this.story_id9 = story_id9;
				this.story_id10 = story_id10;
				this.reward_gold = reward_gold;
				this.reward_exp = reward_exp;
				this.output_type = output_type;
				this.output_capacity = output_capacity;
				this.output_num = output_num;
				this.output_period = output_period;
				this.box_type = box_type;
				this.box_item_id = box_item_id;
				this.box_item_num = box_item_num;
				this.box_star_num = box_star_num;
				this.reward_max = reward_max;
				this.reward_item1 = reward_item1;
				this.reward_item2 = reward_item2;
				this.reward_item3 = reward_item3;
				this.reward_item4 = reward_item4;
				this.reward_item5 = reward_item5;
				this.reward_item6 = reward_item6;
				this.reward_item7 = reward_item7;
				this.reward_item8 = reward_item8;
				this.reward_item9 = reward_item9;
				this.reward_item10 = reward_item10;
				this.goal = goal;
				this.pre_btl_num = pre_btl_num;
				this.aft_btl_num = aft_btl_num;
				this.direction = direction;
			}
		}

		/// <summary>
		/// Counts the cached rows in dataList, so it is 0 until LoadAllData has run; the database
		/// is not queried.
		/// </summary>
		public static int GetDataCount()
		{
			return dataList.Count;
		}
		/// <summary>
		/// Runs the in-memory filter and counts the matches; the null that GetDataByQuery returns
		/// for an empty cache becomes 0 here, so an empty cache and a filter with no hits both give
		/// 0.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			var list = GetDataByQuery(col, op, value);
			if (null == list)
			{
				return 0;
			}
			return list.Count;
		}

		/// <summary>
		/// Looks the id up in dataMap and returns the cached instance, or null when that id was
		/// never loaded; the database is not consulted.
		/// </summary>
		public static stage_info_data GetDataById(int id)
		{
			// Checking first avoids the KeyNotFoundException that the SortedList indexer throws
			// for an absent key.
			if (!dataMap.ContainsKey(id))
			{
				return null;
			}
			return dataMap[id];
		}

		/// <summary>
		/// Turns the rows of a reader from the multi-column ordered query into records and merges
		/// them into the cache. Each row is built as a new record and added to the returned list;
		/// the cache takes it only when its id is new, so for an id already cached the caller gets
		/// a fresh object distinct from the one in dataMap and dataList, and edits to it do not
		/// reach the cache. It closes the static database connection when done.
		/// </summary>
		static List<stage_info_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			List<stage_info_data> ret = new List<stage_info_data>();
			// Column positions are looked up by name once, before the loop, and reused for every
			// row; the result set must contain every one of these columns.
			var idIdx = reader.GetOrdinal("id");
			var map_idIdx = reader.GetOrdinal("map_id");
			var enemy_powerIdx = reader.GetOrdinal("enemy_power");
			var pos_idIdx = reader.GetOrdinal("pos_id");
			var difficultyIdx = reader.GetOrdinal("difficulty");
			var nameIdx = reader.GetOrdinal("name");
			var descriptionIdx = reader.GetOrdinal("description");
			var typeIdx = reader.GetOrdinal("type");
			var levelIdx = reader.GetOrdinal("level");
			var pre_stageIdx = reader.GetOrdinal("pre_stage");
			var next_stageIdx = reader.GetOrdinal("next_stage");
			var unlock_stageIdx = reader.GetOrdinal("unlock_stage");
			var energyIdx = reader.GetOrdinal("energy");
			var limitsIdx = reader.GetOrdinal("limits");
			var s_map_fileIdx = reader.GetOrdinal("s_map_file");
			var s_weatherIdx = reader.GetOrdinal("s_weather");
			var s_fog_fileIdx = reader.GetOrdinal("s_fog_file");
			var enemy_role_idIdx = reader.GetOrdinal("enemy_role_id");
			var form_idIdx = reader.GetOrdinal("form_id");
			var pve_formIdx = reader.GetOrdinal("pve_form");
			var anim1Idx = reader.GetOrdinal("anim1");
			var story_id1Idx = reader.GetOrdinal("story_id1");
			var story_id2Idx = reader.GetOrdinal("story_id2");
			var story_id3Idx = reader.GetOrdinal("story_id3");
			var story_id4Idx = reader.GetOrdinal("story_id4");
			var story_id5Idx = reader.GetOrdinal("story_id5");
			var anim2Idx = reader.GetOrdinal("anim2");
			var story_id6Idx = reader.GetOrdinal("story_id6");
			var story_id7Idx = reader.GetOrdinal("story_id7");
			var story_id8Idx = reader.GetOrdinal("story_id8");
			var story_id9Idx = reader.GetOrdinal("story_id9");
			var story_id10Idx = reader.GetOrdinal("story_id10");
			var reward_goldIdx = reader.GetOrdinal("reward_gold");
			var reward_expIdx = reader.GetOrdinal("reward_exp");
			var output_typeIdx = reader.GetOrdinal("output_type");
			var output_capacityIdx = reader.GetOrdinal("output_capacity");
			var output_numIdx = reader.GetOrdinal("output_num");
			var output_periodIdx = reader.GetOrdinal("output_period");
			var box_typeIdx = reader.GetOrdinal("box_type");
			var box_item_idIdx = reader.GetOrdinal("box_item_id");
			var box_item_numIdx = reader.GetOrdinal("box_item_num");
			var box_star_numIdx = reader.GetOrdinal("box_star_num");
			var reward_maxIdx = reader.GetOrdinal("reward_max");
			var reward_item1Idx = reader.GetOrdinal("reward_item1");
			var reward_item2Idx = reader.GetOrdinal("reward_item2");
			var reward_item3Idx = reader.GetOrdinal("reward_item3");
			var reward_item4Idx = reader.GetOrdinal("reward_item4");
			var reward_item5Idx = reader.GetOrdinal("reward_item5");
			var reward_item6Idx = reader.GetOrdinal("reward_item6");
			var reward_item7Idx = reader.GetOrdinal("reward_item7");
			var reward_item8Idx = reader.GetOrdinal("reward_item8");
			var reward_item9Idx = reader.GetOrdinal("reward_item9");
			var reward_item10Idx = reader.GetOrdinal("reward_item10");
			var goalIdx = reader.GetOrdinal("goal");
			var pre_btl_numIdx = reader.GetOrdinal("pre_btl_num");
			var aft_btl_numIdx = reader.GetOrdinal("aft_btl_num");
			var directionIdx = reader.GetOrdinal("direction");
			// Each Read advances to the next row until the result set is exhausted; an empty
			// result gives an empty list.
			while (reader.Read())
			{
				var id = reader.GetInt32(idIdx);
				var map_id = reader.GetInt32(map_idIdx);
				var enemy_power = reader.GetInt32(enemy_powerIdx);
				var pos_id = reader.GetInt32(pos_idIdx);
				var difficulty = reader.GetInt32(difficultyIdx);
				var name = reader.GetInt32(nameIdx);
				var description = reader.GetInt32(descriptionIdx);
				var type = reader.GetInt32(typeIdx);
				var level = reader.GetInt32(levelIdx);
				var pre_stage = reader.GetInt32(pre_stageIdx);
				var next_stage = reader.GetInt32(next_stageIdx);
				var unlock_stage = reader.GetInt32(unlock_stageIdx);
				var energy = reader.GetInt32(energyIdx);
				var limits = reader.GetInt32(limitsIdx);
				var s_map_file = reader.GetString(s_map_fileIdx);
				var s_weather = reader.GetString(s_weatherIdx);
				var s_fog_file = reader.GetString(s_fog_fileIdx);
				var enemy_role_id = reader.GetInt32(enemy_role_idIdx);
				var form_id = reader.GetInt32(form_idIdx);
				var pve_form = reader.GetInt32(pve_formIdx);
				var anim1 = reader.GetString(anim1Idx);
				var story_id1 = reader.GetInt32(story_id1Idx);
				var story_id2 = reader.GetInt32(story_id2Idx);
				var story_id3 = reader.GetInt32(story_id3Idx);
				var story_id4 = reader.GetInt32(story_id4Idx);
				var story_id5 = reader.GetInt32(story_id5Idx);
				var anim2 = reader.GetString(anim2Idx);
				var story_id6 = reader.GetInt32(story_id6Idx);
				var story_id7 = reader.GetInt32(story_id7Idx);
				var story_id8 = reader.GetInt32(story_id8Idx);
				var story_id9 = reader.GetInt32(story_id9Idx);
				var story_id10 = reader.GetInt32(story_id10Idx);
				var reward_gold = reader.GetInt32(reward_goldIdx);
				var reward_exp = reader.GetInt32(reward_expIdx);
				var output_type = reader.GetInt32(output_typeIdx);
				var output_capacity = reader.GetInt32(output_capacityIdx);
				var output_num = reader.GetInt32(output_numIdx);
				var output_period = reader.GetInt32(output_periodIdx);
				var box_type = reader.GetInt32(box_typeIdx);
				var box_item_id = reader.GetInt32(box_item_idIdx);
				var box_item_num = reader.GetInt32(box_item_numIdx);
				var box_star_num = reader.GetInt32(box_star_numIdx);
				var reward_max = reader.GetInt32(reward_maxIdx);
				var reward_item1 = reader.GetInt32(reward_item1Idx);
				var reward_item2 = reader.GetInt32(reward_item2Idx);
				var reward_item3 = reader.GetInt32(reward_item3Idx);
				var reward_item4 = reader.GetInt32(reward_item4Idx);
				var reward_item5 = reader.GetInt32(reward_item5Idx);
				var reward_item6 = reader.GetInt32(reward_item6Idx);
				var reward_item7 = reader.GetInt32(reward_item7Idx);
				var reward_item8 = reader.GetInt32(reward_item8Idx);
				var reward_item9 = reader.GetInt32(reward_item9Idx);
				var reward_item10 = reader.GetInt32(reward_item10Idx);
				var goal = reader.GetInt32(goalIdx);
				var pre_btl_num = reader.GetInt32(pre_btl_numIdx);
				var aft_btl_num = reader.GetInt32(aft_btl_numIdx);
				var direction = reader.GetInt32(directionIdx);
				var ret_data = new stage_info_data(id, map_id, enemy_power, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, form_id, pve_form, anim1, story_id1, story_id2, story_id3, story_id4, story_id5, anim2, story_id6, story_id7, story_id8, story_id9, story_id10, reward_gold, reward_exp, output_type, output_capacity, output_num, output_period, box_type, box_item_id, box_item_num, box_star_num, reward_max, reward_item1, reward_item2, reward_item3, reward_item4, reward_item5, reward_item6, reward_item7, reward_item8, reward_item9, reward_item10, goal, pre_btl_num, aft_btl_num, direction);
				// Only a new id is cached; an id already present keeps its existing record even
				// when the database row now differs from it.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, ret_data);
				}
				// The list receives the instance held in dataMap, not ret_data, when the id was
				// already cached. Contains compares by reference, since stage_info_data does not
				// override Equals, and scans the whole list, so each row costs time proportional
				// to the cache size.
				if (!dataList.Contains(dataMap[id]))
				{
					dataList.Add(dataMap[id]);
				}
				// The returned list keeps the reader's row order, which is the order the database
				// query produced.
				ret.Add(ret_data);
			}
			// Runs after the loop so the reader is fully consumed before the shared static
			// connection is closed.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return ret;
		}

		/// <summary>
		/// Returns the first cached record, in dataList order, that satisfies every condition, or
		/// null when none does or the cache is empty. Condition j compares column col[j] with
		/// value[j] using op[j], so op and value need at least as many entries as col. Example: col
		/// {"map_id","level"}, op {"=","&gt;="}, value {"3","10"} returns the first row with map_id
		/// 3 and a level of at least 10.
		/// </summary>
		public static stage_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
		{
			// An unloaded or cleared cache gives null without scanning.
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			// Every value string is parsed once up front, so the per-row loop compares plain
			// numbers.
			var valuefs = new float[value.Length];
			var valueis = new int[value.Length];
			for (int i = 0, imax = value.Length; i < imax; i++)
			{
				float.TryParse(value[i], out valuefs[i]);
				// TryParse leaves 0 when the text is not an integer, so a value of "2.5" or "abc"
				// is compared as 0: "level > 2.5" behaves as "level > 0".
				int.TryParse(value[i], out valueis[i]);
			}
			bool bl = true;
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				// Each row starts as a match; conditions can only turn it false.
				bl = true;
				for (int j = 0; j < col.Length; j++)
				{
					// Column names match exactly and case-sensitively. A name that matches no
					// branch leaves bl unchanged, so an unknown column counts as satisfied, and an
					// empty col array makes the first row match.
					var c = col[j];
					if ("" + "id" == c)
					{
						bl = bl && IntJudge(dataList[i].id, op[j], valueis[j]);
					}
					else if ("" + "map_id" == c)
					{
						bl = bl && IntJudge(dataList[i].map_id, op[j], valueis[j]);
					}
					else if ("" + "enemy_power" == c)
					{
						bl = bl && IntJudge(dataList[i].enemy_power, op[j], valueis[j]);
					}
					else if ("" + "pos_id" == c)
					{
						bl = bl && IntJudge(dataList[i].pos_id, op[j], valueis[j]);
					}
					else if ("" + "difficulty" == c)
					{
						bl = bl && IntJudge(dataList[i].difficulty, op[j], valueis[j]);
					}
					else if ("" + "name" == c)
					{
						bl = bl && IntJudge(dataList[i].name, op[j], valueis[j]);
					}
					else if ("" + "description" == c)
					{
						bl = bl && IntJudge(dataList[i].description, op[j], valueis[j]);
					}
					else if ("" + "type" == c)
					{
						bl = bl && IntJudge(dataList[i].type, op[j], valueis[j]);
					}
					else if ("" + "level" == c)
					{
						bl = bl && IntJudge(dataList[i].level, op[j], valueis[j]);
					}
					else if ("" + "pre_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].pre_stage, op[j], valueis[j]);
					}
					else if ("" + "next_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].next_stage, op[j], valueis[j]);
					}
					else if ("" + "unlock_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].unlock_stage, op[j], valueis[j]);
					}
					else if ("" + "energy" == c)
					{
						bl = bl && IntJudge(dataList[i].energy, op[j], valueis[j]);
					}
					else if ("" + "limits" == c)
					{
						bl = bl && IntJudge(dataList[i].limits, op[j], valueis[j]);
					}
					else if ("" + "s_map_file" == c)
					{
						// String columns compare against the raw value text, not the parsed
						// number; only "=", "<>" and "!=" can succeed for them.
						bl = bl && StringJudge(dataList[i].s_map_file, op[j], value[j]);
					}
					else if ("" + "s_weather" == c)
					{
						bl = bl && StringJudge(dataList[i].s_weather, op[j], value[j]);
					}
					else if ("" + "s_fog_file" == c)
					{
						bl = bl && StringJudge(dataList[i].s_fog_file, op[j], value[j]);
					}
					else if ("" + "enemy_role_id" == c)
					{
						bl = bl && IntJudge(dataList[i].enemy_role_id, op[j], valueis[j]);
					}
					else if ("" + "form_id" == c)
					{
						bl = bl && IntJudge(dataList[i].form_id, op[j], valueis[j]);
					}
					else if ("" + "pve_form" == c)
					{
						bl = bl && IntJudge(dataList[i].pve_form, op[j], valueis[j]);
					}
					else if ("" + "anim1" == c)
					{
						bl = bl && StringJudge(dataList[i].anim1, op[j], value[j]);
					}
					else if ("" + "story_id1" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id1, op[j], valueis[j]);
					}
					else if ("" + "story_id2" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id2, op[j], valueis[j]);
					}
					else if ("" + "story_id3" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id3, op[j], valueis[j]);
					}
					else if ("" + "story_id4" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id4, op[j], valueis[j]);
					}
					else if ("" + "story_id5" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id5, op[j], valueis[j]);
					}
					else if ("" + "anim2" == c)
					{
						bl = bl && StringJudge(dataList[i].anim2, op[j], value[j]);
					}
					else if ("" + "story_id6" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id6, op[j], valueis[j]);
					}
					else if ("" + "story_id7" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id7, op[j], valueis[j]);
					}
					else if ("" + "story_id8" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id8, op[j], valueis[j]);
					}
					else if ("" + "story_id9" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id9, op[j], valueis[j]);
					}
					else if ("" + "story_id10" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id10, op[j], valueis[j]);
					}
					else if ("" + "reward_gold" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_gold, op[j], valueis[j]);
					}
					else if ("" + "reward_exp" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_exp, op[j], valueis[j]);
					}
					else if ("" + "output_type" == c)
					{
						bl = bl && IntJudge(dataList[i].output_type, op[j], valueis[j]);
					}
					else if ("" + "output_capacity" == c)
					{
						bl = bl && IntJudge(dataList[i].output_capacity, op[j], valueis[j]);
					}
					else if ("" + "output_num" == c)
					{
						bl = bl && IntJudge(dataList[i].output_num, op[j], valueis[j]);
					}
					else if ("" + "output_period" == c)
					{
						bl = bl && IntJudge(dataList[i].output_period, op[j], valueis[j]);
					}
					else if ("" + "box_type" == c)
					{
						bl = bl && IntJudge(dataList[i].box_type, op[j], valueis[j]);
					}
					else if ("" + "box_item_id" == c)
					{
						bl = bl && IntJudge(dataList[i].box_item_id, op[j], valueis[j]);
					}
					else if ("" + "box_item_num" == c)
					{
						bl = bl && IntJudge(dataList[i].box_item_num, op[j], valueis[j]);
					}
					else if ("" + "box_star_num" == c)
					{
						bl = bl && IntJudge(dataList[i].box_star_num, op[j], valueis[j]);
					}
					else if ("" + "reward_max" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_max, op[j], valueis[j]);
					}
					else if ("" + "reward_item1" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item1, op[j], valueis[j]);
					}
					else if ("" + "reward_item2" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item2, op[j], valueis[j]);
					}
					else if ("" + "reward_item3" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item3, op[j], valueis[j]);
					}
					else if ("" + "reward_item4" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item4, op[j], valueis[j]);
					}
					else if ("" + "reward_item5" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item5, op[j], valueis[j]);
					}
					else if ("" + "reward_item6" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item6, op[j], valueis[j]);
					}
					else if ("" + "reward_item7" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item7, op[j], valueis[j]);
					}
					else if ("" + "reward_item8" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item8, op[j], valueis[j]);
					}
					else if ("" + "reward_item9" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item9, op[j], valueis[j]);
					}
					else if ("" + "reward_item10" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item10, op[j], valueis[j]);
					}
					else if ("" + "goal" == c)
					{
						bl = bl && IntJudge(dataList[i].goal, op[j], valueis[j]);
					}
					else if ("" + "pre_btl_num" == c)
					{
						bl = bl && IntJudge(dataList[i].pre_btl_num, op[j], valueis[j]);
					}
					else if ("" + "aft_btl_num" == c)
					{
						bl = bl && IntJudge(dataList[i].aft_btl_num, op[j], valueis[j]);
					}
					else if ("" + "direction" == c)
					{
						bl = bl && IntJudge(dataList[i].direction, op[j], valueis[j]);
					}
					// Stops at the first failed condition, since the remaining ones cannot change
					// the AND result.
					if (!bl)
					{
						break;
					}
				}
				// bl is still true only if every condition held for this row.
				if (bl)
				{
					return dataList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Same filter as GetFirstDataByQuery, but collects every matching record into a new list
		/// in dataList order. The list holds the cached instances themselves, so changing a
		/// returned record changes the cache.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// An empty cache gives null, while a loaded cache with no matches gives an empty list;
			// GetDataCount and GetListByIndex handle the null case separately.
			if (null == dataList || 0 >= dataList.Count)
			{
				return null;
			}
			var valuefs = new float[value.Length];
			var valueis = new int[value.Length];
			for (int i = 0, imax = value.Length; i < imax; i++)
			{
				// As in GetFirstDataByQuery, text that is not an integer compares as 0 against int
				// columns.
				float.TryParse(value[i], out valuefs[i]);
				int.TryParse(value[i], out valueis[i]);
			}
			var ret = new List<stage_info_data>();
			bool bl = true;
			for (int i = 0, max = dataList.Count; i < max; i++)
			{
				bl = true;
				for (int j = 0; j < col.Length; j++)
				{
					var c = col[j];
					if ("" + "id" == c)
					{
						bl = bl && IntJudge(dataList[i].id, op[j], valueis[j]);
					}
					else if ("" + "map_id" == c)
					{
						bl = bl && IntJudge(dataList[i].map_id, op[j], valueis[j]);
					}
					else if ("" + "enemy_power" == c)
					{
						bl = bl && IntJudge(dataList[i].enemy_power, op[j], valueis[j]);
					}
					else if ("" + "pos_id" == c)
					{
						bl = bl && IntJudge(dataList[i].pos_id, op[j], valueis[j]);
					}
					else if ("" + "difficulty" == c)
					{
						bl = bl && IntJudge(dataList[i].difficulty, op[j], valueis[j]);
					}
					else if ("" + "name" == c)
					{
						bl = bl && IntJudge(dataList[i].name, op[j], valueis[j]);
					}
					else if ("" + "description" == c)
					{
						bl = bl && IntJudge(dataList[i].description, op[j], valueis[j]);
					}
					else if ("" + "type" == c)
					{
						bl = bl && IntJudge(dataList[i].type, op[j], valueis[j]);
					}
					else if ("" + "level" == c)
					{
						bl = bl && IntJudge(dataList[i].level, op[j], valueis[j]);
					}
					else if ("" + "pre_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].pre_stage, op[j], valueis[j]);
					}
					else if ("" + "next_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].next_stage, op[j], valueis[j]);
					}
					else if ("" + "unlock_stage" == c)
					{
						bl = bl && IntJudge(dataList[i].unlock_stage, op[j], valueis[j]);
					}
					else if ("" + "energy" == c)
					{
						bl = bl && IntJudge(dataList[i].energy, op[j], valueis[j]);
					}
					else if ("" + "limits" == c)
					{
						bl = bl && IntJudge(dataList[i].limits, op[j], valueis[j]);
					}
					else if ("" + "s_map_file" == c)
					{
						bl = bl && StringJudge(dataList[i].s_map_file, op[j], value[j]);
					}
					else if ("" + "s_weather" == c)
					{
						bl = bl && StringJudge(dataList[i].s_weather, op[j], value[j]);
					}
					else if ("" + "s_fog_file" == c)
					{
						bl = bl && StringJudge(dataList[i].s_fog_file, op[j], value[j]);
					}
					else if ("" + "enemy_role_id" == c)
					{
						bl = bl && IntJudge(dataList[i].enemy_role_id, op[j], valueis[j]);
					}
					else if ("" + "form_id" == c)
					{
						bl = bl && IntJudge(dataList[i].form_id, op[j], valueis[j]);
					}
					else if ("" + "pve_form" == c)
					{
						bl = bl && IntJudge(dataList[i].pve_form, op[j], valueis[j]);
					}
					else if ("" + "anim1" == c)
					{
						bl = bl && StringJudge(dataList[i].anim1, op[j], value[j]);
					}
					else if ("" + "story_id1" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id1, op[j], valueis[j]);
					}
					else if ("" + "story_id2" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id2, op[j], valueis[j]);
					}
					else if ("" + "story_id3" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id3, op[j], valueis[j]);
					}
					else if ("" + "story_id4" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id4, op[j], valueis[j]);
					}
					else if ("" + "story_id5" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id5, op[j], valueis[j]);
					}
					else if ("" + "anim2" == c)
					{
						bl = bl && StringJudge(dataList[i].anim2, op[j], value[j]);
					}
					else if ("" + "story_id6" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id6, op[j], valueis[j]);
					}
					else if ("" + "story_id7" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id7, op[j], valueis[j]);
					}
					else if ("" + "story_id8" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id8, op[j], valueis[j]);
					}
					else if ("" + "story_id9" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id9, op[j], valueis[j]);
					}
					else if ("" + "story_id10" == c)
					{
						bl = bl && IntJudge(dataList[i].story_id10, op[j], valueis[j]);
					}
					else if ("" + "reward_gold" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_gold, op[j], valueis[j]);
					}
					else if ("" + "reward_exp" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_exp, op[j], valueis[j]);
					}
					else if ("" + "output_type" == c)
					{
						bl = bl && IntJudge(dataList[i].output_type, op[j], valueis[j]);
					}
					else if ("" + "output_capacity" == c)
					{
						bl = bl && IntJudge(dataList[i].output_capacity, op[j], valueis[j]);
					}
					else if ("" + "output_num" == c)
					{
						bl = bl && IntJudge(dataList[i].output_num, op[j], valueis[j]);
					}
					else if ("" + "output_period" == c)
					{
						bl = bl && IntJudge(dataList[i].output_period, op[j], valueis[j]);
					}
					else if ("" + "box_type" == c)
					{
						bl = bl && IntJudge(dataList[i].box_type, op[j], valueis[j]);
					}
					else if ("" + "box_item_id" == c)
					{
						bl = bl && IntJudge(dataList[i].box_item_id, op[j], valueis[j]);
					}
					else if ("" + "box_item_num" == c)
					{
						bl = bl && IntJudge(dataList[i].box_item_num, op[j], valueis[j]);
					}
					else if ("" + "box_star_num" == c)
					{
						bl = bl && IntJudge(dataList[i].box_star_num, op[j], valueis[j]);
					}
					else if ("" + "reward_max" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_max, op[j], valueis[j]);
					}
					else if ("" + "reward_item1" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item1, op[j], valueis[j]);
					}
					else if ("" + "reward_item2" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item2, op[j], valueis[j]);
					}
					else if ("" + "reward_item3" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item3, op[j], valueis[j]);
					}
					else if ("" + "reward_item4" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item4, op[j], valueis[j]);
					}
					else if ("" + "reward_item5" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item5, op[j], valueis[j]);
					}
					else if ("" + "reward_item6" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item6, op[j], valueis[j]);
					}
					else if ("" + "reward_item7" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item7, op[j], valueis[j]);
					}
					else if ("" + "reward_item8" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item8, op[j], valueis[j]);
					}
					else if ("" + "reward_item9" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item9, op[j], valueis[j]);
					}
					else if ("" + "reward_item10" == c)
					{
						bl = bl && IntJudge(dataList[i].reward_item10, op[j], valueis[j]);
					}
					else if ("" + "goal" == c)
					{
						bl = bl && IntJudge(dataList[i].goal, op[j], valueis[j]);
					}
					else if ("" + "pre_btl_num" == c)
					{
						bl = bl && IntJudge(dataList[i].pre_btl_num, op[j], valueis[j]);
					}
					else if ("" + "aft_btl_num" == c)
					{
						bl = bl && IntJudge(dataList[i].aft_btl_num, op[j], valueis[j]);
					}
					else if ("" + "direction" == c)
					{
						bl = bl && IntJudge(dataList[i].direction, op[j], valueis[j]);
					}
					if (!bl)
					{
						break;
					}
				}
				// Matches are appended in scan order, so results keep the load order.
				if (bl)
				{
					ret.Add(dataList[i]);
				}
			}

			// The list is new on each call, so callers may add to or sort it without disturbing
			// dataList.
			return ret;
		}

		/// <summary>
		/// Filters and orders the records. With two or more order columns the work goes to the
		/// database; with exactly one it filters the cache and sorts in memory. orderItem and
		/// orderOp are parallel, and orderItem needs at least one entry, since the single-column
		/// path reads orderItem[0].
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// Only two or more order columns take the database path; a single order column never
			// queries the database.
			if (1 < orderItem.Length)
			{
				// Passes the conditions and all order columns to SelectWhere, selecting every
				// column, so the database does both the filtering and the multi-column ordering.
				var reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
				// readData also merges these rows into the cache and closes the connection; for
				// ids already cached it returns new objects rather than the cached ones.
				return readData(reader);
			}
			// In-memory path: a null from an empty cache passes straight through unsorted.
			var list = GetDataByQuery(col, op, value);
			if (null == list) return null;
			var itemName = orderItem[0];
			var itemOp = orderOp[0];
			// GetField looks up a public instance field by exact name, so itemName must match a
			// field of stage_info_data; when none matches, sortField is null and both comparers
			// return 1 for every pair.
			sortField = typeof(stage_info_data).GetField(itemName);
			// The direction is compared after ToUpper, so "asc" and "Asc" also sort ascending; any
			// other text, "DESC" included, sorts descending.
			if ("" + "ASC" == itemOp.ToUpper())
			{
				list.Sort(AscSort);
			}
			else
			{
				// List.Sort is not stable, so records with equal sort values may come back in any
				// order relative to each other.
				list.Sort(DescSort);
			}

			return list;
		}

		/// <summary>
		/// Filters the cache, then takes count records starting at the 1-based position start; a
		/// null from an empty cache stays null.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value), start, count);
		}

		/// <summary>
		/// Orders first and then pages, so start counts positions in the sorted result: start 1
		/// with count 10 gives the first ten sorted records.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
		}

		/// <summary>
		/// Forwards only col, op and value to the three-array filter.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value);
		}

		/// <summary>
		/// Forwards the same conditions and order to the ordered query.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp);
		}

		/// <summary>
		/// Forwards the same conditions, start and count to the paged filter.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, start, count);
		}

		/// <summary>
		/// Forwards to the ordered, paged query with the same arguments.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
		{
			return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
		}

		/// <summary>
		/// Replaces the whole cache with the current contents of the table. It empties both
		/// collections, reads every row through ReadFullTable, stores each record in dataMap and
		/// dataList, then closes the static connection. Calling it again rebuilds the cache, and
		/// records handed out earlier are no longer the ones stored in it.
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first is what lets a reload add ids that the previous load already put into
			// dataMap.
			UnLoadAllData();
			var reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			// Columns are located by name once, as in readData; both methods read the same columns
			// and must pass them to the constructor in the same order.
			var idIdx = reader.GetOrdinal("id");
			var map_idIdx = reader.GetOrdinal("map_id");
			var enemy_powerIdx = reader.GetOrdinal("enemy_power");
			var pos_idIdx = reader.GetOrdinal("pos_id");
			var difficultyIdx = reader.GetOrdinal("difficulty");
			var nameIdx = reader.GetOrdinal("name");
			var descriptionIdx = reader.GetOrdinal("description");
			var typeIdx = reader.GetOrdinal("type");
			var levelIdx = reader.GetOrdinal("level");
			var pre_stageIdx = reader.GetOrdinal("pre_stage");
			var next_stageIdx = reader.GetOrdinal("next_stage");
			var unlock_stageIdx = reader.GetOrdinal("unlock_stage");
			var energyIdx = reader.GetOrdinal("energy");
			var limitsIdx = reader.GetOrdinal("limits");
			var s_map_fileIdx = reader.GetOrdinal("s_map_file");
			var s_weatherIdx = reader.GetOrdinal("s_weather");
			var s_fog_fileIdx = reader.GetOrdinal("s_fog_file");
			var enemy_role_idIdx = reader.GetOrdinal("enemy_role_id");
			var form_idIdx = reader.GetOrdinal("form_id");
			var pve_formIdx = reader.GetOrdinal("pve_form");
			var anim1Idx = reader.GetOrdinal("anim1");
			var story_id1Idx = reader.GetOrdinal("story_id1");
			var story_id2Idx = reader.GetOrdinal("story_id2");
			var story_id3Idx = reader.GetOrdinal("story_id3");
			var story_id4Idx = reader.GetOrdinal("story_id4");
			var story_id5Idx = reader.GetOrdinal("story_id5");
			var anim2Idx = reader.GetOrdinal("anim2");
			var story_id6Idx = reader.GetOrdinal("story_id6");
			var story_id7Idx = reader.GetOrdinal("story_id7");
			var story_id8Idx = reader.GetOrdinal("story_id8");
			var story_id9Idx = reader.GetOrdinal("story_id9");
			var story_id10Idx = reader.GetOrdinal("story_id10");
			var reward_goldIdx = reader.GetOrdinal("reward_gold");
			var reward_expIdx = reader.GetOrdinal("reward_exp");
			var output_typeIdx = reader.GetOrdinal("output_type");
			var output_capacityIdx = reader.GetOrdinal("output_capacity");
			var output_numIdx = reader.GetOrdinal("output_num");
			var output_periodIdx = reader.GetOrdinal("output_period");
			var box_typeIdx = reader.GetOrdinal("box_type");
			var box_item_idIdx = reader.GetOrdinal("box_item_id");
			var box_item_numIdx = reader.GetOrdinal("box_item_num");
			var box_star_numIdx = reader.GetOrdinal("box_star_num");
			var reward_maxIdx = reader.GetOrdinal("reward_max");
			var reward_item1Idx = reader.GetOrdinal("reward_item1");
			var reward_item2Idx = reader.GetOrdinal("reward_item2");
			var reward_item3Idx = reader.GetOrdinal("reward_item3");
			var reward_item4Idx = reader.GetOrdinal("reward_item4");
			var reward_item5Idx = reader.GetOrdinal("reward_item5");
			var reward_item6Idx = reader.GetOrdinal("reward_item6");
			var reward_item7Idx = reader.GetOrdinal("reward_item7");
			var reward_item8Idx = reader.GetOrdinal("reward_item8");
			var reward_item9Idx = reader.GetOrdinal("reward_item9");
			var reward_item10Idx = reader.GetOrdinal("reward_item10");
			var goalIdx = reader.GetOrdinal("goal");
			var pre_btl_numIdx = reader.GetOrdinal("pre_btl_num");
			var aft_btl_numIdx = reader.GetOrdinal("aft_btl_num");
			var directionIdx = reader.GetOrdinal("direction");
			while (reader.Read())
			{
				var id = reader.GetInt32(idIdx);
				var map_id = reader.GetInt32(map_idIdx);
				var enemy_power = reader.GetInt32(enemy_powerIdx);
				var pos_id = reader.GetInt32(pos_idIdx);
				var difficulty = reader.GetInt32(difficultyIdx);
				var name = reader.GetInt32(nameIdx);
				var description = reader.GetInt32(descriptionIdx);
				var type = reader.GetInt32(typeIdx);
				var level = reader.GetInt32(levelIdx);
				var pre_stage = reader.GetInt32(pre_stageIdx);
				var next_stage = reader.GetInt32(next_stageIdx);
				var unlock_stage = reader.GetInt32(unlock_stageIdx);
				var energy = reader.GetInt32(energyIdx);
				var limits = reader.GetInt32(limitsIdx);
				var s_map_file = reader.GetString(s_map_fileIdx);
				var s_weather = reader.GetString(s_weatherIdx);
				var s_fog_file = reader.GetString(s_fog_fileIdx);
				var enemy_role_id = reader.GetInt32(enemy_role_idIdx);
				var form_id = reader.GetInt32(form_idIdx);
				var pve_form = reader.GetInt32(pve_formIdx);
				var anim1 = reader.GetString(anim1Idx);
				var story_id1 = reader.GetInt32(story_id1Idx);
				var story_id2 = reader.GetInt32(story_id2Idx);
				var story_id3 = reader.GetInt32(story_id3Idx);
				var story_id4 = reader.GetInt32(story_id4Idx);
				var story_id5 = reader.GetInt32(story_id5Idx);
				var anim2 = reader.GetString(anim2Idx);
				var story_id6 = reader.GetInt32(story_id6Idx);
				var story_id7 = reader.GetInt32(story_id7Idx);
				var story_id8 = reader.GetInt32(story_id8Idx);
				var story_id9 = reader.GetInt32(story_id9Idx);
				var story_id10 = reader.GetInt32(story_id10Idx);
				var reward_gold = reader.GetInt32(reward_goldIdx);
				var reward_exp = reader.GetInt32(reward_expIdx);
				var output_type = reader.GetInt32(output_typeIdx);
				var output_capacity = reader.GetInt32(output_capacityIdx);
				var output_num = reader.GetInt32(output_numIdx);
				var output_period = reader.GetInt32(output_periodIdx);
				var box_type = reader.GetInt32(box_typeIdx);
				var box_item_id = reader.GetInt32(box_item_idIdx);
				var box_item_num = reader.GetInt32(box_item_numIdx);
				var box_star_num = reader.GetInt32(box_star_numIdx);
				var reward_max = reader.GetInt32(reward_maxIdx);
				var reward_item1 = reader.GetInt32(reward_item1Idx);
				var reward_item2 = reader.GetInt32(reward_item2Idx);
				var reward_item3 = reader.GetInt32(reward_item3Idx);
				var reward_item4 = reader.GetInt32(reward_item4Idx);
				var reward_item5 = reader.GetInt32(reward_item5Idx);
				var reward_item6 = reader.GetInt32(reward_item6Idx);
				var reward_item7 = reader.GetInt32(reward_item7Idx);
				var reward_item8 = reader.GetInt32(reward_item8Idx);
				var reward_item9 = reader.GetInt32(reward_item9Idx);
				var reward_item10 = reader.GetInt32(reward_item10Idx);
				var goal = reader.GetInt32(goalIdx);
				var pre_btl_num = reader.GetInt32(pre_btl_numIdx);
				var aft_btl_num = reader.GetInt32(aft_btl_numIdx);
				var direction = reader.GetInt32(directionIdx);
				var ret_data = new stage_info_data(id, map_id, enemy_power, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, form_id, pve_form, anim1, story_id1, story_id2, story_id3, story_id4, story_id5, anim2, story_id6, story_id7, story_id8, story_id9, story_id10, reward_gold, reward_exp, output_type, output_capacity, output_num, output_period, box_type, box_item_id, box_item_num, box_star_num, reward_max, reward_item1, reward_item2, reward_item3, reward_item4, reward_item5, reward_item6, reward_item7, reward_item8, reward_item9, reward_item10, goal, pre_btl_num, aft_btl_num, direction);
				// There is no existence check here, unlike readData: SortedList.Add throws
				// ArgumentException if the table holds the same id twice, leaving the cache
				// holding only the rows read before it.
				dataMap.Add(id, ret_data);
				// The same instance goes into both collections, so a record found by id and one
				// found by a filter are the same object.
				dataList.Add(ret_data);
			}

			// Closes the shared static connection once every row has been read.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}

		/// <summary>
		/// Empties both collections together so they stay in step; afterwards GetDataById and the
		/// in-memory queries return null and GetDataCount returns 0.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
			dataList.Clear();
		}

		/// <summary>
		/// Returns up to count records starting at the 1-based position star, stopping early at the
		/// end of the list. Example: a list of 5 with star 4 and count 3 yields only the items at
		/// indexes 3 and 4. A count of 0 or less gives an empty list; star must be at least 1,
		/// since star 0 makes j start at -1 and the indexer throws.
		/// </summary>
		static List<stage_info_data> GetListByIndex(List<stage_info_data> list, int star, int count)
		{
			if (null == list)
			{
				return null;
			}
			var ret = new List<stage_info_data>();
			// i counts the records taken and j is the 0-based index, one less than star.
			int i = 0, j = star - 1;

			while (i < count)
			{
				// Running off the end returns what was collected so far instead of throwing.
				if (list.Count <= j)
				{
					return ret;
				}
				ret.Add(list[j]);
				i++;
				j++;
			}

			return ret;
		}

		/// <summary>
		/// Field chosen by the single-column ordered query and read by AscSort and DescSort while
		/// List.Sort runs; being static, it is shared by every sort and holds the last field
		/// chosen.
		/// </summary>
		static System.Reflection.FieldInfo sortField;
		/// <summary>
		/// Ascending comparer for List.Sort that reads the sortField value of both records by
		/// reflection.
		/// </summary>
		static int AscSort(stage_info_data one, stage_info_data two)
		{
			// With no sort field every comparison reports the first record as greater.
			if (null == sortField)
			{
				return 1;
			}
			var val = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				// String fields use string.CompareTo, which compares by the current culture rather
				// than ordinally.
				return val.ToString().CompareTo(sortField.GetValue(two));
			}
			if (sortField.FieldType == typeof(float))
			{
				return Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			if (sortField.FieldType == typeof(int))
			{
				// The value from two arrives boxed; int.CompareTo(object) accepts it because both
				// values come from the same int field.
				return Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			// A field of any other type also yields 1, as with no sort field.
			return 1;
		}
		/// <summary>
		/// Descending comparer: computes the same comparison as AscSort and reverses its sign.
		/// </summary>
		static int DescSort(stage_info_data one, stage_info_data two)
		{
			if (null == sortField)
			{
				return 1;
			}
			// ret stays 0 for a field type none of the branches handles, so such records compare
			// equal here, whereas AscSort returns 1 for them.
			int ret = 0;
			var val = sortField.GetValue(one);
			if (sortField.FieldType == typeof(string))
			{
				ret = val.ToString().CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(float))
			{
				ret = Convert.ToSingle(val).CompareTo(sortField.GetValue(two));
			}
			else if (sortField.FieldType == typeof(int))
			{
				ret = Convert.ToInt32(val).CompareTo(sortField.GetValue(two));
			}
			// Only the sign is kept and flipped: a positive comparison becomes -1 and a negative
			// one 1, so records sort from largest to smallest.
			if (0 < ret)
			{
				return -1;
			}
			if (0 > ret)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Applies op to value (the record's column) and parvalue (the parsed query value). The
		/// recognised operators are "=", "&gt;", "&gt;=", "&lt;", "&lt;=", "&lt;&gt;" and "!="; any
		/// other text, such as "==", leaves the result false and so excludes every row.
		/// </summary>
		static bool IntJudge(int value, string op, int parvalue)
		{
			bool ret = false;
			if ("" + "=" == op)
			{
				ret = value == parvalue;
			}
			else if ("" + ">" == op)
			{
				ret = value > parvalue;
			}
			else if ("" + ">=" == op)
			{
				ret = value >= parvalue;
			}
			else if ("" + "<" == op)
			{
				ret = value < parvalue;
			}
			else if ("" + "<=" == op)
			{
				ret = value <= parvalue;
			}
			else if ("" + "<>" == op || "" + "!=" == op)
			{
				// Both spellings of not-equal are accepted.
				ret = value != parvalue;
			}
			return ret;
		}
		/// <summary>
		/// Float counterpart of IntJudge with the same operator set and the same false result for
		/// unrecognised operators.
		/// </summary>
		static bool FloatJudge(float value, string op, float parvalue)
		{
			bool ret = false;
			if ("" + "=" == op)
			{
				// float.Epsilon is the smallest positive float, so this holds only when the
				// difference is below it, which in practice means identical values.
				ret = Math.Abs(value - parvalue) < float.Epsilon;
			}
			else if ("" + ">" == op)
			{
				ret = value > parvalue;
			}
			else if ("" + ">=" == op)
			{
				ret = value >= parvalue;
			}
			else if ("" + "<" == op)
			{
				ret = value < parvalue;
			}
			else if ("" + "<=" == op)
			{
				ret = value <= parvalue;
			}
			else if ("" + "<>" == op || "" + "!=" == op)
			{
				ret = Math.Abs(value - parvalue) > float.Epsilon;
			}
			return ret;
		}
		/// <summary>
		/// Supports only equality and inequality, using the ordinal string == operator; ordering
		/// operators such as "&gt;" on a string column return false and exclude the row.
		/// </summary>
		static bool StringJudge(string value, string op, string parvalue)
		{
			bool ret = false;
			if ("" + "=" == op)
			{
				ret = value == parvalue;
			}
			else if ("" + "<>" == op || "" + "!=" == op)
			{
				ret = value != parvalue;
			}
			return ret;
		}
	}
}
