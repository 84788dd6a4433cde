/*
 * Keeps pve_stage_list_data records of ten int fields, starting with stage_id rather than id, in a
 * static int-keyed dictionary shared program-wide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class pve_stage_list{
		public class pve_stage_list_data{
			public int stage_id ;
			public int map_id ;
			public int difficulty ;
			public int star ;
			public int times ;
			public int end1 ;
			public int end2 ;
			public int end3 ;
			public int reset ;
			public int resetcost ;
			
			public pve_stage_list_data(){
				
			}
			
			/// <summary>
			/// All ten parameters are int and bind only by position, so swapping end1, end2 and
			/// end3 compiles unnoticed.
			/// </summary>
			public pve_stage_list_data(int stage_id , int map_id , int difficulty , int star , int times , int end1 , int end2 , int end3 , int reset , int resetcost){
				this.stage_id = stage_id;
				this.map_id = map_id;
				this.difficulty = difficulty;
				this.star = star;
				this.times = times;
				this.end1 = end1;
				this.end2 = end2;
				this.end3 = end3;
				this.reset = reset;
				this.resetcost = resetcost;
			}
		}
		
		public static Dictionary<int, pve_stage_list_data> dataMap = new Dictionary<int, pve_stage_list_data>();

        
	}
}
