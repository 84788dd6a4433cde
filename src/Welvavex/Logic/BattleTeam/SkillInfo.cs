/*
 * Describes one legion's skill entry for a player side and decides whether it can fire now.
 * EnableUseSkill resolves the role data, the live Legion through IBattleTeamFactory, and the
 * side's BattleLegionData. It then compares the skill's point cost with that legion's energy dots
 * in BattleData. SortByOrder and SortSkillorder are comparisons for List.Sort, and
 * SkillInfoFactory only wraps the constructor.
 */
using System.Collections.Generic;

using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.BattleTeam
{
    public class SkillInfo
    {
        /// <summary>
        /// Pass and IsDefaultOrder test the literals 0 and -1 that these two constants name.
        /// </summary>
        private const int PASS_SKILL_ORDER = 0;
        private const int DEFAULT_SKILL_ORDER = -1;
        public int skill_order;
        public int skill_priority;
        public int skill_point;
        public int legionId = -1;
        private EPlayerSide mPlayerSide;

        public SkillInfo(int aSkill_order, int aSkill_priority, int aSkill_point, int aLegionId, EPlayerSide aPlayerSide)
        {
            skill_order = aSkill_order;
            skill_priority = aSkill_priority;
            skill_point = aSkill_point;
            legionId = aLegionId;
            mPlayerSide = aPlayerSide;
        }

        public EPlayerSide playerSide
        {
            get { return mPlayerSide; }
        }

        public bool EnableUseSkill()
        {            
            Pass();
            if (GetRoleData() == null
                   || GetLegion() == null
                   || !GetLegion().IsAlive()
                   || !GetLegion().EnableUseSkill()
                || !GetLegion().OurGroup.EnableUseSkill()
                )
            {
                return false;
            }
            // Side ePlayerA reads mLegionDataDic; every other side reads mEnemyLegionDataDic.
            Dictionary<int, BattleLegionData> legionDataDic = playerSide == EPlayerSide.ePlayerA ?
             BattleData.GetInstance().mLegionDataDic : BattleData.GetInstance().mEnemyLegionDataDic;
            if (legionDataDic == null || !legionDataDic.ContainsKey(legionId)
                || legionDataDic[legionId].skillData == null)
            {
                Logger.LogWarning("  not found legiondata info for LegionId:" + legionId);
                return false;
            }

            //技能能量点不够
            float skill_point = legionDataDic[legionId].skillData.skill_point;
            // The cost comes from the legion's skillData and not from the skill_point field, which
            // this local hides. Any fraction of the stored energy is dropped by the int cast
            // before the comparison.
            if (skill_point > (int)BattleData.GetInstance().EnergyDotDic[playerSide][legionId])
            {
                return false;
            }
            return true;
        }

        public bool Pass()
        {
            // True when the order is 0 or the legion id is not positive; SkillMachine.AddSkillInfo
            // rejects such entries.
            return (skill_order == 0 || 0 >= legionId) ? true : false;
        }

        public bool IsDefaultOrder()
        {
            // Order -1 marks a default entry, which SkillMachine keeps in its own staging list.
            return -1 == skill_order ? true : false;
        }

        public RoleData GetRoleData()
        {
            // Ids of 0 or below return null without touching BattleData.
            if (0 >= legionId)
            {
                return null;
            }
            if (!BattleData.GetInstance().GetBattleRoleDic(playerSide).ContainsKey(legionId))
            {
                return null;
            }
            return BattleData.GetInstance().GetBattleRoleDic(playerSide)[legionId];
        }

        public Legion GetLegion()
        {
            if(0 >= legionId)
            {
                return null;
            }
            return IBattleTeamFactory.GetInstance().GetLegionById(playerSide, legionId); 
        }

		/// <summary>
		/// Ascending by skill_order; equal orders compare as 0.
		/// </summary>
		public static int SortByOrder(SkillInfo so1, SkillInfo so2) {
			if (so1.skill_order > so2.skill_order) {
				return 1;
			}
			if (so1.skill_order < so2.skill_order) {
				return -1;
			}
			return 0;
		}

        /// <summary>
        /// Sorts by ascending priority, with ties broken by the higher skill_point first. For
        /// example, (priority 1, point 5) comes before (1, 3), and both come before (2, 9).
        /// </summary>
        public static int SortSkillorder(SkillInfo so1, SkillInfo so2)
        {
            int ret = 0;
            if (so1.skill_priority < so2.skill_priority)
            {
                ret = -1;
            }
            else if (so1.skill_priority > so2.skill_priority)
            {
                ret = 1;
            }
            else if (so1.skill_point > so2.skill_point)
            {
                ret = -1;
            }
            else if (so1.skill_point < so2.skill_point)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
            return ret;
        }
    }

      /// <summary>
      /// Only forwards its arguments to the SkillInfo constructor.
      /// </summary>
      public class SkillInfoFactory
    {
        public static SkillInfo CreateSkillInfo(int aSkill_order, int aSkill_priority, int aSkill_point, int aLegionId,EPlayerSide aSide)
        {
            return new SkillInfo(aSkill_order, aSkill_priority, aSkill_point, aLegionId, aSide);
        }

    }
}
