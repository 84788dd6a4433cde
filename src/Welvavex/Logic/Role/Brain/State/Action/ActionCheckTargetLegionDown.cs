/*
 * Drives a legion unit against its target flag and sends the legion brain its high-level commands.
 * On ready it checks that the flag is usable and that the brain does not want a fresh target. For
 * the wait variants it computes an approach radius, calls brain.SetTargetToTop and starts
 * positioning, while the other variants only fire the battle-begin callback. While running it
 * re-positions each pass: in range it stops the agent, faces the flag and dispatches Fight;
 * otherwise it dispatches FollowLegion and paths on, or dispatches OnlyIdle when the brain
 * abandons the hate. Finishing sends AvengeOver for eAvenge, or else dispatches OnlyIdle and fires
 * the completion handler.
 */
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionCheckTargetLegionDown : ActionBase
	{
		private Vector3 lastTargetPos = ZensaRix.Util.MathUtil.Vector3zero;
		private ActionCheckFlagDownParam param;
		private BrainBase brain;
		private ITargetFlag targetFlag;
		private float maxRadius;
		/// <summary>
		/// MoveToTarget dispatches FollowLegion only on the stopped-to-moving change and GoOnAttack
		/// acts only on moving-to-stopped, so each command goes out once per change; ready sets it
		/// true first, so an in-range unit goes straight to Fight.
		/// </summary>
		private bool isMoving = false;
		
		public ActionCheckTargetLegionDown()
		{
		}
		
		public override void SetParameter(ActionParameterBase param)
		{
			// The cast throws for a parameter object that is not an ActionCheckFlagDownParam.
			this.param = (ActionCheckFlagDownParam)param;
		}
		
		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				// Cached on enable and reused by every later tick and every dispatch.
				brain = roleCommonObj.brain;
				state = EActionState.eReady;
			}
			else
			{
				state = EActionState.eDone;
				// Disabling fires the battle-end callback, paired with the begin callback fired on
				// ready or in GoOnAttack.
				if(roleCommonObj.thisActor.onLegionBattleSEEndCb != null)
				{
					roleCommonObj.thisActor.onLegionBattleSEEndCb();
				}
			}
			base.OnEnable (flag);
		}
		
		public override void Update()
		{
			targetFlag = roleCommonObj.targetFlag;
			switch (state)
			{
			case EActionState.eReady:
				if (param.needWait == ActionCheckFlagDownParam.EType.eWait
				    || param.needWait == ActionCheckFlagDownParam.EType.eBuildingWait) {
					if (targetFlag == null || !targetFlag.UseEnable() || brain.IsNeedFreshTarget()) {
						state = EActionState.eDone;
					} else {
						isMoving = true;
						// Sum of both radii, the attack scope and 0.1: flag radius 1, own radius
						// 0.5 and max_attack_scope 2 give 3.6.
						maxRadius = targetFlag.GetRadius() + roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.max_attack_scope + 0.1f;
						state = EActionState.eRunning;
						if (brain != null)
						{
							Vector3 targetPos = targetFlag.GetPosition();
							brain.SetTargetToTop();
							SetTargetPos(targetPos);
						}
					}
				} else {
					if (targetFlag == null || !targetFlag.UseEnable() || brain.IsNeedFreshTarget()) {
						state = EActionState.eDone;
					} else {
						if(roleCommonObj.thisActor.onLegionBattleSEBeginCb != null)
						{
							roleCommonObj.thisActor.onLegionBattleSEBeginCb();
						}
						state = EActionState.eRunning;
					}
				}
				SetUpdateFreq(1);
				break;
			case EActionState.eRunning:
				if (targetFlag != null && !brain.IsNeedFreshTarget()) {
					if (!targetFlag.UseEnable()) {
						state = EActionState.eDone;
						SetUpdateFreq(1);
					} else {		
						// Running passes use frequency 5 while the flag stays usable; leaving
						// running sets it back to 1.
						SetUpdateFreq(5);
						Vector3 targetTeamPos = targetFlag.GetPosition();
						if (roleCommonObj.brain != null) {
							SetTargetPos(targetTeamPos);
						}
					}
				} else {
					state = EActionState.eDone;
				}
				break;
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
			case EActionState.eBreak:
				bool isAvenge = false;
				if (param.needWait == ActionCheckFlagDownParam.EType.eAvenge) {
					if (brain != null) {
						brain.ExecCmd("AvengeOver", null);
						isAvenge = true;
					}
				} else {
					// Casts the brain to BrainLegionBase, as the other OnlyIdle, FollowLegion and
					// Fight dispatches do; a brain of another type throws InvalidCastException.
					BrainLegionBase brainLegion = (BrainLegionBase)brain;
					brainLegion.DispatchCmd("OnlyIdle");
				}
				// With eAvenge and a brain present, only AvengeOver is sent and the completion
				// handler is not fired.
				if (!isAvenge) {
					InvokeActionCompleteHandler();
				}
				break;
			default:
				break;
			}
		}

		private void SetTargetPos(Vector3 targetPos) {
			Vector3 myPos = roleCommonObj.thisActor.GetPosition();
			int grid_range = roleCommonParam.property.max_attack_scope_grid;
			// For eBuildingWait, range is counted in grid cells between nodes. Other variants
			// attack only when the grid distance is within range and the nav agent has a complete
			// path, at most 0.1 remaining and sits on a reachable grid node.
			if(param.needWait == ActionCheckFlagDownParam.EType.eBuildingWait)
			{
				GridPathNode sour = GridPathMapMono.GetInstance ().GetGridNodeByVector3(myPos);
				GridPathNode dest = GridPathMapMono.GetInstance ().GetGridNodeByVector3(targetPos);
				// The grid distance is the larger axis difference, and a pure diagonal adds one:
				// offsets 2,2 give 3, offsets 3,1 give 3, and the same cell gives 1.
				int xbs = Mathf.Abs (sour.x - dest.x);
				int ybs = Mathf.Abs (sour.y - dest.y);
				int mgrid = Mathf.Max(xbs, ybs);
				if(xbs == ybs && xbs == mgrid)
				{
					mgrid += 1;
				} 
				if (mgrid <= grid_range) 
				{
					GoOnAttack ();
				}
				else
				{
					// Out of range for a building ends the action with OnlyIdle instead of moving
					// toward it.
					var brainLegion = (BrainLegionBase)brain;
					brainLegion.DispatchCmd("OnlyIdle");
					state = EActionState.eDone;
				}
			}
			else if (GridPathMapMono.GetInstance ().Distance(myPos, targetPos) <= grid_range
			    && roleCommonObj.navAgent != null 
			    && roleCommonObj.navAgent.pathStatus == UnityEngine.NavMeshPathStatus.PathComplete 
			    && roleCommonObj.navAgent.remainingDistance <= 0.1f && GridPathMapMono.IsReachGridNode( roleCommonObj.thisActor.GetPosition ())) {
				//已经到达目的地
                GoOnAttack();
			} else {
                // When the brain abandons the hate for this position, the action ends idle;
                // otherwise movement continues.
                if (roleCommonObj.brain.AbandonHate(targetPos))
                {
                    state = EActionState.eDone;
                    var brainLegion = (BrainLegionBase)brain;
                    brainLegion.DispatchCmd("OnlyIdle");
                }
                else
                {
                    MoveToTarget(targetPos);
                }
			}
		}
		
		/// <summary>
		/// Paths through SetGridDestination using the unit's grid attack range with stopping
		/// distance 0; the y coordinate is replaced by a fixed height before the call.
		/// </summary>
		private void MoveToTarget(Vector3 targetPos, float minDis = -1)
		{
			if (isMoving == false) {
				isMoving = true;
				BrainLegionBase brainLegion = (BrainLegionBase)brain;
				brainLegion.DispatchCmd("FollowLegion");
			}
			targetPos.y = 10.73f;
			if ( minDis == -1) {
				minDis = maxRadius;
			}
			roleCommonObj.navAgent.stoppingDistance = 0;
			roleCommonObj.SetGridDestination (targetPos, roleCommonParam.property.max_attack_scope_grid);
		}

		/// <summary>
		/// Does nothing if the unit is already stopped; otherwise it needs the target flag's
		/// GameObject for LookAt before dispatching Fight.
		/// </summary>
		private void GoOnAttack() {
			if (isMoving == true)
			{
				isMoving = false;
				roleCommonObj.thisActor.StopNavMeshAgent();

				BrainLegionBase brainLegion = (BrainLegionBase)brain;
				roleCommonObj.thisActor.GetGameObject().transform.LookAt(roleCommonObj.targetFlag.GetGameObject().transform);

				brainLegion.DispatchCmd("Fight");

				if(roleCommonObj.thisActor.onLegionBattleSEBeginCb != null)
				{
					roleCommonObj.thisActor.onLegionBattleSEBeginCb();
				}
			}
		}

		/// <summary>
		/// Marked obsolete: applies the brain's knock offset relative to the target, moves toward
		/// the result at update frequency 10 when that point changed, and returns false on every
		/// path.
		/// </summary>
		[System.Obsolete]
		private bool OnKnockUpdate(Vector3 offset, float knockRadius)
		{
			if (targetFlag == null || !targetFlag.IsAlive()) {
				return false;
			}
			Vector3 targetPos = targetFlag.GetPosition();
			Vector3 myPos = roleCommonObj.thisActor.GetPosition();
			roleCommonObj.brain.knock.CalPosAfterOffser(ref offset, myPos, targetPos, knockRadius);
			offset = offset + myPos;
			
			if (lastTargetPos != offset) {
				MoveToTarget(offset, 0.1f);
				lastTargetPos = offset;
				SetUpdateFreq(10);
			}
			return false;
		}

		[System.Obsolete]
		private void OnKnockMoveEnd() {
			if (targetFlag == null || !targetFlag.UseEnable()) {
				state = EActionState.eDone;
				SetUpdateFreq(1);
				return;
			}
			Vector3 tHero = targetFlag.GetPosition();
			SetTargetPos(tHero);
		}
	}
}
