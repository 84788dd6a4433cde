/*
 * Skill manager contract: creating team and hero skills, using a skill against a battle team or
 * from an event payload, checking whether a skill may be used, reading the speed, defence and
 * attack boosts of the skill in use, and clearing state.
 */
using Welvavex.Logic.BattleTeam;
using ZensaRix.Db;
using ZensaRix.Event;

namespace Welvavex.Logic.Skill
{
	public interface ISkillMgr
	{
		void Init();
		float GetCurrentUseSkillSpeedEnhance();
		float GetCurrentUseSkillDefEnhance();
		float GetCurrentUseSkillAtkEnhance();
		void DeleteCurrentUseSkill();
		void UseSkill(SkillBase skill, IBattleTeam ibt, EffectParas ep = null);
		void UseSkill(SkillBase skill, EventDataBase data);
		void JudgeUseSkillEnable(SkillBase skill, EventDataBase data);
		SkillBase CreateTeamSkill(int skillId);
		void CreateHeroSkill_2_0(SkillCommonData data);
		bool Start_2_0(int id);
		bool StopSkill_2_0(int id);
		bool EnableUse_2_0(SkillCommonData data);
		void Clear();
	}
}
