/*
 * Moves the unit to a position around the group's target before a barrage skill, then faces the
 * target and finishes. eReady picks the surround point from the target position, the maximum
 * attack scope and the unit's own radius. It then starts the move and lowers the update rate to
 * every fifth. eRunning waits for arrival or a partial path, and the done branch sends idle, stops
 * the agent and either detaches in replay or raises completion.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/*
	 * 使用技能开始预备状态，通过播放动作控制开始时间
	 */
	public class ActionAttackBarrageBegin : ActionBase
	{
		bool isMoving = false;
		Vector3 targetPos = Vector3.zero;
		Vector3 onAttackPosTargetPos = Vector3.zero;

		public ActionAttackBarrageBegin()
		{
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
					// Kept in targetPos so the unit can face it on arrival.
					targetPos = roleCommonObj.centerFlag.GetTargetPosition(false);
					float cactchUp = roleCommonParam.property.max_attack_scope;
					onAttackPosTargetPos = roleCommonObj.centerFlag.GetSurroundPos(targetPos, cactchUp, roleCommonParam.radius);
					SetTargetPos(onAttackPosTargetPos);
					state = EActionState.eRunning;
					SetUpdateFreq(5);
					break;

				case EActionState.eRunning:
					// Arrival needs the remaining distance within the agent's stopping distance plus
					// 0.1; a partial path ends the action without turning toward the target.
					if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= roleCommonObj.navAgent.stoppingDistance + 0.1f)
					{
						roleCommonObj.thisActor.GetGameObject().transform.LookAt(targetPos);
						state = EActionState.eDone;
						SetUpdateFreq(1);
					}
					else if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
					{
						state = EActionState.eDone;
						SetUpdateFreq(1);
					}
					// Any other path status keeps the action in eRunning.
					break;

				case EActionState.eDone:
				case EActionState.eFail:
				case EActionState.eStop:
					if (isMoving)
					{
						isMoving = false;
						SendMessage(EPlayAnimType.eIdle);
					}
					roleCommonObj.thisActor.StopNavMeshAgent();
                    // In replay, the update hook is detached; otherwise the completion callback
                    // runs.
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        base.InvokeActionCompleteHandler();
                    }
					break;

				default:
					break;
			}
		}

		void SetTargetPos(Vector3 targetPos)
		{
			roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
			roleCommonObj.SetNavDestination(targetPos);
			// eMoveStart is sent only on the first move, and the done branch sends idle only when
			// this flag was set.
			if (false == isMoving)
			{
				isMoving = true;
				SendMessage(EPlayAnimType.eMoveStart);
			}
		}
	}
}
