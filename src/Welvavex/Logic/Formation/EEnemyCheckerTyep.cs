/*
 * Enum with one member, eEnemyStar 0, which is also what a field of this type holds by default.
 */
using UnityEngine;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;
using ZensaRix.Db;
using ZensaRix.Util;

namespace Welvavex.Logic.Formation
{
    /// <summary>
    /// 引导的枚举类型
    /// </summary>
    public enum EEnemyCheckerTyep
    {
        eEnemyStar = 0,
    }
}
