/*
 * Holds a flag in idle while it waits for an enemy. The first Update plays idle and raises the
 * update frequency setting to 5. Each later Update asks the brain for a target, legion or team
 * depending on param.flagType. The action finishes as soon as the brain returns one or already
 * holds one, and otherwise keeps waiting.
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;

using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagDefense : ActionBase
	{
		
		BrainFlagBase brain;
        ActionFlagTypeParam param;

		public ActionFlagDefense(): base()
		{
		}

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagTypeParam)param;
        }

		public override void OnEnable (bool flag)
		{
			if (flag)
			{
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
			switch (state)
			{
			case EActionState.eReady :
							
				SendMessage(EPlayAnimType.eIdle, -1, null, null);	
				
				state = EActionState.eRunning ;
					
				SetUpdateFreq(5);
				
				break ;
				
			case EActionState.eRunning :

                ITargetFlag flag = null;

                if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                {
                    BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                    // Legion flags use a local brain variable; the brain field is set only in the
                    // team branch.
                    brain.RequireTargetLegion(out flag);

                    if (null != flag)
                    {
                        state = EActionState.eDone;
                        // A newly found target also resets the update frequency to 1, while an
                        // existing target ends the action without doing so.
                        SetUpdateFreq(1);
                    }
                    else if (null != brain.TargetLegion)
                    {
                        state = EActionState.eDone;
                    }
                }
                else
                {
                    brain = (BrainFlagBase)roleCommonObj.brain;
                    Welvavex.Logic.BattleTeam.Imple.Team team = null;
                    bool isChange = brain.RequireHateTargetTeam(out team);
				if (isChange)
				{
					// 把状态置0,需要从新Move
					state = EActionState.eDone ;
					
					SetUpdateFreq(1);
				}
				else if (null != brain.GetTargetTeam())
				{
					state = EActionState.eDone ;
				}
				}
				
				
				break ;
				
			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				
				InvokeActionCompleteHandler();
				
				break ;
			}
		}
		
	
	}
}
