/*
 * Defines the results of package checks and the kinds of package.
 */
using UnityEngine;
using Welvavex.Logic.UI;
using Welvavex.Logic.Player;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using Welvavex.Logic.PlayerPackage;
using ZensaRix.Event;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.PlayerPackage
{
    public enum EPlayerPackageError
    {
        eIsFull,
        eOutOverWeight,
        eItemOverCount,
        /// <summary>
        /// eOk is 10 and eIsLocked is -99, so neither collides with the implicit error values 0 to
        /// 2.
        /// </summary>
        eOk = 10,
        eIsLocked = -99,
    }

    public enum EPlayerPackageType
    {
        eNone,
        ePorp,
        eEquipment,
        eEquipFragment,
        eTreasure,
        eDrawings,
        eMaterial,
        eMax,
    }
}
