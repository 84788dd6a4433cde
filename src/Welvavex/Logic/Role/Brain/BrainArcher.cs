/*
 * Soldier brain that registers a killer callback at Init and swaps in its own attack and
 * fight-together chains, leaving command routing to BrainSoldierBase. Both chains put labels 0 and
 * 1 around a single pass of search, chase with parameter 3, attack and down check, with no
 * surround move in front.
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
    public class BrainArcher : BrainSoldierBase
    {
        public BrainArcher()
        {

        }

        public override void Init(Team aOurTeam)
        {
            base.Init(aOurTeam);
            // Subscribes IAmKiller to roleCommonCb's killer hook once base.Init has run.
            roleCommonCb.AttachOnIAmKillerCb(IAmKiller);
        }

        void IAmKiller()
        {
        }

        /// <summary>
        /// Differs from the base version in three ways: there is no eAroundTraceMove or unlabelled
        /// first pass, the chase uses parameter 3 instead of 1, and an eUnite step follows label 1.
        /// BrainSoldierBase.ExecCmd_Real sends the Attack command to BuildActionChainSoldierAttack,
        /// not here.
        /// </summary>
        protected override void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));

            needLoop = true;
        }

        /// <summary>
        /// BrainSoldierBase.FightTogether picks this chain when there is no live target and no
        /// enabled engage list. Unlike the base chain, it skips the opening search with parameter 3
        /// and the surround move, and starts directly at label 0.
        /// </summary>
        public override void BuildActionChainFightTogether(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }
    }
}
