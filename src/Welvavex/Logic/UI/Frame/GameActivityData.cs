/*
 * Frame record data that adds one public integer, activeid, to what FrameRecData holds.
 */
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Res;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class GameActivityData : FrameRecData
    {
        public int activeid;
        public GameActivityData()
        { }
    }
}
