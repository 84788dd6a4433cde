namespace Welvavex.Logic.UData
{
    /// <summary>
    /// eMax follows eDropEquip as 8.
    /// </summary>
    public enum HeroWearEquipType
	{
		eNone = 0,
		eWear = 1,             // 穿戴
		eReplace = 2,          // 替换
		eLeveUp = 3,           // 强化
		eSynthetic = 4,        // 合成
		eHeroReplace = 5,      // 英雄替换
		eHeroWear = 6,         // 英雄穿戴
		eDropEquip = 7,
		eMax,
	}
}
