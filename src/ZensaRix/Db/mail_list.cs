/*
 * Defines mail_list_data, a record of twenty fields, three of them strings, and a static int-keyed
 * dictionary that holds such records for the whole program.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class mail_list{
		public class mail_list_data{
			public int id ;
			public int type ;
			public string title ;
			public string sender ;
			public string contents ;
			public int isread ;
			public int time ;
			/// <summary>
			/// id, type and num repeat in four numbered groups, 1 to 4; every record carries all
			/// twelve fields whether or not they are used.
			/// </summary>
			public int id1 ;
			public int type1 ;
			public int num1 ;
			public int id2 ;
			public int type2 ;
			public int num2 ;
			public int id3 ;
			public int type3 ;
			public int num3 ;
			public int id4 ;
			public int type4 ;
			public int num4 ;
			public int gets ;
			
			public mail_list_data(){
				
			}
			
			/// <summary>
			/// Parameters bind by position; title, sender and contents are adjacent strings, so
			/// swapping two of them compiles without error.
			/// </summary>
			public mail_list_data(int id , int type , string title , string sender , string contents , int isread , int time , int id1 , int type1 , int num1 , int id2 , int type2 , int num2 , int id3 , int type3 , int num3 , int id4 , int type4 , int num4 , int gets){
				this.id = id;
				this.type = type;
				this.title = title;
				this.sender = sender;
				this.contents = contents;
				this.isread = isread;
				this.time = time;
				this.id1 = id1;
				this.type1 = type1;
				this.num1 = num1;
				this.id2 = id2;
				this.type2 = type2;
				this.num2 = num2;
				this.id3 = id3;
				this.type3 = type3;
				this.num3 = num3;
				this.id4 = id4;
				this.type4 = type4;
				this.num4 = num4;
				this.gets = gets;
			}
		}
		
		public static Dictionary<int, mail_list_data> dataMap = new Dictionary<int, mail_list_data>();

        
	}
}
