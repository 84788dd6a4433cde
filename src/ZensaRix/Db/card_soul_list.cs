/*
 * Stores card_soul_list_data records of eight int fields in a static dictionary keyed by int and
 * shared program-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class card_soul_list{
		public class card_soul_list_data{
			public int id ;
			public int card_id ;
			public int quality ;
			public int grade ;
			public int hero_id ;
			public int army_id ;
			public int num ;
			public int has_card ;
			
			public card_soul_list_data(){
				
			}
			
			public card_soul_list_data(int id , int card_id , int quality , int grade , int hero_id , int army_id , int num , int has_card){
				this.id = id;
				this.card_id = card_id;
				this.quality = quality;
				this.grade = grade;
				this.hero_id = hero_id;
				this.army_id = army_id;
				this.num = num;
				this.has_card = has_card;
			}
		}
		
		/// <summary>
		/// The key is chosen by whoever inserts; nothing here makes it equal the stored record's id
		/// field.
		/// </summary>
		public static Dictionary<int, card_soul_list_data> dataMap = new Dictionary<int, card_soul_list_data>();

        
	}
}
