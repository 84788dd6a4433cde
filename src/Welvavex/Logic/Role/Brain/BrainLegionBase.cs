/*
 * Chooses targets and action chains for a legion's flag actor. ExecCmd_Real maps command strings
 * to action lists built with actionChainMgr.BuildAction and hands them to
 * actionChainMgr.StartActionChain. The general combat commands go through Start and
 * UpdateActionState, which pick a defense, stand-by or offense chain from the flag's ActionState;
 * unknown commands fall through to the base brain. Target searches draw on targetLegionList, the
 * hate list, attackList, per-legion engage lists and building teams, and settle their choice
 * through SetTargetLegion. That method is the shared state point: it stores targetLegion, points
 * roleCommonObj.targetFlag at the chosen legion's centre flag and passes the target to each living
 * team of our legion.
 */
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// Brain for a whole legion rather than a single team; IsFlag reports eLegion, and most target
    /// work here is done per legion and then pushed down to the teams.
    /// </summary>
    public class BrainLegionBase : BrainBase
    {
        static private Dictionary<string, int> afk;

        // 目标组到敌方的方向
        private Vector3 lastTargetPosFromRole = Vector3.up;

        /// <summary>
        /// End points of the blue debug line drawn by OnDrawGizmos; both start at the origin.
        /// </summary>
        private Vector3 gizmos_1 = Vector3.zero;
        private Vector3 gizmos_2 = Vector3.zero;

        /// <summary>
        /// Ordered attack list whose front is the top target. SetTargetToTop and NewTarget insert
        /// or move entries so no legion appears twice, and ClearCurAttackList empties it whenever a
        /// defense or stand-by chain is built.
        /// </summary>
        private LinkedList<Welvavex.Logic.BattleTeam.Legion> attackList = new LinkedList<Welvavex.Logic.BattleTeam.Legion>();

        public BrainLegionBase()
        {
        }

        /// <summary>
        /// Turns a command string into an action chain. isAct stays true for every named case,
        /// including FightTogether, OnAttack and OnlyIdle, which build no list, so those never
        /// reach the base handler. A chain is started only when actionList is non-null, so a case
        /// that leaves it null keeps whatever chain is already running.
        /// </summary>
        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            bool isAct = true;

            switch (cmd)
            {
                case "BackToAttack":
                case "Fight":
                case "AvengeOver":
                case "BackToDefense":
                case "Defense":
                case "Raid":
                    {
                        // All six commands share one path: Start rebuilds the chain from the
                        // flag's current ActionState, so for example Raid and Defense produce the
                        // same chain while the state is the same.
                        Start(out actionList, out needLoop);
                    }
                    break;

                case "FixedPos":
                    {
                        BuildActionChainFixedPos(out actionList, out needLoop);
                    }
                    break;

                case "NewTarget":
                    {
                        BuildActionChainAttack(out actionList, out needLoop);
                    }
                    break;
                case "Victory":
                    {
                        BuildActionChainVictory(out actionList, out needLoop);
                    }
                    break;

                case "Move":
                    {
                        // Copies the destination into roleCommonParam before building, because the
                        // move chain is built without any position argument.
                        roleCommonParam.targetPos = param.targetPos;
                        BuildActionChainMove(out actionList, out needLoop);
                    }
                    break;

                case "FixedPosSelf":
                    {
                        BuildActionChainFixedPosSelf(out actionList, out needLoop);
                    }
                    break;

                case "FightTogether":
                    {
                    }
                    break;

                case "OnAttack":
                    {
                        // OnAttack only updates the hate list; actionList stays null, so the
                        // running chain is not replaced.
                        SortHate(param);
                    }
                    break;

                case "DefenseImmediately":
                    {
                        BuildActionChainDefenseImme(out actionList, out needLoop);
                    }
                    break;

                case "ReinForce":
                    {
                        BuildActionChainReinforce(out actionList, out needLoop);
                    }
                    break;

                case "OnlyIdle":
                    {
                        // Clears the running chain and starts no new one, leaving the flag without
                        // a chain.
                        actionChainMgr.Reset();
                    }
                    break;


                case "ReSetTarget":
                    {
                        BuildActionChainLegionMoveToStart(out actionList, out needLoop);
                    }
                    break;
                default:
                    {
                        // Only unknown commands reach this branch, which hands them to the base
                        // brain below.
                        isAct = false;
                        break;
                    }
            }

            if (isAct)
            {
                if (actionList != null)
                {
                    actionChainMgr.StartActionChain(actionList, needLoop);
                }
            }
            else
            {
                base.ExecCmd_Real(cmd, param);
            }
        }

        public override EFlagType IsFlag()
        {
            return EFlagType.eLegion;
        }
        /// <summary>
        /// Fans one command out to the centre flag of each living team in this legion; null or dead
        /// teams are skipped and needActorIsAlive is passed through unchanged.
        /// </summary>
        public virtual void DispatchCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = false)
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            foreach (Team team in ourLegion.Teams)
            {
                if (team != null && team.IsAlive())
                {
                    team.GetCenterFlag().ExeCmd(cmd, param, needActorIsAlive);
                }
            }
        }

        /// <summary>
        /// A single victory action with no loop, so the chain ends once the performance does.
        /// </summary>
        public virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            /**
            * index 
            * 0 -> 胜利表演
            **/


            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVictory, 0));
            needLoop = false;
        }
        /// <summary>
        /// Search, move, attack, check that the target legion is down, then idle; needLoop is true,
        /// so the list is started as a looping chain.
        /// </summary>
        public virtual void BuildActionChainLegionTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            /**
            * index 
            * 0 -> 搜索在追踪范围内的目标组
            * 1 -> 移动到目标组
            * 2 -> 攻击目标
            * 3 -> 检查是否敌方已经全被消灭 
            **/

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget,           1));     // 搜索追踪范围内的目标组
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,               4));     // 移动
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,             1));     // Attack     --> Next 0
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,  1));     // 判断是否死亡   --> Next 1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle,                   1));     // idle
            needLoop = true;
        }
        /// <summary>
        /// Built for the ReSetTarget command. There is no search step, so it works on whatever
        /// target is already set, and it finishes by waiting for the teams to unite without
        /// looping.
        /// </summary>
        public virtual void BuildActionChainLegionMoveToStart(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 1));                     // Attack     --> Next 0
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown, 1));          // 判断是否死亡   --> Next 1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 2));
            needLoop = false;
        }
        /// <summary>
        /// INDEX
        /// 0 -> 移动到目标位置
        /// </summary>
        /// <param name="actionList"></param>
        /// <param name="needLoop"></param>
        protected override void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveOnlyPos, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveTurnAround, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagLookForward, 1));
            needLoop = false;
        }
        /// <summary>
        /// 0   --> fixedPos
        /// </summary>
        /// <param name="actionList"></param>
        /// <param name="needLoop"></param>
        protected virtual void BuildActionChainFixedPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            /**
            * 0   --> fixedPos
            **/
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFixedPos, 1));
            needLoop = false;
        }

        /// <summary>
        /// A single eFlagFixedPosSelf action; not looped.
        /// </summary>
        protected virtual void BuildActionChainFixedPosSelf(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            /**
            * 0   --> fixedPosSelf
            **/
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagFixedPosSelf, 1));
            needLoop = false;
        }

        /// <summary>
        /// Waits for the teams to unite before searching, then moves, attacks and checks that the
        /// target team, not the whole legion, is down, followed by a final move; looped.
        /// </summary>
        protected virtual void BuildActionChainReinforce(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 4));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 1));
            needLoop = true;
        }
        /// <summary>
        /// Search, move, attack, move again and the legion-down check, placed between two
        /// eJumpLabel actions; looped.
        /// </summary>
        protected virtual void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                         0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                      1));     // 搜索追踪范围内的目标组
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                          4));     // 移动到攻击范围内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                        1));     // Attack     --> Next 0
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                          4));     // 移动到攻击范围内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                             1));     // 判断是否死亡   --> Next 1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                         1));
            needLoop = true;
        }

        /// <summary>
        /// Same shape as the trace chain but with a single move before the attack and a different
        /// search argument; looped.
        /// </summary>
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                         0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                      7));      // 搜索追踪范围内的目标组
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                          4));      // 移动到攻击范围内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                        1));      // Attack     --> Next 0
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                             1));      // 判断是否死亡   --> Next 1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                         1));
            needLoop = true;
        }
        /// <summary>
        /// 防守动作链
        /// </summary>
        /// <returns></returns>
        protected virtual List<ActionBase> GetDefenseActionChain()
        {
            return new List<ActionBase>
                {
                    actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                          8),      // 搜索追踪范围内的目标组
                    actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                              4),      // 移动到攻击范围内
                    actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                            1),      // Attack     --> Next 0
                    actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                 1),      // 判断是否死亡   --> Next 1
                    actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                             0),
                    
                    actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                          1),      // 搜索追踪范围内的目标组
                    actionChainMgr.BuildAction(ERoleAction.eFlagMoveAndSearch,                                     4),      // 移动到攻击范围内
                    actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                            1),      // Attack     --> Next 0
                    actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                 1),      // 判断是否死亡   --> Next 1
                    actionChainMgr.BuildAction(ERoleAction.eJumpLabel,                                             1),
                };
        }
        /// <summary>
        ///  待机
        /// </summary>
        /// <returns></returns>
        public virtual List<ActionBase> GetStandByActionChain()
        {
            List<ActionBase> actionChain = new List<ActionBase>();

            Logger.LogMsg(" -- - -- GetStandByActionChain!");
            actionChain.Add(actionChainMgr.BuildAction(ERoleAction.eIdle,                                                  1));       //  idle
            actionChain.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                          1));      // 搜索追踪范围内的目标组
            actionChain.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveAndSearch,                                     4));      // 移动到攻击范围内
            actionChain.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                            1));      // Attack     --> Next 0
            actionChain.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                 1));      // 判断是否死亡   --> Next 1
            return actionChain;
        }

        /// <summary>
        /// 进攻动作链
        /// </summary>
        /// <returns></returns>
        protected virtual List<ActionBase> GetOffenseActionChain()
        {
            return new List<ActionBase>
                {
                    actionChainMgr.BuildAction(ERoleAction.eSearchTarget,                                          1),      // 搜索追踪范围内的目标组
                    actionChainMgr.BuildAction(ERoleAction.eFlagMoveAndSearch,                                     4),      // 移动到攻击范围内
                    actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                            1),      // Attack     --> Next 0
                    actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                 1),      // 判断是否死亡   --> Next 1
                    actionChainMgr.BuildAction(ERoleAction.eIdle,                                                 1),
                };
        }

        /// <summary>
        /// Has no search step, so it relies on a target chosen beforehand; it ends by waiting for
        /// the teams to unite.
        /// </summary>
        protected virtual List<ActionBase> GetRaidActionChain()
        {
            return new List<ActionBase>
                {
                    actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                              4),      // 移动到攻击范围内
                    actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                            1),      // Attack     --> Next 0
                    actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                 2),      // 判断是否死亡   --> Next 1
                    actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite,                                         3),
                };
        }
        /// <summary>
        /// Starts with eFlagDefense, checks the target team rather than the legion, and ends by
        /// waiting for the teams to unite; not looped.
        /// </summary>
        protected virtual void BuildActionChainDefenseImme(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagDefense,                                            0));     // 移动到target的防御区域内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                               4));     // 移动到攻击范围内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                             1));     // Attack
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown,                                    1));     // 判断是否死亡
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite,                                          1));
            needLoop = false;
        }
        /// <summary>
        /// 目标重制
        /// </summary>
        /// <param name="actionList"></param>
        /// <param name="needLoop"></param>
        protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove,                                               4));     // 移动到攻击范围内
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack,                                             1));     // Attack
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetLegionDown,                                  2));     // 判断是否死亡
            needLoop = false;
        }

        /// <summary>
        /// Legion brains pick no single team here; targetFlag is null on return.
        /// </summary>
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }
        /// <summary>
        /// Picks a target legion and returns its centre flag. In raid state a building is tried
        /// first. Otherwise the priority search runs, and only when it finds nothing does a plain
        /// nearest scan run from the actor's own position. targetFlag stays null when no candidate
        /// is found or when roleCommonParam or its property is missing.
        /// </summary>
        public override void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            SetTargetLegion(null);
            targetFlag = null; 
            if (OurLegion.LegionFightState == EFightState.eRaid &&  RequireTargetBuilding(out targetFlag))
            {
                return;
            }
            else if (!RequireTargetLegionByColor(out targetFlag))
            {
                //find Nearst
                float nearst = 9999f;
                Vector3 cPos = roleCommonObj.thisActor.GetPosition();
                SetTargetLegion(null);
                Legion getNearstLegion = null;
                Legion targetByType = null;

                foreach (Legion le in targetLegionList)
                {
                    if (le == null || le.UseEnable() == false)
                    {
                        continue;
                    }
                    // Buildings are set aside rather than measured; when several are enabled, the
                    // last one in the list is the one kept.
                    if (le.teamType == ETeamType.eBuilding) 
                    {
                        targetByType = le;
                        continue;
                    }
                    Vector3 le_pos = le.GetPosition();
                    float distance = Vector3.Distance(cPos, le_pos);

                    if (distance < nearst)
                    {
                        nearst = distance;
                        getNearstLegion = le;
                    }
                }
                // A building is used only when no enabled non-building legion was found.
                if (getNearstLegion == null && targetByType != null)
                {
                    getNearstLegion = targetByType;
                }
                if (getNearstLegion == null || roleCommonParam == null || roleCommonParam.property == null || getNearstLegion.GetCenterFlag() == null || !getNearstLegion.UseEnable())
                {
                    return;
                }
                SetTargetLegion(getNearstLegion);
                targetFlag = getNearstLegion.GetCenterFlag();
            }
        }

        /// <summary>
        /// Chooses among enabled non-building legions, measured from our legion's position. A
        /// legion whose engage list exists and is empty counts as unengaged and can enter the
        /// priority ranking and the nearest-unengaged rule. Precedence is: lowest priority key,
        /// then nearest unengaged, then nearest enabled, then a building. On a non-building choice
        /// this actor joins that legion's engage list, so later calls treat it as engaged.
        /// </summary>
        protected virtual bool RequireTargetLegionByColor(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            float nearst = 9999f;
            float nearst_inRadius = 9999f;
            Vector3 cPos = ourLegion.GetPosition();
            SortedList sortLss = new SortedList();
            Legion getNearstLegion = null;
            Legion getNearstLegion_inRadius = null;
            Legion targetByType = null;
            SetTargetLegion(null);
                
            foreach (Legion le in targetLegionList)
            {
                if (le == null || le.UseEnable() == false)
                {
                    continue;
                }
                if (le.teamType == ETeamType.eBuilding)
                {
                    targetByType = le;
                    continue;
                }
                Vector3 le_pos = le.GetPosition();
                float distance = Vector3.Distance(cPos, le_pos);

                if (distance < nearst)
                {
                    nearst = distance;
                    getNearstLegion = le;
                }

                // Fixed ranking radius: an unengaged legion beyond 999 units can still be chosen
                // through the nearest rules below.
                float searchScopeAttach = 999;
                /**
                 * 1. 查看攻击范围
                 * 2. 计算找到的敌方的最高优先级
                 * **/
                if (le.GetCenterFlag().GetEngageList() != null && 0 >= le.GetCenterFlag().GetEngageList().Count)
                {
                    // Ranking is skipped when our own soldierCarceer is 0, so such a brain falls
                    // through to the nearest-unengaged rule.
                    if (distance <= searchScopeAttach && roleCommonParam.soldierCarceer != 0)
                    {
                        ESoldierCarceer _j     =   le.GetSoldierCarceer();
                        // A career of 0 gets key -1, which sorts ahead of any non-negative
                        // priority; only the first such legion is kept.
                        if (0==_j)
                        {
                            if (!sortLss.ContainsKey(-1))
                            {
                                sortLss.Add(-1,le);
                            }
                        }
                        else
                        {
                            // Key comes from CAttackPriority.priority indexed by our career and
                            // theirs. When two legions share a key, the one met first in
                            // targetLegionList stays. Example: unengaged A at 30 units with key 2
                            // and B at 10 units with key 5 gives A, despite the distance.
                            int k = CAttackPriority.priority[roleCommonParam.soldierCarceer][_j];
                            if (!sortLss.ContainsKey(k))
                            {
                                sortLss.Add(k, le);
                            }
                        }
                    }
                    if (distance < nearst_inRadius)
                    {
                        nearst_inRadius = distance;
                        getNearstLegion_inRadius = le;
                    }
                }
            }
            // SortedList orders by key ascending, so index 0 holds the lowest priority key.
            if (sortLss!=null && 0<sortLss.Count)
            {
                SetTargetLegion((Legion)sortLss.GetByIndex(0));
                

            }else if (getNearstLegion_inRadius!=null)
            {
                SetTargetLegion(getNearstLegion_inRadius);
            }
            else if (getNearstLegion != null)
            {

                SetTargetLegion(getNearstLegion);
            }
            // targetLegion was written by SetTargetLegion above; it is still null only when no
            // enabled non-building legion was found.
            if(targetLegion==null)
            {
                if (targetByType!=null)
                {
                    // The building fallback returns without adding this actor to the building's
                    // engage list.
                    targetLegion = targetByType;
                    SetTargetLegion(targetLegion);
                    aTargetFlag = targetLegion.GetCenterFlag();
                    return true;
                }
                return false;
            }
            // Applies the target again before registering this actor as engaged, so later priority
            // searches drop this legion from their unengaged candidates.
            SetTargetLegion(targetLegion);
            targetLegion.GetCenterFlag().AddEngageList(roleCommonObj.thisActor);

            aTargetFlag = targetLegion.GetCenterFlag();
            return true;
        }

        /// <summary>
        /// 该函数让其他人搜索的时候也找这个目标组
        /// </summary>
        /// <param name="aTargetFlag"></param>
        public virtual void RequireTargetLegionWithoutAddEngage(out ITargetFlag aTargetFlag)
        {
            // Nearest enabled legion from the actor's position, buildings included, without
            // touching any engage list. The stored target is cleared and the found legion is
            // returned only as a flag; SetTargetLegion is not called with it, so a caller that
            // wants it stored must set it.
            float nearst = 9999f;
            Vector3 cPos = roleCommonObj.thisActor.GetPosition();
            SetTargetLegion(null);
            aTargetFlag = null;
            foreach (Legion le in targetLegionList)
            {
                if (le == null || le.UseEnable() == false)
                {
                    continue;
                }
                Vector3 le_pos = le.GetPosition();
                float distance = Vector3.Distance(cPos, le_pos);

                if (distance < nearst)
                {
                    nearst = distance;
                    aTargetFlag = le.GetCenterFlag();
                }
            }
        }

        /// <summary>
        /// 为了找防守中的最近的方
        /// </summary>
        /// <param name="targetFlag"></param>
        public override void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            // Looks at the single nearest living legion, measured edge to edge, and takes it only
            // when it is enabled and within reach; otherwise targetFlag stays null and the stored
            // target stays cleared.
            float nearst = 9999f;
            Vector3 cPos = roleCommonObj.thisActor.GetPosition();
            float radius = roleCommonParam.radius;
            Legion findOneTarget = null;
            SetTargetLegion(null);
            targetFlag = null;
            if (hateList != null && hateList.Count > 0)
            {
                Legion target = hateList.GetMaxData() as Legion;
            }
            foreach (Legion le in targetLegionList)
            {
                if (le.IsAlive() == false)
                {
                    continue;
                }
                Vector3 le_pos = le.GetPosition();
                float des_radius = le.GetCenterFlag().GetRadius();

                // Edge distance is the centre distance minus the enemy flag radius and our radius.
                // Example: centres 20 apart with radii 3 and 2 gives 15.
                float distance = Vector3.Distance(cPos, le_pos) - des_radius - radius;
                if (distance < nearst)
                {
                    nearst = distance;
                    findOneTarget = le;
                }
            }
            {
                if (findOneTarget != null && findOneTarget.UseEnable())
                {
                    // Reach threshold is our radius plus max_attack_scope plus the enemy radius.
                    // Continuing the example with max_attack_scope 6 gives 2 + 6 + 3 = 11; since
                    // 15 is not below 11, no target is set.
                    float totalRadius = roleCommonParam.radius + roleCommonParam.property.max_attack_scope + findOneTarget.GetCenterFlag().GetRadius();
                    if (nearst < totalRadius)
                    {
                        SetTargetLegion(findOneTarget);
                        targetFlag = targetLegion.GetCenterFlag();
                        return;
                    }
                }
            }
            if (targetFlag != null)
            {
                return;
            }
        }
        /// <summary>
        /// Accepts any legion; both parameters are ignored.
        /// </summary>
        protected virtual bool IsEnableToAttack(Legion le, bool isInAttackScope = true)
        {
            return true;
        }
        /// <summary>
        /// Keeps an existing building target without clearing it. Otherwise it clears the stored
        /// target and scans for living buildings, returning the flag of the last one found; the
        /// building is not stored as the target. A legion that is itself a building gets false.
        /// </summary>
        public virtual bool RequireTargetBuilding(out ITargetFlag aTargetLegionFlag)
        {
            if (TargetLegion != null && TargetLegion.teamType == ETeamType.eBuilding)
            {
                aTargetLegionFlag = TargetLegion.GetCenterFlag();
                return true;
            }
            bool isFindBuilding = false;
            SetTargetLegion(null);
            aTargetLegionFlag = null;

            if (OurLegion.teamType == ETeamType.eBuilding) 
            {
                return isFindBuilding;
            }
            if (TargetLegionlist != null && roleCommonObj != null)
            {
                foreach (Legion le in TargetLegionlist)
                {
                    if (le.teamType == ETeamType.eBuilding && le.IsAlive())
                    {
                        aTargetLegionFlag = le.GetCenterFlag();
                        isFindBuilding = true;
                    }
                }
            }
            return isFindBuilding;
        }

        /// <summary>
        /// Unlike RequireTargetBuilding, it returns the first living building and leaves the stored
        /// target untouched; GetNearstLegionList uses it in raid state.
        /// </summary>
        public virtual Legion RequireTragetBuildingLegion()
        {
            if (TargetLegion != null && TargetLegion.IsAlive() && TargetLegion.teamType==ETeamType.eBuilding )
            {
                return TargetLegion;
            }
            Legion targetLegion = null;
            
            if (OurLegion.teamType == ETeamType.eBuilding)
            {
                return targetLegion;
            }
            if (TargetLegionlist!=null && roleCommonObj != null)
            {
                foreach (Legion le in TargetLegionlist)
                {
                    if (le.teamType == ETeamType.eBuilding && le.IsAlive())
                    {
                        targetLegion = le;
                        break;
                    }
                }
            }
            return targetLegion;

        }

        /// <summary>
        /// The new value is stored even when null or disabled, but only an enabled target updates
        /// targetFlag, TargetBasePos and each living team's target; otherwise targetFlag is cleared
        /// and the teams keep what they had. Many searches call this with null first, so a failed
        /// search leaves no stale target.
        /// </summary>
        public override void SetTargetLegion(Legion newTargetLegion)
        {
            targetLegion = newTargetLegion;
            if (targetLegion != null && targetLegion.UseEnable())
            {
                // 1 统一一个团的目的地
                roleCommonObj.targetFlag = targetLegion.GetCenterFlag();
                TargetBasePos = roleCommonObj.targetFlag.GetPosition();
                // 2 统一团的警戒范围,实现插组
                Team[] teams = OurLegion.Teams;
                if (teams != null)
                {
                    foreach (Team team in teams)
                    {
                        if (team != null && team.IsAlive())
                        {
                            team.SetTargetLegion(targetLegion);
                        }
                    }
                }
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }
        }

        /// <summary>
        /// After the base handling, moves the current enabled target to the front of attackList,
        /// inserting it when absent.
        /// </summary>
        public override void SetTargetToTop()
        {
            base.SetTargetToTop();
            if (TargetLegion == null || !TargetLegion.UseEnable())
            {
                return;
            }
            else
            {
                if (!attackList.Contains(TargetLegion))
                {
                    attackList.AddFirst(TargetLegion);
                }
                else
                {
                    attackList.Remove(TargetLegion);
                    attackList.AddFirst(TargetLegion);
                }
            }
        }

        public override void MoveAwayOthers()
        {
        }

        /// <summary>
        /// The check is on ourTeam, but the facing goes to every living team listed in
        /// OurLegion.Teams.
        /// </summary>
        public void LookForward(Vector3 v3)
        {
            if (ourTeam != null)
            {
                Team[] teams = OurLegion.Teams;
                foreach (Team t in teams)
                {
                    if (t != null && t.IsAlive())
                    {
                        t.LookForward(v3);
                    }
                }
            }
        }

        /// <summary>
        /// Heals each team not already at full HP by cureX as a user-skill heal; a null legion,
        /// team array or team is skipped.
        /// </summary>
        public virtual void CureLegion(float cureX)
        {
            if (ourLegion == null)
            {
                return;
            }

            if (ourLegion.Teams == null)
            {
                return;
            }

            foreach (Team team in ourLegion.Teams)
            {
                if (team == null || team.IsHPFull())
                {
                    continue;
                }
                team.OnHeal(cureX, EAttackType.eUserSkill);
            }
        }

        /// <summary>
        /// Checks other living friendly teams against a move to targetPos and returns a detour
        /// point. The first team that matches decides. It returns eIn when targetPos lies inside
        /// that team's radius, and eThrough when our actor already overlaps the team, meaning the
        /// centre distance is within the combined radii. It returns eNone with outPos at zero when
        /// no team matches.
        /// </summary>
        public virtual ETargetAndTeam SearchIsTeamOnTheWay(out Vector3 outPos, Vector3 targetPos, Actor thisActor)
        {
            outPos = Vector3.zero;
            // Quaternion (0, 0.707, 0, 0.707) is close to a 90-degree turn around the Y axis,
            // giving a direction sideways to the travel direction.
            Quaternion rot = new Quaternion(0, 0.707f, 0, 0.707f);
            foreach (Team team in ourTeamList)
            {
                if (team != null && team.IsAlive() && team != ourTeam)
                {
                    Vector3 centerPos = team.GetCenterFlag().GetPosition();
                    float teamRadius = team.GetCenterFlag().GetRadius();
                    float totalRadius = teamRadius + thisActor.GetRadius();

                    // 目标位置目标组直接忽略了
                    if (Vector3.Distance(centerPos, targetPos) <= teamRadius)
                    {
                        Vector3 dir = thisActor.GetPosition() - centerPos;
                        // Pushes the point straight away from the team, past the actor. Example:
                        // team radius 4 and actor radius 1 give totalRadius 5, so outPos lies 7.5
                        // units beyond the actor.
                        outPos = dir.normalized * totalRadius * 1.5f + thisActor.GetPosition();
                        return ETargetAndTeam.eIn;
                    }
                    else
                    {
                        Vector3 startPos = thisActor.GetPosition();
                        float len = Vector3.Distance(centerPos, startPos);
                        if (totalRadius >= len)
                        {
                            Vector3 targetDir = (targetPos - thisActor.GetPosition()).normalized;
                            targetDir = rot * targetDir;
                            Vector3 foundDir = (centerPos - thisActor.GetPosition()).normalized;
                            float angle = Vector3.Dot(targetDir, foundDir);
                            // A positive dot product means the sideways direction points toward
                            // the team centre, so it is flipped. outPos is then placed 1.5 times
                            // the combined radius from the team centre along that sideways
                            // direction.
                            if (angle > 0)
                            {
                                targetDir = -targetDir;
                            }
                            outPos = targetDir * totalRadius * 1.5f + centerPos;
                            return ETargetAndTeam.eThrough;
                        }
                    }
                }
            }
            return ETargetAndTeam.eNone;
        }

        /// <summary>
        /// Legion brains pick no hate team; aTargetTeam is null and the result is false.
        /// </summary>
        public virtual bool RequireHateTargetTeam(out Team aTargetTeam)
        {
            aTargetTeam = null;
            return false;
        }

        /// <summary>
        /// Updates hate for the attacking legion in param. Nothing changes in raid state, or in
        /// defense while BackToDefensePos reports the actor away from its defence position. A new
        /// attacker enters with its career's initial priority. A known one gets that priority when
        /// it is higher than its stored value; otherwise UpdateValue is called with 1.
        /// </summary>
        protected override void SortHate(BrainCmdParameter param)
        {
            Vector3 outPos = Vector3.zero;
            if (ourLegion.LegionFightState == EFightState.eRaid || ( ourLegion.LegionFightState == EFightState.eDefense && BackToDefensePos(ref outPos)))// 防守 
            {
                return;
            }
            if (param == null || param.TargetLegion == null)
            {
                return;
            }
            // value change 加上固定priority
            if (hateList != null && param.TargetLegion != null)
            {
                float priority = Property.GetInitPriority(param.TargetLegion.GetSoldierCarceer());
                float value = 1;
                if (hateList.ContainsKey(param.TargetLegion))
                {
                    if (priority > hateList[param.TargetLegion])
                    {
                        value = priority;
                    }
                }
                else
                {
                    value = priority;
                }
                hateList.UpdateValue(param.TargetLegion, value);
            }
        }

        /// <summary>
        /// Returns -1 when there are no building teams, when our team is one of them, or when the
        /// legion is at full HP. Otherwise it sums the HP recovery of each building whose zone
        /// holds the legion position and whose function is eAll or eCure. Example: two cure
        /// buildings covering us with 5 and 3 give 8; 0 means none covers us.
        /// </summary>
        public virtual float IsAtHome()
        {
            float addHp = -1;

            if (BuildingTeamList == null || 0 >= BuildingTeamList.Count || BuildingTeamList.Contains(ourTeam) || OurLegion.IsFullHp())
            {
                return -1;
            }
            addHp = 0;
            foreach (Team team in BuildingTeamList)
            {
                if (team == null || !team.IsInMyZone(OurLegion.GetPosition()))
                {
                    continue;
                }
                if (team.GetBuildingFunction() == EBuildingFunction.eAll || team.GetBuildingFunction() == EBuildingFunction.eCure)
                {
                    addHp += team.GetCenterFlag().GetProperty().GetBuildingHpRecover();
                }
            }
            return addHp;
        }

        /// <summary>
        /// Birth position with the actor's current y kept; Vector3.up is returned when
        /// roleCommonObj or its actor is missing.
        /// </summary>
        public Vector3 BackToBrithPos()
        {
            if (roleCommonObj != null && roleCommonObj.thisActor != null)
            {
                Vector3 birthPos = roleCommonObj.thisActor.GetBirthPosition();
                birthPos.y = roleCommonObj.thisActor.GetPosition().y;
                return birthPos;
            }
            return Vector3.up;
        }

        /// <summary>
        /// Drops the running chain through actionChainMgr.Reset.
        /// </summary>
        protected override void BreakCurActionChain()
        {
            actionChainMgr.Reset();
        }

        /// <summary>
        /// Toggles collision detection on our own team's centre flag only.
        /// </summary>
        public void EnableTeamCollisionDetection(bool b)
        {
            ourTeam.GetCenterFlag().EnableCollisionDetection(b);
        }

        // 获取目标组相对目标相对的目标点
        public Vector3 GetTargetPosFromRole()
        {
            // Needs roleCommonObj.targetFlag to be set. Averages each living member's offset from
            // the target flag, then adds the centre back, giving the members' mean position. The
            // cached point is replaced on first use, while it still holds Vector3.up, or when it
            // lies farther than roleCommonParam.radius from the new averaged offset; otherwise the
            // previous point is returned.
            if (ourTeam != null && ourTeam.GetMemberList() != null)
            {
                Vector3 centerPos = roleCommonObj.targetFlag.GetPosition();

                #region 为了让这个点来面对目标组  是计算总和的团员位置再求平均数

                int countTeamMember = 0;
                Vector3 targetPosFromRole = Vector3.zero;
                foreach (Actor a in ourTeam.GetMemberList())
                {
                    if (a != null && a.IsAlive())
                    {
                        targetPosFromRole += a.GetPosition() - centerPos;
                        countTeamMember += 1;
                    }
                }
                // Example: living members at offsets (2,0,0) and (4,0,0) average to (3,0,0); with
                // the centre at (10,0,0) the point becomes (13,0,0).
                targetPosFromRole *= 1 / (float)countTeamMember; // 平均求得该向量

                if (Vector3.up == lastTargetPosFromRole)
                {
                    lastTargetPosFromRole = targetPosFromRole + centerPos;
                }
                else if (Vector3.Distance(lastTargetPosFromRole, targetPosFromRole) > roleCommonParam.radius)
                {
                    lastTargetPosFromRole = targetPosFromRole + centerPos;
                }

                return lastTargetPosFromRole;
                #endregion
            }
            return Vector3.zero;
        }

        // flag是否能跟目标一起移动
        public override bool EnablePlayTogether(ITargetFlag _target)
        {
            // OnDrawGizmos is attached on every call.
            if (null != roleCommonObj.roleMonoHandler)
            {
                roleCommonObj.roleMonoHandler.AttachOnDrawGizmos(OnDrawGizmos);
            }
            // Only runs when a team target is set and the given target is heading for a flag other
            // than our centre flag.
            if (targetTeam != null && _target != null && _target.GetTargetFlag() != null && roleCommonObj.centerFlag != _target.GetTargetFlag())// 目标组中心点 路线
            {
                float _sm = (_target.GetProperty().moveSpeed * Time.deltaTime); // 两次update之间的移动距离

                /**
                 * 方向
                 * **/ 
                Vector3 _dir = (_target.GetTargetFlag().GetPosition() - _target.GetPosition());
                // _dir is the target-to-its-destination vector scaled by this frame's step, and A
                // is its length. A_C projects our offset from the target onto that direction, D is
                // the projected point placed relative to the target (replaced by the step vector
                // when the projection is longer), and the result is true when our actor is within
                // max_attack_scope of D.
                _dir = _dir * _sm;
                float A = _dir.magnitude; // 位移的总和

                Vector3 _dir_normalized = _dir.normalized;

                Vector3 __dir = roleCommonObj.thisActor.GetPosition() - _target.GetPosition();
                Vector3 A_C = Vector3.Dot(__dir, _dir_normalized) * _dir_normalized;
                                      
                Vector3 D = (A_C.magnitude > A)? _dir: A_C;
                D = D + _target.GetPosition();
                // C is the distance from our actor to D after the target position has been added.
                float C = Vector3.Distance(D, roleCommonObj.thisActor.GetPosition());  // D向量的幅值
                // Example: speed 5 and deltaTime 0.02 give a step of 0.1, so a destination 10
                // ahead yields _dir (1,0,0). An actor at (0,0,3) from the target projects to 0,
                // making D the target position and C 3; with max_attack_scope 4 the result is
                // true.
                if (C <= roleCommonParam.property.max_attack_scope)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnDrawGizmos()
        {
            // Draws the debug line between gizmos_1 and gizmos_2 in blue.
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(gizmos_1, gizmos_2);
        }

        //设置警戒范围为目标组的范围
        public override void PlayWithMe(ITargetFlag _target)
        {
            // Asks a living target to retarget onto our legion with priority 999.
            if (_target != null && _target.IsAlive())
            {
                _target.ReSetTarget(OurLegion, 999f);
            }
        }

        public override void ReSetTarget(TeamBase _targetTeam, float priority)
        {
            // The cast means the argument must be a Legion. Clearing before setting makes
            // SetTargetLegion rerun its team updates even when the target is unchanged. The
            // priority then goes into the hate list, and Fresh("NewTarget") reaches the
            // search-free attack chain in ExecCmd_Real.
            Legion target = (Legion)_targetTeam;
            SetTargetLegion(null);
            SetTargetLegion(target);
            if (hateList != null)
            {
                hateList.UpdateValue(target, priority);
            }
            Fresh("NewTarget");
        }
        /// <summary>
        /// Legion brains never search for an assist team; the result is false.
        /// </summary>
        public virtual bool SearchAssistTeam()
        {
            return false;
        }

        public override void Fresh(string cmd = "")
        {
            // The base refresh gets an empty command; this class then issues cmd, or Fight when
            // cmd is empty, which ExecCmd_Real routes to Start.
            base.Fresh(string.Empty);
            if (string.IsNullOrEmpty(cmd))
            {
                ExecCmd("Fight",null,true);
            }
            else
            {
                ExecCmd(cmd, null, true);
            }
        }
        public virtual bool BackToDefensePos(ref Vector3 rePos)
        {
            bool isBack = false;
            Vector3 center = roleCommonObj.thisActor.GetPosition();
            // True when a defence position is set (non-zero) and the actor is more than the square
            // root of 5, about 2.24 units, away from it; rePos is then that position and is
            // untouched otherwise. Example: 3 units away gives a sqrMagnitude of 9, which is over
            // 5.
            if ((roleCommonParam.absoluteDefensePos - center).sqrMagnitude > 5f && roleCommonParam.absoluteDefensePos != Vector3.zero)
            {
                isBack = true;
                rePos = roleCommonParam.absoluteDefensePos;
            }
            return isBack;
        }

        public override  bool AbandonHate(Vector3 targetPos)
        {
            // Keeps chasing while targetPos is within the defence search distance plus
            // abandonTargetDis, whatever the current state. Example: radius 2, search_scope 10 and
            // abandonTargetDis 5 give 17, so a point 20 away is abandoned.
            float d = (targetPos - roleCommonObj.thisActor.GetPosition()).magnitude; // 与targetPos之间的距离
            float td = GetSearchDis(EFlagActionState.eDefense) + roleCommonParam.property.abandonTargetDis; 
            if (d <= td) // 使用最大的追踪距离判断，根据距离追踪下去
            {
                return false;  // 没有放弃
            }
            // A non-Flag actor makes this cast throw InvalidCastException. In offense, defense or
            // stand-by the target is dropped and Fight is reissued; any other state asserts, and
            // the method still returns true.
            switch (((Flag)(roleCommonObj.thisActor)).ActionState)
			{
			    case EFlagActionState.eOffense:
                case EFlagActionState.eDefense:
                case EFlagActionState.eStandBy:
                    {
                        SetTargetLegion(null);
                        ExecCmd("Fight",null,true);
                    }
                    break;
                default:
                    Logger.Assert(false, "eNone AbandonHate");
                    break;
            }
            return true;
        }

        public virtual void Start(out List<ActionBase> actionList, out bool needLoop)
        {
            // needLoop is true on every call; actionList stays null when the actor is dead or
            // roleCommonObj is missing, in which case ExecCmd_Real starts nothing.
            actionList = null;
            UpdateActionState(out actionList);
            needLoop = true;
        }

        public virtual void LegionFlagStartAttack()
        {
            if(TargetLegion == null || TargetLegion.UseEnable())
            {
                return;
            }
        }

        public virtual void ClearCurAttackList()
        {
            // Called by Defense and StandBy, so switching to those states forgets earlier attack
            // order.
            attackList.Clear();
        }

        /// <summary>
        /// With setToTop the legion is moved to or inserted at the front, otherwise at the back. An
        /// entry already in that spot is left where it is, the list never holds the same legion
        /// twice, and null is ignored.
        /// </summary>
        public override void NewTarget(Legion aTargetLegion, bool setToTop)
        {
            if (aTargetLegion == null)
            {
                return;
            }
            if (setToTop)
            {
                if (!attackList.Contains(aTargetLegion))
                {
                    attackList.AddFirst(aTargetLegion);
                }
                else
                {
                    if (attackList.First.Value != aTargetLegion)
                    {
                        attackList.Remove(aTargetLegion);
                        attackList.AddFirst(aTargetLegion);
                    }
                }
            }
            else
            {
                if (!attackList.Contains(aTargetLegion))
                {
                    attackList.AddLast(aTargetLegion);
                }
                else
                {
                    if (attackList.Last.Value != aTargetLegion)
                    {
                        attackList.Remove(aTargetLegion);
                        attackList.AddLast(aTargetLegion);
                    }
                }
            }
        }

        // 寻找目标
        public virtual bool SearchTargetOnMove()
        {
            // Runs the passive search at the current state's distance and switches target only
            // when it finds a different legion, returning true in that case. A hate-list entry
            // wins over distance inside SearchTargetPassive.
            if (roleCommonObj == null || roleCommonObj.thisActor == null || !roleCommonObj.thisActor.IsAlive())
            {
                return false;
            }

            EFlagActionState curState = ((Flag)(roleCommonObj.thisActor)).ActionState;
            float searchDis = GetSearchDis(curState);
            
            Legion nearstLegion = SearchTargetPassive(searchDis);

            if (nearstLegion != null && nearstLegion != TargetLegion)
            {
                SetTargetLegion(nearstLegion);
                return true;
            }
            return false;
        }
        
        public virtual float GetSearchDis(EFlagActionState curState)
        {
            // Defense and stand-by search within the actor radius plus search_scope, and offense
            // within 999. Any other state asserts and returns -1, which every distance exceeds, so
            // GetNearstLegionList finds nothing.
            float searchDis = -1;
            switch (curState)
            {
                case EFlagActionState.eDefense:
                case EFlagActionState.eStandBy: 
		            {
	                    searchDis = roleCommonObj.thisActor.GetRadius() + roleCommonParam.property.search_scope;
                    }
                    break;
                case EFlagActionState.eOffense:
		            {
                        searchDis = 999f;
	                }
                    break;
                default:
                    Logger.Assert(false, "eNone EFlagActionState");
                    break;
            }
            return searchDis;
        }

        public virtual void SearchTarget(out ITargetFlag aTargetFlag)
        {
            // Clears the target, then searches by state: passive for defense and stand-by, active
            // for offense. Both try the hate list before distance, so the states differ through
            // their search distance. The result is applied through SetTargetLegion only when it is
            // enabled.
            aTargetFlag = null;
            SetTargetLegion(null);
            if (roleCommonObj != null && roleCommonObj.thisActor.IsAlive())
            {
                EFlagActionState curState = ((Flag)(roleCommonObj.thisActor)).ActionState;
                switch (curState)
                {
                    case EFlagActionState.eDefense:
                        {
                            TargetLegion = SearchTargetPassive(GetSearchDis(EFlagActionState.eDefense));
                            
                        }
                        break;
                    case EFlagActionState.eStandBy:
                        {
                            TargetLegion = SearchTargetPassive(GetSearchDis(EFlagActionState.eStandBy));                            
                        }
                        break;
                    case EFlagActionState.eOffense:
                        {
                            TargetLegion = SearchTargetActive(GetSearchDis(EFlagActionState.eOffense));
                        }
                        break;
                    default:
                        Logger.Assert(false, "eNone EFlagActionState");
                        break;
                }

                if (TargetLegion != null && TargetLegion.UseEnable())
                {
                    aTargetFlag = TargetLegion.GetCenterFlag();
                    SetTargetLegion(TargetLegion);
                }
            }
        }
        

        public virtual void SearchTargetByBuilding(out ITargetFlag aTargetFlag)
        {
            // Public overload that clears the stored target and returns a null flag.
            aTargetFlag = null;
            SetTargetLegion(null);
        }

        public bool UpdateActionState(out List<ActionBase> actionList)
        {
            actionList = null;
            // Returns true whenever the actor is alive, even when an unmatched state asserts and
            // leaves actionList null.
            if (roleCommonObj != null && roleCommonObj.thisActor.IsAlive())
            {
                EFlagActionState curState = ((Flag)(roleCommonObj.thisActor)).ActionState;

                switch (curState)
                {
                    case EFlagActionState.eDefense:
                        {
                            actionList = Defense();
                        }
                        break;
                    case EFlagActionState.eStandBy:
                        {
                            actionList = StandBy();
                        }
                        break;
                    case EFlagActionState.eOffense:
                        {
                            actionList = Offense();
                        }
                        break;
                    default:
                        Logger.Assert(false, "eNone EFlagActionState");
                        break;
                }
                return true;
            }
            return false;
        }

        // 防守
        public List<ActionBase> Defense()
        {
            // Defense and stand-by clear attackList before building their chain, while Offense
            // keeps it.
            ClearCurAttackList();
            List<ActionBase> actionList = new List<ActionBase>();
            actionList = GetDefenseActionChain();
            return actionList;
        }

        // 待机
        public List<ActionBase> StandBy()
        {
            ClearCurAttackList();
            List<ActionBase> actionList = new List<ActionBase>();
            actionList = GetStandByActionChain();
            return actionList;
        }

        // 进攻
        public List<ActionBase> Offense()
        {
            List<ActionBase> actionList = new List<ActionBase>();
            actionList = GetOffenseActionChain();
            return actionList;
        }

        public List<ActionBase> Raid()
        {
            // Builds the raid chain; the Raid command in ExecCmd_Real goes through Start instead.
            List<ActionBase> actionList = new List<ActionBase>();
            actionList = GetRaidActionChain();
            return actionList;
        }

        //0： 查找目标组
        private bool SearchTargetLegion(bool active, float searchDis)
        {
            // On success the legion found becomes the target; on a miss the existing target is
            // left as it was.
            bool isFounded = false;
            Legion nearstLegion = null;
            if (active)
            {
                nearstLegion = SearchTargetActive(searchDis);
            }
            else
            {
                nearstLegion = SearchTargetPassive(searchDis);
            }

            if (nearstLegion != null)
            {
                SetTargetLegion(nearstLegion);
                isFounded = true;
            }
            return isFounded;
        }

        private bool SearchTargetByBuilding()
        {
            // Only the first building team is checked. It searches from that legion's position
            // within its max_attack_scope plus its radius, so it returns the enemy nearest the
            // building within the building's reach.
            Legion nearstLegion = null;
            if (OurLegion == null || OurLegion.OurGroup == null || !OurLegion.OurGroup.HasBuilding)
            {
                return false;
            }
            Team team = OurLegion.OurGroup.BuildingTeamList[0];
            if ( team == null)
            {
                return false;
            }
            Legion legion = team.OurLegion;
            if (legion == null)
            {
                return false;
            }

            nearstLegion = GetNearstLegionList(legion.GetPosition(), legion.GetCenterFlag().GetProperty().max_attack_scope + legion.GetCenterFlag().GetRadius());
            if (nearstLegion != null)
            {
                SetTargetLegion(nearstLegion);
                return true;
            }
            return false;
        }

        private Legion SearchHateList()
        {
            // Takes the top hate entry, removing disabled or non-Legion entries until an enabled
            // legion is found, so the hate list shrinks as targets become unusable. Returns null
            // once the list is empty.
            Legion nearstLegion = null;
            if (hateList != null && 0 < hateList.Count)
            {
                while (0 < hateList.Count)
                {
                    nearstLegion = hateList.GetMaxData() as Legion;
                    if (nearstLegion != null && nearstLegion.UseEnable())
                    {
                        break;
                    }
                    hateList.RemoveData(nearstLegion);
                    nearstLegion = null;
                }
            }
            return nearstLegion;
        }

        private Legion SearchTargetActive(float searchDis)
        {
            // Hate-list target first regardless of distance; searchDis limits only the
            // nearest-target fallback.
            Legion nearstLegion = null;
            Legion foundLegion = null;

            // 优先找下攻击列表，列表里面的仇恨值是累积的屠龙
            foundLegion = SearchHateList();
            if (foundLegion != null)
            {
                nearstLegion = foundLegion;
            }
            else
            {
                nearstLegion = GetNearstTarget(searchDis);
            }
            return nearstLegion;
        }


        private Legion SearchTargetPassive(float searchDis)
        {
            // Same order as the active search: a hate-list target first regardless of distance,
            // then the nearest within searchDis.
            Legion nearstLegion = null;
            Vector3 cPos = roleCommonObj.thisActor.GetPosition();

            // 优先找下攻击列表，列表里面的仇恨值是累积的屠龙
            nearstLegion = SearchHateList();
            if (nearstLegion != null)
            {
                return nearstLegion;
            }
            nearstLegion = GetNearstTarget(searchDis);

            return nearstLegion;
        }

        public Legion GetNearstTarget(float searchDis)
        {
            // Measures from the actor's own position rather than the legion's.
            return GetNearstLegionList(roleCommonObj.thisActor.GetPosition(), searchDis);
        }

        public override bool IsNeedFreshTarget()
        {
            // With no hate list a refresh is never needed; otherwise one is needed when the top
            // hate entry differs from the current target.
            if (hateList == null)
            {
                return false;
            }
            else
            {
                return hateList.GetMaxData() != TargetLegion;
            }
        }

        private Legion GetNearstLegionList(Vector3 centerPos, float searchDis)
        {
            // In raid state a living building is returned at once, even outside searchDis.
            // Otherwise enabled legions within searchDis are keyed by distance in a SortedList and
            // the smallest key wins. A legion at exactly the same distance as an earlier one is
            // dropped, so the earlier one wins. Example: legions at 12, 5 and 30 with searchDis 20
            // give the one at 5.
            Legion nearstLegion = null;
            if (TargetLegionlist != null && 0 < TargetLegionlist.Count)
            {
                if (OurLegion.LegionFightState == EFightState.eRaid)
                {
                    if ((nearstLegion = RequireTragetBuildingLegion()) != null)  
                    {
                        return nearstLegion;
                    }
                }
                SortedList sortLss = new SortedList();;
                Legion le_intance=null;              
                for(int i=0,j=targetLegionList.Count;i<j;i++)
                {
                    le_intance = targetLegionList[i];
                    if (le_intance == null || le_intance.UseEnable() == false)
                    {
                        continue;
                    }
                    float tmp = (le_intance.GetPosition() - centerPos).magnitude;
                    if (tmp > searchDis)
                    {
                        continue;
                    }
                    if (!sortLss.ContainsKey(tmp))
                    {
                        sortLss.Add(tmp, le_intance);
                    }
                }
                if (0>=sortLss.Count)
                {
                    return null;
                }
                nearstLegion = (Legion)sortLss.GetByIndex(0);
            }
            return nearstLegion;
        }
    }
}
