/*
 * Keeps user_config_data records, an int id and two strings, in a static int-keyed dictionary that
 * the whole program shares.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class user_config{
		public class user_config_data{
			public int id ;
			public string user_id ;
			public string token ;
			
			public user_config_data(){
				
			}
			
			public user_config_data(int id , string user_id , string token){
				this.id = id;
				this.user_id = user_id;
				this.token = token;
			}
		}
		
		public static Dictionary<int, user_config_data> dataMap = new Dictionary<int, user_config_data>();

        
	}
}
