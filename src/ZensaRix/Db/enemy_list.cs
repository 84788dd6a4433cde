/*
 * Defines enemy_list_data, a record of an int id and fourteen more fields, three of them strings,
 * and keeps such records in a static int-keyed dictionary shared through the class name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class enemy_list{
		public class enemy_list_data{
			public int id ;
			public string player_id ;
			public string user_name ;
			public string self_status ;
			public int level ;
			public int quality ;
			public int grade ;
			public int show_card_id ;
			public int show_hero_id ;
			public int show_army_id ;
			public int show_force ;
			public int battle_result ;
			public int battle_time ;
			public int battle_lost_type ;
			public int battle_lost ;
			
			/// <summary>
			/// Leaves every int at zero and player_id, user_name and self_status null.
			/// </summary>
			public enemy_list_data(){
				
			}
			
			/// <summary>
			/// Arguments bind only by position; the three strings come right after id, and any swap
			/// among the int parameters compiles unnoticed.
			/// </summary>
			public enemy_list_data(int id , string player_id , string user_name , string self_status , int level , int quality , int grade , int show_card_id , int show_hero_id , int show_army_id , int show_force , int battle_result , int battle_time , int battle_lost_type , int battle_lost){
				this.id = id;
				this.player_id = player_id;
				this.user_name = user_name;
				this.self_status = self_status;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.show_card_id = show_card_id;
				this.show_hero_id = show_hero_id;
				this.show_army_id = show_army_id;
				this.show_force = show_force;
				this.battle_result = battle_result;
				this.battle_time = battle_time;
				this.battle_lost_type = battle_lost_type;
				this.battle_lost = battle_lost;
			}
		}
		
		public static Dictionary<int, enemy_list_data> dataMap = new Dictionary<int, enemy_list_data>();

        
	}
}
