/*
 * Picks skill targets from the battle teams. A few conditions answer directly from the caster
 * legion or from the previous result. The others filter the legions of data.side by life, kind,
 * towers and range, sort them by the condition, and cut the list to data.count. Every result
 * passes through Keep, which stores a copy that a later eLastFilterTarget search returns, so the
 * shared instance holds state and the order of Search calls matters.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// 战场目标搜索: the legions a skill affects, from a SearchData built out of the skill row.
    /// side: the side searched; type: the unit kind (ETeamType, 0 any); range: the distance from
    /// the caster legion (HeroObj), 0 no limit; condition: ESearchCondition, how they are
    /// picked and ordered; count: how many at most, 0 all. Tower legions are left out while
    /// withoutTower is set, unless the kind asks for buildings.
    /// </summary>
    public class BattleSearchFilter
    {
        private static BattleSearchFilter instance;
        /// <summary>
        /// Copy of the previous result. It starts empty, so eLastFilterTarget on the first search
        /// returns nothing.
        /// </summary>
        private List<object> lastResult = new List<object>();

        public static BattleSearchFilter GetInstance()
        {
            if (null == instance)
            {
                instance = new BattleSearchFilter();
            }
            return instance;
        }

        public List<object> Search(SearchData data)
        {
            List<object> result = new List<object>();
            if (null == data)
            {
                // A null SearchData returns an empty list and leaves lastResult unchanged, since
                // Keep is not called.
                return result;
            }
            // A HeroObj that is not an ILegion is treated as having no caster.
            ILegion hero = data.HeroObj as ILegion;
            ESearchCondition condition = (ESearchCondition)data.condition;
            switch (condition)
            {
                case ESearchCondition.eSelf:
                    if (null != hero && hero.IsAlive())
                    {
                        // eSelf ignores side, type, range and count.
                        result.Add(hero);
                    }
                    return Keep(result);
                case ESearchCondition.eTarget:
                    {
                        ILegion target = null == hero ? null : hero.GetTargetLegion(true);
                        if (null != target)
                        {
                            result.Add(target);
                        }
                        return Keep(result);
                    }
                case ESearchCondition.eLastFilterTarget:
                    // Reuses the previous result as it is, without checking again whether the
                    // legions are alive or in range.
                    result.AddRange(lastResult);
                    return Keep(result);
            }

            Vector3 center = Vector3.zero;
            bool hasCenter = false;
            // When there is no target, eAroundTarget has no center, so range is not applied and
            // distance sorting measures from the origin.
            if (ESearchCondition.eAroundTarget == condition)
            {
                ILegion target = null == hero ? null : hero.GetTargetLegion(true);
                if (null != target)
                {
                    center = target.GetPosition();
                    hasCenter = true;
                }
            }
            else if (null != hero)
            {
                // For every other condition, the center is the caster's own position.
                center = hero.GetPosition();
                hasCenter = true;
            }

            List<ILegion> legions = new List<ILegion>();
            IBattleTeamFactory.GetInstance().RequireSkillTargetLegions((EPlayerSide)data.side, ref legions);
            List<ILegion> found = new List<ILegion>();
            // eDead keeps only dead legions and every other condition keeps only living ones,
            // because a legion is dropped when IsAlive equals wantDead.
            bool wantDead = ESearchCondition.eDead == condition;
            foreach (ILegion legion in legions)
            {
                if (null == legion || legion.IsAlive() == wantDead)
                {
                    continue;
                }
                if (0 != data.type && (int)legion.teamType != data.type)
                {
                    continue;
                }
                // Under withoutTower, buildings are dropped unless type asks for eBuilding
                // exactly.
                if (data.withoutTower && ETeamType.eBuilding == legion.teamType && (int)ETeamType.eBuilding != data.type)
                {
                    continue;
                }
                if (0 < data.range && hasCenter)
                {
                    Vector3 dis = legion.GetPosition() - center;
                    // Height is ignored, so range is a circle on the ground. With range 10, a
                    // legion 6 across and 8 along gives 100 <= 100 and is kept at any height.
                    dis.y = 0;
                    // The float cast makes the square a float multiplication, so a large range
                    // cannot overflow int.
                    if (dis.sqrMagnitude > (float)data.range * data.range)
                    {
                        continue;
                    }
                }
                found.Add(legion);
            }

            switch (condition)
            {
                case ESearchCondition.eRandom:
                    // Fisher–Yates shuffle. Random.Range with ints excludes its upper bound, so i
                    // + 1 lets j equal i.
                    for (int i = found.Count - 1; i > 0; i--)
                    {
                        int j = Random.Range(0, i + 1);
                        ILegion temp = found[i];
                        found[i] = found[j];
                        found[j] = temp;
                    }
                    break;
                case ESearchCondition.eForceFirst:
                    // Ascending legion id; eForceLast uses the reverse order. List.Sort is not
                    // stable, so legions with equal keys may come in any order.
                    found.Sort((a, b) => a.GetLegiondId().CompareTo(b.GetLegiondId()));
                    break;
                case ESearchCondition.eForceLast:
                    found.Sort((a, b) => b.GetLegiondId().CompareTo(a.GetLegiondId()));
                    break;
                case ESearchCondition.eHpFirst:
                    // Lowest health first; a legion without a property counts as 0 health.
                    found.Sort((a, b) => GetHp(a).CompareTo(GetHp(b)));
                    break;
                case ESearchCondition.eHpLast:
                    found.Sort((a, b) => GetHp(b).CompareTo(GetHp(a)));
                    break;
                case ESearchCondition.eMinDis:
                case ESearchCondition.eAroundSelf:
                case ESearchCondition.eAroundTarget:
                    // Nearest first, measured in 3D including height, unlike the range filter
                    // above.
                    found.Sort((a, b) => (a.GetPosition() - center).sqrMagnitude.CompareTo((b.GetPosition() - center).sqrMagnitude));
                    break;
                case ESearchCondition.eMaxDis:
                    found.Sort((a, b) => (b.GetPosition() - center).sqrMagnitude.CompareTo((a.GetPosition() - center).sqrMagnitude));
                    break;
            }

            // A count of 0 or less takes everything. With count 2 and five found, the first two in
            // the chosen order are kept; under eRandom that is a random two.
            for (int i = 0; i < found.Count && (0 >= data.count || i < data.count); i++)
            {
                result.Add(found[i]);
            }
            return Keep(result);
        }

        /// <summary>
        /// Stores a copy, so changes a caller makes to the returned list do not alter what
        /// eLastFilterTarget returns later.
        /// </summary>
        private List<object> Keep(List<object> result)
        {
            lastResult = new List<object>(result);
            return result;
        }

        private static float GetHp(ILegion legion)
        {
            Property pro = legion.GetMyTotalPro();
            // A missing property reads as 0 health, which puts that legion first under eHpFirst.
            return null == pro ? 0f : pro.mHealth;
        }
    }
}
