/*
 * Parameter that selects which of four move kinds an action performs; type defaults to eMoveTo,
 * the enum's first member.
 */
using UnityEngine;
using ZensaRix.Util;

using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 行动参数
    /// </summary>
    public class ActionMoveParam : ActionParameterBase
    {
        public enum EType
        {
            eMoveTo, //!< 移动到指定地点
            eRandomMove, //!< 走向随机地点
            eReadyToFight, //!< 准备战斗
            eTeamMove, //!< 随大部队移动
        }

        public EType type;
    }

   
}
