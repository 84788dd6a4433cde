namespace Welvavex.Logic.UData
{	
	// 1. 金币副本
	// 2. 符文副本
	// 3. 到达时间宝箱
	// 4. 碎片副本
	// 5. 买卖活动
	// 6. 探宝活动
	// 7. 攻城掠地抢箱子
	// 8. 世界BOSS
	// 9. 晶功能活动
    public enum EActivityType
    {
		/// <summary>
		/// eNone is 0, and the activities are numbered 1 to 9 as in the list above.
		/// </summary>
		eNone = 0,     
		eGoldBattle =1,
		eRuneBattle =2 ,
		eArrivalBattle =3,
		eSoulCardBattle =4,
		eEquipBattle =5,
		eDott=6,
		eRobTreasure=7,
		eOneWorldOneBoss=8,
		eCrystalRefill= 9,
		// Used by the activity frames but not in the numbered list above; no act_type is known for it.
		eWuBian = 10,
	}
}
