/*
 * An IRemindParam carrying a current tab index and a target tab index, both set by its
 * constructor.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class WelfRemindParam : IRemindParam
    {
        public int curTabIndex;
        public int tabIndex;
        public WelfRemindParam(int curTabIndex, int tabIndex)
        {
            // The "this." prefix is required because the parameters have the same names as the
            // fields.
            this.curTabIndex = curTabIndex;
            this.tabIndex = tabIndex;
        }
    }
}
