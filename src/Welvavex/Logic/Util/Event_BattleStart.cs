/*
 * Battle start event payload: the sender fills in GameObjects, the legion's RoleData and an end
 * callback, and prefabName defaults to a battle-start effect prefab path.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_BattleStart : EventDataBase
    {
        /// <summary>
        /// Parameterless callback type held by onBacktToNormalEndCb.
        /// </summary>
        public delegate void OnBacktToNormalEndCb();

        public const int EVENT_ID = 512;

        public OnBacktToNormalEndCb onBacktToNormalEndCb;
        public GameObject prefabGo;

        public string prefabName = "UI/Effect/battleStart.prefab";

        public GameObject cameraRoot;
        public GameObject targetLegionGo;

        public RoleData legionRoleData;

        public Event_BattleStart():base(Event_BattleStart.EVENT_ID)
        {
        }

        public void TeamPassBy()
        {
        }

    }
}
