/*
 * Holds army_list_data records, each an id and a num, in one static int-keyed dictionary that the
 * whole program reads and writes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class army_list{
		public class army_list_data{
			public int id ;
			public int num ;
			
			public army_list_data(){
				
			}
			
			public army_list_data(int id , int num){
				this.id = id;
				this.num = num;
			}
		}
		
		public static Dictionary<int, army_list_data> dataMap = new Dictionary<int, army_list_data>();

        
	}
}
