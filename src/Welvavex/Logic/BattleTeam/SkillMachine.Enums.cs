/*
 * Skill machine enums: a power state, with eNone 0 before ePowerOff 1 and ePowerOn 2, and a type
 * that is eAuto, eSingle or eAll.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// 技能机状态
    /// </summary>
    public enum ESkillMachineState
    {
        eNone = 0,            //未开启
        ePowerOff = 1,        //实初化
        ePowerOn = 2          //启动
    }

    /// <summary>
    /// 技能机类型
    /// </summary>
    public enum ESkillMachineType
    {
        eAuto = 0,
        eSingle = 1,
        eAll = 2
    }

}
