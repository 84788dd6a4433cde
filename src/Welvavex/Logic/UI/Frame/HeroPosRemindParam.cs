/*
 * An IRemindParam that carries a single hero id, set once through its constructor.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class HeroPosRemindParam : IRemindParam
    {
        public int hero_id;

        public HeroPosRemindParam(int _hero_id)
        {
            this.hero_id = _hero_id;
        }
    }
}
