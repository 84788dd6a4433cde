/*
 * Turns a flag to face the battle center. Enabling skips eReady and starts in eRunning. Legion
 * flags turn at once, while team flags wait each Update until the team is on position. Once done,
 * the action completes, or detaches in replay, and then reports FlagReached through the team
 * callback.
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;

using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagLookForward : ActionBase
	{
		
		ActionFlagTypeParam param;
		
		public ActionFlagLookForward(): base()
		{
		}
		
		public override void  SetParameter (ActionParameterBase param)
		{
			this.param  = (ActionFlagTypeParam) param;
		}
		
		void Start () {
			
		}
		
		
		
		public override void OnEnable (bool flag)
		{
			if (flag)
			{
				state = EActionState.eRunning ;
			}
			else
			{
				state = EActionState.eDone ;
			}
			
			base.OnEnable (flag);
		}
		
		public override void Update ()
		{
			switch (state)
			{
			case EActionState.eReady :
				
				state = EActionState.eRunning ;
				break ;
				
			case EActionState.eRunning :
				
				if (null != roleCommonObj.brain)
				{
					// Only eLegion takes the legion branch; eTeam and eNone both take the team
					// branch.
					if (param.flagType == ActionFlagTypeParam.EType.eLegion)
					{
						BrainLegionBase brain = (BrainLegionBase) roleCommonObj.brain;
						brain.LookForward(BattleTeamUtil.BattleCenter);
						
						state = EActionState.eDone ;
					}
					else
					{
						BrainFlagBase brain = (BrainFlagBase) roleCommonObj.brain;
						
						if (brain.IsTeamOnPosition())
						{
							brain.LookForward(BattleTeamUtil.BattleCenter);
							state = EActionState.eDone ;
						}
					}
				}
				else
				{
					// eBreak has no case in this switch, so after a missing brain the action
					// neither completes nor reports.
					state = EActionState.eBreak;
					Logger.LogWarning("LookForward break  !!!");
				}
				
				break ;
				
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				
				if (is_replay)
					roleCommonObj.roleMonoHandler.DetachUpdate(Update);
				else
					InvokeActionCompleteHandler();
				
				if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.callBackToTeamCb != null)
				{
					Logger.LogMsg("eDone:::FlagReached:::eDone");
					roleCommonObj.thisActor.callBackToTeamCb("FlagReached", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
				}
				
				break ;
			}
		}
	}
}
