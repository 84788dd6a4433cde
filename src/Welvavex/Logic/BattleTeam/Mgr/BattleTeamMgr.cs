/*
 * Coordinates a two-sided battle by holding one Group per side and forwarding most requests to the
 * right one. The single instance is built on first use: it creates the side A and side B groups,
 * registers the neutral-side change handler and starts the legion effect. Destroy tears all of
 * this down and drops the instance, so the next GetInstance builds a fresh one. Methods use an
 * EPlayerSide's integer value as the group index, and many pass the opposite group as the
 * opponent. Defeat flows from a group's all-dead notification through OneGroupAllDie to Win, which
 * records the winner, fires the attached end callback and broadcasts a battle-end event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Formation.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Player;
using Welvavex.Logic.Skill; 
using Welvavex.Logic.BattleTeam.BattleAssist;
using ZensaRix.Event; 
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Formation;
using Welvavex.Logic.Role.Anim;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.BattleTeam.Mgr
{
    public class BattleTeamMgr : IBattleTeam
    {
        // 不可实例化的BattleTeamMgr
        private BattleTeamMgr()
        {
            {
                // Field initializers have already run, so groupList exists here; the groups are
                // added side A first, then side B, which is what lets (int)side index them
                // everywhere else.
                this.InitGroupList();

                // Runs after the field initializer set soldierSlotNums to 1000, so the starting
                // team count comes from that default.
                ResetTeamNums();

                // Destroy unregisters this same handler, so each instance registers it once, here.
                this.RegisterEvent();
                // The legion effect lives as long as the manager and is released only in Destroy.
                legionEffIns = new LegionEffect();
                legionEffIns.InitEvent();
            }
        }

        #region instance
        /// <summary>
        /// The static initializer calls GetInstance while instance is still null, so the manager is
        /// built when the class is first used; after Destroy nulls it, the next GetInstance call
        /// builds a new one.
        /// </summary>
        private static BattleTeamMgr instance = GetInstance();
        #endregion

        #region IBattleTeamBase接口实现
        /// <summary>
        /// Only stores the value; teamNums is not recomputed until ResetTeamNums runs, either
        /// directly or from Destroy.
        /// </summary>
        public void SetSoldierSlotNums(int n)
        {
            soldierSlotNums = n;
        }
        public int GetSoldierSlotNums()
        {
            return soldierSlotNums;
        }
        public int GetTeamNums()
        {
            return teamNums;
        }
        /// <summary>
        /// Consumes one team slot; at zero it leaves the count unchanged and returns false, so the
        /// count never goes negative.
        /// </summary>
        public bool SubTeamNums()
        {
            if (teamNums <= 0)
            {
                return false;
            }
            teamNums--;
            return true;
        }
        public void ResetTeamNums()
        {
            // Integer division drops any remainder: with the default 1000 slots, a per-flag size
            // of 300 would give 3 teams.
            teamNums = soldierSlotNums / SoldierSlot.soldierSlotNumsEachFlag;
        }
        public bool CanIEmbattleSoldierHere(Vector3 hitpos)
        {
            // Placement checks only consult side A's group.
            return this.groupList[0].CanIEmbattleSoldierHere(hitpos);
        }
        public bool SelectTeam(Vector3 hitPos, float hitDistance, ref GameObject aGo)
        {
            // Side A's group does the selection and is also given side B's group and the hit
            // distance.
            return this.groupList[0].SelectTeam(hitPos, ref aGo, this.groupList[1], hitDistance);
        }
        public bool GetOneLegion(ref Vector3 hitPos, ref int legionId,  EPlayerSide beSelectedSide, EPlayerSide playSide)
        {
            
            // Enemy legions are allowed only when the side being searched differs from the
            // player's own side.
            bool enableEmeny = !(beSelectedSide == playSide);
    
            return this.groupList[(int)beSelectedSide].GetOneLegion(ref hitPos,ref legionId, enableEmeny);
        }
        public int GetCurSelectedLegionId(EPlayerSide side)
        {
            return this.groupList[(int)side].GetSelectedLegionId();
        }
        public void ClearSelectTeam(EPlayerSide side)
        {
            this.groupList[0].ClearSelectTeam();
        }
        public void DeleteSelectedEffect()
        {
            this.groupList[0].DeleteSelectedEffect();
        }
        public bool HitAnthorTeam(Vector3 hitpos, EPlayerSide side)
        {
            return (this.groupList[(int)side].HitAnthorTeam(hitpos));
        }
        public void SetPrepareTarget(int targetLeigonid)
        {
            Logger.LogWarning(" SetPrepareTarget TargetLegionId:" + targetLeigonid);
                            
            this.groupList[0].SetPrepareTargetId(targetLeigonid);
        }
        
        public static BattleTeamMgr GetInstance()
        {
            {
                // Lazy creation; the static real-fight counter is reset along with it, as Destroy
                // also does.
                if ( instance == null )
                {
                    instance = new BattleTeamMgr();
                    Event_LegionRealFight.FightCount = 0;
                }    
            }
            
            return instance;
        }

        public void ResetMainTeam()
        {
            {
                foreach (Group aGroup in groupList)
                {
                    aGroup.ResetMainTeam();
                }    
            }
        }

        public GameObject GetTeamGo( EPlayerSide side, int type, out float minDis, bool getNext = false)
        {
            // The out value must be assigned before the early return, so minDis is zero when there
            // are no groups.
            minDis = 0f;
            {
                if (null == groupList || 0 >= groupList.Count)
                {
                    return null;
                }   

                // The opposite side's group is passed in along with type and getNext, and the
                // group fills minDis.
                return groupList[(int)side].GetCenterLegionGo(groupList[(int)GetAnotherSide(side)], type, getNext, out  minDis);   
            }
        }

        public GameObject GetRoleGo( EPlayerSide side, int card_id)
        {
            // The team is found by card id and cast with as, so a team of another type yields null
            // just like a missing one.
            Imple.Team aTeam = groupList[(int)side].GetTeamByCardId(card_id) as Imple.Team;
            if ( null == aTeam )
            {
                return null;
            }
            
            List<Soldier> aList = aTeam.GetMemberList();
            if ( null == aList || aList.Count <= 0 )
            {
                return null;
            }
            
            if ( aList[0] == null )
            {
                return null;
            }    
            
            // Only the first member's GameObject is returned; each missing link above yields null
            // instead of throwing.
            return aList[0].GetGameObject();
        }

        public bool NeedToUpdateMainLegion()
        {
            bool needUpdate = false;
            // Only side A's group decides; a null list or a null first group yields false.
            if ( this.groupList != null && this.groupList[0] != null )
            {
                needUpdate = this.groupList[0].NeedToUpdateMainLegion();
            }
            return needUpdate;
        }

        public EPlayerSide GetAnotherSide(EPlayerSide side)
        {
            // Any value other than ePlayerA, including ePlayerCount, maps to ePlayerA.
            if (side == EPlayerSide.ePlayerA)
                return EPlayerSide.ePlayerB;
            return EPlayerSide.ePlayerA;
        }

        public TeamBase GetTeamById(EPlayerSide _side, int teamId)
        {
            return groupList[(int)_side].GetTeamById(teamId);
        }

        public bool IsLegionAlive(EPlayerSide aSide, int legionId)
        {
            return this.groupList[(int)aSide].IsLegionAlive(legionId);
        }

        public void SetPlayerPos(EPlayerSide side, Vector3 pos)
        {
            this.groupList[(int)side].SetBirthPos(pos);
            // Besides the birth position, this attaches OneGroupAllDie, which is how this side's
            // total defeat reaches the end-of-battle flow.
            this.groupList[(int)side].AttachOnGroupAllDie(new Group.NotifyGroupAllDead(OneGroupAllDie));
        }

        public void SetPlayerFightState(EPlayerSide side, EGroupState groupState)
        {
            this.groupList[(int)side].GroupState = groupState;
        }        

        public void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, Int32 id, ELevelType stageType)
        {
            this.groupList[(int)side].LoadFormInfo(infoType, side, id,stageType);
        }    
        
        //Load PlayerB's Info From Db
        public void LoadPlayerBInfo(ELevelType stageType, EPlayerSide side, Int32 id)
        {
            // The flag is set before loading; BeginPrepareSoldier later sets it back to false, but
            // only for side A.
            this.groupList[(int)side].isLoadFromDB = true;
            this.groupList[(int)side].LoadPlayerInfo(stageType, id, false);
            // As in SetPlayerPos, the all-dead notification is attached so this side can lose the
            // battle.
            this.groupList[(int)side].AttachOnGroupAllDie(new Group.NotifyGroupAllDead(OneGroupAllDie));
        }

        public void LoadPlayerBuilding( EPlayerSide _side, Int32 formId )
        {
        }

        public void LoadPlayerRole(EPlayerSide _side, Int32 formId)
        {
            this.groupList[(int)_side].isLoadFromDB = true;
            // Marks the group as database-loaded before loading roles; unlike LoadPlayerBInfo, no
            // all-dead notification is attached.
            this.groupList[(int)_side].LoadRoles(formId, false );
        }
        
        public void OnMoveCamera(UnityEngine.GameObject cameraRoot)
        {
            this.groupList[0].OnMoveCameraCb(cameraRoot);
        }
        public void AddPlayerRoleTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos)
        {
            // The opposite group is picked inline (index 1 for side A, 0 otherwise) and passed
            // together with the new teams and positions.
            this.groupList[(int)_side].AddRoleTeams(td, this.groupList[(_side == EPlayerSide.ePlayerA) ? 1 : 0], posInForm, birthPos);

        }

        public void AddPlayerRoleTroopTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos)
        {
            // Same opposite-group choice as AddPlayerRoleTeams, but the teams are added as
            // reinforcements.
            this.groupList[(int)_side].AddReinforceTeams(td, this.groupList[(_side == EPlayerSide.ePlayerA) ? 1 : 0], posInForm, birthPos);
        }


        public bool ClearLegionById(EPlayerSide side, int legionId)
        {
            // A side index past the end of the list, for example after Destroy cleared it, returns
            // false instead of throwing.
            if (groupList.Count < (int)side + 1)
            {
                return false;
            }

            return groupList[(int)side].ClearLegionById(legionId);
        }

        public Legion GetLegionById(EPlayerSide side, int legionId)
        {
            // Out-of-range sides and null groups both yield null rather than an exception.
            if ((int)side >= groupList.Count)
            {
                return null;
            }
            if (groupList[(int)side] != null)
            {
                return groupList[(int)side].GetLegionById(legionId);
            }

            return null;
        }

        public bool LoadNextWave(EPlayerSide side)
        {
            if (groupList[(int)side] != null)
            {
                // The side's next wave is loaded against the opposite group; a null group returns
                // false.
                return groupList[(int)side].LoadNextWave(groupList[(int)this.GetAnotherSide(side)]);
            }
            return false;
        }

        public void ChangeLegionFightState(int legionId, EFightState fightState, EPlayerSide side)
        {
            groupList[(int)side].ChangeLegionFightState(legionId, fightState);
        }

        public void Move2Pos(EPlayerSide side, Vector3 targetPos)
        {
            groupList[(int)side].Move2Pos(ref targetPos, false);
        }

        public void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget, bool rightNow)
        {
            groupList[(int)side].MoveToPos(moveTarget, rightNow);
        }

        public void FreshSelectedTeamTarget(EPlayerSide side, RoleMoveTarget moveTarget, EFlagMoveDesType desType, ESoldierCarceer carceer = ESoldierCarceer.eNone)
        {
            groupList[(int)side].FreshSelectedLegionTarget(moveTarget, desType, carceer);
        }

        public bool ExchangeLegion(EPlayerSide side, Vector3 worldPos)
        {
            return groupList[(int)side].ExchangeLegion(worldPos);
        }

        public void TeamScale(EPlayerSide side)
        {
            groupList[(int)side].LegionScale();
        }

        public void Move2Direction(EPlayerSide side, Vector3 targetDirection)
        {
            groupList[(int)side].Move2Direction(ref targetDirection);
        }

        public void ShowLegionRang(int legionId, EPlayerSide side)
        {
            groupList[(int)side].ShowLegionRangById(legionId);
        }

        public void ShowLegionRang(ETeamType teamType, EPlayerSide side)
        {
            groupList[(int)side].ShowLegionRangByTeamType(teamType);
        }
        
        public void Unite(EPlayerSide side)
        {
            groupList[(int)side].Unite();
        }

        public bool IsReadyForFight()
        {
            bool isGroupAReady = ( this.groupList[0] != null &&  this.groupList[0].IsReadyForFight());
            bool isGroupBReady = ( this.groupList[1] != null && this.groupList[1].IsReadyForFight());
            return ( isGroupAReady && isGroupBReady );
        }

        /// <summary>
        /// Unlike Offense, AutoOffense and Defense, which drive only side A's group, this gives
        /// orders to both groups.
        /// </summary>
        public void Fight()
        {
            // side A and B all release skills to each other
            groupList[0].Fight(groupList[1]);
            groupList[1].Fight(groupList[0]);
            // if fight, do not check collision
            EnableCollisionDetection( false );
        }

        public void Offense()
        {
            // only side A release skills to side B 
            groupList[0].Offense(groupList[1]);
            // if offense, do not check collision
            EnableCollisionDetection(false);
        }

        public void AutoOffense()
        {
            // only side A release skills to side B 
            groupList[0].AutoOffense(groupList[1]);
            // if offense, do not check collision

            EnableCollisionDetection( false );
        }

        public void Defense()
        {
            groupList[0].Defense(groupList[1]);
            // if defense, do not check collision
            EnableCollisionDetection( false );
        }

        /// <summary>
        /// StandBy and Forward leave collision detection as it was, unlike the attack, defence and
        /// return orders.
        /// </summary>
        public void StandBy()
        {
            groupList[0].StandBy(groupList[1]);
        }

        public void Forward()
        {
            groupList[0].Forward(groupList[1]);
        }

        public void GoHome()
        {
            groupList[0].GoHome();
            // if gohome, do not check collision
            EnableCollisionDetection( false );
        }

        public void Gank(EPlayerSide side, int targetLegionId)
        {
            // The opposite side's group is passed along with the target legion id.
            groupList[(int)side].Gank(targetLegionId, groupList[(int)GetAnotherSide(side)]);
        }

        public void EnableCollisionDetection(bool flag)
        {
            // Applies the flag to every group in the list.
            foreach (Group group in groupList)
            {
                group.EnableCollisionDetection(flag);
            }
        }

        public void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList)
        {
            foreach (Group group in groupList)
            {
                // Groups outside the skill's affect range are skipped; matches are appended to the
                // caller's list, which is not cleared here.
                if (skill.IsInAffectRangeForSkillReceiver(group))
                {
                    group.RequireSkillTarget(skill, ref targetActorList);
                }
            }
        }

        public void RequireSkillBaseTargetActor(SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos)
        {
        }

        public void RequireSkillBaseTargetTeam(SkillBase skill, ref List<TeamBase> targetTeamList, Vector3 pos)
        {
        }

        public void RequireSkillTargetLegions(EPlayerSide side, ref List<ILegion> targetLegions)
        {
            // A null group for the side is logged and leaves the list untouched.
            if (null == groupList[(int)side])
            {
                Logger.LogWarning("side :" + side + "  Group is Null!");
                return;
            }
            // Every legion of the side is appended in list order; since the list is not cleared
            // first, repeated calls accumulate entries.
            for (int i = 0, z = groupList[(int)side].LegionList.Count; i < z; i++)
            {
                targetLegions.Add(groupList[(int)side].LegionList[i]);
            }
        }

        public void SetCurFormId(EPlayerSide side, int aFormId)
        {
            this.groupList[(int)side].SetCurFormId(aFormId);
        }

        public void KillAll(EPlayerSide side, bool imme)
        {
            // imme is forwarded as given, whereas ACEKill below always passes false; both pass
            // true as the first argument.
            this.groupList[(int)side].KillAll(true, imme);
        }
        public void ACEKill(EPlayerSide side)
        {
            this.groupList[(int)side].KillAll(true, false);
        }
        
        public void SetSoldierTypeAndLevel(int legionId, TeamData[] _tdInfo)
        {
            // Records the legion being prepared before the existence check, so curLegion changes
            // even when the request is rejected.
            if (this.curLegion != legionId)
            {
                this.curLegion = legionId;
            }

            // Pending data are dropped first, so a rejected request also leaves nothing for
            // BeginPrepareSoldier to build.
            prepareTeamDatas.Clear();

            // If side A already holds this legion id, nothing is queued.
            if (groupList[0].GetLegionById(legionId) != null)
            {
                Logger.LogMsg("The PlayerA Legion : legionId:) " + legionId +" already exist!!");
                return;
            }

            foreach (TeamData td in _tdInfo)
            {
                // Null entries in the input array are skipped.
                if (null != td)
                {
                    this.prepareTeamDatas.Add(td);
                }
            }
        }

        public void LoadFormationInfoFromDB()
        {
        }

        public void ClearAllRoleTeam(EPlayerSide side)
        {
            groupList[(int)side].ClearAllRoleTeam();
        }
        public void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, PrepareSoldierEndCB cb = null)
        {
            // Soldiers prepared this way are not database-loaded, so side A's flag is cleared
            // before the queued TeamData entries are prepared.
            groupList[0].isLoadFromDB = false;
            foreach(TeamData aTeamData in this.prepareTeamDatas)
            {
                int teamMemberNums = aTeamData.member_num;
                // Each entry is prepared with its own member count but the same positions and
                // callback, so cb is handed to the group once per entry.
                groupList[0].BeginPrepareSoldier(cpos, bpos, teamMemberNums, aTeamData,  cb);
            }
            // Emptying the queue means a second call without a new SetSoldierTypeAndLevel prepares
            // nothing.
            this.prepareTeamDatas.Clear();
        }

        public void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, TeamData td, PrepareSoldierEndCB cb = null)
        {
            // Bypasses the queue and prepares one TeamData directly for side A.
            groupList[0].BeginPrepareSoldier(cpos, bpos, td.member_num, td, cb);
        }
        public void EndPrepareSoldier()
        {
            groupList[0].EndPrepareSoldier();
        }

        /// <summary>
        /// Applies a result decided elsewhere: the winner's group Win runs before the loser's Lose,
        /// then Win records and broadcasts the outcome.
        /// </summary>
        private void OnPveCalBattleResult(bool group_AWin)
        {
            if (group_AWin)
            {
                this.groupList[0].Win();
                this.groupList[1].Lose();
                Win(EPlayerSide.ePlayerA);//胜利前的处理
            }
            else
            {
                // BattleResult.ChangeInfo is called only when side B wins, before the groups are
                // updated.
                BattleResult.ChangeInfo();
                this.groupList[1].Win();
                this.groupList[0].Lose();
                Win(EPlayerSide.ePlayerB);
            }
        }

        public void OneGroupAllDie(EPlayerSide side)
        {

            Logger.LogMsg("OneGroupAllDie >> " + side.ToString() + "StageBattle.GetInstance().GetCurState() " + StageBattleFactory.GetCurStageBattle().GetCurState().ToString());
            // Once the stage battle is in its end state, further defeats are ignored, so the end
            // flow cannot run a second time.
            if (StageBattleFactory.GetCurStageBattle().GetCurState() == StageBattleState.eStateEnd)
            {
                return;
            }
            // Casting 1 or 0 to EPlayerSide relies on side values matching the group indexes.
            EPlayerSide oppsiteSide = (EPlayerSide)((side == EPlayerSide.ePlayerA) ? 1 : 0);
            Group oppsite = groupList[(int)oppsiteSide];
            Group oneSide = groupList[(int)side];
            
            // Both groups produce their report results before the loser and winner are updated and
            // Win announces the opposite side.
            oppsite.GetReportResult();
            oneSide.GetReportResult();
            oneSide.Lose();
            oppsite.Win();
            Win(oppsiteSide);            
        }
        public void Destroy()
        {
            // 清理掉战斗结束的回调
            // 保证战斗不会因为掉线导致的killAll走结束流程
            this.ClearOnBattleEndCb();
            // Removes the handler registered in the constructor, so a destroyed manager no longer
            // moves legions between sides.
            IEventFactory.GetInstance().UnregisterEvent((int)EGameEventId.eEVENT_CHANGE_LEGION_SIDE, OnChangeNeutralSide);
            // The shared singletons and factories below are shut down only when the group list
            // exists.
            if ( groupList != null )
            {
                foreach (Group aGroup in groupList)
                {
                    aGroup.Destroy();
                }
                groupList.Clear();
            
                // Nulled here and again at the end, so a later GetInstance builds a fresh manager.
                instance = null;         
                
                BattleResult.Destroy();    
                IFormationFactory.GetFormationInstance().Destroy();
                AnimBase.Release();
                ChooseTargetFactory.ShutDown();
                DragAssistFactory.ShutDown();
				                
                legionEffIns.Destroy();
                legionEffIns = null;
            }

            // The counter and team count are reset whether or not groupList was present;
            // ResetTeamNums uses whatever soldierSlotNums was last set.
            Event_LegionRealFight.FightCount = 0;
            ResetTeamNums();
            instance = null;
        }

        public void AttachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb)
        {
            // The callbacks live in a static delegate on IBattleTeamCb, so they outlive this
            // instance; Win invokes them and then clears them.
            IBattleTeamCb.onBattleEndCb += cb;
        }

        public void DetachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb)
        {
            IBattleTeamCb.onBattleEndCb -= cb;
        }

        public void ClearOnBattleEndCb()
        {
            // Assigning null drops every attached callback at once.
            IBattleTeamCb.onBattleEndCb = null;
        }
        #endregion
                
        
        public void StopAll(EPlayerSide side = EPlayerSide.ePlayerCount)
        {

                // The default ePlayerCount stands for both sides, stopping each non-null group;
                // any other value stops just that side.
                if (side == EPlayerSide.ePlayerCount)
                {
                    if(null!=groupList[0])
                        groupList[0].Stop();
                    if ( null != groupList[1])
                        groupList[1].Stop();

                }
                else
                {
                    if (null != groupList[(int)side])
                        groupList[(int)side].Stop();
                }
            
        }

        #region private methods
        
        // the battle is over
        private void Win(EPlayerSide winSide)
        {
            // BattleResult receives the winner in side and the loser in l_side, as the letters A
            // and B.
            if ( winSide == EPlayerSide.ePlayerA)
            {
                BattleResult.GetInstance().side = "A";
                BattleResult.GetInstance().l_side = "B";
            }
            else
            {
                BattleResult.GetInstance().side = "B";
                BattleResult.GetInstance().l_side = "A";
            }
            
            Logger.LogMsg("BattleTeam_Win()");
            // The assert reports a missing callback, but the null check below still keeps a null
            // delegate from being invoked.
            Logger.Assert(null != IBattleTeamCb.onBattleEndCb, "IBattleTeamCb is NULL!!!"); 

            if( IBattleTeamCb.onBattleEndCb != null  )
            {
                IBattleTeamCb.onBattleEndCb(winSide);
                // Clearing right after the call means listeners hear of a battle end at most once
                // until new callbacks are attached.
                IBattleTeamCb.onBattleEndCb = null;
            }

            //给 CameraAssist 发战斗结束消息
            Event_BattleEndClear battleEndEvent = new Event_BattleEndClear();
            IEventFactory.GetInstance().SendEvent(battleEndEvent);
            // The end state is set to eEndBegin only after the event has been sent.
            Event_BattleEndClear.endState = EEvent_BattleEndState.eEndBegin;
        }        

        private void InitGroupList()
        {
            this.groupList.Add(new Group(EPlayerSide.ePlayerA));
            this.groupList.Add(new Group(EPlayerSide.ePlayerB));
        }
        
        private void SaveASideFormationInfo2DB()
        {
        }

        public void SaveASideFormationInfo2DB_Simple( bool syncToServer = true )
        {
            // Only side A's formation is saved; a null conversion result saves nothing, and
            // syncToServer is passed through unchanged.
            GroupData simpleData = this.groupList[0].Group2GroupData();
            if ( simpleData != null )
            {
                FormationMgr.GetInstance().SaveASideFormationInfo2DB_Simple( simpleData, syncToServer );
            }
            
        }

        public void SaveASideFormationLocInfo()
        {
            // Same side A conversion as above, but only the location info is saved.
            GroupData simpleData = this.groupList[0].Group2GroupData();
            if ( simpleData != null )
            {
                FormationMgr.GetInstance().SaveASideFormationLocInfo( simpleData );
            }
        }

        public void SetOutTeam()
        {
            this.groupList[0].SetOutTeam();
            this.groupList[1].SetOutTeam();
        }

        public void RegisterEvent()
        {
            // the second side will change its Neutral to his side
            IEventFactory.GetInstance().RegisterEvent((int)EGameEventId.eEVENT_CHANGE_LEGION_SIDE, OnChangeNeutralSide);
        }

        private void OnChangeNeutralSide(EventDataBase data)
        {
            // The payload is cast directly, so this handler expects Event_ChangeNeutralSide data
            // on this event id.
            Event_ChangeNeutralSide legion = (Event_ChangeNeutralSide)data;
            EPlayerSide side = legion.side;
            EPlayerSide oppositeSide = GetAnotherSide(side);
            Legion oneGroupLegion = groupList[(int) side].GetLegionById(legion.legionId);
            // If the legion already belongs to the requested side, there is nothing to move.
            if ( oneGroupLegion != null)
            {
                Logger.LogMsg("UseLess ChangeSide!");
                return;
            }
            Legion oppositeLegion = groupList[(int)oppositeSide].GetLegionById(legion.legionId);
            if (oppositeLegion == null)
            {
                Logger.LogWarning(" GetNeutralLegion Null! ");
                return;
            }
            // The legion is added to the new side before it is removed from the old one.
            groupList[(int)side].AddLegion(oppositeLegion);
            groupList[(int)oppositeSide].RemoveLegion(oppositeLegion);            
        }

        public void LoadNeutralGroup( EPlayerSide side, ELevelType stageType )
        {
            // The neutral group is placed at the birth position of whichever side BattleData names
            // as the neutral default centre, which need not be the side being loaded.
            Vector3 pos = groupList[(int)BattleData.GetInstance().GetNeutralDefaultCenterSide()].GetBirthPos();
            groupList[(int)side].LoadNeutralInfo( stageType , pos );
        }
        
        #endregion





        #region Job
#region Prepare Soldier Source

        /// <summary>
        /// Reinforcement settings are fixed constants: this type, level 1 and 9 soldiers, whatever
        /// the battle state.
        /// </summary>
        public string GetReinforceSoldierType()
        {
            return "eCH_C3";

        }

        public  int GetReinforceSoldierLevel()
        {
            return 1;
        }
        public  int GetReinforceSoldierNum()
        {
            return 9;

        }

        #endregion
        #endregion
        #region part_Lager

        public void Tactic1()
        {
            this.groupList[0].Tactic1();
        }

        public void Tactic2( Vector3 hitPos, NotifyUIBarrageEndCB cb )
        {
            this.groupList[0].Tactic2(hitPos, cb);
        }

        public void Tactic3()
        {
            // Side A's third tactic is given side B's group.
            groupList[0].Tactic3(groupList[1]);
        }
        public void Tactic3AddTeam()
        {
            groupList[0].Tactic3AddTeam();
        }
        #endregion

        public void SpeedUpAllLegion(float speedUp)
        {
            // The global factor is stored on RoleUtil before both groups apply it.
            RoleUtil.Global_RoleSpeedUp = speedUp;
            groupList[0].MoveSpeedUp(speedUp);
            groupList[1].MoveSpeedUp(speedUp);
        }

        public void ChangeAllSoldierSpeed()
        {
            // Both groups are required; a null list or one with fewer than two groups is logged
            // and ignored.
            if (null == groupList || 2 > groupList.Count)
            {
                Logger.LogWarning(" ChangeAllSoldierSpeed    grouplsit is null or empty! ");
                return;
            }
            groupList[0].ChangeAllSoldiersSpeed(false);
            groupList[1].ChangeAllSoldiersSpeed(false);
        }

        public void HoldActorNeedHidden( GameObject centerGo, Vector3 forward, Vector3 anotherPos )
        {
            this.groupList[0].HoldActor( centerGo, forward, anotherPos );
            this.groupList[1].HoldActor( centerGo, forward, anotherPos );
        }
        
        public void HiddenHolder()
        {
            // HiddenHolder and ShowHolder share one group call, passing true to hide and false to
            // show.
            this.groupList[0].HidderHolder( true );
            this.groupList[1].HidderHolder( true );
        }
        
        public void ShowHolder()
        {
            this.groupList[0].HidderHolder( false );
            this.groupList[1].HidderHolder( false );
        }

        public void HiddenAllFlag(bool hidden)
        {
            this.groupList[0].HidderAllFlag( hidden );
            this.groupList[1].HidderAllFlag( hidden );
        }

        public void HiddenAllLegion( bool hidden )  
        {
            this.groupList[0].HiddenAllLegion( hidden );
            this.groupList[1].HiddenAllLegion( hidden );
        }

        public void HideBuilding( bool hide )
        {
            this.groupList[0].HideBuilding( hide );
            this.groupList[1].HideBuilding( hide );
        }

        public List<Soldier> HideAllBut(EPlayerSide side, bool hide, ERoleFilter filter)
        {
            // Works on one side only and returns the soldier list that group produces.
            return  this.groupList[(int)side].HideBut(hide, filter);
        }

        public void ScaleAllHeroLegion( float scale )
        {
            this.groupList[0].ScaleAllHeroLegion( scale );
            this.groupList[1].ScaleAllHeroLegion( scale );
        }

        public void HideLegionArmy( bool hide )
        {
            this.groupList[0].HideLegionArmy( hide );
            this.groupList[1].HideLegionArmy( hide );
        }


        public void InitChooseTarget()
        {
            // Side A's list leaves out building legions, while side B's list below keeps every
            // legion.
            List<Legion> tLegionList = groupList[0].LegionList;
            List<TeamBase> tLTeamBaseList = new List<TeamBase>();

            for (int TempInt = 0, i = tLegionList.Count; TempInt < i; TempInt++)
            {
                if (tLegionList[TempInt].teamType == ETeamType.eBuilding)
                {
                    continue;
                }
                tLTeamBaseList.Add(tLegionList[TempInt]);
            }

            tLegionList = groupList[1].LegionList;
            List<TeamBase> tRTeamBaseList = new List<TeamBase>();
            for (int TempInt = 0, i = tLegionList.Count; TempInt < i; TempInt++)
            {
                tRTeamBaseList.Add(tLegionList[TempInt]);
            }

            // Both lists are built fresh on each call and handed to the assist manager's
            // chooseTarget.
            AssistMgr.GetInstance().chooseTarget.SetTeamBases(tLTeamBaseList, tRTeamBaseList);
        }

        public void ClearChooseTarget()
        {
            AssistMgr.GetInstance().chooseTarget.ShutDown();
        }

        public void ShowDragAssist(bool show, EPlayerSide side)
        {
            AssistMgr.GetInstance().dragAssist.ShowDragAssistLine(show, side);
        }

        #region valueNumber
        private int teamNums;//A可用的士兵槽个数

        /// <summary>
        /// Created in the constructor; Destroy releases it and sets it to null.
        /// </summary>
        private LegionEffect legionEffIns;

        private int teamId = 0;

        /// <summary>
        /// Index 0 is side A and index 1 is side B, as filled by InitGroupList; Destroy empties it.
        /// </summary>
        private List<Group> groupList = new List<Group>();
        
        /// <summary>
        /// Default slot total used by ResetTeamNums until SetSoldierSlotNums changes it.
        /// </summary>
        private int soldierSlotNums = 1000;

        //Prepare policy
        private List<TeamData> prepareTeamDatas = new List<TeamData>();
        /// <summary>
        /// Last legion id passed to SetSoldierTypeAndLevel; -1 until the first call.
        /// </summary>
        private int curLegion = -1;


        #endregion

        ~BattleTeamMgr()
        {
        }
    }
}
