/*
 * Battle team manager contract covering two sides, with most calls taking an EPlayerSide to choose
 * one. It loads formation, building and role data, prepares soldiers, and switches whole-side and
 * per-legion fight states. It also moves and selects legions, gathers skill targets into caller
 * lists, saves formation layouts, and controls visibility, scale and speed. Battle-end listeners
 * are kept as IBattleTeamCb.OnBattleEndCb delegates.
 */
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Player;

namespace Welvavex.Logic.BattleTeam
{
    public interface IBattleTeam
    {
        /// <summary>
        /// 加载副本参数 stageId,此函数以弃用！在loadformationinfo中包含！ 
        /// </summary>
        void LoadPlayerBInfo(UData.ELevelType stageType, EPlayerSide side, int id);

        /// <summary>
        /// 创建建筑实体
        /// </summary>
        void LoadPlayerBuilding(EPlayerSide _side, int formId);

        /// <summary>
        /// 创建武将实体
        /// </summary>
        void LoadPlayerRole(EPlayerSide _side, int formId);

        /// <summary>
        /// 检查创建玩家的队伍给定的位置信息这个函数没有使用过
        /// </summary>
        void AddPlayerRoleTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos);

        /// <summary>
        /// 没有使用过这个函数
        /// </summary>
        void AddPlayerRoleTroopTeams(EPlayerSide _side, TeamData[] td, Vector3 posInForm, Vector3 birthPos);

        /// <summary>
        /// ClearLegionById reports a bool result, and GetLegionById returns the concrete Legion
        /// class rather than ILegion.
        /// </summary>
        bool ClearLegionById(EPlayerSide side, int legionId);
        Legion GetLegionById(EPlayerSide side, int legionId);

        /// <summary>
        /// 加载下阶段的队伍
        /// </summary>
        bool LoadNextWave(EPlayerSide side);

        /// <summary>
        /// 载入阵型表信息
        /// </summary>
        /// <param name="infoType">
        /// battle：副本阵型信息，包括中立建筑物信息
        /// </param>
        /// <param name="id">副本ID</param>
        void LoadFormInfo(EFormInfoType infoType, EPlayerSide side, int id, UData.ELevelType stageType);

        /// <summary>
        /// 移动到打击到位置方法。
        /// </summary>
        void Move2Pos(EPlayerSide side, Vector3 targetPos);

        /// <summary>
        ///  移动到某个对象的位置方法. 
        /// </summary>
        void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget, bool rightNow = false);

        /// <summary>
        /// desType takes an EFlagMoveDesType value, and carceer is ESoldierCarceer.eNone when
        /// omitted.
        /// </summary>
        void FreshSelectedTeamTarget(EPlayerSide side, RoleMoveTarget moveTarget, EFlagMoveDesType desType, ESoldierCarceer carceer = ESoldierCarceer.eNone);

        /// <summary>
        /// Takes a direction vector, unlike Move2Pos, which takes a target position.
        /// </summary>
        void Move2Direction(EPlayerSide side, Vector3 targetDirection);

        /// <summary>
        /// 关闭检查程序
        /// </summary>
        void EnableCollisionDetection(bool flag);

        /// <summary>
        /// 创建完成一个队伍所以去设置一次队伍信息
        /// </summary>
        void Unite(EPlayerSide side);

        /// <summary>
        /// 加载指定等级的兵种
        /// </summary>
        void SetSoldierTypeAndLevel(int legion, TeamData[] td);

        /// <summary>
        /// 获取中立队
        /// </summary>
        void LoadNeutralGroup(EPlayerSide side, UData.ELevelType stageType);

        /// <summary>
        /// 战斗准备开始
        /// </summary>
        void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, PrepareSoldierEndCB cb = null);
        /// <summary>
        /// Overload that also takes one TeamData; in both overloads the PrepareSoldierEndCB takes
        /// no arguments and defaults to null.
        /// </summary>
        void BeginPrepareSoldier(Vector3 cpos, Vector3 bpos, TeamData td , PrepareSoldierEndCB cb = null);

        /// <summary>
        /// 战斗准备结束（可选）
        /// </summary>
        void EndPrepareSoldier();

        /// <summary>
        /// 是否已经准备完毕
        /// </summary>
        bool IsReadyForFight();

        /// <summary>
        ///  开打；对于手动战斗。需要挡住默认的攻击行为。进入到强制激战的状态（除了特殊情况s）
        /// </summary>
        void Fight();

        /// <summary>
        /// Offense through Forward are six calls that take no side argument. They carry the names
        /// of EFightState's eOffense, eAutoOffense, eDefense, eGoHome, eStandBy and eForward.
        /// </summary>
        void Offense();

        void AutoOffense();

        void Defense();

        void GoHome();

        void StandBy();

        void Forward();

        /// <summary>
        /// 突袭
        /// </summary>
        void Gank(EPlayerSide side, int targetLeId);


        /// <summary>
        /// 选取技能目标
        /// </summary>
        void RequireSkillTarget(PlayerSkill skill, ref List<ITargetActor> targetActorList);
        /// <summary>
        /// Both SkillBase overloads take a position and pass their list by ref, so the call can add
        /// to it or replace the caller's reference. This one collects ITargetActor entries, and the
        /// next collects TeamBase entries.
        /// </summary>
        void RequireSkillBaseTargetActor(Skill.SkillBase skill, ref List<ITargetActor> targetActorList, Vector3 pos);
        void RequireSkillBaseTargetTeam(Skill.SkillBase skill, ref List<TeamBase> targetTeamList, Vector3 pos);
        /// <summary>
        /// Legions of the given side come back as ILegion entries through the ref list.
        /// </summary>
        void RequireSkillTargetLegions(EPlayerSide side, ref List<ILegion> targetLegions);

        /// <summary>
        /// 设置玩家的移动目标点
        /// </summary>
        void SetPlayerPos(EPlayerSide side, Vector3 pos);

        /// <summary>
        /// 设置军团的战斗状态
        /// </summary>
        void SetPlayerFightState(EPlayerSide side, EGroupState groupState);

        /// <summary>
        /// 供摄像机抓取的队伍方法
        /// </summary>
        /// <param name="type"> 主将、副将、攻城兵、猛将、第一个 </param>
        GameObject GetTeamGo(EPlayerSide side, int type, out float minDis, bool getNext = false);

        bool NeedToUpdateMainLegion();

        /// <summary>
        /// 重新初始化队伍军团像机
        /// </summary>
        void ResetMainTeam();

        /// <summary>
        /// Attach registers a battle-end callback, Detach removes one, and ClearOnBattleEndCb
        /// removes them all.
        /// </summary>
        void AttachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb);
        void DetachOnBattleEndCb(IBattleTeamCb.OnBattleEndCb cb);
        void ClearOnBattleEndCb();

        void Destroy();

        void SetOutTeam();

        /// <summary>
        /// Only Tactic2 takes arguments: a hit position and a NotifyUIBarrageEndCB, which is a
        /// callback with no parameters.
        /// </summary>
        void Tactic1();
        void Tactic2(Vector3 hitPos, NotifyUIBarrageEndCB cb);
        void Tactic3();

        /// <summary>
        /// Takes a hit point and a distance, passes a GameObject back through ref, and returns
        /// whether it succeeded.
        /// </summary>
        bool SelectTeam(Vector3 hitPos , float hitDisance, ref GameObject aGo );

        /// <summary>
        /// hitPos and legionId are both ref, so the caller's position can be rewritten as well as
        /// the legion id set. The side being selected and the playing side are passed separately.
        /// </summary>
        bool GetOneLegion(ref Vector3 hitPos, ref int legionId, EPlayerSide beSelectedSide ,EPlayerSide playSide );

        /// <summary>
        /// Returns an int legion id for the given side.
        /// </summary>
        int GetCurSelectedLegionId(EPlayerSide side);

        void DeleteSelectedEffect();

        void TeamScale( EPlayerSide side );


        void LoadFormationInfoFromDB();

        /// <summary>
        /// 清楚所有的士兵
        /// </summary>
        void ClearAllRoleTeam( EPlayerSide side );

        /// <summary>
        /// 清除当前选中的士兵
        /// </summary>
        void ClearSelectTeam(EPlayerSide side);
        bool SubTeamNums();

        /// <summary>
        /// 摆阵容界面获取某只兵团
        /// </summary>
        TeamBase GetTeamById(EPlayerSide _side, int _teamId);

        /// <summary>
        /// Hit test on a position; HitAnthorTeam below also takes a side.
        /// </summary>
        bool CanIEmbattleSoldierHere(Vector3 hitpos);

        bool HitAnthorTeam(Vector3 hitpos, EPlayerSide side);

        void ChangeAllSoldierSpeed();

        /// <summary>
        /// 保存阵容的位置和朝向数据到DataBase
        /// </summary>
        void SaveASideFormationInfo2DB_Simple(bool syncToServer = true);

        /// <summary>
        /// 保存阵容的位置和朝向数据到DataBase
        /// </summary>
        void SaveASideFormationLocInfo();

        void SetCurFormId(EPlayerSide side, int aFormId);

        /// <summary>
        /// Takes an EFightState for one legion, while SetPlayerFightState takes an EGroupState for
        /// a whole side: three values against ten.
        /// </summary>
        void ChangeLegionFightState(int legionId, EFightState fightState, EPlayerSide side);

        /// <summary>
        /// Two overloads: this one chooses by legion id, the next by ETeamType.
        /// </summary>
        void ShowLegionRang(int legionId, EPlayerSide side);

        void ShowLegionRang(ETeamType teamType, EPlayerSide side);

        void OnMoveCamera(GameObject cameraRoot);
        bool IsLegionAlive(EPlayerSide aSide, int legionId);


        /// <summary>
        /// Takes a center object, a forward vector and a second position; HiddenHolder and
        /// ShowHolder take no arguments.
        /// </summary>
        void HoldActorNeedHidden( GameObject centerGo , Vector3 forward, Vector3 anotherPos);
        void HiddenHolder();
        void HiddenAllFlag(bool hidden);
        void ShowHolder();

        void HideBuilding(bool hide);

        /// <summary>
        /// 结束战斗立即结算逃跑
        /// </summary>
        /// <param name="imme">是否杀死队伍</param>
        void KillAll(EPlayerSide side,bool imme = false);

        /// <summary>
        /// 战斗结束之后让对应的阵营全体固定住，所有的actor
        /// </summary>
        void StopAll(EPlayerSide side = EPlayerSide.ePlayerCount );

        /// <summary>
        /// Takes a world position and a side and returns a bool result.
        /// </summary>
        bool ExchangeLegion(EPlayerSide side, Vector3 worldPos );

        /// <summary>
        /// Takes an int legion id with no side argument.
        /// </summary>
        void SetPrepareTarget(int targetLeigonid);

        void OneGroupAllDie(EPlayerSide side);

        void HiddenAllLegion(bool hidden);

        /// <summary>
        /// Returns a List&lt;Soldier&gt; for the side, the hide flag and an ERoleFilter.
        /// </summary>
        List<Soldier> HideAllBut(EPlayerSide side , bool hide , ERoleFilter filter );

        /// <summary>
        /// scale is a float factor, and SpeedUpAllLegion likewise takes a float.
        /// </summary>
        void ScaleAllHeroLegion( float scale );

        void HideLegionArmy( bool hide ) ;
        void InitChooseTarget();
        void ClearChooseTarget();
        /// <summary>
        /// side defaults to EPlayerSide.ePlayerCount, which is 2 and so neither ePlayerA (0) nor
        /// ePlayerB (1). StopAll has the same default.
        /// </summary>
        void ShowDragAssist(bool show,  EPlayerSide side = EPlayerSide.ePlayerCount);

        void SpeedUpAllLegion(float speedUp);
    }
}
