/*
 * Walks a role into its formation slot around a center flag without cutting across the flag's
 * circle. The first Update builds a waypoint list. It starts with a jittered point on the flag's
 * circle on the side facing the role. RoundAndRound then adds up to two 45-degree corner points on
 * that circle, and the slot itself comes last. Each later Update drops the head waypoint when the
 * nav agent arrives and steers to the next one. When the list is empty the role stops, goes idle
 * and reports completion, or in replay detaches its Update.
 */
using UnityEngine;
using System;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Util;
using System.Collections.Generic;
using ZensaRix.Time;
using System.Linq;
using ZensaRix.Event;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using ZensaRix.Util;
using ZensaRix.Res;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionEnter : ActionBase
    {
		/// <summary>
		/// Scales a radius to the x and z offset of a point on the circle at 45 degrees: a radius
		/// of 2 gives a side of about 1.414, so that corner sits at (1.414, 0, 1.414) from the
		/// center.
		/// </summary>
		const float ROOT_TWO_RECIPROCAL = 1/1.414f;

		bool isMoving = false;
		
		Vector3 lastTargetPos = MathUtil.Vector3zero;
		
		Vector3 finalTargetPos = MathUtil.Vector3zero;
		List<Vector3> movePath = new List<Vector3>();
		Vector3 firstPos = Vector3.zero;

		// 用于计算用的旋转对应的四舍五入后的值:例:旋转4，转换表中就是第4行，计算出来就是
		// 1:2，2:3，3:4，4:1，5:4
		// 0是方向开始
		public int[,] turnLevel = {{0,1,2,3,4}, 
								   {0,2,3,4,1},
								   {0,3,4,1,2},
								   {0,4,1,2,3}};
		public ActionEnter() : base()
        {

        }

        /// <summary>
        /// Enabling restarts the path build from eReady; disabling jumps to the stop-and-complete
        /// branch on the next Update.
        /// </summary>
        public override void OnEnable(bool flag)
        {
            if (flag)
                state = EActionState.eReady;
            else
                state = EActionState.eDone;
            base.OnEnable(flag);
        }

        public override void Update()
        {
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID) {
				Logger.LogMsg ("#-" + "ActionUnite.Update() state: "  + state.ToString() + " / remainingDistance: " + roleCommonObj.navAgent.remainingDistance);
			}

            switch (state)
            {
                case EActionState.eReady:

                    // The slot is the flag position plus this role's offset inside the formation,
                    // and it becomes the final waypoint.
                    Vector3 buildingPos = roleCommonObj.centerFlag.GetPosition() + roleCommonParam.relaPosInForm;
                    isMoving = false;
                    finalTargetPos = buildingPos;
					// 计算第一个点，定好方位
					firstPos =  (roleCommonObj.thisActor.GetPosition() - roleCommonObj.centerFlag.GetPosition()).normalized * roleCommonObj.centerFlag.GetRadius()
						+ roleCommonObj.centerFlag.GetPosition();

					// 扰动随机值，为了防止撞到一起
					float random = UnityEngine.Random.Range(-30, 31) * 0.1f;
					// Range with integer bounds excludes 31, so the jitter above runs from -3.0 to
					// 3.0 in steps of 0.1, applied along x only.
					Vector3 randomPoint = new Vector3 (random, 0, 0);

					firstPos += randomPoint;
					lastTargetPos = firstPos;
                    movePath.Add(firstPos);
                    // Only the first waypoint is sent to the agent now; eRunning sends the rest
                    // one at a time as each is reached.
                    SetTargetPos(firstPos);

					// RoundAndRound reads firstPos, so it has to run after firstPos is final; its
					// corners land between the first point and the slot in movePath.
					RoundAndRound (finalTargetPos);

					movePath.Add (finalTargetPos);

                    state = EActionState.eRunning;
                    SetUpdateFreq(5);

                    break;

                case EActionState.eRunning:

                    // Arrival means a complete path with zero distance left, which relies on
                    // SetTargetPos forcing stoppingDistance to 0.
                    if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete &&
                        roleCommonObj.navAgent.remainingDistance <= 0)
                    {
                        // 到达目的地了
                        if (movePath.Count > 0)
                        {
                            // The head of movePath is always the waypoint currently being walked
                            // to, so it is dropped once reached.
                            movePath.Remove(movePath[0]);
                        }

						if( movePath.Count <= 0)
						{
							state = EActionState.eDone;
						}

                        // The state check keeps movePath[0] from being read on an empty list, and
                        // a waypoint equal to the current target is not sent again.
                        if (state != EActionState.eDone && lastTargetPos != movePath[0])
                        {
                            lastTargetPos = movePath[0];
                            SetTargetPos(lastTargetPos);
                        }
                    }
                    break;

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle, -1, null, null);
                    }

                    roleCommonObj.thisActor.StopNavMeshAgent();

                    // In replay the action unhooks its own Update instead of notifying the
                    // completion handler.
                    if (is_replay)
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    else
                        InvokeActionCompleteHandler();

					// Turns the actor toward the world point (0, 0, 1).
					roleCommonObj.thisActor.GetGameObject().transform.LookAt(Vector3.forward);
                    break;
            }
        }

		// 用Nav解决解决绕过中间的柱子问题
		void	RoundAndRound(Vector3 pos)
		{
			// Appends the corner waypoints between firstPos and pos. The segment between them is
			// tested against both diagonals of the square inscribed in the flag circle. The two
			// indices from GetNearRotate then decide, by how far apart they are, whether to add
			// zero, one or two corners and in what order.
			float	radius = roleCommonObj.centerFlag.GetRadius();

			float	side = radius * ROOT_TWO_RECIPROCAL;

			Vector3	position = firstPos;
			Vector3	center = roleCommonObj.centerFlag.GetPosition(); 


			Vector3	upLeft = new Vector3(-side, 0, side);
			Vector3 downRight = new Vector3(side, 0, -side);
			Vector3 downLeft = new Vector3(-side, 0, -side);
			Vector3 upRight = new Vector3(side, 0, side);
			// mask是射线
			int sourceMask = -1;
			int targetMask = -1;

			// The segment is always passed with its lower-x endpoint first, so both mask values
			// describe it the same way whichever way the role travels.
			float offset = pos.x - position.x;
			if (offset >= 0)
			{
				sourceMask = MathUtil.Intersect2(upLeft, downRight, position - center, pos - center);
				targetMask = MathUtil.Intersect2(downLeft, upRight, position - center, pos - center);
			}
			else
			{
				sourceMask = MathUtil.Intersect2(upLeft, downRight, pos - center, position - center);
				targetMask = MathUtil.Intersect2(downLeft, upRight, pos - center, position - center);

			}

			int jiaodu1 = -1;
			MathUtil.GetNearRotate(position - center, out jiaodu1);

			int jiaodu2 = -1;
			MathUtil.GetNearRotate(pos - center, out jiaodu2);

			// 在同一个方向上
			if (jiaodu2 - jiaodu1 == 1)
			{
				// Indices one apart need a single corner, the one at the larger index.
				AddPoint(jiaodu2, center, radius);
			}
			else if (jiaodu1 - jiaodu2 == 1)
			{
				AddPoint(jiaodu1, center, radius);
			}
			else if (jiaodu1 - jiaodu2 == 2)
			{
				// 万一在左下角到右下角之间，就需要补一个点
				if (jiaodu1 == 4 && targetMask == 1)
				{
					// AddPoint wraps 6 to 1 (6 % 5 = 1), so this mask becomes the upper-right
					// corner (+side, 0, +side) while sorting after masks 1 to 5 in the ordering
					// below.
					targetMask = 6;
				}

				// Indices two apart need two corners. This branch adds the larger mask first, and
				// the mirrored branch below adds the smaller one first. Equal masks fall back to
				// fixed corners.
				if (sourceMask > targetMask)
				{
					AddPoint(sourceMask, center, radius);
					AddPoint(targetMask, center, radius);
				}
				else if (sourceMask < targetMask)
				{
					AddPoint(targetMask, center, radius);
					AddPoint(sourceMask, center, radius);
				}
				else
				{
					// Fixed fallback: lower-left, then upper-left.
					AddPoint(3,  center, radius);
					AddPoint(2,  center, radius);
				}
			}
			else if (jiaodu2 - jiaodu1 == 2)
			{
				if (jiaodu1 == 2 && targetMask == 1)
				{
					targetMask = 6;
				}

				if (sourceMask > targetMask)
				{
					AddPoint(targetMask, center, radius);
					AddPoint(sourceMask, center, radius);
				}
				else if (sourceMask < targetMask)
				{
					AddPoint(sourceMask, center, radius);
					AddPoint(targetMask, center, radius);
				}
				else
				{
					// Fixed fallback: lower-right, then upper-right.
					AddPoint(4, center, radius);
					AddPoint(1, center, radius);
				}
			}
			else if (jiaodu1 - jiaodu2 == 3)
			{
				// Indices three apart add one corner, taken from a crossing mask rather than from
				// the indices.
				AddPoint (targetMask,  center, radius);
			}
			else if (jiaodu2 - jiaodu1 == 3)
			{
				AddPoint (sourceMask,  center, radius);
			}
		}
		/// <summary>
		/// Appends one corner of the inscribed square chosen by x: 1 is (+side, +side), 2 is
		/// (-side, +side), 3 is (-side, -side) and 4 is (+side, -side) in x and z. C# % keeps the
		/// sign, so -1 is skipped, 6 becomes 1, and 0 or 5 add nothing.
		/// </summary>
		void	AddPoint(int x, Vector3 center, float aRadius)
		{
			x = x % 5;
			float	side = aRadius * ROOT_TWO_RECIPROCAL;
			if (x == -1)
				return;

			if (x == 1)
			{
				movePath.Add(center + new Vector3(side, 0, side));
			}
			else if (x == 2)
			{
				movePath.Add(center + new Vector3(-side, 0, side));
			}
			else if (x == 3)
			{
				movePath.Add(center + new Vector3(-side, 0, -side));
			}
			else if (x == 4)
			{
				movePath.Add(center + new Vector3(side, 0, -side));
			}
		}
		
		/// <summary>
		/// Sends a destination at the role's full move speed. stoppingDistance 0 lets
		/// remainingDistance reach 0, which eRunning expects. The move-start animation is sent only
		/// on the first call after idle, and the done branch resets isMoving and plays idle.
		/// </summary>
		void SetTargetPos(Vector3 targetPos)
		{
			roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
			roleCommonObj.SetNavDestination(targetPos);
			roleCommonObj.navAgent.stoppingDistance = 0;
			

			if (isMoving == false)
			{
				isMoving = true;
				SendMessage(EPlayAnimType.eMoveStart, -1, null, null);
			}
		}
	}
}
