/*
 * Continuous seven-day login reward page, which inherits all its behavior from WelfareAwardBase
 * and only selects the SevenContinueLogin tab type.
 */
using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using Welvavex.Logic.Util;
using ZensaRix.MLan;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class SevenDayLogin : WelfareAwardBase
    {
        public SevenDayLogin(int id)
            : base(id)
        {
        }

        protected override TabType curtabType
        {
            get { return TabType.SevenContinueLogin; }
        }
    }
}
