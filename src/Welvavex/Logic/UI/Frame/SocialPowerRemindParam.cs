/*
 * An IRemindParam carrying a receive count from its constructor; CurTabIndex and TabIndex stay
 * zero unless a caller assigns them afterwards.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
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
