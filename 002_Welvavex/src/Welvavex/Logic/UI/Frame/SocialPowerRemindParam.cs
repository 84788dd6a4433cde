using Welvavex.Mgr;
using Welvavex.Resource;
using Welvavex.Config;
using Welvavex.Net;
using Welvavex.Logic.UData;
using Welvavex.Logic.Laba;
using Welvavex.Logic.GameData;
using Welvavex.Logic.UI;
using Welvavex.Bin;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The constructor sets only receive_num. CurTabIndex and TabIndex stay zero until a caller
    /// assigns them after construction.
    /// </summary>
    public class SocialPowerRemindParam : IRemindParam
    {
        public int receive_num;
        public int CurTabIndex;
        public int TabIndex;

        public SocialPowerRemindParam(int num)
        {
            this.receive_num = num;
        }
    }
}
