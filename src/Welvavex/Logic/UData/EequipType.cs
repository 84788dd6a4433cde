namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The values start at 1, so eRelic is 6 and eMax is 7.
    /// </summary>
    public enum EequipType
    {
		//装备类型
		eWeapon = 1,   //武器
        eArmor,        //防具
        eJewelry,      //首饰
        eShoe,         //鞋
        eAccessary,    //饰品
        eRelic,        //神器
        eMax,
    }
}
