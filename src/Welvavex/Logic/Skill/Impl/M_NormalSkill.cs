/*
 * A skill model that picks its targets, then waits for a damage-creation event carrying its own id
 * before building affects on those targets. Excute runs the target search through Filter and
 * stores the result in commonData. It then subscribes OnEventCreateDamage and asks the play center
 * to run an effect message. The handler unsubscribes itself, sends passive-trigger events,
 * attaches the skill affect to each target and ends the model. With no target kind set or no
 * targets found, the model ends at once without subscribing.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using System;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// 普通技能效果
    /// </summary>
    public class M_NormalSkill : SkillDamageModel
    {

        public M_NormalSkill(SkillCommonData data, SkillPlayCenter playCenter):base(data,playCenter)
        {
        }

        protected override void Excute()
        {
            base.Excute();
            //正常情况的普通攻击
            if (commonData.data.skill_target == 0)
            {
                End();
                return;
            }

            List<object> filterSearchObject = Filter(commonData);
            if (filterSearchObject == null || 0 >= filterSearchObject.Count)
            {
                End();
                return;
            }

            // Both fields hold the same List instance, so a change made through either one shows
            // in the other.
            commonData.curModelTargetList = filterSearchObject;
            commonData.firstTargetList = filterSearchObject;
            // The handler removes this subscription itself once an event with this model's id
            // arrives.
            IEventFactory.GetInstance().RegisterEvent(Event_SkillCreateDamage.EVENT_ID, OnEventCreateDamage);
            if (playCenter != null)
            {
                playCenter.ExcuteMsg("SimplePlayEffect");
            }
        }

        /// <summary>
        /// For eExtra the list already in curModelTargetList is returned unchanged. For eMinDis
        /// with a hero legion, a live current target is returned as a one-element list; otherwise a
        /// nearest search is run. Every other condition uses a search built from the configured
        /// condition. So does eMinDis with no hero legion, after a warning.
        /// </summary>
        public static List<object> Filter(SkillCommonData cData)
        {
            
            if (cData.data.skill_target_condition == (int)ESearchCondition.eExtra)
            {
                return cData.curModelTargetList;
            }
            else if (cData.data.skill_target_condition == (int)ESearchCondition.eMinDis)
            {//最近敌人单位
                if (cData.heroLegion != null)
                {
                    var tmpLegion = ((cData.heroLegion as ILegion).GetTargetLegion(true));
                    if (tmpLegion != null && tmpLegion.IsAlive())
                    {
                        List<object> list = new List<object>();
                        if (tmpLegion != null)
                        {
                            list.Add(tmpLegion);
                        }
                        return list;
                    }
                    else
                    {
                        var tmpData = new SearchData();
                        tmpData.condition = (int)ESearchCondition.eMinDis;
                        tmpData.count = cData.data.skill_target_num;
                        tmpData.HeroObj = cData.heroLegion;
                        // eMate searches the caster's own side; any other skill_target value
                        // searches the opposite side.
                        tmpData.side = cData.data.skill_target == ETargetCondition.eMate ? cData.side : cData.GetAnotherSide();
                        tmpData.range = cData.data.skill_atk_range;
                        tmpData.type = cData.data.skill_unit;
                        return BattleSearchFilter.GetInstance().Search(tmpData);
                    }
                }
                else
                {
                    // Control then falls through to the generic search below, still using the
                    // eMinDis condition.
                    Logger.LogWarning("wrong search skill_target_condition:" + cData.data.skill_target_condition);
                }
            }

            var data = new SearchData();
            data.condition = cData.data.skill_target_condition;
            data.count = cData.data.skill_target_num;
            data.HeroObj = cData.heroLegion;
            data.side = cData.data.skill_target == ETargetCondition.eMate ? cData.side : cData.GetAnotherSide();
            data.range = cData.data.skill_atk_range;
            data.type = cData.data.skill_unit;

            return BattleSearchFilter.GetInstance().Search(data);
        }

        void OnEventCreateDamage(EventDataBase data)
        {
            // Events are ignored unless the model is running.
            if(!(GetState() == ESkillModelState.eRunning)) return;

            var tmpData = data as Event_SkillCreateDamage;
            if (tmpData == null)
                return;
            // Every model listens on the same event id, so only the event for this skill instance
            // is handled.
            if (tmpData.skillCommonId != commonData.id)
            {
                return;
            }

            // Unsubscribing before any work means one run handles at most one matching event.
            IEventFactory.GetInstance().UnregisterEvent(Event_SkillCreateDamage.EVENT_ID, OnEventCreateDamage);

            var tmpTargetList = commonData.curModelTargetList;

            //创建增益盾
            var skillAffectData = AffectTools.CreateSkillAffect(commonData, commonData.data.skill_effect, tmpTargetList);
            //创建影响武将状态的盾
            var statusAffectData = AffectTools.CreateSkillAffect(commonData, commonData.data.status_effect, tmpTargetList);

            // A passive skill records a trigger and sends eSkillAttack if either affect was
            // created, even when only the status affect exists.
            if( skillAffectData != null || statusAffectData != null)
            {
                if (commonData.data.skill_type == ESkillType.PassiveSkill && commonData.heroLegion != null)
                {
                    (commonData.heroLegion as ILegion).RecordTriggerCount(2, 1);
                    var tmpE = new Event_PassiveSkillTrigger(ETriggerCondition.eSkillAttack, null, commonData.curModelTargetList, commonData.heroLegion);
                    IEventFactory.GetInstance().SendEvent(tmpE);
                }
            }
            //添加到目标对象
            if (skillAffectData != null)
            {
                curAffects.Add(skillAffectData);
                skillAffectData.IsState = false;


                ILegion target = null;
                // Each non-null target gets an eBeAttack trigger event first, then the skill
                // affect.
                for (int i = 0, count = tmpTargetList.Count; i < count; ++i)
                {
                    if (tmpTargetList[i] == null)
                        continue;
                    target = tmpTargetList[i] as ILegion;

                    if (commonData.heroLegion != null)
                    {
                        var tmpE = new Event_PassiveSkillTrigger(ETriggerCondition.eBeAttack, target, tmpTargetList, commonData.heroLegion);
                        IEventFactory.GetInstance().SendEvent(tmpE);
                    }

                    target.AddAffect(skillAffectData, commonData);
                }

            }
            // The model ends whether or not any affect was created.
            End();
        }
    }
}
