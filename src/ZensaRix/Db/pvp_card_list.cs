/*
 * Defines pvp_card_list_data, a flat record of twenty-five int fields, and a static int-keyed
 * dictionary holding these records for the whole program. A record is built either empty and
 * filled field by field, or all at once in declaration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pvp_card_list{
		public class pvp_card_list_data{
			public int id ;
			public int card_id ;
			public int level ;
			public int quality ;
			public int grade ;
			public int star ;
			public int hero_id ;
			public int army_id ;
			public int member_num ;
			public int ph_atk ;
			public int mg_atk ;
			public int ph_def ;
			public int mg_def ;
			public int hp ;
			public int am_ph_atk ;
			public int am_mg_atk ;
			public int am_ph_def ;
			public int am_mg_def ;
			public int am_hp ;
			public int force ;
			public int skill_lv1 ;
			public int skill_lv2 ;
			public int skill_lv3 ;
			public int skill_lv4 ;
			public int skill_lv5 ;
			
			/// <summary>
			/// Leaves all twenty-five fields at zero, so any stat that is never assigned reads as
			/// zero.
			/// </summary>
			public pvp_card_list_data(){
				
			}
			
			/// <summary>
			/// Every parameter is int and they bind only by position; swapping two, such as hp and
			/// am_hp, compiles and stores each in the other's field.
			/// </summary>
			public pvp_card_list_data(int id , int card_id , int level , int quality , int grade , int star , int hero_id , int army_id , int member_num , int ph_atk , int mg_atk , int ph_def , int mg_def , int hp , int am_ph_atk , int am_mg_atk , int am_ph_def , int am_mg_def , int am_hp , int force , int skill_lv1 , int skill_lv2 , int skill_lv3 , int skill_lv4 , int skill_lv5){
				this.id = id;
				this.card_id = card_id;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.hero_id = hero_id;
				this.army_id = army_id;
				this.member_num = member_num;
				this.ph_atk = ph_atk;
				this.mg_atk = mg_atk;
				this.ph_def = ph_def;
				this.mg_def = mg_def;
				this.hp = hp;
				this.am_ph_atk = am_ph_atk;
				this.am_mg_atk = am_mg_atk;
				this.am_ph_def = am_ph_def;
				this.am_mg_def = am_mg_def;
				this.am_hp = am_hp;
				this.force = force;
				this.skill_lv1 = skill_lv1;
				this.skill_lv2 = skill_lv2;
				this.skill_lv3 = skill_lv3;
				this.skill_lv4 = skill_lv4;
				this.skill_lv5 = skill_lv5;
			}
		}
		
		/// <summary>
		/// The key is whatever the inserting code passes; nothing here ties it to the record's id
		/// field.
		/// </summary>
		public static Dictionary<int, pvp_card_list_data> dataMap = new Dictionary<int, pvp_card_list_data>();

        
	}
}
