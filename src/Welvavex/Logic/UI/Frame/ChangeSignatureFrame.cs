/*
 * Lets the player edit their status signature in a text label and sends the new text to the
 * server. OnLoadAsset loads the prefab synchronously and caches the label. OnActive then fills
 * that label with the stored status, so the asset must be loaded before the frame is activated.
 * Confirming checks the text and calls SignatureSync, whose reply handler either stores the text
 * and closes the frame or restores the old text.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using ZensaRix.Db;
using static ZensaRix.Db.user_list;
using ZensaRix.Event;
using ZensaRix.MLan;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.UI.Frame
{
	public class ChangeSignatureFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Label found at Input/Label that holds the editable text. It is null until OnLoadFinished
		/// has run.
		/// </summary>
		private UILabel lab_name;


		public ChangeSignatureFrame (int id) : base(id)
		{
		}

		public override void OnInitOnce ()
		{
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs [GUIFrameEventID.eConfirmUpdateName.GetHashCode ()] += this.OnConfirmUpdateName;
			GUIEventMgr.funcs [GUIFrameEventID.eCancelUpdateName.GetHashCode ()] += this.OnCancelUpdateName;
				
			// Each activation resets the label to the stored status, discarding any unsent edit
			// from an earlier visit.
			this.lab_name.text = LocalUserData.GetInstance().userListData.self_status;
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs [GUIFrameEventID.eConfirmUpdateName.GetHashCode ()] -= this.OnConfirmUpdateName;
			GUIEventMgr.funcs [GUIFrameEventID.eCancelUpdateName.GetHashCode ()] -= this.OnCancelUpdateName;

			base.OnDeactive ();
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			// The load is immediate, so OnLoadFinished runs before OnLoadAsset returns. The name
			// argument is passed empty.
			OnLoadFinished (string.Empty, IResFact.Inst ().LoadAssetImmediately ("UI/Prefab/Login/ChangeSignature.prefab", true));
		}

		private void OnLoadFinished (string name, AssetRef asset)
		{
            UnityEngine.GameObject frameObj = InstantiateFrame(asset.Asset);
            this.SetRoot(frameObj);
            UnityEngine.Transform transSigCon = frameObj.transform.FindChild("Input/Label");
            this.lab_name = transSigCon.gameObject.GetComponent<UILabel>(); 
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
		}

		public override void CloseByAndroidBackBtn ()
		{
			// Outside the home stage the back button does nothing here and the frame stays open.
			if (StageMgr.Inst().GetCurStageType() == EStageType.eStageHome) {
				OnCancelUpdateName (null, null, string.Empty);
			}		
		}

		private void OnConfirmUpdateName (UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			user_list_data dataFmistClient = LocalUserData.GetInstance ().userListData;
			if (null == lab_name) {
				return;
			}
			// Unchanged text sends no request and leaves the frame open.
			if (dataFmistClient.self_status.Equals (lab_name.text)) {
				return;
			}
			// Text longer than 33 characters is rejected with tip text 910791 before any request
			// is sent. Exactly 33 characters is allowed.
			if (lab_name.text.Length > 33) {
				MessageBox.Show (MLangMgr.Inst ().GetText (910791), EMsgBoxType.eTips, null, null);
				return;
			}
			SignatureSync (lab_name.text);
		}		

		private void SignatureSync (string sig)
		{
			UIUtil.BlockScreenForWaiting (true, EEvent_WaitingBlockState.eDelayCard);
			CTSupdateStatus req = new CTSupdateStatus ();
			req.Self_status = sig;
			SocketClient.ShareInstance ().SendMsg (req, delegate(SimpleJson.JsonObject jd) {
				STCupdateStatus msg = new STCupdateStatus ();
				msg.Parse (jd);
				if (msg.code == ErrorCode.OK) {
					UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
					MessageBox.Show (MLangMgr.Inst ().GetText (101175), EMsgBoxType.eTips);
					if (null != this.lab_name) { 
						// The label is read again when the reply arrives rather than using sig, so
						// the stored status is whatever the label holds at that moment.
						LocalUserData.GetInstance ().userListData.self_status = lab_name.text;
					}														
					//更新，个人信息
					IEventFactory.GetInstance ().SendEvent (
						new Event_RefreshNameAndIcon ());	
					GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eChangeSignatureFrame,true);		                                      					
				} else {
					EventSystem.Instance ().DispatchEvent ("nethint", msg.code);
					if (null != this.lab_name) {
						// On failure the label is reset to the stored status, so it does not keep
						// showing text the server refused.
						lab_name.text = LocalUserData.GetInstance ().userListData.self_status;
					}
				}			
			});
		}

		private void OnCancelUpdateName (UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			// Cancel only closes the frame. The label keeps its text until the next OnActive
			// resets it.
			GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eChangeSignatureFrame,true);
		}
	}
}
