/*
 * Loads a separate lister prefab with its own view camera and grid and fits it into a region of a
 * host frame. OnLoadList loads the prefab, either synchronously or asynchronously.
 * OnLoadListerFinished instantiates it and runs OnActive, which sets up camera, layer, anchors,
 * viewport and grid, aligns depth with the host root and centres the view camera on the grid.
 * AddItem then appends rows to that grid, and OnDeactive gives back the instance, its layer index
 * and the asset reference. frame_root and the corner paths must be set before loading, because
 * activation reads them.
 */
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
namespace Welvavex.Logic.UI.Frame
{
	public class ListFrameFunction
	{
		public string listerPrefabFile=string.Empty;
		public string dummyPrefabFile=string.Empty;
		
		/// <summary>
		/// Chooses LoadAssetAsync, which later calls OnLoadListerFinished by name, over an
		/// immediate load.
		/// </summary>
		public bool isAsyncLoadLister = false;
		
		
		public GameObject listerPrefabGo;
		
		/// <summary>
		/// Paths below the host root of the two transforms that bound the viewport.
		/// </summary>
		public string topLeftGoPath = string.Empty;
		public string bottomRightGoPath = string.Empty;
		
		
		private AssetRef listPrefabAssetRef;
		
		private UIDraggableCamera  draggableCameraGo;
		protected UIGrid gridGo;

		private AnimationState listAnimationState;
		/// <summary>
		/// OffsetY shifts the view camera vertically, scaled by the grid's y scale.
		/// </summary>
		public float OffsetX=0f;
		public float OffsetY = 0f;
		public GUIFrameDefaultImpl frame_root;
		/// <summary>
		/// Runs after each load. InitListerGo returns before setting gridGo when no free layer is
		/// left, and the null check then skips centring.
		/// </summary>
		private void OnActive ()
		{
			if (null != listerPrefabGo)
			{
				this.InitListerGo();
			}
			this.ReSetListerGoPos();
			if (null != gridGo)
			{
				this.CenterListerCamera();
			}

		}
		
		/// <summary>
		/// Gives the layer index back before destroying the instance, then drops the asset
		/// reference taken in OnLoadListerFinished.
		/// </summary>
		private void OnRelease ()
		{
			if (null != listerPrefabGo)
			{
				GUIFrameMgrFactory.GetInstance().ReturnLayerIndex(listerPrefabGo,listerPrefabGo.layer);
				Object.Destroy(listerPrefabGo);
			}
			
			if (null != listPrefabAssetRef)
			{
				listPrefabAssetRef.Release();
				listPrefabAssetRef = null;
			}
		}
		
		
		/// <summary>
		/// Each call appends a new ItemNode with no reuse or ordering. Rows take the lister's
		/// layer, so they fall inside its view camera's culling mask. The grid must exist, so this
		/// is called only after loading.
		/// </summary>
		public void AddItem(string itemPrefabFile,GridContentUserData data,UIGridContent.RefreshContentCallback callbackfunction,bool isWaiting=false)
		{
			GameObject itemNode = new GameObject("ItemNode");
			itemNode.transform.parent = gridGo.transform;
			itemNode.transform.localScale = Vector3.one;
			itemNode.transform.localPosition = Vector3.zero;
			
			UIGridContent gridContent = itemNode.AddComponent(typeof(UIGridContent)) as UIGridContent;
			gridContent.realPrefabFile = itemPrefabFile;
			gridContent.refeshCallback = callbackfunction;
			gridContent.userData = data;
			gridContent.layer = listerPrefabGo.layer;
			gridContent.loadAsset();
		}
		
		/// <summary>
		/// Keeps the lister's x and y but copies the host root's world z.
		/// </summary>
		private void ReSetListerGoPos ()
		{
			Vector3 pos = listerPrefabGo.transform.position;
			pos.z = frame_root.GetRoot().transform.position.z;
			listerPrefabGo.transform.position = pos;
		}

		/// <summary>
		/// Destroys the current instance and loads a new one immediately.
		/// </summary>
		private void ReSetListerGo ()
		{
			this.RemoveListerGo();
			this.OnLoadListerFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(listerPrefabFile,true));
			this.InitListerGo();
			this.ReSetListerGoPos();
		}


        /// <summary>
        /// Destroys children one at a time from index 0; DestroyImmediate detaches each at once, so
        /// childCount falls on every pass.
        /// </summary>
        public void ClearGrid()
        {
            if (gridGo == null)
            {
                return; 
            }
            while (gridGo.transform.childCount > 0)
            {
                if (null == gridGo.transform.GetChild(0))
                {
                    continue;
                }
                GameObject.DestroyImmediate(gridGo.transform.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// The index is the child's position under the grid.
        /// </summary>
        public void RemoveItemByIndex(int index)
        {
            Transform gridItem = gridGo.GetChild(index);
            gridGo.RemoveChild(gridItem);
            GameObject.DestroyImmediate(gridItem.gameObject);
        }

        public Transform GetItemByIndex(int index)
        {
            return gridGo.GetChild(index);
       }


        private void RemoveListerGo ()
		{
			GUIFrameMgrFactory.GetInstance().ReturnLayerIndex(listerPrefabGo,listerPrefabGo.layer);
			Object.Destroy(listerPrefabGo);
		}
		
		/// <summary>
		/// Expects Anchor/View Camera with Camera and UICamera, and Anchor with a UIAnchor and an
		/// Offset child holding the UIGrid. The host root's parent must hold GUIFrameCamera.
		/// </summary>
		private void InitListerGo ()
		{
			Transform anchorTr = listerPrefabGo.transform.FindChild("Anchor/View Camera");
			Camera uiCamera = anchorTr.GetComponent<Camera>();
			UICamera uiCameraCom = anchorTr.GetComponent<UICamera>();
			Camera frameCamera = frame_root.GetRoot().transform.parent.FindChild("GUIFrameCamera").GetComponent<Camera>();
			// A result of -1 means no layer is free; the method stops with a warning before any
			// camera or grid is set.
			int freeLayer = GUIFrameMgrFactory.GetInstance().GetLayerIndex(listerPrefabGo);
			if (freeLayer == -1)
			{
				ZensaRix.Util.Logger.LogWarning("can't add new guiframe "+listerPrefabGo.name+" max gui frame count is 10");
				return;
			}
			// Example: free layer 9 gives mask 1 << 9 = 512, so the view camera draws and takes
			// events only for that layer. A depth one above the frame camera draws it after the
			// host.
			uiCamera.cullingMask = 1 << freeLayer;
			uiCamera.depth = frameCamera.depth + 1;
			
			uiCameraCom.eventReceiverMask = uiCamera.cullingMask;
			listerPrefabGo.SetLayerRecursively(freeLayer);
			
			// Turning the component off and on makes its OnDisable and OnEnable run again after
			// the mask change.
			uiCameraCom.enabled = false;
			uiCameraCom.enabled = true;
			
			UIAnchor uiAnchorCom = listerPrefabGo.transform.FindChild("Anchor").GetComponent<UIAnchor>();
			uiAnchorCom.uiCamera = uiCamera;
			
			// Includes inactive anchors; each gets the view camera and has its Update run now via
			// SendMessage.
			UIAnchor[] uiAnchorComList = listerPrefabGo.GetComponentsInChildren<UIAnchor>(true);
			
			for (int i = 0;i<uiAnchorComList.Length;i++)
			{
				uiAnchorComList[i].uiCamera = uiCamera;
				uiAnchorComList[i].SendMessage("Update");
			}

			gridGo = uiAnchorCom.transform.FindChild("Offset").GetComponent<UIGrid>();
			// The grid takes the host's resolution scale; CenterListerCamera applies it again.
			Vector2 scale = frame_root.GetGUIAssetType().resolutionScale;
			gridGo.transform.localScale = new Vector3(scale.x,scale.y,1);
			

			draggableCameraGo = anchorTr.GetComponent<UIDraggableCamera>();
			// Adds a UIViewport if missing and points it at the frame camera and the two corner
			// transforms of the host root.
			UIViewport uiViewportCom = uiCamera.GetComponent<UIViewport>();
			if (null == uiViewportCom)
			{
				uiViewportCom = uiCamera.gameObject.AddComponent<UIViewport>();
			}
			
			uiViewportCom.sourceCamera = frameCamera;
			uiViewportCom.topLeft = frame_root.GetRoot().transform.FindChild(topLeftGoPath);
			uiViewportCom.bottomRight = frame_root.GetRoot().transform.FindChild(bottomRightGoPath);
			uiViewportCom.fullSize = 1;
			
			// Unless the host animates its own opening and closing, the anchor gets an Animation
			// component and plays the shared clip loaded from Resources.
			if (!frame_root.IsCustomOpenCloseAnimation())
			{
				AnimationClip clip = Resources.Load("Effect/animation/All_Ui_Use_animation01")as AnimationClip;
				uiAnchorCom.gameObject.AddComponent(typeof(Animation));
				uiAnchorCom.animation.AddClip(clip, clip.name);
				listAnimationState = uiAnchorCom.animation["All_Ui_Use_animation01"];
                uiAnchorCom.animation.Play("All_Ui_Use_animation01");
			}
		}
		
		/// <summary>
		/// Places the view camera at the grid's local position, then raises it by OffsetY times the
		/// grid's y scale. Example: grid at (0, 40), y scale 0.5, OffsetY 100 gives a camera at (0,
		/// 90).
		/// </summary>
		public void CenterListerCamera ()
		{
			gridGo.transform.localScale = new Vector3(
			frame_root.GetGUIAssetType().resolutionScale.x,
			frame_root.GetGUIAssetType().resolutionScale.y,
			1);
			
			Component viewCamera = listerPrefabGo.transform.Find("Anchor/View Camera");
			viewCamera.transform.localPosition = gridGo.transform.localPosition;
			Vector3 tmpLocalPosition = viewCamera.transform.localPosition;
			tmpLocalPosition.x = gridGo.transform.localPosition.x;
			tmpLocalPosition.y += OffsetY* gridGo.transform.localScale.y;
			viewCamera.transform.localPosition = tmpLocalPosition;
		}
		
		public void OnLoadList ()
		{
			// An empty path means there is no lister, so nothing is loaded.
			if(listerPrefabFile.Equals(string.Empty))
			return;
			if (isAsyncLoadLister)
			{
				// The async loader calls back by method name, so OnLoadListerFinished must keep
				// its name and signature.
				IResFact.Inst().LoadAssetAsync(listerPrefabFile, this, "OnLoadListerFinished", true);
			}
			else
			{
				this.OnLoadListerFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(listerPrefabFile,true));
			}
		}
		
		/// <summary>
		/// Takes a reference on the asset, instantiates the lister and activates it at once.
		/// </summary>
		private void OnLoadListerFinished (string name, AssetRef ar)
		{
			listPrefabAssetRef = ar;
			listPrefabAssetRef.AddRef();
			GameObject listPrefab = Object.Instantiate(ar.Asset) as GameObject;
			listerPrefabGo = listPrefab;
			OnActive();
		}
		
		private void OnLoadDummyFinished (string name, AssetRef ar)
		{
			GameObject dummyPrefab = Object.Instantiate(ar.Asset) as GameObject;
		}
		
		/// <summary>
		/// Deactivation releases the lister fully; OnLoadList must run again before reuse.
		/// </summary>
		public void OnDeactive ()
		{
			OnRelease();
		}
	}
}
