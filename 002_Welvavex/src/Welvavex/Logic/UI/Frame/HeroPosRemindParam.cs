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
    /// Identifies a hero by id alone. The id is stored unchecked, so zero or negative values pass
    /// straight through.
    /// </summary>
    public class HeroPosRemindParam : IRemindParam
    {
        public int hero_id;

        public HeroPosRemindParam(int _hero_id)
        {
            this.hero_id = _hero_id;
        }
    }
}
