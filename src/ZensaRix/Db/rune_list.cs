/*
 * Keeps rune_list_data records, each an id and a num, in a static int-keyed dictionary shared
 * program-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class rune_list{
		public class rune_list_data{
			public int id ;
			public int num ;
			
			public rune_list_data(){
				
			}
			
			public rune_list_data(int id , int num){
				this.id = id;
				this.num = num;
			}
		}
		
		public static Dictionary<int, rune_list_data> dataMap = new Dictionary<int, rune_list_data>();

        
	}
}
