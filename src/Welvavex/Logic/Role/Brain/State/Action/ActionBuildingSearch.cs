/*
 * Defines a building-search action and its parameter, which holds a search type. OnEnable resets
 * the state machine to ready or done. Update moves ready to running after clearing the actor's
 * attack position, and in running it only asserts that a search type was set. On done, fail or
 * stop it clears the on-the-way flag and fires the completion handler. The helper methods ask the
 * brain for targets and write the result into the shared roleCommonObj, clearing those fields when
 * nothing is found, and SetTargetPos sends the actor along the nav mesh at its configured move
 * speed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/// <summary>
	/// Supplied through SetParameter; by the time the action runs, searchType must hold a value
	/// other than eNone, as the running state asserts.
	/// </summary>
	public class ActionBuildingSearchParam : ActionParameterBase
	{
		public enum EType	{
			eNone, eAttack, eCure, eAll,
		}
		public EType searchType = EType.eNone;
	}
	public class ActionBuildingSearch : ActionBase
	{
		private ActionBuildingSearchParam param;
		/// <summary>
		/// Set by SetTargetPos and cleared in the finishing states of Update.
		/// </summary>
		private bool isOnTheWay;

		public ActionBuildingSearch()
		{
		}

		/// <summary>
		/// The cast throws InvalidCastException for a parameter object of another type, so callers
		/// must pass an ActionBuildingSearchParam.
		/// </summary>
		public override void SetParameter(ActionParameterBase param)
		{
			this.param = (ActionBuildingSearchParam)param;
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				state = EActionState.eReady;
			}
			else
			{
				state = EActionState.eDone;
			}
			base.OnEnable (flag);
		}

		public override void Update()
		{ 
			// param must be set before the first Update, because searchType is read without a null
			// check here and below; the log fires only for the role whose debug ID matches the
			// shared match ID.
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
			{
				RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
				ZensaRix.Util.Logger.LogMsg("SearchTarget))"+ param.searchType.ToString() + "**");
			}
			roleCommonObj.roleMonoHandler.tempStr = param.searchType.ToString();
			switch (state)
			{
			case EActionState.eReady:
				state = EActionState.eRunning;	
				roleCommonObj.thisActor.ClearOnAttackPosition();
				break;
			case EActionState.eRunning:
				ZensaRix.Util.Logger.Assert(param.searchType != ActionBuildingSearchParam.EType.eNone, string.Empty);
				break;
				
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				isOnTheWay = false;
				InvokeActionCompleteHandler();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Takes the first actor in the brain's list as the main target and keeps the whole list
		/// and the flag; an empty list clears all three shared fields, so no earlier target
		/// survives.
		/// </summary>
		private bool RequireTarget()
		{
			bool isRequireTargetOk = false;
			ITargetFlag targetFlag = null;
			List<ITargetActor> targetActorList = null;
			roleCommonObj.brain.RequireTarget(out targetActorList, out targetFlag);
			if (targetActorList.Count > 0)
			{
				roleCommonObj.targetActor = targetActorList[0];
				roleCommonObj.targetActorList = targetActorList;
				roleCommonObj.targetFlag = targetFlag;
				isRequireTargetOk = true;
			}
			else
			{
				roleCommonObj.targetActor = null;
				roleCommonObj.targetActorList = null;
				roleCommonObj.targetFlag = null;
			}
			return isRequireTargetOk;
		}

		/// <summary>
		/// Same pattern as RequireTargetTeam but calls the brain's
		/// RequireTargetTeamWithoutAddEngage; only the shared target flag is written, to null when
		/// none is returned.
		/// </summary>
		private bool RequireTargetWithoutAddEngage() 
		{
			bool isRequireTargetOk = false;
			ITargetFlag targetFlag = null;
            roleCommonObj.brain.RequireTargetTeamWithoutAddEngage(out targetFlag);
			if (targetFlag != null)
			{
				roleCommonObj.targetFlag = targetFlag;
				isRequireTargetOk = true;
			}
			else
			{
				roleCommonObj.targetFlag = null;
			}
			return isRequireTargetOk;
		}

		private bool RequireTargetTeam() 
		{
			bool isRequireTargetOk = false;
			ITargetFlag targetFlag = null;
			roleCommonObj.brain.RequireTargetTeam(out targetFlag);
			if (targetFlag != null)
			{
				roleCommonObj.targetFlag = targetFlag;
				isRequireTargetOk = true;
			}
			else
			{
				roleCommonObj.targetFlag = null;
			}
			return isRequireTargetOk;
		}

		/// <summary>
		/// Public, unlike its siblings; it overwrites roleCommonObj.targetFlag with the brain's
		/// defense flag, or with null when there is none.
		/// </summary>
		public bool RequireDefenseTargetTeam()
		{
			bool isRequireTargetOk = false;
			ITargetFlag targetFlag = null;
			roleCommonObj.brain.RequireDefenseTargetTeam(out targetFlag);
			if (targetFlag != null)
			{
				roleCommonObj.targetFlag = targetFlag;
				isRequireTargetOk = true;
			}
			else
			{
				roleCommonObj.targetFlag = null;
			}
			return isRequireTargetOk;
		}

		private void SetTargetPos(Vector3 targetPos)
		{
			roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);

   			roleCommonObj.SetNavDestination(targetPos);
			// Stopping distance 0 makes the agent head for the exact point instead of halting
			// short of it.
			roleCommonObj.navAgent.stoppingDistance = 0;
			if (!isOnTheWay)
			{
				isOnTheWay = true;
			}
		}
	}
}
