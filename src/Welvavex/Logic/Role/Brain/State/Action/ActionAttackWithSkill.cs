/*
 * Casts a skill on the targets in roleCommonObj.targetActorList through brain.UseSkill and plays
 * the attack animation. It then stays running at one fifth the update rate until no target in that
 * list is alive, when it sends idle and raises completion.
 */
using Welvavex.Logic.Role.Anim;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/*
	 * 使用技能的攻击动作，主动触发，效果分散于场景的不确定间隔时点
	 */
	public class ActionAttackWithSkill : ActionBase
	{
		List<ITargetActor> targetActorList;

		public ActionAttackWithSkill()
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
			}
			switch (state)
			{
				case EActionState.eReady:
					// The list object is shared, not copied, so later changes to roleCommonObj's
					// list are seen by the running check.
					targetActorList = roleCommonObj.targetActorList;
					if (targetActorList == null || targetActorList.Count <= 0)
					{
						state = EActionState.eDone;
					}
					else if (IsAnyAlive(targetActorList))
					{
						roleCommonObj.brain.UseSkill(targetActorList);
						SendMessage(EPlayAnimType.eStartAttack);

						state = EActionState.eRunning;
						SetUpdateFreq(5);
					}
					else
					{
						state = EActionState.eDone;
					}
					break;

				case EActionState.eRunning:
					if (!IsAnyAlive(targetActorList))
					{
						state = EActionState.eDone;
						SetUpdateFreq(1);
					}
					else
					{

					}
					break;

				case EActionState.eDone:
				case EActionState.eFail:
				case EActionState.eStop:
					SendMessage(EPlayAnimType.eIdle);
					InvokeActionCompleteHandler();
					break;

				default:
					break;
			}
		}

		bool IsAnyAlive(List<ITargetActor> aTargetActorList)
		{
			// Null entries are skipped; an empty or null list counts as having no living target.
			if (null == aTargetActorList)
			{
				return false;
			}

			if (aTargetActorList.Count <= 0)
			{
				return false;
			}

			foreach (ITargetActor ta in aTargetActorList)
			{
				if (ta != null && ta.IsAlive())
				{
					return true;
				}
			}
			return false;
		}
	}
}
