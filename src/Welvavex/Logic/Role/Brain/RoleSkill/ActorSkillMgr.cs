/*
 * Holds one reusable ActorSkill for an owner actor and passes availability, use and range queries
 * on to it. Init must run first, because it sets the owner that each new skill is initialized
 * with. ChangeSkill creates the skill on its first call and on later calls initializes the same
 * instance again with a new id. The range checks return false when no skill is set or when the
 * skill is not available.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.Brain.RoleSkill;
using Welvavex.Logic.BattleTeam;
namespace Welvavex.Logic.Role.Brain.RoleSkill
{
	//角色技能管理器
	public class ActorSkillMgr
	{
		//技能数据
		private ActorSkill currentSkill;
		//自身的actor
		private ITargetActor owner;
		
		public ActorSkillMgr ()
		{
		}

		public ActorSkill CreateActorSkill(int aSkillId)
		{
			ActorSkill ctrler = new ActorSkill ();
			ctrler.Init(aSkillId,owner);
			return ctrler;
		}
		public void Init(ITargetActor aOwner)
		{
			owner = aOwner;
			currentSkill = null;
		}
		//判断是否可以使用指定的Skill
		public bool IsCurrentSkillAvailable()
		{
			// Returns false until ChangeSkill has created a skill.
			if(currentSkill != null)
			{
				return currentSkill.IsSkillAvailable();
			}
			return false;
		}
		//点击技能图标的时候
		public void ChangeSkill(int aSkillId)
		{
			// Creates the skill only on the first call, and later calls reuse it.
			if(currentSkill == null)
			{
				currentSkill = CreateActorSkill(aSkillId);
			}
			// Runs on both paths, so a newly created skill is initialized twice with the same id.
			currentSkill.Init(aSkillId,owner);
			
		}

		//尝试使用当前技能
		public void UseSkill(List<ITargetActor> aTargetActors)
		{
			//需要指明使用的对象
			currentSkill.UseSkill(aTargetActors);
		}
		
		//需要一个进入可以放技能的状态
		public bool RequireAvailableSkill()
		{
			if(currentSkill == null)
			{
				return false;
			}
			if(!currentSkill.IsSkillAvailable())
			{
				//放技能条件不满足
			}
			return true;
		}
		public virtual bool IsInAffectRange(ITargetActor receiver)
		{
			if(currentSkill != null)
			{
				if(currentSkill.IsSkillAvailable())
				{
					if(currentSkill.IsInAffectRange(receiver))
						return true;
				}
			}
			return false;
		}
		
		public virtual bool IsInAffectRange(Team receiver)
		{
			if(currentSkill != null)
			{
				if(currentSkill.IsSkillAvailable())
				{
					if(currentSkill.IsInAffectRange(receiver))
						return true;
				}
			}
			return false;
		}
		
		public virtual bool IsInAffectRange(List<Team> receiver, EPlayerSide side)
		{
			if(currentSkill != null)
			{
				if(currentSkill.IsSkillAvailable())
				{
					if(currentSkill.IsInAffectRange(receiver))
						return true;
				}
			}
			return false;
		}
	}
}
