/*
 * Decides whether a skill's event trigger fires for a legion. IsConditionComplele checks two
 * independent parts of the skill data in order: a status part (an HP threshold, or a random roll
 * when the legion's state already matches) and an event-count part (enough recorded events, then a
 * random roll). Complete resets the event count once the trigger has been used. CheckRatio
 * supplies the percentage roll for both parts.
 */
using System;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;

using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role
{
    public class TriggerConditionJudge
    {

        /// <summary>
        /// Returns false for a dead or missing legion, for missing skill data, or when both trigger
        /// fields are 0.
        /// </summary>
        public static bool IsConditionComplele(ILegion ile, Skill.SkillCommonData commonData)
        {
            if (ile == null || !ile.IsAlive() || commonData == null || commonData.data == null)
            {
                return false;
            }
            //1.条件判定 event_trigger_status>0 不论成以或不成功 do this, 当并且仅当不成功 要和 do condition 一起判定成功以成功

            if (commonData.data.event_trigger_status != 0)
            {
                // When the state doesn't match, the HP test decides alone: its result is returned
                // at once, and both the event-count part and the random rolls are skipped.
                if (!ile.IsStateMatch(commonData))
                {
                    float per = 0;
                    switch ((Skill.ETriggerCondition)commonData.data.event_trigger_status)
                    {
                        case Skill.ETriggerCondition.eHpabove:
                            {
                                Property ppt = ile.GetHeroRealProperty();
                                if (ppt == null)
                                {
                                    return false;
                                }
                                // Health as a percentage of max HP. eHpabove needs strictly more
                                // than event_trigger_ratio, and eHpbelow needs strictly less. For
                                // example, 300 out of 1000 gives 30, so with a ratio of 30 neither
                                // one fires.
                                per = ppt.mHealth / ppt.maxHp * 100f;
                                if (per <= commonData.data.event_trigger_ratio)
                                {
                                    return false;
                                }
                                  return true;
                            }

                        case Skill.ETriggerCondition.eHpbelow:
                            {
                                Property ppt = ile.GetHeroRealProperty();
                                if (ppt == null)
                                {
                                    return false;
                                }
                                per = ppt.mHealth / ppt.maxHp * 100f;
                                if (per >= commonData.data.event_trigger_ratio)
                                {
                                    return false;
                                }
                                return true;
                            }
                        // Other status values never fire when the state doesn't match.
                        default:
                            {
                                return false;
                            }
                    }

             
                }
                else
                {
                    // With a matching state, the status part passes only on an event_ratio percent
                    // roll.
                    if (!CheckRatio(commonData.data.event_ratio))
                    {
                        return false;
                    }
                }
            }


            //2.条件判定 event_trigger_condition 非零 do this 存在且条件无法已经达成 只能study

            if (commonData.data.event_trigger_condition != 0)
            {
                Skill.ETriggerCondition ctype = (Skill.ETriggerCondition)commonData.data.event_trigger_condition;

                float tempCount = 0;

                switch (ctype)
                {
                    // For these event types, the legion must have recorded at least
                    // event_trigger_add occurrences. Other condition values skip the count check
                    // and go straight to the roll.
                    case Skill.ETriggerCondition.eNormalAttack:
                    case Skill.ETriggerCondition.eSkillAttack:
                    case Skill.ETriggerCondition.eBeAttack:
                    case Skill.ETriggerCondition.eCritical:
                    case Skill.ETriggerCondition.eBeCritical:
                    case Skill.ETriggerCondition.eDodge:
                    case Skill.ETriggerCondition.eBedodge:
                    case Skill.ETriggerCondition.eKill:
                    case Skill.ETriggerCondition.eDead:
                    case Skill.ETriggerCondition.eBeHeal:
                    case Skill.ETriggerCondition.eHeal:
                        {
                            tempCount = ile.GetTriggerCount(commonData.data.event_trigger_condition);
                            if (tempCount < commonData.data.event_trigger_add)
                            {
                                return false;
                            }
                            break;
                        }

                }

                // This is a second, independent roll, so when both parts are set and the state
                // matches, event_ratio is tested twice. For example, 50 then gives a 25% overall
                // chance.
                if (!CheckRatio(commonData.data.event_ratio))
                {
                    return false;
                }

            }

            if (commonData.data.event_trigger_status == 0 && commonData.data.event_trigger_condition == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the count for this skill's event condition and records its negation.
        /// </summary>
        public static void Complete(ILegion ile, Skill.SkillCommonData commonData)
        {
            if (ile == null || !ile.IsAlive() || commonData == null || commonData.data == null) { return; }
            int tempCount = ile.GetTriggerCount(commonData.data.event_trigger_condition);
            ile.RecordTriggerCount(commonData.data.event_trigger_condition, tempCount * -1);
        }

        /// <summary>
        /// 比值 随即
        /// </summary>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static bool CheckRatio(int ratio = 100)
        {
            // The integer Range excludes its upper bound, so the roll is 1 to 100. A ratio of 100
            // or more always passes, 0 or less never passes, and 25 passes about one time in four.
            int temp = UnityEngine.Random.Range(1, 101);
            if (temp <= ratio)
            {
                return true;
            }
            return false;
        }

    }
    
}
