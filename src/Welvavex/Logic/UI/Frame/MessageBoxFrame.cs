/*
 * Shows a message box whose body text is set through SetText and whose title and OK caption come
 * from localized strings. OnLoadAsset loads and instantiates the prefab synchronously and sets it
 * as root. SetText caches the text and applies it whenever the root exists. While active the frame
 * listens for GUI event 295; on it, the frame goes back one frame or deactivates itself, then runs
 * onMessageOKCB.
 */
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UI.Frame
{
	public class MessageBoxFrame : GUIFrameDefaultImpl 
	{
		/// <summary>
		/// Handler added in OnActive and removed in OnDeactive, so it runs only while the frame is
		/// active.
		/// </summary>
		private const int EVENT_MESSAGEBOX_OK_ID = 295;

		private string cacheString = string.Empty;
        public MessageBox.OnClickMsgBtnCB onMessageOKCB;
        /// <summary>
        /// When true, OK goes back with BackFrame instead of deactivating this frame.
        /// </summary>
        public bool isUseForward = false; 

		public MessageBoxFrame(int id) : base(id)
		{
		}
		
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs [ EVENT_MESSAGEBOX_OK_ID ] += new GUIEventMgr.EventFunction(OnMessageBoxOk);
			OnShow();
		}
		
		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs [ EVENT_MESSAGEBOX_OK_ID ] -= new GUIEventMgr.EventFunction(OnMessageBoxOk);
		}
		
		public override void  OnLoadAsset()
		{
			base.OnLoadAsset();
			OnLoadFinished ( string.Empty,  IResFact.Inst().LoadAssetImmediately( "UI/Prefab/Layer_Background/MessageBox.prefab" , true ) );
		}
		
		void OnLoadFinished( string name,  AssetRef asset)
		{
			// Takes a reference on the asset before instantiating it.
			asset.AddRef ();
			GameObject root = InstantiateFrame ( asset.Asset );
			SetRoot ( root );
			
			root.transform.Find("Label_title").GetComponent<UILabel>().text = MLangMgr.Inst().GetInterErrStr( InterErrStrId.MESSAGE_BOX_TITLE );
            root.transform.Find("OKbtn/general_confirm").GetComponent<UILabel>().text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.MESSAGE_BOX_OK);
		}
		
		void OnMessageBoxOk(GameObject go,  Object obj,  string command)
		{
			if ( isUseForward )
            {
                // Cleared on use, so the next OK deactivates normally unless it is set again.
                isUseForward = false; 
				GUIFrameMgrFactory.GetInstance ().BackFrame ();
            }
			else
				GUIFrameMgrFactory.GetInstance ().Deactive( GetID(), true, null );

            // Runs after the frame is closed and stays assigned for later OKs.
            if (onMessageOKCB != null)
            {
                onMessageOKCB();
            }
		}

		public  void SetText(string aStr)
		{
			cacheString = aStr;
			// Before the prefab loads the text is only cached; OnActive applies it through OnShow.
			if ( null != root )
			{
				OnShow();
			}
		}
		
		void OnShow()
		{
			if ( null == root )
			{
				return;
			}

			// Empty text leaves the label's previous text unchanged.
			if ( !string.IsNullOrEmpty(cacheString) )
			{
				UILabel label = root.transform.FindChild("Label_in").gameObject.GetComponent<UILabel>();
				label.text = cacheString;
			}
		}
	}
}
