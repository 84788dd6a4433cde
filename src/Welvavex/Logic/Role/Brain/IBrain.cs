/*
 * Declares an actor brain that picks target actors and flags, checks whether its team is in
 * position, picks defensive targets, and chooses and fires skills.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using ZensaRix.Db;
using Welvavex.Logic.Role.Brain.RoleSkill;

namespace Welvavex.Logic.Role.Brain
{
	///	<summary>
	///	角色脑细胞的接口,约载角色脑细胞的接口
	///	</summary>
	public interface IBrain
	{
        void RequireTarget(out ITargetActor targetActor, out ITargetFlag targetFlag);
        /// <summary>
        /// This list overload returns several target actors with one flag.
        /// </summary>
        void RequireTarget(out List<ITargetActor> targetActor, out ITargetFlag targetFlag);

        void RequireTargetTeam(out ITargetFlag targetFlag);

        bool IsTeamOnPosition();
        void RequireDefenseTargetTeam(out ITargetFlag targetFlag);
        void RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag);
        
        /// <summary>
        /// Takes a target list, the same shape the list overload of RequireTarget returns.
        /// </summary>
        void UseSkill(List<ITargetActor> aTargetActors);
		void ChangeCurrentSkill(int skillId);
		
        bool RequireAvailableSkill();
	}
}
