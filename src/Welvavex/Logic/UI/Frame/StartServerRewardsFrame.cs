/*
 * Welfare award frame that keeps all of WelfareAwardBase's behaviour and only overrides curtabType
 * to report TabType.StartServerRewardsTabindex as the tab it stands for.
 */
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Db;
using Welvavex.Logic.Util;
using ZensaRix.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class StartServerRewardsFrame : WelfareAwardBase
    {
        public StartServerRewardsFrame(int id) : base(id)
        {

        }

        protected override TabType curtabType
        {
            get
            {
                return TabType.StartServerRewardsTabindex;
            }
        }
    }
}
