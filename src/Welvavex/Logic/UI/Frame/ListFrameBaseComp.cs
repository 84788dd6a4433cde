/*
 * Builds a scrollable list of item nodes under a UIGrid for a GUIFrame and reuses nodes from one
 * refresh to the next. OnLoadAsset loads the frame prefab and makes it the frame root. OnActive
 * then finds the scroll view and grid and restarts sibling numbering. Each refresh calls AddItem
 * once per row and then CenterListerCamera. For frames kept alive after deactivation,
 * CenterListerCamera destroys rows from the previous pass that were not added again, then lays out
 * the grid and resets numbering for the next pass. Rows whose key is -1 are one-off dummies or
 * separators and are destroyed when the next pass starts.
 */
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using System.Collections.Generic;
namespace Welvavex.Logic.UI.Frame
{
    public class ListFrameBaseComp
    {
        public string framePrefabFile = string.Empty;
		public UIGrid gridGo;
		public UIScrollView scrollView;

		private GUIFrame frame; 
		/// <summary>
		/// Holds the loaded frame prefab. OnLoadFrameFinished adds a reference, and OnRelease
		/// releases it once and nulls it, so a second OnRelease does nothing.
		/// </summary>
		private AssetRef framePrefabAssetRef;
		/// <summary>
		/// Sibling position for the next AddItem; zero marks the start of a pass, when leftover
		/// dummy rows are destroyed.
		/// </summary>
		private int siblingIndex=0;
        /// <summary>
        /// Maps the hash code of each row's user data to its grid content, so a later pass with
        /// equal data reuses the node instead of building a new one.
        /// </summary>
        private Dictionary<int, UIGridContent> gridContentCache = new Dictionary<int, UIGridContent>();
        /// <summary>
        /// Rows added with key -1; they are never reused and are destroyed when the next pass
        /// begins.
        /// </summary>
        private List<UIGridContent> dummyOrSeperatorCache = new List<UIGridContent>();

		public ListFrameBaseComp(GUIFrame aFrame)
		{
			frame = aFrame;
		}


        public virtual void OnLoadAsset ()
		{
            // The load is synchronous and goes straight to OnLoadFrameFinished, so the frame root
            // exists when this returns.
            OnLoadFrameFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(framePrefabFile,true));
		}

		public virtual void OnActive ()
		{
			SetupList();
		}

		public virtual void OnRelease ()
		{
			if (null != framePrefabAssetRef)
			{
				framePrefabAssetRef.Release();
				framePrefabAssetRef = null;
			}
		}

		/// <summary>
		/// Adds or reuses one row and places it at the current sibling index. Example: a pass
		/// adding data A, B, C gives indices 0, 1, 2; if A was cached with the same prefab file its
		/// node is refreshed in place, otherwise a new ItemNode is created and loaded.
		/// </summary>
		public virtual void AddItem(string itemPrefabFile,GridContentUserData data,UIGridContent.RefreshContentCallback callbackfunction,bool isWaiting=false)
		{
            // Two data objects with equal hash codes share one cache slot; a hash of -1 marks a
            // row that is never cached.
            int key = data.GetHashCode();
			// On the first item of a pass, the ItemNodes of the previous pass's dummy rows are
			// destroyed before new rows are built.
			if(siblingIndex==0)
			{
				for(int i = 0;i<dummyOrSeperatorCache.Count;i++)
				{
					GameObject.DestroyImmediate(dummyOrSeperatorCache[i].realGo.transform.parent.gameObject);
				}
				dummyOrSeperatorCache.Clear();
			}

			// A cached node is reused only if it was built from the same prefab file; otherwise
			// the old node is removed so a fresh one can take the same key.
			bool isExist = gridContentCache.ContainsKey(key);
			if(isExist)
			{
				isExist = gridContentCache[key].realPrefabFile==itemPrefabFile;
                if (!isExist)
                {
					RemoveItem(gridContentCache[key].transform);
                }
            }

			UIGridContent gridContent;
			// A -1 row always gets its own new node, even if -1 happened to be cached.
			if(!isExist||key==-1)
			{
				GameObject itemNode = new GameObject("ItemNode");
				itemNode.transform.parent = gridGo.transform;
				itemNode.transform.localScale = Vector3.one;
				itemNode.transform.localPosition = Vector3.zero;
				
				gridContent = itemNode.AddComponent<UIGridContent>();
				gridContent.scrollView =  scrollView;
				gridContent.realPrefabFile = itemPrefabFile;
				gridContent.refeshCallback = callbackfunction;
				gridContent.userData = data;
				gridContent.layer = frame.GetRoot().layer;
				gridContent.loadAsset();
                if (key != -1)
                {
                    gridContentCache.Add(key, gridContent);
                }
                else
                {
                    dummyOrSeperatorCache.Add(gridContent);
                }
			}
			else
			{
				gridContent = gridContentCache[key];
				gridContent.refeshCallback = callbackfunction;
                gridContent.userData = data;
				// For a reused node, the new callback and data are swapped in, then its load
				// completion runs again with the instance it already holds.
				gridContent.OnLoadFinished(string.Empty,gridContent.realGo);
				
			}
			// Moves the ItemNode, the parent of the loaded instance, so rows follow AddItem call
			// order; this reads realGo right after loadAsset, so the instance must exist by then.
			gridContent.realGo.transform.parent.SetSiblingIndex(siblingIndex++);

            // Frames kept alive record each keyed row: the first pass fills lastList, later passes
            // fill thisList. Dictionary.Add throws if one key is added twice in a pass.
            if (!frame.IsReleaseAfterDeactive() && key != -1)
            {
                if (isFirstLoad)
                {
                    lastList.Add(key, gridContent.transform);
                }
                else
                {
                    thisList.Add(key, gridContent.transform);
                }
            }
        }

        /// <summary>
        /// Rebinds the scroll view and grid when a root exists, destroys leftover dummy rows and
        /// restarts sibling numbering at zero.
        /// </summary>
        void SetupList()
        {
			if(null!=frame.GetRoot())
			{
				this.InitListerGo();
			}
			for(int i = 0;i<dummyOrSeperatorCache.Count;i++)
			{
				GameObject.DestroyImmediate(dummyOrSeperatorCache[i].realGo.transform.parent.gameObject);
			}
			dummyOrSeperatorCache.Clear();
			siblingIndex=0;
        }

        /// <summary>
        /// Destroys all rows and empties both caches, then rebinds, so the next pass builds every
        /// row anew.
        /// </summary>
        public void ReSetListerGo()
        {
            this.ClearGrid();
            this.SetupList();
        }

        /// <summary>
        /// Grid children are destroyed directly, which already takes the dummy nodes, so the dummy
        /// list is only cleared.
        /// </summary>
        public void ClearGrid()
        {
			List<Transform> childrenList = gridGo.GetChildList();

			for(int i=0;i<childrenList.Count;i++)
			{
				GameObject.DestroyImmediate(childrenList[i].gameObject);
			}
			gridContentCache.Clear();
            dummyOrSeperatorCache.Clear();
        }

        public void RemoveItemByIndex(int index)
        {
            Transform gridItem = gridGo.GetChild(index);
            this.RemoveItem(gridItem);
        }

        /// <summary>
        /// The cache key is recomputed from the row's user data hash; for a -1 row nothing is
        /// uncached.
        /// </summary>
        public void RemoveItem(Transform t)
        {
            gridGo.RemoveChild(t);
            gridContentCache.Remove(t.GetComponent<UIGridContent>().userData.GetHashCode());
            GameObject.DestroyImmediate(t.gameObject);
            scrollView.ResetPosition();
        }


        public Transform GetItemByIndex(int index)
        {
            return gridGo.GetChild(index);
        }

		public virtual GUIAssetType.EAdaptType OnGetListContentAdapt()
		{
			return GUIAssetType.EAdaptType.EAT_SHORT_EDGE;
		}


		/// <summary>
		/// Prefers a child named ScrollView under the frame root and falls back to the first
		/// UIScrollView beneath it; the grid must be its child named Grid.
		/// </summary>
		public void InitListerGo()
		{
			Transform anchorTr = (frame.GetRoot()).transform.FindChild("ScrollView");
			if (null == anchorTr)
			{
				scrollView = frame.GetRoot().GetComponentInChildren<UIScrollView>();
			}
			else 
			{
				scrollView = anchorTr.GetComponent<UIScrollView>();
			}
			gridGo = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
        }

        /// <summary>
        /// Ends a refresh pass. Example: the last pass had keys 1, 2, 3 and this one added 2, 3, 4;
        /// key 1 is missing from thisList and still cached, so its row is removed, and lastList
        /// becomes 2, 3, 4.
        /// </summary>
        public virtual void CenterListerCamera()
        {
            if (!frame.IsReleaseAfterDeactive())
            {
                if (!isFirstLoad)
                {
                    bool isExist = false;
                    foreach(KeyValuePair<int, Transform> lastItem in lastList)
                    {
                        isExist = false;
                        foreach (KeyValuePair<int, Transform> thisItem in thisList)
                        {
                            if(thisItem.Key== lastItem.Key)
                            {
                                isExist = true;
                                break;
                            }
                        }
                        // The cache check skips keys whose rows were already removed from the
                        // cache, for example by ClearGrid.
                        if(!isExist && gridContentCache.ContainsKey(lastItem.Key))
                        {
                            RemoveItem(lastList[lastItem.Key]);
                        }
                    }

                    lastList.Clear();
                    foreach (KeyValuePair<int, Transform> thisItem in thisList)
                    {
                        lastList.Add(thisItem.Key, thisItem.Value);
                    }
                    thisList.Clear();
                }
                // From now on, passes record into thisList for comparison.
                isFirstLoad = false;
            }


            // Runs for every frame: lays out the grid, resets scrolling and restarts numbering.
            gridGo.Reposition();
            scrollView.ResetPosition();
            siblingIndex = 0;
        }

        /// <summary>
        /// Takes its own reference before instantiating; OnRelease gives it back. The clone becomes
        /// the frame root.
        /// </summary>
        protected void OnLoadFrameFinished(string name, AssetRef ar)
        {
            framePrefabAssetRef = ar;
            framePrefabAssetRef.AddRef();
            GameObject framePrefab = Object.Instantiate(ar.Asset) as GameObject;
            frame.SetRoot(framePrefab);
        }

		public virtual int GetOccupiedDepth()
		{
			return 1;
        }

        /// <summary>
        /// Keyed row transforms of the previous and current pass; used only when the frame is not
        /// released after deactivation.
        /// </summary>
        Dictionary<int, Transform> lastList = new Dictionary<int, Transform>();
        Dictionary<int, Transform> thisList = new Dictionary<int, Transform>();
        private bool isFirstLoad = true;

    }
}
