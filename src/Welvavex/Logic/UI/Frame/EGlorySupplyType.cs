namespace Welvavex.Logic.UI.Frame
{
	// 决斗场补给类型，加BUFF用
    public enum EGlorySupplyType
    {
        eNone = 0,          //无效类型
        eTowerHp = 1,       //箭塔HP
        eHeroHp = 2,        //英雄HP
        eHeroEnergy,   //英雄能量
        eHeroPhAtk,    //英雄物理攻击
        eHeroMgAtk,    //英雄魔法攻击
        eHeroPhDef,    //英雄物理防御
        eHeroMgDef,     //英雄魔法防御
    }
}
