/*
 * Runs a skill step that finishes only once its targets meet a condition. It either checks at once
 * in Excute or listens for eSkillTrigger events and rechecks in OnTrigger. Excute has three
 * outcomes: it ends immediately when creation is not allowed or there is no event target, it
 * registers OnTrigger for trigger-driven skills, or it filters targets and ends only if the live
 * ones match the required state. OnTrigger matches the passive trigger against the configured
 * condition, rewrites the target lists on commonData and calls End when satisfied. Filter serves
 * both paths, and Clear drops the event registration.
 */
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Skill.Impl
{
    public class M_TriggerAttach : SkillDamageModel
    {
        /// <summary>
        /// Set by Excute and OnTrigger; End is called only after a check leaves it true.
        /// </summary>
        private bool conditionComplete = false;

        public M_TriggerAttach(SkillCommonData data, SkillPlayCenter playCenter)
            : base(data, playCenter)
        {
            conditionComplete = false;
        }

        public override void Clear()
        {
            base.Clear();
            // This is the class's only removal of the handler registered in Excute, so a cleared
            // model stops reacting to later triggers.
            IEventFactory.GetInstance().UnregisterEvent((int)EEventType.eEvent_SkillTrigger, OnTrigger);
        }

        protected override void Excute()
        {
            base.Excute();

            // 如果不满足创建条件， 则直接完成
            if (!SkillCommonData.EnableCreate(commonData) || commonData.data.event_target == 0)
            {
                // Nothing to wait for, so control falls through to the End call below.
                conditionComplete = true;
            }
            else    // 如果满足创建条件
            {
                // 如果条件为触发， 则关注SkillTrigger事件，等待外部触发
                if (commonData.data.event_target_condition != (int)ESkillTargetCondition.eSKILL_TARGET_NONE)
                {
                    // The handler is not removed when it fires, so OnTrigger runs for every later
                    // trigger event until Clear.
                    IEventFactory.GetInstance().RegisterEvent((int)EEventType.eEvent_SkillTrigger, OnTrigger);
                    conditionComplete = false;
                    // Returns without End; completion now depends on OnTrigger.
                    return;
                }
                else
                {
                    // 获取目标
                    List<System.Object> filterResult = Filter();
                    if (null == filterResult || 0 >= filterResult.Count)
                    {
                        // 如果是防御 付出击 守护状态 还要等后续的进入条件
                        if (commonData.data.skill_type == (int)ESKILL_TYPE.eSkillTypeProtect || commonData.data.skill_type == (int)ESKILL_TYPE.eSkillTypePrepareAttack || commonData.data.skill_type == (int)ESKILL_TYPE.eSkillTypeDefend)
                        {
                            // For these skill types an empty search is not final, and the model
                            // waits for a trigger event. Other types return with no End and no
                            // listener.
                            IEventFactory.GetInstance().RegisterEvent((int)EEventType.eEvent_SkillTrigger, OnTrigger);
                        }

                        return;
                    }

                    // Stored before the state check, so later playback and Filter see these
                    // targets even when the step does not end here.
                    commonData.curModelTargetList = filterResult;

                    // 并且目标受影响的情况都满足
                    ILegion defendLegion = null;
                    conditionComplete = true;
                    // Completion requires every alive ILegion target to pass IsStateMatch. Dead or
                    // non-legion entries are skipped, so a list of only dead targets still
                    // completes.
                    for (int i = 0, iMax = filterResult.Count; i < iMax; ++i)
                    {
                        defendLegion = filterResult[i] as ILegion;
                        if (null == defendLegion || !defendLegion.IsAlive())
                        {
                            continue;
                        }

                        if (!defendLegion.IsStateMatch(commonData))
                        {
                            conditionComplete = false;
                        }
                    }
                }

            }

            if (conditionComplete)
            {
                End();
            }
        }

        /// <summary>
        /// Handles each eSkillTrigger event while registered; data that is not an
        /// Event_PassiveSkillTrigger is ignored.
        /// </summary>
        void OnTrigger(EventDataBase data)
        {
            if (null == data || null == commonData)
            {
                return;
            }

            Event_PassiveSkillTrigger pData = data as Event_PassiveSkillTrigger;
            if (null == pData)
            {
                return;
            }

            // Starts true, so with event_target 0 any passive trigger ends the step. Each failed
            // check below either returns early or clears it.
            conditionComplete = true;
            if (0 != commonData.data.event_target)
            {
                // 对自己的进入条件
                bool isOnlyHero = (0 == commonData.data.event_trigger_condition);  // 只能对自己触发
                if (isOnlyHero)
                {
                    if (commonData.heroLegion != pData.heroLegion)
                    {
                        return;
                    }

                    // In the self case only the legion-missing trigger is accepted, and only when
                    // a nonzero trigger status is configured.
                    if (0 == commonData.data.event_trigger_status || pData.condition != (int)ESkillTrigger.eTrigger_Legion_Missing)
                    {
                        return;
                    }

                }
                else     // 非对自己触发
                {
                    if (commonData.data.event_trigger_condition != pData.condition)
                    {
                        return;
                    }
                }

                //保存被触发武将列表
                if (null != pData.targets)
                {
                    // Filter reads this list when event_target_condition is eSKILL_TARGET_FIRST,
                    // so it must be stored before the Filter call.
                    commonData.firstTargetList = pData.targets;
                }

                // 筛选目的地
                List<System.Object> filterResult = null;
                filterResult = Filter();
                if (null == filterResult || 0 >= filterResult.Count)
                {
                    conditionComplete = false;
                }
                else if (!isOnlyHero && (!filterResult.Contains(pData.heroLegion)))
                {
                    conditionComplete = false;
                }
                else if (!isOnlyHero)
                {
                    if (TriggerConditionJudge.IsConditionComplele(pData.heroLegion as ILegion, commonData))
                    {
                        TriggerConditionJudge.Complete(pData.heroLegion as ILegion, commonData);
                        // The effect then targets the event's targetLegion alone, not the filtered
                        // list.
                        commonData.curModelTargetList = new List<object> { pData.targetLegion };
                    }
                    else
                    {
                        conditionComplete = false;
                    }
                }
                else
                {
                    // Self-trigger case: keeps each filtered target that passes the judge; three
                    // filtered with one passing gives a one-element list.
                    commonData.curModelTargetList = new List<object>();
                    for (int i = 0, iMax = filterResult.Count; i < iMax; ++i)
                    {
                        if (TriggerConditionJudge.IsConditionComplele(filterResult[i] as ILegion, commonData))
                        {
                            commonData.curModelTargetList.Add(filterResult[i]);
                        }
                    }

                    if (0 >= commonData.curModelTargetList.Count)
                    {
                        conditionComplete = false;
                    }
                }
            }

            // 如果满足条件了， 则 结束掉
            if (conditionComplete)
            {
                if(pData.heroLegion != null)
                    Logger.LogWarning("TriggerSkill:" + commonData.data.id + " pData.heroLegion side:" + ((ILegion)pData.heroLegion).GetPlayerSide() + " legionId:" + ((ILegion)pData.heroLegion).GetLegiondId());
                End();
            }
        }


        /// <summary>
        /// Picks the target source by event_target_condition: the current target list, the
        /// triggered list saved by OnTrigger, or a battle search. In the first two cases the same
        /// list object held on commonData is returned. It may return null, which callers treat as
        /// no targets.
        /// </summary>
        List<System.Object> Filter()
        {
            List<System.Object> filterResult = null;

            if ((int)ESkillTargetCondition.eSKILL_TARGET_RANDOM_INSERT == commonData.data.event_target_condition)
            {
                filterResult = commonData.curModelTargetList;
            }
            else if ((int)ESkillTargetCondition.eSKILL_TARGET_FIRST == commonData.data.event_target_condition)
            {

                filterResult = commonData.firstTargetList;
            }
            else
            {
                SearchData data = new SearchData();
                data.condition = commonData.data.event_target_condition;
                data.count = commonData.data.event_target_num;
                data.HeroObj = commonData.heroLegion;
                // Team skills search this skill's own side; any other event target searches the
                // opposing side.
                data.side = (commonData.data.event_target == (int)ETargetType.eSKILL_TARGET_TEAM ? commonData.side : commonData.GetAnotherSide());
                data.type = commonData.data.event_unit;
                filterResult = BattleSearchFilter.GetInstance().Search(data);
            }

            if (null == filterResult)
            {
                Logger.LogWarning("error!!! --- filterResult is null! for target_condition:" + commonData.data.event_target_condition + " skillId:" + commonData.data.id);
            }
            

            return filterResult;
        }
    }
}
