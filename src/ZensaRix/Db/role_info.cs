using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace ZensaRix.Db
{
    public partial class role_info
    {
        /// <summary>
        /// Table name shared by the full-table load and by the SQL path taken for multi-column
        /// ordering; it must match the table in the static database.
        /// </summary>
        private const string tableName = "role_info";
        
        /// <summary>
        /// Keyed by id and kept sorted by id. LoadAllData adds with Add, so a repeated id in the
        /// table throws there, while readData skips ids already present.
        /// </summary>
        public static SortedList<int,role_info_data> dataMap = new SortedList<int,role_info_data>();
        /// <summary>
        /// Holds the records in the order the reader returned them, not by id. Every in-memory
        /// query and the sort-by-one-field path walk this list, so its order sets the order of
        /// unsorted results.
        /// </summary>
        public static List<role_info_data> dataList = new List<role_info_data>();
        /// <summary>
        /// Counts the loaded records, which is zero until LoadAllData has run or after
        /// UnLoadAllData.
        /// </summary>
        public static int GetDataCount()
        {
            return dataList.Count;
        }

        /// <summary>
        /// Counts the records matching every condition. col, op and value are read in parallel by
        /// index, so they must be the same length. An empty table gives 0 here because the query
        /// returns null.
        /// </summary>
        public static int GetDataCount(string [] col, string [] op, string [] value)
        {
            List<role_info_data> list = GetDataByQuery(col, op, value);
            if (list == null)
                return 0;
            return list.Count;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, so callers must check the result.
        /// </summary>
        public static role_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Builds records from a reader already positioned before its first row, usually one from
        /// an SQL select. Each row goes into the returned list. It is also merged into dataMap and
        /// dataList when not already there, so a query can grow the cache.
        /// </summary>
        private static List<role_info_data> readData(SqliteDataReader reader)
        {
            List<role_info_data> resultList = new List<role_info_data>();
            // Ordinals are looked up once by column name. A column missing from the result set
            // makes GetOrdinal throw before any row is read.
            int idIndex = reader.GetOrdinal("id");
            int base_nameIndex = reader.GetOrdinal("base_name");
            int restrictionIndex = reader.GetOrdinal("restriction");
            int brain_typeIndex = reader.GetOrdinal("brain_type");
            int ph_atkIndex = reader.GetOrdinal("ph_atk");
            int mg_atkIndex = reader.GetOrdinal("mg_atk");
            int ph_defIndex = reader.GetOrdinal("ph_def");
            int mg_defIndex = reader.GetOrdinal("mg_def");
            int hpIndex = reader.GetOrdinal("hp");
            int hit_rateIndex = reader.GetOrdinal("hit_rate");
            int dodgeIndex = reader.GetOrdinal("dodge");
            int critIndex = reader.GetOrdinal("crit");
            int anti_critIndex = reader.GetOrdinal("anti_crit");
            int common_atk_typeIndex = reader.GetOrdinal("common_atk_type");
            int common_atk_ph_ratioIndex = reader.GetOrdinal("common_atk_ph_ratio");
            int common_atk_mg_ratioIndex = reader.GetOrdinal("common_atk_mg_ratio");
            int skill_atk_typeIndex = reader.GetOrdinal("skill_atk_type");
            int skill_atk_ph_ratioIndex = reader.GetOrdinal("skill_atk_ph_ratio");
            int skill_atk_mg_ratioIndex = reader.GetOrdinal("skill_atk_mg_ratio");
            int move_speedIndex = reader.GetOrdinal("move_speed");
            int attack_speedIndex = reader.GetOrdinal("attack_speed");
            int max_attack_scopeIndex = reader.GetOrdinal("max_attack_scope");
            int min_attack_scopeIndex = reader.GetOrdinal("min_attack_scope");
            int damage_radiusIndex = reader.GetOrdinal("damage_radius");
            int search_scopeIndex = reader.GetOrdinal("search_scope");
            int spaceIndex = reader.GetOrdinal("space");
            int ph_atk_upIndex = reader.GetOrdinal("ph_atk_up");
            int mg_atk_upIndex = reader.GetOrdinal("mg_atk_up");
            int ph_def_upIndex = reader.GetOrdinal("ph_def_up");
            int mg_def_upIndex = reader.GetOrdinal("mg_def_up");
            int health_upIndex = reader.GetOrdinal("health_up");
            int army_limit0Index = reader.GetOrdinal("army_limit0");
            int army_limit1Index = reader.GetOrdinal("army_limit1");
            int army_limit2Index = reader.GetOrdinal("army_limit2");
            int army_limit3Index = reader.GetOrdinal("army_limit3");
            int army_limit4Index = reader.GetOrdinal("army_limit4");
            int army_limit5Index = reader.GetOrdinal("army_limit5");
            int up_star1Index = reader.GetOrdinal("up_star1");
            int up_star2Index = reader.GetOrdinal("up_star2");
            int up_star3Index = reader.GetOrdinal("up_star3");
            int up_star4Index = reader.GetOrdinal("up_star4");
            int up_star5Index = reader.GetOrdinal("up_star5");
            int soldiers_careerIndex = reader.GetOrdinal("soldiers_career");
            int step_up10Index = reader.GetOrdinal("step_up10");
            int step_up11Index = reader.GetOrdinal("step_up11");
            int step_up12Index = reader.GetOrdinal("step_up12");
            int step_up13Index = reader.GetOrdinal("step_up13");
            int step_up14Index = reader.GetOrdinal("step_up14");
            int step_up15Index = reader.GetOrdinal("step_up15");
            int step_up20Index = reader.GetOrdinal("step_up20");
            int step_up21Index = reader.GetOrdinal("step_up21");
            int step_up22Index = reader.GetOrdinal("step_up22");
            int step_up23Index = reader.GetOrdinal("step_up23");
            int step_up24Index = reader.GetOrdinal("step_up24");
            int step_up25Index = reader.GetOrdinal("step_up25");
            int step_up30Index = reader.GetOrdinal("step_up30");
            int step_up31Index = reader.GetOrdinal("step_up31");
            int step_up32Index = reader.GetOrdinal("step_up32");
            int step_up33Index = reader.GetOrdinal("step_up33");
            int step_up34Index = reader.GetOrdinal("step_up34");
            int step_up35Index = reader.GetOrdinal("step_up35");
            int step_up40Index = reader.GetOrdinal("step_up40");
            int step_up41Index = reader.GetOrdinal("step_up41");
            int step_up42Index = reader.GetOrdinal("step_up42");
            int step_up43Index = reader.GetOrdinal("step_up43");
            int step_up44Index = reader.GetOrdinal("step_up44");
            int step_up45Index = reader.GetOrdinal("step_up45");
            int step_up50Index = reader.GetOrdinal("step_up50");
            int step_up51Index = reader.GetOrdinal("step_up51");
            int step_up52Index = reader.GetOrdinal("step_up52");
            int step_up53Index = reader.GetOrdinal("step_up53");
            int step_up54Index = reader.GetOrdinal("step_up54");
            int step_up55Index = reader.GetOrdinal("step_up55");
            int role_typeIndex = reader.GetOrdinal("role_type");
            int role_nameIndex = reader.GetOrdinal("role_name");
            int nicknameIndex = reader.GetOrdinal("nickname");
            int role_describeIndex = reader.GetOrdinal("role_describe");
            int hero_desIndex = reader.GetOrdinal("hero_des");
            int icon_nameIndex = reader.GetOrdinal("icon_name");
            int avatar_nameIndex = reader.GetOrdinal("avatar_name");
            int scale_factor_menuIndex = reader.GetOrdinal("scale_factor_menu");
            int scale_factor_battleIndex = reader.GetOrdinal("scale_factor_battle");
            int action_nameIndex = reader.GetOrdinal("action_name");
            int line_rushIndex = reader.GetOrdinal("line_rush");
            int line_retreatIndex = reader.GetOrdinal("line_retreat");
            int line_skillIndex = reader.GetOrdinal("line_skill");
            int bullet_resIndex = reader.GetOrdinal("bullet_res");
            int skill_id1Index = reader.GetOrdinal("skill_id1");
            int skill_id2Index = reader.GetOrdinal("skill_id2");
            int skill_id3Index = reader.GetOrdinal("skill_id3");
            int skill_id4Index = reader.GetOrdinal("skill_id4");
            int skill_id5Index = reader.GetOrdinal("skill_id5");
            int atk_angerIndex = reader.GetOrdinal("atk_anger");
            int kill_angerIndex = reader.GetOrdinal("kill_anger");
            int hit_angerIndex = reader.GetOrdinal("hit_anger");
            int titleIndex = reader.GetOrdinal("title");
            int backgroundIndex = reader.GetOrdinal("background");
            // Reads all rows in order. A NULL in any column makes the typed getter throw, because
            // no column is checked for DBNull.
            while(reader.Read())
            {
                // Each column is read with the getter for its field's declared type. Changing a
                // field's type here also means changing the constructor and the query branch that
                // tests that field.
                int id = reader.GetInt32(idIndex);
                string base_name = reader.GetString(base_nameIndex);
                int restriction = reader.GetInt32(restrictionIndex);
                int brain_type = reader.GetInt32(brain_typeIndex);
                int ph_atk = reader.GetInt32(ph_atkIndex);
                int mg_atk = reader.GetInt32(mg_atkIndex);
                int ph_def = reader.GetInt32(ph_defIndex);
                int mg_def = reader.GetInt32(mg_defIndex);
                int hp = reader.GetInt32(hpIndex);
                int hit_rate = reader.GetInt32(hit_rateIndex);
                int dodge = reader.GetInt32(dodgeIndex);
                int crit = reader.GetInt32(critIndex);
                int anti_crit = reader.GetInt32(anti_critIndex);
                int common_atk_type = reader.GetInt32(common_atk_typeIndex);
                int common_atk_ph_ratio = reader.GetInt32(common_atk_ph_ratioIndex);
                int common_atk_mg_ratio = reader.GetInt32(common_atk_mg_ratioIndex);
                int skill_atk_type = reader.GetInt32(skill_atk_typeIndex);
                int skill_atk_ph_ratio = reader.GetInt32(skill_atk_ph_ratioIndex);
                int skill_atk_mg_ratio = reader.GetInt32(skill_atk_mg_ratioIndex);
                int move_speed = reader.GetInt32(move_speedIndex);
                int attack_speed = reader.GetInt32(attack_speedIndex);
                int max_attack_scope = reader.GetInt32(max_attack_scopeIndex);
                int min_attack_scope = reader.GetInt32(min_attack_scopeIndex);
                int damage_radius = reader.GetInt32(damage_radiusIndex);
                int search_scope = reader.GetInt32(search_scopeIndex);
                int space = reader.GetInt32(spaceIndex);
                int ph_atk_up = reader.GetInt32(ph_atk_upIndex);
                int mg_atk_up = reader.GetInt32(mg_atk_upIndex);
                int ph_def_up = reader.GetInt32(ph_def_upIndex);
                int mg_def_up = reader.GetInt32(mg_def_upIndex);
                int health_up = reader.GetInt32(health_upIndex);
                int army_limit0 = reader.GetInt32(army_limit0Index);
                int army_limit1 = reader.GetInt32(army_limit1Index);
                int army_limit2 = reader.GetInt32(army_limit2Index);
                int army_limit3 = reader.GetInt32(army_limit3Index);
                int army_limit4 = reader.GetInt32(army_limit4Index);
                int army_limit5 = reader.GetInt32(army_limit5Index);
                int up_star1 = reader.GetInt32(up_star1Index);
                int up_star2 = reader.GetInt32(up_star2Index);
                int up_star3 = reader.GetInt32(up_star3Index);
                int up_star4 = reader.GetInt32(up_star4Index);
                int up_star5 = reader.GetInt32(up_star5Index);
                int soldiers_career = reader.GetInt32(soldiers_careerIndex);
                int step_up10 = reader.GetInt32(step_up10Index);
                int step_up11 = reader.GetInt32(step_up11Index);
                int step_up12 = reader.GetInt32(step_up12Index);
                int step_up13 = reader.GetInt32(step_up13Index);
                int step_up14 = reader.GetInt32(step_up14Index);
                int step_up15 = reader.GetInt32(step_up15Index);
                int step_up20 = reader.GetInt32(step_up20Index);
                int step_up21 = reader.GetInt32(step_up21Index);
                int step_up22 = reader.GetInt32(step_up22Index);
                int step_up23 = reader.GetInt32(step_up23Index);
                int step_up24 = reader.GetInt32(step_up24Index);
                int step_up25 = reader.GetInt32(step_up25Index);
                int step_up30 = reader.GetInt32(step_up30Index);
                int step_up31 = reader.GetInt32(step_up31Index);
                int step_up32 = reader.GetInt32(step_up32Index);
                int step_up33 = reader.GetInt32(step_up33Index);
                int step_up34 = reader.GetInt32(step_up34Index);
                int step_up35 = reader.GetInt32(step_up35Index);
                int step_up40 = reader.GetInt32(step_up40Index);
                int step_up41 = reader.GetInt32(step_up41Index);
                int step_up42 = reader.GetInt32(step_up42Index);
                int step_up43 = reader.GetInt32(step_up43Index);
                int step_up44 = reader.GetInt32(step_up44Index);
                int step_up45 = reader.GetInt32(step_up45Index);
                int step_up50 = reader.GetInt32(step_up50Index);
                int step_up51 = reader.GetInt32(step_up51Index);
                int step_up52 = reader.GetInt32(step_up52Index);
                int step_up53 = reader.GetInt32(step_up53Index);
                int step_up54 = reader.GetInt32(step_up54Index);
                int step_up55 = reader.GetInt32(step_up55Index);
                int role_type = reader.GetInt32(role_typeIndex);
                // role_name, nickname, role_describe and hero_des are stored as integers, not
                // text, so filters on them compare as numbers.
                int role_name = reader.GetInt32(role_nameIndex);
                int nickname = reader.GetInt32(nicknameIndex);
                int role_describe = reader.GetInt32(role_describeIndex);
                int hero_des = reader.GetInt32(hero_desIndex);
                string icon_name = reader.GetString(icon_nameIndex);
                string avatar_name = reader.GetString(avatar_nameIndex);
                int scale_factor_menu = reader.GetInt32(scale_factor_menuIndex);
                int scale_factor_battle = reader.GetInt32(scale_factor_battleIndex);
                string action_name = reader.GetString(action_nameIndex);
                string line_rush = reader.GetString(line_rushIndex);
                string line_retreat = reader.GetString(line_retreatIndex);
                string line_skill = reader.GetString(line_skillIndex);
                string bullet_res = reader.GetString(bullet_resIndex);
                int skill_id1 = reader.GetInt32(skill_id1Index);
                int skill_id2 = reader.GetInt32(skill_id2Index);
                int skill_id3 = reader.GetInt32(skill_id3Index);
                int skill_id4 = reader.GetInt32(skill_id4Index);
                int skill_id5 = reader.GetInt32(skill_id5Index);
                int atk_anger = reader.GetInt32(atk_angerIndex);
                int kill_anger = reader.GetInt32(kill_angerIndex);
                int hit_anger = reader.GetInt32(hit_angerIndex);
                int title = reader.GetInt32(titleIndex);
                int background = reader.GetInt32(backgroundIndex);

                // The arguments follow the constructor's parameter order exactly. Swapping two
                // neighbouring int columns still compiles but puts values in the wrong fields.
                role_info_data data = new role_info_data(
                    id,base_name,restriction,brain_type,ph_atk,mg_atk,ph_def,mg_def,hp,hit_rate,dodge,crit,anti_crit,common_atk_type,common_atk_ph_ratio,common_atk_mg_ratio,skill_atk_type,skill_atk_ph_ratio,skill_atk_mg_ratio,move_speed,attack_speed,max_attack_scope,min_attack_scope,damage_radius,search_scope,space,ph_atk_up,mg_atk_up,ph_def_up,mg_def_up,health_up,army_limit0,army_limit1,army_limit2,army_limit3,army_limit4,army_limit5,up_star1,up_star2,up_star3,up_star4,up_star5,soldiers_career,step_up10,step_up11,step_up12,step_up13,step_up14,step_up15,step_up20,step_up21,step_up22,step_up23,step_up24,step_up25,step_up30,step_up31,step_up32,step_up33,step_up34,step_up35,step_up40,step_up41,step_up42,step_up43,step_up44,step_up45,step_up50,step_up51,step_up52,step_up53,step_up54,step_up55,role_type,role_name,nickname,role_describe,hero_des,icon_name,avatar_name,scale_factor_menu,scale_factor_battle,action_name,line_rush,line_retreat,line_skill,bullet_res,skill_id1,skill_id2,skill_id3,skill_id4,skill_id5,atk_anger,kill_anger,hit_anger,title,background
                );
                // Keeps the first record read for an id. A later row with the same id goes into
                // resultList but does not replace the cached entry.
                if(!dataMap.ContainsKey(id))
                    dataMap.Add(id,data);
                // Contains uses reference equality on role_info_data, and every row here is a new
                // object. This check therefore uses the cached object, so a second copy of an
                // already cached id does not enter dataList.
                if(!dataList.Contains(dataMap[id]))
                    dataList.Add(dataMap[id]);
                resultList.Add(data);
            }

            // Closes the shared static database accessor after reading, so the reader can't be
            // used after this method returns.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return resultList;
        }

        /// <summary>
        /// One row of role_info. Fields are public and can be changed, and the same instances are
        /// shared between dataMap, dataList and every query result. A change through any one
        /// reference is seen everywhere.
        /// </summary>
        public class role_info_data
        {
            /// <summary>
///英雄ID（英雄编号+品阶编号+化形编号）
/// explain:
///type: int
/// </summary>
            public int id;
            /// <summary>
///英雄基础名称
/// explain:
///type: string
/// </summary>
            public string base_name;
            /// <summary>
///最大携带数量
/// explain:
///type: int
/// </summary>
            public int restriction;
            /// <summary>
///AI类型
/// explain:
///type: int
/// </summary>
            public int brain_type;
            /// <summary>
///物理攻击力
/// explain:
///type: int
/// </summary>
            public int ph_atk;
            /// <summary>
///魔法攻击力
/// explain:
///type: int
/// </summary>
            public int mg_atk;
            /// <summary>
///物理防御力
/// explain:
///type: int
/// </summary>
            public int ph_def;
            /// <summary>
///魔法防御力
/// explain:
///type: int
/// </summary>
            public int mg_def;
            /// <summary>
///生命值
/// explain:
///type: int
/// </summary>
            public int hp;
            /// <summary>
///命中
/// explain:
///type: int
/// </summary>
            public int hit_rate;
            /// <summary>
///闪避
/// explain:
///type: int
/// </summary>
            public int dodge;
            /// <summary>
///暴击
/// explain:
///type: int
/// </summary>
            public int crit;
            /// <summary>
///，抗暴
/// explain:
///type: int
/// </summary>
            public int anti_crit;
            /// <summary>
///普通攻击伤害类型
/// explain:
///type: int
/// </summary>
            public int common_atk_type;
            /// <summary>
///普攻系数-基于物理攻击
/// explain:
///type: int
/// </summary>
            public int common_atk_ph_ratio;
            /// <summary>
///普攻系数-基于魔法攻击
/// explain:
///type: int
/// </summary>
            public int common_atk_mg_ratio;
            /// <summary>
///技能攻击伤害类型
/// explain:
///type: int
/// </summary>
            public int skill_atk_type;
            /// <summary>
///技能系数-基于物理攻击
/// explain:
///type: int
/// </summary>
            public int skill_atk_ph_ratio;
            /// <summary>
///技能系数-基于魔法攻击
/// explain:
///type: int
/// </summary>
            public int skill_atk_mg_ratio;
            /// <summary>
///移动速度（单位：像素/秒(移动300像素需要3/4秒)）
/// explain:
///type: int
/// </summary>
            public int move_speed;
            /// <summary>
///攻击速度（秒）（攻击一次所需要的时间）
/// explain:
///type: int
/// </summary>
            public int attack_speed;
            /// <summary>
///最大攻击距离（像素）
/// explain:
///type: int
/// </summary>
            public int max_attack_scope;
            /// <summary>
///最小攻击距离（像素）
/// explain:
///type: int
/// </summary>
            public int min_attack_scope;
            /// <summary>
///攻击范围半径（单位：像素）
/// explain:
///type: int
/// </summary>
            public int damage_radius;
            /// <summary>
///搜索范围
/// explain:
///type: int
/// </summary>
            public int search_scope;
            /// <summary>
///领队占位
/// explain:
///type: int
/// </summary>
            public int space;
            /// <summary>
///英雄升级时，物理攻击增加的百分点
/// explain:
///type: int
/// </summary>
            public int ph_atk_up;
            /// <summary>
///英雄升级时，魔法攻击增加的百分点
/// explain:
///type: int
/// </summary>
            public int mg_atk_up;
            /// <summary>
///英雄升级时，物理防御增加的百分点
/// explain:
///type: int
/// </summary>
            public int ph_def_up;
            /// <summary>
///英雄升级时，魔法防御增加的百分点
/// explain:
///type: int
/// </summary>
            public int mg_def_up;
            /// <summary>
///英雄升级时，生命值增加的百分点
/// explain:
///type: int
/// </summary>
            public int health_up;
            /// <summary>
///0级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit0;
            /// <summary>
///1级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit1;
            /// <summary>
///2级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit2;
            /// <summary>
///3级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit3;
            /// <summary>
///4级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit4;
            /// <summary>
///5级统领点
/// explain:
///type: int
/// </summary>
            public int army_limit5;
            /// <summary>
///升星到1星需要碎片数量
/// explain:
///type: int
/// </summary>
            public int up_star1;
            /// <summary>
///升星到2星需要碎片数量
/// explain:
///type: int
/// </summary>
            public int up_star2;
            /// <summary>
///升星到3星需要碎片数量
/// explain:
///type: int
/// </summary>
            public int up_star3;
            /// <summary>
///升星到4星需要碎片数量
/// explain:
///type: int
/// </summary>
            public int up_star4;
            /// <summary>
///升星到5星需要碎片数量
/// explain:
///type: int
/// </summary>
            public int up_star5;
            /// <summary>
///兵源职业
/// explain:
///type: int
/// </summary>
            public int soldiers_career;
            /// <summary>
///进化时需要的物品10
/// explain:
///type: int
/// </summary>
            public int step_up10;
            /// <summary>
///进化时需要的物品11
/// explain:
///type: int
/// </summary>
            public int step_up11;
            /// <summary>
///进化时需要的物品12
/// explain:
///type: int
/// </summary>
            public int step_up12;
            /// <summary>
///进化时需要的物品13
/// explain:
///type: int
/// </summary>
            public int step_up13;
            /// <summary>
///进化时需要的物品14
/// explain:
///type: int
/// </summary>
            public int step_up14;
            /// <summary>
///进化时需要的物品15
/// explain:
///type: int
/// </summary>
            public int step_up15;
            /// <summary>
///进化时需要的物品20
/// explain:
///type: int
/// </summary>
            public int step_up20;
            /// <summary>
///进化时需要的物品21
/// explain:
///type: int
/// </summary>
            public int step_up21;
            /// <summary>
///进化时需要的物品22
/// explain:
///type: int
/// </summary>
            public int step_up22;
            /// <summary>
///进化时需要的物品23
/// explain:
///type: int
/// </summary>
            public int step_up23;
            /// <summary>
///进化时需要的物品24
/// explain:
///type: int
/// </summary>
            public int step_up24;
            /// <summary>
///进化时需要的物品25
/// explain:
///type: int
/// </summary>
            public int step_up25;
            /// <summary>
///进化时需要的物品30
/// explain:
///type: int
/// </summary>
            public int step_up30;
            /// <summary>
///进化时需要的物品31
/// explain:
///type: int
/// </summary>
            public int step_up31;
            /// <summary>
///进化时需要的物品32
/// explain:
///type: int
/// </summary>
            public int step_up32;
            /// <summary>
///进化时需要的物品33
/// explain:
///type: int
/// </summary>
            public int step_up33;
            /// <summary>
///进化时需要的物品34
/// explain:
///type: int
/// </summary>
            public int step_up34;
            /// <summary>
///进化时需要的物品35
/// explain:
///type: int
/// </summary>
            public int step_up35;
            /// <summary>
///进化时需要的物品40
/// explain:
///type: int
/// </summary>
            public int step_up40;
            /// <summary>
///进化时需要的物品41
/// explain:
///type: int
/// </summary>
            public int step_up41;
            /// <summary>
///进化时需要的物品42
/// explain:
///type: int
/// </summary>
            public int step_up42;
            /// <summary>
///进化时需要的物品43
/// explain:
///type: int
/// </summary>
            public int step_up43;
            /// <summary>
///进化时需要的物品44
/// explain:
///type: int
/// </summary>
            public int step_up44;
            /// <summary>
///进化时需要的物品45
/// explain:
///type: int
/// </summary>
            public int step_up45;
            /// <summary>
///进化时需要的物品50
/// explain:
///type: int
/// </summary>
            public int step_up50;
            /// <summary>
///进化时需要的物品51
/// explain:
///type: int
/// </summary>
            public int step_up51;
            /// <summary>
///进化时需要的物品52
/// explain:
///type: int
/// </summary>
            public int step_up52;
            /// <summary>
///进化时需要的物品53
/// explain:
///type: int
/// </summary>
            public int step_up53;
            /// <summary>
///进化时需要的物品54
/// explain:
///type: int
/// </summary>
            public int step_up54;
            /// <summary>
///进化时需要的物品55
/// explain:
///type: int
/// </summary>
            public int step_up55;
            /// <summary>
///角色类型-自然
/// explain:
///type: int
/// </summary>
            public int role_type;
            /// <summary>
///角色引导名字
/// explain:
///type: int
/// </summary>
            public int role_name;
            /// <summary>
///角色昵称
/// explain:
///type: int
/// </summary>
            public int nickname;
            /// <summary>
///角色简介
/// explain:
///type: int
/// </summary>
            public int role_describe;
            /// <summary>
///战斗后描述
/// explain:
///type: int
/// </summary>
            public int hero_des;
            /// <summary>
///头像图标名
/// explain:
///type: string
/// </summary>
            public string icon_name;
            /// <summary>
///角色头像图标名
/// explain:
///type: string
/// </summary>
            public string avatar_name;
            /// <summary>
///在菜单显示时的缩放因子   企划调整的该系数
/// explain:
///type: int
/// </summary>
            public int scale_factor_menu;
            /// <summary>
///在战斗中显示时的缩放因子 企划调整的该系数
/// explain:
///type: int
/// </summary>
            public int scale_factor_battle;
            /// <summary>
///动作名字
/// explain:
///type: string
/// </summary>
            public string action_name;
            /// <summary>
///冲锋线
/// explain:
///type: string
/// </summary>
            public string line_rush;
            /// <summary>
///撤退线
/// explain:
///type: string
/// </summary>
            public string line_retreat;
            /// <summary>
///技能线
/// explain:
///type: string
/// </summary>
            public string line_skill;
            /// <summary>
///弹出资源
/// explain:
///type: string
/// </summary>
            public string bullet_res;
            /// <summary>
///技能1
/// explain:
///type: int
/// </summary>
            public int skill_id1;
            /// <summary>
///技能2
/// explain:
///type: int
/// </summary>
            public int skill_id2;
            /// <summary>
///技能3
/// explain:
///type: int
/// </summary>
            public int skill_id3;
            /// <summary>
///技能4
/// explain:
///type: int
/// </summary>
            public int skill_id4;
            /// <summary>
///技能5
/// explain:
///type: int
/// </summary>
            public int skill_id5;
            /// <summary>
///通过攻击动作得到的怒气
/// explain:
///type: int
/// </summary>
            public int atk_anger;
            /// <summary>
///通过击杀怪物得到的怒气
/// explain:
///type: int
/// </summary>
            public int kill_anger;
            /// <summary>
///通过被攻击得到的怒气
/// explain:
///type: int
/// </summary>
            public int hit_anger;
            /// <summary>
///头衔名称
/// explain:
///type: int
/// </summary>
            public int title;
            /// <summary>
///英雄背景图标
/// explain:
///type: int
/// </summary>
            public int background;
            /// <summary>
            /// Leaves every field at its default: 0 for ints and null for strings.
            /// </summary>
            public role_info_data()
            {
            }
            /// <summary>
            /// Copies each argument into the field of the same name with no checks. Callers must
            /// pass the arguments in this exact order.
            /// </summary>
            public role_info_data(int id,string base_name,int restriction,int brain_type,int ph_atk,int mg_atk,int ph_def,int mg_def,int hp,int hit_rate,int dodge,int crit,int anti_crit,int common_atk_type,int common_atk_ph_ratio,int common_atk_mg_ratio,int skill_atk_type,int skill_atk_ph_ratio,int skill_atk_mg_ratio,int move_speed,int attack_speed,int max_attack_scope,int min_attack_scope,int damage_radius,int search_scope,int space,int ph_atk_up,int mg_atk_up,int ph_def_up,int mg_def_up,int health_up,int army_limit0,int army_limit1,int army_limit2,int army_limit3,int army_limit4,int army_limit5,int up_star1,int up_star2,int up_star3,int up_star4,int up_star5,int soldiers_career,int step_up10,int step_up11,int step_up12,int step_up13,int step_up14,int step_up15,int step_up20,int step_up21,int step_up22,int step_up23,int step_up24,int step_up25,int step_up30,int step_up31,int step_up32,int step_up33,int step_up34,int step_up35,int step_up40,int step_up41,int step_up42,int step_up43,int step_up44,int step_up45,int step_up50,int step_up51,int step_up52,int step_up53,int step_up54,int step_up55,int role_type,int role_name,int nickname,int role_describe,int hero_des,string icon_name,string avatar_name,int scale_factor_menu,int scale_factor_battle,string action_name,string line_rush,string line_retreat,string line_skill,string bullet_res,int skill_id1,int skill_id2,int skill_id3,int skill_id4,int skill_id5,int atk_anger,int kill_anger,int hit_anger,int title,int background)
            {
                this.id=id;
                this.base_name=base_name;
                this.restriction=restriction;
                this.brain_type=brain_type;
                this.ph_atk=ph_atk;
                this.mg_atk=mg_atk;
                this.ph_def=ph_def;
                this.mg_def=mg_def;
                this.hp=hp;
                this.hit_rate=hit_rate;
                this.dodge=dodge;
                this.crit=crit;
                this.anti_crit=anti_crit;
                this.common_atk_type=common_atk_type;
                this.common_atk_ph_ratio=common_atk_ph_ratio;
                this.common_atk_mg_ratio=common_atk_mg_ratio;
                this.skill_atk_type=skill_atk_type;
                this.skill_atk_ph_ratio=skill_atk_ph_ratio;
                this.skill_atk_mg_ratio=skill_atk_mg_ratio;
                this.move_speed=move_speed;
                this.attack_speed=attack_speed;
                this.max_attack_scope=max_attack_scope;
                this.min_attack_scope=min_attack_scope;
                this.damage_radius=damage_radius;
                this.search_scope=search_scope;
                this.space=space;
                this.ph_atk_up=ph_atk_up;
                this.mg_atk_up=mg_atk_up;
                this.ph_def_up=ph_def_up;
                this.mg_def_up=mg_def_up;
                this.health_up=health_up;
                this.army_limit0=army_limit0;
                this.army_limit1=army_limit1;
                this.army_limit2=army_limit2;
                this.army_limit3=army_limit3;
                this.army_limit4=army_limit4;
                this.army_limit5=army_limit5;
                this.up_star1=up_star1;
                this.up_star2=up_star2;
                this.up_star3=up_star3;
                this.up_star4=up_star4;
                this.up_star5=up_star5;
                this.soldiers_career=soldiers_career;
                this.step_up10=step_up10;
                this.step_up11=step_up11;
                this.step_up12=step_up12;
                this.step_up13=step_up13;
                this.step_up14=step_up14;
                this.step_up15=step_up15;
                this.step_up20=step_up20;
                this.step_up21=step_up21;
                this.step_up22=step_up22;
                this.step_up23=step_up23;
                this.step_up24=step_up24;
                this.step_up25=step_up25;
                this.step_up30=step_up30;
                this.step_up31=step_up31;
                this.step_up32=step_up32;
                this.step_up33=step_up33;
                this.step_up34=step_up34;
                this.step_up35=step_up35;
                this.step_up40=step_up40;
                this.step_up41=step_up41;
                this.step_up42=step_up42;
                this.step_up43=step_up43;
                this.step_up44=step_up44;
                this.step_up45=step_up45;
                this.step_up50=step_up50;
                this.step_up51=step_up51;
                this.step_up52=step_up52;
                this.step_up53=step_up53;
                this.step_up54=step_up54;
                this.step_up55=step_up55;
                this.role_type=role_type;
                this.role_name=role_name;
                this.nickname=nickname;
                this.role_describe=role_describe;
                this.hero_des=hero_des;
                this.icon_name=icon_name;
                this.avatar_name=avatar_name;
                this.scale_factor_menu=scale_factor_menu;
                this.scale_factor_battle=scale_factor_battle;
                this.action_name=action_name;
                this.line_rush=line_rush;
                this.line_retreat=line_retreat;
                this.line_skill=line_skill;
                this.bullet_res=bullet_res;
                this.skill_id1=skill_id1;
                this.skill_id2=skill_id2;
                this.skill_id3=skill_id3;
                this.skill_id4=skill_id4;
                this.skill_id5=skill_id5;
                this.atk_anger=atk_anger;
                this.kill_anger=kill_anger;
                this.hit_anger=hit_anger;
                this.title=title;
                this.background=background;
            }
        }

    }
}
