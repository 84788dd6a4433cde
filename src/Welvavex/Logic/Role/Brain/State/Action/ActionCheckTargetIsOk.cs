/*
 * Keeps a unit heading toward its current target flag until that flag dies or the brain offers a
 * different living flag. Ready finishes at once when there is no live flag; otherwise it sets the
 * update frequency to 50 and runs. Each running tick first asks RequireTargetTeam whether to
 * switch, and otherwise re-issues the nav destination only when the flag's position differs from
 * the last one sent.
 */
using UnityEngine;
using System;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionCheckTargetIsOk : ActionBase
	{
		private Vector3 lastTargetPos = Vector3.zero;

		public ActionCheckTargetIsOk()
		{
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				state = EActionState.eReady;
				// Reset on enable so the first running tick issues a destination, unless the flag
				// sits exactly at the origin.
				lastTargetPos = Vector3.zero;
			}
			else
			{
				state = EActionState.eDone;
			}
			base.OnEnable (flag);
		}

		public override void Update()
		{ 
			ITargetFlag targetFlag = roleCommonObj.targetFlag;
			switch (state)
			{
			case EActionState.eReady:
				if (targetFlag == null || !targetFlag.IsAlive()) {
					state = EActionState.eDone;
				} else {
					SetUpdateFreq(50);
					state = EActionState.eRunning;
				}
				break;
			case EActionState.eRunning:
				bool ret = RequireTargetTeam();
				if (ret || targetFlag == null || !targetFlag.IsAlive()) {
					state = EActionState.eDone;
					// Returns to frequency 1 after the slower 50 set on entering running.
					SetUpdateFreq(1);
				} else {
					Vector3 targetTeamPos = targetFlag.GetPosition();
					if (lastTargetPos != targetTeamPos) {
						lastTargetPos = targetTeamPos;
						this.SetTarget(targetFlag.GetPosition());
					}
				}
				break;
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
			case EActionState.eBreak:
			
				InvokeActionCompleteHandler();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// A switch is considered only while the actor's own target team is at full HP, and it is
		/// reported only when the brain returns a living flag that differs from the current one.
		/// </summary>
		private bool RequireTargetTeam() 
		{
			bool isNeednewTargetTeam = false;
			if (roleCommonObj.targetFlag != null && roleCommonObj.thisActor.GetTargetTeam().IsHPFull()) 
			{
				ITargetFlag targetFlag = null;
				roleCommonObj.brain.RequireTargetTeam(out targetFlag);
				if (targetFlag != null && targetFlag != roleCommonObj.targetFlag && targetFlag.IsAlive())
				{
					isNeednewTargetTeam = true;
				}
			}
			return isNeednewTargetTeam;
		}

		private void SetTarget(Vector3 targetPos)
		{
			if (null == roleCommonObj.navAgent) {
				return;
			}
			Vector3 monsterPos = roleCommonObj.thisActor.GetPosition();
			float distance = Vector3.Distance(targetPos, monsterPos);
			// No move is issued while the actor is already inside the flag's radius: radius 3 at
			// distance 2.5 leaves the agent where it is.
			if (distance > roleCommonObj.targetFlag.GetRadius())
			{
				roleCommonObj.SetNavDestination(targetPos);
                roleCommonObj.navAgent.stoppingDistance = 0.0f;
			}
		}
	}
}
