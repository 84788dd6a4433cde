/*
 * Stores pvp_form_list_data records, ints plus two float x, y, z triples, in a static int-keyed
 * dictionary shared by the whole program.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pvp_form_list{
		public class pvp_form_list_data{
			public int id ;
			public int form_id ;
			public int team_type ;
			public int card_id ;
			public int team_shape ;
			/// <summary>
			/// pos and hero_pos are separate float triples, not Vector3 values; any Vector3 has to
			/// be assembled from the three fields.
			/// </summary>
			public float pos_x ;
			public float pos_y ;
			public float pos_z ;
			public float hero_pos_x ;
			public float hero_pos_y ;
			public float hero_pos_z ;
			public int status ;
			public int wave ;
			public int skill_order ;
			
			public pvp_form_list_data(){
				
			}
			
			/// <summary>
			/// Parameters bind by position; an int passed in a float slot converts implicitly, so
			/// such a mix-up compiles.
			/// </summary>
			public pvp_form_list_data(int id , int form_id , int team_type , int card_id , int team_shape , float pos_x , float pos_y , float pos_z , float hero_pos_x , float hero_pos_y , float hero_pos_z , int status , int wave , int skill_order){
				this.id = id;
				this.form_id = form_id;
				this.team_type = team_type;
				this.card_id = card_id;
				this.team_shape = team_shape;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
				this.hero_pos_x = hero_pos_x;
				this.hero_pos_y = hero_pos_y;
				this.hero_pos_z = hero_pos_z;
				this.status = status;
				this.wave = wave;
				this.skill_order = skill_order;
			}
		}
		
		public static Dictionary<int, pvp_form_list_data> dataMap = new Dictionary<int, pvp_form_list_data>();

        
	}
}
