/// <summary>
/// 飘字类型. The first eight values index FlyNumberType's colour and sign tables:
/// eToP1 red "-", eSC5 green "+", eP1 white, eToP2 cyan "-", the rest black.
/// </summary>
public enum EFlyType
{
    eToP1 = 0,      // 伤害(我方受击)
    eSC5,           // 回血
    eP1,            // 普通伤害(敌方)
    eToP2,          // 伤害(敌方受击)
    ePC5_1,         // 普通伤害(我方)
    eSC1_5,         // 技能伤害(我方)
    eSC2_1,         // 技能伤害(敌方)
    eSC2,           // 治疗
    eBuff,
    eDeBuff,
    eTypeGreen,     // 血条: 我方
    eTypeRed,       // 血条: 敌方
}
