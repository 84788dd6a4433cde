namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Value 4 is unused between ePvpLevel (3) and eBox (5). eMax (11) is one past eWorldBoss.
    /// </summary>
    public enum ELevelType
    {
		ePveLevel = 0,     // pve 关卡
        ePveMBoss = 1,      
        ePveLBoss = 2,
        
        ePvpLevel = 3,     // pvp 关卡
		eBox = 5,          // pve 关卡宝箱
        ePvpArena = 6,     // pvp竞技场 (攻城掠地)
        ePveActivity = 7,  // pve活动副本   (金币副本，英雄碎片副本，符文副本,礼包副本)
        eDott = 8,
        eRob = 9,
        eWorldBoss = 10,
        eMax = 11,

        
    }
}
