/*
 * A guild member management screen that, while active, handles closing plus four member actions:
 * removing a job, handing over the chairman role, naming a vice chairman and kicking a member.
 * OnActive attaches the handlers to GUIEventMgr.funcs by event id after base.OnActive. OnDeactive
 * detaches them before base.OnDeactive. Because attaching uses +=, calling OnActive twice without
 * OnDeactive in between would attach each handler twice. None of the handlers reads its arguments
 * or changes any state.
 */
using System;
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Member management screen; all five actions below only show error text 70164.
    /// </summary>
    public class GuildMemSettingFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {

        /// <summary>
        /// The constructor only forwards the id to the base frame, since there are no fields to
        /// initialise.
        /// </summary>
        public GuildMemSettingFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 释放资源时调用
        /// </summary>
        public override void OnRelease()
        {
            // No frame-specific object is held, so release is left entirely to the base class.
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Event ids jump from 889 to 896; OnDeactive must remove exactly these same five.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildMemSettingFrame] += OnCloseGuildMemSettingFrame;
            // Each entry is a delegate, so += adds this instance's handler alongside any handlers
            // already on the same id.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFireJob] += OnFireJob;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eMakeOverChairman] += OnMakeOverChairman;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eAssignAsViceChairman] += OnAssignAsViceChairman;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eKickOutOfGuild] += OnKickOutOfGuild;
        }

        public override void OnDeactive()
        {
            // Removal mirrors OnActive so no handler stays attached after deactivation.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildMemSettingFrame] -= OnCloseGuildMemSettingFrame;
            // Removing a method group matches this instance and method, so handlers from other
            // frames on the same id stay in place.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eFireJob] -= OnFireJob;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eMakeOverChairman] -= OnMakeOverChairman;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eAssignAsViceChairman] -= OnAssignAsViceChairman;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eKickOutOfGuild] -= OnKickOutOfGuild;
            base.OnDeactive();
        }
        private void OnCloseGuildMemSettingFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Closing shows the tip instead of closing the frame.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        /// <summary>
        /// Fires for the job removal event with no check of which member or role it came from.
        /// </summary>
        private void OnFireJob(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnMakeOverChairman(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Transferring the chairman role is not performed; only the tip is shown.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnAssignAsViceChairman(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnKickOutOfGuild(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
    }
}
