/*
 * Holds a role idle until the brain supplies a defense target. Ready plays the idle animation and
 * switches to update frequency 5, and each running tick asks the brain for a defense actor or
 * flag, finishing once either one exists.
 */
using UnityEngine;
using System;
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionDefense : ActionBase
	{
		public ActionDefense()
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
			base.OnEnable (flag);
		}

		public override void Update()
		{ 
			switch (state)
			{
			case EActionState.eReady:
				// play related animation	
				SendMessage(EPlayAnimType.eIdle, -1, null);
				state = EActionState.eRunning;
				SetUpdateFreq(5);
				break;
			case EActionState.eRunning:
				ITargetActor targetActor = null;
				ITargetFlag targetFlag = null;
				if (RequireDefenseTarget(out targetActor, out targetFlag))
				{
					state = EActionState.eDone;
					SetUpdateFreq(1);
				}
				break;
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				InvokeActionCompleteHandler();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// When at least one result is non-null, both are written to roleCommonObj, so a null
		/// partner overwrites the earlier value; when both are null the shared fields keep their
		/// previous values.
		/// </summary>
		public bool RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag) 
		{
			bool isRequireTargetOk = false;
			roleCommonObj.brain.RequireDefenseTarget(out targetActor, out targetFlag);
			if (targetActor != null || targetFlag != null)
			{
				roleCommonObj.targetActor = targetActor;
				roleCommonObj.targetFlag = targetFlag;

				isRequireTargetOk = true;
			}


			return isRequireTargetOk;
		}
	}
}
