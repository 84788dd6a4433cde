/*
 * Holds guard_tower_list_data records of eight int fields in a static int-keyed dictionary that
 * the whole program shares.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.Db{
	public class guard_tower_list{
		public class guard_tower_list_data{
			public int id ;
			public int BattleNum ;
			public int GiveNumTime ;
			public int StageID ;
			public int RefGuardShopCost ;
			public int RefGuardShopGrow ;
			public int RefGuardShopTime ;
			public int GuardRankListNum ;
			
			public guard_tower_list_data(){
				
			}
			
			/// <summary>
			/// Parameters share their names with the fields, so the this. prefix is needed on each
			/// assignment; without it each parameter would just be assigned to itself and the
			/// fields would stay zero.
			/// </summary>
			public guard_tower_list_data(int id , int BattleNum , int GiveNumTime , int StageID , int RefGuardShopCost , int RefGuardShopGrow , int RefGuardShopTime , int GuardRankListNum){
				this.id = id;
				this.BattleNum = BattleNum;
				this.GiveNumTime = GiveNumTime;
				this.StageID = StageID;
				this.RefGuardShopCost = RefGuardShopCost;
				this.RefGuardShopGrow = RefGuardShopGrow;
				this.RefGuardShopTime = RefGuardShopTime;
				this.GuardRankListNum = GuardRankListNum;
			}
		}
		
		public static Dictionary<int, guard_tower_list_data> dataMap = new Dictionary<int, guard_tower_list_data>();

        
	}
}
