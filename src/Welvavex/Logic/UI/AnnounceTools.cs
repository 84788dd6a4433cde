using Welvavex.Logic.UI.Frame;
using ZensaRix.UI;

namespace Welvavex.Logic.UI
{
    /// <summary>
    /// The maintenance notice at the start of login. With a notice from the gate server, the
    /// notice frame (id 90, as StageBoot builds it) is shown and its OK closes it; without one
    /// nothing is shown. Either way onAnnounceExit then gets eCloseAnnounceFrame.
    /// </summary>
    public class AnnounceTools
    {
        private const int ServerFixAnnounFrameId = 90;

        private static AnnounceTools inst = null;

        public static AnnounceTools GetInstance()
        {
            if (null == inst)
            {
                inst = new AnnounceTools();
            }
            return inst;
        }

        public OnAnnounceExitCb onAnnounceExit;

        public void ShowServerFixAnnounce()
        {
            if (string.IsNullOrEmpty(GateServerConnector.GetInstance().serverMsg))
            {
                Exit(EAnnounceEndType.eCloseAnnounceFrame);
                return;
            }
            ServerFixAnnounFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(ServerFixAnnounFrameId) as ServerFixAnnounFrame;
            if (null == frame)
            {
                frame = GUIFrameMgrFactory.GetInstance().BuildFrame<ServerFixAnnounFrame>(ServerFixAnnounFrameId, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            }
            frame.onOkBtnClick = OnClickOk;
            frame.mData = new ServerFixAnnounFrameData();
            GUIFrameMgrFactory.GetInstance().Active(ServerFixAnnounFrameId, null);
        }

        private void OnClickOk()
        {
            GUIFrameMgrFactory.GetInstance().Deactive(ServerFixAnnounFrameId, true, null);
            Exit(EAnnounceEndType.eCloseAnnounceFrame);
        }

        private void Exit(EAnnounceEndType type)
        {
            if (null != onAnnounceExit)
                onAnnounceExit(type);
        }
    }
}
