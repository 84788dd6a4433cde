/*
 * Enemy appearance event: the sender fills showTypeList with EnemyAppearParam entries and also
 * sets an opaque dataHolder and an end callback.
 */
using ZensaRix.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.UData;
using UnityEngine;
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewEnemyAppear : EventDataBase
    {
        public const int EVENT_ID = 520;

        public object dataHolder;

        public Void_Object EndCb;

        /// <summary>
        /// Starts as a new empty list for each event.
        /// </summary>
        public List<EnemyAppearParam> showTypeList = new List<EnemyAppearParam>();

        public Event_NewEnemyAppear():base(Event_NewEnemyAppear.EVENT_ID)
        {
        }
    }

    /// <summary>
    /// Bundles side, flag, show type and role id; the constructor takes them in that order.
    /// </summary>
    public class EnemyAppearParam
    {
        public EPlayerSide side;
        public ITargetFlag flag;
        public int showType;
        public int roleId;

        public EnemyAppearParam(EPlayerSide aSide, ITargetFlag aFlag, int aShowType, int aRoleId)
        {
            side = aSide;
            flag = aFlag;
            showType = aShowType;
            roleId = aRoleId;
        }
    }
}
