/*
 * Plays a skill's attack animation. The first Update moves eReady to eRunning, and each later
 * running Update sends eStartAttack with extension value 1. Only OnEnable(false) moves the action
 * on. After that, the next Update sends idle and either detaches the update hook in replay or
 * raises completion.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/*
	 * 技能释放，由技能动作开始块起播发事件开始触发行为
	 */
	public class ActionAttackBarrageFire : ActionBase
	{
		public ActionAttackBarrageFire()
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
			base.OnEnable(flag);
		}

		public override void Update()
		{
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
			{
				RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
			}

			switch (state)
			{
				case EActionState.eReady:
					state = EActionState.eRunning;
					break;
				case EActionState.eRunning:
					SendMessage(EPlayAnimType.eStartAttack, 1);
					break;
				case EActionState.eDone:
				case EActionState.eFail:
				case EActionState.eStop:
					SendMessage(EPlayAnimType.eIdle);
					if (is_replay)
					{
						roleCommonObj.roleMonoHandler.DetachUpdate(Update);
					}
					else
					{
						base.InvokeActionCompleteHandler();
					}
					break;

				default:
					break;
			}
		}
	}
}
