using ZensaRix.UI;
using ZensaRix.Cfg;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using ZensaRix.Util;
using ZensaRix.Ani;
using Welvavex.Logic.Frame;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Res;
using Welvavex.Logic.UI;
using Welvavex.Logic.Task;
using ZensaRix.Audio;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Frame record data that carries an activity id into a frame.
    /// </summary>
    public class GameActivityData : FrameRecData
    {
        public int activeid;
        public GameActivityData()
        { }
    }
}
