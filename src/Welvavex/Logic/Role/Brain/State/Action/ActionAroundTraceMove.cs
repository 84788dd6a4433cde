/*
 * Drives a unit toward its group's stored attack position around a target flag, using the nav
 * agent and move and idle animation messages. OnEnable(true) reads the max attack scope into
 * catchupRadiusMax, then forces the state to eDone and runs Update once. As a result, the done
 * branch stops the agent and raises the completion callback within that same call. When Update
 * does start in eReady, it resolves the target flag, widens both catch-up radii by the flag's
 * radius and sets the nav destination. The next eRunning pass then moves to eDone in each of its
 * branches.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/*
	 * 环绕目标移动，用于集群单位的移动
	 */
	public class ActionAroundTraceMove : ActionBase
	{
		float catchupRadiusMin;
		float catchupRadiusMax;

		bool isMoving = false;
		Vector3 onAttackPosTargetPos = MathUtil.Vector3zero;
		ITargetFlag targetFlag;

		public ActionAroundTraceMove()
		{
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				state = EActionState.eReady;
				catchupRadiusMax = roleCommonParam.property.max_attack_scope;
			}
			else
			{
				state = EActionState.eDone;
			}
			if (flag)
			{
				state = EActionState.eDone;
				Update();
			}
			base.OnEnable(flag);
		}

		public override void Update()
		{
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
			{
				RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
			}

			switch (state)
			{
				case EActionState.eReady:
					state = EActionState.eRunning;
					SetUpdateFreq(1);

					// The group's flag target is preferred; the target actor's center flag is used
					// only when the group has none.
					targetFlag = roleCommonObj.centerFlag.GetTargetFlag();
					if (targetFlag == null && roleCommonObj.targetActor != null)
					{
						targetFlag = roleCommonObj.targetActor.GetCenterFlag();
					}
					if (targetFlag != null && targetFlag.IsAlive())
					{
						catchupRadiusMax += targetFlag.GetRadius();
						catchupRadiusMin += targetFlag.GetRadius();

						onAttackPosTargetPos = roleCommonObj.centerFlag.GetMemCurTargetPos(roleCommonParam.teamNumber,ETeamFormType.eAttack);
						// An exact Vector3.up from GetMemCurTargetPos is treated as no stored
						// position, so the unit's own current position becomes the destination.
						if (Vector3.up == onAttackPosTargetPos)
						{
							onAttackPosTargetPos = roleCommonObj.thisActor.GetPosition();
						}
						SetTargetPos(onAttackPosTargetPos);
					}
					else
					{
						state = EActionState.eDone;
					}
					break;

				case EActionState.eRunning:
					if (targetFlag != null && targetFlag.IsAlive())
					{
						if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= 0.1f)
						{
							state = EActionState.eDone;
							SetUpdateFreq(1);
						}
						else if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
						{
							state = EActionState.eDone;
							SetUpdateFreq(1);
						}
						else
						{
							state = EActionState.eDone;
							SetUpdateFreq(1);
						}
					}
					else
					{
						state = EActionState.eDone;
					}
					break;

				case EActionState.eDone:
				case EActionState.eFail:
				case EActionState.eStop:
					// isMoving is set only by SetTargetPos, so idle is sent only if a move
					// animation was started.
					if (isMoving)
					{
						isMoving = false;
						SendMessage(EPlayAnimType.eOnlyIdle);
					}
					roleCommonObj.thisActor.StopNavMeshAgent();
					InvokeActionCompleteHandler();
					break;
				default:
					break;
			}
		}

		void IsMoveOver()
		{
		}

		void SetTargetPos(Vector3 targetPos)
		{
			// Skipped once the state is eDone; stoppingDistance is zeroed after the destination is
			// set so the agent aims for the exact point.
			if (state != EActionState.eDone)
			{
				roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
				roleCommonObj.SetNavDestination(targetPos);
				roleCommonObj.navAgent.stoppingDistance = 0;
				// eMoveStart is sent once per move, guarded by isMoving.
				if (false == isMoving)
				{
					isMoving = true;
					SendMessage(EPlayAnimType.eMoveStart);
				}
			}
		}
	}
}
