/*
 * Defines pve_form_list_data, a record of twenty-four fields, six of them float coordinates and
 * the rest int, and keeps such records in a static int-keyed dictionary shared through the class
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pve_form_list{
		public class pve_form_list_data{
			public int id ;
			public int level_id ;
			public int hero_id ;
			/// <summary>
			/// hero_pos and pos are two separate x, y, z float triples, not Vector3 values, and
			/// both are zero after the empty constructor.
			/// </summary>
			public float hero_pos_x ;
			public float hero_pos_y ;
			public float hero_pos_z ;
			public int army_id ;
			public int team_shape ;
			public int member_num ;
			public float pos_x ;
			public float pos_y ;
			public float pos_z ;
			public int team_type ;
			public int card_id ;
			public int suits ;
			public int num ;
			public int level ;
			public int quality ;
			public int grade ;
			public int star ;
			public int status ;
			public int wave ;
			public int show_type ;
			public int skill_order ;
			
			public pve_form_list_data(){
				
			}
			
			/// <summary>
			/// The two float triples sit among int parameters; an int passed in a float slot
			/// converts implicitly, so a shifted argument list can still compile.
			/// </summary>
			public pve_form_list_data(int id , int level_id , int hero_id , float hero_pos_x , float hero_pos_y , float hero_pos_z , int army_id , int team_shape , int member_num , float pos_x , float pos_y , float pos_z , int team_type , int card_id , int suits , int num , int level , int quality , int grade , int star , int status , int wave , int show_type , int skill_order){
				this.id = id;
				this.level_id = level_id;
				this.hero_id = hero_id;
				this.hero_pos_x = hero_pos_x;
				this.hero_pos_y = hero_pos_y;
				this.hero_pos_z = hero_pos_z;
				this.army_id = army_id;
				this.team_shape = team_shape;
				this.member_num = member_num;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
				this.team_type = team_type;
				this.card_id = card_id;
				this.suits = suits;
				this.num = num;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.status = status;
				this.wave = wave;
				this.show_type = show_type;
				this.skill_order = skill_order;
			}
		}
		
		/// <summary>
		/// Add throws on a repeated key, while the indexer overwrites it; reading a missing key
		/// with the indexer throws, whereas TryGetValue returns false.
		/// </summary>
		public static Dictionary<int, pve_form_list_data> dataMap = new Dictionary<int, pve_form_list_data>();

        
	}
}
