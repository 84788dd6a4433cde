/*
 * Starts a flag's attack in one pass. Enabling calls Update, which moves eReady to eRunning to
 * eDone by calling itself. So the command is dispatched and the completion handler invoked before
 * base.OnEnable runs. With a living target flag, legion flags dispatch Fight, seed the hate list
 * and start the legion fight notifications, and other flag types dispatch Attack. In both cases
 * the actor turns to face the target flag.
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;
using Welvavex.Logic.Role.Anim;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using ZensaRix.Res;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagAttack : ActionBase
	{
        ActionFlagTypeParam param;

		public ActionFlagAttack(): base()
		{
        
		}

        /// <summary>
        /// SetParameter must come before enabling, because the immediate Update reads
        /// param.flagType.
        /// </summary>
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionFlagTypeParam)param;
        }

		public override void OnEnable (bool flag)
		{ 

			if (flag)
			{
                state = EActionState.eReady ;
                Update();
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
			
			switch (state)
			{
			case EActionState.eReady :

                state = EActionState.eRunning;
                Update();
				break ;
				
			case EActionState.eRunning :
				
				if (null != roleCommonObj && null != roleCommonObj.targetFlag && roleCommonObj.targetFlag.IsAlive())
				{
					
					if (param.flagType == ActionFlagTypeParam.EType.eLegion)
					{
						BrainLegionBase brain = (BrainLegionBase) roleCommonObj.brain;
						brain.DispatchCmd("Fight",null,false);
						
						// The target legion is added with hate 0 only when it is missing, so an
						// existing hate value is kept.
						if (null != brain.GetHateList() && !brain.GetHateList().ContainsKey(brain.TargetLegion))
						{
							brain.GetHateList().UpdateValue(brain.TargetLegion, 0f);
						}
						
						OnLegionStartToFight();
					}
					else
					{
						BrainFlagBase brain = (BrainFlagBase) roleCommonObj.brain;
						brain.DispatchCmd("Attack",null,false);
						
						OnTeamStartToFight();
					}
						
					roleCommonObj.thisActor.GetGameObject().transform.LookAt(roleCommonObj.targetFlag.GetGameObject().transform);
				}
					
				// The state becomes done even without a living target, so the action completes
				// within this same call chain.
				state = EActionState.eDone;
                Update();
				break ;

			case EActionState.eDone:
			case EActionState.eFail:
			case EActionState.eStop:
				
				InvokeActionCompleteHandler();
				
				break ;
			}
		}
		
		
		
		void OnTeamStartToFight()
		{
			if (null != roleCommonObj.brain && null != roleCommonObj.targetFlag && roleCommonObj.thisActor.IsAlive())
			{
				roleCommonObj.thisActor.GetGameObject().transform.LookAt( roleCommonObj.targetFlag.GetGameObject().transform );
				
				if (param.flagType == ActionFlagTypeParam.EType.eLegion)
				{
					roleCommonObj.brain.OnBrainStartAttack(roleCommonObj.brain.TargetLegion);
				}
			}
		}
		
		
		/// <summary>
		/// Timer callback that broadcasts Event_LegionRealFight.
		/// </summary>
		void OnLegionRealFight()
		{
			Event_LegionRealFight evt_data = new Event_LegionRealFight();
			IEventFactory.GetInstance().SendEvent(evt_data);
		}
		
		
		/// <summary>
		/// Tells the team through its callback that this actor started attacking. It then starts a
		/// timer (1000) that later sends Event_LegionRealFight, and lets the brain record the
		/// attack on its target legion. All of this is skipped when the brain or target flag is
		/// missing or the actor is dead.
		/// </summary>
		void OnLegionStartToFight()
		{
			if (null != roleCommonObj.brain && null != roleCommonObj.targetFlag && roleCommonObj.thisActor.IsAlive())
			{

				if (null != roleCommonObj.thisActor.callBackToTeamCb)
				{
					roleCommonObj.thisActor.callBackToTeamCb("StartAttack", roleCommonObj.thisActor, roleCommonObj.thisActor.GetID());
				}
				
				int iTimerID = -1;
				TimerFactory.GetInstance().CreateAndStart(1000, OnLegionRealFight, out iTimerID, false, false, true);
				
				if (param.flagType == ActionFlagTypeParam.EType.eLegion)
				{
					roleCommonObj.brain.OnBrainStartAttack(roleCommonObj.brain.TargetLegion);
				}
			}
		}
		
	}
}
