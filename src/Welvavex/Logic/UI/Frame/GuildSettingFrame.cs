/*
 * A guild settings screen that, while active, reacts to closing, changing the guild icon and
 * changing the guild settings. The handlers are attached to GUIEventMgr.funcs entries by event id
 * in OnActive and detached in OnDeactive. Both methods follow the same ordering around the base
 * calls as the other guild frames. There is no prefab load or scroll list in this frame.
 */
using System;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Guild settings screen; handlers for events 899 to 901 only show error text 70164.
    /// </summary>
    public class GuildSettingFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {

        /// <summary>
        /// The id is only forwarded to the base frame.
        /// </summary>
        public GuildSettingFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 释放资源时调用
        /// </summary>
        public override void OnRelease()
        {
            // No objects are created here, so there is nothing extra to destroy before the base
            // release.
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Added on activation and removed in OnDeactive, so the handlers are live only while
            // the frame is active.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildSettingFrame] += OnCloseGuildSettingFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildSettingIcon] += OnChangeGuildSettingIcon;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildSetting] += OnChangeGuildSetting;
        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildSettingFrame] -= OnCloseGuildSettingFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildSettingIcon] -= OnChangeGuildSettingIcon;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildSetting] -= OnChangeGuildSetting;
            base.OnDeactive();
        }
        private void OnCloseGuildSettingFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Closing here only shows a tip; the frame stays open.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        /// <summary>
        /// The icon change is not applied, since the arguments go unused and only the tip appears.
        /// </summary>
        private void OnChangeGuildSettingIcon(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnChangeGuildSetting(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Settings changes are likewise not saved, and the sender and command are ignored.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
    }
}
