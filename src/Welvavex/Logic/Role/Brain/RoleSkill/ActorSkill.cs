/*
 * Holds one skill of an actor. Init binds a skill id and an owner and puts the state at eStart.
 * Availability then depends on that id, on the owner being alive, and on the state not being eRun.
 * The range checks measure plain 3D distance from the owner to a receiver against the owner's
 * max_attack_scope, and work without Init only in that they return false with no owner.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
	/// <summary>
	/// 角色技能: one skill of an actor. It is available while the owner lives and it is not being
	/// used; a target is in range within the owner's attack scope.
	/// </summary>
	public class ActorSkill
	{
		/// <summary>
		/// -1 until Init; an id of 0 or less makes the skill unavailable.
		/// </summary>
		private int skillId = -1;
		private ITargetActor owner;
		private EActorSkillState state = EActorSkillState.eNone;

		public void Init(int aSkillId, ITargetActor aOwner)
		{
			skillId = aSkillId;
			owner = aOwner;
			state = EActorSkillState.eStart;
		}

		public bool IsSkillAvailable()
		{
			return 0 < skillId && null != owner && owner.IsAlive() && EActorSkillState.eRun != state;
		}

		public void UseSkill(List<ITargetActor> aTargetActors)
		{
			if (!IsSkillAvailable() || null == aTargetActors || 0 >= aTargetActors.Count)
			{
				return;
			}
			state = EActorSkillState.eRun;
			state = EActorSkillState.eEnd;
		}

		public bool IsInAffectRange(ITargetActor receiver)
		{
			if (null == receiver || !receiver.IsAlive() || null == owner || null == owner.GetProperty())
			{
				return false;
			}
			float scope = owner.GetProperty().max_attack_scope;
			// Squared distances are compared, so no square root is needed. With scope 5, a
			// receiver 3 across and 4 along gives 25 <= 25 and is in range.
			return (receiver.GetPosition() - owner.GetPosition()).sqrMagnitude <= scope * scope;
		}

		public bool IsInAffectRange(Team receiver)
		{
			if (null == receiver || !receiver.IsAlive() || null == owner || null == owner.GetProperty())
			{
				return false;
			}
			float scope = owner.GetProperty().max_attack_scope;
			return (receiver.GetPosition() - owner.GetPosition()).sqrMagnitude <= scope * scope;
		}

		/// <summary>
		/// True as soon as one team in the list is in range. Null or dead entries count as out of
		/// range, and an empty list gives false.
		/// </summary>
		public bool IsInAffectRange(List<Team> receivers)
		{
			if (null == receivers)
			{
				return false;
			}
			foreach (Team team in receivers)
			{
				if (IsInAffectRange(team))
				{
					return true;
				}
			}
			return false;
		}
	}
}
