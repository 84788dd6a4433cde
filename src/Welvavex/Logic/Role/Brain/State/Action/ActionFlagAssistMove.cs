/*
 * Moves a role toward the center flag of the team its flag brain is helping, following the flag as
 * it moves. The first Update faces the flag, sets the destination and dispatches FollowFlag to the
 * brain. Later Updates send the destination again whenever the flag's position changes. The action
 * ends once the role is within the flag's radius plus its own, the path turns partial, or the flag
 * is missing or dead.
 */
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagAssistMove: ActionBase
	{
		BrainFlagBase brain;

		bool isMoving = false;
		ITargetFlag targetFlag;
		
		Vector3 lastTargetPos = Vector3.zero;
		
		public ActionFlagAssistMove(): base()
		{
		}
		
		public override void OnEnable (bool flag)
		{
			if (flag)
			{
				// The brain must be a BrainFlagBase, or the cast throws; Update needs it for
				// GetHelpTeam.
				brain = (BrainFlagBase) roleCommonObj.brain;
				state = EActionState.eReady ;
			}
			else
			{
				state = EActionState.eDone ;
			}
			
			base.OnEnable (flag);
		}
		
		public override void Update ()
		{
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
			{
				RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
			}

			switch (state) {
			case EActionState.eReady :
				targetFlag = brain.GetHelpTeam().GetCenterFlag();
				if (null != targetFlag && targetFlag.IsAlive())
				{
					Vector3 buildingPos = targetFlag.GetPosition();
					lastTargetPos = buildingPos;
					
					roleCommonObj.thisActor.SetTurnAround( buildingPos - roleCommonObj.go.transform.position );
					
					SetTargetPos(buildingPos);
					
					brain.DispatchCmd("FollowFlag",null,false);
					
					
					
					state = EActionState.eRunning ;
					
					SetUpdateFreq(5);
				}
				else
				{
					state = EActionState.eDone;
				}
				break ;
				
			case EActionState.eRunning :

				if (null != targetFlag && targetFlag.IsAlive())
				{
					// Arrival margin: a flag radius of 3 and a role radius of 0.5 end the action
					// at 3.5 remaining.
					double stopRadius = targetFlag.GetRadius() + roleCommonParam.radius;
					
					if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && 
					    roleCommonObj.navAgent.remainingDistance <= stopRadius)
					{
						state = EActionState.eDone;
						SetUpdateFreq(1);
					}
					else if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathPartial)
					{
						// A partial path cannot reach the flag, so the action ends instead of
						// waiting.
						state = EActionState.eDone;
					}
					else
					{
						SetUpdateFreq(5);
						roleCommonObj.navAgent.Resume();
						
						Vector3 nextPos = Vector3.zero;
						
						nextPos = targetFlag.GetPosition();
						
						// The destination is sent again only when the flag has actually moved.
						if (lastTargetPos != nextPos)
						{
							lastTargetPos = nextPos;
							SetTargetPos(nextPos);
						}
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
				if (isMoving)
				{
					isMoving = false;
					SendMessage(EPlayAnimType.eIdle, -1, null,null);
				}
					
				InvokeActionCompleteHandler();
				
				break ;
			}
		}
		
		
		void SetTargetPos(Vector3 targetPos)
		{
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
