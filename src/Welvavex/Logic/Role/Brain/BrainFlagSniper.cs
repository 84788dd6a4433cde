/*
 * Extends the flag brain for sniper squads. ExecCmd_Real handles three extra commands that build
 * assist, assist-attack and barrage chains. Every other command, known to BrainFlagBase or not, is
 * passed on to it.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using ZensaRix.Event;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainFlagSniper : BrainFlagBase
    {
        private static Dictionary<string, int> priority;

        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool r = true;
            switch (cmd)
            {
                // Tactic1 builds the looping assist chain.
                case "Tactic1": //协助
                    BuildActionChainAssist(out actionList, out needLoop);
                    break;
                case "AssistAttack":
                    // AssistAttack builds a looping chain that follows the legion while attacking.
                    BuildActionChainAssistAttack(out actionList, out needLoop);
                    break;
                case "Move2Barrage":
                    // Move2Barrage reads param, so it needs a non-null parameter. The target
                    // position is stored in roleCommonParam before the chain is built, as Move
                    // does in the base class.
                    roleCommonParam.targetPos = param.targetPos;
                    BuildActionChainMove2Barrage(out actionList, out needLoop);
                    break;
                default:
                    r = false;
                    break;
            }

            if (r)
            {
                if (actionList != null)
                {
                    // A sniper-specific command always replaces the running chain, since each of
                    // these builders returns a list.
                    actionChainMgr.StartActionChain(actionList, needLoop);
                }
            }
            else
            {
                base.ExecCmd_Real(cmd, param);
            }
        }

        // 移动
        protected virtual void BuildActionChainMove2Barrage(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Two steps run once: moving for the barrage, then the barrage attack.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove2Barrage, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttackBarrage, 0));
            needLoop = false;
        }

        // 移动
        protected virtual void BuildActionChainAssistAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Legion move, attack and defeat check repeat in a loop, with no search step.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));

            needLoop = true;
        }

        // 跟踪
        protected virtual void BuildActionChainAssist(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Searching for an assist target and moving with it repeat in a loop.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagSearchAssist, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAssistMove, 0));

            needLoop = true;
        }

        // 请求援助
        public override bool SearchAssistTeam()
        {
            // Returns false, the same as the base version.
            return false;
        }
    }
}
