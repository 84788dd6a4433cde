/*
 * Keeps gem_list_data records, each an id, a gem_id and a gem_num, all int, in a static int-keyed
 * dictionary shared program-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class gem_list{
		public class gem_list_data{
			public int id ;
			public int gem_id ;
			public int gem_num ;
			
			public gem_list_data(){
				
			}
			
			public gem_list_data(int id , int gem_id , int gem_num){
				this.id = id;
				this.gem_id = gem_id;
				this.gem_num = gem_num;
			}
		}
		
		public static Dictionary<int, gem_list_data> dataMap = new Dictionary<int, gem_list_data>();

        
	}
}
