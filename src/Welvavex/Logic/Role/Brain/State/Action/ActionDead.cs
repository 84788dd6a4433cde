/*
 * Plays the death animation and destroys the actor once the death callback fires. OnEnable
 * registers DestroySelf as the on-dead callback and goes straight to running. Update waits in
 * running until isDeadAlready is set, then destroys the actor and either completes normally or, in
 * replay, calls Die and detaches its own update.
 */
using Welvavex.Logic.Role.Anim;
using System;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionDead : ActionBase
	{
		private bool isDeadAlready;
		public ActionDead()
		{
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				state = EActionState.eReady;
				isDeadAlready = false;
				if(roleCommonObj != null){
					AttachOnDead(DestroySelf);
					// play related animation	
					SendMessage(EPlayAnimType.eDead, -1, null);
					state = EActionState.eRunning;
				}else{
					isDeadAlready = true;
					state = EActionState.eDone;
				}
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
				SetUpdateFreq(1);
				break;
			case EActionState.eRunning:
				if(isDeadAlready){
					state = EActionState.eDone;
					SetUpdateFreq(1);
				}
				break;
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				if (roleCommonObj != null && roleCommonObj.thisActor != null) {
					roleCommonObj.thisActor.Destroy();
				} else {
					ZensaRix.Util.Logger.LogMsg("GameObject null---");
				}
				if (is_replay && roleCommonObj != null) {
					//在回放时，重写了ActionBase的update,使之无法响应ActionDead与DestroySelf的逻辑及机制，需单独实现逻辑
					roleCommonObj.thisActor.Die();
					roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
				} else {
					InvokeActionCompleteHandler();
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Only sets the flag; the actor is destroyed on the next running pass through the done
		/// branch.
		/// </summary>
		private void DestroySelf() {
			isDeadAlready = true;
		}


	}

}
