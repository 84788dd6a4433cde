/*
 * Defines user_list_data, a record of seventeen fields, two of them strings, and keeps such
 * records in a static int-keyed dictionary shared through the class name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class user_list{
		public class user_list_data{
			public int id ;
			public string user_name ;
			public string self_status ;
			public int level ;
			public int exp ;
			public int hero_exp ;
			public int energy ;
			public int stamina ;
			public int gold ;
			public int diamond ;
			public int arena_money ;
			public int show_force ;
			public int show_card_id ;
			public int guide_id ;
			public int vip ;
			public int gacha_cnt ;
			public int gacha_credit ;
			
			/// <summary>
			/// Leaves all fifteen ints at zero and user_name and self_status null.
			/// </summary>
			public user_list_data(){
				
			}
			
			/// <summary>
			/// Arguments bind only by position; gold, diamond and arena_money are adjacent ints, so
			/// a swap among them compiles and stores each amount in the wrong field.
			/// </summary>
			public user_list_data(int id , string user_name , string self_status , int level , int exp , int hero_exp , int energy , int stamina , int gold , int diamond , int arena_money , int show_force , int show_card_id , int guide_id , int vip , int gacha_cnt , int gacha_credit){
				this.id = id;
				this.user_name = user_name;
				this.self_status = self_status;
				this.level = level;
				this.exp = exp;
				this.hero_exp = hero_exp;
				this.energy = energy;
				this.stamina = stamina;
				this.gold = gold;
				this.diamond = diamond;
				this.arena_money = arena_money;
				this.show_force = show_force;
				this.show_card_id = show_card_id;
				this.guide_id = guide_id;
				this.vip = vip;
				this.gacha_cnt = gacha_cnt;
				this.gacha_credit = gacha_credit;
			}
		}
		
		public static Dictionary<int, user_list_data> dataMap = new Dictionary<int, user_list_data>();

        
	}
}
