/*
 * Drives a team's flag. ExecCmd_Real turns string commands into ordered action chains and hands
 * them to actionChainMgr. The public helpers let those actions pick an enemy team from
 * targetLegion, steer around friendly teams in ourTeamList, and read or broadcast to the squad's
 * members. Target selection stores the chosen team through SetTargetTeam and returns that team's
 * center flag, in one method also adding this actor to the flag's engage list. Help and helped-by
 * teams are injected through setters and only stored here. Commands this class does not recognise
 * fall through to BrainBase.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using System.Collections;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// Flag-level brain: IsFlag reports eTeam, and the command, target and movement helpers work on
    /// whole teams rather than single soldiers.
    /// </summary>
    public class BrainFlagBase : BrainBase
    {
        // 每个角色和军旗都保存它属于哪个军队，军队信息是由创建军队时进行注入的(见CreateBattleTeamFilter)
        protected Team helpTeam;    //援助军团，如果此logic为旗帜，那么援助旗帜和它的所有子士兵都以这个军团为目标
        protected Team helpMeTeam;   //被援助军团，如果此logic为旗帜，那么它和它的所有子士兵都以这个军团为目标

        private static Dictionary<string, int> priority;

        /// <summary>
        /// Holds the centroid last returned by GetTargetPosFromRole; it starts at Vector3.up and is
        /// overwritten on every computation.
        /// </summary>
        private Vector3 lastTargetPosFromRole = Vector3.up;      //lastTargetPos

        public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            // r stays true for every command listed below, including those that build no chain.
            // Only unrecognised commands reach BrainBase.ExecCmd_Real.
            bool r = true;
            switch (cmd)
            {
                case "BackToAttack": //回城后去打人
                case "Fight": //新目标点，去打人
                    // BackToAttack and Fight share one non-looping chain that searches, attacks
                    // and checks whether the target team is down.
                    BuildActionChainTeamTrace(out actionList, out needLoop);
                    break;
                case "BackToDefense":    //回城后去防守
                case "Defense":  //去大本营防守
                    BuildActionChainDefense(out actionList, out needLoop);
                    break;
                case "TeamUnite":    //归队并且停止
                case "FixedPos":  //收到停止命令
                    BuildActionChainFixedPos(out actionList, out needLoop);
                    break;
                case "NewTarget":    //新目标点
                    BuildActionChainAttack(out actionList, out needLoop);
                    break;
                case "Victory":  //胜利函数
                    // Victory builds nothing. It only clears the running chain, and since
                    // actionList stays null no new chain starts.
                    BreakCurActionChain();
                    break;
                case "FollowLegionOnlyPos": // 军队下达跟随命令，本身原地不动
                    BuildActionChainFollowLegionMoveOnPos(out actionList, out needLoop);
                    break;
                case "FollowLegion": //跟随军团的命令
                    BuildActionChainFollowLegionMove(out actionList, out needLoop);
                    break;
                case "Move":     //移动命令
                    // Move reads param, so it needs a non-null parameter. The target position is
                    // stored in roleCommonParam before the move chain is built.
                    roleCommonParam.targetPos = param.targetPos;
                    BuildActionChainMove(out actionList, out needLoop);
                    break;
                case "FixedPosSelf": //原地不动，不主动攻击
                    BuildActionChainFixedPosSelf(out actionList, out needLoop);
                    break;
                // FightTogether and OnAttack are accepted but do nothing. No chain starts, the
                // current one keeps running, and the base class never sees them.
                case "FightTogether":
                    break;
                case "OnAttack":
                    break;
                //处理被攻击时的军队积极反击，停止当前的所有动作
                case "DefenseImmediately":
                    // DefenseImmediately replaces whatever chain is running with the
                    // defense-response chain from BuildActionChainDefenseImme.
                    BuildActionChainDefenseImme(out actionList, out needLoop);
                    break;
                case "ReinForce":
                    BuildActionChainReinforce(out actionList, out needLoop);
                    break;
                //  新增根据策略类型分配，Idle状态的单位，如果值为OnlyeIdle直接board状态
                case "OnlyIdle":
                    // OnlyIdle is forwarded to every member, and then the flag's own chain is
                    // reset; actionList stays null.
                    FlagOnlyeIdle(cmd);
                    break;
                default:
                    r = false;
                    break;
            }

            if (r)
            {
                // A null list means the command finished its work inside the switch, so the
                // running chain is left untouched.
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

        // 旗帜类型
        public override EFlagType IsFlag()
        {
            return EFlagType.eTeam;
        }

        // 给军队下达命令，目前有Board，Move，DefenseImmediately，Idle-->Board
        public virtual void DispatchCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = false)
        {
            // Every non-null member receives the same command and parameters, with true passed as
            // the third argument of ExeCmd.
            foreach (Actor role in ourTeam.GetMemberList())
            {
                if (role != null)
                {
                    role.ExeCmd(cmd, param, true);
                }
            }
        }

        protected override void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // A flag's idle chain is a single eIdle action that does not loop.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 2));
            needLoop = false;
        }

        // 跟随军队
        protected virtual void BuildActionChainFollowLegionMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Follow-legion searches for a target first and then moves with the legion, once.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 0));
            needLoop = false;
        }

        // 跟随军队 - 原地
        protected virtual void BuildActionChainFollowLegionMoveOnPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // On-position following uses only the legion-move action, built with argument 4
            // instead of the 0 used by BuildActionChainFollowLegionMove.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eLegionMove, 4));
            needLoop = false;
        }

        // 移动
        protected override void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Three flag-movement actions run once, in this order: move, turn around, face
            // forward. The Move command fills roleCommonParam.targetPos before this chain is
            // built.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveOnlyPos, 1));

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMoveTurnAround, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagLookForward, 0));
            needLoop = false;
        }

        // 原地不动
        protected virtual void BuildActionChainFixedPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // TeamUnite and FixedPos both map to a single non-looping eFixedPos action.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFixedPos, 2));
            needLoop = false;
        }

        // 原地不动，不主动攻击
        protected virtual void BuildActionChainFixedPosSelf(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // FixedPosSelf uses its own flag action, eFlagFixedPosSelf, instead of eFixedPos.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagFixedPosSelf, 2));
            needLoop = false;
        }

        // 新
        protected virtual void BuildActionChainReinforce(out List<ActionBase> actionList, out bool needLoop)
        {
            // Reinforce waits for the team to unite, then searches, attacks, checks whether the
            // target team is down and moves. This is the only chain here that starts with a wait
            // and also loops.
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 1));
            needLoop = true;
        }

        // 跟踪 --- 
        protected virtual void BuildActionChainTeamTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // The chain is bracketed by eJumpLabel actions with arguments 0 and 1. Unlike
            // BuildActionChainTrace, it has no eFlagMove step and needLoop is false.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = false;
        }

        // 跟踪
        protected virtual void BuildActionChainTrace(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // Same steps as BuildActionChainTeamTrace, plus an eFlagMove between attacking and the
            // defeat check, and with looping on. No command in this class's ExecCmd_Real builds
            // it.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }


        // 军队防守
        protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
        {
            // Defense clears the current target team before building a looping chain of search,
            // attack, move and defeat check.
            SetTargetTeam(null);
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 6));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagMove, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            needLoop = true;
        }

        // 策略应战
        protected virtual void BuildActionChainDefenseImme(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // The response to being attacked starts with eFlagDefense, then attacks, checks the
            // defeat and waits for the team to unite, once. It has no search step.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagDefense, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 1));
            needLoop = false;
        }

        // 军队攻击
        protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            // This chain has no search step, so the target team must already be set. ReSetTarget
            // does that before it issues NewTarget.
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eFlagAttack, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitTeamUnite, 1));
            needLoop = false;
        }

        // 军队原地停止
        protected virtual void FlagOnlyeIdle(string cmd)
        {
            // Members receive the same command with a null parameter. Resetting actionChainMgr
            // afterwards leaves the flag itself with no running chain.
            DispatchCmd(cmd, null);
            actionChainMgr.Reset();
        }

        // 找到可以打的军队
        public override void RequireTargetTeam(out ITargetFlag targetFlag)
        {
            // The target is cleared first. If targetLegion is null or has no alive team, the
            // method ends with no target team and a null flag.
            SetTargetTeam(null);
            targetFlag = null;
            if (targetLegion != null)
            {
                Team first = null;
                foreach (Team temp in targetLegion.Teams)
                {
                    // Each alive team overwrites first, and the loop stops at the first alive team
                    // whose kind is 2. With kinds [1, 2, 1], all alive, the second team is chosen;
                    // with no kind-2 team, the last alive team wins.
                    if (temp != null && temp.IsAlive())
                    {
                        first = temp;
                        if (temp.GetKind() == 2)
                            break;
                    }
                }
                if (first != null)
                {
                    SetTargetTeam(first);
                    // The returned flag is the center flag of the team just stored as the target.
                    targetFlag = targetTeam.GetCenterFlag();
                }
            }
        }


        // 找到可以打的军队,这条不会加入到仇恨列表中
        public override void RequireTargetTeamWithoutAddEngage(out ITargetFlag aTargetFlag)
        {
            aTargetFlag = null;
            if (targetLegion != null)
            {
                // 9999 is the starting best distance, so a team farther away than that is never
                // returned.
                float distance = 9999;
                Vector3 outSelfPos = roleCommonObj.thisActor.GetPosition();
                SetTargetTeam(null);
                aTargetFlag = null;
                foreach (Team temp in targetLegion.Teams)
                {
                    if (temp != null && temp.IsAlive())
                    {
                        Vector3 TempPos = temp.GetPosition();
                        float TempDis = Vector3.Distance(outSelfPos, TempPos);
                        // Only the nearest alive team's center flag is returned. The target team
                        // stays null, and nothing is added to any engage list.
                        if (TempDis < distance)
                        {
                            distance = TempDis;
                            SetTargetTeam(null);
                            aTargetFlag = temp.GetCenterFlag();
                        }
                    }
                }
            }
        }

        // 根据不同的策略类型 策略选取不同的目标，有可能会将Flag加入到仇恨列表中
        public virtual bool RequireTargetTeamByRoleType(out ITargetFlag aTargetFlag)
        {
            // Both nearest-team searches start from 9999, so teams farther away than that are
            // never picked as nearest.
            float distance = 9999;
            float singlesoldier = 9999;
            Vector3 outSelfPos = roleCommonObj.thisActor.GetPosition();
            // SortedList keeps keys in ascending order, so the entry at index 0 has the smallest
            // priority value. Teams with no career get key -1, which puts them ahead of every
            // non-negative table value.
            SortedList sortArray = new SortedList();
            Team team = null;
            Team singleteam = null;
            SetTargetTeam(null);
            aTargetFlag = null;
            // targetLegion must be set and its Teams array must hold no null entries. This method
            // checks neither, unlike RequireTargetTeam.
            Team[] TeamList = targetLegion.Teams;

            foreach (Team temp in TeamList)
            {
                if (temp.IsAlive())
                {
                    Vector3 TempPos = temp.GetPosition();
                    float TempDis = Vector3.Distance(outSelfPos, TempPos);
                    // team tracks the nearest alive team overall. It is used only when no
                    // unengaged team qualifies.
                    if (TempDis < distance)
                    {
                        distance = TempDis;
                        team = temp;
                        aTargetFlag = temp.GetCenterFlag();
                    }

                    // Only teams whose center flag has a non-null, empty engage list go on to the
                    // priority and nearest-unengaged checks.
                    if (null != temp.GetCenterFlag().GetEngageList() && temp.GetCenterFlag().GetEngageList().Count <= 0)
                    {

                        // A team enters the priority list only when it lies within this flag's
                        // search_scope and this flag's own career is not eNone.
                        if (TempDis <= roleCommonParam.property.search_scope && ESoldierCarceer.eNone != roleCommonParam.soldierCarceer)
                        {
                            ESoldierCarceer soldiercarceer = temp.soldierCarceer;
                            if (ESoldierCarceer.eNone == soldiercarceer)
                            {
                                if (!sortArray.ContainsKey(-1))
                                {
                                    sortArray.Add(-1, temp);
                                }
                            }
                            else
                            {
                                // The value comes from CAttackPriority.priority, indexed by this
                                // flag's career and then the target's career. When two teams share
                                // a value, the one met first is kept.
                                int prio = CAttackPriority.priority[roleCommonParam.soldierCarceer][soldiercarceer];
                                if (!sortArray.ContainsKey(prio))
                                {
                                    sortArray.Add(prio, temp);
                                }
                            }

                        }
                        // singleteam is the nearest unengaged team, whether or not it is in range
                        // or has a career.
                        if (TempDis < singlesoldier)
                        {
                            singlesoldier = TempDis;
                            singleteam = temp;
                        }

                    }
                }
            }

            // Preference goes to the in-range unengaged team with the lowest priority, then the
            // nearest unengaged team, then the nearest alive team. The chosen flag always gets
            // this actor added to its engage list. For example, unengaged teams with priorities 3
            // and 1 yield the priority-1 team even when the other is nearer.
            if (null != sortArray && 0 < sortArray.Count)
            {
                SetTargetTeam((Team)sortArray.GetByIndex(0));
                aTargetFlag = targetTeam.GetCenterFlag();
                aTargetFlag.AddEngageList(roleCommonObj.thisActor);
            }
            else if (null != singleteam)
            {
                SetTargetTeam(singleteam);
                aTargetFlag = targetTeam.GetCenterFlag();
                aTargetFlag.AddEngageList(roleCommonObj.thisActor);
            }
            else if (null != team)
            {
                SetTargetTeam(team);
                aTargetFlag = targetTeam.GetCenterFlag();
                aTargetFlag.AddEngageList(roleCommonObj.thisActor);
            }
            // Returns false only when no alive team was found at all.
            if (null == aTargetFlag)
            {
                return false;
            }
            return true;
        }

        // 找离Base中拿到的军团
        public override void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
        {
            // Defense targets are never found here: the returned flag is always null.
            targetFlag = null;
        }


        // 查询与友方军队间的碰撞
        public virtual int SearchCollisionTeam()
        {
            // Returns 2 when an overlapping friendly flag is not stopped, after stopping our own
            // flag. Returns 1 when that flag is stopped, after releasing ours. Returns 0 when
            // nothing overlaps. The first matching team in ourTeamList decides.
            foreach (Team temp in ourTeamList)
            {
                if (temp != ourTeam && temp.IsAlive())
                {
                    // Only friendly flags whose current action is eFlagMove are considered;
                    // stationary teams are ignored.
                    if (temp.GetCenterFlag().roleCommonObj.brain.GetActionType() != ERoleAction.eFlagMove)
                    {
                        continue;
                    }

                    Vector3 temp1TeamPos = temp.GetCenterFlag().GetPosition();
                    Vector3 SelfTeamPos = ourTeam.GetCenterFlag().GetPosition();
                    float temp1flagradius = temp.GetCenterFlag().GetRadius();
                    float SelfFlagRadius = ourTeam.GetCenterFlag().GetRadius();
                    float num = temp1flagradius + SelfFlagRadius;
                    float distance = Vector3.Distance(temp1TeamPos, SelfTeamPos);

                    // Overlap means the distance between centers is at most the sum of both radii.
                    // Radii 3 and 2 overlap up to a distance of 5.
                    if (num >= distance)
                    {
                        if (!temp.GetCenterFlag().GetBStopMove())
                        {
                            ourTeam.GetCenterFlag().SetBStopMove(true);
                            return 2;
                        }
                        else
                        {
                            ourTeam.GetCenterFlag().SetBStopMove(false);
                            return 1;
                        }
                    }
                }

            }
            // With no overlap our stop flag is cleared, so a stop set on an earlier call is
            // released.
            ourTeam.GetCenterFlag().SetBStopMove(false);
            return 0;
        }

        // 查询是否路过同阵营的有没有士兵
        // param: targetPos:要移动到的目标，outPos:如果碰到士兵，应该要绕过去的位置
        public virtual ETargetAndTeam SearchIsTeamOnTheWay(out Vector3 outPos, Vector3 targetPos, Actor thisActor)
        {
            outPos = MathUtil.Vector3zero;
            // This quaternion is a rotation of about 90 degrees around the Y axis. It is used
            // below to turn the move direction sideways.
            Quaternion rotate = new Quaternion(0, 0.707f, 0, 0.707f);
            foreach (Team temp in ourTeamList)
            {
                if (temp != null)
                {
                    if (temp.IsAlive() && temp != ourTeam)
                    {
                        Vector3 temp1TeamPos = temp.GetCenterFlag().GetPosition();
                        float temp1flagradius = temp.GetCenterFlag().GetRadius();
                        // The other team's flag radius is combined with this actor's own radius,
                        // not with this team's flag radius.
                        float SelfFlagRadius = thisActor.GetRadius();

                        float num = temp1flagradius + SelfFlagRadius;
                        //借用一下outPos当成位置矢量(逆向思维，站内的)
                        if (Vector3.Distance(temp1TeamPos, targetPos) <= temp1flagradius)
                        {
                            // When targetPos lies inside another team's radius, outPos is pushed
                            // out from this actor, away from that team, by 1.5 times the combined
                            // radius. Radii 3 and 1 give a point 6 units from the actor.
                            Vector3 dir = (thisActor.GetPosition() - temp1TeamPos);
                            outPos = (dir.normalized * num * 1.5f + thisActor.GetPosition());
                            return ETargetAndTeam.eIn;
                        }
                        Vector3 temp1FlagPos = thisActor.GetPosition();
                        float distance = Vector3.Distance(temp1TeamPos, temp1FlagPos);
                        if (num >= distance)
                        {
                            // When the actor already overlaps another team, the sideways-turned
                            // move direction is flipped if it points toward that team. outPos is
                            // then placed 1.5 times the combined radius from that team's center,
                            // on that side.
                            Vector3 a = (targetPos - thisActor.GetPosition()).normalized;
                            a = rotate * a;
                            Vector3 b = (temp1TeamPos - thisActor.GetPosition()).normalized;
                            float dot = Vector3.Dot(a, b);
                            if (dot > 0)
                            {
                                a = -a;
                            }
                            outPos = (a * num * 1.5f + (temp1TeamPos));
                            return ETargetAndTeam.eThrough;
                        }
                    }

                }

            }
            // eNone, with outPos at zero, means no living friendly team is in the way. Otherwise
            // the first team that matches decides the result.
            return ETargetAndTeam.eNone;
        }
        // 需要寻找 Hate 列表中的军队
        public virtual bool RequireHateTargetTeam(out Team aTargetTeam)
        {
            // The base flag never finds a hate target: it returns false with a null team.
            aTargetTeam = null;
            return false;
        }

        public void ResetCenterFlagBStopMove()
        {
            // Clears the stop flag that SearchCollisionTeam sets on our center flag; ourTeam must
            // be set.
            ourTeam.GetCenterFlag().SetBStopMove(false);
        }
        #region 处理战斗规则

        protected override void SortHate(BrainCmdParameter param)
        {
        }

        protected override void BreakCurActionChain()
        {
            // Breaking the chain resets actionChainMgr, leaving the flag with no running action.
            actionChainMgr.Reset();
        }

        #endregion


        //设置是否开启碰撞检测
        public void EnableTeamCollisionDetection(bool b)
        {
            // The switch is applied to our team's center flag; ourTeam must be set.
            ourTeam.GetCenterFlag().EnableCollisionDetection(b);
        }

        //设置援助
        public void SetHelpTeam(Team t)
        {
            // Only stored; it is read back through GetHelpTeam and GetHelpTeamCenterFlag.
            helpTeam = t;
        }
        public Team GetHelpTeam()
        {
            return helpTeam;
        }
        //设置被援助
        public void SetHelpMeTeam(Team t)
        {
            helpMeTeam = t;
        }
        public void LookForward(Vector3 v3)
        {
            // Turns each member's GameObject to face v3. Null members and members without
            // roleCommonObj are skipped, and nothing happens without a team.
            if (ourTeam != null)
            {
                List<Soldier> teamList = ourTeam.GetMemberList();
                foreach (Soldier soldier in teamList)
                {
                    if (soldier != null && soldier.roleCommonObj != null)
                    {
                        soldier.roleCommonObj.go.transform.LookAt(v3);
                    }
                }
            }
        }
        public Team GetHelpMeTeam()
        {
            return helpMeTeam;
        }
        //获得成员重心
        public Vector3 GetTargetPosFromRole()
        {
            // Returns the mean position of alive members: members at (0,0,0) and (2,0,4) give
            // (1,0,2). Vector3.zero comes back when the team or its member list is null.
            if (ourTeam != null && ourTeam.GetMemberList() != null)
            {
                Vector3 result = new Vector3(0, 0, 0);
                // With no living members, count stays 0 and the result comes back as zero.
                float count = 0;
                foreach (Actor role in ourTeam.GetMemberList())
                {
                    if (role != null)
                    {
                        if (role.IsAlive())
                        {
                            result += role.GetPosition();
                            count++;
                        }
                    }
                }
                if (count > 0)
                {
                    result *= 1.0f / count;
                }

                if (Vector3.up == lastTargetPosFromRole)
                {
                    lastTargetPosFromRole = result;
                }
                else
                {
                    lastTargetPosFromRole = result;
                }
                return lastTargetPosFromRole;
            }
            return Vector3.zero;
        }

        public Flag GetHelpMeTeamCenterFlag()
        {
            // Null when no helped-by team has been set.
            if (helpMeTeam != null)
            {
                return helpMeTeam.GetCenterFlag();
            }
            return null;
        }
        public ITargetFlag GetHelpTeamCenterFlag()
        {
            if (helpTeam != null)
            {
                return helpTeam.GetCenterFlag();
            }
            return null;
        }
        public ITargetFlag GetAssistTargetTeam(ITargetFlag flag)
        {
            // flag must be non-null, because its target flag is read straight away.
            ITargetFlag target = flag.GetTargetFlag();
            // Returns the assisted squad's target only when that target is alive, and takes on
            // that squad's target team.
            if (target != null && target.IsAlive())
            {
                SetTargetTeam(flag.GetTargetTeam());
                return target;
            }
            return null;
        }
       

        void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(gizmos_1, gizmos_2);
        }

        public override void PlayWithMe(ITargetFlag _target)
        {
            // Only a living target is asked to retarget. It receives our team with priority 999.
            if (_target != null && _target.IsAlive())
            {
                _target.ReSetTarget(this.GetOurTeam(), 999);
            }
        }

        public override void ReSetTarget(TeamBase _targetTeam, float priority)
        {
            // The argument must be a Team for this cast. targetFlag is updated only when
            // Logger.Assert sees a non-null team, but NewTarget is issued in both cases, starting
            // the chain from BuildActionChainAttack.
            Team tempTeam = (Team)_targetTeam;
            SetTargetTeam(tempTeam);
            if (ZensaRix.Util.Logger.Assert(null != tempTeam, string.Empty))
            {
                roleCommonObj.targetFlag = tempTeam.GetCenterFlag();
            }
            ExecCmd("NewTarget", null, true);
        }

        private Vector3 gizmos_1 = Vector3.zero;
        private Vector3 gizmos_2 = Vector3.zero;

        /// <summary>
        /// 请求辅助军队
        /// </summary>
        /// <returns></returns>
        public virtual bool SearchAssistTeam()
        {
            // The base flag never requests an assist team.
            return false;
        }

    }
}
