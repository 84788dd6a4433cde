/*
 * Keeps one shared registry of battle skills. 2.0 skills are created into an id-keyed dictionary
 * and are later started or stopped by that id. Event skills are run directly and are only
 * remembered as the current skill, which the enhancement getters read. Init should run before a
 * battle: it stops every registered skill, empties the registry, restarts ids from 1 and resets
 * the static SkillBase state.
 */
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.Skill
{
	/// <summary>
	/// 技能管理: holds the skills of a battle by id. CreateHeroSkill_2_0 gives a SkillCommonData
	/// its id (1, 2, ...) and a SkillBase; Start_2_0/StopSkill_2_0 run and stop it by that id.
	/// The older event skills go through UseSkill/JudgeUseSkillEnable, the last used one being
	/// the current skill whose enhancements are asked.
	/// </summary>
	public class SkillMgr : ISkillMgr
	{
		private static SkillMgr instance = null;
		/// <summary>
		/// Keyed by the ids CreateHeroSkill_2_0 hands out. Ids only grow until Clear, and Clear
		/// also empties the dictionary, so a new create never overwrites a live entry.
		/// </summary>
		private Dictionary<int, SkillBase> skillDic = new Dictionary<int, SkillBase>();
		/// <summary>
		/// The last id handed out. The next skill gets lastId + 1, so after Clear the first new
		/// skill is id 1 again.
		/// </summary>
		private int lastId = 0;
		/// <summary>
		/// Set by both UseSkill overloads and dropped by DeleteCurrentUseSkill or Clear. While it
		/// is null, the three enhancement getters return 0.
		/// </summary>
		private SkillBase currentUseSkill = null;

		public static SkillMgr GetInstance()
		{
			if (null == instance)
			{
				instance = new SkillMgr();
			}
			return instance;
		}

		public void Init()
		{
			Clear();
			// SkillBase.state is static and shared by every skill, so it is reset here together
			// with the registry.
			SkillBase.state = ESkillState.eNone;
		}

		public float GetCurrentUseSkillSpeedEnhance()
		{
			return null == currentUseSkill ? 0f : currentUseSkill.GetSpeedEnhance();
		}

		public float GetCurrentUseSkillDefEnhance()
		{
			return null == currentUseSkill ? 0f : currentUseSkill.GetDefEnhance();
		}

		public float GetCurrentUseSkillAtkEnhance()
		{
			return null == currentUseSkill ? 0f : currentUseSkill.GetAtkEnhance();
		}

		public void DeleteCurrentUseSkill()
		{
			currentUseSkill = null;
		}

		public void UseSkill(SkillBase skill, IBattleTeam ibt, EffectParas ep = null)
		{
			if (null == skill)
			{
				return;
			}
			currentUseSkill = skill;
			Event_HeroSkill heroSkill = skill.HeroSkill;
			// ep is written only when both the hero skill and ep exist, so a null ep leaves the
			// hero skill's existing paras in place.
			if (null != heroSkill && null != ep)
			{
				heroSkill.ep = ep;
			}
			skill.UseSkill(heroSkill);
		}

		public void UseSkill(SkillBase skill, EventDataBase data)
		{
			if (null == skill)
			{
				return;
			}
			currentUseSkill = skill;
			skill.UseSkill(data);
		}

		/// <summary>
		/// Only asks the skill whether it can be used with data. Unlike UseSkill, it leaves the
		/// current skill unchanged.
		/// </summary>
		public void JudgeUseSkillEnable(SkillBase skill, EventDataBase data)
		{
			if (null != skill)
			{
				skill.UseSkillEnable(data);
			}
		}

		/// <summary>
		/// Team skills get no id and are not put in the dictionary, so Start_2_0, StopSkill_2_0 and
		/// Clear never reach them.
		/// </summary>
		public SkillBase CreateTeamSkill(int skillId)
		{
			SkillBase skill = new SkillBase();
			skill.Init(SkillBase.GetSkillData(skillId, 1));
			return skill;
		}

		public void CreateHeroSkill_2_0(SkillCommonData data)
		{
			// Rejected data is left untouched: it gets no id and nothing is registered.
			if (!SkillCommonData.EnableCreate(data))
			{
				return;
			}
			SkillBase skill = new SkillBase();
			// Pre-increment, so after Init the first skill gets id 1 and the next gets 2. The id
			// is written back into data so the caller can later start the skill by it.
			data.id = ++lastId;
			skill.id = data.id;
			skill.commonData = data;
			skill.Init(data.data);
			skillDic[data.id] = skill;
		}

		public bool Start_2_0(int id)
		{
			SkillBase skill;
			if (!skillDic.TryGetValue(id, out skill))
			{
				Logger.LogWarning("SkillMgr Start_2_0 no skill: " + id);
				return false;
			}
			skill.Start_2_0();
			return true;
		}

		/// <summary>
		/// Unlike Start_2_0, an unknown id returns false without logging a warning.
		/// </summary>
		public bool StopSkill_2_0(int id)
		{
			SkillBase skill;
			if (!skillDic.TryGetValue(id, out skill))
			{
				return false;
			}
			skill.Stop_2_0();
			return true;
		}

		public bool EnableUse_2_0(SkillCommonData data)
		{
			return SkillEnableJudge.EnableUse(data);
		}

		public void Clear()
		{
			// Every registered skill is stopped before the dictionary is emptied.
			foreach (SkillBase skill in skillDic.Values)
			{
				skill.Stop_2_0();
			}
			skillDic.Clear();
			lastId = 0;
			currentUseSkill = null;
		}
	}
}
