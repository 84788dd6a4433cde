/*
 * Defines card_list_data, a flat record of thirty-eight int fields, and a static int-keyed
 * dictionary that holds these records for the whole program. A record is made either with the
 * empty constructor and then filled field by field, or with the full constructor, which takes
 * every value in declaration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class card_list{
		public class card_list_data{
			public int id ;
			public int used_by ;
			public int card_id ;
			public int level ;
			public int quality ;
			public int grade ;
			public int grade_exp ;
			public int hero_exp ;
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
			public int soul_num ;
			public int has_card ;
			public int gem_id1 ;
			public int gem_id2 ;
			public int gem_id3 ;
			public int gem_id4 ;
			public int hit_rate ;
			public int dodge ;
			public int crit ;
			public int anti_crit ;
			public int skill1_level ;
			public int skill2_level ;
			public int skill3_level ;
			public int skill4_level ;
			public int skill5_level ;
			
			/// <summary>
			/// Leaves all thirty-eight fields at zero; no field has another default, so a stat that
			/// is never set reads as zero.
			/// </summary>
			public card_list_data(){
				
			}
			
			/// <summary>
			/// Every parameter is int and they are matched only by position, so swapping two of
			/// them, say ph_atk and mg_atk, compiles and silently stores each in the other's field.
			/// </summary>
			public card_list_data(int id , int used_by , int card_id , int level , int quality , int grade , int grade_exp , int hero_exp , int star , int hero_id , int army_id , int member_num , int ph_atk , int mg_atk , int ph_def , int mg_def , int hp , int am_ph_atk , int am_mg_atk , int am_ph_def , int am_mg_def , int am_hp , int force , int soul_num , int has_card , int gem_id1 , int gem_id2 , int gem_id3 , int gem_id4 , int hit_rate , int dodge , int crit , int anti_crit , int skill1_level , int skill2_level , int skill3_level , int skill4_level , int skill5_level){
				this.id = id;
				this.used_by = used_by;
				this.card_id = card_id;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.grade_exp = grade_exp;
				this.hero_exp = hero_exp;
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
				this.soul_num = soul_num;
				this.has_card = has_card;
				this.gem_id1 = gem_id1;
				this.gem_id2 = gem_id2;
				this.gem_id3 = gem_id3;
				this.gem_id4 = gem_id4;
				this.hit_rate = hit_rate;
				this.dodge = dodge;
				this.crit = crit;
				this.anti_crit = anti_crit;
				this.skill1_level = skill1_level;
				this.skill2_level = skill2_level;
				this.skill3_level = skill3_level;
				this.skill4_level = skill4_level;
				this.skill5_level = skill5_level;
			}
		}
		
		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated key while the indexer replaces the
		/// old record; reading a missing key through the indexer throws KeyNotFoundException,
		/// whereas TryGetValue returns false.
		/// </summary>
		public static Dictionary<int, card_list_data> dataMap = new Dictionary<int, card_list_data>();

        
	}
}
