using System;
using System.Reflection;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{

    public class stage_activity_info
    {
      private static FieldInfo sortField;
      private const string tableName = "stage_activity_info";

      public stage_activity_info() { }
      public class stage_activity_info_data
      {
          /* @va.按照关卡账号自动生成关卡id */
          public int id ;
          /* @va.关卡序号，自动生成 */
          public int stage_id ;
          /* @va.关卡敌人基本值，用于计算 */
          public int enemy_power ;
          /* @va.对应活动数据库ID */
          public int activity_id ;
          /* @va.位置ID */
          public int pos_id ;
          /* @va.难度级数 */
          public int difficulty ;
          /* @va.名称 */
          public int name ;
          /* @va.描述 */
          public int description ;
          /* @va.图标 */
          public string pic ;
          /* @va.类型 */
          public int type ;
          /* @va.等级限制 */
          public int level ;
          /* @va.0表示每天不开 1表示开 */
          public int Monday ;
          /* @va.0表示每天不开 1表示开 */
          public int Tuesday ;
          /* @va.0表示每天不开 1表示开 */
          public int Wednesday ;
          /* @va.0表示每天不开 1表示开 */
          public int Thursday ;
          /* @va.0表示每天不开 1表示开 */
          public int Friday ;
          /* @va.0表示每天不开 1表示开 */
          public int Saturday ;
          /* @va.0表示每天不开 1表示开 */
          public int Sunday ;
          /* @va.开始时间 */
          public int open_time ;
          /* @va.闯关消耗 */
          public int energy ;
          /* @va.次数上限，黄金城一类的挑战次数上限 */
          public int limits ;
          /* @va.地图文件名 */
          public string s_map_file ;
          /* @va.该关卡开启全局天气类型，例如﻿1.RANDOM_NORMAL_STORM_COMBINE    ﻿2.RANDOM_SMOGMIST_NORMAL_RAIN    ﻿3.RANDOM_THUNDER_HEAV.. */
          public string s_weather ;
          /* @va.关卡ID，开启关卡调对应的关卡列表 */
          public int form_id ;
          /* @va.类型，0表示进入topHero列表 1表示进入normalList列表 */
          public int act_form ;
          /* @va.奖励：金币数量 */
          public int reward_gold ;
          /* @va.奖励：经验数量 */
          public int reward_exp ;
          /* @va.奖励：通关奖励池数量 */
          public int reward_max ;
          /* @va.奖励1：物品ID */
          public int reward_item1 ;
          /* @va.奖励1：物品数量 */
          public int reward_num1 ;
          /* @va.奖励1：物品默认权值 */
          public int reward_ratio1 ;
          /* @va.奖励2：物品ID */
          public int reward_item2 ;
          /* @va.奖励2：物品数量 */
          public int reward_num2 ;
          /* @va.奖励2：物品默认权值 */
          public int reward_ratio2 ;
          /* @va.奖励3：物品ID */
          public int reward_item3 ;
          /* @va.奖励3：物品数量 */
          public int reward_num3 ;
          /* @va.奖励3：物品默认权值 */
          public int reward_ratio3 ;
          /* @va.奖励4：物品ID */
          public int reward_item4 ;
          /* @va.奖励4：物品数量 */
          public int reward_num4 ;
          /* @va.奖励4：物品默认权值 */
          public int reward_ratio4 ;
          /* @va.奖励5：物品ID */
          public int reward_item5 ;
          /* @va.奖励5：物品数量 */
          public int reward_num5 ;
          /* @va.奖励5：物品默认权值 */
          public int reward_ratio5 ;
          /* @va.奖励6：物品ID */
          public int reward_item6 ;
          /* @va.奖励6：物品数量 */
          public int reward_num6 ;
          /* @va.奖励6：物品默认权值 */
          public int reward_ratio6 ;
          /* @va.奖励7：物品ID */
          public int reward_item7 ;
          /* @va.奖励7：物品数量 */
          public int reward_num7 ;
          /* @va.奖励7：物品默认权值 */
          public int reward_ratio7 ;
          /* @va.奖励8：物品ID */
          public int reward_item8 ;
          /* @va.奖励8：物品数量 */
          public int reward_num8 ;
          /* @va.奖励8：物品默认权值 */
          public int reward_ratio8 ;
          /* @va.奖励9：物品ID */
          public int reward_item9 ;
          /* @va.奖励9：物品数量 */
          public int reward_num9 ;
          /* @va.奖励9：物品默认权值 */
          public int reward_ratio9 ;
          /* @va.奖励10：物品ID */
          public int reward_item10 ;
          /* @va.奖励10：物品数量 */
          public int reward_num10 ;
          /* @va.奖励10：物品默认权值 */
          public int reward_ratio10 ;
          /* @va.完成次数目标 */
          public int goal ;
          /* @va.距离上次清空时间间隔，秒单位 */
          public int cd_time ;
          /* @va.横放竖放：1表示横放 2表示竖放 */
          public int direction ;

          public stage_activity_info_data(int id,int stage_id,int enemy_power,int activity_id,int pos_id,int difficulty,int name,int description,string pic,int type,int level,int Monday,int Tuesday,int Wednesday,int Thursday,int Friday,int Saturday,int Sunday,int open_time,int energy,int limits,string s_map_file,string s_weather,int form_id,int act_form,int reward_gold,int reward_exp,int reward_max,int reward_item1,int reward_num1,int reward_ratio1,int reward_item2,int reward_num2,int reward_ratio2,int reward_item3,int reward_num3,int reward_ratio3,int reward_item4,int reward_num4,int reward_ratio4,int reward_item5,int reward_num5,int reward_ratio5,int reward_item6,int reward_num6,int reward_ratio6,int reward_item7,int reward_num7,int reward_ratio7,int reward_item8,int reward_num8,int reward_ratio8,int reward_item9,int reward_num9,int reward_ratio9,int reward_item10,int reward_num10,int reward_ratio10,int goal,int cd_time,int direction)
         {
              this.id = id;
              this.stage_id = stage_id;
              this.enemy_power = enemy_power;
              this.activity_id = activity_id;
              this.pos_id = pos_id;
              this.difficulty = difficulty;
              this.name = name;
              this.description = description;
              this.pic = pic;
              this.type = type;
              this.level = level;
              this.Monday = Monday;
              this.Tuesday = Tuesday;
              this.Wednesday = Wednesday;
              this.Thursday = Thursday;
              this.Friday = Friday;
              this.Saturday = Saturday;
              this.Sunday = Sunday;
              this.open_time = open_time;
              this.energy = energy;
              this.limits = limits;
              this.s_map_file = s_map_file;
              this.s_weather = s_weather;
              this.form_id = form_id;
              this.act_form = act_form;
              this.reward_gold = reward_gold;
              this.reward_exp = reward_exp;
              this.reward_max = reward_max;
              this.reward_item1 = reward_item1;
              this.reward_num1 = reward_num1;
              this.reward_ratio1 = reward_ratio1;
              this.reward_item2 = reward_item2;
              this.reward_num2 = reward_num2;
              this.reward_ratio2 = reward_ratio2;
              this.reward_item3 = reward_item3;
              this.reward_num3 = reward_num3;
              this.reward_ratio3 = reward_ratio3;
              this.reward_item4 = reward_item4;
              this.reward_num4 = reward_num4;
              this.reward_ratio4 = reward_ratio4;
              this.reward_item5 = reward_item5;
              this.reward_num5 = reward_num5;
              this.reward_ratio5 = reward_ratio5;
              this.reward_item6 = reward_item6;
              this.reward_num6 = reward_num6;
              this.reward_ratio6 = reward_ratio6;
              this.reward_item7 = reward_item7;
              this.reward_num7 = reward_num7;
              this.reward_ratio7 = reward_ratio7;
              this.reward_item8 = reward_item8;
              this.reward_num8 = reward_num8;
              this.reward_ratio8 = reward_ratio8;
              this.reward_item9 = reward_item9;
              this.reward_num9 = reward_num9;
              this.reward_ratio9 = reward_ratio9;
              this.reward_item10 = reward_item10;
              this.reward_num10 = reward_num10;
              this.reward_ratio10 = reward_ratio10;
              this.goal = goal;
              this.cd_time = cd_time;
              this.direction = direction;
         }
         public stage_activity_info_data()
         {

         }
      }

      public static SortedList<int, stage_activity_info_data> dataMap = new SortedList<int, stage_activity_info_data>();
      public static List<stage_activity_info_data> dataList = new List<stage_activity_info_data>();

      public static int GetDataCount()
      {
          return dataList.Count;
      }
      public static int GetDataCount(string[] col, string[] op, string[] value)
      {
          List<stage_activity_info_data> data = GetDataByQuery(col, op, value);
          if (null == data) return 0;
          return data.Count;
      }
      public static stage_activity_info_data GetDataById(int id)
      {
          if (false == dataMap.ContainsKey(id))
          {
              return null;
          }
          return dataMap[id];
      }

      private static List<stage_activity_info_data> readData(SqliteDataReader reader)
      {
           List<stage_activity_info_data> result = new List<stage_activity_info_data>();

           int id = reader.GetOrdinal("id");
           int stage_id = reader.GetOrdinal("stage_id");
           int enemy_power = reader.GetOrdinal("enemy_power");
           int activity_id = reader.GetOrdinal("activity_id");
           int pos_id = reader.GetOrdinal("pos_id");
           int difficulty = reader.GetOrdinal("difficulty");
           int name = reader.GetOrdinal("name");
           int description = reader.GetOrdinal("description");
           int pic = reader.GetOrdinal("pic");
           int type = reader.GetOrdinal("type");
           int level = reader.GetOrdinal("level");
           int Monday = reader.GetOrdinal("Monday");
           int Tuesday = reader.GetOrdinal("Tuesday");
           int Wednesday = reader.GetOrdinal("Wednesday");
           int Thursday = reader.GetOrdinal("Thursday");
           int Friday = reader.GetOrdinal("Friday");
           int Saturday = reader.GetOrdinal("Saturday");
           int Sunday = reader.GetOrdinal("Sunday");
           int open_time = reader.GetOrdinal("open_time");
           int energy = reader.GetOrdinal("energy");
           int limits = reader.GetOrdinal("limits");
           int s_map_file = reader.GetOrdinal("s_map_file");
           int s_weather = reader.GetOrdinal("s_weather");
           int form_id = reader.GetOrdinal("form_id");
           int act_form = reader.GetOrdinal("act_form");
           int reward_gold = reader.GetOrdinal("reward_gold");
           int reward_exp = reader.GetOrdinal("reward_exp");
           int reward_max = reader.GetOrdinal("reward_max");
           int reward_item1 = reader.GetOrdinal("reward_item1");
           int reward_num1 = reader.GetOrdinal("reward_num1");
           int reward_ratio1 = reader.GetOrdinal("reward_ratio1");
           int reward_item2 = reader.GetOrdinal("reward_item2");
           int reward_num2 = reader.GetOrdinal("reward_num2");
           int reward_ratio2 = reader.GetOrdinal("reward_ratio2");
           int reward_item3 = reader.GetOrdinal("reward_item3");
           int reward_num3 = reader.GetOrdinal("reward_num3");
           int reward_ratio3 = reader.GetOrdinal("reward_ratio3");
           int reward_item4 = reader.GetOrdinal("reward_item4");
           int reward_num4 = reader.GetOrdinal("reward_num4");
           int reward_ratio4 = reader.GetOrdinal("reward_ratio4");
           int reward_item5 = reader.GetOrdinal("reward_item5");
           int reward_num5 = reader.GetOrdinal("reward_num5");
           int reward_ratio5 = reader.GetOrdinal("reward_ratio5");
           int reward_item6 = reader.GetOrdinal("reward_item6");
           int reward_num6 = reader.GetOrdinal("reward_num6");
           int reward_ratio6 = reader.GetOrdinal("reward_ratio6");
           int reward_item7 = reader.GetOrdinal("reward_item7");
           int reward_num7 = reader.GetOrdinal("reward_num7");
           int reward_ratio7 = reader.GetOrdinal("reward_ratio7");
           int reward_item8 = reader.GetOrdinal("reward_item8");
           int reward_num8 = reader.GetOrdinal("reward_num8");
           int reward_ratio8 = reader.GetOrdinal("reward_ratio8");
           int reward_item9 = reader.GetOrdinal("reward_item9");
           int reward_num9 = reader.GetOrdinal("reward_num9");
           int reward_ratio9 = reader.GetOrdinal("reward_ratio9");
           int reward_item10 = reader.GetOrdinal("reward_item10");
           int reward_num10 = reader.GetOrdinal("reward_num10");
           int reward_ratio10 = reader.GetOrdinal("reward_ratio10");
           int goal = reader.GetOrdinal("goal");
           int cd_time = reader.GetOrdinal("cd_time");
           int direction = reader.GetOrdinal("direction");

           while (reader.Read())
           {

                int value_id = reader.GetInt32(id);
                int value_stage_id = reader.GetInt32(stage_id);
                int value_enemy_power = reader.GetInt32(enemy_power);
                int value_activity_id = reader.GetInt32(activity_id);
                int value_pos_id = reader.GetInt32(pos_id);
                int value_difficulty = reader.GetInt32(difficulty);
                int value_name = reader.GetInt32(name);
                int value_description = reader.GetInt32(description);
                string value_pic = reader.GetString(pic);
                int value_type = reader.GetInt32(type);
                int value_level = reader.GetInt32(level);
                int value_Monday = reader.GetInt32(Monday);
                int value_Tuesday = reader.GetInt32(Tuesday);
                int value_Wednesday = reader.GetInt32(Wednesday);
                int value_Thursday = reader.GetInt32(Thursday);
                int value_Friday = reader.GetInt32(Friday);
                int value_Saturday = reader.GetInt32(Saturday);
                int value_Sunday = reader.GetInt32(Sunday);
                int value_open_time = reader.GetInt32(open_time);
                int value_energy = reader.GetInt32(energy);
                int value_limits = reader.GetInt32(limits);
                string value_s_map_file = reader.GetString(s_map_file);
                string value_s_weather = reader.GetString(s_weather);
                int value_form_id = reader.GetInt32(form_id);
                int value_act_form = reader.GetInt32(act_form);
                int value_reward_gold = reader.GetInt32(reward_gold);
                int value_reward_exp = reader.GetInt32(reward_exp);
                int value_reward_max = reader.GetInt32(reward_max);
                int value_reward_item1 = reader.GetInt32(reward_item1);
                int value_reward_num1 = reader.GetInt32(reward_num1);
                int value_reward_ratio1 = reader.GetInt32(reward_ratio1);
                int value_reward_item2 = reader.GetInt32(reward_item2);
                int value_reward_num2 = reader.GetInt32(reward_num2);
                int value_reward_ratio2 = reader.GetInt32(reward_ratio2);
                int value_reward_item3 = reader.GetInt32(reward_item3);
                int value_reward_num3 = reader.GetInt32(reward_num3);
                int value_reward_ratio3 = reader.GetInt32(reward_ratio3);
                int value_reward_item4 = reader.GetInt32(reward_item4);
                int value_reward_num4 = reader.GetInt32(reward_num4);
                int value_reward_ratio4 = reader.GetInt32(reward_ratio4);
                int value_reward_item5 = reader.GetInt32(reward_item5);
                int value_reward_num5 = reader.GetInt32(reward_num5);
                int value_reward_ratio5 = reader.GetInt32(reward_ratio5);
                int value_reward_item6 = reader.GetInt32(reward_item6);
                int value_reward_num6 = reader.GetInt32(reward_num6);
                int value_reward_ratio6 = reader.GetInt32(reward_ratio6);
                int value_reward_item7 = reader.GetInt32(reward_item7);
                int value_reward_num7 = reader.GetInt32(reward_num7);
                int value_reward_ratio7 = reader.GetInt32(reward_ratio7);
                int value_reward_item8 = reader.GetInt32(reward_item8);
                int value_reward_num8 = reader.GetInt32(reward_num8);
                int value_reward_ratio8 = reader.GetInt32(reward_ratio8);
                int value_reward_item9 = reader.GetInt32(reward_item9);
                int value_reward_num9 = reader.GetInt32(reward_num9);
                int value_reward_ratio9 = reader.GetInt32(reward_ratio9);
                int value_reward_item10 = reader.GetInt32(reward_item10);
                int value_reward_num10 = reader.GetInt32(reward_num10);
                int value_reward_ratio10 = reader.GetInt32(reward_ratio10);
                int value_goal = reader.GetInt32(goal);
                int value_cd_time = reader.GetInt32(cd_time);
                int value_direction = reader.GetInt32(direction);
                stage_activity_info_data data = new stage_activity_info_data(value_id,value_stage_id,value_enemy_power,value_activity_id,value_pos_id,value_difficulty,value_name,value_description,value_pic,value_type,value_level,value_Monday,value_Tuesday,value_Wednesday,value_Thursday,value_Friday,value_Saturday,value_Sunday,value_open_time,value_energy,value_limits,value_s_map_file,value_s_weather,value_form_id,value_act_form,value_reward_gold,value_reward_exp,value_reward_max,value_reward_item1,value_reward_num1,value_reward_ratio1,value_reward_item2,value_reward_num2,value_reward_ratio2,value_reward_item3,value_reward_num3,value_reward_ratio3,value_reward_item4,value_reward_num4,value_reward_ratio4,value_reward_item5,value_reward_num5,value_reward_ratio5,value_reward_item6,value_reward_num6,value_reward_ratio6,value_reward_item7,value_reward_num7,value_reward_ratio7,value_reward_item8,value_reward_num8,value_reward_ratio8,value_reward_item9,value_reward_num9,value_reward_ratio9,value_reward_item10,value_reward_num10,value_reward_ratio10,value_goal,value_cd_time,value_direction);
                if (false == dataMap.ContainsKey(value_id))
                {
                    dataMap.Add(value_id, data);
                }
                if (false == dataList.Contains(dataMap[value_id])) dataList.Add(dataMap[value_id]);
                result.Add(data);
           }
           DataBaseMgr.GetInstance().staticDBA.Close();
           return result;
      }

      public static stage_activity_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
      {
           if (null == dataList || 0 >= dataList.Count) return null;
           float[] v_value = new float[value.Length];
           int[] i_value = new int[value.Length];
           for (int i = 0, max = value.Length; i < max; i++)
           {
                float.TryParse(value[i], out v_value[i]);
                int.TryParse(value[i], out i_value[i]);
           }
           bool flag = true;
           for (int i = 0, imax = dataList.Count; i < imax; i++)
           {
                flag = true;
                for (int j = 0; j < col.Length; j++)
                {
                     string colName = col[j];
                     if ("id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].id, op[j], i_value[j]);
                     }
                     else if ("stage_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].stage_id, op[j], i_value[j]);
                     }
                     else if ("enemy_power" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].enemy_power, op[j], i_value[j]);
                     }
                     else if ("activity_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].activity_id, op[j], i_value[j]);
                     }
                     else if ("pos_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].pos_id, op[j], i_value[j]);
                     }
                     else if ("difficulty" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].difficulty, op[j], i_value[j]);
                     }
                     else if ("name" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].name, op[j], i_value[j]);
                     }
                     else if ("description" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].description, op[j], i_value[j]);
                     }
                     else if ("pic" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].pic, op[j], value[j]);
                     }
                     else if ("type" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].type, op[j], i_value[j]);
                     }
                     else if ("level" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].level, op[j], i_value[j]);
                     }
                     else if ("Monday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Monday, op[j], i_value[j]);
                     }
                     else if ("Tuesday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Tuesday, op[j], i_value[j]);
                     }
                     else if ("Wednesday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Wednesday, op[j], i_value[j]);
                     }
                     else if ("Thursday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Thursday, op[j], i_value[j]);
                     }
                     else if ("Friday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Friday, op[j], i_value[j]);
                     }
                     else if ("Saturday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Saturday, op[j], i_value[j]);
                     }
                     else if ("Sunday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Sunday, op[j], i_value[j]);
                     }
                     else if ("open_time" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].open_time, op[j], i_value[j]);
                     }
                     else if ("energy" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].energy, op[j], i_value[j]);
                     }
                     else if ("limits" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].limits, op[j], i_value[j]);
                     }
                     else if ("s_map_file" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].s_map_file, op[j], value[j]);
                     }
                     else if ("s_weather" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].s_weather, op[j], value[j]);
                     }
                     else if ("form_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].form_id, op[j], i_value[j]);
                     }
                     else if ("act_form" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].act_form, op[j], i_value[j]);
                     }
                     else if ("reward_gold" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_gold, op[j], i_value[j]);
                     }
                     else if ("reward_exp" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_exp, op[j], i_value[j]);
                     }
                     else if ("reward_max" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_max, op[j], i_value[j]);
                     }
                     else if ("reward_item1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item1, op[j], i_value[j]);
                     }
                     else if ("reward_num1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num1, op[j], i_value[j]);
                     }
                     else if ("reward_ratio1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio1, op[j], i_value[j]);
                     }
                     else if ("reward_item2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item2, op[j], i_value[j]);
                     }
                     else if ("reward_num2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num2, op[j], i_value[j]);
                     }
                     else if ("reward_ratio2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio2, op[j], i_value[j]);
                     }
                     else if ("reward_item3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item3, op[j], i_value[j]);
                     }
                     else if ("reward_num3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num3, op[j], i_value[j]);
                     }
                     else if ("reward_ratio3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio3, op[j], i_value[j]);
                     }
                     else if ("reward_item4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item4, op[j], i_value[j]);
                     }
                     else if ("reward_num4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num4, op[j], i_value[j]);
                     }
                     else if ("reward_ratio4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio4, op[j], i_value[j]);
                     }
                     else if ("reward_item5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item5, op[j], i_value[j]);
                     }
                     else if ("reward_num5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num5, op[j], i_value[j]);
                     }
                     else if ("reward_ratio5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio5, op[j], i_value[j]);
                     }
                     else if ("reward_item6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item6, op[j], i_value[j]);
                     }
                     else if ("reward_num6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num6, op[j], i_value[j]);
                     }
                     else if ("reward_ratio6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio6, op[j], i_value[j]);
                     }
                     else if ("reward_item7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item7, op[j], i_value[j]);
                     }
                     else if ("reward_num7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num7, op[j], i_value[j]);
                     }
                     else if ("reward_ratio7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio7, op[j], i_value[j]);
                     }
                     else if ("reward_item8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item8, op[j], i_value[j]);
                     }
                     else if ("reward_num8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num8, op[j], i_value[j]);
                     }
                     else if ("reward_ratio8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio8, op[j], i_value[j]);
                     }
                     else if ("reward_item9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item9, op[j], i_value[j]);
                     }
                     else if ("reward_num9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num9, op[j], i_value[j]);
                     }
                     else if ("reward_ratio9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio9, op[j], i_value[j]);
                     }
                     else if ("reward_item10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item10, op[j], i_value[j]);
                     }
                     else if ("reward_num10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num10, op[j], i_value[j]);
                     }
                     else if ("reward_ratio10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio10, op[j], i_value[j]);
                     }
                     else if ("goal" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].goal, op[j], i_value[j]);
                     }
                     else if ("cd_time" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].cd_time, op[j], i_value[j]);
                     }
                     else if ("direction" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].direction, op[j], i_value[j]);
                     }

                     if (!flag) break;
                }
                if (flag)
                {
                     return dataList[i];
                }
           }
           return null;
      }
      
      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
      {
           if (null == dataList || 0 >= dataList.Count) return null;
           float[] v_value = new float[value.Length];
           int[] i_value = new int[value.Length];
           for (int i = 0, max = value.Length; i < max; i++)
           {
                float.TryParse(value[i], out v_value[i]);
                int.TryParse(value[i], out i_value[i]);
           }
           List<stage_activity_info_data> result = new List<stage_activity_info_data>();
           bool flag = true;
           for (int i = 0, imax = dataList.Count; i < imax; i++)
           {
                flag = true;
                for (int j = 0; j < col.Length; j++)
                {
                     string colName = col[j];
                     if ("id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].id, op[j], i_value[j]);
                     }
                     else if ("stage_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].stage_id, op[j], i_value[j]);
                     }
                     else if ("enemy_power" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].enemy_power, op[j], i_value[j]);
                     }
                     else if ("activity_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].activity_id, op[j], i_value[j]);
                     }
                     else if ("pos_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].pos_id, op[j], i_value[j]);
                     }
                     else if ("difficulty" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].difficulty, op[j], i_value[j]);
                     }
                     else if ("name" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].name, op[j], i_value[j]);
                     }
                     else if ("description" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].description, op[j], i_value[j]);
                     }
                     else if ("pic" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].pic, op[j], value[j]);
                     }
                     else if ("type" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].type, op[j], i_value[j]);
                     }
                     else if ("level" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].level, op[j], i_value[j]);
                     }
                     else if ("Monday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Monday, op[j], i_value[j]);
                     }
                     else if ("Tuesday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Tuesday, op[j], i_value[j]);
                     }
                     else if ("Wednesday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Wednesday, op[j], i_value[j]);
                     }
                     else if ("Thursday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Thursday, op[j], i_value[j]);
                     }
                     else if ("Friday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Friday, op[j], i_value[j]);
                     }
                     else if ("Saturday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Saturday, op[j], i_value[j]);
                     }
                     else if ("Sunday" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].Sunday, op[j], i_value[j]);
                     }
                     else if ("open_time" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].open_time, op[j], i_value[j]);
                     }
                     else if ("energy" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].energy, op[j], i_value[j]);
                     }
                     else if ("limits" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].limits, op[j], i_value[j]);
                     }
                     else if ("s_map_file" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].s_map_file, op[j], value[j]);
                     }
                     else if ("s_weather" == colName)
                     {
                         flag = flag && StringJudge(dataList[i].s_weather, op[j], value[j]);
                     }
                     else if ("form_id" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].form_id, op[j], i_value[j]);
                     }
                     else if ("act_form" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].act_form, op[j], i_value[j]);
                     }
                     else if ("reward_gold" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_gold, op[j], i_value[j]);
                     }
                     else if ("reward_exp" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_exp, op[j], i_value[j]);
                     }
                     else if ("reward_max" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_max, op[j], i_value[j]);
                     }
                     else if ("reward_item1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item1, op[j], i_value[j]);
                     }
                     else if ("reward_num1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num1, op[j], i_value[j]);
                     }
                     else if ("reward_ratio1" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio1, op[j], i_value[j]);
                     }
                     else if ("reward_item2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item2, op[j], i_value[j]);
                     }
                     else if ("reward_num2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num2, op[j], i_value[j]);
                     }
                     else if ("reward_ratio2" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio2, op[j], i_value[j]);
                     }
                     else if ("reward_item3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item3, op[j], i_value[j]);
                     }
                     else if ("reward_num3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num3, op[j], i_value[j]);
                     }
                     else if ("reward_ratio3" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio3, op[j], i_value[j]);
                     }
                     else if ("reward_item4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item4, op[j], i_value[j]);
                     }
                     else if ("reward_num4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num4, op[j], i_value[j]);
                     }
                     else if ("reward_ratio4" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio4, op[j], i_value[j]);
                     }
                     else if ("reward_item5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item5, op[j], i_value[j]);
                     }
                     else if ("reward_num5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num5, op[j], i_value[j]);
                     }
                     else if ("reward_ratio5" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio5, op[j], i_value[j]);
                     }
                     else if ("reward_item6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item6, op[j], i_value[j]);
                     }
                     else if ("reward_num6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num6, op[j], i_value[j]);
                     }
                     else if ("reward_ratio6" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio6, op[j], i_value[j]);
                     }
                     else if ("reward_item7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item7, op[j], i_value[j]);
                     }
                     else if ("reward_num7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num7, op[j], i_value[j]);
                     }
                     else if ("reward_ratio7" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio7, op[j], i_value[j]);
                     }
                     else if ("reward_item8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item8, op[j], i_value[j]);
                     }
                     else if ("reward_num8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num8, op[j], i_value[j]);
                     }
                     else if ("reward_ratio8" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio8, op[j], i_value[j]);
                     }
                     else if ("reward_item9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item9, op[j], i_value[j]);
                     }
                     else if ("reward_num9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num9, op[j], i_value[j]);
                     }
                     else if ("reward_ratio9" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio9, op[j], i_value[j]);
                     }
                     else if ("reward_item10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_item10, op[j], i_value[j]);
                     }
                     else if ("reward_num10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_num10, op[j], i_value[j]);
                     }
                     else if ("reward_ratio10" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].reward_ratio10, op[j], i_value[j]);
                     }
                     else if ("goal" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].goal, op[j], i_value[j]);
                     }
                     else if ("cd_time" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].cd_time, op[j], i_value[j]);
                     }
                     else if ("direction" == colName)
                     {
                         flag = flag && IntJudge(dataList[i].direction, op[j], i_value[j]);
                     }

                     if (!flag) break;
                }
                if (flag)
                {
                     result.Add(dataList[i]);
                }
           }
           return result;
      }

      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
      {
           if (orderItem.Length > 1)
           {
              SqliteDataReader reader1 = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
              return readData(reader1);
           }
           else
           {
              List<stage_activity_info_data> data = GetDataByQuery(col, op, value);
              if (null == data) return null;
              string fieldName = orderItem[0];
              string orderMethod = orderOp[0];
              sortField = typeof(stage_activity_info_data).GetField(fieldName);
              if ("ASC" == orderMethod.ToUpper())
              {
                 data.Sort(AscSort);
              }
              else
              {
                 data.Sort(DescSort);
              }
              return data;
           }
      }

      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
      {
          return GetListByIndex(GetDataByQuery(col, op, value), start, count);
      }

      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
      {
          return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
      }

      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
      {//暂时不用
          return GetDataByQuery(col, op, value);
      }
      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
      {//暂时不用
          return GetDataByQuery(col, op, value, orderItem, orderOp);
      }
      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
      {//暂时不用
          return GetDataByQuery(col, op, value, start, count);
      }
      public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
      {//暂时不用
          return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
      }

      public static void LoadAllData()
      {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

            int id = reader.GetOrdinal("id");
            int stage_id = reader.GetOrdinal("stage_id");
            int enemy_power = reader.GetOrdinal("enemy_power");
            int activity_id = reader.GetOrdinal("activity_id");
            int pos_id = reader.GetOrdinal("pos_id");
            int difficulty = reader.GetOrdinal("difficulty");
            int name = reader.GetOrdinal("name");
            int description = reader.GetOrdinal("description");
            int pic = reader.GetOrdinal("pic");
            int type = reader.GetOrdinal("type");
            int level = reader.GetOrdinal("level");
            int Monday = reader.GetOrdinal("Monday");
            int Tuesday = reader.GetOrdinal("Tuesday");
            int Wednesday = reader.GetOrdinal("Wednesday");
            int Thursday = reader.GetOrdinal("Thursday");
            int Friday = reader.GetOrdinal("Friday");
            int Saturday = reader.GetOrdinal("Saturday");
            int Sunday = reader.GetOrdinal("Sunday");
            int open_time = reader.GetOrdinal("open_time");
            int energy = reader.GetOrdinal("energy");
            int limits = reader.GetOrdinal("limits");
            int s_map_file = reader.GetOrdinal("s_map_file");
            int s_weather = reader.GetOrdinal("s_weather");
            int form_id = reader.GetOrdinal("form_id");
            int act_form = reader.GetOrdinal("act_form");
            int reward_gold = reader.GetOrdinal("reward_gold");
            int reward_exp = reader.GetOrdinal("reward_exp");
            int reward_max = reader.GetOrdinal("reward_max");
            int reward_item1 = reader.GetOrdinal("reward_item1");
            int reward_num1 = reader.GetOrdinal("reward_num1");
            int reward_ratio1 = reader.GetOrdinal("reward_ratio1");
            int reward_item2 = reader.GetOrdinal("reward_item2");
            int reward_num2 = reader.GetOrdinal("reward_num2");
            int reward_ratio2 = reader.GetOrdinal("reward_ratio2");
            int reward_item3 = reader.GetOrdinal("reward_item3");
            int reward_num3 = reader.GetOrdinal("reward_num3");
            int reward_ratio3 = reader.GetOrdinal("reward_ratio3");
            int reward_item4 = reader.GetOrdinal("reward_item4");
            int reward_num4 = reader.GetOrdinal("reward_num4");
            int reward_ratio4 = reader.GetOrdinal("reward_ratio4");
            int reward_item5 = reader.GetOrdinal("reward_item5");
            int reward_num5 = reader.GetOrdinal("reward_num5");
            int reward_ratio5 = reader.GetOrdinal("reward_ratio5");
            int reward_item6 = reader.GetOrdinal("reward_item6");
            int reward_num6 = reader.GetOrdinal("reward_num6");
            int reward_ratio6 = reader.GetOrdinal("reward_ratio6");
            int reward_item7 = reader.GetOrdinal("reward_item7");
            int reward_num7 = reader.GetOrdinal("reward_num7");
            int reward_ratio7 = reader.GetOrdinal("reward_ratio7");
            int reward_item8 = reader.GetOrdinal("reward_item8");
            int reward_num8 = reader.GetOrdinal("reward_num8");
            int reward_ratio8 = reader.GetOrdinal("reward_ratio8");
            int reward_item9 = reader.GetOrdinal("reward_item9");
            int reward_num9 = reader.GetOrdinal("reward_num9");
            int reward_ratio9 = reader.GetOrdinal("reward_ratio9");
            int reward_item10 = reader.GetOrdinal("reward_item10");
            int reward_num10 = reader.GetOrdinal("reward_num10");
            int reward_ratio10 = reader.GetOrdinal("reward_ratio10");
            int goal = reader.GetOrdinal("goal");
            int cd_time = reader.GetOrdinal("cd_time");
            int direction = reader.GetOrdinal("direction");


            while (reader.Read())
            {              
                int value_id = reader.GetInt32(id);
                int value_stage_id = reader.GetInt32(stage_id);
                int value_enemy_power = reader.GetInt32(enemy_power);
                int value_activity_id = reader.GetInt32(activity_id);
                int value_pos_id = reader.GetInt32(pos_id);
                int value_difficulty = reader.GetInt32(difficulty);
                int value_name = reader.GetInt32(name);
                int value_description = reader.GetInt32(description);
                string value_pic = reader.GetString(pic);
                int value_type = reader.GetInt32(type);
                int value_level = reader.GetInt32(level);
                int value_Monday = reader.GetInt32(Monday);
                int value_Tuesday = reader.GetInt32(Tuesday);
                int value_Wednesday = reader.GetInt32(Wednesday);
                int value_Thursday = reader.GetInt32(Thursday);
                int value_Friday = reader.GetInt32(Friday);
                int value_Saturday = reader.GetInt32(Saturday);
                int value_Sunday = reader.GetInt32(Sunday);
                int value_open_time = reader.GetInt32(open_time);
                int value_energy = reader.GetInt32(energy);
                int value_limits = reader.GetInt32(limits);
                string value_s_map_file = reader.GetString(s_map_file);
                string value_s_weather = reader.GetString(s_weather);
                int value_form_id = reader.GetInt32(form_id);
                int value_act_form = reader.GetInt32(act_form);
                int value_reward_gold = reader.GetInt32(reward_gold);
                int value_reward_exp = reader.GetInt32(reward_exp);
                int value_reward_max = reader.GetInt32(reward_max);
                int value_reward_item1 = reader.GetInt32(reward_item1);
                int value_reward_num1 = reader.GetInt32(reward_num1);
                int value_reward_ratio1 = reader.GetInt32(reward_ratio1);
                int value_reward_item2 = reader.GetInt32(reward_item2);
                int value_reward_num2 = reader.GetInt32(reward_num2);
                int value_reward_ratio2 = reader.GetInt32(reward_ratio2);
                int value_reward_item3 = reader.GetInt32(reward_item3);
                int value_reward_num3 = reader.GetInt32(reward_num3);
                int value_reward_ratio3 = reader.GetInt32(reward_ratio3);
                int value_reward_item4 = reader.GetInt32(reward_item4);
                int value_reward_num4 = reader.GetInt32(reward_num4);
                int value_reward_ratio4 = reader.GetInt32(reward_ratio4);
                int value_reward_item5 = reader.GetInt32(reward_item5);
                int value_reward_num5 = reader.GetInt32(reward_num5);
                int value_reward_ratio5 = reader.GetInt32(reward_ratio5);
                int value_reward_item6 = reader.GetInt32(reward_item6);
                int value_reward_num6 = reader.GetInt32(reward_num6);
                int value_reward_ratio6 = reader.GetInt32(reward_ratio6);
                int value_reward_item7 = reader.GetInt32(reward_item7);
                int value_reward_num7 = reader.GetInt32(reward_num7);
                int value_reward_ratio7 = reader.GetInt32(reward_ratio7);
                int value_reward_item8 = reader.GetInt32(reward_item8);
                int value_reward_num8 = reader.GetInt32(reward_num8);
                int value_reward_ratio8 = reader.GetInt32(reward_ratio8);
                int value_reward_item9 = reader.GetInt32(reward_item9);
                int value_reward_num9 = reader.GetInt32(reward_num9);
                int value_reward_ratio9 = reader.GetInt32(reward_ratio9);
                int value_reward_item10 = reader.GetInt32(reward_item10);
                int value_reward_num10 = reader.GetInt32(reward_num10);
                int value_reward_ratio10 = reader.GetInt32(reward_ratio10);
                int value_goal = reader.GetInt32(goal);
                int value_cd_time = reader.GetInt32(cd_time);
                int value_direction = reader.GetInt32(direction);
                stage_activity_info_data data = new stage_activity_info_data(value_id,value_stage_id,value_enemy_power,value_activity_id,value_pos_id,value_difficulty,value_name,value_description,value_pic,value_type,value_level,value_Monday,value_Tuesday,value_Wednesday,value_Thursday,value_Friday,value_Saturday,value_Sunday,value_open_time,value_energy,value_limits,value_s_map_file,value_s_weather,value_form_id,value_act_form,value_reward_gold,value_reward_exp,value_reward_max,value_reward_item1,value_reward_num1,value_reward_ratio1,value_reward_item2,value_reward_num2,value_reward_ratio2,value_reward_item3,value_reward_num3,value_reward_ratio3,value_reward_item4,value_reward_num4,value_reward_ratio4,value_reward_item5,value_reward_num5,value_reward_ratio5,value_reward_item6,value_reward_num6,value_reward_ratio6,value_reward_item7,value_reward_num7,value_reward_ratio7,value_reward_item8,value_reward_num8,value_reward_ratio8,value_reward_item9,value_reward_num9,value_reward_ratio9,value_reward_item10,value_reward_num10,value_reward_ratio10,value_goal,value_cd_time,value_direction);
                dataMap.Add(value_id, data);
                dataList.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
      }

      public static void UnLoadAllData()
      {
            dataMap.Clear();
            dataList.Clear();
      }

      private static List<stage_activity_info_data> GetListByIndex(List<stage_activity_info_data> list, int star, int count)
      {//从列表第star条（从1开始）起获取count条数据

          if (null == list) return null;
          List<stage_activity_info_data> result = new List<stage_activity_info_data>();
          int getCount = 0;
          int index = star - 1;
          while (getCount < count)
          {
              if (list.Count <= index) return result;
              result.Add(list[index]);
              ++getCount;
              ++index;
          }
          return result;
      }

      private static int AscSort(stage_activity_info_data one, stage_activity_info_data two)
      {
      	  if (null == sortField) return 1;
          var objOne = sortField.GetValue(one);
          if (sortField.FieldType == typeof(string))
          {
              return objOne.ToString().CompareTo(sortField.GetValue(two));
          }
          else if (sortField.FieldType == typeof(float))
          {
              return Convert.ToSingle(objOne).CompareTo(sortField.GetValue(two));
          }
          else if (sortField.FieldType == typeof(int))
          {
              return Convert.ToInt32(objOne).CompareTo(sortField.GetValue(two));
          }
          return 1;
      }
      private static int DescSort(stage_activity_info_data one, stage_activity_info_data two)
      {
      	  if (null == sortField) return 1;
          int ret = 0;
          var objOne = sortField.GetValue(one);
          if (sortField.FieldType == typeof(string))
          {
              ret = objOne.ToString().CompareTo(sortField.GetValue(two));
          }
          else if (sortField.FieldType == typeof(float))
          {
              ret = Convert.ToSingle(objOne).CompareTo(sortField.GetValue(two));
          }
          else if (sortField.FieldType == typeof(int))
          {
              ret = Convert.ToInt32(objOne).CompareTo(sortField.GetValue(two));
          }
          if (ret > 0)
          {
              return -1;
          }
          else if (ret < 0)
          {
              return 1;
          }
          else
          {
              return 0;
          }
      }

      /*判定赋值是否满足条件，是则放回true,否则返回false*/

      private static bool IntJudge(int value, string op, int parvalue)
      {
          bool flag = false;
          if ("=" == op)
          {
              flag = (value == parvalue);
          }
          else if (">" == op)
          {
              flag = (value > parvalue);
          }
          else if (">=" == op)
          {
              flag = (value >= parvalue);
          }
          else if ("<" == op)
          {
              flag = (value < parvalue);
          }
          else if ("<=" == op)
          {
              flag = (value <= parvalue);
          }
          else if ("<>" == op || "!=" == op)
          {
              flag = (value != parvalue);
          }
          return flag;
      }

      private static bool FloatJudge(float value, string op, float parvalue)
      {
        bool flag = false;
        if ("=" == op)
        {
            flag = (Math.Abs(value - parvalue) < float.Epsilon);
        }
        else if (">" == op)
        {
            flag = (value > parvalue);
        }
        else if (">=" == op)
        {
            flag = (value >= parvalue);
        }
        else if ("<" == op)
        {
            flag = (value < parvalue);
        }
        else if ("<=" == op)
        {
            flag = (value <= parvalue);
        }
        else if ("<>" == op || "!=" == op)
        {
             flag = (Math.Abs(value - parvalue) > float.Epsilon);
        }
        return flag;
      }

      private static bool StringJudge(string value, string op, string parvalue)
      {
          bool flag = false;
          if ("=" == op)
          {
              flag = (value == parvalue);
          }
          else if ("<>" == op || "!=" == op)
          {
              flag = (value != parvalue);
          }
          return flag;
      }

    }
}
