/*
 * Payment_None derives from PaymentBase and adds nothing, so it behaves exactly as the inherited
 * base payment.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Event;

using Welvavex.Logic.Pay;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using ZensaRix.Plat;

namespace Welvavex.Logic.Pay
{
    public class Payment_None : PaymentBase
    {
        public Payment_None()
        {
        }
    }
}
