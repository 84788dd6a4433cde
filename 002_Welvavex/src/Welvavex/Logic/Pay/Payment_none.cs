using UnityEngine;
using Welvavex.Logic.UI.Frame;
using ZensaRix.UI;
using Welvavex.Logic.Message;
using Welvavex.Logic.GServerCmd;
using Welvavex.Logic.UData;
using Welvavex.Logic.Network;
using ZensaRix.Event;

using Welvavex.Logic.Pay;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Language;
using ZensaRix.UI.VR;
using ZensaRix.UI.VirtualUI;
using ZensaRix.Plat;
using ZensaRix.Json;
using Welvavex.Logic.Plat;
using ZensaRix.Office;

namespace Welvavex.Logic.Pay
{
    /// <summary>
    /// Payment type that adds nothing to PaymentBase.
    /// </summary>
    public class Payment_None : PaymentBase
    {
        public Payment_None()
        {
        }
    }
}
