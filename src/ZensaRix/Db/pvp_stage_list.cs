/*
 * Defines pvp_stage_list_data, a record of fifteen fields keyed on stage_id, two of them strings,
 * and keeps such records in a static int-keyed dictionary shared through the class name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pvp_stage_list{
		public class pvp_stage_list_data{
			public int stage_id ;
			public int map_id ;
			public int status ;
			public int level ;
			/// <summary>
			/// s_player_name and player_id are the only string fields; they are stored as given and
			/// are null after the empty constructor.
			/// </summary>
			public string s_player_name ;
			public string player_id ;
			public int outcome ;
			public int player_role_id ;
			public int player_force ;
			public int player_form_id ;
			public int revolt ;
			public int revolt_time ;
			public int refill_duration ;
			public int protect_time ;
			public int refresh_times ;
			
			public pvp_stage_list_data(){
				
			}
			
			/// <summary>
			/// Arguments bind only by position; the two strings sit side by side, and thirteen int
			/// parameters surround them, so swaps within either type compile unnoticed.
			/// </summary>
			public pvp_stage_list_data(int stage_id , int map_id , int status , int level , string s_player_name , string player_id , int outcome , int player_role_id , int player_force , int player_form_id , int revolt , int revolt_time , int refill_duration , int protect_time , int refresh_times){
				this.stage_id = stage_id;
				this.map_id = map_id;
				this.status = status;
				this.level = level;
				this.s_player_name = s_player_name;
				this.player_id = player_id;
				this.outcome = outcome;
				this.player_role_id = player_role_id;
				this.player_force = player_force;
				this.player_form_id = player_form_id;
				this.revolt = revolt;
				this.revolt_time = revolt_time;
				this.refill_duration = refill_duration;
				this.protect_time = protect_time;
				this.refresh_times = refresh_times;
			}
		}
		
		public static Dictionary<int, pvp_stage_list_data> dataMap = new Dictionary<int, pvp_stage_list_data>();

        
	}
}
