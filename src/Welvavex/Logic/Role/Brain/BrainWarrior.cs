/*
 * Soldier brain that only replaces the attack chain, dropping the base's opening surround move and
 * keeping the rest of its two-pass structure. Everything else, including command routing, is
 * inherited from BrainSoldierBase.
 */
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;



namespace Welvavex.Logic.Role.Brain
{
    public class BrainWarrior : BrainSoldierBase
    {
        public BrainWarrior()
        {

        }

        /// <summary>
        /// One search, chase, attack and down-check pass runs before label 0, then labels 0 and 1
        /// bracket a second identical pass. Every chase uses parameter 1, and nothing follows label
        /// 1, whereas the archer and sniper chains append eUnite.
        /// </summary>
        protected override void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

    }
}
