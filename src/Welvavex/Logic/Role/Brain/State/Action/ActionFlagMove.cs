/*
 * Drives a role toward its target flag, with behaviour chosen by ActionFlagMoveParam.moveType. The
 * first Update announces the move with Event_LegionNormalMove and picks a destination: the flag, a
 * slot from the brain, or the flag with the actor's own x. It also dispatches a follow command to
 * the brain. Later Updates check for arrival on a grid node, and only eSimple keeps sending the
 * flag position. Finishing or disabling sends the hide event, plays idle, stops the agent and
 * reports completion, or detaches in replay.
 */
using UnityEngine;
using System;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Time;
using ZensaRix.Event;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using ZensaRix.Res;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/// <summary>
	/// Passed in through SetParameter before enabling; every Update branch reads moveType, so
	/// ActionFlagMove cannot run without this parameter.
	/// </summary>
	public class ActionFlagMoveParam : ActionParameterBase
	{

		public enum EType
		{
			eMove,			// 标准情况下的移动，延长距离
            eMoveAndUnite,	// 盘阵移动
			eFlagOnly,		// 不考虑单体，按阵型定位
            eStraightMove,  // 直线移动
			eSimple,		// 直接移动，用于镜头不在的时候
			eNone,			// 用这个值的情况是，没有准备好，只为了占位
		}
		
		public ActionFlagMoveParam.EType moveType = ActionFlagMoveParam.EType.eNone;
	}
	
    public class ActionFlagMove : ActionBase
    {
        

		/// <summary>
		/// Set only on the non-eSimple path in eReady; GetTargetPosFromRole depends on it.
		/// </summary>
		BrainFlagBase brain;
        bool isMoving = false;
        ITargetFlag targetFlag;
        ActionFlagMoveParam param;


        /// <summary>
        /// Last destination handed to the agent; the eSimple path and OnKnockUpdate refresh or
        /// compare it so unchanged points are not resent.
        /// </summary>
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        Vector3 targetPos = MathUtil.Vector3zero;

        public ActionFlagMove()
            : base()
        {

        }

        public override void OnEnable(bool flag)
        {
            if (flag)
                state = EActionState.eReady;
            else
            {
                state = EActionState.eDone;
                // MoveEnd runs here while isMoving may still be set, so the hide event can go out
                // before base.OnEnable.
                MoveEnd();
            }

            base.OnEnable(flag);
        }

        
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagMoveParam)param;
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

                    SetUpdateFreq(1);

                    targetFlag = roleCommonObj.targetFlag;

                    if (null != targetFlag && targetFlag.IsAlive())
                    {
                        // MoveStart must run before SetTargetPos, because it sends its event only
                        // while isMoving is still false and SetTargetPos sets it.
                        MoveStart();

                        targetPos = targetFlag.GetPosition();
                        if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                        {
                            // eSimple expects a legion brain and follows the flag directly,
                            // without turning the actor first.
                            BrainLegionBase brain = (BrainLegionBase) roleCommonObj.brain;
                            brain.DispatchCmd("FollowLegion", null, false);

                            lastTargetPos = targetFlag.GetPosition();
                            targetPos = lastTargetPos;
                            SetTargetPos(targetPos);
                        }
                        else
                        {
                            brain = (BrainFlagBase)roleCommonObj.brain;

                            if (param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                            {
                                // eFlagOnly takes the role's own slot from the flag brain and
                                // dispatches no follow command.
                                targetPos = GetTargetPosFromRole();
                                lastTargetPos = targetPos;
                            }
                            else if (param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                            {
                                targetPos = targetFlag.GetPosition();
                                // eStraightMove keeps the actor's x. For example, an actor at x 5
                                // and a flag at (12, 0, 30) give a destination of (5, 0, 30)
                                // before SetTargetPos rewrites y.
                                targetPos.x = roleCommonObj.thisActor.GetPosition().x;
                                lastTargetPos = targetPos;
                            }
                            else
                                lastTargetPos = targetFlag.GetPosition();

                            roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);
                            SetTargetPos(targetPos);

                            if (param.moveType != ActionFlagMoveParam.EType.eFlagOnly)
                            {
                                if (param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                                    brain.DispatchCmd("FollowFlagOnlyPos", null, false);
                                else
                                    brain.DispatchCmd("FollowFlag", null, false);
                            }

                        }

                        
                        state = EActionState.eRunning;
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;

                case EActionState.eRunning:

                    if (null != targetFlag && targetFlag.IsAlive())
                    {
                        Vector3 oldPos = targetFlag.GetPosition();
                        oldPos.y = roleCommonObj.thisActor.GetPosition().y;

						// Arrival needs a complete path, at most 0.1 remaining and the actor
						// standing on a grid node; otherwise the role keeps moving.
						if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete &&
							roleCommonObj.navAgent.remainingDistance <= 0.1f && GridPathMapMono.IsReachGridNode(roleCommonObj.thisActor.GetPosition()))
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            
                            Vector3 nextPos = targetFlag.GetPosition();
                            
                            if (param.moveType == ActionFlagMoveParam.EType.eFlagOnly)
                            {
                                nextPos = GetTargetPosFromRole();
                            }
                            else if (param.moveType == ActionFlagMoveParam.EType.eStraightMove)
                            {
                                nextPos.x = roleCommonObj.thisActor.GetPosition().x;
                            }
                            else//默认都用eMoveAndUnite
                            {
                            }

                            // eSimple sends the flag position again on every running Update and
                            // sets the update frequency to 5.
                            if (param.moveType == ActionFlagMoveParam.EType.eSimple)
                            {
                                roleCommonObj.thisActor.SetTurnAround(targetPos - roleCommonObj.go.transform.position);
                                Vector3 simpleNextPos = targetFlag.GetPosition();
                                SetTargetPos(simpleNextPos);
                                SetUpdateFreq(5);

                                lastTargetPos = simpleNextPos;
                                NavMeshFailSafe(simpleNextPos);
                            }
                            else
                            {
                            }
                        }
                    }
                    else
                    {
                        SetUpdateFreq(1);

                        state = EActionState.eDone;
                    }

                    break;


                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:

                    // MoveEnd is called before isMoving is cleared, since it sends the hide event
                    // only while isMoving is true.
                    if (isMoving)
                    {
                        MoveEnd();

                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle, -1, null, null);
                    }
                    // The agent is stopped only while it exists and is enabled.
                    if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
                    {
                        roleCommonObj.thisActor.StopNavMeshAgent();
                    }

                    if (is_replay)
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    else
                        InvokeActionCompleteHandler();

                    break;
            }
        }

		
		/// <summary>
		/// Speed is halved for eMoveAndUnite, so a move speed of 4 becomes 2; every other type
		/// moves at full speed.
		/// </summary>
		void SetTargetPos(Vector3 targetPos, float minDis = -1)
		{
			if (param.moveType == ActionFlagMoveParam.EType.eMoveAndUnite)
			{
				roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed/2);
			}
			else
			{
				roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
			}


			// The y of every destination is replaced with this fixed height, so the caller's y has
			// no effect.
			targetPos.y = 10.73f;

			if (null != roleCommonObj.navAgent)
			{
				// Destinations go through the grid path call with the role's max_attack_scope_grid
				// value. With no nav agent nothing is sent, but the move-start animation still
				// plays.
				roleCommonObj.SetGridDestination(targetPos, roleCommonParam.property.max_attack_scope_grid);
			}
			
			if (isMoving == false)
			{
				isMoving = true;
				SendMessage(EPlayAnimType.eMoveStart, -1, null,null);
			}
		}


		/// <summary>
		/// Announces the start of a legion move (display true) for the brain's own legion. It fires
		/// only while not yet moving and is skipped with a warning when the role has no brain.
		/// </summary>
		void MoveStart()
		{
			if (isMoving == false)
			{
				if (null == roleCommonObj.brain)
				{
					Logger.LogWarning("roleCommonObj.brainis null!");
					return;
				}

				Event_LegionNormalMove evt = new Event_LegionNormalMove();
				evt.display = true; ;
				evt.root = roleCommonObj.brain.OurLegion;
				IEventFactory.GetInstance().SendEvent(evt);	
			}
		}

		/// <summary>
		/// Counterpart of MoveStart that announces the end of the move (display false), only while
		/// isMoving is still set.
		/// </summary>
		void MoveEnd()
		{
			if (isMoving)
			{
				if (null == roleCommonObj.brain)
				{
					Logger.LogWarning("roleCommonObj.brainis null!");
					return;
				}

				Event_LegionNormalMove evt = new Event_LegionNormalMove();
				evt.display = false;
				evt.root = roleCommonObj.brain.OurLegion;
				IEventFactory.GetInstance().SendEvent(evt);	
			}
		}

        // 跟踪设置高度防护
        public void NavMeshFailSafe(Vector3 targetPos )
        {
            // When the agent reports 0.1 or less remaining, the destination is sent again and
            // recorded as the last target.
            if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.remainingDistance <= 0.1)
            {
                SetTargetPos(targetPos);
                lastTargetPos = targetPos;
            }
        }

		Vector3 GetTargetPosFromRole()
		{
            // Without a brain the assert fires and the zero vector is returned as the destination.
            if (brain != null)
            {
                return brain.GetTargetPosFromRole();
            }

            Logger.Assert(null != brain, "ActionFlagMove   brain  is null!!!!!");
            return MathUtil.Vector3zero;
		}

        /// <summary>
        /// After a knock-back, sends the role toward the flag's current position again; nothing
        /// happens if no flag was captured.
        /// </summary>
        void OnKnockMoveEnd()
        {
            if (targetFlag != null)
            {
                SetTargetPos(targetFlag.GetPosition());
            }
        }

        /// <summary>
        /// Steers the role to a knock-back offset around the flag. It returns false when the flag
        /// is missing or dead, or the role is within 0.1 of the knock point, and true while still
        /// moving. A new point sets the update frequency to 10.
        /// </summary>
        bool OnKnockUpdate(Vector3 knockTargetPos, float knockRadius)
        {
			if (targetFlag == null || !targetFlag.IsAlive())
			{
                    return false;
			}

			Vector3 center = targetFlag.GetPosition();
			Vector3 myPos = roleCommonObj.thisActor.GetPosition();		        

            // 所有的偏移值，均已中心旗为圆心, 计算结果是一个半径为1的向量
            roleCommonObj.brain.knock.CalPosAfterOffser(ref knockTargetPos, myPos, center, knockRadius);

            // knockPos 是相对的关系，要变换成绝对关系
            knockTargetPos += myPos;
			
            if (lastTargetPos != knockTargetPos)
			{
                SetTargetPos(knockTargetPos, 0.1f);
				
				lastTargetPos = knockTargetPos;

                SetUpdateFreq(10);
			}
            // 到位了
            if (roleCommonObj.navAgent.remainingDistance <= 0.1f)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Spawns a ring prefab at the actor's position, lifted by 0.2 and widened by its radius:
        /// with radius 2, a prefab scale of (1, 1, 1) becomes (3, 2, 3).
        /// </summary>
        void DebugPrintCircle()
        {
            Vector3 center = roleCommonObj.thisActor.GetPosition();
            float r = roleCommonObj.thisActor.GetRadius();
            center.y += 0.2f;
			UnityEngine.Object res = IResFact.Inst().LoadAssetImmediately("Role/Prefab/Ring 14.prefab", true).Asset;
            GameObject go = GameObject.Instantiate(res, center, Quaternion.identity) as GameObject;
            go.transform.localScale += new Vector3(r, 1, r);
        }
    }
}
