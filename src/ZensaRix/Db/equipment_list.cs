/*
 * Holds equipment_list_data records in a static int-keyed dictionary shared program-wide. Each
 * record has int stats followed by six float fields and a final int level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class equipment_list{
		public class equipment_list_data{
			public int id ;
			public int team_index ;
			public int ph_atk ;
			public int mg_atk ;
			public int ph_def ;
			public int mg_def ;
			public int hp ;
			/// <summary>
			/// The six *_enhance fields are float while the base stats above are int; nothing here
			/// converts or combines them.
			/// </summary>
			public float ph_atk_enhance ;
			public float mg_atk_enhance ;
			public float ph_def_enhance ;
			public float mg_def_enhance ;
			public float hp_enhance ;
			public float skill_enhance ;
			public int level ;
			
			public equipment_list_data(){
				
			}
			
			/// <summary>
			/// An int passed where one of the float parameters is expected converts implicitly and
			/// compiles, but a float passed where an int is expected does not compile, so only some
			/// misorderings are caught.
			/// </summary>
			public equipment_list_data(int id , int team_index , int ph_atk , int mg_atk , int ph_def , int mg_def , int hp , float ph_atk_enhance , float mg_atk_enhance , float ph_def_enhance , float mg_def_enhance , float hp_enhance , float skill_enhance , int level){
				this.id = id;
				this.team_index = team_index;
				this.ph_atk = ph_atk;
				this.mg_atk = mg_atk;
				this.ph_def = ph_def;
				this.mg_def = mg_def;
				this.hp = hp;
				this.ph_atk_enhance = ph_atk_enhance;
				this.mg_atk_enhance = mg_atk_enhance;
				this.ph_def_enhance = ph_def_enhance;
				this.mg_def_enhance = mg_def_enhance;
				this.hp_enhance = hp_enhance;
				this.skill_enhance = skill_enhance;
				this.level = level;
			}
		}
		
		public static Dictionary<int, equipment_list_data> dataMap = new Dictionary<int, equipment_list_data>();

        
	}
}
