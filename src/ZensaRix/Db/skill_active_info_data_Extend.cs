/*
 * Wraps one skill_info row and adds level growth on top of it. Each stat property returns the
 * table value, and the growth stats add a bonus that FreshProperyEnhance computes once from the
 * per-level growth columns times (level - 1). FreshProperyEnhance must run before any property is
 * read, because every getter dereferences skillInfo; it also fills the float fields for display by
 * dividing the grown values by 100. Static helpers read star-specific columns of a
 * skill_active_info row through reflection, and the effect-type members classify skill_type and
 * test it as bit flags.
 */
using System.Reflection;
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Db
{
    public class skill_active_info_data_Extend
    {
        /// <summary>
        /// The level-1 base row. It stays null until FreshProperyEnhance assigns it, so reading any
        /// property before then throws NullReferenceException.
        /// </summary>
        public skill_info.skill_info_data skillInfo;

        public int atk = -1; //从战斗服务器发过来的战斗力值（仅针对被动技能战斗加成）

        /// <summary>
        /// -1 means no cached value; the skill_point getter then copies the table value in.
        /// </summary>
        private int mSkill_Point = -1; //缓存主动技能的消耗点数

        private int mSkillEffectType;

        #region 主动技能属性增强
        /// <summary>
        /// Prefixes for star-specific column names. The star number is appended, so star 3 looks up
        /// skill_point3, effect_num3 or duration3.
        /// </summary>
        private const string ACTIVE_SKILL_POINT = "skill_point";
        private const string ACTIVE_SKILL_EFFECT_NUM = "effect_num";
        private const string ACTIVE_SKILL_DURATION = "duration";

        // skill_add_up 依赖 skill_add
        private int skill_add_up_v;

        // status_add_up 依赖 status_add
        private int status_add_up_v;

        // event_ratio_up 依赖 event_ratio
        private int event_ratio_up_v;

        /// <summary>
        /// Per-stat growth bonuses set by FreshProperyEnhance. Each is either 0 or the level-scaled
        /// growth, and the matching getter adds it only when it is positive.
        /// </summary>
        private int hp_enhance_up;
        private int ph_atk_enhance_up;
        private int ph_def_enhance_up;
        private int mg_atk_enhance_up;
        private int mg_def_enhance_up;
        private int hp_add_up;
        private int ph_atk_add_up;
        private int ph_def_add_up;
        private int mg_atk_add_up;
        private int mg_def_add_up;
        private int hit_rate_add_up;
        private int attached_status_up;
        private int dodge_add_up;
        private int crit_add_up;
        private int anti_crit_add_up;
        private int atk_speed_enhance_up;
        private int speed_enhance_up;
        private int hit_rate_enhance_up;
        private int dodge_enhance_up;
        private int crit_enhance_up;
        private int anti_crit_enhance_up;

        /// <summary>
        /// Grown enhance values divided by 100 for display, so 250 becomes 2.5. They change only
        /// inside FreshProperyEnhance and hold the results of its last call.
        /// </summary>
        public float ph_atk_enhance_ui;
        public float mg_atk_enhance_ui;
        public float ph_def_enhance_ui;
        public float mg_def_enhance_ui;
        public float hp_enhance_ui;
        public float atk_speed_enhance_ui;
        public float speed_enhance_ui;
        public float hit_rate_enhance_ui;
        public float dodge_enhance_ui;
        public float crit_enhance_ui;
        public float anti_crit_enhance_ui;
        // 增加值,为了ui显示
        public float hit_rate_add_ui;
        public float dodge_add_ui;
        public float crit_add_ui;
        public float anti_crit_add_ui;

        /// <summary>
        /// The last level passed to FreshProperyEnhance; it is 1 until then.
        /// </summary>
        private int level = 1;
        #endregion

        public int id
        {
            get
            {
                return skillInfo.id;
            }
        }
        public int skill_name
        {
            get
            {
                return skillInfo.skill_name;
            }
        }
        public int skill_des
        {
            get
            {
                return skillInfo.skill_des;
            }
        }
        public int skill_des_short
        {
            get
            {
                return skillInfo.skill_des_short;
            }
        }
        public int skill_des_story
        {
            get
            {
                return skillInfo.skill_des_story;
            }
        }
        public int unlock_level
        {
            get
            {
                return skillInfo.unlock_level;
            }
        }
        public int level_limits
        {
            get
            {
                return skillInfo.level_limits;
            }
        }
        public int skill_type
        {
            get
            {
                return skillInfo.skill_type;
            }
        }
        public int skill_atk_type
        {
            get
            {
                return skillInfo.skill_atk_type;
            }
        }
        public int skill_priority
        {
            get
            {
                return skillInfo.skill_priority;
            }
        }
        public int skill_target
        {
            get
            {
                return skillInfo.skill_target;
            }
        }
        public int skill_unit
        {
            get
            {
                return skillInfo.skill_unit;
            }
        }
        public int skill_target_condition
        {
            get
            {
                return skillInfo.skill_target_condition;
            }
        }
        public int skill_target_num
        {
            get
            {
                return skillInfo.skill_target_num;
            }
        }
        public int skill_atk_range
        {
            get
            {
                return skillInfo.skill_atk_range;
            }
        }
        public int skill_effect
        {
            get
            {
                return skillInfo.skill_effect;
            }
        }
        public int skill_effect_ratio
        {
            get
            {
                return skillInfo.skill_effect_ratio;
            }
        }
        public int skill_effect_ratio2
        {
            get
            {
                return skillInfo.skill_effect_ratio2;
            }
        }
        public int skill_add
        {
            get
            {
                // The bonus is added without clamping, so a level below 1 makes it negative and
                // lowers the base value; status_add and the stat properties clamp their bonus at 0
                // instead.
                return skillInfo.skill_add + skill_add_up_v;
            }
        }
        public int skill_duration
        {
            get
            {
                return skillInfo.skill_duration;
            }
        }
        public int event_target
        {
            get
            {
                return skillInfo.event_target;
            }
        }
        public int event_unit
        {
            get
            {
                return skillInfo.event_unit;
            }
        }
        public int event_target_condition
        {
            get
            {
                return skillInfo.event_target_condition;
            }
        }
        public int event_target_num
        {
            get
            {
                return skillInfo.event_target_num;
            }
        }
        public int event_range
        {
            get
            {
                return skillInfo.event_range;
            }
        }
        public int event_trigger_condition
        {
            get
            {
                return skillInfo.event_trigger_condition;
            }
        }
        public int event_trigger_ratio
        {
            get
            {
                return skillInfo.event_trigger_ratio;
            }
        }
        public int event_trigger_add
        {
            get
            {
                return skillInfo.event_trigger_add;
            }
        }
        public int event_trigger_status
        {
            get
            {
                return skillInfo.event_target_status;
            }
        }
        public int event_ratio
        {
            get
            {
                // Like skill_add, the bonus is added unclamped.
                return skillInfo.event_ratio + event_ratio_up_v;
            }
        }
        public int status_target
        {
            get
            {
                return skillInfo.status_target;
            }
        }
        public int status_unit
        {
            get
            {
                return skillInfo.status_unit;
            }
        }
        public int status_condition
        {
            get
            {
                return skillInfo.status_condition;
            }
        }
        public int status_num
        {
            get
            {
                return skillInfo.status_num;
            }
        }
        public int status_range
        {
            get
            {
                return skillInfo.status_range;
            }
        }
        public int status_effect
        {
            get
            {
                return skillInfo.status_effect;
            }
        }
        public int status_effect_ratio
        {
            get
            {
                return skillInfo.status_effect_ratio;
            }
        }
        public int status_add
        {
            get
            {
                // Mathf.Max drops a negative bonus, so the result never falls below the table
                // value; at level 0, l is -1 and the bonus is clamped to 0.
                return skillInfo.status_add + Mathf.Max(0, status_add_up_v);
            }
        }
        public int status_duration
        {
            get
            {
                return skillInfo.status_duration;
            }
        }
        public int hp_enhance
        {
            get
            {
                // Example: a base hp_enhance of 200 with property_enhance_up 50 at level 3 gives a
                // bonus of 100 and a result of 300.
                return skillInfo.hp_enhance + Mathf.Max(0, hp_enhance_up);
            }
        }
        public int ph_atk_enhance
        {
            get
            {
                return skillInfo.ph_atk_enhance + Mathf.Max(0, ph_atk_enhance_up);
            }
        }
        public int ph_def_enhance
        {
            get
            {
                return skillInfo.ph_def_enhance + Mathf.Max(0, ph_def_enhance_up);
            }
        }
        public int mg_atk_enhance
        {
            get
            {
                return skillInfo.mg_atk_enhance + Mathf.Max(0, mg_atk_enhance_up);
            }
        }
        public int mg_def_enhance
        {
            get
            {
                return skillInfo.mg_def_enhance + Mathf.Max(0, mg_def_enhance_up);
            }
        }
        public int hp_add
        {
            get
            {
                return skillInfo.hp_add + Mathf.Max(0, hp_add_up);
            }
        }
        public int ph_atk_add
        {
            get
            {
                return skillInfo.ph_atk_add + Mathf.Max(0, ph_atk_add_up);
            }
        }
        public int ph_def_add
        {
            get
            {
                return skillInfo.ph_def_add + Mathf.Max(0, ph_def_add_up);
            }
        }
        public int mg_atk_add
        {
            get
            {
                return skillInfo.mg_atk_add + Mathf.Max(0, mg_atk_add_up);
            }
        }
        public int mg_def_add
        {
            get
            {
                return skillInfo.mg_def_add + Mathf.Max(0, mg_def_add_up);
            }
        }
        public int atk_speed_enhance
        {
            get
            {
                return skillInfo.atk_speed_enhance + Mathf.Max(0, atk_speed_enhance_up);
            }
        }
        public int speed_enhance
        {
            get
            {
                return skillInfo.speed_enhance + Mathf.Max(0, speed_enhance_up);
            }
        }
        public int hit_rate_enhance
        {
            get
            {
                return skillInfo.hit_rate_enhance + Mathf.Max(0, hit_rate_enhance_up);
            }
        }
        public int dodge_enhance
        {
            get
            {
                return skillInfo.dodge_enhance + Mathf.Max(0, dodge_enhance_up);
            }
        }
        public int crit_enhance
        {
            get
            {
                return skillInfo.crit_enhance + Mathf.Max(0, crit_enhance_up);
            }
        }
        public int anti_crit_enhance
        {
            get
            {
                return skillInfo.anti_crit_enhance + Mathf.Max(0, anti_crit_enhance_up);
            }
        }

        public int hit_rate_add
        {
            get
            {
                return skillInfo.hit_rate_add + Mathf.Max(0, hit_rate_add_up);
            }
        }
        public int dodge_add
        {
            get
            {
                return skillInfo.dodge_add + Mathf.Max(0, dodge_add_up);
            }
        }
        public int crit_add
        {
            get
            {
                return skillInfo.crit_add + Mathf.Max(0, crit_add_up);
            }
        }
        public int anti_crit_add
        {
            get
            {
                return skillInfo.anti_crit_add + Mathf.Max(0, anti_crit_add_up);
            }
        }
        /// <summary>
        /// Per-level growth columns read by FreshProperyEnhance. They come straight from the table
        /// and contain no bonus.
        /// </summary>
        public int skill_add_up
        {
            get
            {
                return skillInfo.skill_add_up;
            }
        }
        public int status_add_up
        {
            get
            {
                return skillInfo.status_add_up;
            }
        }
        public int attached_status
        {
            get
            {
                return skillInfo.attached_status;
            }
        }
        public int property_enhance_up
        {
            get
            {
                return skillInfo.property_enhance_up;
            }
        }
        public int property_add_up
        {
            get
            {
                return skillInfo.property_add_up;
            }
        }
        public int skill_point
        {
            get
            {
                // Caches the table value on first read. After the setter runs, the stored value is
                // returned instead, and assigning -1 restores reading from the current row.
                // FreshProperyEnhance does not reset this cache, so a later change of skillInfo
                // keeps the point cached earlier.
                if (mSkill_Point == -1)
                {
                    mSkill_Point = skillInfo.skill_point;
                }
                return mSkill_Point;
            }
            set 
            {
                mSkill_Point = value;
            }
        }
        public int eff_res_size
        {
            get
            {
                return skillInfo.eff_res_size;
            }
        }
        public string skill_icon
        {
            get
            {
                return skillInfo.skill_icon;
            }
        }
        public string eff_res_execute
        {
            get
            {
                return skillInfo.eff_res_execute;
            }
        }
        public string eff_res_hit
        {
            get
            {
                return skillInfo.eff_res_hit;
            }
        }
        public string eff_res_status
        {
            get
            {
                return skillInfo.eff_res_status;
            }
        }
        public int se_play_time
        {
            get
            {
                return skillInfo.se_play_time;
            }
        }
        public string se_res_name
        {
            get
            {
                return skillInfo.se_res_name;
            }
        }
        public int show_type
        {
            get
            {
                return skillInfo.show_type;
            }
        }
        public string eff_res_bullet
        {
            get
            {
                return skillInfo.eff_res_bullet;
            }
        }
        public int event_ratio_up
        {
            get
            {
                return skillInfo.event_ratio_up;
            }
        }

        public void FreshProperyEnhance(skill_info.skill_info_data data, int level)
        {
            // A null row logs and returns before anything changes, leaving the previous row and
            // bonuses in place.
            if (data == null)
            {
                Logger.LogWarning(" skill_active_info_Extend  skillData is null! ");
                return;
            }
            // Only recorded here; the growth below uses the parameter directly.
            this.level = level;

            //基础技能信息（等级1）
            skillInfo = data;

            //等级数-1
            int l = level - 1;

            // The growth getters read skillInfo, so it must be assigned before this line. Level 1
            // gives l = 0 and every bonus 0. The skill_add, status_add and event_ratio bonuses
            // apply whether or not their base value is 0.
            skill_add_up_v = skill_add_up * l;
            // Stored even when negative; the status_add getter clamps it.
            status_add_up_v = status_add_up * l;

            //等级属性增强
            int _property_enhance_up = property_enhance_up * l;
            // Example: property_add_up 10 at level 4 gives 30, applied to each add stat whose base
            // is nonzero.
            int _property_add_up = property_add_up * l;
            event_ratio_up_v = event_ratio_up * l;

            //戳进行相应的属性属性增强，如果基础值为0则此属性既为0（暴击、暴击抵抗、命中和闪避除外,它自身可能为0）
            hp_enhance_up = skillInfo.hp_enhance == 0 ? 0 : _property_enhance_up;
            // Every enhance stat in this block takes the bonus only when its base value is
            // nonzero, hit rate, dodge, crit and anti-crit included.
            ph_atk_enhance_up = skillInfo.ph_atk_enhance == 0 ? 0 : _property_enhance_up;
            ph_def_enhance_up = skillInfo.ph_def_enhance == 0 ? 0 : _property_enhance_up;
            mg_atk_enhance_up = skillInfo.mg_atk_enhance == 0 ? 0 : _property_enhance_up;
            mg_def_enhance_up = skillInfo.mg_def_enhance == 0 ? 0 : _property_enhance_up;
            atk_speed_enhance_up = skillInfo.atk_speed_enhance == 0 ? 0 : _property_enhance_up;
            speed_enhance_up = skillInfo.speed_enhance == 0 ? 0 : _property_enhance_up;
            hit_rate_enhance_up = skillInfo.hit_rate_enhance == 0 ? 0 : _property_enhance_up;
            dodge_enhance_up = skillInfo.dodge_enhance == 0 ? 0 : _property_enhance_up;
            crit_enhance_up = skillInfo.crit_enhance == 0 ? 0 : _property_enhance_up;
            anti_crit_enhance_up = skillInfo.anti_crit_enhance == 0 ? 0 : _property_enhance_up;

            //戳进行相应的属性属性增加，如果基础值为0则此属性既为0
            hp_add_up = skillInfo.hp_add == 0 ? 0 : _property_add_up;
            // The same rule applies to the add stats: a base of 0 gets a bonus of 0.
            ph_atk_add_up = skillInfo.ph_atk_add == 0 ? 0 : _property_add_up;
            ph_def_add_up = skillInfo.ph_def_add == 0 ? 0 : _property_add_up;
            mg_atk_add_up = skillInfo.mg_atk_add == 0 ? 0 : _property_add_up;
            mg_def_add_up = skillInfo.mg_def_add == 0 ? 0 : _property_add_up;
            hit_rate_add_up = skillInfo.hit_rate_add == 0 ? 0 : _property_add_up;
            dodge_add_up = skillInfo.dodge_add == 0 ? 0 : _property_add_up;
            crit_add_up = skillInfo.crit_add == 0 ? 0 : _property_add_up;
            anti_crit_add_up = skillInfo.anti_crit_add == 0 ? 0 : _property_add_up;

           
            //ui显示属性特效（因为数据库枚举转换时是有损的 ，这个不同于整数计算，故这两个除法要分开写）
            ph_atk_enhance_ui = ph_atk_enhance/100.0f;
            // These read the properties, so they must come after the bonus fields are set. Float
            // division keeps fractions, so 125 becomes 1.25 rather than 1.
            mg_atk_enhance_ui = mg_atk_enhance / 100.0f;
            ph_def_enhance_ui = ph_def_enhance / 100.0f;
            mg_def_enhance_ui = mg_def_enhance / 100.0f;
            hp_enhance_ui = hp_enhance / 100.0f;
            atk_speed_enhance_ui = atk_speed_enhance / 100.0f;
            speed_enhance_ui = speed_enhance / 100.0f;
            hit_rate_enhance_ui = hit_rate_enhance / 100.0f;
            dodge_enhance_ui = dodge_enhance / 100.0f;
            crit_enhance_ui = crit_enhance / 100.0f;
            anti_crit_enhance_ui = anti_crit_enhance / 100.0f;

            // The add stats are converted the same way; crit_add 1500, for example, gives 15.0.
            hit_rate_add_ui = hit_rate_add / 100.0f;
            dodge_add_ui = dodge_add / 100.0f;
            crit_add_ui = crit_add / 100.0f;
            anti_crit_add_ui = anti_crit_add / 100.0f;
        }

        /// <summary>
        /// 根据主动技能的基础数据和星级 获得相应星级的消耗点数（剧情星级）
        /// </summary>
        /// <param name="data">主动技能信息数据</param>
        /// <param name="star">星级</param>
        public static int GetActiveSkillCurSkillPoint(skill_active_info.skill_active_info_data data, int star)
        {
            if (data == null)
            {
                Logger.LogWarning(" GetActiveSkillCurSkillPoint skill_active_info_data is Null! ");
                return 0;
            }
            // GetField with only a name finds public instance or static fields. A star with no
            // matching column returns -1 while null data returns 0, so callers can tell the two
            // cases apart.
            FieldInfo tempField = data.GetType().GetField(ACTIVE_SKILL_POINT + star.ToString());
            if (tempField == null)
            {
                return -1;
            }
            // The cast throws InvalidCastException if the column's value is not a boxed int.
            return (int)tempField.GetValue(data);
        }

        /// <summary>
        /// 根据主动技能的基础数据和星级 获得相应星级的技能效果个数（剧情星级）
        /// </summary>
        /// <param name="data">主动技能信息数据</param>
        /// <param name="star">星级</param>
        public static int GetActiveSKillCurSKillEffectNum(skill_active_info.skill_active_info_data data, int star)
        {
            if (data == null)
            {
                Logger.LogWarning(" GetActiveSKillCurSKillEffectNum skill_active_info_data is Null! ");
                return 0;
            }
            // The same lookup with the effect_num prefix: -1 for no such column, 0 for null data.
            FieldInfo tempField = data.GetType().GetField(ACTIVE_SKILL_EFFECT_NUM + star.ToString());
            if (tempField == null)
            {
                return -1;
            }
            return (int)tempField.GetValue(data);
        }

        /// <summary>
        /// 根据主动技能的基础数据和星级 获得相应星级的技能状态影响时长（剧情星级）
        /// </summary>
        /// <param name="data">主动技能信息数据</param>
        /// <param name="star">星级</param>
        public static int GetActiveSKillCurSKillDuration(skill_active_info.skill_active_info_data data, int star)
        {
            if (data == null)
            {
                Logger.LogWarning(" GetActiveSKillCurSKillDuration skill_active_info_data is Null! ");
                return 0;
            }
            // The same lookup with the duration prefix, giving the same -1 and 0 results.
            FieldInfo tempField = data.GetType().GetField(ACTIVE_SKILL_DURATION + star.ToString());
            if (tempField == null)
            {
                return -1;
            }
            return (int)tempField.GetValue(data);
        }

        /// <summary>
        /// 根据技能类型，判断该技能对应的特效表现类型
        /// </summary>
        public int skillEffectType
        {
            get
            {
                //根据技能类型
                switch (skillInfo.skill_type)
                {
                    // Types 2 and 6 map to E_Special, 3 to E_Flash, 4 and 5 to E_Passive, and 0,
                    // 1, 7, 8 and 9 to E_Normal.
                    case 0:

                        return (int)ESkillEffectType.E_Normal;

                    case 1:
                        return (int)ESkillEffectType.E_Normal;

                    case 2:
                        return (int)ESkillEffectType.E_Special;

                    case 3:
                        return (int)ESkillEffectType.E_Flash;

                    case 4:
                        return (int)ESkillEffectType.E_Passive;


                    case 5:
                        return (int)ESkillEffectType.E_Passive;


                    case 6:
                        return (int)ESkillEffectType.E_Special;

                    case 7:
                        return (int)ESkillEffectType.E_Normal;

                    case 8:
                        return (int)ESkillEffectType.E_Normal;

                    case 9:
                        return (int)ESkillEffectType.E_Normal;

                }

                // Any other skill_type, negatives included, falls back to E_Normal.
                return (int)ESkillEffectType.E_Normal;

            }
        }

        public bool IsSpcSkillEffectType(ESkillEffectType eType)
        {
            // A flag test: true when every bit of eType is also set in this skill's effect type.
            // An eType that combines several flags needs all of them, and an eType with no bits
            // set always matches.
            if ((eType & (ESkillEffectType)skillEffectType) == eType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 打印技能信息
        /// </summary>
        /// <returns></returns>
        public string Print()
        {
            // Reading skill_point here fills its cache if it was still -1.
            string msg = "id:" + id + "  condition:" + skill_target_condition + "  point:" + skill_point + "   SearchType:"
                + skill_target + "   skill_effect:" + skill_effect;

            return msg;
        }

        #region 根据页数判断技能效果表现类型
        public static bool IsSpcSkillEffectType(ESkillEffectType eType, int aEffectType)
        {
            // The same bit test as the instance method, but against an effect type value the
            // caller supplies rather than one derived from skill_type.
            if ((eType & (ESkillEffectType)aEffectType) == eType)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
