/*
 * Declares a flag, the captain target of a team. It covers alive state, positions, its own target
 * flag and team, helpers that compute attack positions, an engagement list, and the same property,
 * buff, move and scale calls as ITargetActor. GetCenterFlag and GetHeroFlag link one flag to
 * others.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role
{
    /// <summary>
    /// 可以作为攻击目标的旗帜(队长)
    /// </summary>
    public interface ITargetFlag : IActor
    {
        /// <summary>
        /// Returns an EFlagType, not a bool.
        /// </summary>
        EFlagType IsFlag();
        bool IsAlive();
        Vector3 GetPosition();
        Vector3 GetBirthPosition();
        ITargetFlag GetTargetFlag();
        Team GetTargetTeam();
        Vector3 GetTurnAround();
        /// <summary>
        /// Same signature as the position-based overload in ITargetActor, so both kinds of target
        /// answer it alike.
        /// </summary>
        Vector3 GetOnAttackPosition(Vector3 targetPos, Vector3 targetFlagPos, float attackRadius, float roleRadius, float distance = 0f);
        /// <summary>
        /// round defaults to 1 here and in GetFlagAttackPosition.
        /// </summary>
        Vector3 GetOnAttackPostionFromTeam(Vector3 targetPos, float attackRadius, float roleY, float roleRadius, float round = 1);
        /// <summary>
        /// Unlike the team variant, takes the concrete Actor that is attacking.
        /// </summary>
        Vector3 GetFlagAttackPosition(Vector3 targetPos, float attackRadius, float roleY, Actor thisActor, float round = 1);
        Vector3 GetKillerPosition();
        int GetID();
        void SetRadius(float radius);
        void ReSetTarget(TeamBase newTargetTeam, float priority);
        GameObject GetGameObject();
        GameObject GetFlyNumLoc();
        float GetRadius();
        ITargetFlag GetCenterFlag();
        List<ITargetActor> GetEngageList();
        void AddEngageList(ITargetActor actor);
        ITargetFlag GetHeroFlag();
        int ChangeActorProperty(EAttrProType type, float value, EBuffAddType buffAddType);
        void RemoveBuff(int buffId);
        void SetActorPosition(Vector3 endPos);
        void SetActorPositionDelay(Vector3 endPos, int delayTime);
        void SetSkillMove(Vector3 goEffectCenter, float skillRadius);
        void ScaleSelf(WrapMode warpMode);
        void StopScale();
        /// <summary>
        /// Answers whether the flag can be used.
        /// </summary>
        bool UseEnable();
        void FreshProperty();
        void SetKillerPos(Vector3 pos);
    }
}
