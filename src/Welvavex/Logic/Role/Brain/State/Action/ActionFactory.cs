/*
 * Builds role actions from an ERoleAction value. GetInstance maps each listed value to a new
 * instance of its action class and tags it with the action type and replay flag, then attaches the
 * role component and completion callback. A value with no case logs a warning and yields null.
 * Outside replay a callback is asserted; in replay the common parameters are set even without one.
 */
using System;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public class ActionFactory
	{
		public ActionFactory()
		{
		}

		/// <summary>
		/// Creates a new object on every call, so the caller holds the only reference the factory
		/// hands out.
		/// </summary>
		public static ActionBase GetInstance(Welvavex.Logic.Role.CoDef.ERoleAction actType, RoleComponentBase compBase, ActionCompleteDelegate cb, bool is_replay = false)
		{
			ActionBase action = null;
			switch(actType)
			{
			// Every case uses the parameterless constructor and no parameter object is passed
			// here, so actions that override SetParameter must have it called separately before
			// their Update reads it.
			case Welvavex.Logic.Role.CoDef.ERoleAction.eAttack:
				action = new ActionAttack();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eAttackWithSkill:
				action = new ActionAttackWithSkill();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eEnter:
				action = new ActionEnter();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFixedPos:
				action = new ActionFlagMoveFixedPos();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagFixedPosSelf:
				action = new ActionFlagFixedPosSelf();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eHeal:
				action = new ActionHeal();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eIdle:
				action = new ActionIdle();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eMove:
				action = new ActionMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eAroundTraceMove:
				action = new ActionAroundTraceMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagMove:
				action = new ActionFlagMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagAttack:
				action = new ActionFlagAttack();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagDefense:
				action = new ActionFlagDefense();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eUnite:
				action = new ActionUnite();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eDead:
				action = new ActionDead();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eVictory:
				action = new ActionVictory();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eDefense:
				action = new ActionDefense();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eVolunteerDefense:
				action = new ActionVolunteerDefense();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eCheckTargetTeamDown:
				action = new ActionCheckTargetTeamDown();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eJumpLabel:
				action = new ActionJumpLabel();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eWaitTeamUnite:
				action = new ActionWaitTeamUnite();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eWaitRandomTime:
				action = new ActionWaitRandomTime();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eSearchTarget:
				action = new ActionSearchTarget();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eTraceMove:
				// Enum and class names do not always match: eTraceMove builds ActionTraceMoveNew,
				// and eFlagMove2Barrage builds ActionFlagMoveToBarrage.
				action = new ActionTraceMoveNew();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eTeamMove:
				action = new ActionTeamMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagSearchAssist:
				action = new ActionFlagSearchAssist();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagAssistMove:
				action = new ActionFlagAssistMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagMoveOnlyPos:
				action = new ActionFlagMoveOnlyPos();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagMoveTurnAround:
				action = new ActionFlagMoveTurnAround();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagMove2Barrage:
				action = new ActionFlagMoveToBarrage();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagAttackBarrage:
				action = new ActionFlagAttackBarrage();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eAttackBarrageBegin:
				action = new ActionAttackBarrageBegin();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eAttackBarrageFire:
				action = new ActionAttackBarrageFire();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eExpandFormation:
				action = new ActionExpandFormation();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagSearchAssistTarget:
				action = new ActionFlagSearchAssistTarget();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eCheckTargetIsOk:
				action = new ActionCheckTargetIsOk();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagLookForward:
				action = new ActionFlagLookForward();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eBuildingSearch:
				action = new ActionBuildingSearch();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eLegionMove:
				action = new ActionLegionMove();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eCheckTargetLegionDown:
				action = new ActionCheckTargetLegionDown();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eFlagMoveAndSearch:
				action = new ActionFlagMoveAndSearch();
				break;
			case Welvavex.Logic.Role.CoDef.ERoleAction.eStop:
				action = new ActionStop();
				break;
			// The action stays null and the warning includes the enum value's name.
			default:
				Logger.LogWarning(actType + " failed in ActionBase:GetInstance!");
				break;
			}

			// Type and replay flag are set before SetCommonParameters, so both are in place when
			// the component is attached.
			if (null != action)
			{
				action.SetActionType(actType);
				action.SetReplay(is_replay);
			}

			// In replay, common parameters are set here even without a callback; when one is given
			// they are set a second time below before the callback is attached.
			if (is_replay)
			{
                action.SetCommonParameters(compBase);
            }
            else
            {
                Logger.Assert(null != cb, string.Empty);
            }

            // Outside replay with a null callback, the action is returned without common
            // parameters or a completion callback.
            if (null != action && null != cb)
            {
                action.SetCommonParameters(compBase);
                action.AttachActionCompleteCallBack(cb.Invoke);
            }
           return action;
		}
	}

}
