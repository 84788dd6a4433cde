/*
 * Base class for a player-activated skill. Init loads the skill's row from skill_active_info by
 * id, and UseSkill stores the caster and targets, then runs the user hook, the receiver hook and
 * EndUseSkill in that order. The hooks are virtual and empty, and the range checks accept
 * everything by default, so subclasses override them to give a skill its effects.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Util;


namespace Welvavex.Logic.Player
{
	public class PlayerSkill
	{
		protected skill_active_info.skill_active_info_data skillData = null;
		protected List<ITargetActor> targetActorList = null;
		protected List<Welvavex.Logic.BattleTeam.TeamBase> targetTeamList = null;
		protected ITargetActor skillUser = null;

		public PlayerSkill()
		{
		}

		public static skill_active_info.skill_active_info_data GetSkillData (int skillId)
		{
			return skill_active_info.GetDataById (skillId);
		}

		public void Init (int skillId)
		{
			skillData = skill_active_info.GetDataById (skillId);

			// If no row is found, the assert reports it and skillData stays null, so IsEqual and
			// CanUseSkill then return false.
			Logger.Assert (null != skillData, "error! not found [" + skillId + "] in Table [Skill]");
		}

		public virtual bool IsEqual (int skillId)
		{
			if (null == skillData)
			{
				return false;
			}

			if (skillData.id == skillId)
			{
				return true;
			}

			return false;
		}

		public virtual bool IsInAffectRangeForSkillReceiver (Group receiver)
		{
			return true;
		}

		/// <summary>
		/// Requires a loaded skillData, since it is read without a null check. An aim_suit of 0
		/// accepts any team; otherwise the team's role color, cast to int, must equal it, so
		/// aim_suit 2 matches only teams whose color casts to 2.
		/// </summary>
		public virtual bool IsInAffectRangeForSkillReceiver (Team receiver)
		{
			if (0 == this.skillData.aim_suit)
			{
				return true;
			}

			return (int)(receiver.GetTeamRoleColor ()) == this.skillData.aim_suit;
		}

		public virtual bool IsInAffectRangeForSkillReceiver (ITargetActor receiver)
		{
			return true;
		}

		public virtual bool CanUseSkill (ITargetActor skillUser)
		{
			if (null == skillData)
			{
				return false;
			}
			return true;
		}

		public virtual void EndUseSkill ()
		{
		}
        
		public virtual void UseSkill (ITargetActor aSkillUser, List<ITargetActor> aTargetActorList)
		{
			// Each call overwrites these fields, so the hooks always see the latest caster and
			// targets, and one instance tracks only one use at a time.
			this.targetActorList = aTargetActorList;
			this.skillUser = aSkillUser;

			ProcessSkillForSkillUser ();
			ProcessSkillForSkillReceiver ();
			EndUseSkill ();
		}

		public virtual void ProcessSkillForSkillUser ()
		{
		}

		public virtual void ProcessSkillForSkillReceiver ()
		{
		}
	}
}
