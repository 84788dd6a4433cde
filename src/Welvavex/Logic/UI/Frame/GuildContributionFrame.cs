/*
 * A guild contribution screen that, while active, reacts to three GUI events: closing, choosing a
 * contribution type and confirming that choice. Each one answers with the same tip message box.
 * OnActive hooks the handlers into the shared GUIEventMgr.funcs table by event id after
 * base.OnActive, and OnDeactive unhooks them before base.OnDeactive, so they only respond between
 * those two calls. OnLoadAsset is not overridden here, so this class loads no prefab of its own.
 */
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class GuildContributionFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {

        /// <summary>
        /// The id is passed straight to the base frame, and nothing else is set up before
        /// activation.
        /// </summary>
        public GuildContributionFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 释放资源时调用
        /// </summary>
        public override void OnRelease()
        {
            // This frame creates no scroll or other object, so release has nothing of its own to
            // destroy.
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Events 902 to 904 are added here and removed in OnDeactive; the two lists must stay
            // matched.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildContributionFrame] += OnCloseGuildContributionFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClickContributionType] += OnChangeContributionType;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeContributionTypeOK] += OnChangeContributionTypeOK;

        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildContributionFrame] -= OnCloseGuildContributionFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClickContributionType] -= OnChangeContributionType;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeContributionTypeOK] -= OnChangeContributionTypeOK;
            base.OnDeactive();
        }
        /// <summary>
        /// The go, obj and command arguments are ignored, so every source of this event gets the
        /// same result.
        /// </summary>
        private void OnCloseGuildContributionFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Like the other handlers here, this only shows error text 70164 and does not close or
            // change anything.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnChangeContributionType(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnChangeContributionTypeOK(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
    }
}
