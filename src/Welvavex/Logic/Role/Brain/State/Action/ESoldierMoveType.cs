/*
 * Defines whether a soldier moves with navigation mesh pathfinding or along a preset path.
 */
using System;
using UnityEngine;
using Th = System.Threading;
using Welvavex.Logic.Role.Brain.State.Action;
using ZensaRix.Db;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Imple;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Player;
using Welvavex.Logic.NewbieGuide;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 士兵在地图上的移动方式
    /// 1.使用寻路系统，此类动作供路线不确定的运动
    /// 2.不使用寻路系统，此类运动用于路径预定的运动，例如在塔内部等
    /// </summary>
    public enum ESoldierMoveType
    {
        /// <summary>
        /// Fixed at 0, so a field of this type left at its default means navmesh movement.
        /// </summary>
        eWithNavMesh = 0,       // 士兵使用寻路系统的运动 ,此方式比较耗
        eNoneNavMesh = 1,       //　士兵不实用寻路系统的运动
    }
}
