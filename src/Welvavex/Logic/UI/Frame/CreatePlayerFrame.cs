/*
 * Shows a name picker for either a new character or a rename of an existing one; the public
 * isUpdateName flag picks the mode. OnActive subscribes the button handlers and the "OUTOName"
 * listener, shows the children for the current mode and fills the name label; OnDeactive removes
 * the same subscriptions. AUTOName takes a cached name from LocalUserData, or, when the cache
 * returns an empty string, asks the server for a list, stores it and dispatches "OUTOName" so that
 * AUTOName runs again and reads the now-filled cache. Entering the game hands the label text to
 * LoginHandler; a rename sends it to the server, possibly after a cost prompt, and closes the
 * frame once the reply arrives.
 */
using System;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class CreatePlayerFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Read in OnActive and AUTOName, so it has to be set before the frame is activated; true
		/// selects rename mode, false selects new-character mode.
		/// </summary>
		public Boolean isUpdateName;
	    private UILabel lab_name;
	    /// <summary>
	    /// Starts at 0, so the first tap on the lady button matches the current value and does
	    /// nothing.
	    /// </summary>
	    private int gender;
		public CreatePlayerFrame (int id) : base(id)
		{
		}

	    public override void OnInitOnce()
	    {
	    }

        public override void OnActive()
        {
            base.OnActive();

            // The six handlers and the listener added here are removed again in OnDeactive, so
            // repeated activations don't stack duplicate subscriptions.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerEntry] += OnEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerGuy] += OnPlayerGuy;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerlady] += OnPlayerlady;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerNextName] += OnNextName;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eConfirmUpdateName] += OnConfirmUpdateName;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCancelUpdateName] += OnCancelUpdateName;
            EventSystem.Instance().RegistEventListener("OUTOName", AUTOName);
            // The four children come in pairs: reset_name and background1 show only in rename
            // mode, while OKbtn and background show only when creating a character.
            GetRoot().transform.FindChild("reset_name").gameObject.SetActive(isUpdateName);
            GetRoot().transform.FindChild("OKbtn").gameObject.SetActive(!isUpdateName);
            GetRoot().transform.FindChild("background").gameObject.SetActive(!isUpdateName);
            GetRoot().transform.FindChild("background1").gameObject.SetActive(isUpdateName);
            // Fills the label immediately on activation, from the cache or through a server
            // request.
            OnNextName(null, null, null);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerEntry] -= OnEntryGame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerGuy] -= OnPlayerGuy;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerlady] -= OnPlayerlady;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCreatePlayerNextName] -= OnNextName;
            // Unsubscribes the listener so a late server reply that dispatches "OUTOName" no
            // longer reaches this frame while it is inactive.
            EventSystem.Instance().UnregistEventListener("OUTOName", AUTOName);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eConfirmUpdateName] -= this.OnConfirmUpdateName;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCancelUpdateName] -= this.OnCancelUpdateName;
            base.OnDeactive();
        }

        ~CreatePlayerFrame()
        {
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The asset loads synchronously, so root and lab_name are in place before OnActive
            // runs AUTOName, which writes to lab_name.
            this.OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Login/createPlayer.prefab", true));
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            var root = this.InstantiateFrame(asset.Asset);
            SetRoot(root);
            // AUTOName writes suggested names into this label, and the entry and rename paths read
            // the player's name from it.
            lab_name = root.transform.FindChild("Input/Label").gameObject.GetComponent<UILabel>();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }


		private void OnPlayerGuy(GameObject go, UnityEngine.Object obj, string command)
		{
            // Only an actual gender change clears the pending name cache, which forces AUTOName to
            // fetch a fresh list.
            if (gender != 1)
            {
                LocalUserData.GetInstance().removePendingPlayerName();
                gender = 1;
                this.AUTOName(null);
            }
		}

        private void OnConfirmUpdateName(GameObject go, UnityEngine.Object obj, string command)
        {
            // If updateNameCost is non-zero, the player confirms the cost first: OK runs
            // UpDateName and the other button closes the frame. A cost of 0 renames at once.
            if (LocalUserData.GetInstance().updateNameCost != 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetTextById(70316, LocalUserData.GetInstance().updateNameCost.ToString()), EMsgBoxType.eOkAndCancelBtn, UpDateName, () => { GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCreatePlayerFrame, true); });
            }
            else
            {
                this.UpDateName();
            }
        }

        private void UpDateName()
        {
            // The name is trimmed, so a label that holds only spaces fails the check below and
            // shows message 910780.
            string playerName = lab_name.text.Trim();

            if (playerName.Length < 1)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910780));
                return;
            }
            // The screen stays blocked until the reply callback clears the block.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            var csupdatePlayerName = new CTSupdatePlayerName();
            csupdatePlayerName.PlayerName = playerName;
            SocketClient.ShareInstance().SendMsg(csupdatePlayerName, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCupdatePlayerName stcupdatePlayerName = new STCupdatePlayerName();
                stcupdatePlayerName.Parse(jd);
                if (stcupdatePlayerName.code == ErrorCode.OK)
                {
                    // On success the local name is updated, the rename cache is cleared so the
                    // next rename fetches a new list, and Event_RefreshNameAndIcon lets other
                    // views redraw.
                    LocalUserData.GetInstance().NetUpdate_PlayerName(stcupdatePlayerName.PlayerName);
                    LocalUserData.GetInstance().removeUpdateName();
                    ZensaRix.Event.IEventFactory.GetInstance().SendEvent(new Event_RefreshNameAndIcon());
                }
                else
                {
                    ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stcupdatePlayerName.code);
                }
                // Runs after either branch, so the frame closes on failure too, after the
                // "nethint" dispatch.
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCreatePlayerFrame, true);
            });
        }
        private void OnCancelUpdateName(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCreatePlayerFrame, true);
        }

		private void OnPlayerlady(GameObject go, UnityEngine.Object obj, string command)
		{
            if (gender != 0)
            {
                LocalUserData.GetInstance().removePendingPlayerName();
                gender = 0;
                this.AUTOName(null);
            }
           
		}

        private void OnNextName(GameObject go, UnityEngine.Object obj, string command)
        {
            this.AUTOName(null);
        }

		private void OnEntryGame( GameObject go, UnityEngine.Object obj, string command)
		{
            // Unlike UpDateName, this path checks the length of the raw label text without
            // trimming it.
            string playerName = this.lab_name.text;
            if (playerName.Length < 1)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(910780));
                return;
            }
            LoginHandler.NewEntryGame(playerName);
        }

        public void AUTOName(EventBase eb)
        {
            // Both branches work the same way and differ only in which LocalUserData cache they
            // use and which request they send. The rename branch also stores the cost that
            // OnConfirmUpdateName checks.
            if (isUpdateName)
            {
                var name = LocalUserData.GetInstance().getUpdateName();
                // An empty cached value means no names remain, so a list is requested; the label
                // is only set on the next pass, when the "OUTOName" dispatch calls AUTOName again.
                if (name.Equals(string.Empty))
                {
                    CTSgetChangeNameList csgetChangeNameList = new CTSgetChangeNameList();
                    UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                    SocketClient.ShareInstance().SendMsg(csgetChangeNameList, (jd) =>
                    {
                        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                        STCgetChangeNameList stcstcgetChangeNameList = new STCgetChangeNameList();
                        stcstcgetChangeNameList.Parse(jd);
                        if (stcstcgetChangeNameList.code == ErrorCode.OK)
                        {
                            LocalUserData.GetInstance().updateNameCost = stcstcgetChangeNameList.Cost;
                            LocalUserData.GetInstance().AddUpdateName(stcstcgetChangeNameList.Names);
                            // Goes back through the event system rather than calling AUTOName
                            // directly, so it reaches this frame only while the listener from
                            // OnActive is registered.
                            EventSystem.Instance().DispatchEvent("OUTOName", null);
                        }
                        else
                        {
                            ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stcstcgetChangeNameList.code);
                        }
                    });
                }
                else
                {
                    lab_name.text = name;
                }
            }
            else
            {
                string name;
                name = LocalUserData.GetInstance().getPendingPlayerName();
                if (name.Equals(string.Empty))
                {
                    CTSgetNames csgetNames = new CTSgetNames();
                    // Name suggestions are requested for the server currently selected in
                    // ServerData.
                    csgetNames.Serverid = ServerData.GetInstance().currentServerId;
                    UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
                    SocketClient.ShareInstance().SendMsg(csgetNames, (jd) =>
                    {
                        UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                        STCgetNames stcStcgetNames = new STCgetNames();
                        stcStcgetNames.Parse(jd);
                        if (stcStcgetNames.code == ErrorCode.OK)
                        {
                            LocalUserData.GetInstance().AddPendingPlayerName(stcStcgetNames.Names);
                            EventSystem.Instance().DispatchEvent("OUTOName", null);
                        }
                        else
                        {
                            ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stcStcgetNames.code);
                        }
                    });

                }
                else
                {
                    lab_name.text = name;
                }
            }

        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button closes the frame only on the home stage; on any other stage
            // the press is ignored.
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageHome)
            {
                this.OnCancelUpdateName(null, null, string.Empty);
            }
        }
    }
}
