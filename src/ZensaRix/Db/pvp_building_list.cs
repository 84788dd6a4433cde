/*
 * Holds pvp_building_list_data records of seven int fields in a static int-keyed dictionary that
 * the whole program shares.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pvp_building_list{
		public class pvp_building_list_data{
			public int id ;
			public int kind ;
			public int level ;
			public int attack ;
			public int health ;
			public int defense ;
			public int force ;
			
			public pvp_building_list_data(){
				
			}
			
			/// <summary>
			/// All parameters are int and bind by position, so a swap such as attack and health
			/// compiles without error.
			/// </summary>
			public pvp_building_list_data(int id , int kind , int level , int attack , int health , int defense , int force){
				this.id = id;
				this.kind = kind;
				this.level = level;
				this.attack = attack;
				this.health = health;
				this.defense = defense;
				this.force = force;
			}
		}
		
		public static Dictionary<int, pvp_building_list_data> dataMap = new Dictionary<int, pvp_building_list_data>();

        
	}
}
