/// <summary>
/// Buff kinds shown on a legion flag, one sign each (LegionFlagInfoMono.buffSignGos index).
/// </summary>
public enum EBufferType
{
    ePhAtk = 0,     // 物理攻击
    ePhDef,         // 物理防御
    eMgAtk,         // 魔法攻击
    eMgDef,         // 魔法防御
}
