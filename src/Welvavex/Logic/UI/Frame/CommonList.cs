/*
 * Loads a scroll-list prefab, instantiates it, and hands the instance to the caller's callback. It
 * then puts item objects under a configured root inside that instance and sets each one up for
 * drag scrolling. LoadListAssetRef must run first, because SetLayer, FreshListCameraSetting,
 * AddItem and GetScrollListCamera all read listScrollGo, which only OnLoadListFinish sets.
 * SetLayer takes a layer from the frame manager, limits the list's camera and event mask to that
 * layer, and then links the viewport to the parent frame. Release returns that layer, destroys the
 * instance and releases both asset references.
 */
using System;
using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class CommonList
	{
		/// <summary>
		/// Holds the loaded list prefab until Release; OnLoadListFinish sets it.
		/// </summary>
		private AssetRef listScrollAssetRef;
		/// <summary>
		/// Cached item prefab, loaded lazily by the first AddItem call without an item and reused
		/// afterwards.
		/// </summary>
		private AssetRef listItemAssetRef;
		private GameObject listScrollGo;
		private string listScrollPrefabPath;
		/// <summary>
		/// Asset path of the item prefab; listScrollCamera and listItemRoot are child paths under
		/// listScrollGo.
		/// </summary>
		private string listItem;
		private string listScrollCamera;
		private string listItemRoot;
		/// <summary>
		/// Child paths under the root frame that mark the viewport's top-left and bottom-right
		/// corners.
		/// </summary>
		private string frameTopLeft;
		private string frameBottomRight;
		private Void_GameObject loadEndCb;

		public CommonList (string aListScrollPrefab , string aListItemPrefab, string aListScrollCameraGoPath, 
		                   string aListItemRootGoPath,string aFrameTopLeftGoPath, string aFrameBottomRightGoPath)
		{
			listScrollPrefabPath = aListScrollPrefab;

			listItem = aListItemPrefab;

			listScrollCamera = aListScrollCameraGoPath;

			listItemRoot = aListItemRootGoPath;

			frameTopLeft = aFrameTopLeftGoPath;

			frameBottomRight = aFrameBottomRightGoPath;
		}

		public void LoadListAssetRef(Void_GameObject cb, bool useLocal = true)
		{
			loadEndCb = cb;

			// The load is synchronous, so loadEndCb runs before this method returns; the name
			// argument is unused.
			OnLoadListFinish (string.Empty, IResFact.Inst().LoadAssetImmediately(listScrollPrefabPath, useLocal));
		}

		public void FreshListCameraSetting(GameObject rootFrame)
		{
			if (null == rootFrame)
			{
				Logger.Assert(false, " CommonList Root is Null! ");
				return;
			}
			// Relies on listScrollGo already existing, so this must follow LoadListAssetRef.
			UIDraggableCamera dragCamera = listScrollGo.GetComponentInChildren (typeof(UIDraggableCamera)) as UIDraggableCamera;
			Logger.Assert(null != dragCamera, GetType().ToString() + " drageCamera is null!!!");

			// Expects a child named "Anchor"; it is bound to the list's own camera, not the frame
			// camera.
			UIAnchor anchor = listScrollGo.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
			anchor.uiCamera = listScrollGo.transform.GetComponentInChildren(
				typeof(Camera)) as Camera;

			dragCamera.rootForBounds = (listScrollGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid).transform;

			UIViewport viewPort = dragCamera.GetComponent(typeof(UIViewport)) as UIViewport;
			Logger.Assert(null != viewPort, GetType().ToString() + " uiViewPort is null!!!");

			// The source camera is taken from a "GUIFrameCamera" sibling under the root frame's
			// parent, so rootFrame must have a parent.
			viewPort.sourceCamera = rootFrame.transform.parent.Find("GUIFrameCamera").camera;
			viewPort.topLeft = rootFrame.transform.FindChild(frameTopLeft);
			viewPort.bottomRight = rootFrame.transform.FindChild(frameBottomRight);
		}

		public void SetLayer(GameObject rootFrame)
		{
			Camera viewCamera = listScrollGo.GetComponentInChildren<Camera>();
			UICamera uiCamera = listScrollGo.GetComponentInChildren<UICamera>();
			Camera baseCamera = rootFrame.transform.parent.GetComponentInChildren<Camera>();

			// A result of -1 means the manager has no free layer; the method then stops before
			// FreshListCameraSetting, so the viewport stays unset.
			int viewCameraLayer = GUIFrameMgrFactory.GetInstance().GetLayerIndex(listScrollGo);
			if(viewCameraLayer == -1)
			{
				Logger.LogWarning("can't add new guiframe " + rootFrame.name + " max gui frame count is 10");
				return;
			}
			// Only the one layer is rendered, e.g. layer 9 gives mask 1 << 9 = 512; the same mask
			// limits which objects the UICamera sends events to.
			viewCamera.cullingMask = (1 << viewCameraLayer);
			// One depth above the frame's camera, so the list draws on top of the frame.
			viewCamera.depth = baseCamera.depth + 1;
			uiCamera.eventReceiverMask = viewCamera.cullingMask;
			listScrollGo.SetLayerRecursively(viewCameraLayer);
			// Turning the component off and on runs its disable and enable handling again after
			// the mask change.
			uiCamera.enabled = false;
			uiCamera.enabled = true;

			FreshListCameraSetting(rootFrame);
		}

		public void Release()
		{
			if (null != listScrollGo)
			{
				// Returns the layer the object carries now, which is the one SetLayer applied
				// recursively.
				GUIFrameMgrFactory.GetInstance().ReturnLayerIndex(listScrollGo, listScrollGo.layer);
				UnityEngine.Object.Destroy(listScrollGo);
				listScrollGo = null;
			}

			if (null != listScrollAssetRef)
			{
				listScrollAssetRef.Release();
				listScrollAssetRef = null;
			}

			if (null != listItemAssetRef)
			{
				listItemAssetRef.Release();
				listItemAssetRef = null;
			}
		}

		/// <summary>
		/// With no itemGo, a new instance of the item prefab is created; a supplied object is
		/// reparented instead. Either way the item is placed under the item root and gets a drag
		/// handler. Returns null if no list instance exists or the item cannot be made.
		/// </summary>
		public GameObject AddItem(GameObject itemGo = null, bool isUseLocal = true)
		{
			//先初始化
			if ( null == itemGo )
			{
				if (null == listItemAssetRef)
				{
					listItemAssetRef = IResFact.Inst().LoadAssetImmediately(listItem, isUseLocal);
				}
				if (null == listItemAssetRef)
				{
					Logger.Assert(false, " listItemAssertRef is Null! ");
					return null;
				}
				itemGo = UnityEngine.Object.Instantiate(listItemAssetRef.Asset) as GameObject;
			}

			if (null == listScrollGo || null == itemGo)
			{
				Logger.Assert(null != listScrollGo, " listScroll is null! ");
				Logger.Assert(null != itemGo, " itemGo is null! ");
				return null;
			}
			
			Transform itemRootTran = listScrollGo.transform.FindChild(listItemRoot);
			Logger.Assert(null != itemRootTran, " itemRootTran is Null! ");

			// Position and scale are reset after reparenting so every item starts at the root's
			// origin; the grid's Reposition then lays the items out.
			itemGo.transform.parent = itemRootTran;
			itemGo.transform.localPosition = Vector3.zero;
			itemGo.transform.localScale = Vector3.one;

			// Adds a UIDragCamera only if the item lacks one, then points it at the list camera,
			// so dragging an item scrolls the list.
			UIDragCamera dragCamera = itemGo.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
			if (null == dragCamera)
			{
				dragCamera = itemGo.AddComponent(typeof(UIDragCamera)) as UIDragCamera;
			}
			dragCamera.draggableCamera = GetScrollListCamera();

			UIGrid grid = listScrollGo.GetComponentInChildren(typeof(UIGrid)) as UIGrid;
			if (null != grid)
			{
				grid.Reposition();
			}

			return itemGo;
		}

		public UIDraggableCamera GetScrollListCamera()
		{
			if (null == listScrollGo)
			{
				Logger.Assert(false , "listScrollGo is null!");
				return null;
			}

			// Looks for the camera at the listScrollCamera child path; returns null if that child
			// or the list is missing.
			Transform tran = listScrollGo.transform.FindChild(listScrollCamera);
			if (null == tran)
			{
				Logger.Assert(false, " UICamera not found! ");
				return null;
			}

			return tran.GetComponent(typeof(UIDraggableCamera)) as UIDraggableCamera;
		}

		public GameObject GetScrollListRoot()
		{
			return listScrollGo;
		}
		
		private void OnLoadListFinish(string name, AssetRef asset)
		{
			if (null == asset)
			{
				Logger.Assert(false, " Load Asset Failed! ");
				return;
			}

			listScrollAssetRef = asset;

			// Takes ownership of the asset reference, which Release later releases.
			listScrollGo = UnityEngine.Object.Instantiate(listScrollAssetRef.Asset) as GameObject;

			if (null != loadEndCb)
			{
				loadEndCb(listScrollGo);
			}
		}
	}
}
