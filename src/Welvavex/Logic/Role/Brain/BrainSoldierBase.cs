/*
 * Turns string commands into action chains for soldier roles and starts them through
 * actionChainMgr, handing unknown commands to BrainBase. Each builder fills a fresh list from
 * actionChainMgr.BuildAction and sets needLoop, and ExecCmd_Real passes both to StartActionChain
 * only when the list is non-null. Target lookup goes through the actor's center flag: both the
 * target team and the target flag come from GetCenterFlag. Hate sorting is reported to the flag
 * rather than done here. Derived brains change behaviour by overriding the virtual builders.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain
{
	public class BrainSoldierBase : BrainBase
	{
		/// <summary>
		/// Commands not listed here go to BrainBase. isKnownCmd is true when this
		/// class recognises the command.
		/// </summary>
		public override void ExecCmd_Real(string cmd, BrainCmdParameter param)
		{
			// These stay null and false unless a case assigns them. NewTargetTeam and unknown
			// commands leave actionList null.
			List<ActionBase> actionList = null;
			bool needLoop = false;

			// Only the default case clears this, which is how unmatched commands reach BrainBase
			// instead of the chain manager.
			bool isKnownCmd = true;
			switch (cmd)
			{
				case "FollowFlagOnlyPos":
					BuildActionChainFollowFlagOnlyPos(out actionList, out needLoop);
					break;
				case "FollowFlag":
					BuildActionChainFollowFlag(out actionList, out needLoop);
					break;
				// RandomIdle and Defense share the same idle chain.
				case "RandomIdle":
					BuildActionChainIdle(out actionList, out needLoop);
					break;
				case "AttackBarrage":
					BuildActionChainAttackBarrage(out actionList, out needLoop);
					break;
                // AvengeOver falls through to Attack, so both build the soldier attack chain
                // rather than BuildActionChainAttack.
                case "AvengeOver":
				case "Attack":
					BuildActionChainSoldierAttack(out actionList, out needLoop);
					break;
                case "AttackImme":
                    BuildActionChainAttackImmediately(out actionList, out needLoop);
                    break;
                case "OnlyIdle":
                    BuildActionChainOnlyIdle(out actionList, out needLoop);
                    break;
				// Defense builds the idle chain, not BuildActionChainDefense. The defense chain is
				// reached only through FightTogether.
				case "Defense":
					BuildActionChainIdle(out actionList, out needLoop);
					break;
				case "Unite":
					BuildActionChainUnite(out actionList, out needLoop);
					break;
				case "Enter":
					BuildActionChainEnter(out actionList, out needLoop);
					break;
				case "Victory":
					BuildActionChainVictory(out actionList, out needLoop);
					break;
				case "SkillFight":
					BuildActionChainSkillFight(out actionList, out needLoop);
					break;
				case "FightTogether":
					// Chooses between the fight-together and defense chains based on the current
					// target state.
					FightTogether(out actionList, out needLoop, param);
					break;
				// Changes the target team without building a chain, so StartActionChain is not
				// called for this command.
				case "NewTargetTeam":
					ChangeTargetTeam(param);
					break;
				default:
					isKnownCmd = false;
					break;

			}
			if (isKnownCmd)
			{
				// A known command that builds no list, such as NewTargetTeam, starts nothing.
				if (actionList != null)
				{
					actionChainMgr.StartActionChain(actionList, needLoop);
				}
			}
			else
			{
				// Commands this class does not recognise go to BrainBase with the same parameter.
				base.ExecCmd_Real(cmd, param);
			}
		}


		static Dictionary<string, int> afl;

		public override EFlagType IsFlag()
		{
			return EFlagType.eSoldier;
		}


		#region 构建行为链资源

        /// <summary>
        /// Two-step chain, begin then fire, with needLoop false. Only the AttackBarrage command
        /// builds it.
        /// </summary>
        protected virtual void BuildActionChainAttackBarrage(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackBarrageBegin, 0)); // 开始攻击                                                    
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackBarrageFire, 0));// 继续攻击
            needLoop = false;
        }

		/// <summary>
		/// Builds idle, a random wait, eUnite with parameter 2, and another random wait, with
		/// needLoop true. The RandomIdle and Defense commands both use it.
		/// </summary>
		protected override void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));
			needLoop = true;
		}
        /// <summary>
        /// A single eIdle with needLoop false. It has none of the waits or the eUnite step of
        /// BuildActionChainIdle.
        /// </summary>
        protected virtual void BuildActionChainOnlyIdle(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            needLoop = false;
        }
        /// <summary>
        /// Team movement alone, looped, with no target search.
        /// </summary>
        protected virtual void BuildActionChainFollowFlagOnlyPos(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
            needLoop = true;
        }
		/// <summary>
		/// Unlike the OnlyPos variant, it searches with parameter 3 before moving with the team,
		/// and needLoop is false.
		/// </summary>
		protected virtual void BuildActionChainFollowFlag(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
			needLoop = false;
		}

        /// <summary>
        /// ExecCmd_Real in this class never calls this; Attack goes to
        /// BuildActionChainSoldierAttack. After the surround move it runs one search, chase, attack
        /// and down-check pass, then labels 0 and 1 bracket a second identical pass. Several
        /// derived brains override it.
        /// </summary>
        protected virtual void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            needLoop = true;
        }

		/// <summary>
		/// Built for both Attack and AvengeOver. It has no eTraceMove step: after the surround
		/// move, labels 0 and 1 enclose a search, eAttack with parameter 2 and the down check, and
		/// needLoop is true.
		/// </summary>
		protected virtual void BuildActionChainSoldierAttack(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 2));// 攻击
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

			needLoop = true;
		}

		/// <summary>
		/// In this class only FightTogether reaches this chain. It opens with the surround move and
		/// eVolunteerDefense instead of a search, then repeats chase, attack and check inside
		/// labels 0 and 1. It ends with eUnite 0, and needLoop is false, unlike the attack chains.
		/// </summary>
		protected virtual void BuildActionChainDefense(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVolunteerDefense, 0)); // 寻找目标，自主防卫，没有目标，go to 1 center pos
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));
			needLoop = false;
		}


        /// <summary>
        /// Skips the first search. After the surround move it chases and attacks whatever target is
        /// already set, then enters the labelled search loop. Both down checks take parameter 2,
        /// and the second chase takes 2, where most other chains use 0 and 3.
        /// </summary>
        protected virtual void BuildActionChainAttackImmediately(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 2));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 2));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 2));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

            needLoop = true;
        }

		/// <summary>
		/// Opens with eUnite parameter 3. Between labels 0 and 1 it repeats the same idle, wait,
		/// unite, wait body as BuildActionChainIdle, but with needLoop false.
		/// </summary>
		protected virtual void BuildActionChainUnite(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 2));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eWaitRandomTime, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

			needLoop = false;
		}

		/// <summary>
		/// An entry action followed by team movement, with needLoop false.
		/// </summary>
		protected virtual void BuildActionChainEnter(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eEnter, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));

			needLoop = false;
		}


		protected virtual void BuildActionChainVictory(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eVictory, 0));
			needLoop = false;
		}

		/// <summary>
		/// Moves with the team after a search with parameter 3. It then fights inside labels 0 and
		/// 1 using eAttackWithSkill in place of eAttack, and eUnite follows label 1.
		/// </summary>
		public virtual void BuildActionChainSkillFight(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTeamMove, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 1));// 追赶【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttackWithSkill, 0));// 攻击
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));

			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));

			needLoop = true;
		}

		/// <summary>
		/// FightTogether chooses this when there is no live target and no enabled engage list. It
		/// searches with parameter 3 and surrounds before the labelled loop. BrainArcher overrides
		/// it.
		/// </summary>
		public virtual void BuildActionChainFightTogether(out List<ActionBase> actionList, out bool needLoop)
		{
			actionList = new List<ActionBase>();
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 3));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAroundTraceMove, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
			actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
			needLoop = true;
		}
		#endregion
		/// <summary>
		/// Clears the target team first. A role without an actor or center flag therefore ends with
		/// no team and a null flag; otherwise both values come from the center flag.
		/// </summary>
		public override void RequireTargetTeam(out ITargetFlag targetFlag)
		{
			targetFlag = null;


			SetTargetTeam(null);

			if (roleCommonObj.thisActor != null && roleCommonObj.thisActor.GetCenterFlag() != null)
			{
				targetFlag = roleCommonObj.thisActor.GetCenterFlag().GetTargetFlag();
                SetTargetTeam(roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam());
			}
		}

		/// <summary>
		/// Unlike RequireTargetTeam, a missing actor or center flag returns before targetTeam is
		/// touched, so the previous team stays in place.
		/// </summary>
		public override void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
		{
			aTargetActor = null;
			aTargetFlag = null;
			if (roleCommonObj.thisActor == null || roleCommonObj.thisActor.GetCenterFlag() == null)
			{
				return;
			}

			// Assigns the field directly rather than through SetTargetTeam, then lets BrainBase
			// pick actors and a flag against that team.
			targetTeam = roleCommonObj.thisActor.GetCenterFlag().GetTargetTeam();
			base.RequireTarget(out aTargetActor, out aTargetFlag);
		}

		/// <summary>
		/// Defense uses the same center-flag lookup as an ordinary target team request.
		/// </summary>
		public override void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
		{
			RequireTargetTeam(out targetFlag);
		}

        /// <summary>
        /// Sends the hate parameter to the flag as an OnAttack report and does no sorting here.
        /// </summary>
        protected override void SortHate(BrainCmdParameter param)
        {
            ReportToFlag("OnAttack", param);
        }

		protected override void FightTogether(out List<ActionBase> actionList, out bool needLoop, BrainCmdParameter param)
		{
			actionList = null;
			needLoop = false;
            // A live targetActor or any enabled engage list selects the defense chain. Only a null
            // or dead target with no enabled engage list gives the fight-together chain. Either
            // way actionList ends non-null in this class, and param is not consulted.
            if ((roleCommonObj.targetActor == null || !roleCommonObj.targetActor.IsAlive()) && !HasEnableEngageList())
            {
                BuildActionChainFightTogether(out actionList, out needLoop);
            }
            else
            {
                BuildActionChainDefense(out actionList, out needLoop);
            }
		}

	}
}
