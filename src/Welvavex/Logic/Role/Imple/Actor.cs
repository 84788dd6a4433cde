/*
 * Drives one battle unit: it owns a brain that runs named command scripts, a spawned scene object
 * with animation, nav agent and grid path finder, and the role's parameters and live stats. The
 * constructor picks a brain from the team kind; SetInfo fills spawn data, and Activate then loads
 * the prefab and marks the unit alive. Per frame, UpatePerFrame updates the brain and ticks timed
 * affects about once a second. A normal hit runs StartAttack on the attacker and then OnAttack on
 * the target, which cuts HP through BloodShed and CutBlood and ends in Die or DirectDie. Buffs and
 * affects change stats by resetting to defaults and re-applying what is still active.
 */
using System;
using ZensaRix.Util;
using ZensaRix.Time;
using System.Collections.Generic;

using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.UData;
using Welvavex.Logic.Skill;
using UnityEngine;
using ZensaRix.Event;

namespace Welvavex.Logic.Role.Imple
{
    /// <summary>
    /// Base for every battle unit. Data lives in roleCommonParam (stats, side, formation offset)
    /// and scene objects in roleCommonObj (game object, brain, nav agent, anim manager); both come
    /// through RoleComponentBase, and the constructor replaces roleCommonObj with a fresh object.
    /// The life state moves from eDead before activation, to eFine, then eDance while dying, then
    /// eDead again in Destroy.
    /// </summary>
    public abstract class Actor : RoleComponentBase, IActor, ITargetActor, ITargetFlag, Skill.Impl.SkillTarget, BuffDictionayData
    {
        /// <summary>
        /// Raised from OnAttack with the HP left after the hit and the damage value after miss
        /// zeroing and BloodShed's by-ref changes.
        /// </summary>
        public delegate void NotifyBloodShed(float curHp, float cutHp);
        public delegate void NotifyOnAttack(Welvavex.Logic.BattleTeam.Imple.Team newTargetTeam);
        /// <summary>
        /// Raised from OnHeal with the current HP after healing, then the heal amount as left by
        /// the by-ref heal.
        /// </summary>
        public delegate void NotifyOnHeal( float curHp,float addHp);
        public delegate void OnLegionBattleSEBeginCb();
        public delegate void OnLegionBattleSEEndCb();
        /// <summary>
        /// Only OnAttack calls it, and only for building teams; it gets the building's defense and
        /// may rewrite the damage in place.
        /// </summary>
        public delegate void CalculateDamageWeak(ref float damage, float defense);
        /// <summary>
        /// Both legion battle callbacks are nulled in Die and DirectDie, so a dead unit keeps no
        /// handlers attached.
        /// </summary>
        public OnLegionBattleSEBeginCb onLegionBattleSEBeginCb;
        public OnLegionBattleSEEndCb onLegionBattleSEEndCb;
        public CalculateDamageWeak calculateDamageWeak;
        /// <summary>
        /// Stored and returned through callBackToTeamCb; nothing in this class calls it.
        /// </summary>
        CallBackToTeam callBackToTeam;
        /// <summary>
        /// Filled by SetInfo and used by Activate as the spawn point for the prefab.
        /// </summary>
        protected Vector3 birthPos;
        /// <summary>
        /// Made in the constructor and dropped to null in Destroy. Nearly every forwarding method
        /// checks it for null first.
        /// </summary>
        BrainBase brain;
        /// <summary>
        /// Health bar component, looked up lazily by BloodShed or BloodHeal on the first hit or
        /// heal. Dieing hides it, and Destroy hides it and drops the reference.
        /// </summary>
        EffectBlood blood = null;
        
        /// <summary>
        /// Cast from the team kind at construction. It picks the brain factory, the prefab and
        /// animation factories, the spawn scale and the fly-number anchor name.
        /// </summary>
        private ETeamType ourTeamType;
        /// <summary>
        /// Cached by StartScale and StopScale so the child Animation is only searched once.
        /// </summary>
        Animation scaleAnim = null;
        /// <summary>
        /// Seconds gathered since the last affect tick; UpatePerFrame resets it to 0 after each
        /// tick.
        /// </summary>
        float updateAttachDelay;

        public delegate void CallBackToTeam(string cmd, Actor actor, int id);
        /// <summary>
        /// Starts as eDead, so IsAlive is false until MakeAlive sets eFine.
        /// </summary>
        protected EDeathState isAlive = EDeathState.eDead;
        /// <summary>
        /// Taken from the static counter in the constructor; after ResetCount the next actor gets
        /// 1.
        /// </summary>
        private int id = -1;//血条
        GameObject shield_go = null;
        /// <summary>
        /// 0 or 1 toggle for ScaleSelf: 1 means the stretched scale is in effect and goScaleRec
        /// holds the original.
        /// </summary>
        int scaleCoe = 0;
        /// <summary>
        /// Destroyed and cleared by OnMakeACloneTimerCb.
        /// </summary>
        GameObject cloneGo = null;
        /// <summary>
        /// Holds 70% of the last radius passed to SetSkillMove.
        /// </summary>
        float skillRadius = 7f;
        /// <summary>
        /// Cursor into surroundPosList; GetSurroundPos wraps it to 0 once it passes the last slot.
        /// </summary>
        int surroundPosIndex = 0;
        /// <summary>
        /// Number of slots CalculateOnAttackPos built, including the first one.
        /// </summary>
        int surroundMaxPos = 0;
        /// <summary>
        /// Step count for the rotating attack position; ClearOnAttackPosition sets it back to 0.
        /// </summary>
        int curDegIndex = 0;
        /// <summary>
        /// Created once in OnAttack and reused for every later be-hit event from this actor.
        /// </summary>
        Event_RoleBeHit eventBeHit;

        /// <summary>
        /// Last buff id handed out by ChangeActorProperty, so the next id is one higher.
        /// </summary>
        public int buffIndex = 0;

        private Welvavex.Logic.BattleTeam.EFlagType isFlag = Welvavex.Logic.BattleTeam.EFlagType.eSoldier;
        /// <summary>
        /// Maps each timed affect to the number of ticks it has run. Only affects with a positive
        /// Duration are stored; Stop clears the whole map.
        /// </summary>
        private Dictionary<AffectData, float> realAffectList = new Dictionary<AffectData, float>();
        /// <summary>
        /// Status ids from skills' attached_status. It may hold the same id more than once and is
        /// capped at 32 entries by AddState.
        /// </summary>
        private List<int> stateContainer = new List<int>();
        /// <summary>
        /// Gates the be-hit fly number and be-hit event in OnAttack for hits that are not skills.
        /// </summary>
        private bool roleBeHitEnable = true;

        /// <summary>
        /// Static counter shared by every Actor instance; it only grows until ResetCount.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// Copies offense state, side, role type and show type from the team, numbers the actor and
        /// builds its brain; the model is not loaded here, as Activate does that later. _isFlag
        /// defaults to a soldier.
        /// </summary>
        public Actor(Welvavex.Logic.BattleTeam.Imple.Team aOurTeam, int aRoleType, Welvavex.Logic.BattleTeam.EFlagType _isFlag = Welvavex.Logic.BattleTeam.EFlagType.eSoldier)
        {
            roleCommonObj = new RoleCommonObject();
            roleCommonParam.isOffense = aOurTeam.GroupState == EGroupState.eOffense;
            roleCommonParam.playerSide = aOurTeam.GetPlayerSide();
            roleCommonParam.roleType = aRoleType;
            roleCommonParam.showType = aOurTeam.showType;

            // Pre-increment, so the first actor after ResetCount gets id 1 and ids stay positive.
            this.id = ++Actor.count;

            this.isFlag = _isFlag;
            this.ourTeamType = (ETeamType)aOurTeam.GetKind();

            // Building teams get a building brain and all other kinds a role brain; either factory
            // also gets the flag type.
            if (this.ourTeamType != ETeamType.eBuilding)
            {
                this.brain = BrainFactory.GetRoleBrainComponent(aOurTeam.GetTeamRoleType(), this, this.isFlag);
            }
            else
            {
                this.brain = BrainFactory.GetBuildingBrainComponent(aOurTeam.GetTeamRoleType(), this, this.isFlag);
            }
            // When the factory returns no brain, roleCommonObj gets neither brain nor thisActor
            // here and Init is skipped; MakeAlive sets thisActor later.
            if (null != this.brain)
            {
                roleCommonObj.brain = this.brain;
                roleCommonObj.thisActor = this;
                this.brain.Init(aOurTeam);
            }
        }

        #region 外部设置“盾”模型

        /// <summary>
        /// Angle stored by SetTurnAround and handed back unchanged by GetTurnAround.
        /// </summary>
        Vector3 turnAround = Vector3.zero;
        /// <summary>
        /// Cleared by ClearOnAttackPosition together with the rotation state.
        /// </summary>
        private Dictionary<float, List<Vector3>> onAttackPosDic = new Dictionary<float, List<Vector3>>();

        public CallBackToTeam callBackToTeamCb
        {
            get { return callBackToTeam; }
            set { callBackToTeam = value;}
        }

        /// <summary>
        /// num is written to the stats' shield value. go_name names an effect loaded from the
        /// "Effect/" folder at the actor's position and attached to the actor's object at its local
        /// origin.
        /// </summary>
        public void SetShieldGo(string go_name, float num)
        {
            GetProperty().shield = num;
            // The effect is skipped only for the literal "NULL" name. The shield value is set
            // before this check either way. go_name.Length is read before the null test, so a null
            // name throws.
            if (go_name.Length != 0 && go_name != null && go_name.Equals("NULL")) return;
            // The callback runs whenever the scene effect finishes loading, not right away, so
            // shield_go stays null until then.
            EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + go_name, GetPosition(), 0f, (root_hit) =>
            {
                // The effect loads asynchronously. If the actor object is gone by then, the effect
                // is kept in shield_go but left unparented.
                shield_go = root_hit;
                if (GetGameObject() == null) return;
                shield_go.transform.parent = GetGameObject().transform;
                shield_go.transform.localPosition = Vector3.zero;
            });
        }

        /// <summary>
        /// Counterpart to SetShieldGo: zeroes the shield value and destroys the loaded effect
        /// object if one exists.
        /// </summary>
        public void ClearShieldGo()
        {
            GetProperty().shield = 0;
            if (shield_go != null)
            {
                GameObject.Destroy(shield_go);
                shield_go = null;
            }
        }

        #endregion

        /// <summary>
        /// Order matters: the death notice fires first, while IsAlive still shows whether the actor
        /// had died; the state is then forced to eDead; then the health bar is hidden, the brain
        /// destroyed and gizmos detached, before the base cleanup. An actor still in eFine when
        /// destroyed sends no death notice.
        /// </summary>
        public override void Destroy()
        {
            
            // Notifies death only when the actor is not alive, then clears the callback so it
            // fires at most once.
            if (!IsAlive() && null != notifyDieCb)
            {
                notifyDieCb(GetID());
                notifyDieCb = null;
            }
            
            // Destroy forces the fully dead state, so a dying actor stops counting as dying.
            isAlive = EDeathState.eDead;
            // Clearing the reference makes BloodShed or BloodHeal look the bar up again if the
            // actor is used once more.
            if (null != blood)
            {
                blood.DisplayBlood(false);
                blood = null;
            }
            // The brain is destroyed and then set to null in every case, so every brain-forwarding
            // method becomes a no-op after Destroy.
            if (null != this.brain)
            {
                
                this.brain.Destroy();
            }
            
            this.brain = null;
            // Only detached when a mono handler exists, which LoadRolePrefab creates; actors never
            // activated skip it.
            if(roleCommonObj != null && null != roleCommonObj.roleMonoHandler)
                roleCommonObj.roleMonoHandler.DetachOnDrawGizmos(OnDrawGizmos);

         
            base.Destroy();
			
        }

        /// <summary>
        /// No-op hook for subclasses; Destroy detaches it from the mono handler.
        /// </summary>
        public virtual void OnDrawGizmos() { }

        public int GetID()
        {
            return this.id;
        }

        /// <summary>
        /// Ids start again from 1 afterwards, so ids are only unique between resets.
        /// </summary>
        public static void ResetCount() { Actor.count = 0; }

        #region Brain.Script调用公用接口

        /// <summary>
        /// Returns -1 when there is no team, and also once the actor is dying or dead, because
        /// GetOurTeam returns null then.
        /// </summary>
        public int GetLegionId()
        {
            if (this.GetOurTeam() != null)
            {
                return this.GetOurTeam().LegionId;
            }
            return -1;
        }
        /// <summary>
        /// Restores the default move speed by running SpeedUp with a factor of 1.
        /// </summary>
        public void initParam()
        {
            SpeedUp(1f,true);          
        }
        /// <summary>
        /// Sets moveSpeed to defaultMoveSpeed times multiple and pushes it to the nav agent.
        /// Example: default 4 and multiple 1.5 give 6; calling again with 2 gives 8, not 12.
        /// </summary>
        public void SpeedUp(float multiple, bool useLess = false)
        {
			// Actors without a nav agent are skipped entirely, and their moveSpeed is left as it
			// is.
			if(roleCommonObj == null || null == roleCommonObj.navAgent)
				return;
            // Speed is always reset from the default before multiplying, so repeated calls do not
            // compound. initParam passes 1, which restores the default speed.
            roleCommonParam.property.moveSpeed = roleCommonParam.property.defaultMoveSpeed;
            roleCommonParam.property.moveSpeed *= multiple;

            // The nav agent is updated through roleCommonObj so its speed matches the stored stat.
            roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
        }
        public Vector3 GetBirthPosition()
        {
            return this.birthPos;
        }
        //设置最大engage数量
        public int GetMaxEngage()
        {
            // Falls back to 1 when the parameters or stats are missing.
            if (roleCommonParam != null && roleCommonParam.property!=null)
            {
                return roleCommonParam.property.MaxEngage;                          
            }
            else
            {
                return 1;
            }
        }
        //获得英雄标识
        public virtual ITargetFlag GetHeroFlag()
        {
            // Base actors return null; subclasses that have a hero flag override this.
            return null;
        }

        /// <summary>
        /// actor的数据初始化
        /// </summary>
        public void SetInfo(Welvavex.Logic.BattleTeam.Imple.Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 birthPos, int teamNumber)
        {
            // Must run before Activate, which reads roleType, roleLevel and birthPos. The level
            // comes from the team grade and the color from the team.
            roleCommonParam.roleColor = aOurTeam.GetTeamRoleColor();
            roleCommonParam.roleLevel = aOurTeam.GetTeamGrade();
            roleCommonParam.relaPosInForm = posInForm;
            roleCommonParam.soldierCarceer = aOurTeam.soldierCarceer;
            roleCommonParam.teamNumber = teamNumber;
            this.birthPos = birthPos;
        }
        /// <summary>
        /// 通知brain目标发生变化
        /// </summary>
        public void ReSetTarget(Welvavex.Logic.BattleTeam.TeamBase _targetTeam,float priority = 0f)
        {
            // Like most forwarding methods below, the call is dropped without notice when there is
            // no brain or the actor is dying or dead.
            if (null != brain && this.IsAlive())
            {
                this.brain.ReSetTarget(_targetTeam,priority);
            }
        }

        /// <summary>
        /// 清除仇恨列表
        /// </summary>
        public void ClearHateList()
        {
            if (null != brain && this.IsAlive())
            {
                this.brain.ClearHateList();
            }
        }

        /// <summary>
        /// 每帧调用update刷新角色状态
        /// </summary>
        public void Update()
        {
            // Fresh is gated on IsAlive here, while UpatePerFrame calls brain.Update even for a
            // dying actor as long as the brain exists.
            if (roleCommonObj != null && this.IsAlive() && null != brain)
            {
                this.brain.Fresh();
            }
        }

        //角色每帧调用
        public void UpatePerFrame()
        {
            // MakeAlive attaches this method to the mono handler's update, so it runs each frame
            // from activation on.
            if (null != brain)
            {
                brain.Update();
            }
            // Attached affects tick about once per second. The delay accumulates until it passes 1
            // s, then resets to 0. Duration is therefore counted in these ticks.
            if (1f >= updateAttachDelay)
            {
                updateAttachDelay += ZensaRix.Time.Clock.GetInstance().SysDeltaTimeSec;
                return;
            }

            // Example: at 60 frames per second the delay passes 1 after about 61 frames; the tick
            // frame itself adds no time because it resets and ticks instead.
            updateAttachDelay = 0;
            UpdateAttachAffect();
        }

        /// <summary>
        /// 新的集团目标出现
        /// </summary>
        /// <param name="_targetLegion"></param>
        public void NewTarget(Welvavex.Logic.BattleTeam.Legion _targetLegion, bool setToTop = false)
        {
            // setToTop is handed to the brain unchanged; the method is ignored when the actor is
            // not alive.
            if (null != brain && this.IsAlive())
            {
                this.brain.NewTarget(_targetLegion, setToTop);
            }
        }

        //判定当前血量是否为满血
        public bool IsHpFull()
        {
            // Exact float comparison, so any HP a fraction below maxHp counts as not full.
            if (roleCommonParam != null)
            {
                return roleCommonParam.property.mHealth == roleCommonParam.property.maxHp;
            }
            return false;
        }

        //判断actor当前位于编队中的正确位置
        public bool IsOnPosition()
        {
            // Needs a center flag; the target slot is the flag position plus the stored formation
            // offset relaPosInForm.
            Vector3 actorPos = this.GetPosition();
            Vector3 teamPos = this.GetCenterFlag().GetPosition();
            // Heights are matched so that only the horizontal offset to the formation slot counts.
            // A distance under 2 units means the actor is on its slot.
            teamPos.y = actorPos.y;//重设team的高度

            // Example: actor at (10,0,0), flag at (0,5,0) lowered to y 0, offset (9,0,0): distance
            // 1, so the actor is on its slot.
            float distance = Vector3.Distance(actorPos, (teamPos + this.roleCommonParam.relaPosInForm));
            bool b = false;
            if (distance < 2f && distance > -2f)//在一定范围内判定为actor在编队中的正确位置
            {
                b = true;
            }
            return b;
        }

        //获取角色属性
        public Property GetProperty()
        {
            // Returns null only when the parameters object itself is missing.
            if (roleCommonParam != null)
            {
                return roleCommonParam.property;
            }
            return null;
        }

        /// <summary>
        /// When parameters are missing it asserts and then falls back to player A.
        /// </summary>
        public EPlayerSide GetActorPlayerSide()
        {
            if (null == roleCommonParam)
            {
                Logger.Assert(null != roleCommonParam, "" + this.GetType().ToString() + " roleCommonParam is null!!!");
                return EPlayerSide.ePlayerA;
            }
            else
            {
                return this.roleCommonParam.playerSide;
            }
        }

        //设置中心标志物
        public void SetCenterFlag(Welvavex.Logic.BattleTeam.Imple.Flag centerFlag)
        {
            // The center flag is the object StartAttack scales stats on and reads the damage from,
            // and IsOnPosition measures the formation slot from.
            this.roleCommonObj.centerFlag = centerFlag;
        }

        //获取中心标志物
        public ITargetFlag GetCenterFlag()
        {
            // Null when roleCommonObj is missing or no flag was set.
            if (roleCommonObj != null)
            {
                return roleCommonObj.centerFlag;
            }
            return null;
        }

        /// <summary>
        /// Goes through the team's legion, so it is null once the actor is dying or dead.
        /// </summary>
        public ITargetFlag GetLegionCenterFlag()
        {
            if (GetOurTeam() != null && GetOurTeam().OurLegion != null)
            {
                return this.GetOurTeam().OurLegion.GetCenterFlag();
            }
            return null;
        }

        /// <summary>
        /// 获取brain的数据,此方法为targetActor预留
        /// </summary>
        public object GetCenterData(ECenterDataType dataType, string cmd)
        {
            // Logs a warning and returns null when there is no brain or the actor is not alive.
            if (null == this.brain || !this.IsAlive())
            {
                ZensaRix.Util.Logger.LogWarning(" Actor is Null on GetCenterData! ");
                return null;
            }

            return this.brain.GetCenterData(dataType, cmd);
        }

        public GridPathNode GetCurGridNode()
        {
            if (roleCommonObj != null)
            {
                // Delegates to roleCommonObj, which tracks the node on the path grid.
                return roleCommonObj.GetCurGridNode();

            }
            return null;
        }
        //设置角色半径
        public void SetRadius(float radius)
        {
            // Also mirrors the radius as text in the mono handler's tempStr for inspection. The
            // nav agent radius is only updated when EnableCollisionDetection(true) copies this
            // value.
            roleCommonParam.radius = radius;
            if (null != roleCommonObj.go)
            {
                roleCommonObj.go.GetComponent<RoleMonoHandler>().tempStr = radius.ToString();
            }
        }

        /// <summary>
        /// 修改NavMeshAgent的碰撞半径
        /// </summary>
        /// <param name="r"></param>
        public void SetNavMeshRadius(float r)
        {
            // Sets the agent radius directly, bypassing roleCommonParam.radius; skipped when there
            // is no agent.
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.navAgent.radius = r;
            }
        }

        /// <summary>
        /// Both the grid destination and the nav agent destination are set to the current position,
        /// so both path systems stop at once.
        /// </summary>
        public void StopNavMeshAgent()
        {
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.SetGridDestination(GetPosition());
                roleCommonObj.navAgent.SetDestination(GetPosition());
            }
        }

        /// <summary>
        /// After the component is destroyed, navAgent is null and every nav-related method here
        /// skips its work.
        /// </summary>
        public void RemoveNavMesh()
        {
            if (null != roleCommonObj.navAgent)
            {
                GameObject.Destroy(roleCommonObj.navAgent);
                roleCommonObj.navAgent = null;
            }
        }

        /// <summary>
        /// Returns the live agent radius when one exists.
        /// </summary>
        public float GetNavMeshRadius()
        {
            if (roleCommonObj != null && null != roleCommonObj.navAgent)
            {
                return roleCommonObj.navAgent.radius;
            }
            // Without a nav agent the radius falls back to 7.
            return 7f;
        }

        //获取角色半径
        public float GetRadius()
        {
            // Returns the radius stored by SetRadius, which MakeAlive sets to 0 on activation.
            return roleCommonParam.radius;
        }

        public void SetIsFlag(Welvavex.Logic.BattleTeam.EFlagType _isFlag)
        {
            // Changes only the stored flag type; the brain, prefab and scale chosen from it at
            // creation stay as they were.
            this.isFlag = _isFlag;
        }

        public Welvavex.Logic.BattleTeam.EFlagType IsFlag()
        {
            return this.isFlag;
        }

        //设置目标集团
        public void SetTargetLegion(Welvavex.Logic.BattleTeam.Legion aTargetLegion)
        {
            // Ignored unless the actor is alive and has a brain.
            if (this.IsAlive() && null != brain)
            {
                this.brain.SetTargetLegion(aTargetLegion);
            }
        }

        //设置目标队伍
        public void SetTargetTeamList(List<Welvavex.Logic.BattleTeam.Imple.Team> teamList)
        {
            if (null != this.brain && this.IsAlive())
            {
                // The list is passed to the brain as is; nothing is copied here.
                this.brain.SetTargetTeamList(teamList);
            }
        }

        //设置目标集团
        public void SetTargetLegionList(List<Welvavex.Logic.BattleTeam.Legion> targetLegionList)
        {
            if (null != this.brain && this.IsAlive())
            {
                // Stored on the brain as its target legion list, only while alive.
                this.brain.TargetLegionlist = targetLegionList;
            }
        }
        //设置我方所有集团
        public void SetOurLegionList(List<Welvavex.Logic.BattleTeam.Legion> aOurLegionList)
        {
            if (null != this.brain && this.IsAlive())
            {
                // Stored on the brain as its own-side legion list, only while alive.
                this.brain.OurLegionList = aOurLegionList;
            }
        }

        //返回目标队伍列表
        public List<Welvavex.Logic.BattleTeam.Imple.Team> GetTargetTeamList()
        {
            if (null != this.brain && this.IsAlive())
            {
                // Returns null for a dying or dead actor even if the brain still holds a list.
                return this.brain.GetTargetTeamList();
            }
            return null;
        }

        //返回己方队伍列表
        public List<Welvavex.Logic.BattleTeam.Imple.Team> GetOurTeamList()
        {
            if (null != this.brain && this.IsAlive())
            {
                // Returns null when there is no brain or the actor is not alive.
                return this.brain.GetOurTeamList();
            }
            return null;
        }

        //设置己方目标队伍
        public void SetOurTeamList(List<Welvavex.Logic.BattleTeam.Imple.Team> teamList)
        {
            if (null != this.brain && this.IsAlive())
            {
                // Forwarded to the brain only while the actor is alive.
                this.brain.SetOurTeamList(teamList);
            }
        }

        public void SetOurBuildingTeamList(List<Welvavex.Logic.BattleTeam.Imple.Team> teamList)
        {
            // Unlike the team setters above, both building list setters work even when the actor
            // is not alive, needing only a brain.
            if (null != this.brain)
            {
                this.brain.BuildingTeamList = teamList;
            }
        }
        public void SetTargetBuildingTeamList(List<Welvavex.Logic.BattleTeam.Imple.Team> teamList)
        {
            if (null != this.brain)
            {
                this.brain.TargetBuildingTeamList = teamList;
            }
        }

        //设置己方队伍
        public void SetOurTeam(Welvavex.Logic.BattleTeam.Imple.Team team)
        {
            if (null != this.brain && this.IsAlive())
            {
                // Forwarded only while the actor is alive.
                this.brain.SetOurTeam(team);
            }
        }

        //返回队伍
        public Welvavex.Logic.BattleTeam.Imple.Team GetOurTeam()
        {
            // Returns null as soon as Dieing runs, so code running during or after death must use
            // GetOurTeamEvenDead.
            if (null != this.brain && this.IsAlive())
            {
                return this.brain.GetOurTeam();
            }
            return null;
        }
        private Welvavex.Logic.BattleTeam.Imple.Team GetOurTeamEvenDead()
        {
            if (null != this.brain)
            {                
                // Needs only a brain, so it still returns the team in the eDance phase and after
                // Die.
                return this.brain.GetOurTeam();
            }
            return null;
        }
        public void SetOurLegion(Welvavex.Logic.BattleTeam.Legion legion)
        {
            if (null != this.brain && this.IsAlive())
            {
                // Forwarded only while the actor is alive.
                this.brain.OurLegion = legion;
            }
        }

        //获取攻击目标Flag
        public ITargetFlag GetTargetFlag()
        {
            // Read straight from roleCommonObj, with no alive check.
            return roleCommonObj.targetFlag;
        }

        /// <summary>
        /// 获取攻击目标Actor
        /// </summary>
        /// <returns></returns>
        public ITargetActor GetTargetActor()
        {
            // Read straight from roleCommonObj; GetOnAttackPosition compares enemies against this
            // value.
            return this.roleCommonObj.targetActor;
        }

        //获取目标队伍
        public Welvavex.Logic.BattleTeam.Imple.Team GetTargetTeam()
        {
            if (null != this.brain && this.IsAlive())
            {
                // Null once the actor is not alive.
                return this.brain.GetTargetTeam();
            }
            return null;
        }

        //获取GameObject
        public GameObject GetGameObject()
        {
            // Null before the prefab is loaded or when roleCommonObj is missing.
            if (roleCommonObj != null)
            {
                return roleCommonObj.go;
            }
            return null;
        }
        /// <summary>
        /// Returns the child object used as the anchor for floating numbers; null only when there
        /// is no game object.
        /// </summary>
        public GameObject GetFlyNumLoc()
        {
            if (null != this.GetGameObject())
            {
                // Towers and other units use differently named anchor children. Either is searched
                // under Cube first, then at the root. A missing anchor throws on tran.gameObject.
                string fly_num_loc = this.ourTeamType == ETeamType.eBuilding ? "FlyNumLoc_Tower" : "FlyNumLoc";
                Transform tran = this.GetGameObject().transform.FindChild("Cube/" + fly_num_loc);
                if(null == tran)
                    tran = this.GetGameObject().transform.FindChild(fly_num_loc);
                // Search order is Cube child first, then root.
                return tran.gameObject;
            }
            return null;
        }
        /// <summary>
        /// 比如：牢房、战车 的功能
        /// </summary>
        /// <returns></returns>
        public EBuildingFunction GetBuildingFunction()
        {
            // Only tower-flag brains report a building function; every other brain gives eNone.
            BrainTowerFlag brain = this.brain as BrainTowerFlag;
            if (null != brain)
            {
                return brain.BuildingFunciton;
            }
            return EBuildingFunction.eNone;
        }

        //角色激活
        public void Activate(bool isAlive = true)
        {
            // Must follow SetInfo. The prefab and mono handler are created before MakeAlive, which
            // attaches the per-frame update to that handler.
            LoadRolePrefab(roleCommonParam.roleType, roleCommonParam.roleLevel, birthPos, isAlive);
            MakeAlive(isAlive);
        }

        //获取位置信息
        public Vector3 GetPosition()
        {
            // A missing game object logs through Logger and yields the zero vector.
            Vector3 vPos = Vector3.zero;
            if (roleCommonObj == null)
            {
                return Vector3.zero;
            }
            if (null != roleCommonObj.go)
            {
                vPos = roleCommonObj.go.transform.position;
                
            }
            else
            {
                Logger.Assert(true, roleCommonParam.roleType.ToString());
            }
            return vPos;
        }
        //设置位置信息
        public void SetActorPosition(Vector3 pos)
        {
            // Moves the transform directly, without going through the nav agent or the grid.
            if (roleCommonObj != null && null != roleCommonObj.go)
            {
                roleCommonObj.go.transform.position = (pos);                                
            }
        }


        /// <summary>
        /// FIFO pair: timer ids in start order, and the position each timer will apply when it
        /// fires.
        /// </summary>
        List<int> setPosDelayTimeIdList = new List<int>();
        Dictionary<int, Vector3> delayMovePosDic = new Dictionary<int, Vector3>();

        /// <summary>
        ///  延迟设置位置信息
        ///  delay 单位 ： 微秒
        /// </summary>     
        /// <param name="pos"></param>
        public void SetActorPositionDelay(Vector3 pos, int delay)
        {
           //创建、绑定、开始定时器
            int time_id = -1;
            // Each delayed move gets its own timer. The callback always consumes the oldest entry
            // in the list, so timers are assumed to fire in creation order.
            TimerFactory.GetInstance().Create(delay, OnSetActorPositionDelayTimeCb, out time_id);
            // Each delayed move starts its own timer right away and queues its id and position;
            // OnSetActorPositionDelayTimeCb later removes both and moves the actor.
            TimerFactory.GetInstance().Start(time_id);
            setPosDelayTimeIdList.Add(time_id);
            delayMovePosDic.Add(time_id, pos);
        }

        /// <summary>
        /// Original local scale saved by ScaleSelf before stretching, restored on the next toggle.
        /// </summary>
        Vector3 goScaleRec = Vector3.zero;
        /// <summary>
        /// Pushes the actor outward from its center flag by a delayed move. The goEffectCenter
        /// argument is replaced by the flag position, so only the flag counts as center.
        /// </summary>
        public void SetSkillMove(Vector3 goEffectCenter, float aSkillRadius) 
        {
            if (this.GetCenterFlag() == null)
                return;

            // Nothing happens when the skill radius does not reach past the center flag's own
            // radius.
            if (aSkillRadius <= this.GetCenterFlag().GetRadius())
                return;  

            goEffectCenter = this.GetCenterFlag().GetPosition();

            int time = 0;          
            Vector3 thisVector = Vector3.zero;
            Vector3 actorPos =this.GetPosition();
            Vector3 lookAderness = Vector3.zero;           
            // Example: a skill radius of 10 gives a ring distance of 7.
            skillRadius = aSkillRadius * 0.7f;           
            
            // The loop runs exactly once, so one delayed move at 800 ms is scheduled. The target
            // is placed at 70% of the skill radius, minus half of a random 1 to 4.
            for (int i = 0; i < 1; i++)
            {
                // The int overload of Random.Range gives 1 to 4.
                float a = UnityEngine.Random.Range(1, 5);
                time = (i * 200) + 800;

                thisVector = actorPos - goEffectCenter;
                lookAderness = thisVector.normalized;
                // Example: radius 10 and a = 3 place the target 7 - 1.5 = 5.5 from the flag, along
                // the line from flag to actor.
                actorPos = goEffectCenter + (lookAderness) * (skillRadius - 0.5f * a);
                // With i = 0 the time is 800, handed to SetActorPositionDelay as its delay.
                SetActorPositionDelay(actorPos, time);
            }
        }
        /// <summary>
        /// Built once by GetSurroundPos and kept for the actor's lifetime, so later calls return
        /// slots from the first ring even with a new targetPos or radius.
        /// </summary>
        List<Vector3> surroundPosList =new List<Vector3>();
        /// <summary>
        /// Returns the next free-standing slot around targetPos. Example: with 6 slots, calls
        /// return slots 0,1,2,3,4,5,0,1 and so on.
        /// </summary>
        public Vector3 GetSurroundPos(Vector3 targetPos, float radius, float roleRadius)
        {
            Vector3 resultPos = Vector3.zero;

            // The first call builds the whole ring of surround positions from the actor's current
            // direction and returns the first one. Later calls cycle through the ring, wrapping to
            // 0.
            if (0 >= surroundPosList.Count)
            {
                Vector3 newVector = this.GetPosition() - targetPos;
                // The first slot sits on the line from target to actor, radius plus own radius
                // away from the target.
                resultPos = newVector.normalized * (radius + this.GetRadius()) + targetPos;
                surroundPosList.Add(resultPos);
                surroundMaxPos = CalculateOnAttackPos(resultPos, targetPos, surroundPosList, radius, roleRadius);
                surroundPosIndex++;
                return resultPos;
            }

            // surroundMaxPos is the full slot count, so the index wraps when it reaches the count.
            if (surroundPosIndex > surroundMaxPos -1)
            {
                surroundPosIndex = 0;
            }
            resultPos = surroundPosList[surroundPosIndex++];
            return resultPos;
            
        }

        public void ScaleSelf(WrapMode wrapMode = WrapMode.Once)
        {
            // Only runs while alive and loaded; it also needs a brain with a team to check for
            // buildings.
            if (null != roleCommonObj && null != roleCommonObj.go && this.IsAlive())
            {
                if ((ETeamType)this.brain.GetOurTeam().GetKind() == ETeamType.eBuilding)
                {
                    return;
                }

                // Toggles the model between normal and 1.5x height. The original scale is saved on
                // the first toggle and restored on the second. Buildings are never scaled.
                if (0 == scaleCoe)
                {
                    scaleCoe = 1;
                    goScaleRec = roleCommonObj.go.transform.transform.localScale;
                    roleCommonObj.go.transform.localScale = new Vector3(goScaleRec.x, goScaleRec.y * 1.5f, goScaleRec.z);
                }
                else
                {
                    scaleCoe = 0;
                    roleCommonObj.go.transform.localScale = goScaleRec;
                }
            }
        }

        /// <summary>
        /// Timer callback that removes the clone object if one is present.
        /// </summary>
        void OnMakeACloneTimerCb()
        {
            if (null != cloneGo)
            {
                GameObject.Destroy(cloneGo);
                cloneGo = null;
            }
        }

        /// <summary>
        /// Plays the "TeamScale" clip once on the first Animation found in children; a missing clip
        /// is skipped silently, a missing Animation logs a warning.
        /// </summary>
        void StartScale()
        {
            if (null != roleCommonObj && null != roleCommonObj.go && this.IsAlive())
            {
                scaleAnim = roleCommonObj.go.GetComponentInChildren(typeof(Animation)) as Animation;
                if (null == scaleAnim)
                {
                    ZensaRix.Util.Logger.LogWarning(" ScaleAnim is Null! ");
                    return;
                }
                AnimationState animState = scaleAnim[scaleAnimName];
                if (null != animState)
                {
                    animState.wrapMode = WrapMode.Once;
                    scaleAnim.Play(scaleAnimName);
                }
            }
        }

        /// <summary>
        /// Plays the same clip as StartScale once; it looks up the Animation if StartScale has not
        /// cached it, and has no alive check.
        /// </summary>
        public void StopScale()
        {
            if (null != roleCommonObj && null != roleCommonObj.go)
            {
                if (null == scaleAnim)
                {
                    scaleAnim = roleCommonObj.go.GetComponentInChildren(typeof(Animation)) as Animation;
                }

                if (null != scaleAnim)
                {
                    AnimationState animState = scaleAnim[scaleAnimName];
                    if (null != animState)
                    {
                        animState.wrapMode = WrapMode.Once;
                        scaleAnim.Play(scaleAnimName);
                    }
                }
            }
        }

        //获取目标点
        public Vector3 GetTargetPosition(bool onGrid = false)
        {
            // Starts from the stored target position, which LoadRolePrefab sets to the spawn
            // point.
            Vector3 vPos = Vector3.zero;
            vPos = roleCommonParam.targetPos;
            if (onGrid)
            {
                GridPathNode node = GridPathMapMono.GetInstance().GetGridNodeByVector3(vPos);
                // With onGrid, the point is snapped to its grid node and keeps its own height.
                vPos = GridPathMapMono.GetInstance().GetVector3ByNode(node, vPos.y);
            }
            return vPos;
        }
        /// <summary>
        /// Clip name used by StartScale and StopScale.
        /// </summary>
        private string scaleAnimName = "TeamScale";
        /// <summary>
        /// When enemyActor is the current target, the point lies on the line toward targetPos,
        /// attackRadius plus own radius away. Example: actor at origin, target at (10,0,0), attack
        /// 2, radius 1 gives (3,0,0); with distance 5 that is returned, with distance 1 it shrinks
        /// to (1,0,0).
        /// </summary>
        public Vector3 GetOnAttackPosition(ITargetActor enemyActor,ITargetFlag iTargetFlag, Vector3 targetPos, float attackRadius, float roleRadius, float distance = 0f)
        {
            if (roleCommonObj.targetActor == enemyActor)
            {
                Vector3 attackPos = (targetPos - this.GetPosition()).normalized * (attackRadius + this.GetRadius()) + this.GetPosition();
                if (attackRadius < distance)
                {
                    return attackPos;
                }
                return (attackPos - this.GetPosition()).normalized * distance + this.GetPosition();
            }
            else
            {
                // Any other enemy uses the rotating overload, which keeps state between calls.
                return GetOnAttackPosition(targetPos, iTargetFlag.GetPosition(), attackRadius, roleRadius, distance);
            }
        }

        /// <summary>
        /// Makes the next rotating GetOnAttackPosition call start fresh from the direction to the
        /// target.
        /// </summary>
        public void ClearOnAttackPosition()
        {
            this.onAttackPosDic.Clear();
            this.firstD = Vector3.up;
            curDegIndex = 0;

        }
        /// <summary>
        /// firstD is the first offset from the actor; Vector3.up marks it as not yet set.
        /// </summary>
        Vector3 firstD = Vector3.up;
        /// <summary>
        /// Offset from the last call; each step rotates this value further.
        /// </summary>
        Vector3 curDeg = Vector3.up;
        /// <summary>
        /// Base step in degrees for the rotating attack position.
        /// </summary>
        float perDeg = 10.0f;
        Quaternion perQua = Quaternion.identity;
        /// <summary>
        /// Returns a point around the actor itself, not around the target, offset by the current
        /// rotated vector.
        /// </summary>
        public Vector3 GetOnAttackPosition(Vector3 targetPos, Vector3 targetFlagPos, float attackRadius, float roleRadius, float distance = 0f)
        {            
            // Vector3.up is the "unset" marker for firstD; ClearOnAttackPosition restores it. The
            // first call faces the target at radius plus attack range, and later calls rotate that
            // offset in 10° steps.
            if (Vector3.up == firstD)
            {
                // The offset length is own radius plus attackRadius, and the direction points at
                // targetPos.
                firstD = (targetPos - GetPosition()).normalized * (GetRadius() + attackRadius);
                perQua.eulerAngles = new Vector3(0f, perDeg, 0f);
                curDeg = firstD;

                return firstD + GetPosition();
            }
            // Counting starts at 1 on the second call.
            curDegIndex++;

            // Even indices turn by +perDeg*index/2 and odd ones by -perDeg*(index+0.5). Each
            // rotation is applied to the previous vector, so the angles accumulate instead of
            // being absolute.
            if (0 == curDegIndex % 2)
            {
                perQua.eulerAngles = new Vector3(0f, perDeg * (curDegIndex * 0.5f), 0f);

                curDeg = perQua * curDeg;
            }
            else
            {
                perQua.eulerAngles = new Vector3(0f, perDeg * -1 *(curDegIndex + 0.5f));

                curDeg = perQua * curDeg;
            }
            // Example of the accumulation from the first direction: -15°, then -5°, -40°, -20°,
            // -75°, and so on.
            return curDeg + GetPosition();                      
        }
        /// <summary>
        /// Vector3.up marks that no first team attack position exists yet.
        /// </summary>
        Vector3 firstAttackPos = Vector3.up;
        Vector3 curAttackPos = Vector3.up;
        /// <summary>
        /// Multiplier on every team and flag attack radius; it stays at 1 in this class.
        /// </summary>
        float radiusFactor = 1.0f;
        /// <summary>
        /// First call: a point toward targetPos at roleRadius plus own radius plus attackRadius.
        /// Example: 1, 1 and 2 give a distance of 4; later calls drop to 2 and turn a quarter turn
        /// each time.
        /// </summary>
        public Vector3 GetOnAttackPostionFromTeam(Vector3 targetPos, float roleY, float attackRadius, float roleRadius, float round = 1.0f)
        {
            if (Vector3.up == firstAttackPos)
            {
                firstAttackPos = (targetPos - GetPosition()).normalized * (roleRadius + GetRadius() + attackRadius) * radiusFactor + GetPosition();
                curAttackPos = firstAttackPos;
                return firstAttackPos;
            }
            // The quaternion (0, 0.707, 0, 0.707) turns 90° about Y, so each call after the first
            // moves a quarter turn around the actor. The radius here drops the attack range.
            curAttackPos = (new Quaternion(0f, 0.707f, 0f, 0.707f)) * (curAttackPos - GetPosition()).normalized * (roleRadius + GetRadius()) * radiusFactor + GetPosition();
            // 0.707 stands in for the square root of one half, so the quaternion is nearly a unit
            // rotation.
            return curAttackPos;
        }

        /// <summary>
        /// Sets firstAttackPos and curAttackPos from the enemy's position, so a following
        /// GetOnAttackPostionFromTeam call keeps rotating from this point instead of starting over.
        /// </summary>
        public Vector3 GetFlagAttackPosition(Vector3 targetPos, float roleY, float attackRadius, Actor targetActor, float round = 1.0f)
        {
           Vector3 enemyPos = targetActor.GetPosition();
            firstAttackPos = (enemyPos - this.GetPosition()).normalized * (this.GetRadius() + attackRadius) * radiusFactor + this.GetPosition();
            curAttackPos = firstAttackPos;
            return firstAttackPos;
            
        }



        public void SetTurnAround(Vector3 angle)
        {
            // Stored as is; this class only hands it back through GetTurnAround.
            turnAround = angle;
        }

        public Vector3 GetTurnAround()
        {
            return turnAround;
        }

        //GetPosition() - TeamCenter
        public Vector3 GetRelativePosition()
        {
            // Requires a brain with a team; otherwise the stored offset, or zero without
            // parameters, is returned.
            if (null != roleCommonObj && null != roleCommonObj.brain && null != roleCommonObj.brain.GetOurTeam())
            {
                int memNum = roleCommonObj.brain.GetOurTeam().GetCurAliveMemQuantity();
                int curIndex = roleCommonObj.brain.GetOurTeam().GetFormationIndex();
                // -1 means the team has no formation index, so the stored offset is kept. The
                // shared index is reset after the last live member, so slots are handed out once
                // per cycle.
                if (curIndex == -1)
                    return roleCommonParam.relaPosInForm;
                Vector3 v3Value = roleCommonObj.brain.GetOurTeam().GetFormationPos(memNum, curIndex);
                // Formation positions are unit-based and scaled by the role's space. Example: slot
                // (1,0,-1) with space 3 gives (3,0,-3).
                v3Value = v3Value * this.GetSpace();
                roleCommonParam.relaPosInForm = v3Value;

                // Example: with 5 live members the index is reset when slot 4 is handed out.
                if (curIndex >= memNum - 1)
                {
                    roleCommonObj.brain.GetOurTeam().ResetFormationIndex();
                }

            }
            if (roleCommonParam != null)
            {
                return roleCommonParam.relaPosInForm;
            }
            return Vector3.zero;
        }

        public int GetRoleType()
        {
            // Type set at construction and used to load the prefab and animation.
            return roleCommonParam.roleType;
        }

        public float GetSpace()
        {
            // space is multiplied by 1 only to read it as float; missing stats give 0.
            if (roleCommonParam != null && roleCommonParam.property != null)
            {
                return roleCommonParam.property.space * 1f;
            }
            return 0f;
        }
        //设置阵营
        public void SetPlayerSide(Welvavex.Logic.CoDef.EPlayerSide side)
        {
            // Changes only the stored side; the path finder callback and enemy prefab chosen at
            // load time stay.
            this.roleCommonParam.playerSide = side;
        }

        //获得阵营
        public Welvavex.Logic.CoDef.EPlayerSide GetPlayerSide()
        {
            return this.roleCommonParam.playerSide;
        }

        /// <summary>
        /// Turns the whole game object toward v3, height included; it is skipped before the model
        /// is loaded.
        /// </summary>
        public void LookForward(Vector3 v3)
        {
            if (roleCommonObj == null || null == roleCommonObj.go)
            {
                return;
            }
            roleCommonObj.go.transform.LookAt(v3);
        }
        //攻击，由brain调用，currAtkTargetCandidateVec为空则继续追击
        public void Fight(string msg = "Fight")
        {
            // Commands are named scripts run by the brain; msg lets callers run another script
            // with an empty parameter set.
            if (null != brain)
            {
                BrainCmdParameter cmd1 = new BrainCmdParameter();
                brain.ExecCmd(msg, cmd1);//由脚本执行攻击
            }
        }

        //防御
        public virtual void Defense()
        {
            // Runs without parameters; there is no alive check here, so the brain decides.
            if (null != brain)
            {
                brain.ExecCmd("Defense");//由脚本执行循环逻辑
            }
        }

        //移动
        public void Move(Vector3 targetPos, string msg = "Move")
        {

            // The target position is passed inside the parameter object for the brain's move
            // script.
            if (null != brain)
            {

                BrainCmdParameter cmd1 = new BrainCmdParameter();
                cmd1.targetPos = targetPos;
                brain.ExecCmd(msg, cmd1);//由脚本执行创建Move类
            }
        }
        //集中火力攻击
        public void Unite()
        {
            // Runs the brain's "Unite" script without parameters.
            if (null != brain)
            {
                brain.ExecCmd("Unite");
            }
        }
        //进入战场
        public void Enter()
        {
            // Runs the brain's "Enter" script without parameters.
            if (null != brain)
            {
                brain.ExecCmd("Enter");
            }
        }
        //胜利
        public void Win()
        {
            // isOver is set only when a brain exists, the same as in Lose.
            if (null != brain)
            {
                this.roleCommonParam.isOver = true;
                brain.ExecCmd("Victory");//执行win脚本
            }
        }
        //输掉
        public void Lose()
        {
            // A loss idles with "OnlyIdle" instead of a defeat script.
            if (null != brain)
            {
                this.roleCommonParam.isOver = true;
                brain.ExecCmd("OnlyIdle");
            }
        }
        //死亡 播放死亡动画
        public virtual void Die()
        {
            // Runs at most once, because Dieing leaves IsAlive false and the next call fails the
            // check.
            if (null != brain && this.IsAlive())
            {
                // When a team exists its legion must not be null, since the trigger count is
                // written to it directly.
                if (this.GetOurTeam() != null)
                {
                    // Trigger count 15 is recorded as the death counter, which matches the eDead
                    // passive trigger sent right after.
                    this.GetOurTeam().OurLegion.RecordTriggerCount(15, 1);
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eDead, null, null, this.GetOurTeam().OurLegion);
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
                }
                // Dieing runs before the dieing callbacks and the "Dead" script, so both already
                // see the actor as not alive.
                this.Dieing();
                if (null != onDieingCb)
                {
                    onDieingCb();
                }
                // Dead is executed with needActorIsAlive false because Dieing has just made
                // IsAlive return false.
                brain.ExecCmd("Dead", null ,false);
                onLegionBattleSEBeginCb = null;
                onLegionBattleSEEndCb = null;
            }
        }

        //不经过brain立即死亡，播放死亡动画
        public virtual void DirectDie()
        {
            // Skips the brain's death script: it plays the death animation directly, resets the
            // brain and schedules Destroy when the animation ends. Requires an anim manager.
            if (null != roleCommonObj && null != roleCommonObj.animMgr && this.IsAlive())
            {
				// The same death counter and eDead trigger as in Die are sent first.
				if(this.GetOurTeam() != null)
				{
					this.GetOurTeam().OurLegion.RecordTriggerCount(15, 1);
					Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eDead, null, null, this.GetOurTeam().OurLegion);
					ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
				}
                if (null != roleCommonObj.animMgr)
                {
                    roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eDead, -1, null);
                }
                if (null != brain)
                {
                    // ReSet keeps the brain object, unlike Destroy, which drops it.
                    brain.ReSet();
                }
                // The death animation ends with Destroy through AttachOnDead. notifyDieCb is fired
                // and cleared here so Destroy does not fire it a second time.
                AttachOnDead(this.Destroy);
                this.Dieing();
                if (null != onDieingCb)
                {
                    onDieingCb();
                }
                if (null != notifyDieCb)
                {
                    notifyDieCb(GetID());
                    notifyDieCb = null;
                }
                onLegionBattleSEBeginCb = null;
                onLegionBattleSEEndCb = null;
            }
        }

        //角色死亡中
        public void Dieing()
        {
            // Visual part of dying: hides the "Cube" child, removes the nav collision footprint,
            // hides the health bar and the legion flag info.
            if (null != GetGameObject())
            {

                Transform tran = GetGameObject().transform.FindChild("Cube");
                if (null != tran)
                {
                    tran.gameObject.SetActive(false);
                }
                if(roleCommonObj !=null && null != roleCommonObj.navAgent )
                {
                        // A dying unit drops its agent radius and avoidance so living units can
                        // walk through the corpse.
                        roleCommonObj.navAgent.radius = 0;
					roleCommonObj.navAgent.obstacleAvoidanceType = UnityEngine.ObstacleAvoidanceType.NoObstacleAvoidance;
                  
                }
                if (null != blood)
                {
                    blood.DisplayBlood(false);
                }
                // A LegionFlagInfoMono only exists on flag objects; its HiddenAll clears the
                // flag's overlays.
                LegionFlagInfoMono infoMono = GetGameObject().GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
                if (null != infoMono)
                {
                    infoMono.HiddenAll();
                }
            }

            // eDance marks "dying": IsAlive is already false, but Destroy has not yet run. Calls
            // that need the team must use the even-dead lookup during this phase.
            isAlive = EDeathState.eDance;
        }

        //是否可以使用
        public virtual bool UseEnable()
        {
            // Base actors are usable exactly while alive; subclasses may narrow this.
            return this.IsAlive();
        }

        //brain脚本执行
        public void ExeCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = true)
        {
            // needActorIsAlive is passed through, so callers can run scripts on dying actors with
            // false.
            if (null != brain)
            {
                brain.ExecCmd(cmd, param, needActorIsAlive);
            }
        }
        //是否存活
        public virtual bool IsAlive()
        {
            // True for any state other than eDead and eDance.
            return (EDeathState.eDead != isAlive) && (EDeathState.eDance != isAlive);
        }
        //攻击发起方处理攻击动作
        public float StartAttack(ITargetActor tarActor, EAttackResult atkRst)
        {
            // Returns the target's HP after the hit, or -1 when the target is missing or dead, the
            // legion data is missing, or anything throws.
            if (null == tarActor  || !tarActor.IsAlive())
            {
                return -1f;
            }
            // Any exception inside the attack pipeline is logged through an assert, and the attack
            // then reports -1 (no effect).
            try
            {
                // The eAttack trigger is sent before any damage, naming the center flag's target
                // legion as target.
                if (this.GetOurTeam() != null && GetCenterFlag() != null
                    && GetCenterFlag().GetTargetTeam()!=null)
                {
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eAttack, GetCenterFlag().GetTargetTeam().OurLegion, new List<object> { GetCenterFlag().GetTargetTeam().OurLegion }, this.GetOurTeam().OurLegion);
                    IEventFactory.GetInstance().SendEvent(passiveEvent);
                }
                // Per-side legion data keyed by legion id; the center flag's legion must be
                // present.
                Dictionary<int, BattleLegionData> battleDic =
                            BattleData.GetInstance().GetLegionDataDic(this.roleCommonParam.playerSide);
                // centerFlag.GetLegionId() is evaluated here before any null check on centerFlag.
                // A null center flag throws and ends in the catch, which returns -1.
                if (null == battleDic || !battleDic.ContainsKey(roleCommonObj.centerFlag.GetLegionId()))
                {
                    Logger.LogWarning(" BattleLegionData Dic is Null! for playerSide: " + this.roleCommonParam.playerSide.ToString());
                    return -1f;
                }

                //PVF 添加普攻 特效
                float hisPhAtk = roleCommonObj.centerFlag.roleCommonParam.property.mPhAtk;
                // Both attack stats are saved so they can be restored after FreshTargetProperty.
                float hisMgAtk = roleCommonObj.centerFlag.roleCommonParam.property.mMgAtk;

                // Normal-attack skill data of the center flag's legion supplies the ratio and flat
                // add.
                var normalAttackData = battleDic[roleCommonObj.centerFlag.GetLegionId()].normalAttackSkillData;

                // The legion center flag's attack stats are scaled by the normal-attack skill
                // ratio (percent) plus a flat add only while the target property is refreshed.
                // They are restored right after. Example: mPhAtk 200, ratio 150, add 10 gives
                // 200*1.5+10 = 310 during the refresh, then 200 again.
                roleCommonObj.centerFlag.roleCommonParam.property.mPhAtk *= normalAttackData.skill_effect_ratio * 0.01f;
                roleCommonObj.centerFlag.roleCommonParam.property.mPhAtk += normalAttackData.skill_add;

                roleCommonObj.centerFlag.roleCommonParam.property.mMgAtk *= normalAttackData.skill_effect_ratio * 0.01f;
                roleCommonObj.centerFlag.roleCommonParam.property.mMgAtk += normalAttackData.skill_add;

                // Computes the hit against the target center flag's stats; atkRst is passed for
                // miss or crit handling.
                if (null != roleCommonObj && roleCommonObj.centerFlag != null)
                    roleCommonObj.centerFlag.FreshTargetProperty(tarActor.GetCenterFlag().GetProperty(), atkRst);

                // The restore must stay after FreshTargetProperty. curRealDamage read below was
                // computed from the scaled values, not from these restored ones.
                roleCommonObj.centerFlag.roleCommonParam.property.mPhAtk = hisPhAtk;
                roleCommonObj.centerFlag.roleCommonParam.property.mMgAtk = hisMgAtk;

                // The damage comes from the center flag's curRealDamage, not from this actor's
                // stats.
                float curHp = tarActor.OnAttack(roleCommonObj.thisActor,
                                    roleCommonObj.brain.GetOurTeam().GetTeamRoleType(),
                                    roleCommonObj.brain.GetOurTeam(),
                                    roleCommonObj.centerFlag.GetProperty().curRealDamage,
                                    EAttackType.eNormal, atkRst);
                // The attack event goes out for every hit that returns normally.
                Event_ActorAttack actorAttack = new Event_ActorAttack();
                actorAttack.attackType = EAttackType.eNormal;
                // A kill is detected as remaining HP approximately zero. A -1 result (invalid
                // attack) does not count as a kill.
                actorAttack.isKiller = Mathf.Approximately(curHp, 0f);
                actorAttack.playerSide = roleCommonParam.playerSide;
                if (GetOurTeam() != null)
                {
                    actorAttack.legionId = GetOurTeam().OurLegion.GetLegiondId();
                }
                IEventFactory.GetInstance().SendEvent(actorAttack);

                if (actorAttack.isKiller && GetOurTeam() != null)
                {
                    // Trigger count 14 is used as the kill counter.
                    this.GetOurTeam().OurLegion.RecordTriggerCount(14, 1);
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eKill, null, null, this.GetOurTeam().OurLegion);
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
                }

                if (GetOurTeam() != null && GetCenterFlag() != null
                    && GetCenterFlag().GetTargetTeam() != null)
                {
                    // Trigger count 1 counts normal attacks; the eNormalAttack trigger is sent
                    // after the damage, unlike eAttack.
                    this.GetOurTeam().OurLegion.RecordTriggerCount(1, 1);
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eNormalAttack, GetCenterFlag().GetTargetTeam().OurLegion,
                                                                        new List<object> { GetCenterFlag().GetTargetTeam().OurLegion }, this.GetOurTeam().OurLegion);
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
                }
                // Returns the target's remaining HP, which may be -1 if OnAttack refused the hit.
                return curHp;
            }
            catch (Exception ex)
            {
                Logger.Assert(false, "@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ error! Actor.StartAttack() failed! Message: " + ex.Message + "\nStack: " + ex.StackTrace);
            }

            return -1f;
        }

        // 被技能攻击
        //目前只有哪吒的技能采用这个攻击
        public float OnSkillAttack(ITargetActor actor, float curDamage)
        {
            // Skill damage enters OnAttack with type 0, no team and eUserSkill, so a kill goes
            // through DirectDie and no be-hit fly number is shown. The attack event uses the
            // attacker's side and legion.
            if (null != brain && this.IsAlive())
            {
                float rst = this.OnAttack(actor, 0, null, curDamage, EAttackType.eUserSkill);
                if (actor != null)
                {
                    Event_ActorAttack actorAttack = new Event_ActorAttack();
                    actorAttack.attackType = EAttackType.eUserSkill;
                    actorAttack.isKiller = Mathf.Approximately(rst, 0f);
                    actorAttack.playerSide = actor.GetActorPlayerSide();
                    actorAttack.legionId = actor.GetLegionId();
                    IEventFactory.GetInstance().SendEvent(actorAttack);
                }
                return rst;
            }
            return -1f;
        }

        /// <summary>
        /// Passed to the brain only while alive; StartAttack calls it on the center flag.
        /// </summary>
        public void FreshTargetProperty(Property targetPro,EAttackResult atkRst)
        {
            if (null != this.brain && this.IsAlive())
            {

                this.brain.FreshTargetProperty(targetPro, atkRst);
            }
        }

        //技能攻击的动作
        public bool StartSkillAction()
        {
            // Plays the skill animation only when the actor is alive and has an anim manager.
            if (null != roleCommonObj && this.IsAlive() && null != roleCommonObj.animMgr)
            {
                this.roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eSkill, -1, null);
                return true;
            }
            return true;
        }

        /// <summary>
        /// 被攻击的处理
        /// </summary>
        /// <returns>返回-1表示攻击无效,返回值 <= 0表示死亡,返回值为生命余量</returns>
        public virtual float OnAttack(ITargetActor tarActor, int type, Welvavex.Logic.BattleTeam.Imple.Team team, float damage, EAttackType aAttackType = EAttackType.eNormal, EAttackResult atkRst = EAttackResult.eNormal)
        {
            // Order of steps: broadcast the hit, reject bad input, send the be-attacked trigger,
            // adjust building damage, issue hate, store the killer position, send the be-attacked
            // event, show miss or crit text, play hit effects, cut HP, show immunity text, notify,
            // then handle death or the base alert and finally the be-hit number.
            try
            {
                //广播被攻击的消息
                Event_NormalAttacked evtNormalAtked = new Event_NormalAttacked();
                evtNormalAtked.AttackActor = tarActor;
                evtNormalAtked.Damage = damage;
                // Sent before the checks below, so listeners also hear about hits that are then
                // rejected with -1.
                IEventFactory.GetInstance().SendEvent(evtNormalAtked);

                // eNone is treated as an invalid attack result and rejected before any damage or
                // hate is applied.
                if (EAttackResult.eNone == atkRst)
                {
                    Logger.LogWarning("Actor.OnAttack Wrong! EAttackResult=" + EAttackResult.eNone);
                    return -1f;
                }
                
                if (null == brain)
                {
                    Logger.LogWarning("Actor.OnAttack Wrong! brain==null");
                    return -1f;
                }

                // Skipped for a dying actor because GetOurTeam is null then; a living actor whose
                // team has no legion rejects the hit.
                if (null != this.GetOurTeam())
                {
                    if (null == this.GetOurTeam().OurLegion)
                    {
                        return -1f;
                    }

                    this.GetOurTeam().OurLegion.RecordTriggerCount(3, 1);
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eBeAttack, team == null ? null : team.OurLegion, null, this.GetOurTeam().OurLegion);
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
                }

                // Uses the brain's team directly, which still works while the actor is dying.
                if (null == brain.GetOurTeam())
                {
                    return -1f;
                }

                // Only buildings pass damage through calculateDamageWeak. It may rewrite damage in
                // place, using the building's defense.
                if ((ETeamType)brain.GetOurTeam().GetKind() == ETeamType.eBuilding && null != calculateDamageWeak)
                {
                    if (null == GetProperty())
                    {
                        return -1f;
                    }

                    calculateDamageWeak(ref damage, GetProperty().defense);
                }


                BrainCmdParameter cmd1 = new BrainCmdParameter();
                // The cast gives null when the attacker is an ITargetActor that is not an Actor,
                // so the hate script gets no attacker.
                cmd1.targetActor = tarActor as Actor;//获取攻击者(防守方)的信息
                cmd1.targetDamage = damage;//获取攻击者的伤害
                cmd1.roleType = type;
                cmd1.TargetParamTeam = team;
                cmd1.attackType = aAttackType;
                // Hate is issued before HP is cut, so the brain learns about the attacker even
                // when this hit kills.
                brain.ExecCmd("Hate", cmd1);
                // Attackers are missing for some skill damage, and then no killer position is
                // stored.
                if (null != tarActor)
                {
                    if (null == roleCommonParam || null == tarActor || null == GetCenterFlag())
                    {
                        return -1f;
                    }

                    //设置杀手位置
                    roleCommonParam.killerPos = tarActor.GetPosition();
                    GetCenterFlag().SetKillerPos(tarActor.GetPosition());
                }

                // This event always reports a normal attack and no kill, whatever the actual type
                // and result.
                Event_ActorBeAttacked actorBeAttack = new Event_ActorBeAttacked();
                actorBeAttack.attackType = EAttackType.eNormal;
                actorBeAttack.isKiller = false;
                actorBeAttack.playerSide = roleCommonParam.playerSide;
                if (GetOurTeam() != null && GetOurTeam().OurLegion != null)
                {
                    actorBeAttack.legionId = GetOurTeam().OurLegion.GetLegiondId();
                }
                actorBeAttack.damage = damage;
                if (GetProperty() != null)
                {
                    actorBeAttack.maxHp = GetProperty().maxHp;
                }
                IEventFactory.GetInstance().SendEvent(actorBeAttack);

                // A miss zeroes damage before BloodShed, so it still runs the full hit pipeline
                // with no HP loss. A crit only shows text here; its damage is already in the value
                // passed in.
                if (atkRst == EAttackResult.eMiss || atkRst == EAttackResult.eCrit)
                {
                    if (atkRst == EAttackResult.eMiss)
                    {
                        damage = 0;
                    }
                    if (GetOurTeam().OurLegion != null && GetOurTeam().OurLegion.GetCenterFlag() != null)
                    {
                        var temp = GetOurTeam().OurLegion.GetCenterFlag().GetFlyNumLoc();
                        EffectPlayCenter.GetInstance().PlayFlyText(new FlyNumParam(
                            atkRst == EAttackResult.eMiss ? "Miss" : "Crit",
                            roleCommonParam.playerSide == EPlayerSide.ePlayerA ? EFlyType.eToP1 : EFlyType.eToP2,
                            temp,
                            new Vector3(10000, 0, 0), Vector3.zero,
                            atkRst == EAttackResult.eMiss ? EShowNumType.eMiss : EShowNumType.eCrit
                            , true), false);
                    }
                }

                // The attacker's "Root" hit component plays its effect and sound on this actor's
                // object.
                if (null != tarActor && tarActor.GetGameObject() != null)
                {
                    Transform root = tarActor.GetGameObject().transform.FindChild("Root");
                    if (null != root)
                    {
                        AnimHitEffect_Audio hitCom = root.GetComponent(typeof(AnimHitEffect_Audio)) as AnimHitEffect_Audio;
                        if (null != hitCom)
                        {
                            hitCom.Play(this.GetGameObject());
                        }
                    }

                    if (null != this.GetGameObject())
                    {
                        if (null == brain.GetOurTeam())
                        {
                            return -1f;
                        }

                        Component[] comps = null;
                        // Buildings flash through MeshRenderers on their Root child, other units
                        // through SkinnedMeshRenderers in all children; each renderer object's own
                        // Animation is played.
                        if ((ETeamType)brain.GetOurTeam().GetKind() == ETeamType.eBuilding)
                        {
                            root = this.GetGameObject().transform.FindChild("Root");
                            comps = null == root ? null : root.GetComponents(typeof(MeshRenderer));
                        }
                        else
                        {
                            comps = this.GetGameObject().GetComponentsInChildren(typeof(SkinnedMeshRenderer));
                        }
                        if (null != comps && 0 < comps.Length)
                        {
                            Animation anim = null;
                            for (int i = 0, length = comps.Length; i < length; i++)
                            {
                                if (null == comps[i])
                                {
                                    continue;
                                }
                                anim = comps[i].GetComponent(typeof(Animation)) as Animation;
                                if (null != anim)
                                {
                                    anim.Play();
                                }
                            }
                        }
                    }
                }


                //扣血开始
                float curHp = this.BloodShed(ref damage);

                // Zero effective damage with defense at or above 999990 is shown as immunity text.
                // That threshold marks physical or magic immunity.
                if (Mathf.Approximately(0f, damage) && null != GetProperty())
                {

                    // The immunity text is anchored on the legion center flag; without it the hit
                    // returns -1 after HP was already cut.
                    if (null == GetOurTeam() || null == GetOurTeam().OurLegion || null == GetOurTeam().OurLegion.GetCenterFlag())
                    {
                        return -1f;
                    }

                    var temp = GetOurTeam().OurLegion.GetCenterFlag().GetFlyNumLoc();
                    if (null == GetProperty())
                    {
                        return -1f;
                    }
                    if (GetProperty().mPhDef >= 999990f)
                    {
                        EffectPlayCenter.GetInstance().PlayFlyText(new FlyNumParam(
                            "ph_immunize",
                            roleCommonParam.playerSide == EPlayerSide.ePlayerA ? EFlyType.ePC5_1 : EFlyType.eP1,
                            temp,
                            Vector3.zero, Vector3.zero, EShowNumType.eCommon, true), false);
                    }
                    if (GetProperty().mMgDef >= 999990f)
                    {
                        EffectPlayCenter.GetInstance().PlayFlyText(new FlyNumParam(
                            "mg_immunize",
                            roleCommonParam.playerSide == EPlayerSide.ePlayerA ? EFlyType.ePC5_1 : EFlyType.eP1,
                            temp,
                            Vector3.zero, Vector3.zero, EShowNumType.eCommon, true), false);
                    }
                }

                // Listeners get the remaining HP and the damage as it stands after miss zeroing
                // and the HP cut.
                if (null != notifyBloodShed)
                {
                    notifyBloodShed(curHp, damage);
                }

                // Death is approximate-zero or negative HP. A skill kill with an anim manager
                // takes the immediate DirectDie path and returns at once, skipping the be-hit fly
                // numbers below.
                if (curHp < 0f  || Mathf.Approximately(curHp, 0f))
                {
                    // An actor already dying gets -1 from BloodShed and lands here too, but Die
                    // and DirectDie do nothing once IsAlive is false.
                    this.roleCommonParam.killed_type = aAttackType;
                    // The killer's center flag is stored when the attacking team is known.
                    this.roleCommonParam.killed_targetFlag = null == team ? null : team.GetCenterFlag();

                    if (aAttackType == EAttackType.eUserSkill)
                    {
                        if (null != this.roleCommonObj && null != this.roleCommonObj.animMgr)
                        {
                            this.DirectDie();
                            return curHp;
                        }
                    }
                    this.Die();
                }
                else
                {
                    if (null == this.brain || null == this.brain.GetOurTeam())
                    {
                        return -1f;
                    }

                    if ((ETeamType)this.brain.GetOurTeam().GetKind() == ETeamType.eBuilding)
                    {
                        if (null == roleCommonParam.property)
                        {
                            return -1f;
                        }

                        // Side A buildings raise a base-camp alert once HP drops to 30% of max.
                        // Example: maxHp 1000 alerts at 300 or less, on every hit below that.
                        if (GetPlayerSide() == EPlayerSide.ePlayerA && curHp <= roleCommonParam.property.maxHp * 0.3f)
                        {
                            Event_BasecampAttacked baseAttackEvent = new Event_BasecampAttacked();
                            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(baseAttackEvent);
                        }
                    }
                }

                // Skill hits never show the be-hit number or send the be-hit event.
                if (roleBeHitEnable && aAttackType != EAttackType.eUserSkill)
                {
                    // The "even dead" team lookup is needed here because Die above has already
                    // flagged the actor as not alive, so GetOurTeam would return null.
                    if (GetOurTeamEvenDead() != null && atkRst != EAttackResult.eMiss)
                    {
                        // The damage is truncated for display: 12.7 shows as 12. Misses show no
                        // number here, since their text was played above.
                        GetOurTeamEvenDead().SetBeHitFlyNum((int)damage, team, atkRst);
                    }
                    if (null == eventBeHit)
                    {
                        eventBeHit = new Event_RoleBeHit();
                    }                    
                    if (GetOurTeamEvenDead() != null && GetOurTeamEvenDead().OurLegion != null)
                    {
                        GameObject flag_go = GetOurTeamEvenDead().OurLegion.GetGameObject();
                        if (null != flag_go)
                        {
                            // Looks for the fly-number anchor first at the root, then under Cube.
                            // A flag without either throws, and the catch turns the hit into -1.
                            Transform tran = flag_go.transform.FindChild("FlyNumLoc");
                            if(null == tran)
                                tran = flag_go.transform.FindChild("Cube/FlyNumLoc");
                            // The event is reused, and fly_num is false so no number is shown from
                            // it.
                            eventBeHit.flagGo = tran.gameObject;
                            eventBeHit.fly_num = false;
                            IEventFactory.GetInstance().SendEvent(eventBeHit);
                        }

                    }
                }


                // The returned HP is 0 for a kill, because CutBlood snaps values near zero.
                return curHp;
            } 
            catch (Exception ex)
            {
                Logger.Assert(false, "@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ error! Actor.OnActor() failed! Message: " + ex.Message + "\nStack: " + ex.StackTrace);
            }

            return -1f;
        }
        /// <summary>
        /// Heals only living actors with a brain; hp is passed by reference and may be changed by
        /// the heal before it is reported.
        /// </summary>
        public void OnHeal(float hp, EAttackType attackType = EAttackType.eNormal)
        {
            if (null != brain && this.IsAlive())
            {
                float addHp = this.BloodHeal(ref hp);
                if (null != notifyOnHeal)
                {
                    notifyOnHeal(addHp, hp);
                }
                // Skill heals show no team heal number here.
                if (attackType != EAttackType.eUserSkill)
                {
                    GetOurTeamEvenDead().SetHealFlyNum((int)hp);
                }
            }
        }

        //行动停顿
        public virtual void Stop()
        {
            // Affects are cleared even when the actor is dead, but held states in stateContainer
            // stay.
            if (this.IsAlive() && null != brain)
            {
                brain.Stop();
            }

            realAffectList.Clear();
        }
        public float GetHP()
        {
            // Reads mHealth straight from the stats, which CutBlood keeps at or above the
            // per-legion minimum.
            return roleCommonParam.property.mHealth;
        }

        public float GetMaxHp()
        {
            return roleCommonParam.property.maxHp;
        }

        /// <summary>
        /// 获取engage列表
        /// </summary>
        public virtual List<ITargetActor> GetEngageList()
        {
            // Not gated on IsAlive; only the brain must exist.
            if (null != brain)
            {
                return brain.GetEngageList();
            }

            return null;
        }

        /// <summary>
        /// 获取Damage
        /// </summary>
        public float GetDamage()
        {
            // Returns the plain attack stat; it is not the value StartAttack deals.
            return roleCommonParam.property.attack;//pvf 返回  伤害
        }

        /// <summary>
        /// 为engage列表添加，临时actor
        /// </summary>
        public virtual void AddEngageList(ITargetActor actor)
        {
            // Adds to the brain's engage list even when the actor is dead.
            if (null != brain)
            {
                brain.AddEngageList(actor);
            }
        }

        /// <summary>
        /// Fired after OnHeal with the int amount, even when OnHeal did nothing because the actor
        /// was dead.
        /// </summary>
        event ZensaRix.Util.Void_Int onSkillHealCb;
        //技能治疗
        public void OnSkillHeal(int hp)
        {
            // Marks the heal as a skill heal so no team heal number is shown.
            OnHeal(hp, EAttackType.eUserSkill);
            if (null != onSkillHealCb)
            {
                onSkillHealCb(hp);
            }
           
        }
        public void AttachOnSkillHeal(ZensaRix.Util.Void_Int cb)
        {
            onSkillHealCb += cb;
        }
        public void DetachOnSkillHeal(ZensaRix.Util.Void_Int cb)
        {
            onSkillHealCb = (ZensaRix.Util.Void_Int)System.Delegate.Remove(onSkillHealCb, cb);
        }

        /// <summary>
        /// Fired by Die and DirectDie right after Dieing, once per death.
        /// </summary>
        public event ZensaRix.Util.Void_Void onDieingCb;
        public void AttachNotifyOnDieing(ZensaRix.Util.Void_Void aOnDieingCb)
        {
            onDieingCb += aOnDieingCb;
        }
        public void DetachNotifyOnDieing(ZensaRix.Util.Void_Void aOnDieingCb)
        {
            onDieingCb -= aOnDieingCb;
        }

        /// <summary>
        /// Receives the actor id. DirectDie or Destroy fire it and then null it, so it fires at
        /// most once.
        /// </summary>
        event ZensaRix.Util.Void_Int notifyDieCb;
        public void AttachNotifyDie(ZensaRix.Util.Void_Int cb)
        {
            notifyDieCb += cb;
        }

        /// <summary>
        /// Raised from OnAttack after each hit that reaches the HP cut.
        /// </summary>
        event NotifyBloodShed notifyBloodShed;
        public void AttachNotifyBloodShed(NotifyBloodShed cb)
        {
            notifyBloodShed += cb;
        }

        public void DetachNotifyDie(ZensaRix.Util.Void_Int cb)
        {
            notifyDieCb -= cb;
        }

        public void DetachNotifyBloodShed(NotifyBloodShed cb)
        {
            notifyBloodShed -= cb;
        }

        /// <summary>
        /// Raised from OnHeal after each heal of a living actor.
        /// </summary>
        event NotifyOnHeal notifyOnHeal;
        public void AttachNotifyOnHeal(NotifyOnHeal cb)
        {
            notifyOnHeal += cb;
        }
        public void DetachNotifyOnHeal(NotifyOnHeal cb)
        {
            notifyOnHeal -= cb;
        }

        event NotifyOnAttack notifyOnAttack;
        public void AttachNotifyOnAttack(NotifyOnAttack cb)
        {
            notifyOnAttack += cb;
        }
        public void DetachNotifyOnAttack(NotifyOnAttack cb)
        {
            notifyOnAttack -= cb;
        }
        #endregion

        #region Actor内部调用

        //激活角色，通过输入参数从角色buildGO界面读取角色类型，等级，出生坐标，初始化角色属性信息，并加载角色动画和brain.lua脚本文件
        private void LoadRolePrefab(int roleType, int level, Vector3 pos, bool aIsAlive = true)
        {
            // With aIsAlive false nothing is loaded and roleCommonObj.go stays as it was.
            if (false == aIsAlive)
            {
                return;
            }
            // Anything that is not player A is loaded as the enemy variant.
            bool isEnemy = EPlayerSide.ePlayerA != roleCommonParam.playerSide;            

            // Buildings and other units come from different prefab factories, both given flag type
            // and enemy state.
            LoadPrefabGo(isEnemy, ourTeamType, roleType, level, pos);
            
            // The prefab's own scale is saved so later scaling multiplies it instead of replacing
            // it.
            roleCommonParam.defaultGoScale = roleCommonObj.go.transform.localScale;
            float tempScale = 1;
            // Only soldier-flag actors get a size factor; team and legion flags keep 1.
            if (EFlagType.eSoldier == isFlag)
            {
                // Enemy heroes in show types 2 or 5 get a boss mark and 8x scale. Otherwise the
                // scale depends on team kind: building 2.25, hero 5, soldier 12. Non-soldier flags
                // stay at 1.
                if (isEnemy && (roleCommonParam.showType == 2 || roleCommonParam.showType == 5) && roleCommonParam.property.isHero)
                {
                    RolePrefabFactory.GetBossSign(roleCommonObj.go, 1);
                    tempScale = 8;
                }
                else if (ourTeamType == ETeamType.eBuilding)
                {
                    tempScale = 2.25f;
                }
                else if (ourTeamType == ETeamType.eHero)
                {
                    tempScale = 5f;
                }
                else if (ourTeamType == ETeamType.eSoldier)
                {
                    tempScale = 12f;
                }
            }                      

            // Example: a soldier prefab at scale 0.1 ends at 1.2 after ScaleGo.
            roleCommonParam.baseGoScale = tempScale;
            // -1 tells ScaleGo to use the base scale factor.
            ScaleGo(-1f);

            // The mono handler drives per-frame updates and shows id, team number and stats in the
            // inspector.
            roleCommonObj.roleMonoHandler = roleCommonObj.go.AddComponent<RoleMonoHandler>();
            roleCommonObj.roleMonoHandler.DebugID = id;
            roleCommonObj.roleMonoHandler.debugMemNumber = roleCommonParam.teamNumber;
            // The prefab may have no NavMeshAgent; every nav method checks for null.
            roleCommonObj.navAgent = roleCommonObj.go.GetComponent<UnityEngine.NavMeshAgent>();
            roleCommonObj.gridPathFinder = GridPathFinderFactory.GetGridPath();
            if (EPlayerSide.ePlayerA == this.roleCommonParam.playerSide)
            {
                // Each side gets its own free-node search order for the grid path finder.
                roleCommonObj.gridPathFinder.SetMainFindCloseLoop(GridPathFinder_SideA);
            }
            else
            {
                roleCommonObj.gridPathFinder.SetMainFindCloseLoop(GridPathFinder_SideB);
            }

            // The path finder moves this game object.
            roleCommonObj.gridPathFinder.AttachGoRoot(roleCommonObj.go);

            // Legion flags are snapped to a ground position on the path grid when spawned.
            if (EFlagType.eLegion == IsFlag())
            {
                Vector3 curGroundPos = GetPosition();
                roleCommonObj.gridPathFinder.SetDestination(ref curGroundPos);
                roleCommonObj.go.transform.position = curGroundPos;
            }

            // The nav agent starts at the stat speed, without the global speed factor.
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.SetNavMeshSpeed(roleCommonParam.property.moveSpeed);
            }
            // Animation must load after the prefab exists; the manager is initialized at once.
            LoadAnimBase(roleCommonParam.roleType, this, isFlag, ourTeamType, isEnemy);
            roleCommonObj.animMgr.InitAnim();

            // The target position starts as the spawn point, so GetTargetPosition is valid right
            // after activation.
            roleCommonParam.targetPos = GetPosition();
            UpdateDebugProperty();
        }

        /// <summary>
        /// Returns the first usable node in the square around targetNode, or null when none is
        /// free. Example with minDis 1: nine nodes from (x+1, y+1) down to (x-1, y-1).
        /// </summary>
        GridPathNode GridPathFinder_SideA(GridPathNode targetNode ,int minDis)
        {
            GridPathNode nextNode =null;
            // Side A scans the square of half-width minDis from the high indices downward, and
            // side B scans upward. The two sides prefer opposite corners when looking for a free
            // node next to the target.
            for (int i = minDis; i >= -minDis; i--)
            {
                for (int j = minDis; j >= -minDis; j--)
                {
                    nextNode = GridPathMapMono.GetInstance().GetNodeByIndex(j + targetNode.x, i + targetNode.y);
                    // The path finder's hash code identifies which finder is asking for the node.
                    if (GridPathMapMono.EnableUseNode(nextNode, roleCommonObj.gridPathFinder.GetHashCode()))
                    {
                        return nextNode;
                    }
                    nextNode = null;
                }
            }
            return nextNode;
        }
        /// <summary>
        /// Mirror of the side A search, starting at (x-1, y-1) and going up to (x+1, y+1).
        /// </summary>
        GridPathNode GridPathFinder_SideB(GridPathNode targetNode, int  minDis)
        { 
            GridPathNode nextNode = null;
            for (int i = -minDis; i <= minDis; i++)
            {
                for (int j = -minDis; j <= minDis; j++)
                {
                    nextNode = GridPathMapMono.GetInstance().GetNodeByIndex(j + targetNode.x, i + targetNode.y);
                    if (GridPathMapMono.EnableUseNode(nextNode, roleCommonObj.gridPathFinder.GetHashCode()))
                    {
                        return nextNode;
                    }
                    nextNode = null;
                }
            }
            return nextNode;       
        }
        
        private void MakeAlive(bool aIsAlive = true)
        {
            // Spawned actors start with zero radius and no avoidance. Player A idles with
            // OnlyIdle, while others use Idle.
            SetRadius(0);
            // After this the agent radius stays 0 until EnableCollisionDetection(true) copies
            // roleCommonParam.radius, which is also 0 until SetRadius is called again.
            EnableCollisionDetection(false);
            roleCommonObj.thisActor = this;
            if ((null != brain) && aIsAlive)
            {
                // Run starts the brain before the first idle command.
                brain.Run();

                // The idle commands pass needActorIsAlive false because isAlive becomes eFine only
                // below.
                if (roleCommonObj.thisActor.GetPlayerSide() == EPlayerSide.ePlayerA)
                {
                    brain.ExecCmd("OnlyIdle",null,false);
                }
                else
                {
                    brain.ExecCmd("Idle", null, false);
                }
                
            }

            // Only this line makes IsAlive true; an inactive actor stays eDead.
            this.isAlive = aIsAlive ? EDeathState.eFine : EDeathState.eDead;
            // Per-frame updates are attached on every activation; Destroy does not detach them.
            roleCommonObj.roleMonoHandler.AttachUpdate(this.UpatePerFrame);
        }

        public void UpdateDebugProperty()
        {
            // Debug copies of the live stats for the inspector; requires the mono handler from
            // LoadRolePrefab.
            roleCommonObj.roleMonoHandler.phAtk = roleCommonParam.property.mPhAtk;
            roleCommonObj.roleMonoHandler.phDef = roleCommonParam.property.mPhDef;
            roleCommonObj.roleMonoHandler.mgAtk = roleCommonParam.property.mMgAtk;
            roleCommonObj.roleMonoHandler.mgDef = roleCommonParam.property.mMgDef;
            roleCommonObj.roleMonoHandler.hp = roleCommonParam.property.mHealth;
            roleCommonObj.roleMonoHandler.moveSpeed = roleCommonParam.property.moveSpeed;            
        }

        //type , 是否为敌方，如果是建筑，需要加载不同的prefab
        private void LoadPrefabGo(bool enemy, ETeamType isBuilding, int roleType, int level, Vector3 pos)
        {
            // Buildings and other units load from separate prefab sources with the same inputs.
            if (isBuilding == ETeamType.eBuilding)
            {
                roleCommonObj.go = RolePrefabFactory.GetBuildingPrefab(roleType, level, pos, isFlag, enemy);
            }
            else
            {
                roleCommonObj.go = RolePrefabFactory.GetRolePrefab(roleType, level, pos, isFlag, enemy);
            }
        }

        private void LoadAnimBase(int roleType, RoleComponentBase roleCommon, EFlagType isFlag, ETeamType isBuilding, bool enemy)
        {
            // The anim manager is chosen with the same building split as the prefab.
            if (isBuilding == ETeamType.eBuilding)
            {
                roleCommonObj.animMgr = AnimFactory.GetBuildingComponent(roleType, this, isFlag, enemy);
            }
            else
            {
                roleCommonObj.animMgr = AnimFactory.GetRoleAnimComponent(roleType, this, isFlag, enemy);
            }
        }

        /// <summary>
        /// switch on/off the collider
        ///如果开启就能产生避让等行为,关掉时视为actor永远不能移动    
        /// </summary>
        /// <param name="flag"></param>
        public void EnableCollisionDetection(bool flag)
        {
            // With flag true the agent takes the stored radius and low-quality avoidance; with
            // false it has no radius and no avoidance, as in MakeAlive and Dieing.
            if (null != roleCommonObj && null != roleCommonObj.navAgent)
            {
                if (flag)
                {
                    roleCommonObj.navAgent.radius = roleCommonParam.radius;
                    roleCommonObj.navAgent.obstacleAvoidanceType = UnityEngine.ObstacleAvoidanceType.LowQualityObstacleAvoidance;
                }
                else
                {
                    roleCommonObj.navAgent.radius = 0;
                    roleCommonObj.navAgent.obstacleAvoidanceType = UnityEngine.ObstacleAvoidanceType.NoObstacleAvoidance;
                }
            }
        }

        //血量变更，返回值是剩余的血量值
        public float BloodShed(ref float per)
        {
            // Dead or dying actors take no damage and report -1.
            if (!IsAlive())
            {
                return -1f;
            }
            // The health bar component is found lazily on the first hit or heal, then initialized
            // with max HP and made visible.
            if (null == blood)
            {
                blood = roleCommonObj.go.GetComponentInChildren<EffectBlood>();
                if (null != blood)
                {
                    blood.Init(roleCommonParam.property.maxHp);
                    blood.DisplayBlood(true);
                }
            }
            // Damage is passed by reference, so the HP cut may change the caller's damage value.
            return CutBlood(ref per);
        }

        /// <summary>
        /// HP is floored at a per-side, per-legion minimum from BattleData before display. That
        /// minimum can keep an actor from dying.
        /// </summary>
        private float CutBlood(ref float x)
        {
            // CutHp is defined on the stats object and may adjust x in place.
            roleCommonParam.property.CutHp(ref x);
            roleCommonParam.property.mHealth = Mathf.Max(roleCommonParam.property.mHealth,
                                                        BattleData.GetInstance().GetMinHp(this.GetPlayerSide(), this.GetLegionId()));
            if (null != blood)
            {
                blood.SetValue(roleCommonParam.property.mHealth);
            }

            // Values near zero are snapped to exactly 0 so callers can compare against zero. The
            // bar was already set with the unsnapped value.
            if (roleCommonParam.property.mHealth < 0f || Mathf.Approximately(roleCommonParam.property.mHealth, 0f))
            {
                roleCommonParam.property.mHealth = 0;
            }

            // Example: if CutHp leaves -30 and the minimum HP is 0, the bar gets 0 and the method
            // returns 0.
            return roleCommonParam.property.mHealth;
        }

        private float PlusBlood(ref float x)
        {
            // Healing has no minimum floor and no zero snap; the bar simply shows the new HP.
            roleCommonParam.property.PlusHp(ref x);
            if (null != blood)
            {
                blood.SetValue(roleCommonParam.property.mHealth);
            }
            return roleCommonParam.property.mHealth;
        }

        //回血判定
        private float BloodHeal(ref float num)
        {
            // Dead actors return 0 and send no trigger.
            if (this.IsAlive())
            {
                if (null == blood)
                {
                    blood = roleCommonObj.go.GetComponentInChildren<EffectBlood>();
                    if (null != blood)
                    {
                        blood.Init(roleCommonParam.property.maxHp);
                        blood.DisplayBlood(true);
                    }
                }
                if (GetOurTeam() != null)
                {
                    // Trigger count 16 counts heals received; the eBeHeal trigger is sent before
                    // HP rises.
                    GetOurTeam().OurLegion.RecordTriggerCount(16, 1);
                    Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eBeHeal, null, null, this.GetOurTeam().OurLegion);
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
                }
                return PlusBlood(ref num);
            }
            return 0f;
        }

        //当延迟一定时间时调用
        private void OnSetActorPositionDelayTimeCb()
        {
            // Always takes the oldest queued timer, removes the timer, moves the actor and then
            // drops the entry from both collections.
            int timeId = setPosDelayTimeIdList[0];
            TimerFactory.GetInstance().Remove(timeId);

            Vector3 pos = delayMovePosDic[timeId];
            SetActorPosition(pos);
            setPosDelayTimeIdList.RemoveAt(0);
            delayMovePosDic.Remove(timeId);
            // After a delayed move, non-hero units play the "TeamScale" clip.
            if (roleCommonParam != null && (!roleCommonParam.property.isHero))
                this.StartScale();
        }

        #endregion

        #region 状态(buff)系统

        public void PlaySkillBeHitAnim(bool start, ZensaRix.Db.ESkillEffectType eType)
        {
            // With start true, damage effects play the be-hit animation and debuffs stop the
            // animation; other effect types do nothing. With false the actor returns to idle.
            if (start)
            {
                if (eType == ZensaRix.Db.ESkillEffectType.eDamage)
                {
                    this.BeHitAnim();
                }
                else if (eType == ZensaRix.Db.ESkillEffectType.eDeBuff)
                {
                    this.OnDeBuff();
                }
            }
            else
            {
                this.IdleAnim();
            }
        }

        //被施加debuff
        public void OnDeBuff()
        {
            // Stopping the animation freezes the unit in its current pose while debuffed.
            if (this.IsAlive() && null != roleCommonObj && null != roleCommonObj.animMgr)
            {
                roleCommonObj.animMgr.Stop();
            }
        }
        //被攻击
        public void BeHitAnim()
        {
            if (this.IsAlive() && null != roleCommonObj && null != roleCommonObj.animMgr)
            {
                // Plays only for living actors with an anim manager.
                roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eBeHit);
            }
        }

        public void IdleAnim()
        {
            if (this.IsAlive() && null != roleCommonObj && null != roleCommonObj.animMgr)
            {
                // Returns to idle only for living actors.
                roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eIdle);
            }
        }

        private BuffData OnSkillBuffAndDeBuff(int id, EAttrProType type, float value, EBuffAddType buffAddType)
        {
            // Wraps the arguments in a new BuffData tagged with its id.
            return new BuffData(id,type, value, buffAddType);
        }

        /// <summary>
        /// Live buffs by id; UpdateProperty re-applies all of them after each change.
        /// </summary>
        private Dictionary<int, BuffData> buffDic = new Dictionary<int, BuffData>();
        public int ChangeActorProperty(EAttrProType type, float value, EBuffAddType buffAddType)
        {
            // The returned id is what RemoveBuff expects later.
            int buffId = -1;
            
            if (!this.IsAlive())
            {
                return buffId;
            }

            // Buff ids rise monotonically from buffIndex and are never reused within an actor.
            // Dead actors get -1 and no buff.
            buffId = ++this.buffIndex;
            buffDic.Add(buffId, OnSkillBuffAndDeBuff(buffId, type, value, buffAddType));
            
            UpdateProperty();
            return buffId;
         
        }        

        /// <summary>
        /// Unknown ids are ignored; a known id is removed and stats are rebuilt.
        /// </summary>
        public void RemoveBuff(int buffId)
        {
            if (null != buffDic && 0 < buffDic.Count)
            {
                if (false == buffDic.ContainsKey(buffId))
                {
                    return;
                }

                buffDic.Remove(buffId);
                UpdateProperty();
            }
        }
        /// <summary>
        /// -1 is a marker for the base scale; any other value multiplies the prefab's scale
        /// directly. Example: prefab scale 0.1 and expand 3 give 0.3.
        /// </summary>
        public void ScaleGo(float expand)
        {
            if (Mathf.Approximately(-1f, expand))
            {
                roleCommonObj.go.transform.localScale = roleCommonParam.baseGoScale * roleCommonParam.defaultGoScale;
            }
            else
            {
                roleCommonObj.go.transform.localScale = expand * roleCommonParam.defaultGoScale;
            }
        }


        /// <summary>
        /// ReSetProperty restores the default stats before the buffs are re-applied, and stat
        /// affects held in realAffectList are not re-applied here.
        /// </summary>
        private void UpdateProperty()
        {
            if (null == buffDic)
            {
                return;
            }

            // Properties are rebuilt from defaults and then all buffs are re-applied, so adding or
            // removing a buff never accumulates drift.
            ReSetProperty();

            foreach (var item in buffDic.Values)
            {
                SetActorAttr(item.type, item.value, item.addType);
            }

            // Only hero team flags push their skill and drag permissions to the team and refresh
            // the team flag's buff panel.
            if (this.IsFlag() == EFlagType.eTeam && this.GetProperty().isHero)
            {
                if (null == brain || brain.GetOurTeam() == null || !this.IsAlive())
                {
                    return;
                }
                Transform tran = brain.GetOurTeam().GetCenterFlag().GetGameObject().transform;
                FreshBuffInfo(tran);
                brain.GetOurTeam().SetEnableUseSkill(this.GetProperty().enableSkill);
                brain.GetOurTeam().SetEnableDrag(this.GetProperty().enableDrag);
            }
        }

        private void SetActorAttr(EAttrProType type, float value, EBuffAddType addType)
        {
        }

        /// <summary>
        /// Returns the buffed value without changing any stat. Example: ePlus with 100 and -150
        /// gives 0.
        /// </summary>
        public float AddBuff(float defaultValue, float addValue, EBuffAddType addType)
        {
            float value = 0;
            switch (addType)
            {
                case EBuffAddType.eMulti:
                    // eMulti treats addValue as a fraction: default 100 with 0.2 gives 120. Both
                    // modes clamp at 0, and unknown modes return 0.
                    value = Math.Max(defaultValue * (1 + addValue), 0);
                    break;
                case EBuffAddType.ePlus:
                    value = Math.Max(defaultValue + addValue, 0);
                    break;
                default:
                    break;
            }
            return value;
        }
        // 计算获得包围区内的总的位置数
        // 可能会丢失精度，但是基本是单个算出来的结果，对最终结果影响不大
        protected int CalculateOnAttackPos(Vector3 pos, Vector3 centerPos, List<Vector3> posList, float attackRadius, float roleRadius, float round = 1.0f)
        {
            // d is the ring radius: the attack range plus the actor's own radius.
            float d = attackRadius + GetRadius();
            // The law of cosines gives the angle between neighboring slots whose chord is
            // 2*roleRadius on a circle of radius d. Example: d=4, roleRadius=1 gives
            // cos=(32-4)/32=0.875, about 0.505 rad, so π/0.505 → 6 slots with round 1.
            float cosVar = (2 * d * d - 4 * roleRadius * roleRadius) / (2 * d * d);

            float angle = MathUtil.ACos(cosVar);//两次位置偏移的弧度值
            // Slot count is round·π divided by the step angle, plus 1. With round 1 that covers a
            // half circle on each side.
            int circleTem = (int)(round * Mathf.PI / angle) + 1;//4/2*PI/angle
            // The count is worked out first, but an empty list returns -1 and adds nothing.
            if (posList == null || posList.Count <= 0)
            {
                return -1;
            }
            Vector3 target = posList[0];
            Vector3 dirVector = target - centerPos;
            float value = 0.0f;
            float value2 = 0.0f;

            // n is the step multiple, raised on every even i.
            int n = 1;
            // Example for 5 slots: the four added positions turn the first offset by -1, +2, -2
            // and +3 base angles, since Mathf.Pow(-1, i) is -1 for odd i.
            for (int i = 1; i < circleTem; i++)
            {
                if (0 == i % 2)
                {
                    n++;
                }
                Vector3 tem = Vector3.zero;
                tem.x = dirVector.x;
                tem.y = dirVector.y;
                tem.z = dirVector.z;

                // Slots alternate sides: +1, -2, +2, -3… steps of the base angle. i=1 is +angle
                // and i=2 is -2·angle, spreading outward from the first slot.
                float angleTem = angle * Mathf.Rad2Deg * Mathf.Pow(-1, i) * n;
                // The angle is in degrees here because the step was converted with Rad2Deg.
                MathUtil.RotateAroundLocal(ref tem, Vector3.up, angleTem);

                if (angleTem <= 0)
                {
                    value += angleTem;
                }
                else
                {
                    value2 += angleTem;
                }

                tem = tem + centerPos;
                posList.Add(tem);
            }
            // Returns the total slot count including the first position already in the list.
            return circleTem;
        }
       
        //hide actor
        public void Hide(bool hide)
        {
            // Hiding turns off the whole game object, so its children and nav agent go inactive
            // too.
            if (null != roleCommonObj && null != roleCommonObj.go)
            {
                roleCommonObj.go.SetActive(!hide);
            }
        }

        /// <summary>
        /// 获取杀死actor位置
        /// </summary>
        /// <returns></returns>
        public virtual Vector3 GetKillerPosition()
        {
            // Set from OnAttack with the last attacker's position.
            return roleCommonParam.killerPos;
        }

        /// <summary>
        /// 设置actor杀手位置
        /// </summary>
        /// <param name="pos"></param>
        public virtual void SetKillerPos(Vector3 pos)
        {
            // Also called by OnAttack on this actor's center flag.
            roleCommonParam.killerPos = pos;
        }

        //增加行动影响
        public void AddAffect(AffectData data, SkillCommonData commonData)
        {
            // A null affect is ignored.
            if (null == data)
            {
                return;
            }

            // The same affect is refused a second time unless overlay is allowed. An overlaid
            // affect that is already held restarts its duration count.
            if (realAffectList.ContainsKey(data) && !data.enableOverlay)
            {
                return;
            }

            // Damage, heal and energy affects with a duration are applied by the tick, not at
            // once. All other affects apply immediately, and those with a duration are removed
            // later.
            if (data.AffectType == EAffectType.eAttack || data.AffectType == EAffectType.eHeal || data.AffectType == EAffectType.eMinusEnergy || data.AffectType == EAffectType.ePlusEnergy)
            {
                if (0 >= data.Duration)
                {
                    ExcuteAffectData(data, commonData, true);
                }
            }
            else
            {
                ExcuteAffectData(data, commonData, true);
            }
            if (null != data.SkillInfo)
            {
                // A state is added on every accepted call, so overlaid affects add the same state
                // again.
                AddState(data.SkillInfo.attached_status);
            }

            if (0 < data.Duration)
            {
                realAffectList[data] = 0;
            }
            // Always refreshes the legion flag speed, the buff panel and the debug stats after
            // applying.
            this.FreshProperty();
        }

        //更新被行动影响的actor来进行增益和减益操作
        private void UpdateAttachAffect()
        {
            // Called from UpatePerFrame once per tick; does nothing when no affects are held.
            if (null == realAffectList || 0 >= realAffectList.Count)
            {
                return;
            }
            // Keys are copied first so entries can be removed or changed inside the loop.
            List<AffectData> listKeys = new List<AffectData>(realAffectList.Keys);
            AffectData data = null;
            float nowTime = 0.0f;
            bool flag = false;
            // Example with Duration 3: a periodic affect runs on four ticks (counts 0 to 3) and is
            // removed on the fourth.
            for (int i = 0, max = listKeys.Count; i < max; i++)
            {
                if (null == listKeys[i])
                {
                    realAffectList.Remove(listKeys[i]);
                    continue;
                }

                data = listKeys[i];
                nowTime = realAffectList[listKeys[i]];
                // The value stored per affect counts elapsed ticks, about seconds. An affect
                // expires once Duration reaches the count before this tick.
                realAffectList[listKeys[i]] += 1f;

                // Periodic affects run on every tick without commonData, so no lifesteal data is
                // passed on.
                if (data.AffectType == EAffectType.eAttack || data.AffectType == EAffectType.eHeal || data.AffectType == EAffectType.eMinusEnergy || data.AffectType == EAffectType.ePlusEnergy)
                {
                    ExcuteAffectData(data);
                }

                if (data.Duration <= nowTime || (!data.IsValid))
                {
                    if (null != listKeys[i].SkillInfo)
                    {
                        ClearState(listKeys[i].SkillInfo.attached_status);
                    }
                    // An expired shield on a legion without a hero actor is left in the list and
                    // retried on the next tick.
                    if (data.AffectType==EAffectType.eShield)
                    {
                        if (null == GetOurTeam() || null == GetOurTeam().OurLegion || null == GetOurTeam().OurLegion.GetHeroActor())
                            continue;
                        GetOurTeam().OurLegion.GetHeroActor().UpdateShield(data, 0, false);
                        realAffectList.Remove(listKeys[i]);
                    }
                    else
                    {
                        realAffectList.Remove(listKeys[i]);
                        flag = true;
                    }
                }
            }

            // flag is set only by expired non-shield affects; shield expiry needs no stat rebuild.
            if (!flag)
            {
                return;
            }

            // When a stat affect expires, stats are reset to defaults and the remaining stat
            // affects are re-applied. Periodic affects are skipped because re-running them would
            // deal damage or heal again.
            ReSetProperty();
            // Re-applied affects run without isExecute, so stat fly texts are not shown again.
            foreach (var item in realAffectList)
            {
                if (null == item.Key)
                {
                    continue;
                }
                if (item.Key.AffectType == EAffectType.eAttack || item.Key.AffectType == EAffectType.eHeal || item.Key.AffectType == EAffectType.eMinusEnergy || item.Key.AffectType == EAffectType.ePlusEnergy)
                {
                    continue;
                }
                ExcuteAffectData(item.Key);
            }
            FreshProperty();
        }

        /// <summary>
        /// First member of the team; affect damage and heals go to this soldier, not to the actor
        /// itself. Null when dying or dead.
        /// </summary>
        private Welvavex.Logic.BattleTeam.Imple.Soldier GetSoldier()
        {
            Welvavex.Logic.BattleTeam.Imple.Team team = GetOurTeam();
            if (null == team)
            {
                return null;
            }

            List<Welvavex.Logic.BattleTeam.Imple.Soldier> memberList = team.GetMemberList();
            if (null == memberList)
            {
                return null;
            }
            if (0 >= memberList.Count)
            {
                return null;
            }
            return memberList[0];
        }

        //获取队伍
        private Welvavex.Logic.BattleTeam.Imple.Team GetTeam(Welvavex.Logic.BattleTeam.ILegion legion)
        {
            // The legion must return an array; an empty array gives null.
            Welvavex.Logic.BattleTeam.Imple.Team[] team = legion.GetOurTeams();
            if (0 >= team.Length)
            {
                return null;
            }

            return team[0];
        }

        //执行影响数据
        private void ExcuteAffectData(AffectData data, SkillCommonData commonData = null, bool isExecute = false)
        {
            // Applies one affect by type; isExecute is true only on the first application from
            // AddAffect.
            if (null == data)
            {
                return;
            }

            // May be null, in which case damage and heals skip the soldier but still show their
            // text.
            Welvavex.Logic.BattleTeam.Imple.Soldier soldier = GetSoldier();
            if (null == data.SkillInfo)
            {
                return;
            }
            // Skill type 6 is computed from the hero's own stats against this actor; other types
            // go through the legion's hero team.
            bool isTeam = 6 == data.SkillInfo.skill_type;
            // Each case reads the skill info's fields; affects without skill info were dropped
            // above.
            switch (data.AffectType)
            {
                case EAffectType.eAttack:
                    float damage = 0;
                    // Team skills read the attack from the affect's own hero stats; other skills
                    // read the hero team's center flag stats.
                    if (isTeam)
                    {
                        damage = PropertyUtil.GetCurSkillDamage_Team(
                            data.HeroProperty.attack, GetProperty(),
                            data.SkillInfo, 100.0f, (Welvavex.Logic.Role.CoDef.EAttackBaseType)data.SkillInfo.skill_atk_type);
                    }
                    else
                    {
                        Property pro = ((data.HeroActor as Welvavex.Logic.BattleTeam.Legion).GetHeroTeam()
                                        .GetCenterFlag().roleCommonParam.property);
                        damage = PropertyUtil.GetCurSkillDamage_Hero(pro, GetProperty(),
                                        data, 100
                                        , (Welvavex.Logic.Role.CoDef.EAttackBaseType)data.SkillInfo.skill_atk_type);
                    } 
                    // Lifesteal: damage times effect_ratio2 percent. Example: damage 250 and ratio
                    // 40 store 100 for the heal affect.
                    if (data.effect_ratio2 > 0 && null != commonData)
                    {
                        commonData.damageToHeal = (int)(damage * data.effect_ratio2 / 100);
                    }
                    Welvavex.Logic.BattleTeam.ILegion heroLegion = data.HeroActor as Welvavex.Logic.BattleTeam.ILegion;
                    // Without a hero legion the soldier takes the damage with no attacker, team or
                    // hate target.
                    if (null != soldier)
                    {
                        if (null != heroLegion)
                        {
                            soldier.OnAttack(heroLegion.GetHeroActor(),
                                            heroLegion.GetHeroRoleId(),
                                            GetTeam(heroLegion),
                                            damage, EAttackType.eUserSkill);
                        }
                        else
                        {
                            soldier.OnAttack(null, 0, null, damage, EAttackType.eUserSkill);
                        }
                    }
                    // The number is shown at this actor's position with a minus sign. Example:
                    // 250.9 shows as "-250".
                    FlyNumParam flyParam = null;
                    EFlyType flyType = roleCommonParam.playerSide == EPlayerSide.ePlayerA ? EFlyType.eSC1_5 : EFlyType.eSC2_1;
                    flyParam = new FlyNumParam("-" + ((int)damage).ToString(), flyType, null, GetPosition(), Vector3.zero, EShowNumType.eSkill);
                    EffectPlayCenter.GetInstance().PlayFlyText(flyParam, false);
                    break;
                case EAffectType.eHeal:
                    // Non-team heals from the other side are skipped.
                    if (!isTeam && (data.HeroActor as Welvavex.Logic.BattleTeam.Legion).GetPlayerSide() != roleCommonParam.playerSide)
                    {
                        break;
                    }
                    float hpRecover = 0;
                    if (null != commonData)
                    {
                        // The lifesteal value stored by a damage affect in the same skill run is
                        // copied in before the heal is computed.
                        data.damageToHeal = commonData.damageToHeal;
                    }
                    if (isTeam)
                    {
                        hpRecover = PropertyUtil.CalHpRecover_TeamSkill(data.HeroProperty, data.SkillInfo);
                    }
                    else
                    {
                        hpRecover = PropertyUtil.CalHpRecover(data.HeroProperty, GetProperty(), data);
                    }
                    flyParam = new FlyNumParam(((int)hpRecover).ToString(), EFlyType.eSC5, roleCommonObj.go, GetPosition(), Vector3.zero, EShowNumType.eSkill,true);
                    // A damageToHeal of -1 means no lifesteal source, and the fly text is played
                    // with the other flag set.
                    if (data.damageToHeal != -1)
                    {
                        EffectPlayCenter.GetInstance().PlayFlyText(flyParam, false);
                    }
                    else
                    {
                        EffectPlayCenter.GetInstance().PlayFlyText(flyParam, true);
                    }
                    if (null != soldier)
                    {
                        soldier.OnSkillHeal((int)hpRecover);
                    }
                    break;
                case EAffectType.ePropertyUp:
                    if (!isTeam && (data.HeroActor as Welvavex.Logic.BattleTeam.Legion).GetPlayerSide() != roleCommonParam.playerSide)
                    {
                        break;
                    }
                    // Property changes are written to the stats through a ref; the returned names
                    // are only used for fly texts.
                    if (null != roleCommonParam.property)
                    {
                        List<string> proTypes = PropertyUtil.FreshSkillProperty(ref roleCommonParam.property, data.SkillInfo, 1);
                        if (isExecute && null != proTypes)
                        {
                            for (int i = 0, length = proTypes.Count; i < length; i++)
                            {
                                if (string.IsNullOrEmpty(proTypes[i]))
                                {
                                    continue;
                                
                                }
                                EffectPlayCenter.GetInstance().PlayFlyText(new FlyNumParam(proTypes[i], EFlyType.eBuff, GetGameObject(), Vector3.up, Vector3.zero,
                                    EShowNumType.eSkill), false);
                            }
                        }
                    }
                    break;
                case EAffectType.ePropertyDown:
                    if (null != roleCommonParam.property)
                    {
                        // Unlike ePropertyUp this case has no side check and no null check on the
                        // returned names.
                        List<string> proTypes = PropertyUtil.FreshSkillProperty(ref roleCommonParam.property, data.SkillInfo, -1);
                        if (isExecute)
                        {
                            for (int i = 0, length = proTypes.Count; i < length; i++)
                            {
                                if (string.IsNullOrEmpty(proTypes[i]))
                                {
                                    continue;

                                }
                                EffectPlayCenter.GetInstance().PlayFlyText(new FlyNumParam(proTypes[i], EFlyType.eDeBuff, GetGameObject(), Vector3.up, Vector3.zero,
                                    EShowNumType.eSkill), false);
                            }
                        }
                    }
                    break;
                case EAffectType.eMinusEnergy:
                    // Both the ratio and the flat value are negated. Example: ratio 10 and add 5
                    // change energy by -10 and -5.
                    float minusEnergyPer=data.effect_ratio*(-1.0f);
                    float minusEnergy = data.effect_add*(-1.0f);
                    if (null != GetOurTeam() && null != GetOurTeam().OurLegion)
                    {
                        BattleData.GetInstance().ChangeEnergy(this.GetPlayerSide(), GetOurTeam().OurLegion.GetLegiondId(),
                                    minusEnergyPer, minusEnergy);
                    }
                    break;
                case EAffectType.ePlusEnergy:
                    float energyPer= data.effect_ratio;
                    float energy = data.effect_add;
                    if (null != GetOurTeam() && null != GetOurTeam().OurLegion)
                    {
                        BattleData.GetInstance().ChangeEnergy(GetPlayerSide(), GetOurTeam().OurLegion.GetLegiondId(),
                                    energyPer, energy);
                    }
                    break;
                case EAffectType.eShield:
                    // Shields go to the legion's hero actor, not to this one.
                    if (null == GetOurTeam() || null == GetOurTeam().OurLegion || null == GetOurTeam().OurLegion.GetHeroActor())
                        break;
                    float tempNum = 0;
                    // With a base type other than physical or magic the stat stays 0, so the
                    // shield is just effect_add.
                    switch (roleCommonParam.property.CommonDamage_Base.baseType)
                    {
                        case Welvavex.Logic.Role.CoDef.EAttackBaseType.ePhy:
                            tempNum = roleCommonParam.property.mPhAtk;
                            break;
                        case Welvavex.Logic.Role.CoDef.EAttackBaseType.eMag:
                            tempNum = roleCommonParam.property.mMgAtk;
                            break;
                    }
                    // Shield size is the attacker stat times effect_ratio percent plus a flat add.
                    // Example: atk 300, ratio 50, add 20 gives 170.
                    float tempValue = ((tempNum * data.effect_ratio) * 0.01f) + data.effect_add;  
                    GetOurTeam().OurLegion.GetHeroActor().UpdateShield(data, tempValue, true);
                    break;
                case EAffectType.eSleep:
                    // Sleep zeroes movement and attack speed until the next ReSetProperty restores
                    // the defaults.
                    roleCommonParam.property.moveSpeed = 0;
                    roleCommonParam.property.attackSpeed = 0;
                    FreshProperty();
                    break;
                // eReAttackDamage and unknown types change nothing here.
                case EAffectType.eReAttackDamage:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restores speed, attack speed, attack and defense, dodge, crit and anti-crit; HP and
        /// shield are not touched.
        /// </summary>
        private void ReSetProperty()
        {
            roleCommonParam.property.moveSpeed = roleCommonParam.property.defaultMoveSpeed;
            roleCommonParam.property.attackSpeed = roleCommonParam.property.attackSpeed_default;
            roleCommonParam.property.mPhAtk = roleCommonParam.property.ph_atk_default;

            roleCommonParam.property.mPhDef = roleCommonParam.property.ph_def_default;

            roleCommonParam.property.mMgAtk = roleCommonParam.property.mg_atk_default;

            roleCommonParam.property.mMgDef = roleCommonParam.property.mg_def_default;
            roleCommonParam.property.dodge = roleCommonParam.property.dodge_default;
            roleCommonParam.property.crit = roleCommonParam.property.crit_default;
            roleCommonParam.property.anti_crit = roleCommonParam.property.anti_crit_default;
        }

        /// <summary>
        /// Skipped when dying or dead, because GetOurTeam is null then; the legion must exist when
        /// a team does.
        /// </summary>
        public void FreshProperty()
        {
            if (null != GetOurTeam() && GetOurTeam().OurLegion.GetCenterFlag() != null)
            {
                // The legion center flag's speed follows this actor's speed times the global
                // speed-up factor.
                float speed = roleCommonParam.property.moveSpeed * RoleUtil.Global_RoleSpeedUp;
                GetOurTeam().OurLegion.GetCenterFlag().roleCommonParam.property.moveSpeed = speed;
                GetOurTeam().OurLegion.GetCenterFlag().roleCommonObj.SetNavMeshSpeed(speed);
            }
            if (null != GetGameObject())
            {
                FreshBuffInfo(GetGameObject().transform);
            }
            this.UpdateDebugProperty();
        }

        /// <summary>
        /// Gives the flag info component this actor as data source, so it reads values through
        /// GetBuffDicData.
        /// </summary>
        private void FreshBuffInfo(Transform aTran)
        {
            if (null == aTran)
            {
                return;
            }

            LegionFlagInfoMono infoMono = aTran.GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
            if (null != infoMono)
            {
                ZensaRix.Util.Logger.Assert(null != infoMono, "" + this.GetType().ToString() + " flagInfoMono is null!!!");

                infoMono.buffDicData = this;
                infoMono.FreshBuffInfo();
            }
        }


       //用于盾群的
        public void UpdateShield(AffectData data,float value,bool isAdd)
        {
            // Passes the shield change to the stats object; does nothing without an affect or
            // stats.
            if (null == data)
            {
                return;
            }

            if (null == roleCommonParam || null == roleCommonParam.property)
            {
                return;
            }

            roleCommonParam.property.UpdateShield(data,value,isAdd);
        }

        /// <summary>
        /// Made once and reused, so callers get the same dictionary each time.
        /// </summary>
        Dictionary<EBufferType, float> buffDicForShow;
        /// <summary>
        /// Values are the current stat minus its default. Example: mPhDef 130 with default 100
        /// shows 30.
        /// </summary>
        public Dictionary<EBufferType, float> GetBuffDicData()
        {
            if (null == buffDicForShow)
            {
                buffDicForShow = new Dictionary<EBufferType, float>();
                buffDicForShow.Add(EBufferType.ePhAtk, 0);
                buffDicForShow.Add(EBufferType.ePhDef, 0);
                buffDicForShow.Add(EBufferType.eMgAtk, 0);
                buffDicForShow.Add(EBufferType.eMgDef, 0);
            }

            // Only the attack type matching the base damage type is refreshed. The other attack
            // entry keeps its last value, which stays 0 unless it was set before.
            switch (roleCommonParam.property.CommonDamage_Base.baseType)
            {
                case Welvavex.Logic.Role.CoDef.EAttackBaseType.ePhy:
                    buffDicForShow[EBufferType.ePhAtk] = roleCommonParam.property.mPhAtk - roleCommonParam.property.ph_atk_default;
                    break;
                case Welvavex.Logic.Role.CoDef.EAttackBaseType.eMag:
                    buffDicForShow[EBufferType.eMgAtk] = roleCommonParam.property.mMgAtk - roleCommonParam.property.mg_atk_default;
                    break;
            }

            buffDicForShow[EBufferType.ePhDef] = roleCommonParam.property.mPhDef - roleCommonParam.property.ph_def_default;
            buffDicForShow[EBufferType.eMgDef] = roleCommonParam.property.mMgDef - roleCommonParam.property.mg_def_default;
            return buffDicForShow;
        }

        /// <summary>
        /// True when the held states include the skill's trigger status.
        /// </summary>
        public bool IsStateMatch(SkillCommonData commonData)
        {
            if (null == stateContainer || null == commonData || null == commonData.data)
            {
                return false;
            }

            return stateContainer.Contains(commonData.data.event_trigger_status);
        }

        /// <summary>
        /// State 0 means no status and is not stored.
        /// </summary>
        private void AddState(int state)
        {
            if (null == stateContainer || 0 == state)
            {
                return;
            }

            // At most 32 states are held. Duplicates are stored again, but only the first copy
            // sends the state passive trigger. ClearState removes one copy at a time.
            if (stateContainer.Count >= 32)
            {
                ZensaRix.Util.Logger.LogWarning(" State is over MAX_STATE_COUNT: " + 32);
                return;
            }

            if (!stateContainer.Contains(state) && GetOurTeam()!=null)
            {
                Event_PassiveSkillTrigger passiveEvent = new Event_PassiveSkillTrigger(ETriggerCondition.eNone, this.GetOurTeam().OurLegion, null, this.GetOurTeam().OurLegion);
                ZensaRix.Event.IEventFactory.GetInstance().SendEvent(passiveEvent);
            }
            stateContainer.Add(state);
        }

        /// <summary>
        /// List.Remove drops only the first matching copy, so a state added twice needs two clears.
        /// </summary>
        private void ClearState(int state)
        {
            if (null == stateContainer)
            {
                return;
            }
            stateContainer.Remove(state);
        }

        /// <summary>
        /// Empties every held state at once, duplicates included.
        /// </summary>
        private void ClearAllState()
        {
            if (null != stateContainer)
            {
                stateContainer.Clear();
            }
        }
        #endregion
    }
}
