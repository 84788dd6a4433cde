/*
 * Declares a combat actor that can be targeted: position, health and radius queries, damage and
 * heal entry points, engagement tracking, property and buff changes, forced moves, scaling and
 * shield display. It extends IActor for property and side and SkillTarget for skills.
 * GetCenterFlag and GetLegionCenterFlag return ITargetFlag, which links an actor to the flags it
 * belongs to.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Skill.Impl;

namespace Welvavex.Logic.Role
{
    /// <summary>
    /// 可以作为攻击目标的角色
    /// </summary>
    public interface ITargetActor : IActor, SkillTarget
    {
        Vector3 GetPosition();
        Vector3 GetBirthPosition();
        void Die();
        void initParam();
        GameObject GetGameObject();
        void SetTurnAround(Vector3 angle);
        void ReSetTarget(TeamBase newTargetTeam, float priority);
        int GetID();
        float GetHP();
        bool IsHpFull();
        float GetRadius();
        int GetMaxEngage();
        float GetDamage();
        bool IsOnPosition();

        // 受到攻击
        float OnAttack(ITargetActor atkActor, int type, Team team, float damage, EAttackType attackType = EAttackType.eNormal, EAttackResult ar = EAttackResult.eNormal);
        /// <summary>
        /// Skill damage is a plain float, without the attack type and result that OnAttack takes.
        /// </summary>
        float OnSkillAttack(ITargetActor actor, float damage);
        Vector3 GetOnAttackPosition(ITargetActor ItargetActor, ITargetFlag iTargetFlag, Vector3 targetPos, float attackRadius, float roleRadius, float distance = 0f);
        /// <summary>
        /// Two overloads: one takes the attacker and its flag, the other takes raw positions;
        /// distance defaults to 0 in both.
        /// </summary>
        Vector3 GetOnAttackPosition(Vector3 targetPos, Vector3 targetFlagPos, float attackRadius, float roleRadius, float distance = 0f);

        // 受到治疗
        void OnHeal(float hp, EAttackType attackType = EAttackType.eNormal);
        /// <summary>
        /// Skill healing takes an int hp, while OnHeal takes a float.
        /// </summary>
        void OnSkillHeal(int hp);
        void PlaySkillBeHitAnim(bool start, ESkillEffectType eType);

        ITargetFlag GetCenterFlag();
        ITargetFlag GetLegionCenterFlag();
        List<ITargetActor> GetEngageList();
        /// <summary>
        /// Adds an actor to the list that GetEngageList returns.
        /// </summary>
        void AddEngageList(ITargetActor actor);

        int ChangeActorProperty(EAttrProType type, float value, EBuffAddType buffAddType);
        void RemoveBuff(int buffId);
        void SetActorPosition(Vector3 endPos);
        /// <summary>
        /// The delay is an int, unlike the float values used elsewhere in this interface.
        /// </summary>
        void SetActorPositionDelay(Vector3 endPos, int delayTime);
        void SetSkillMove(Vector3 goEffectCenter, float skillRadius);
        /// <summary>
        /// Takes Unity's WrapMode, which chooses whether the scaling runs once, loops or
        /// ping-pongs; StopScale ends it.
        /// </summary>
        void ScaleSelf(WrapMode warpMode);
        void StopScale();
        /// <summary>
        /// Takes the attack result chosen beforehand and returns a float.
        /// </summary>
        float StartAttack(ITargetActor targetActor, EAttackResult ar);
        bool StartSkillAction();
        int GetLegionId();
        GameObject GetFlyNumLoc();

        // 护盾显示
        void SetShieldGo(string go_name, float num);
        void ClearShieldGo();
        void RemoveNavMesh();
        /// <summary>
        /// Applies an effect together with its skill's common data; shield values are changed
        /// separately through UpdateShield.
        /// </summary>
        void AddAffect(AffectData data, SkillCommonData commonData);
        void UpdateShield(AffectData data, float value, bool isAdd);
    }
}
