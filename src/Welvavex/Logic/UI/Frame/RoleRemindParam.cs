/*
 * An IRemindParam wrapping the RoleData reference passed in, which the constructor does not check
 * for null.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class RoleRemindParam : IRemindParam
    {
        public RoleData rd;
        public RoleRemindParam(RoleData aRd)
        {
            this.rd = aRd;
        }
    }
}
