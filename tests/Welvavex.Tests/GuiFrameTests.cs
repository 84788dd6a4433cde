using UnityEngine;
using Xunit;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Tests
{
    /// <summary>
    /// The frame manager with real frames on blank art: the check-in help as the bottom frame, the
    /// message box forwarded over it, the yes/no box shown modal, and the message box's OK click
    /// going back to the frame below. Each activation completes on the manager's next tick.
    /// </summary>
    [Collection("Engine")]
    public class GuiFrameTests
    {
        /// <summary>
        /// A page whose OnActive skips the base one (as SkillLevelupFrame's does) and, when told,
        /// asks to close itself while activating (as home does when it opens the troops screen).
        /// </summary>
        public class PageFrame : GUIFrameDefaultImpl
        {
            public int actives, deactives;
            public bool closeWhileActivating, closed, fail;
            public PageFrame(int id) : base(id) { }
            public override void OnLoadAsset() { SetRoot(new GameObject("Page")); }
            public override void OnActive()
            {
                actives++;
                if (fail)
                    throw new System.InvalidOperationException("blank art");
                if (closeWhileActivating)
                    closed = GUIFrameMgrFactory.GetInstance().Deactive(GetID());
                GetRoot().name = "Page" + actives;
            }
            public override void OnDeactive() { deactives++; base.OnDeactive(); }
        }

        [Fact]
        public void PagesActiveByTheManagersRecordsAndNotClosedWhileActivating()
        {
            GUIFrameMgr mgr = GUIFrameMgrFactory.GetInstance();
            mgr.Start();
            const int id = 100000;
            try
            {
                PageFrame page = mgr.BuildFrame<PageFrame>(id);
                page.closeWhileActivating = true;
                mgr.Active(id);
                Assert.Equal(0, page.actives);                  // completes after the call that asks for it
                Assert.True(mgr.IsActive(id));
                Assert.False(mgr.IsActive(id, true));
                mgr.Update();
                Assert.Equal(1, page.actives);
                Assert.False(page.closed);                      // refused while it activates
                Assert.NotNull(page.GetRoot());
                Assert.True(mgr.IsActive(id, true));            // though the page itself never says so
                Assert.False(page.IsActive());

                mgr.Active(id);
                mgr.Update();
                Assert.Equal(1, page.actives);                  // not activated twice
                Assert.True(mgr.Deactive(id));
                Assert.Equal(1, page.deactives);
                Assert.False(mgr.IsActive(id));

                // a page whose OnActive failed is no longer activating: it can be closed
                page.fail = true;
                mgr.Active(id);
                Assert.Throws<System.InvalidOperationException>(() => mgr.Update());
                Assert.True(mgr.Deactive(id));
                Assert.Equal(2, page.deactives);
            }
            finally
            {
                mgr.DestroyFrame(id);
            }
        }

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
                Assert.False(help.IsActive());
                mgr.Update();
                Assert.True(help.IsActive());
                Assert.NotNull(help.GetRoot().transform.parent.Find("GUIFrameCamera"));
                Assert.Equal(helpId, mgr.GetTopFrame());

                MessageBoxFrame msg = mgr.BuildFrame<MessageBoxFrame>(msgId);
                msg.isUseForward = true;
                msg.SetText("forwarded");
                mgr.ForwardFrame(msgId);
                mgr.Update();
                Assert.True(msg.IsActive());
                Assert.False(help.IsActive());
                Assert.Equal(msgId, mgr.GetTopFrame());

                DetermineFrame yesNo = mgr.BuildFrame<DetermineFrame>(yesNoId);
                mgr.ShowModal(yesNoId);
                mgr.Update();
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
                mgr.Update();

                Assert.False(msg.IsActive());
                Assert.True(help.IsActive());                   // the frame below is back
                Assert.NotNull(help.GetRoot());
                Assert.Equal(helpId, mgr.GetTopFrame());
                Assert.Equal(EFrameState.eReady, help.frameState);

                // closed rather than sent back, a forwarded frame brings back the frame below too
                mgr.ForwardFrame(msgId);
                mgr.Update();
                Assert.True(mgr.Deactive(msgId));
                mgr.Update();
                Assert.True(help.IsActive());
                Assert.Equal(helpId, mgr.GetTopFrame());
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
