/*
 * Base for frames that show a scrolling grid of items. The frame prefab named by framePrefabFile
 * is loaded synchronously, and on activation the ScrollView and Grid are located and old dummy
 * nodes are destroyed. AddItem creates or reuses a UIGridContent node keyed by the data's hash
 * code and gives each node the next sibling position. Hash code -1 marks a dummy or separator,
 * which is never cached and is rebuilt on each pass. For frames that are not released after
 * deactivation, CenterListerCamera ends a pass by removing items missing from it, then
 * repositioning and starting a new pass.
 */
using ZensaRix.Res;
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.UI;
namespace Welvavex.Logic.UI.Frame
{
public class ListFrameBase : GUIFrameDefaultImpl
{
	/// <summary>
	/// Must be set before OnLoadAsset runs.
	/// </summary>
	public  string framePrefabFile=string.Empty;
	/// <summary>
	/// Gains a reference in OnLoadFrameFinished and releases it in OnRelease.
	/// </summary>
	private AssetRef framePrefabAssetRef;
	public UIGrid gridGo;
	public UIScrollView scrollView;
	/// <summary>
	/// Keyed by data.GetHashCode(), so two data objects with equal hash codes share one node.
	/// </summary>
	private Dictionary<int, UIGridContent> gridContentCache=new Dictionary<int, UIGridContent>();
	private List<UIGridContent> dummyOrSeperatorCache=new List<UIGridContent>();
	/// <summary>
	/// Position for the next added item. When it is zero, the next AddItem starts a new pass.
	/// </summary>
	private int siblingIndex;

	public ListFrameBase(int id) :
		base(id)
	{
	}
	public override void OnLoadAsset()
	{
		base.OnLoadAsset();
		OnLoadFrameFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(framePrefabFile,true));
	}
	
	public override bool OnIsReadyActive()
	{
		if (null != GetRoot())
		{
			return true;
		}
		return false;
	}
	
	private void SetupList()
	{
		if (null!=GetRoot())
		{
			InitListerGo();
		}

		for (int i = 0; i < dummyOrSeperatorCache.Count; i++)
		{
			// Destroys the parent of each dummy's realGo.
			GameObject.DestroyImmediate(dummyOrSeperatorCache[i].realGo.transform.parent.gameObject);
		}
		dummyOrSeperatorCache.Clear();
		siblingIndex = 0;
	}
	
	public override void OnActive()
	{
		base.OnActive();
		SetupList();
	}
	
	public override void OnRelease()
	{
		base.OnRelease();
		if (framePrefabAssetRef != null)
		{
			framePrefabAssetRef.Release();
			framePrefabAssetRef = null;
		}
	}
	public virtual void AddItem(string itemPrefabFile, GridContentUserData data, UIGridContent.RefreshContentCallback callbackfunction, bool isWaiting = false)
	{
		int hashCode = data.GetHashCode();
		UIGridContent gridContent;

		// The first item of a pass clears the previous pass's dummies.
		if (siblingIndex == 0)
		{
			//clear prior dummyOrSeperatorCache
			for (int i = 0; i < dummyOrSeperatorCache.Count; i++)
			{
				GameObject.DestroyImmediate(dummyOrSeperatorCache[i].realGo.transform.parent.gameObject);
			}
			dummyOrSeperatorCache.Clear();
		}
		bool isCached = gridContentCache.ContainsKey(hashCode);
		if (isCached)
		{
			// A cached node is reused only when it was built from the same prefab. Otherwise it is
			// removed and a new one is built.
			isCached = gridContentCache[hashCode].realPrefabFile == itemPrefabFile ;

			if (!isCached)
			{
				RemoveItem(gridContentCache[hashCode].transform);
			}
		}
		//dummy will occur two times so we need to distinguish them
		if (!isCached || hashCode == -1)
		{
			gridContent = new GameObject().AddComponent<UIGridContent>();
			gridContent.transform.name = "ItemNode";
			gridContent.transform.parent = gridGo.transform;
			gridContent.transform.localScale = Vector3.one;
			gridContent.transform.localPosition = Vector3.zero;
			gridContent.scrollView = scrollView;
			gridContent.realPrefabFile = itemPrefabFile;
			gridContent.refeshCallback = callbackfunction;
			gridContent.userData = data;
			gridContent.layer = this.root.layer;
			gridContent.loadAsset();
			if (hashCode != -1)
			{
				gridContentCache.Add(hashCode, gridContent);
			}
			else
			{
				//the dummy can't stay inside gridContentCache(add more than once) and don't need to dispose it 
				dummyOrSeperatorCache.Add(gridContent);
			}
		}
		else
		{
			// Reuse replays OnLoadFinished with the existing realGo, so the refresh callback runs
			// on the new data without loading again.
			gridContent = gridContentCache[hashCode];
			gridContent.refeshCallback = callbackfunction;
			//load originalpoint callback
			gridContent.userData = data;
			gridContent.OnLoadFinished(string.Empty, gridContent.realGo);
		}
		// Places items in call order.
		gridContent.realGo.transform.parent.SetSiblingIndex(siblingIndex++);
		// The first pass records keys in lastList, and later passes record them in thisList for
		// the comparison in CenterListerCamera.
		if (!IsReleaseAfterDeactive() && hashCode != -1)
		{
			if (isFirstLoad)
			{
				if (!lastList.ContainsKey(hashCode))
				{
					lastList.Add(hashCode, gridContent.transform);
				}
			}
			else if (!thisList.ContainsKey(hashCode))
			{
				thisList.Add(hashCode, gridContent.transform);
			}
		}
	}
	
	protected void ReSetListerGo()
	{
		ClearGrid();
		SetupList();
		
	}
	protected void ClearGrid()
	{
		List<Transform> children = gridGo.GetChildList();
		for (int i = 0; i < children.Count; ++i)
		{
            GameObject.DestroyImmediate(children[i].gameObject);
		}
		gridContentCache.Clear();
		dummyOrSeperatorCache.Clear();
	}
	
	protected void RemoveItemByIndex(int index)
	{
        Transform child = gridGo.GetChild(index);
        RemoveItem(child);
	}
    protected void RemoveItem(Transform t)
    {
        gridGo.RemoveChild(t);
        // Uses the same hash-code key that AddItem cached it under.
        gridContentCache.Remove(t.GetComponent<UIGridContent>().userData.GetHashCode());
        GameObject.DestroyImmediate (t.gameObject);
        scrollView.ResetPosition();
    }
	protected Transform GetItemByIndex(int index)
	{
		return gridGo.GetChild(index);
	}
	
	protected virtual GUIAssetType.EAdaptType OnGetListContentAdapt()
	{
		return GUIAssetType.EAdaptType.EAT_SHORT_EDGE;
	}
	
	protected void InitListerGo()
	{
        // A child named "ScrollView" is preferred, with any UIScrollView below root as fallback.
        // Once a scroll view is found, it must have a "Grid" child.
        Transform t = root.transform.FindChild("ScrollView");
        if (t == null)
        {
            scrollView = root.GetComponentInChildren<UIScrollView>();
        }
        else
            scrollView = t.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            gridGo = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
        }
	}

    //search item which's hashcode would never exist
    private Dictionary<int, Transform> lastList = new Dictionary<int, Transform>();
    //search item which would exist after re-get from network
    private Dictionary<int, Transform> thisList = new Dictionary<int, Transform>();
    private bool isFirstLoad = true;

    /// <summary>
    /// Call this after the AddItem calls of a pass. If the previous keys were {A,B,C} and this pass
    /// added {B,C,D}, A is removed if still cached, and lastList becomes {B,C,D}.
    /// </summary>
    public virtual void CenterListerCamera()
	{
        if (!IsReleaseAfterDeactive())
        {
            //we have reget data so we need to remove prior data
            if (!isFirstLoad)
            {
                //it may lead to fatal because we save Transform in lastList which would be removed by "RemoveItem"
                bool isContains = false;
                foreach(KeyValuePair<int, Transform> lastItem in lastList)
                {
                    isContains = false;
                    foreach(KeyValuePair<int, Transform> thisItem in thisList)
                    {
                        if(thisItem.Key == lastItem.Key)
                        {
                            isContains = true;
                            break;
                        }
                    }
                    if(!isContains && gridContentCache.ContainsKey(lastItem.Key))
                    {
                        RemoveItem(lastList[lastItem.Key]);
                    }
                }
                lastList.Clear();
                foreach(KeyValuePair<int, Transform> thisItem in thisList)
                {
                    lastList.Add(thisItem.Key, thisItem.Value);
                }
                thisList.Clear();
            }
            isFirstLoad = false;
        }

        // Resetting siblingIndex to zero makes the next AddItem start a new pass.
        gridGo.Reposition();
        scrollView.ResetPosition();
        siblingIndex = 0;
    }
	
	protected void OnLoadFrameFinished(string name,AssetRef ar)
	{
		framePrefabAssetRef = ar;
		framePrefabAssetRef.AddRef();
		
		GameObject Go =InstantiateFrame(ar.Asset);
		SetRoot(Go);
    }
	
	/// <summary>
	/// The frame occupies a depth of one.
	/// </summary>
	public override int GetOccupiedDepth()
	{
		return 1;
	}
}
}
