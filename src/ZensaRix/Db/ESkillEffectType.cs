namespace ZensaRix.Db
{
    /// <summary>
    /// How a skill shows on its targets, as flags: eDamage plays the hit, eDeBuff the debuff;
    /// IsSpcSkillEffectType tests the bits. The E_ values are what skill_type maps to.
    /// </summary>
    [System.Flags]
    public enum ESkillEffectType
    {
        eNone = 0,
        eDamage = 1,
        eDeBuff = 2,
        eMix = eDamage | eDeBuff,

        E_Normal = eDamage,
        E_Special = eMix,
        E_Flash = eDamage,
        E_Passive = eNone,
    }
}
