/*
 * Builds and chains the three damage models of one skill cast: normal skill, trigger attach and
 * attach skill (statue). Start creates them from the shared skill data and links normal to trigger
 * and trigger to statue as followers. It also makes the statue wait for the trigger, and starts
 * only the normal model; the others run as each predecessor ends. Clear tears the models down, and
 * StopAll also drops the data.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role;
using UnityEngine;
using Welvavex.Client.Skill;

namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// 技能伤害计算
    /// </summary>
    public class SkillDamageCal
    {
        SkillPlayCenter skillPlay;
        SkillCommonData commonData;
        /// <summary>
        /// One slot per model type, indexed by the enum; a slot stays null when creation is
        /// refused.
        /// </summary>
        SkillDamageModel[] models = new SkillDamageModel[(int)ESkillDamageModleType.eNum];
        /// <summary>
        /// Only the data and play center are kept; the search result list is not stored.
        /// </summary>
        public SkillDamageCal(SkillCommonData data, SkillPlayCenter playCenter,List< object> searchresult)
        {
            commonData = data;
            skillPlay = playCenter;   
        }
        /// <summary>
        /// Leaves the data and play center null.
        /// </summary>
        public SkillDamageCal()
        {

        }
        public void Start()
        {
            models[(int)ESkillDamageModleType.eNormalSkill] = CreateModel(commonData, skillPlay, ESkillDamageModleType.eNormalSkill);
            models[(int)ESkillDamageModleType.eTrigger] = CreateModel(commonData, skillPlay, ESkillDamageModleType.eTrigger);
            models[(int)ESkillDamageModleType.eStatue] = CreateModel(commonData, skillPlay, ESkillDamageModleType.eStatue);
            // Each link is skipped when its model is null. The statue is the trigger's follower
            // and also waits on it as a predecessor, so it executes once the trigger's End marks
            // it complete.
            if (models[(int)ESkillDamageModleType.eStatue] != null)
            {
                models[(int)ESkillDamageModleType.eStatue].AddPre(models[(int)ESkillDamageModleType.eTrigger]);
            }
            if (models[(int)ESkillDamageModleType.eTrigger] != null)
            {
                models[(int)ESkillDamageModleType.eTrigger].AddSuffix(models[(int)ESkillDamageModleType.eStatue]);
            }
            if (models[(int)ESkillDamageModleType.eNormalSkill] != null)
            {
                models[(int)ESkillDamageModleType.eNormalSkill].AddSuffix(models[(int)ESkillDamageModleType.eTrigger]);
                // Only this model is started here; without it, no model in the chain starts.
                models[(int)ESkillDamageModleType.eNormalSkill].Start();
            }
        }
        public void Clear()
        {
            if (models != null && 0 < models.Length) 
            {
                for (int i = 0, max = models.Length; i < max; ++i)
                {
                    if (models[i] == null) continue;
                    models[i].Clear();
                }
            }
            // The array is replaced with empty slots, so Start must run again to rebuild the
            // models.
            models = new SkillDamageModel[(int)ESkillDamageModleType.eNum];
        }
        public void StopAll()
        {
            // After this, a later Start would pass null data and a null play center to
            // CreateModel.
            Clear();
            skillPlay = null;
            commonData = null;
        }
        SkillDamageModel CreateModel(SkillCommonData aCommonData, SkillPlayCenter aSkillPlay, ESkillDamageModleType aType)
        {
            // Returns null for every type when EnableCreate refuses the data.
            if (!SkillCommonData.EnableCreate(aCommonData)) return null;
            SkillDamageModel model = null;
            switch (aType)
            {
                case ESkillDamageModleType.eNormalSkill:
                    model = new M_NormalSkill(aCommonData, aSkillPlay);
                    break;
                case ESkillDamageModleType.eTrigger:
                    model = new M_TriggerAttach(aCommonData, aSkillPlay);
                    break;
                case ESkillDamageModleType.eStatue:
                    model = new M_AttachSkill(aCommonData, aSkillPlay);
                    break;
                // Unknown types give null.
                default:
                    break;
            }

            return model;
        }

        // 技能伤害结算
        public int CreateSkillDamage(ITargetActor heroActor, ZensaRix.Db.skill_active_info_data_Extend data, List<ITargetActor> receivers, Vector3 goEffectCenter, int delayCreatTime = -1, bool isSuperSkill = false, CoDef.EPlayerSide side = CoDef.EPlayerSide.ePlayerB)
        {
            return 0;
        }

        // 清除Buff
        public  void ClearBuff()
        {
            
        }
    }
}
