/*
 * Shows a refund notice and, when a refund code is set, an OK button whose click opens a web page
 * for that code. Closing the frame quits the application. Both public fields are read once by Init
 * when the frame becomes active.
 */
namespace Welvavex.Logic.UI.Frame
{
	using System;
	using ZensaRix.Db;
	using ZensaRix.Platform.JP;
	using ZensaRix.Res;
	using ZensaRix.UI;
	using ZensaRix.Util;
	using Welvavex.Logic.UData;
	using UnityEngine;

	public class RefundFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// An empty code hides the OK button in Init.
		/// </summary>
		public string reFundCode = string.Empty;

		public string notice = string.Empty;

		public RefundFrame(int id) : base(id)
		{
		}

		public override void OnActive()
		{
			base.OnActive();
			// These handlers are removed again in OnDeactive.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRefundClick] += new GUIEventMgr.EventFunction(this.OnClick);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += new GUIEventMgr.EventFunction(this.OnClose);
			this.Init();
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eRefundClick] -= new GUIEventMgr.EventFunction(this.OnClick);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= new GUIEventMgr.EventFunction(this.OnClose);
			base.OnDeactive();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// The prefab is loaded synchronously and given a reference before it is instantiated
			// as the frame root.
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/RefundFrame.prefab", true);
			assetRef.AddRef();
			GameObject go = base.InstantiateFrame(assetRef.Asset);
			this.SetRoot(go);
		}

		private void Init()
		{
			base.GetRoot().transform.Find("Label_1").GetComponent<UILabel>().text = this.notice;
			base.GetRoot().transform.Find("OKbtn").gameObject.SetActive(this.reFundCode != string.Empty);
		}

		public void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			// Closing this frame ends the application instead of returning to a previous frame.
			Application.Quit();
		}

		public void OnClick(GameObject go, UnityEngine.Object obj, string command)
		{
			// The page address comes from the game_state of config entry 23; when that entry is
			// missing, only a warning is logged and no page opens.
			config_info.config_info_data dataById = config_info.GetDataById(23);
			if (dataById == null)
			{
				Logger.LogWarning("error! config_info is not found configId:" + 23);
			}
			else
			{
				// Query parameters are appended to the base address: the platform app id, the user
				// id and the refund code.
				string text = dataById.game_state + "&app_id=" + Platform_JP.APP_ID + "&x_app_id=YOUR_X_APP_ID&x_uid=" + LocalUserData.GetInstance().GetUserID() + "&payback_code=" + this.reFundCode;
				Logger.LogMsg(dataById.game_state);
				UICommonUtil.OpenWebView(text);
			}
		}
	}
}
