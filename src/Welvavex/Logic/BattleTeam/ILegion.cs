/*
 * Legion contract. It covers identity (legion, hero and member role ids, side, alive), links to
 * its own and target legions and teams, and game objects for the flag and a UI button. It also
 * gives property totals and skill hooks to add affects, match states and count triggers per id.
 */
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Role;
using System.Collections;
using Welvavex.Logic.Player;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.BattleTeam
{
    public interface ILegion
    {
        int GetLegiondId();
        int GetHeroRoleId();
        int GetMemberRoleId();
        bool IsAlive();
        ETeamType teamType { get; set; }
        ILegion GetOurLegion();
        ILegion GetTargetLegion(bool targetAlive = false);
        Team[] GetOurTeams();
        TeamBase GetHeroTeam();
        GameObject GetFlagGameObject();
        GameObject GetGameObject();
        TeamBase GetMemberTeam();
        List<Legion> GetTargetLegionList();
        List<Legion> GetOurLegionList();
        SortedList GetNearstLegionList();
        /// <summary>
        /// Returns an array of dictionaries keyed by LegionProperty for the given team type.
        /// </summary>
        Dictionary<LegionProperty, ILegion>[] GetMaxProperty(ETeamType teamType);
        /// <summary>
        /// scope is an int; matching actors go into the ref list, and a GameObject is returned as
        /// well.
        /// </summary>
        GameObject ActorInAttackScope(int scope, ref List<ITargetActor> list);
        EPlayerSide GetPlayerSide();
        GameObject GetLegionUIBtn();
        ITargetActor GetHeroActor();
        Property GetMyTotalPro();
        Property GetMyProperty();
        Vector3 GetPosition();
        Property GetHeroRealProperty();
        void AddAffect(AffectData data, SkillCommonData commonData);
        float GetRealEnergy();
        bool IsStateMatch(SkillCommonData state);
        /// <summary>
        /// RecordTriggerCount and GetTriggerCount share an int id as the key.
        /// </summary>
        void RecordTriggerCount(int id, int count);
        int GetTriggerCount(int id);
    }

    /// <summary>
    /// Keys for GetMaxProperty's dictionaries; eNone is 0.
    /// </summary>
    public enum LegionProperty//识别兵团
    {
        eNone = 0,
        eAttack = 1,
        eHealth = 2,
    };
}
