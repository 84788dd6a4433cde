/*
 * Issues AttackBarrage to the role's flag brain on the first Update and marks itself done; the
 * completion handler runs on the following Update, not the same one. The brain is cast to
 * BrainFlagBase at enable time, so enabling throws for other brain types.
 */
using System;
using Welvavex.Logic.Role.Brain.State.Action;
using UnityEngine;

using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFlagAttackBarrage: ActionBase
	{
		BrainFlagBase brain;

		public ActionFlagAttackBarrage(): base()
		{
		}
		
		public override void OnEnable (bool flag)
		{
			if (flag)
			{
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
			
			switch (state)
			{
			case EActionState.eReady :
				
				brain.DispatchCmd("AttackBarrage",null,false);
				state = EActionState.eDone;
				
				break ;
				
			case EActionState.eRunning :
				
				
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
