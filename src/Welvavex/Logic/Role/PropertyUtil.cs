/*
 * Provides static combat formulas over Property objects. They cover turning a skill's table values
 * into a stat buff, rolling miss, crit or normal hits, and computing normal-attack, hero-skill and
 * team-skill damage. They also compute attack-versus-defence decay factors and heal amounts. Buff
 * ratios are integers in ten-thousandths, while damage and heal ratios are percentages divided by
 * PercentScale. In every damage method, a defence at or above 999990 yields zero damage. The print
 * helpers dump property values to the log.
 */
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UData;


namespace Welvavex.Logic.Role
{
    public class PropertyUtil
    {
        /// <summary>
        /// Turns table percentages into fractions; for example, an effect_ratio of 150 becomes 1.5.
        /// </summary>
        public const float PercentScale = 100f;
        public const string phImmunize = "ph_immunize";             //推退不生效
        public const string mgImmunize = "mg_immunize";
        /// <summary>
        /// 给buff计算属性
        /// </summary>
        /// <returns>受影响的属性类型列表</returns>
        public static List<string> FreshSkillProperty(ref Property p, skill_active_info_data_Extend sData, int effectRatio = 1)
        {
            // Starts empty and is returned unchanged when either input is null, so callers always
            // get a list rather than null.
            List<string> rtn = new List<string>();
            if (p == null || sData == null)
            {
                return rtn;
            }

            // Enhance fields are in ten-thousandths, so 1500 means +15%. Example: mPhAtk 200,
            // ph_atk_enhance 1500, ph_atk_add 10 and effectRatio 2 give (200*0.15+10)*2 = 80.
            float scalef = 10000;
            Property buf = new Property();
            buf.mPhAtk = (p.mPhAtk * (sData.ph_atk_enhance / scalef) + sData.ph_atk_add)*effectRatio;
            buf.mPhDef = (p.mPhDef * (sData.ph_def_enhance / scalef) + sData.ph_def_add)*effectRatio;
            buf.mMgAtk = (p.mMgAtk * (sData.mg_atk_enhance / scalef) + sData.mg_atk_add)*effectRatio;
            buf.mMgDef = (p.mMgDef * (sData.mg_def_enhance / scalef) + sData.mg_def_add)*effectRatio;
            // Attack speed and move speed take only the percentage term; there is no flat add for
            // them.
            buf.attackSpeed = p.attackSpeed * (sData.atk_speed_enhance / scalef)*effectRatio;
            buf.moveSpeed = p.moveSpeed * (sData.speed_enhance / scalef)*effectRatio;
            buf.hit_rate = (p.hit_rate * (sData.hit_rate_enhance / scalef) + sData.hit_rate_add)*effectRatio;
            buf.crit = (p.crit * (sData.crit_enhance / scalef) + sData.crit_add)*effectRatio;
            buf.dodge = (p.dodge * (sData.dodge_enhance / scalef) + sData.dodge_add)*effectRatio;
            buf.anti_crit = (p.anti_crit * (sData.anti_crit_enhance / scalef) + sData.anti_crit_add)*effectRatio;
            buf.maxHp = (p.maxHp * (sData.hp_enhance / scalef) + sData.hp_add)*effectRatio;

            // Each stat whose buff is not approximately zero is reported under its table key, in
            // this fixed order. A skill that changes nothing produces an empty list.
            if (!UnityEngine.Mathf.Approximately(0, buf.mPhAtk))
            {
                rtn.Add("ph_atk");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.mMgAtk))
            {
                rtn.Add("mg_atk");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.mPhDef))
            {
                rtn.Add("ph_def");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.mMgDef))
            {
                rtn.Add("mg_def");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.maxHp))
            {
                rtn.Add("hp");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.moveSpeed))
            {
                rtn.Add("move_speed");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.attackSpeed))
            {
                rtn.Add("attack_speed");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.hit_rate))
            {
                rtn.Add("hit_rate");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.dodge))
            {
                rtn.Add("dodge");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.crit))
            {
                rtn.Add("crit");
            }
            if (!UnityEngine.Mathf.Approximately(0, buf.anti_crit))
            {
                rtn.Add("anti_crit");
            }
            // The buff is applied only after every delta has been computed from p's earlier
            // values. Because of this, percentages never compound within one call.
            p.AddPro(buf);

            return rtn;
        }

        /// <summary>
        /// 计算攻击结果
        /// </summary>
        public static EAttackResult GetAttackResult(Property op, Property dp)
        {
            if (op == null || dp == null)
            {
                return EAttackResult.eNone;
            }

            // Rolls are uniform integers from 1 to 10000, because Unity's integer Random.Range
            // excludes its upper bound.
            int randMax = 10000;
            // Hit chance starts at a certain hit and shifts by attacker hit_rate minus defender
            // dodge, both in ten-thousandths. With hit_rate 0 and dodge 1500, hitPercent is 8500,
            // so rolls 8501 to 10000 (15%) miss. Any value of 10000 or more never misses.
            int hitPercent = (int)(10000 + op.hit_rate - dp.dodge);
            int randomNum = UnityEngine.Random.Range(1, randMax + 1);
            if (randomNum > hitPercent)
            {
                return EAttackResult.eMiss;
            }

            // Crit is checked only after a hit, using a fresh roll. The comparison is strict, so a
            // difference of 1000 crits on rolls 1 to 999 (9.99%), and a difference of 1 or less
            // never crits.
            int critPercent = (int)(op.crit - dp.anti_crit);
            randomNum = UnityEngine.Random.Range(1, randMax + 1);
            if (randomNum < critPercent)
            {
                return EAttackResult.eCrit;
            }

            return EAttackResult.eNormal;
        }

        /// <summary>
        /// 根据攻击结果 获取动画名字
        /// </summary>
        public static string GetAttackAnimName(EAttackResult actRst)
        {
            // Only crits use the second clip; miss, normal and eNone all map to attack01.
            if (actRst == EAttackResult.eCrit)
            {
                return "attack02";
            }
            return "attack01";
        }

        /// <summary>
        /// 获得普通攻击造成的伤害
        /// </summary>
        public static float GetBaseDamage(Property op, Property dp)
        {
            // Without a CommonDamage_Base the attack type is unknown, so the method returns 0
            // instead of throwing.
            if (op == null || dp == null || op.CommonDamage_Base == null)
            {
                return 0;
            }

            // d is a fixed defence multiplier of 1. Damage stays 0 for any base type other than
            // ePhy or eMag.
            float damage = 0, d = 1;
            EAttackBaseType atkBsType = op.CommonDamage_Base.baseType;
            switch (atkBsType)
            {
                case EAttackBaseType.ePhy:
                    // A defence of 999990 or more, with Approximately allowing for float error,
                    // makes damage 0. That case bypasses the minimum-of-1 rule below.
                    if (dp.mPhDef > 999990 || UnityEngine.Mathf.Approximately(dp.mPhDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        // Scaled attack minus defence, floored at 10% of raw attack and then at 1.
                        // Example: mPhAtk 100, common_atk_phy_ratio 120 and mPhDef 150 give
                        // max(120-150, 10) = 10.
                        damage = UnityEngine.Mathf.Max(op.mPhAtk * op.common_atk_phy_ratio / PercentScale - dp.mPhDef * d,
                                                       op.mPhAtk * 0.1f);
                        if (damage < 1)
                            damage = 1;
                    }
                    break;
                case EAttackBaseType.eMag:
                    if (dp.mMgDef > 999990 || UnityEngine.Mathf.Approximately(dp.mMgDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        damage = UnityEngine.Mathf.Max(op.mMgAtk * op.common_atk_mg_ratio / PercentScale - dp.mMgDef * d,
                                                       op.mMgAtk * 0.1f);
                        if (damage < 1)
                            damage = 1;
                    }
                    break;
            }
            return damage;
        }
        /// <summary>
        /// 计算英雄当前的技能的伤害
        /// </summary>
        public static float GetCurSkillDamage_Hero(Property op, Property dp, AffectData data, float ratio, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float damage = 0;

            // Unlike GetBaseDamage, there is no null check and no minimum of 1. The floor is 10%
            // of the effect-scaled attack; effect_add is added after it, and the total is clamped
            // at 0. Example: mPhAtk 200, effect_ratio 150, mPhDef 250 and effect_add -60 give
            // max(300-250, 30) - 60, clamped to 0.
            switch (attackBaseType)
            {
                case EAttackBaseType.ePhy:
                    if (dp.mPhDef > 999990 || UnityEngine.Mathf.Approximately(dp.mPhDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        damage = UnityEngine.Mathf.Max(
                            UnityEngine.Mathf.Max(op.mPhAtk * data.effect_ratio / PercentScale - dp.mPhDef,
                                                          op.mPhAtk * 0.1f * data.effect_ratio / PercentScale)
                                                   + data.effect_add, 0);
                    }
                    break;
                case EAttackBaseType.eMag:
                    if (dp.mMgDef > 999990 || UnityEngine.Mathf.Approximately(dp.mMgDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        damage = UnityEngine.Mathf.Max(
                            UnityEngine.Mathf.Max(op.mMgAtk * data.effect_ratio / PercentScale - dp.mMgDef,
                                                          op.mMgAtk * 0.1f * data.effect_ratio / PercentScale)
                                                   + data.effect_add, 0);
                    }
                    break;
                default:
                    // Any other base type fails the assert. If execution continues, damage stays
                    // 0.
                    Logger.Assert(false,
                                      "PropertyUtil GetCurSkillDamage Not found case for EAttackBaseType :"
                                      + attackBaseType.ToString());
                    break;
            }
            return damage;
        }

        /// <summary>
        /// 计算队伍技能释放的伤害
        /// </summary>
        public static float GetCurSkillDamage_Team(float teamAvgAtk, Property dp, skill_active_info_data_Extend data,
                                                   float ratio, EAttackBaseType attackBaseType = EAttackBaseType.ePhy)
        {
            float damage = 0;
            // Here the 10% floor uses the raw team attack. ratio then scales the whole sum,
            // including skill_add, as a percentage. Example: teamAvgAtk 100, skill_effect_ratio
            // 200, defence 50, skill_add 20 and ratio 50 give (max(200-50, 10)+20)*0.5 = 85.
            float scale = data.skill_effect_ratio / PercentScale;
            switch (attackBaseType)
            {
                case EAttackBaseType.ePhy:
                    if (dp.mPhDef > 999990 || UnityEngine.Mathf.Approximately(dp.mPhDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        damage = UnityEngine.Mathf.Max(
                            (UnityEngine.Mathf.Max(teamAvgAtk * scale - dp.mPhDef, teamAvgAtk * 0.1f)
                                                    + data.skill_add) * ratio / PercentScale, 0);
                    }
                    break;
                case EAttackBaseType.eMag:
                    if (dp.mMgDef > 999990 || UnityEngine.Mathf.Approximately(dp.mMgDef, 999990))
                    {
                        damage = 0;
                    }
                    else
                    {
                        // The magic branch applies scale once, like the physical branch.
                        damage = UnityEngine.Mathf.Max(
                            (UnityEngine.Mathf.Max(teamAvgAtk * scale - dp.mMgDef, teamAvgAtk * 0.1f)
                                                    + data.skill_add) * ratio / PercentScale, 0);
                    }
                    break;
                default:
                    Logger.Assert(false,
                                      "PropertyUtil GetCurSkillDamage Not found case for EAttackBaseType :"
                                      + attackBaseType.ToString());
                    break;
            }
            return damage;
        }

        /// <summary>
        /// 衰减系数
        /// </summary>
        //  1/( 1 + def/atk)
        public static float CalDebuffFactor(Property op, Property dp)
        {
            // Computes atk/(atk+def), capped at 1; for example, attack 100 against defence 300
            // gives 0.25. The type comes from SkillDamage_Base rather than CommonDamage_Base. Any
            // other type keeps the factor at 1.
            float debuffFactor = 1;
            if (op.SkillDamage_Base.baseType == EAttackBaseType.ePhy)
            {
                debuffFactor = UnityEngine.Mathf.Min(1, op.mPhAtk / (op.mPhAtk + dp.mPhDef));
            }
            else if (op.SkillDamage_Base.baseType == EAttackBaseType.eMag)
            {
                debuffFactor = UnityEngine.Mathf.Min(1, op.mMgAtk / (op.mMgAtk + dp.mMgDef));
            }

            return debuffFactor;
        }

        /// <summary>
        /// 衰减系数
        /// </summary>
        public static float CalDebuffFactorTeam(EAttackBaseType type, Property dp)
        {
            float debuffFactor = 1;

            // Uses the same formula as CalDebuffFactor, but attack comes from
            // Formula_cs.GetTeamSkillAtk and the base type is passed in by the caller.
            float teamAtk = Formula_cs.GetTeamSkillAtk();
            if (type == EAttackBaseType.ePhy)
            {
                debuffFactor = UnityEngine.Mathf.Min(1, teamAtk / (teamAtk + dp.mPhDef));
            }
            else if (type == EAttackBaseType.eMag)
            {
                debuffFactor = UnityEngine.Mathf.Min(1, teamAtk / (teamAtk + dp.mMgDef));
            }

            return debuffFactor;
        }
        /// <summary>
        /// 计算HP回复
        /// </summary>
        public static float CalHpRecover(Property op, Property dp, AffectData data, float ratio = 1f)
        {
            // Missing data returns -100. Real heals are never negative, so callers can tell this
            // value apart from a heal.
            if (data == null || data.SkillInfo == null)
            {
                return -100f;
            }
            // A non-negative damageToHeal overrides the formula, so 0 means no heal. Only a
            // negative value falls through to the attack-based calculation.
            if (data.damageToHeal >= 0)
            {
                return data.damageToHeal;
            }
            // The heal type is read from the skill's skill_atk_type. The heal is
            // attack*effect_ratio/100 + effect_add, floored at 0. Example: mMgAtk 300,
            // effect_ratio 50 and effect_add 20 give 170.
            EAttackBaseType atkBsType = (EAttackBaseType)data.SkillInfo.skill_atk_type;
            // -10 is returned only for an unmatched type, when the assert lets execution continue.
            float heal = -10f;
            switch (atkBsType)
            {
                case EAttackBaseType.ePhy:
                    heal = UnityEngine.Mathf.Max(op.mPhAtk * data.effect_ratio / PercentScale + data.effect_add, 0);
                    break;
                case EAttackBaseType.eMag:
                    heal = UnityEngine.Mathf.Max(op.mMgAtk * data.effect_ratio / PercentScale + data.effect_add, 0);
                    break;
                default:
                    Logger.Assert(false,
                                      "PropertyUtil GetCurSkillDamage Not found case for EAttackBaseType :"
                                      + atkBsType.ToString());
                    break;
            }
            return heal;
        }

        public static float CalHpRecover_TeamSkill(Property op, skill_active_info_data_Extend data, float ratio = 1f)
        {
            // Uses the flat attack field rather than the physical or magic attack. Example: attack
            // 400, skill_effect_ratio 25 and ratio 2 give 200. op and data must not be null.
            return UnityEngine.Mathf.Max(op.attack * data.skill_effect_ratio / PercentScale * ratio, 0);
        }

        /// <summary>
        /// Writes each value at warning level. A null input is reported through a failed assert
        /// instead.
        /// </summary>
        public static void PrintProperty(Property pro)
        {
            if (pro == null)
            {
                Logger.Assert(false,"  print des : pro is Null!");
                return;
            }
            Logger.LogWarning("pro.mMgAtk:" + pro.mMgAtk);
            Logger.LogWarning("pro.mPhAtk:" + pro.mPhAtk);
            Logger.LogWarning("pro.mMgDef:" + pro.mMgDef);
            Logger.LogWarning("pro.mPhDef:" + pro.mPhDef);
            Logger.LogWarning("pro.mHealth:" + pro.mHealth);
            Logger.LogWarning("pro.moveSpeed:" + pro.moveSpeed);
            Logger.LogWarning("pro.skill_atk_mg_ratio:" + pro.skill_atk_mg_ratio);
            Logger.LogWarning("pro.skill_atk_phy_ratio:" + pro.skill_atk_phy_ratio);
            Logger.LogWarning("pro.energyGrowSpeed" + pro.energyGrowSpeed);
        }

        /// <summary>
        /// Logs the origin fields as plain messages. Unlike PrintProperty, a null input only
        /// produces a warning here.
        /// </summary>
        public static void PrintBaesProperty(Property pro)
        {
            if (pro == null)
            {
                Logger.LogWarning(" Property is Null! ");
                return;
            }

            Logger.LogMsg("pro.originHp:" + pro.originHp);
            Logger.LogMsg("pro.originPhy_atk:" + pro.originPhy_atk);
            Logger.LogMsg("pro.originPhy_def:" + pro.originPhy_def);
            Logger.LogMsg("pro.originMg_atk:" + pro.originMg_atk);
            Logger.LogMsg("pro.originMg_de:" + pro.originMg_def);
        }

        public static void PrintSkillData(skill_active_info_data_Extend sData)
        {
            if (sData == null)
            {
                Logger.Assert(false," print des:sData is Null! ");
                return;
            }

        }
    }
}
