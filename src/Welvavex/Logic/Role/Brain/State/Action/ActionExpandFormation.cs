/*
 * A placeholder action whose Update does nothing in eReady or eRunning and only invokes the
 * completion handler once the state is done, failed or stopped; in this class that happens only
 * through OnEnable(false).
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionExpandFormation: ActionBase
	{
		public ActionExpandFormation() : base()
		{
		}


		public override void OnEnable (bool flag)
		{
			if (flag) {
				state = EActionState.eReady ;
			} else {
				state = EActionState.eDone ;
			}

			base.OnEnable (flag);
		}

		public override void Update ()
		{
			switch (state) {
			case EActionState.eReady :
				break ;

			case EActionState.eRunning :
				break;

			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:

				InvokeActionCompleteHandler ();

				break ;
			}
		}
	}
}
