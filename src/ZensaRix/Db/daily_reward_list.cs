/*
 * Defines daily_reward_list_data, a record of twenty-six fields, and a static int-keyed dictionary
 * that holds these records for the whole program. Two fields are strings; the rest are int,
 * including four numbered groups of id, type and num.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class daily_reward_list{
		public class daily_reward_list_data{
			public int id ;
			public int task_name ;
			public int task_obj ;
			public int task_icon ;
			public int follow_task ;
			public int task_type ;
			public int open_level ;
			/// <summary>
			/// open_time and close_time are the only strings here; they are stored as given, with
			/// no parsing or check, and are null after the empty constructor.
			/// </summary>
			public string open_time ;
			public string close_time ;
			public int obj_type ;
			public int done_num ;
			public int obj_num ;
			public int goto_ui ;
			/// <summary>
			/// id, type and num repeat in four numbered groups, 1 to 4; a record always carries all
			/// twelve fields, and unused groups stay zero unless set.
			/// </summary>
			public int id1 ;
			public int type1 ;
			public int num1 ;
			public int id2 ;
			public int type2 ;
			public int num2 ;
			public int id3 ;
			public int type3 ;
			public int num3 ;
			public int id4 ;
			public int type4 ;
			public int num4 ;
			public int gets ;
			
			public daily_reward_list_data(){
				
			}
			
			/// <summary>
			/// Parameters bind by position; with twenty-four ints among them, a shifted argument
			/// still compiles and moves every later value into the wrong field.
			/// </summary>
			public daily_reward_list_data(int id , int task_name , int task_obj , int task_icon , int follow_task , int task_type , int open_level , string open_time , string close_time , int obj_type , int done_num , int obj_num , int goto_ui , int id1 , int type1 , int num1 , int id2 , int type2 , int num2 , int id3 , int type3 , int num3 , int id4 , int type4 , int num4 , int gets){
				this.id = id;
				this.task_name = task_name;
				this.task_obj = task_obj;
				this.task_icon = task_icon;
				this.follow_task = follow_task;
				this.task_type = task_type;
				this.open_level = open_level;
				this.open_time = open_time;
				this.close_time = close_time;
				this.obj_type = obj_type;
				this.done_num = done_num;
				this.obj_num = obj_num;
				this.goto_ui = goto_ui;
				this.id1 = id1;
				this.type1 = type1;
				this.num1 = num1;
				this.id2 = id2;
				this.type2 = type2;
				this.num2 = num2;
				this.id3 = id3;
				this.type3 = type3;
				this.num3 = num3;
				this.id4 = id4;
				this.type4 = type4;
				this.num4 = num4;
				this.gets = gets;
			}
		}
		
		public static Dictionary<int, daily_reward_list_data> dataMap = new Dictionary<int, daily_reward_list_data>();

        
	}
}
