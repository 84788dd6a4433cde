/*
 * Drives a data-migration setup panel whose prefab is loaded asynchronously. While active it
 * handles three events: help opens a web view at the game_state of config entry 21, OK asks
 * QuaviNex.Payment for a migration code, and quit closes this frame. When a code arrives, the
 * result frame LoginDataTranslateJPFrame is fetched, given ui_type 1 and the code, and activated.
 */
using System;

using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;

using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
	/// ひbrief横画退变换界面实现（日本）
	/// ひ details 横画退变换界面实现
	public class LoginDataTranslateSetJPFrame : GUIFrameDefaultImpl
	{	
		private static Action<string> onRefCodeSuccess;
		private static Action<int, string> onRefCodeErr;

		public LoginDataTranslateSetJPFrame(int id)
			:base(id)
		{
		}
		
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}
		
		public override void OnActive ()
		{			
		    base.OnActive();
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetHelpJP]   += new GUIEventMgr.EventFunction(OnLoginTranslateDataSetHelpJP);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetJPOK]   += new GUIEventMgr.EventFunction(OnLoginTranslateDataSetJPOK);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetJPQuit]   += new GUIEventMgr.EventFunction(OnLoginTranslateDataSetJPQuit);
		}
		
		/// <summary>
		/// Handlers are removed before base.OnDeactive runs, the reverse of OnActive, which adds
		/// them after base.OnActive.
		/// </summary>
		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetHelpJP]   -= new GUIEventMgr.EventFunction(OnLoginTranslateDataSetHelpJP);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetJPOK]   -= new GUIEventMgr.EventFunction(OnLoginTranslateDataSetJPOK);
			GUIEventMgr.funcs[(int)GUIFrameEventID.eLoginTranslateDataSetJPQuit]   -= new GUIEventMgr.EventFunction(OnLoginTranslateDataSetJPQuit);
			
			base.OnDeactive ();
		}

		private void OnLoginTranslateDataSetHelpJP(GameObject go, UnityEngine.Object obj, string command)
		{			
			config_info.config_info_data state = config_info.GetDataById(21);
			
			UICommonUtil.OpenWebView(state.game_state);
		}

		private void OnLoginTranslateDataSetJPOK(GameObject go, UnityEngine.Object obj, string command)
		{			
			// Only the success callback acts; the error callback is empty, so a failed request
			// opens no frame.
			QuaviNex.Payment.requestMigrationCode(0, delegate(string code)
			{
				// The cast requires the frame stored under this id to be a
				// LoginDataTranslateJPFrame, otherwise it throws InvalidCastException.
				LoginDataTranslateJPFrame frame = (LoginDataTranslateJPFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eLoginDataTranslateJPFrame);
				frame.ui_type = 1;
				frame.code = code;
		
				// ui_type and code are set before Active, so the frame already holds them when it
				// becomes active.
				GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLoginDataTranslateJPFrame, null);
			},
			delegate(int code, string error)
			{
				
			});
		}
		
		private void OnLoginTranslateDataSetJPQuit(GameObject go, UnityEngine.Object obj, string command)
		{						
			// The frame closes itself through its enum id rather than through GetID().
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eLoginDataTranslateSetJPFrame, true, null);			
		}

		///常override.OnLoadAsset实现加载资源。
		public override void OnLoadAsset ()
		{		
			base.OnLoadAsset();			
			
			// The callback is named by the string OnLoadFinished together with this, so renaming
			// the method means changing this string too.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/login_DataSet.prefab",this,"OnLoadFinished",true);
		}
		/// <summary>
		/// 加载界面资源加载完成只，把皮肤添加到GUIFrame中。
		/// </summary>
		/// <param name="asset">
		/// A <see cref="AssetRef"/>
		/// </param>
		private void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject frame_panel = InstantiateFrame(asset.Asset);
			SetRoot(frame_panel);
		}

		public override void OnRelease ()
		{			
		    base.OnRelease();
		}
	}//--
}
