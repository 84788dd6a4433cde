/*
 * Waits for the role's team to reach its standing position, then tells the brain to hold there and
 * finishes: FixedPos for legions, OnlyIdle otherwise. The first Update only moves from eReady to
 * eRunning. On completion it invokes the completion handler and then reports FixedPosSelf through
 * the actor's team callback.
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagFixedPosSelf : ActionBase
	{
		
		ActionFlagTypeParam param;
		
		public ActionFlagFixedPosSelf(): base()
		{
		}
		
		public override void  SetParameter (ActionParameterBase param)
		{
			this.param  = (ActionFlagTypeParam) param;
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
				state = EActionState.eRunning ;
				break ;
				
			case EActionState.eRunning :
				
				// 队伍到达站位点
				if (roleCommonObj.brain.IsTeamOnPosition())
				{
					if (param.flagType == ActionFlagTypeParam.EType.eLegion)
					{
						BrainLegionBase brain = (BrainLegionBase) roleCommonObj.brain;
						brain.DispatchCmd("FixedPos",null,false);
					}
					else
					{
						BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;
						brain.DispatchCmd("OnlyIdle",null,false);
					}
					
					state = EActionState.eDone ;
				}
				break ;
				
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				
				InvokeActionCompleteHandler();
				
				// The callback runs after the completion handler, and only when both the actor and
				// the callback exist.
				if (null != roleCommonObj.thisActor && null != roleCommonObj.thisActor.callBackToTeamCb)
				{
					roleCommonObj.thisActor.callBackToTeamCb("FixedPosSelf", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
				}
				
				break ;
			}
		}
	}
}
