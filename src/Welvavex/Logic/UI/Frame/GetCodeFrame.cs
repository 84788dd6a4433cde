/*
 * Shows an invitation code in a frame built from an asynchronously loaded prefab, and lets the
 * player copy that code to the clipboard, open frame 223 or go back. OnLoadFinished sets the root.
 * OnActive then fills the labels from the public code, InvitationNum and SelfUsed fields, so
 * callers set those before the frame activates. The handlers are added in OnActive and removed in
 * OnDeactive, so they respond only while the frame is active.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using Welvavex.Logic.UI;
using ZensaRix.Res;

namespace Welvavex.Logic.UI.Frame
{
	public class GetCodeFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Shown as given in the code label and copied to the clipboard as given; empty until a
		/// caller sets it.
		/// </summary>
		public string code = string.Empty;
		public int InvitationNum;
		public int SelfUsed;

		public GetCodeFrame (int id) : base (id)
		{
		}

		public override void OnInitOnce ()
		{
			base.OnInitOnce ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetCodeJP] += OnGetCode;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetCodeFrame] += OnCloseGetCodeFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenSendInvitationCodeFrame] += OnOpenSendInvitationCodeFrame;
			GetRoot ().transform.Find ("Invitation/label_code").gameObject.GetComponent<UILabel> ().text = code;
			GetRoot ().transform.Find ("Invitation/Explain37").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst ().GetTextById (
					910741, new[] { InvitationNum.ToString () });
		    // The input button shows only while SelfUsed is below 1. For example, 0 shows it, and
		    // 1 or more hides it.
		    if (SelfUsed < 1)
		    {
                GetRoot().transform.Find("InPutBtn").gameObject.SetActive(true);
		    }
		    else
		    {
                GetRoot().transform.Find("InPutBtn").gameObject.SetActive(false);
            }
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGetCodeJP] -= OnGetCode;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetCodeFrame] -= OnCloseGetCodeFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenSendInvitationCodeFrame] -= OnOpenSendInvitationCodeFrame;
			base.OnDeactive ();
		}
		
		void OnGetCode(GameObject go, Object obj, string command)
		{
			UniPasteBoard.SetClipBoardString (code);
			MessageBox.Show (MLangMgr.Inst ().GetText (901041), EMsgBoxType.eTips, null, null);
		} 
		void OnOpenSendInvitationCodeFrame(GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().ForwardFrame (223, true);
		} 
		void OnCloseGetCodeFrame(GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().BackFrame ();
		} 
		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			IResFact.Inst ().LoadAssetAsync ("UI/Prefab/Layer_Background/Invitation_jp.prefab", this, "OnLoadFinished");
		}

		void OnLoadFinished (string name, AssetRef asset)
		{
			SetRoot (InstantiateFrame (asset.Asset));
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
		}
	}
}
