/*
 * Applies a skill's status effect. Excute picks targets with Filter, stores them on the shared
 * common data, asks the play center to play "PlayAttackStatus", builds one affect from
 * status_effect and adds it to each non-null target, then ends. Unlike M_NormalSkill, it does not
 * wait for a damage event before applying the affect.
 */
using ZensaRix.Event;
using System;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Skill.Impl
{
	/// <summary>
	/// 只作用于buff技能
	/// </summary>
    public class M_AttachSkill : SkillDamageModel
    {

        public M_AttachSkill(SkillCommonData data, SkillPlayCenter playCenter) : base(data, playCenter)
        {
        }

        protected override void Excute()
        {
            base.Excute();

			if (!SkillCommonData.EnableCreate (commonData)) {
				return;
			}

            // Targets come from the status_* fields, not the skill_* fields used by M_NormalSkill.
            var filterTargets = Filter();
            // A null or empty target list ends the model before anything plays or any affect is
            // built.
            if (filterTargets == null || 0 >= filterTargets.Count)
            {
                End();
                return;
            }

            // Stored on the shared common data, where a later model with the eExtra condition
            // picks these targets up again.
            commonData.curModelTargetList = filterTargets;

            if (playCenter != null)
            {
                playCenter.ExcuteMsg("PlayAttackStatus");
            }

            // A single affect object is shared by every target and kept in curAffects. A null
            // result means no affect was made, so the model ends with nothing added.
            var statusAffectData = AffectTools.CreateSkillAffect(commonData, commonData.data.status_effect, filterTargets);
            if (statusAffectData == null)
            {
                End();
                return;
            }
            curAffects.Add(statusAffectData);
            // Marked as a status affect, in contrast to M_NormalSkill's false.
            statusAffectData.IsState = true;
            ILegion target = null;
            for (int i = 0, count = filterTargets.Count; i < count; ++i)
            {
                if (filterTargets[i] == null)
                    continue;
                target = filterTargets[i] as ILegion;
                target.AddAffect(statusAffectData, commonData);
            }
            End();
        }


        List<object> Filter()
        {
            // The list already on the common data is returned as it is. If it is null, Excute
            // treats that as no targets.
            if (commonData.data.status_condition == (int)ESearchCondition.eExtra)
            {
                return commonData.curModelTargetList;
            }
            // eSkilled reuses the first targets recorded by M_NormalSkill for the same common
            // data.
            if (commonData.data.status_condition == (int)ESearchCondition.eSkilled)
            {
                return commonData.firstTargetList;
            }
            // Any other condition runs a fresh search anchored at the caster's legion, using the
            // status_* count, range and unit fields.
            var data = new SearchData();
            data.condition = commonData.data.status_condition;
            data.count = commonData.data.status_num;
            data.HeroObj = commonData.heroLegion;
            // eMate searches the caster's own side; any other value searches the opposing side.
            data.side = commonData.data.status_target == ETargetCondition.eMate ? commonData.side : commonData.GetAnotherSide();
            data.range = commonData.data.status_range;
            data.type = commonData.data.status_unit;

            return BattleSearchFilter.GetInstance().Search(data);
        }



    }

}
