/*
 * A GUI frame that loads its prefab asynchronously and shows a jump button. It only shows the
 * button after the first screen click since the frame was activated. OnActive resets that flag and
 * subscribes to the screen-click and jump-button events in GUIEventMgr. OnDeactive unsubscribes
 * the same two handlers. A jump click passes callBackData to jumpCallBack, if one is set. The
 * prefab's asset reference gets an extra reference when it loads and is released in OnRelease.
 */
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Res;

namespace Welvavex.Logic.UI.Frame
{
	public class CommonQuickJump : GUIFrameDefaultImpl
	{
		private string prefabPath = "UI/Prefab/QuickJump.prefab";
		private AssetRef frameAsset = null;
		//首次点击
		private bool firstClick;
		//跳转回调
		public Void_Object    jumpCallBack;
		//回调的数据
		public object callBackData;
		/***************************************ui节点路径******************************************/
		private string            JumpBtnPath         = "Root/JumpBtn";

		/***************************************构造******************************************/
		public CommonQuickJump(int id):base(id)
		{

		}

		/***************************************事件******************************************/
		//首次点击
		virtual public void OnFirstClick(GameObject btnGo, Object obj, string command)
		{
			if(null == GetRoot())
			{
				return ;
			}
			
			if(firstClick)
			{
				firstClick = false;
				// Runs only on the first click after activation; later clicks skip this because
				// firstClick is now false.
				Transform jumpBtnTransform = GetRoot().transform.FindChild(JumpBtnPath);
				if(null != jumpBtnTransform)
				{
					jumpBtnTransform.gameObject.SetActive(true);
				}
			}
		}
		//点击跳转
		virtual public void OnJumpClick(GameObject btnGo, Object obj, string command)
		{
			if(null != jumpCallBack)	
			{
				jumpCallBack(callBackData);
			}
		}
		override public void OnInitOnce ()
		{
			base.OnInitOnce ();
		}
		
		override public void OnActive()
		{
			base.OnActive ();
			// Reset on every activation, so each showing waits for a fresh first click.
			firstClick = true;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMonkeyClickScreen] += OnFirstClick;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickJumpBtn] += OnJumpClick;
		}

		override public void OnDeactive()
		{
			base.OnDeactive ();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMonkeyClickScreen] -= OnFirstClick;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickJumpBtn] -= OnJumpClick;
		}
		
		override public bool IsCustomOpenCloseAnimation()
		{
			return true;
		}
		
		override public void OnLoadAsset()
		{
			base.OnLoadAsset ();
			// The callback is named by string, so the text must keep matching the private method
			// OnLoadFinished below.
			IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
		}
		
		private void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			// Balanced by the Release in OnRelease.
			frameAsset.AddRef();
			
			GameObject go = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(go);
		}
		
		override public void OnRelease()
		{
			base.OnRelease ();
			if(null != frameAsset)
			{
				frameAsset.Release();
				frameAsset = null;
			}
		}
	}
}
