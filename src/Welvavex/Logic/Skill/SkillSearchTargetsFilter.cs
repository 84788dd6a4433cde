/*
 * Collects targets for an event hero skill. It asks the battle team factory for the enemy side's
 * legions and keeps the hero of each living legion that lies within range of the caster. The
 * result goes into the caller's list, which is created if null and always cleared first.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.Skill
{
	/// <summary>
	/// Targets of an event hero skill: the heroes of the living enemy legions within the skill's
	/// range (skill_atk_range, 0 for no limit) of the caster.
	/// </summary>
	public class SkillSearchTargetsFilter
	{
		private static SkillSearchTargetsFilter instance = null;

		public static SkillSearchTargetsFilter GetInstance()
		{
			if (null == instance)
			{
				instance = new SkillSearchTargetsFilter();
			}
			return instance;
		}

		/// <summary>
		/// targetActorList is passed by ref so that a null list can be replaced. If any input is
		/// missing, the list comes back empty.
		/// </summary>
		public void Filter(skill_active_info_data_Extend skillData, ref List<ITargetActor> targetActorList, Event_HeroSkill heroSkill)
		{
			if (null == targetActorList)
			{
				targetActorList = new List<ITargetActor>();
			}
			targetActorList.Clear();
			if (null == skillData || null == heroSkill || null == heroSkill.actor)
			{
				return;
			}
			// Any hero_side other than ePlayerA makes ePlayerA the enemy.
			EPlayerSide enemySide = EPlayerSide.ePlayerA == heroSkill.hero_side ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA;
			List<ILegion> legions = new List<ILegion>();
			IBattleTeamFactory.GetInstance().RequireSkillTargetLegions(enemySide, ref legions);
			Vector3 center = heroSkill.actor.GetPosition();
			float range = skillData.skill_atk_range;
			foreach (ILegion legion in legions)
			{
				if (null == legion || !legion.IsAlive())
				{
					continue;
				}
				ITargetActor hero = legion.GetHeroActor();
				if (null == hero)
				{
					continue;
				}
				// Compares squared distances so no square root is needed. With range 5, a hero 4
				// away (16 ≤ 25) is kept and one 6 away (36 > 25) is skipped. A range of 0 or
				// below keeps every hero.
				if (0 < range && (hero.GetPosition() - center).sqrMagnitude > range * range)
				{
					continue;
				}
				targetActorList.Add(hero);
			}
		}
	}
}
