using System.Collections.Generic;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Brain.State.Action;

namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// 行动链管理: runs a brain's actions one after another. The running action is updated every
    /// GetUpdateFreq() frames and reports its end through the completion callback; then the chain
    /// goes on:
    /// - eDone/eStop: the next action;
    /// - eBreak/eFail: the rest of the block is skipped, up to the next jump label;
    /// - a jump label is not run: eLabel marks a place, eBackward goes back to the label before
    ///   it, eForward on to the label after it;
    /// - past the end the chain starts again when it loops, else it ends.
    /// </summary>
    public class ActionChainMgr
    {
        private BrainBase brain;
        private List<ActionBase> actionList;
        private bool needLoop;
        private int curIndex = -1;
        private ActionBase curAction;
        private int frameCount;
        /// <summary>
        /// Guards against a chain of labels only, which would never run an action.
        /// </summary>
        private const int MaxJumpsPerStep = 64;

        public ActionChainMgr(BrainBase aBrain)
        {
            brain = aBrain;
        }

        public void Init()
        {
            actionList = null;
            curAction = null;
            curIndex = -1;
            needLoop = false;
            frameCount = 0;
        }

        /// <summary>
        /// Builds an action of the given type; param is the action's parameter as an int (search
        /// type, jump type, wait type...).
        /// </summary>
        public ActionBase BuildAction(ERoleAction type, int param)
        {
            ActionBase action = null;
            action = ActionFactory.GetInstance(type, brain, delegate() { OnActionComplete(action); });
            if (null != action)
            {
                ActionParameterBase actionParam = CreateParameter(action, param);
                if (null != actionParam)
                {
                    action.SetParameter(actionParam);
                }
            }
            return action;
        }

        public void StartActionChain(List<ActionBase> aActionList, bool aNeedLoop)
        {
            StopCurAction();
            actionList = aActionList;
            needLoop = aNeedLoop;
            curIndex = -1;
            GoTo(0);
        }

        public void Update()
        {
            if (null == curAction)
            {
                return;
            }
            frameCount++;
            if (frameCount < curAction.GetUpdateFreq())
            {
                return;
            }
            frameCount = 0;
            curAction.Update();
        }

        public void Reset()
        {
            StopCurAction();
            actionList = null;
            curIndex = -1;
        }

        public ERoleAction GetActionType()
        {
            if (null == curAction)
            {
                return ERoleAction.eNone;
            }
            return curAction.GetActionType();
        }

        private void OnActionComplete(ActionBase action)
        {
            // An action of a chain that has been replaced or reset may still report.
            if (null == action || action != curAction)
            {
                return;
            }
            EActionState endState = action.GetState();
            StopCurAction();
            if (EActionState.eBreak == endState || EActionState.eFail == endState)
            {
                int label = FindLabel(curIndex + 1, 1);
                if (label < 0)
                {
                    GoTo(actionList == null ? 0 : actionList.Count);
                }
                else
                {
                    GoTo(label);
                }
            }
            else
            {
                GoTo(curIndex + 1);
            }
        }

        /// <summary>
        /// Makes the action at index (or the first real action after the labels there) current.
        /// </summary>
        private void GoTo(int index)
        {
            for (int jumps = 0; jumps < MaxJumpsPerStep; jumps++)
            {
                if (null == actionList || 0 >= actionList.Count)
                {
                    curIndex = -1;
                    return;
                }
                if (index >= actionList.Count)
                {
                    if (!needLoop)
                    {
                        curIndex = -1;
                        actionList = null;
                        return;
                    }
                    index = 0;
                }
                ActionBase action = actionList[index];
                if (null == action)
                {
                    index++;
                    continue;
                }
                if (action.IsJumpLable())
                {
                    ActionJumpLabel jump = action as ActionJumpLabel;
                    ActionJumpLabelParam.EType jumpType = null == jump ? ActionJumpLabelParam.EType.eLabel : jump.GetJumpLableType();
                    int target = -1;
                    if (ActionJumpLabelParam.EType.eBackward == jumpType)
                    {
                        target = FindLabel(index - 1, -1);
                    }
                    else if (ActionJumpLabelParam.EType.eForward == jumpType)
                    {
                        target = FindLabel(index + 1, 1);
                    }
                    index = target < 0 ? index + 1 : target + 1;
                    continue;
                }
                curIndex = index;
                curAction = action;
                frameCount = 0;
                curAction.OnEnable(true);
                return;
            }
            curIndex = -1;
        }

        /// <summary>
        /// Index of the nearest eLabel jump from start in the given direction, or -1.
        /// </summary>
        private int FindLabel(int start, int step)
        {
            if (null == actionList)
            {
                return -1;
            }
            for (int i = start; i >= 0 && i < actionList.Count; i += step)
            {
                ActionJumpLabel jump = actionList[i] as ActionJumpLabel;
                if (null != jump && ActionJumpLabelParam.EType.eLabel == jump.GetJumpLableType())
                {
                    return i;
                }
            }
            return -1;
        }

        private void StopCurAction()
        {
            if (null != curAction)
            {
                ActionBase action = curAction;
                curAction = null;
                action.OnEnable(false);
            }
        }

        private static ActionParameterBase CreateParameter(ActionBase action, int param)
        {
            if (action is ActionAttack)
                return new ActionAttackParam() { attackType = (ActionAttackParam.EType)param };
            if (action is ActionBuildingSearch)
                return new ActionBuildingSearchParam() { searchType = (ActionBuildingSearchParam.EType)param };
            if (action is ActionCheckTargetTeamDown || action is ActionCheckTargetLegionDown)
                return new ActionCheckFlagDownParam() { needWait = (ActionCheckFlagDownParam.EType)param };
            if (action is ActionFlagMove || action is ActionFlagMoveAndSearch || action is ActionLegionMove)
                return new ActionFlagMoveParam() { moveType = (ActionFlagMoveParam.EType)param };
            if (action is ActionFlagMoveOnlyPos)
                return new ActionFlagMoveOnlyPosParam() { posMoveType = (ActionFlagMoveOnlyPosParam.EType)param };
            if (action is ActionJumpLabel)
                return new ActionJumpLabelParam() { jumpType = (ActionJumpLabelParam.EType)param };
            if (action is ActionMove)
                return new ActionMoveParam() { type = (ActionMoveParam.EType)param };
            if (action is ActionSearchTarget)
                return new ActionSearchTargetParam() { searchType = (ActionSearchTargetParam.EType)param };
            if (action is ActionTraceMove || action is ActionTraceMoveNew)
                return new ActionTraceMoveParam() { traceAttackType = (ActionTraceMoveParam.EType)param };
            if (action is ActionWaitTeamUnite)
                return new ActionWaitParam() { waitType = (ActionWaitParam.EType)param };
            if (action is ActionFlagAttack || action is ActionFlagDefense || action is ActionFlagMoveFixedPos
                || action is ActionFlagMoveTurnAround || action is ActionIdle || action is ActionUnite)
                return new ActionFlagTypeParam() { flagType = (ActionFlagTypeParam.EType)param };
            return null;
        }
    }
}
