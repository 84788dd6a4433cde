/*
 * Keeps building_list_data records, eight int fields each, in a static int-keyed dictionary shared
 * across the program.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class building_list{
		public class building_list_data{
			public int id ;
			public int kind ;
			public int level ;
			public int exp ;
			public int attack ;
			public int health ;
			public int defense ;
			public int force ;
			
			public building_list_data(){
				
			}
			
			/// <summary>
			/// All eight parameters are int and bind by position, so a swapped pair such as attack
			/// and defense compiles without complaint.
			/// </summary>
			public building_list_data(int id , int kind , int level , int exp , int attack , int health , int defense , int force){
				this.id = id;
				this.kind = kind;
				this.level = level;
				this.exp = exp;
				this.attack = attack;
				this.health = health;
				this.defense = defense;
				this.force = force;
			}
		}
		
		public static Dictionary<int, building_list_data> dataMap = new Dictionary<int, building_list_data>();

        
	}
}
