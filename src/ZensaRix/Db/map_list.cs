/*
 * Stores map_list_data records, a map_id and a star_num, in a static int-keyed dictionary; the
 * record has no id field of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class map_list{
		public class map_list_data{
			public int map_id ;
			public int star_num ;
			
			public map_list_data(){
				
			}
			
			public map_list_data(int map_id , int star_num){
				this.map_id = map_id;
				this.star_num = star_num;
			}
		}
		
		public static Dictionary<int, map_list_data> dataMap = new Dictionary<int, map_list_data>();

        
	}
}
