/*
 * Stores form_list_data records, ints plus two sets of float coordinates, in a static dictionary
 * keyed by int and shared by the whole program.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class form_list{
		public class form_list_data{
			public int id ;
			public int form_id ;
			public int team_type ;
			public int card_id ;
			public int team_shape ;
			/// <summary>
			/// pos and hero_pos are two separate x, y, z float triples rather than a Vector3, so a
			/// Vector3 has to be built from the three fields.
			/// </summary>
			public float pos_x ;
			public float pos_y ;
			public float pos_z ;
			public float hero_pos_x ;
			public float hero_pos_y ;
			public float hero_pos_z ;
			public int status ;
			public int idx ;
			
			public form_list_data(){
				
			}
			
			/// <summary>
			/// Parameters bind by position; an int placed in a float slot converts implicitly and
			/// compiles, so such a mix-up goes unflagged.
			/// </summary>
			public form_list_data(int id , int form_id , int team_type , int card_id , int team_shape , float pos_x , float pos_y , float pos_z , float hero_pos_x , float hero_pos_y , float hero_pos_z , int status , int idx){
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
				this.idx = idx;
			}
		}
		
		public static Dictionary<int, form_list_data> dataMap = new Dictionary<int, form_list_data>();

        
	}
}
