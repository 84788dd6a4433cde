/*
 * A single battle-team member that keeps a current and a previous movement state, an initial
 * position, a target role type and a stop-move switch on top of TeamMember. A move request sets
 * the state to moving and starts a base move only if the member was not already moving; later
 * requests only change the stored target. Fighting and defending set the state to running. The
 * hero flag lookup falls back to this flag when no living hero flag is set. SetFlagInfo hands its
 * own and the enemy's team, building-team and legion lists in from two groups.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role;
using ZensaRix.Res;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public class Flag : TeamMember//战斗队中一个成员
    {
        private Vector3 initPos = Vector3.zero;		//记录战斗队初始化时候的位置
        private int curTargetRoleType = 0;
        private bool b_stopMove = false;

        private EFlagState lastState;
        private EFlagState curState;
        private EFlagActionState mActionState = EFlagActionState.eNone;

        /// <summary>
        /// Backing field for formMono, which fills it from the game object's TeamFormMono component
        /// on first use. While there is no game object the getter returns null, and it keeps trying
        /// on later reads until the field is set.
        /// </summary>
        private TeamFormMono mFormMono = null;
        public TeamFormMono formMono
        {
            get
            {
                if (null == mFormMono)
                {
                    if (null == GetGameObject()) { return null; }
                    mFormMono = GetGameObject().GetComponent(typeof(TeamFormMono)) as TeamFormMono;
                }
                return mFormMono;
            }
        }
        ~Flag() { }

        public Flag(Team aOurTeam, int type, EFlagType isFlag) : base(aOurTeam, type, isFlag)
        {
            // This goes through SetCurStage, so lastState is only written here if eRunnable
            // differs from the field's default value.
            SetCurStage(EFlagState.eRunnable);
        }

        public EFlagActionState ActionState
        {
            get { return mActionState; }
            set { mActionState = value; }
        }

        public void SetBStopMove(bool b)
        {
            b_stopMove = b;
        }
        public bool GetBStopMove()
        {
            return b_stopMove;
        }

        public override void OnDrawGizmos()//绘制Block，视野范围，伤害范围
        {
            // The green sphere is the body radius. The blue (offense) or red ring adds the maximum
            // attack scope, so a radius of 1 and a scope of 4 draw a ring of radius 5. The yellow
            // cube sits 5 units ahead along forward.
            if (roleCommonParam != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(GetPosition(), roleCommonParam.radius);
                if (roleCommonParam.isOffense)
                    Gizmos.color = Color.blue;
                else
                    Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(GetPosition(), roleCommonParam.radius + roleCommonParam.property.max_attack_scope);

                Gizmos.color = Color.yellow;
                Vector3 temp = GetGameObject().transform.forward.normalized * 5f + GetPosition();
                Gizmos.DrawCube(temp, new Vector3(2, 2, 2));
                Gizmos.DrawLine(temp, GetPosition());
            }
        }

        public override void Die()
        {
            if (roleCommonObj != null && roleCommonObj.go != null)
            {
                // The actor's object goes back through Nest's Despawn, and go is cleared so a
                // second Die skips the despawn.
                Nest.GetInstance().Despawn(roleCommonObj.thisActor.GetGameObject());
                roleCommonObj.go = null;
            }

            base.Die();
            // The dead state is set after base.Die, so IsAlive reports false from here on, before
            // Destroy runs.
            isAlive = EDeathState.eDead;
            Destroy();
        }

        public override void Destroy()
        {
           base.Destroy();
        }

        public override bool IsAlive()
        {
            return (EDeathState.eDead == isAlive) ? false : true;
        }

        /// <summary>
        /// This calls the base IsAlive rather than the override above.
        /// </summary>
        public override bool UseEnable()
        {
            return base.IsAlive();
        }

        /// <summary>
        /// 构造
        /// </summary>
        static public Flag CreateInstance(Team aOurTeam, int type, EFlagType isFlag)
        {
            return new Flag(aOurTeam, type, isFlag);
        }

        public void SetCurTargetRoleType(int e)
        {
            this.curTargetRoleType = e;
        }

        public override void Stop()
        {
            base.Stop();

            // After the base stop, the legion battle begin callback is also cleared.
            this.onLegionBattleSEBeginCb = null;
        }

        public int GetCurTargetRoleType()
        {
            return this.curTargetRoleType;
        }

        public EFlagState GetLastStage()
        {
            return this.lastState;
        }

        public EFlagState GetCurStage()
        {
            return this.curState;
        }

        public override void Move2Pos(Vector3 targetPos)
        {
            // Only the first request made while not moving calls base.Move2Pos. During a move the
            // running move is not restarted; only targetPos changes.
            if (GetCurStage() != EFlagState.eMoving)
            {
                SetCurStage(EFlagState.eMoving);
                base.Move2Pos(targetPos);
            }
            else
                roleCommonParam.targetPos = targetPos;
        }

        public void SetGameObjectPos(Vector3 pos)//直接设置到死的底层
        {
            // Without roleCommonObj the call logs a warning and leaves everything unchanged.
            if (roleCommonObj == null) {
                ZensaRix.Util.Logger.LogWarning(" roleCommonObj is Null! ");
                return;
            }

            roleCommonObj.SetGameObjectPostion(pos);

            if (roleCommonObj.navAgent != null) //让navAgent也停止
            {
                roleCommonObj.thisActor.StopNavMeshAgent();
            }
        }

        public void SetCurStage(EFlagState _stage)
        {
            // Repeating the same stage leaves lastState alone, so it always holds the last
            // different stage. For example, Moving, Moving, Running gives lastState Moving.
            if (_stage != curState)
            {
                lastState = curState;
                curState = _stage;
            }
        }

        public void SetInitPos(Vector3 v3)
        {
            initPos = v3;
        }

        private Flag heroFlag;
        public void SetHeroFlag(Flag aHeroFlag) { heroFlag = aHeroFlag; }

        public override ITargetFlag GetHeroFlag()
        {
            // The base result is not used. The hero flag is returned only while it is set and
            // alive; otherwise this flag is returned.
            base.GetHeroFlag();

            if (heroFlag == null || !heroFlag.IsAlive())
                return this;
            else
                return heroFlag;
        }

        public Vector3 GetInitPos() { return initPos; }

        public void SetFlagInfo(Group ourGroup, Group targetGroup)
        {
            // Either group may be null, and that side's lists are then left as they were.
            if (ourGroup != null)
                SetOurFlagInfo(ourGroup.TeamList, ourGroup.BuildingTeamList, ourGroup.LegionList);
            if(targetGroup != null)
                SetEnemyFlagInfo(targetGroup.TeamList, targetGroup.BuildingTeamList, targetGroup.LegionList);
            
        }

        public void SetOurFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            SetOurTeamList(teamList);           
            SetOurBuildingTeamList(buildingTeamList);
            SetOurLegionList(legionList);
        }

        public void SetEnemyFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            SetTargetTeamList(teamList);
            SetTargetBuildingTeamList(buildingTeamList);
            SetTargetLegionList(legionList);
        }

        public  EBuildingFunction GetBuildingFunction(int kind)
        {
            // Kind 3 is the only value that reads the building function; every other kind gives
            // eNone.
            if(kind == 3)
            {
                return GetBuildingFunction(); 
            }
            return EBuildingFunction.eNone;
        }

        public Vector3 GetMemCurTargetPos(int index, ETeamFormType teamFormType)
        {
            if(null == formMono)
            {
                // With no form component, Vector3.up is returned instead of a slot position in the
                // formation.
                return Vector3.up;
            }
            return formMono.GetPosInForm(index, this.GetRoleType(), teamFormType);
        }


        public void Fight(Team targetTeam, string msg = "Fight")
        {
            Fight(msg);
            SetCurStage(EFlagState.eRunning);                //如果在Fight的过程中被Team撞墙而导致随机转换方向，
            // → (那么Team其实会暂停（Team.Update）)，直到该方向上有障碍，这便导致了Bug的出现
            // 修复方案：给Flag在Fight的过程中设置一个State，使得他一直在转弯或者说一直在追击（对应 EFlagState.eRunning）,那么Team便能知道正常地追击，而不是暂停。
            
        }

        public override void Defense()
        {
            base.Defense();
            // This uses the same running state that Fight sets, after the base defense has run.
            SetCurStage(EFlagState.eRunning);
        }

        public override Vector3 GetKillerPosition()
        {
            // This reads roleCommonParam with no null check, so that field must already be set, as
            // it must for SetKillerPos.
            return roleCommonParam.killerPos;
        }

        public override void SetKillerPos(Vector3 pos)
        {
            roleCommonParam.killerPos = pos;
        }
    }
}
