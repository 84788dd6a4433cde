/*
 * Holds skill_list_data records of eleven int fields in a static dictionary keyed by int and
 * shared by the whole program.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class skill_list{
		public class skill_list_data{
			public int id ;
			public int active ;
			public int skill_type ;
			public int pos ;
			public int skill_id ;
			/// <summary>
			/// card1 to card5 are five separate fields, not an array, so code reaching them by
			/// index has to pick each field by name.
			/// </summary>
			public int card1 ;
			public int card2 ;
			public int card3 ;
			public int card4 ;
			public int card5 ;
			public int level ;
			
			public skill_list_data(){
				
			}
			
			/// <summary>
			/// All eleven parameters are int and bind by position, so a misordered card argument
			/// compiles without error.
			/// </summary>
			public skill_list_data(int id , int active , int skill_type , int pos , int skill_id , int card1 , int card2 , int card3 , int card4 , int card5 , int level){
				this.id = id;
				this.active = active;
				this.skill_type = skill_type;
				this.pos = pos;
				this.skill_id = skill_id;
				this.card1 = card1;
				this.card2 = card2;
				this.card3 = card3;
				this.card4 = card4;
				this.card5 = card5;
				this.level = level;
			}
		}
		
		public static Dictionary<int, skill_list_data> dataMap = new Dictionary<int, skill_list_data>();

        
	}
}
