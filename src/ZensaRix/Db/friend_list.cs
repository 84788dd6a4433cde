/*
 * Defines friend_list_data, a record of twelve fields, three of them strings, and keeps such
 * records in a static int-keyed dictionary shared through the class name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class friend_list{
		public class friend_list_data{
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
			public int accept ;
			
			/// <summary>
			/// Leaves every int, accept included, at zero, and the three strings null.
			/// </summary>
			public friend_list_data(){
				
			}
			
			/// <summary>
			/// Arguments bind only by position; after the three strings, eight int parameters
			/// follow, and a swap among them compiles without error.
			/// </summary>
			public friend_list_data(int id , string player_id , string user_name , string self_status , int level , int quality , int grade , int show_card_id , int show_hero_id , int show_army_id , int show_force , int accept){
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
				this.accept = accept;
			}
		}
		
		/// <summary>
		/// Insertion with Add throws on a repeated key, while assigning through the indexer
		/// replaces the existing record.
		/// </summary>
		public static Dictionary<int, friend_list_data> dataMap = new Dictionary<int, friend_list_data>();

        
	}
}
