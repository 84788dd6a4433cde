using UnityEngine;
using Xunit;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Tests
{
    /// <summary>
    /// The frame manager with real frames on blank art: the check-in help as the bottom frame, the
    /// message box forwarded over it, the yes/no box shown modal, and the message box's OK click
    /// going back to the frame below.
    /// </summary>
    [Collection("Engine")]
    public class GuiFrameTests
    {
        [Fact]
        public void ForwardModalAndBackRestoreTheFrameBelow()
        {
            GUIFrameMgr mgr = GUIFrameMgrFactory.GetInstance();
            mgr.Start();
            int helpId = (int)GUIFrameID.eCheckInHelpFrame;
            int msgId = (int)GUIFrameID.eMessageBoxFrame;
            int yesNoId = (int)GUIFrameID.eDetermineFrame;
            try
            {
                CheckInHelpFrame help = mgr.BuildFrame<CheckInHelpFrame>(helpId);
                Assert.Same(help, mgr.GetFrame(helpId));
                Assert.Null(help.GetRoot());                    // the prefab waits for Active

                mgr.ForwardFrame(helpId);
                Assert.True(help.IsActive());
                Assert.NotNull(help.GetRoot().transform.parent.Find("GUIFrameCamera"));
                Assert.Equal(helpId, mgr.GetTopFrame());

                MessageBoxFrame msg = mgr.BuildFrame<MessageBoxFrame>(msgId);
                msg.isUseForward = true;
                msg.SetText("forwarded");
                mgr.ForwardFrame(msgId);
                Assert.True(msg.IsActive());
                Assert.False(help.IsActive());
                Assert.Equal(msgId, mgr.GetTopFrame());

                DetermineFrame yesNo = mgr.BuildFrame<DetermineFrame>(yesNoId);
                mgr.ShowModal(yesNoId);
                Assert.True(yesNo.IsActive());
                Assert.True(mgr.IsModalFrame(yesNoId));
                Assert.Equal(msgId, mgr.GetTopFrame());        // a modal frame leaves the stack alone
                mgr.ReleaseAllModal();
                Assert.False(yesNo.IsActive());
                Assert.False(mgr.IsModalFrame(yesNoId));
                Assert.True(msg.IsActive());

                // The OK button as NGUI clicks it: its BtnMonoHandler runs GUIEventMgr.funcs[eMessageBoxOk].
                GameObject ok = msg.GetRoot().transform.Find("OKbtn").gameObject;
                BtnMonoHandler handler = ok.AddComponent<BtnMonoHandler>();
                handler.eventID = GUIFrameEventID.eMessageBoxOk;
                handler.isPlaySound = false;
                EngineHost.Tick(1.0f);                          // past the buttons' repeat interval
                mgr.Update();
                ok.SendMessage("OnClick");

                Assert.False(msg.IsActive());
                Assert.True(help.IsActive());                   // the frame below is back
                Assert.NotNull(help.GetRoot());
                Assert.Equal(helpId, mgr.GetTopFrame());
                Assert.Equal(EFrameState.eReady, help.frameState);
            }
            finally
            {
                mgr.DestroyFrame(yesNoId);
                mgr.DestroyFrame(msgId);
                mgr.DestroyFrame(helpId);
                mgr.Bottom4FrameStack(true);
            }
        }
    }
}
