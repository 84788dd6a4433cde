/*
 * Defines the flag-down parameter, which is shared with the legion variant, and an action that
 * watches a team's target flag. With eWait it runs while a flag exists, moving the role's center
 * flag object to the brain's role-derived position and turning it toward the target, and it
 * finishes when the flag dies or disappears. The other modes decide in a single tick: a missing or
 * dead flag gives eBreak, a live one eDone. On finishing, eAvenge together with eBreak sends
 * AvengeOver to the brain in place of the completion handler.
 */
using Welvavex.Logic.BattleTeam;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionCheckFlagDownParam : ActionParameterBase
	{
		/// <summary>
		/// eNoWait is the default; eBuildingWait is read only by ActionCheckTargetLegionDown.
		/// </summary>
		public enum EType { eNoWait = 0, eWait, eAvenge, eBuildingWait }
		public EType needWait = EType.eNoWait;
	}

	public class ActionCheckTargetTeamDown : ActionBase
	{
		private ActionCheckFlagDownParam param;
		private BrainBase brain;

		public ActionCheckTargetTeamDown()
		{
		}

		public override void SetParameter(ActionParameterBase param)
		{
			this.param = (ActionCheckFlagDownParam)param;
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				brain = roleCommonObj.brain;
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
			ITargetFlag targetFlag = roleCommonObj.targetFlag;
			switch (state)
			{
			case EActionState.eReady:
				if (param.needWait == ActionCheckFlagDownParam.EType.eWait) {
					if (targetFlag != null) {
						state = EActionState.eRunning;
					} else {
						state = EActionState.eDone;
					}
				} else {
					if (targetFlag == null || !targetFlag.IsAlive()) {
						state = EActionState.eBreak;
					} else {
						state = EActionState.eDone;
					}

				}
				break;
			case EActionState.eRunning:
				if (targetFlag != null) {
					if (targetFlag.IsAlive() == false) {
						state = EActionState.eDone;
						SetUpdateFreq(1);
					} else if (brain.IsFlag() == EFlagType.eTeam) {
						Vector3 targetPos = GetTargetPosFromRole();
						if (roleCommonObj.centerFlag != null) {
							GameObject go = roleCommonObj.centerFlag.GetGameObject();
							if (null != go) {
								go.transform.position = targetPos;
								go.transform.LookAt(targetFlag.GetPosition());
							}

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
				// eAvenge with a dead flag at ready gives eBreak and then AvengeOver, while
				// eAvenge with a live flag gives eDone and then the completion handler.
				if (param.needWait == ActionCheckFlagDownParam.EType.eAvenge && state == EActionState.eBreak) {
					if (brain != null) {
						brain.ExecCmd("AvengeOver", null);
						isAvenge = true;
					}
				}
				if (!isAvenge) {
					InvokeActionCompleteHandler();
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Delegates to the team flag brain; when the brain is missing or not a team brain it
		/// returns Vector3zero, asserting only on a null brain.
		/// </summary>
		private Vector3 GetTargetPosFromRole() {
			if (brain != null && brain.IsFlag() == Welvavex.Logic.BattleTeam.EFlagType.eTeam) {
				var brainFlag = (Welvavex.Logic.Role.Brain.BrainFlagBase)brain;
				return brainFlag.GetTargetPosFromRole();
			}
			ZensaRix.Util.Logger.Assert ( null != brain, "ActionFlagMove   brain  is null!!!!!" );
			return ZensaRix.Util.MathUtil.Vector3zero;
		}
	}
}
