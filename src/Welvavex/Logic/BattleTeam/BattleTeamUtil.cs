/*
 * Holds battle-wide tuning values: per-class standards, crowd radius offsets and crowd levels, a
 * shared battle center point, and a table from fight state to level. The table is filled once by
 * the static constructor. GetFightStateById turns a stored id into a fight state.
 */
using System.Collections.Generic;

using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;


namespace Welvavex.Logic.BattleTeam 
{
    public class BattleTeamUtil
    {
        public const float warriorStandard = 4f;
        public const float masterStandard = 10f;
        public const float elfStandard = 999f;             //elf 不管level High

        public static float warriorCrowdRadiusOffset = 0f;
        public static float masterCrowdRadiusOffset = .5f;
        public static float elfCrowdRadiusOffset = 1.2f;

        /// <summary>
        /// Takes masterStandard, so the warrior crowd level is 10.
        /// </summary>
        public static float warriorCrowdLevel = masterStandard;   //warrior 最大密度为level High
        public static float masterCrowdLevel = 7f;     //master 在level Middle 算很挤
        public static float elfCrowdLevel = 3f;           //elf  在 level low 算很挤

        /// <summary>
        /// Filled by the static constructor, so it is ready before first use; adding the same key
        /// twice would throw.
        /// </summary>
        public static Dictionary<EFightState, int> fightStateLevel = new Dictionary<EFightState, int>();

        public static Vector3 BattleCenter = Vector3.zero;

        static BattleTeamUtil()
        {
            fightStateLevel.Add(EFightState.eNone, 10);
            fightStateLevel.Add(EFightState.eDead, 1);
            fightStateLevel.Add(EFightState.eRaid, 2);
            fightStateLevel.Add(EFightState.eGoHome, 3);
            fightStateLevel.Add(EFightState.eForward, 4);
            // Forward, standby, offense and defense all share level 4.
            fightStateLevel.Add(EFightState.eStandBy, 4);
            fightStateLevel.Add(EFightState.eOffense, 4);
            fightStateLevel.Add(EFightState.eDefense, 4);
        }

        public static EFightState GetFightStateById(int id)
        {
            // Id 0 is mapped to 1, so GetFightStateById(0) returns (EFightState)1; every other id
            // is cast unchanged, with no range check.
            if (id == 0)
            {
                id = 1;
            }

            return (EFightState)id;
        }
    }
}
